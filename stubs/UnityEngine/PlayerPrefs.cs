// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file under PlayerLoop.DataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> s_Prefs;
		static string FilePath => Path.Combine(PlayerLoop.DataPath, "PlayerPrefs.json");
		static Dictionary<string, string[]> Prefs => s_Prefs ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();

		static string Get(string key, string kind) => Prefs.TryGetValue(key, out string[] v) && v[0] == kind ? v[1] : null;
		static void Set(string key, string kind, string value) => Prefs[key] = new[] { kind, value };

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") => Get(key, "s") ?? defaultValue;
		public static void SetInt(string key, int value) => Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "s", value);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) => Prefs.Remove(key);
		public static void DeleteAll() => Prefs.Clear();
		public static void Save()
		{
			Directory.CreateDirectory(PlayerLoop.DataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
		internal static void Reset() => s_Prefs = null;
	}
}
