// Stand-in for the MiniJSON script: JSON text to and from Dictionary<string, object>, List<object>, long, double, string, bool and null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public static class MiniJson
{
	// Returns null for text that is not valid JSON.
	public static object Deserialize(string json)
	{
		if (json == null) return null;
		int i = 0;
		try
		{
			object v = Parse(json, ref i);
			Skip(json, ref i);
			// Text left over after the first value makes the result null here. MiniJSON itself
			// returns the first value and ignores the rest.
			return i == json.Length ? v : null;
		}
		catch (FormatException) { return null; }
		catch (IndexOutOfRangeException) { return null; }
	}

	static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

	static void Expect(string s, ref int i, string word)
	{
		if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0) throw new FormatException();
		i += word.Length;
	}

	static object Parse(string s, ref int i)
	{
		Skip(s, ref i);
		char c = s[i];
		switch (c)
		{
			case '{':
				var obj = new Dictionary<string, object>();
				i++; Skip(s, ref i);
				if (s[i] == '}') { i++; return obj; }
				while (true)
				{
					Skip(s, ref i);
					if (s[i] != '"') throw new FormatException();
					string key = ParseString(s, ref i);
					Skip(s, ref i);
					Expect(s, ref i, ":");
					obj[key] = Parse(s, ref i);
					Skip(s, ref i);
					if (s[i] == ',') { i++; continue; }
					Expect(s, ref i, "}");
					return obj;
				}
			case '[':
				var list = new List<object>();
				i++; Skip(s, ref i);
				if (s[i] == ']') { i++; return list; }
				while (true)
				{
					list.Add(Parse(s, ref i));
					Skip(s, ref i);
					if (s[i] == ',') { i++; continue; }
					Expect(s, ref i, "]");
					return list;
				}
			case '"': return ParseString(s, ref i);
			case 't': Expect(s, ref i, "true"); return true;
			case 'f': Expect(s, ref i, "false"); return false;
			case 'n': Expect(s, ref i, "null"); return null;
		}
		int start = i;
		while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
		string num = s.Substring(start, i - start);
		long l;
		if (long.TryParse(num, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) return l;
		return double.Parse(num, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	static string ParseString(string s, ref int i)
	{
		var sb = new StringBuilder();
		i++;
		while (s[i] != '"')
		{
			char c = s[i++];
			if (c != '\\') { sb.Append(c); continue; }
			c = s[i++];
			switch (c)
			{
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'u': sb.Append((char)Convert.ToInt32(s.Substring(i, 4), 16)); i += 4; break;
				default: sb.Append(c); break;
			}
		}
		i++;
		return sb.ToString();
	}

	public static string Serialize(object value)
	{
		var sb = new StringBuilder();
		Write(sb, value);
		return sb.ToString();
	}

	static void Write(StringBuilder sb, object v)
	{
		if (v == null) { sb.Append("null"); return; }
		if (v is string str) { WriteString(sb, str); return; }
		if (v is bool b) { sb.Append(b ? "true" : "false"); return; }
		if (v is IDictionary dict)
		{
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in dict)
			{
				if (!first) sb.Append(',');
				first = false;
				WriteString(sb, e.Key.ToString());
				sb.Append(':');
				Write(sb, e.Value);
			}
			sb.Append('}');
			return;
		}
		if (v is IEnumerable items)
		{
			sb.Append('[');
			bool first = true;
			foreach (object item in items)
			{
				if (!first) sb.Append(',');
				first = false;
				Write(sb, item);
			}
			sb.Append(']');
			return;
		}
		if (v is char ch) { WriteString(sb, ch.ToString()); return; }
		if (v is float f) { sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); return; }
		if (v is double d) { sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); return; }
		if (v is IConvertible conv && !(v is Enum)) { sb.Append(conv.ToString(CultureInfo.InvariantCulture)); return; }
		WriteString(sb, v.ToString());
	}

	static void WriteString(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}
}
