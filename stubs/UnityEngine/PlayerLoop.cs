// Stand-in for the Unity engine: the player loop (messages, frame order, destroy queue) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	public static class PlayerLoop
	{
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string DataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
		public static float? FixedStep;
		public static bool QuitRequested;
		static Stopwatch s_Clock;
		static double s_Last;
		static bool s_QuitSent;
		static readonly MainThreadContext s_Context = new MainThreadContext();

		internal static double Clock => (s_Clock ??= Stopwatch.StartNew()).Elapsed.TotalSeconds;

		public static void Boot()
		{
			s_Last = Clock;
			World.NewScene();
		}

		public static void Frame()
		{
			double now = Clock;
			Time.Advance(FixedStep ?? (Time.frameCount == 0 ? 0.02f : (float)(now - s_Last)));
			s_Last = now;
			if (SynchronizationContext.Current != s_Context) SynchronizationContext.SetSynchronizationContext(s_Context);
			SceneManager.Tick();
			for (int pass = 0; pass < 10 && World.Each(b => !b.m_Started, b => { b.m_Started = true; World.Message(b, "Start"); }); pass++) { }
			// FixedUpdate runs exactly once per frame here, whatever the frame's length, unlike
			// Unity, which calls it zero or more times per frame so that it keeps pace with
			// fixedDeltaTime.
			World.Each(b => b.m_Started, b => World.Message(b, "FixedUpdate"));
			World.Each(b => b.m_Started, b => World.Message(b, "Update"));
			s_Context.Run();
			Coroutines.Tick();
			Invokes.Tick();
			World.Each(b => b.m_Started, b => World.Message(b, "LateUpdate"));
			World.ProcessDestroyQueue();
			Coroutines.EndOfFrame();
			World.ProcessDestroyQueue();
			if (QuitRequested && !s_QuitSent)
			{
				s_QuitSent = true;
				World.Each(b => true, b => World.Message(b, "OnApplicationQuit"));
				PlayerPrefs.Save();
			}
			World.Objects.RemoveAll(go => go.m_Destroyed);
			World.Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		public static void Pause(bool paused) => World.Each(b => true, b => World.Call(b, World.FindMethod(b.GetType(), "OnApplicationPause", paused), new object[] { paused }));

		public static void Reset()
		{
			foreach (GameObject go in World.Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			World.Objects.Clear();
			World.Behaviours.Clear();
			World.DestroyQueue.Clear();
			Coroutines.All.Clear();
			Invokes.Clear();
			Time.Reset();
			SceneManager.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			QuitRequested = s_QuitSent = false;
			s_Last = Clock;
		}
	}

	// The main thread's SynchronizationContext, as the player has: work posted to it (a task continued on the main
	// thread) runs in the next frame, after Update.
	sealed class MainThreadContext : SynchronizationContext
	{
		readonly Queue<KeyValuePair<SendOrPostCallback, object>> m_Posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

		/// <summary>
		/// Send is not overridden, so the base SynchronizationContext runs a sent callback at once
		/// on the calling thread. Unity's context instead queues such a call for the main thread
		/// and waits for it when it comes from another thread.
		/// </summary>
		public override void Post(SendOrPostCallback d, object state) { lock (m_Posted) m_Posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state)); }

		internal void Run()
		{
			KeyValuePair<SendOrPostCallback, object>[] due;
			lock (m_Posted) { due = m_Posted.ToArray(); m_Posted.Clear(); }
			foreach (var p in due)
			{
				try { p.Key(p.Value); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	static class World
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> DestroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool BuildingAsset;
		static readonly Dictionary<(Type, string, Type), MethodInfo> s_Methods = new Dictionary<(Type, string, Type), MethodInfo>();

		internal static void NewScene()
		{
			var cam = new GameObject("Main Camera") { tag = "MainCamera" };
			cam.transform.localPosition = new Vector3(0, 1, -10);
			foreach (string n in new[] { "Camera", "AudioListener" })
			{
				Type t = typeof(World).Assembly.GetType("UnityEngine." + n);
				if (t != null) cam.AddComponent(t);
			}
		}

		// Calls act on every live behaviour that has had OnEnable (enabled and active) and matches when; true if any matched.
		internal static bool Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
		{
			bool any = false;
			foreach (MonoBehaviour b in Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_OnEnabled && when(b)) { any = true; act(b); }
			return any;
		}

		// A method named so, declared on the script or its bases below MonoBehaviour, taking no argument or one that fits arg.
		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			var key = (type, name, arg?.GetType());
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0) none ??= m;
					else if (p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) one ??= m;
				}
			return s_Methods[key] = arg != null ? one ?? none : none ?? one;
		}

		internal static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, null);
			if (m != null && m.GetParameters().Length == 0) Call(b, m, null);
		}

		internal static void Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			if (m == null) return;
			try
			{
				if (m.Invoke(b, m.GetParameters().Length == 0 ? null : args) is IEnumerator e && !b.m_Destroyed && b.gameObject.activeInHierarchy) Coroutines.Start(b, e, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		internal static void Activate(MonoBehaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; Message(b, "Awake"); }
			if (b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Enable(b);
		}
		internal static void Enable(MonoBehaviour b) { if (!b.m_OnEnabled) { b.m_OnEnabled = true; Message(b, "OnEnable"); } }
		internal static void Disable(MonoBehaviour b) { if (b.m_OnEnabled) { b.m_OnEnabled = false; Message(b, "OnDisable"); } }

		// go's activeInHierarchy has just become active.
		internal static void Propagate(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour b && !b.m_Destroyed)
				{
					if (!active) { Disable(b); Coroutines.Stop(b, _ => true); }
					else if (go.activeInHierarchy) Activate(b);
				}
			foreach (Transform t in go.transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf && t.m_GameObject.activeInHierarchy == active) Propagate(t.m_GameObject, active);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) { go.m_ActiveSelf = false; Propagate(go, false); go.m_ActiveSelf = true; }
				DestroyTree(go);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
			}
			else if (obj is Transform t) Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b) { Disable(b); Ending(b); }
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		static void Ending(MonoBehaviour b)
		{
			Coroutines.Stop(b, _ => true);
			Invokes.Cancel(b, null);
			if (b.m_Awoken) Message(b, "OnDestroy");
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) if (c is MonoBehaviour b) Ending(b);
			foreach (Transform t in go.transform.m_Children.ToArray()) DestroyTree(t.m_GameObject);
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			go.m_Destroyed = true;
		}

		internal static void ProcessDestroyQueue()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				List<KeyValuePair<Object, float>> due = DestroyQueue.FindAll(p => p.Value <= Time.time);
				if (due.Count == 0) return;
				DestroyQueue.RemoveAll(p => p.Value <= Time.time);
				foreach (var p in due) DestroyNow(p.Key);
			}
		}
	}
}
