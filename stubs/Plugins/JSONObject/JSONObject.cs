// Stand-in for the JSONObject script: parses JSON text; an object's fields can be read back as strings.
using System.Collections.Generic;

public class JSONObject
{
	readonly object m_Value;

	public JSONObject(string json) { m_Value = MiniJson.Deserialize(json); }

	// null unless the text was a JSON object; strings lose their quotes, other values keep their JSON text
	public Dictionary<string, string> ToDictionary()
	{
		var obj = m_Value as Dictionary<string, object>;
		if (obj == null) return null;
		var result = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> e in obj) result[e.Key] = e.Value as string ?? MiniJson.Serialize(e.Value);
		return result;
	}
}
