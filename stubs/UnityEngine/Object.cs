// Stand-in for the Unity engine: UnityEngine.Object (lifetime, fake null, Instantiate as a deep copy, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_Id = Interlocked.Increment(ref s_NextId);
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get => m_Name; set => m_Name = value; }
		public int GetInstanceID() => m_Id;
		public override int GetHashCode() => m_Id;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) World.DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyObject(Object obj) => Destroy(obj, 0f);
		public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.m_DontDestroy = true;
		}

		public static Object Instantiate(Object original) => Clone(original, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

		static Object Clone(Object original, bool placed, Vector3 pos, Quaternion rot)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Copies a plain Object, one that is neither a GameObject nor a Component, field
				// by field with MemberwiseClone, so its arrays, lists and other reference fields
				// stay shared with the original. Unity instead copies the serialized fields of
				// such an object into new ones.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Id = Interlocked.Increment(ref s_NextId);
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, map, null);
			foreach (var pair in map)
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			root.name = src.name + "(Clone)";
			Transform st = src.transform, rt = root.transform;
			if (placed) { rt.position = pos; rt.rotation = rot; }
			else if (st.parent != null) { rt.position = st.position; rt.rotation = st.rotation; }
			root.SetActive(src.m_ActiveSelf);
			return original is Component c ? map[c] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, Transform parent)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.m_ActiveSelf = false;
			go.transform.SetParent(parent, false);
			if (parent != null) go.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = go;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform t)
				{
					go.transform.m_LocalPosition = t.m_LocalPosition; go.transform.m_LocalRotation = t.m_LocalRotation; go.transform.m_LocalScale = t.m_LocalScale;
					map[t] = go.transform;
				}
				else map[c] = go.AddComponentNow(c.GetType(), false);
			}
			foreach (Transform child in src.transform.m_Children)
				CopyTree(child.gameObject, map, go.transform);
			return go;
		}

		// Unity's serialization rules: MonoBehaviours copy public and [SerializeField] fields; engine components copy all their fields.
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			bool script = src is MonoBehaviour;
			if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || script && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (CopyValue(f.GetValue(src), f.FieldType, map, script ? 0 : -1, out object v)) f.SetValue(dst, v);
				}
		}

		// depth < 0: engine component (shallow copy of what Unity would not serialize); depth >= 0: script serialization.
		static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (type == typeof(object)) return depth < 0;
			if (type.IsPrimitive || type.IsEnum || type == typeof(decimal)) return true;
			if (type == typeof(string)) { if (depth >= 0) result = v ?? ""; return true; }
			if (typeof(Object).IsAssignableFrom(type)) { if (v != null && map.TryGetValue((Object)v, out Object m)) result = m; return true; }
			if (type.IsValueType) return true;
			Type elem = type.IsArray && type.GetArrayRank() == 1 ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			if (elem != null)
			{
				if (v == null && depth < 0) return true;
				if (depth > 7) return false;
				var items = (IList)v ?? Array.Empty<object>();
				IList list = type.IsArray ? Array.CreateInstance(elem, items.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Count; i++)
				{
					if (!CopyValue(items[i], elem, map, depth < 0 ? depth : depth + 1, out object e)) return depth < 0;
					if (type.IsArray) list[i] = e; else list.Add(e);
				}
				result = list;
				return true;
			}
			if (depth < 0) return true;
			if (!type.IsDefined(typeof(SerializableAttribute), false) || type.IsAbstract || typeof(Delegate).IsAssignableFrom(type) || type.IsGenericType || depth > 7) return false;
			bool ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
			if (v == null && !ctor) return false;
			object copy = ctor ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && v != null && CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out object fv))
						f.SetValue(copy, fv);
			result = copy;
			return true;
		}

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in World.Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			// As in Unity, the array is of the asked type, so "as T[]" works on it.
			if (!typeof(Object).IsAssignableFrom(type)) return list.ToArray();
			var found = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(found);
			return found;
		}
	}
}
