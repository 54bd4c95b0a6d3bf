// Stand-in for the Unity engine: Color, Color32 and ColorUtility.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Color : IEquatable<Color>
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color yellow => new Color(1, 0.921568632f, 0.0156862754f, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
		public static Color grey => gray;
		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
		public static Color operator *(Color x, float f) => new Color(x.r * f, x.g * f, x.b * f, x.a * f);
		public static Color operator *(float f, Color x) => x * f;
		public static Color operator /(Color x, float f) => new Color(x.r / f, x.g / f, x.b / f, x.a / f);
		public static bool operator ==(Color x, Color y) => (Vector4)x == (Vector4)y;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
		public bool Equals(Color o) => r.Equals(o.r) && g.Equals(o.g) && b.Equals(o.b) && a.Equals(o.a);
		public override bool Equals(object o) => o is Color c && Equals(c);
		public override int GetHashCode() => ((Vector4)this).GetHashCode();
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Color32 : IEquatable<Color32>
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		static byte B(float f) => (byte)Mathf.Round(Mathf.Clamp01(f) * 255f);
		public bool Equals(Color32 o) => r == o.r && g == o.g && b == o.b && a == o.a;
		public override bool Equals(object o) => o is Color32 c && Equals(c);
		public override int GetHashCode() => r | g << 8 | b << 16 | a << 24;
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class ColorUtility
	{
		static readonly Dictionary<string, uint> names = new Dictionary<string, uint>
		{
			{ "red", 0xff0000ff }, { "cyan", 0x00ffffff }, { "blue", 0x0000ffff }, { "darkblue", 0x0000a0ff }, { "lightblue", 0xadd8e6ff },
			{ "purple", 0x800080ff }, { "yellow", 0xffff00ff }, { "lime", 0x00ff00ff }, { "fuchsia", 0xff00ffff }, { "white", 0xffffffff },
			{ "silver", 0xc0c0c0ff }, { "grey", 0x808080ff }, { "black", 0x000000ff }, { "orange", 0xffa500ff }, { "brown", 0xa52a2aff },
			{ "maroon", 0x800000ff }, { "green", 0x008000ff }, { "olive", 0x808000ff }, { "navy", 0x000080ff }, { "teal", 0x008080ff },
			{ "aqua", 0x00ffffff }, { "magenta", 0xff00ffff },
		};

		public static bool TryParseHtmlString(string s, out Color color)
		{
			color = new Color(1, 1, 1, 1);
			if (string.IsNullOrEmpty(s)) return false;
			uint v;
			if (s[0] != '#')
			{
				if (!names.TryGetValue(s.ToLowerInvariant(), out v)) return false;
			}
			else
			{
				string h = s.Substring(1);
				if (h.Length == 3 || h.Length == 4)
				{
					var e = new char[h.Length * 2];
					for (int i = 0; i < h.Length; i++) e[i * 2] = e[i * 2 + 1] = h[i];
					h = new string(e);
				}
				if (h.Length != 6 && h.Length != 8 || !uint.TryParse(h, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out v)) return false;
				if (h.Length == 6) v = v << 8 | 0xff;
			}
			color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
			return true;
		}
	}
}
