// Stand-in for the Unity engine: builds prefab assets from the text view format (one GameObject a line, two spaces of indent a level: [~]name [: Comp, Comp(field=value, ...)]).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine.StandIn
{
	static class Views
	{
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static bool s_LoadedAll;
		static int s_Scanned;

		internal static GameObject Build(string text)
		{
			var nodes = new List<GameObject>();
			var stack = new List<Transform>();
			var refs = new List<Action>();
			bool was = World.BuildingAsset;
			World.BuildingAsset = true;
			try
			{
				foreach (string raw in text.Split('\n'))
				{
					string line = raw.TrimEnd('\r');
					string body = line.TrimStart(' ');
					if (body.Length == 0 || body.StartsWith("#")) continue;
					int depth = (line.Length - body.Length) / 2;
					int colon = body.IndexOf(':');
					string name = (colon < 0 ? body : body.Substring(0, colon)).Trim();
					var go = new GameObject(name.TrimStart('~'));
					go.m_ActiveSelf = !name.StartsWith("~");
					if (depth > 0 && stack.Count >= depth) go.transform.SetParent(stack[depth - 1], false);
					if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
					stack.Add(go.transform);
					nodes.Add(go);
					if (colon >= 0)
						foreach (string comp in Split(body.Substring(colon + 1)))
							AddComponent(go, comp, nodes, refs);
				}
				foreach (Action a in refs) a();
				foreach (GameObject go in nodes)
					foreach (Component c in go.m_Components)
						if (c is MonoBehaviour) Object.CopyFields(c, c, new Dictionary<Object, Object>());
			}
			finally { World.BuildingAsset = was; }
			return nodes.Count > 0 ? nodes[0] : null;
		}

		static void AddComponent(GameObject go, string spec, List<GameObject> nodes, List<Action> refs)
		{
			int open = spec.IndexOf('(');
			string typeName = (open < 0 ? spec : spec.Substring(0, open)).Trim();
			if (typeName == "Transform" || typeName == "UnityEngine.Transform") return;
			Type type = FindType(typeName);
			if (type == null) { Debug.LogWarning("The referenced script (" + typeName + ") on this Behaviour (Game Object '" + go.name + "') is missing!"); return; }
			Component c = go.GetComponent(type) is Component have && have.GetType() == type ? have : go.AddComponent(type);
			if (open < 0) return;
			foreach (string arg in Split(spec.Substring(open + 1, spec.LastIndexOf(')') - open - 1)))
			{
				int eq = arg.IndexOf('=');
				string member = arg.Substring(0, eq).Trim(), value = arg.Substring(eq + 1).Trim();
				if (value.StartsWith("@"))
				{
					string target = value.Substring(1), method = null;
					int dot = target.IndexOf('.');
					if (dot > 0) { method = target.Substring(dot + 1); target = target.Substring(0, dot); }
					refs.Add(() =>
					{
						GameObject node = nodes.Find(n => n.name == target);
						if (node == null) Debug.LogWarning("View reference not found: " + value);
						else if (method != null) Set(c, member, t => Call(t, node, method));
						else Set(c, member, t => t == typeof(GameObject) ? node : typeof(Component).IsAssignableFrom(t) ? node.GetComponent(t) : null);
					});
				}
				else Set(c, member, t => Parse(value, t));
			}
		}

		// @node.Method for a serialized event list (e.g. NGUI's onClick): one entry calling Method on the node's script that has it.
		static object Call(Type list, GameObject node, string method)
		{
			Component target = node.m_Components.Find(x => x is MonoBehaviour && Has(x.GetType(), method));
			if (target == null) Debug.LogWarning("View method not found: " + node.name + "." + method);
			var l = (System.Collections.IList)Activator.CreateInstance(list);
			l.Add(Activator.CreateInstance(list.GetGenericArguments()[0], target, method));
			return l;
		}

		static bool Has(Type t, string method) => t != null && (t.GetMember(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Length > 0 || Has(t.BaseType, method));

		static void Set(Component c, string member, Func<Type, object> value)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				const BindingFlags all = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo f = t.GetField(member, all);
				if (f != null) { f.SetValue(c, value(f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(member, all);
				if (p != null && p.CanWrite) { p.SetValue(c, value(p.PropertyType)); return; }
			}
			Debug.LogWarning("View field not found: " + c.GetType().Name + "." + member);
		}

		static object Parse(string v, Type t)
		{
			if (v.StartsWith("\"")) { string s = v.Substring(1, v.Length - 2).Replace("\\n", "\n").Replace("\\\"", "\"").Replace("\\\\", "\\"); return t.IsEnum ? Enum.Parse(t, s) : s; }
			if (v == "true" || v == "false") return v == "true";
			// [a; b; c] an array, (x y z) a Vector3.
			if (t.IsArray) { string[] items = v.Trim('[', ']').Split(';', StringSplitOptions.RemoveEmptyEntries); Array a = Array.CreateInstance(t.GetElementType(), items.Length); for (int i = 0; i < items.Length; i++) a.SetValue(Parse(items[i].Trim(), t.GetElementType()), i); return a; }
			if (t == typeof(Vector3)) { float[] f = Array.ConvertAll(v.Trim('(', ')').Split(' ', StringSplitOptions.RemoveEmptyEntries), x => float.Parse(x, CultureInfo.InvariantCulture)); return new Vector3(f[0], f[1], f[2]); }
			if (t.IsEnum) return Enum.ToObject(t, long.Parse(v, CultureInfo.InvariantCulture));
			return Convert.ChangeType(double.Parse(v, CultureInfo.InvariantCulture), t == typeof(object) ? typeof(double) : t, CultureInfo.InvariantCulture);
		}

		// Splits on commas outside parentheses and quotes.
		static List<string> Split(string s)
		{
			var parts = new List<string>();
			var cur = new StringBuilder();
			int depth = 0;
			bool quoted = false;
			for (int i = 0; i < s.Length; i++)
			{
				char ch = s[i];
				if (quoted && ch == '\\' && i + 1 < s.Length) { cur.Append(ch).Append(s[++i]); continue; }
				if (ch == '"') quoted = !quoted;
				else if (!quoted && ch == '(') depth++;
				else if (!quoted && ch == ')') depth--;
				else if (!quoted && depth == 0 && ch == ',') { parts.Add(cur.ToString().Trim()); cur.Clear(); continue; }
				cur.Append(ch);
			}
			if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString().Trim());
			return parts;
		}

		// Component types by simple and full name, from UnityEngine and the assemblies that reference it (the global namespace wins).
		static Type FindType(string name)
		{
			if (!s_Types.ContainsKey(name))
			{
				if (!s_LoadedAll)
				{
					s_LoadedAll = true;
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
						foreach (AssemblyName r in a.GetReferencedAssemblies())
							try { Assembly.Load(r); } catch (Exception) { }
				}
				Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
				if (all.Length != s_Scanned)
				{
					s_Scanned = all.Length;
					foreach (Assembly a in all)
					{
						if (a != typeof(Component).Assembly && Array.TrueForAll(a.GetReferencedAssemblies(), r => r.Name != "UnityEngine")) continue;
						Type[] types;
						try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, x => x != null); }
						foreach (Type t in types)
							if (typeof(Component).IsAssignableFrom(t))
								foreach (string n in new[] { t.Name, t.FullName })
									if (!s_Types.TryGetValue(n, out Type had) || had.Namespace != null && t.Namespace == null) s_Types[n] = t;
					}
				}
			}
			return s_Types.TryGetValue(name, out Type found) ? found : null;
		}
	}
}
