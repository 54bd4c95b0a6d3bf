// Stand-in for the Unity engine: GameObject (components, active state, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true, m_Asset, m_DontDestroy;
		readonly Transform m_Transform;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Asset = World.BuildingAsset;
			m_Transform = new Transform { m_GameObject = this };
			m_Components.Add(m_Transform);
			if (!m_Asset) World.Objects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws for a tag that is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get => m_Tag; set => m_Tag = value; }
		public bool CompareTag(string tag) => m_Tag == tag;
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => !m_Asset && !m_Destroyed && ActiveInTree;
		internal bool ActiveInTree => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.ActiveInTree);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			if (before != activeInHierarchy) World.Propagate(this, !before);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) => AddComponentNow(componentType, true);
		internal Component AddComponentNow(Type type, bool required)
		{
			if (required)
				foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
					foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
						if (t != null && GetComponent(t) == null) AddComponentNow(t, true);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour mb && !m_Asset)
			{
				World.Behaviours.Add(mb);
				if (activeInHierarchy) World.Activate(mb);
			}
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in m_Components) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) { foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in m_Components) if (c is T t) l.Add(t); return l.ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, includeInactive, l, true); return l.Count > 0 ? l[0] : default; }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { Component[] a = GetComponentsInChildren(type, includeInactive); return a.Length > 0 ? a[0] : null; }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, includeInactive, l, false); return l.ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Array.FindAll(GetComponentsInChildren<Component>(includeInactive), type.IsInstanceOfType);
		static bool Collect<T>(GameObject go, bool includeInactive, List<T> result, bool first)
		{
			if (!includeInactive && !go.ActiveInTree) return false;
			foreach (Component c in go.m_Components) if (c is T t) { result.Add(t); if (first) return true; }
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) if (Collect(child.m_GameObject, includeInactive, result, first)) return true;
			return false;
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				if (t.m_GameObject.ActiveInTree) foreach (Component c in t.m_GameObject.m_Components) if (c is T x) return x;
			return default;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in World.Objects)
					if (go.m_Transform.m_Parent == null && go.name == parts[0] && go.activeInHierarchy)
					{
						Transform t = parts.Length > 1 ? go.m_Transform.Find(parts[1]) : go.m_Transform;
						if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
					}
				return null;
			}
			foreach (GameObject go in World.Objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives null or an empty array here. Unity throws instead.
		/// </summary>
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) { foreach (GameObject go in World.Objects) if (go.m_Tag == tag && go.activeInHierarchy) return go; return null; }
		public static GameObject[] FindGameObjectsWithTag(string tag) => World.Objects.FindAll(go => go.m_Tag == tag && go.activeInHierarchy).ToArray();

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			// Each component type is looked up by name in this assembly and skipped when the type
			// is not there. Unity always adds a mesh filter, a mesh renderer and the matching
			// collider.
			string collider = type == PrimitiveType.Cube ? "Box" : type == PrimitiveType.Sphere ? "Sphere" : type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder ? "Capsule" : "Mesh";
			foreach (string n in new[] { "MeshFilter", "MeshRenderer", collider + "Collider" })
			{
				Type t = typeof(GameObject).Assembly.GetType("UnityEngine." + n);
				if (t != null) go.AddComponent(t);
			}
			return go;
		}

		// Calls methodName on every script of this GameObject that has it (with value when it takes one).
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (Component c in m_Components.ToArray())
			{
				MethodInfo m = c is MonoBehaviour mb && !mb.m_Destroyed ? World.FindMethod(mb.GetType(), methodName, value) : null;
				if (m != null) { any = true; World.Call((MonoBehaviour)c, m, new[] { value }); }
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
