// Stand-in for the Unity engine: Rect, Bounds, Ray, RaycastHit, Physics (hits nothing), Random and LayerMask.
using System;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		/// <summary>
		/// xMin to yMax here take the smaller or larger edge, so x 10 with width -4 gives xMin 6
		/// and xMax 10, and Contains can match that rect. In Unity, xMin is x and xMax is x +
		/// width, and Contains fails for a negative size unless allowInverse is passed.
		/// </summary>
		public float xMin => Math.Min(x, x + width);
		public float yMin => Math.Min(y, y + height);
		public float xMax => Math.Max(x, x + width);
		public float yMax => Math.Max(y, y + height);
		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
		public bool Contains(Vector3 p) => Contains((Vector2)p);
		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator !=(Rect a, Rect b) => !(a == b);
		public bool Equals(Rect o) => this == o;
		public override bool Equals(object o) => o is Rect r && this == r;
		public override int GetHashCode() => x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public struct Bounds : IEquatable<Bounds>
	{
		Vector3 c, e;
		public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }
		public Vector3 center { get => c; set => c = value; }
		public Vector3 size { get => e * 2f; set => e = value * 0.5f; }
		public Vector3 extents { get => e; set => e = value; }
		public Vector3 min { get => c - e; set => SetMinMax(value, max); }
		public Vector3 max { get => c + e; set => SetMinMax(min, value); }
		public void SetMinMax(Vector3 min, Vector3 max) { e = (max - min) * 0.5f; c = min + e; }
		public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
		public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
		public bool Contains(Vector3 p) { var a = min; var b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
		public static bool operator ==(Bounds a, Bounds b) => a.c == b.c && a.e == b.e;
		public static bool operator !=(Bounds a, Bounds b) => !(a == b);
		public bool Equals(Bounds o) => c.Equals(o.c) && e.Equals(o.e);
		public override bool Equals(object o) => o is Bounds b && Equals(b);
		public override int GetHashCode() => c.GetHashCode() ^ (e.GetHashCode() << 2);
		public override string ToString() => $"Center: {c}, Extents: {e}";
	}

	public struct Ray
	{
		Vector3 d;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; d = direction.normalized; }
		public Vector3 origin;
		public Vector3 direction { get => d; set => d = value.normalized; }
		public Vector3 GetPoint(float distance) => origin + d * distance;
		public override string ToString() => $"Origin: {origin}, Dir: {d}";
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		/// <summary>
		/// Only the collider's transform is used here. Unity returns the transform of the hit
		/// collider's Rigidbody when there is one.
		/// </summary>
		public Transform transform => collider != null ? collider.transform : null;
	}

	// Physics is not simulated: a ray or a cast hits nothing.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default; return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { hit = default; return false; }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : max < min ? rng.Next(max + 1, min + 1) : min;
		public static float Range(float min, float max) => min + rng.Next(16777217) / 16777216f * (max - min);
		public static Vector2 insideUnitCircle { get { double a = rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(rng.NextDouble()); return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r)); } }
	}

	public static class LayerMask
	{
		/// <summary>
		/// A fixed list of names takes the place of the project's layer settings, which Unity
		/// reads. A name not in the list gives -1, as Unity gives for an unknown layer.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"UILayer", "UIEffect", "Character", "Object", "3DEffect", "3DLayer", "Projectile", "ActionCollider", "ActionColliderEnenmy" };
		public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
	}
}
