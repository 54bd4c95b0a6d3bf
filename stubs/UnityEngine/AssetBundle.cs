// Stand-in for the Unity engine: AssetBundle (a zip of assets under Unity-style paths) and Caching (downloaded bundles kept by url and version under PlayerLoop.DataPath/Cache).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>();
		readonly Dictionary<string, string> m_Names = new Dictionary<string, string>();
		readonly Dictionary<(string, Type), Object> m_Loaded = new Dictionary<(string, Type), Object>();

		internal AssetBundle(byte[] zip, string name)
		{
			this.name = name;
			using var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read);
			foreach (ZipArchiveEntry e in archive.Entries)
			{
				if (e.FullName.EndsWith("/")) continue;
				using var s = e.Open();
				var m = new MemoryStream();
				s.CopyTo(m);
				m_Entries[e.FullName.ToLowerInvariant()] = m.ToArray();
				m_Names[e.FullName.ToLowerInvariant()] = e.Name;
			}
		}

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			return new AssetBundle(File.ReadAllBytes(path), Path.GetFileName(path));
		}

		public string[] GetAllAssetNames() => new List<string>(m_Entries.Keys).ToArray();

		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
		public Object LoadAsset(string name, Type type)
		{
			string n = name.ToLowerInvariant(), key = null;
			if (m_Entries.ContainsKey(n)) key = n;
			else foreach (string k in m_Entries.Keys) if (Path.GetFileName(k) == n || Path.GetFileNameWithoutExtension(k) == n) { key = k; break; }
			return key == null ? null : Make(key, type);
		}

		public T[] LoadAllAssets<T>() where T : Object
		{
			var list = new List<T>();
			foreach (string k in m_Entries.Keys) if (Make(k, typeof(T)) is T t) list.Add(t);
			return list.ToArray();
		}

		/// <summary>
		/// allAssets holds only the main asset here, while Unity also returns its sub-assets, such
		/// as the sprites in a texture.
		/// </summary>
		public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type) => new AssetBundleRequest { asset = LoadAsset(name, type) };

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_Loaded.Values) if (o != null) o.m_Destroyed = true;
			m_Loaded.Clear();
			m_Destroyed = true;
		}

		// Asset names keep the entry's case (Item.txt gives a TextAsset named Item).
		Object Make(string key, Type type)
		{
			if (m_Loaded.TryGetValue((key, type), out Object o)) return o;
			o = Resources.FromBytes(m_Entries[key], m_Names[key], type);
			if (o != null) m_Loaded[(key, type)] = o;
			return o;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets => asset == null ? new Object[0] : new[] { asset };
	}

	public static class Caching
	{
		public static bool ready => true;
		public static long spaceOccupied
		{
			get
			{
				string dir = Path.Combine(PlayerLoop.DataPath, "Cache");
				long n = 0;
				if (Directory.Exists(dir)) foreach (string f in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories)) n += new FileInfo(f).Length;
				return n;
			}
		}
		/// <summary>
		/// The limit is fixed at 4 GiB here, while Unity takes it from the cache's
		/// maximumAvailableStorageSpace setting.
		/// </summary>
		public static long spaceFree => Math.Max(0, (4L << 30) - spaceOccupied);
		public static bool IsVersionCached(string url, int version) => File.Exists(CachePath(url, version));

		internal static string CachePath(string url, int version) =>
			Path.Combine(PlayerLoop.DataPath, "Cache", Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url))).ToLowerInvariant(), version.ToString());
	}
}
