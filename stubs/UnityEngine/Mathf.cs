// Stand-in for the Unity engine: Mathf, computed in float as Unity does.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		public static float Acos(float f) => (float)Math.Acos(f);
		public static float Atan(float f) => (float)Math.Atan(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int v) => Math.Abs(v);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Min(params float[] v) => v.Length == 0 ? 0 : v.Min();
		public static int Min(int a, int b) => a < b ? a : b;
		public static int Min(params int[] v) => v.Length == 0 ? 0 : v.Min();
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Max(params float[] v) => v.Length == 0 ? 0 : v.Max();
		public static int Max(int a, int b) => a > b ? a : b;
		public static int Max(params int[] v) => v.Length == 0 ? 0 : v.Max();
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Exp(float p) => (float)Math.Exp(p);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		static float Repeat(float t, float l) => Clamp(t - Floor(t / l) * l, 0, l);
		public static float DeltaAngle(float c, float t) { float d = Repeat(t - c, 360); return d > 180 ? d - 360 : d; }

		/// <summary>
		/// The permutation table is a fixed shuffle of 0 to 255. PerlinNoise therefore repeats from
		/// run to run, but its values need not match Unity's for the same x and y.
		/// </summary>
		static readonly int[] perm = MakePerm();
		static int[] MakePerm()
		{
			var r = new System.Random(0);
			var a = Enumerable.Range(0, 256).OrderBy(_ => r.Next()).ToArray();
			return a.Concat(a).ToArray();
		}
		static float L(float a, float b, float t) => a + (b - a) * t;
		static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
		static float Grad(int h, float x, float y) { switch (h & 3) { case 0: return x + y; case 1: return y - x; case 2: return x - y; default: return -x - y; } }
		public static float PerlinNoise(float x, float y)
		{
			int xi = FloorToInt(x) & 255, yi = FloorToInt(y) & 255;
			x -= Floor(x); y -= Floor(y);
			float u = Fade(x), v = Fade(y);
			int a = perm[xi] + yi, b = perm[xi + 1] + yi;
			float n = L(L(Grad(perm[a], x, y), Grad(perm[b], x - 1, y), u), L(Grad(perm[a + 1], x, y - 1), Grad(perm[b + 1], x - 1, y - 1), u), v);
			return (n + 1) * 0.5f;
		}
	}
}
