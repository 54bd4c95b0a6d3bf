// Stand-in for the Unity engine: Resources and TextAsset, read from files under PlayerLoop.ResourcesRoot; missing art comes back as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
		public string text => Encoding.UTF8.GetString(m_Bytes);
		public byte[] bytes => m_Bytes;
		public override string ToString() => text;
	}

	public static class Resources
	{
		static Dictionary<string, List<string>> s_Index;
		static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();
		static readonly HashSet<string> s_Text = new HashSet<string> { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };

		static Dictionary<string, List<string>> Index
		{
			get
			{
				if (s_Index != null) return s_Index;
				s_Index = new Dictionary<string, List<string>>();
				string root = PlayerLoop.ResourcesRoot;
				if (Directory.Exists(root))
					foreach (string f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
					{
						string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
						if (rel.EndsWith(".meta")) continue;
						string key = Key(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
						if (!s_Index.TryGetValue(key, out List<string> l)) s_Index[key] = l = new List<string>();
						l.Add(f);
					}
				return s_Index;
			}
		}

		static string Key(string path) => path.Replace('\\', '/').Trim('/').ToLowerInvariant();

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = Key(path);
			if (s_Loaded.TryGetValue((key, systemTypeInstance), out Object o) && o != null) return o;
			o = null;
			if (Index.TryGetValue(key, out List<string> files))
				foreach (string f in files) if ((o = FromFile(f, systemTypeInstance)) != null) break;
			// A path with no file gives a blank placeholder named after its last part, unlike
			// Unity, which returns null; a GameObject path containing /ui/ still gives null here.
			if (o == null && files == null && !(systemTypeInstance == typeof(GameObject) && key.Contains("/ui/"))) o = Placeholder(systemTypeInstance, Path.GetFileName(path.TrimEnd('/')));
			if (o != null) s_Loaded[(key, systemTypeInstance)] = o;
			return o;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			// A path that names one asset rather than a folder gives an empty array here, while
			// Unity returns that asset.
			string prefix = Key(path) + "/";
			var list = new List<T>();
			var keys = new List<string>(Index.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string k in keys)
				if (k.StartsWith(prefix) && Load(k, typeof(T)) is T t) list.Add(t);
			return list.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			s_Loaded.Clear();
			return new AsyncOperation();
		}

		internal static void Reset() { s_Index = null; s_Loaded.Clear(); }

		static Object FromFile(string file, Type type) => FromBytes(File.ReadAllBytes(file), Path.GetFileName(file), type);

		// An asset from a file's content: text files become TextAssets, .prefab files view templates, other files blank art.
		internal static Object FromBytes(byte[] data, string fileName, Type type)
		{
			string ext = Path.GetExtension(fileName).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(fileName);
			if (s_Text.Contains(ext)) return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(data, name) : null;
			if (ext == ".prefab")
			{
				GameObject go = Views.Build(Encoding.UTF8.GetString(data));
				return type.IsAssignableFrom(typeof(GameObject)) ? go : typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
			}
			// Any other file gives a blank object of the asked type, with its content unread,
			// where Unity loads the real asset.
			return Placeholder(type, name);
		}

		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(GameObject)) { bool was = World.BuildingAsset; World.BuildingAsset = true; try { return new GameObject(name); } finally { World.BuildingAsset = was; } }
			if (type == typeof(Texture)) type = typeof(Texture2D);
			if (type.IsAbstract || type == typeof(Object) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type) || !typeof(Object).IsAssignableFrom(type)) return null;
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}
	}
}
