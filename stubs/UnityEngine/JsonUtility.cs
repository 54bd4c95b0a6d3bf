// Stand-in for the Unity engine: JsonUtility (public fields only, as Unity serializes them).
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		/// <summary>
		/// Private fields marked with SerializeField are left out here, though Unity's JsonUtility
		/// serializes them.
		/// </summary>
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver
			{
				Modifiers = { ti => { if (ti.Kind == JsonTypeInfoKind.Object) for (int i = ti.Properties.Count - 1; i >= 0; i--) if (!(ti.Properties[i].AttributeProvider is FieldInfo)) ti.Properties.RemoveAt(i); } }
			}
		};

		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);
		public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
	}
}
