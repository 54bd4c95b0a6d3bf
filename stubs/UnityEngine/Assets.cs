// Stand-in for the Unity engine: art assets (textures, sprites, materials, shaders, meshes, fonts); they keep their data and draw nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture { }

	public class Sprite : Object
	{
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;
		public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit));
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, while Unity returns null for a name it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;
		public int renderQueue = -1;
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material m) { name = m.name; shader = m.shader; renderQueue = m.renderQueue; color = m.color; mainTextureOffset = m.mainTextureOffset; mainTextureScale = m.mainTextureScale; textures = new Dictionary<string, Texture>(m.textures); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
		public void SetTexture(string name, Texture t) { textures[name] = t; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;
		internal Mesh Copy() => new Mesh { name = name, vertices = (Vector3[])vertices.Clone(), normals = (Vector3[])normals.Clone(), triangles = (int[])triangles.Clone(), uv = (Vector2[])uv.Clone(), colors = (Color[])colors.Clone(), bounds = bounds };
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; bounds = default; }
		public void RecalculateBounds()
		{
			var b = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero);
			foreach (var v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals()
		{
			var n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				var f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			normals = n.Select(v => v.normalized).ToArray();
		}
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public struct CharacterInfo
	{
		public int index, size, advance, glyphWidth, glyphHeight;
		public FontStyle style;
	}

	// glyphs have a fixed advance: half the size for narrow scripts, the full size for wide (CJK) ones; a glyph is there once requested
	public class Font : Object
	{
		readonly HashSet<(char, int, FontStyle)> requested = new HashSet<(char, int, FontStyle)>();
		public int fontSize = 16;
		public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal)
		{
			foreach (char c in characters ?? "") requested.Add((c, size == 0 ? fontSize : size, style));
		}
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
		{
			if (size == 0) size = fontSize;
			int adv = ch >= 0x1100 ? size : (size + 1) / 2;
			info = new CharacterInfo { index = ch, size = size, style = style, advance = adv, glyphWidth = adv, glyphHeight = size };
			return requested.Contains((ch, size, style));
		}
	}
}
