// Stand-in for the Unity engine: coroutines, yield instructions, AsyncOperation and Invoke, stepped by the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Method;
		internal bool m_Done, m_EndOfFrame;
		internal int m_Frame;
		internal float m_Until = float.NegativeInfinity;
		internal Func<bool> m_Wait;
		internal List<Coroutine> m_Waiters;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal Func<bool> m_IsDone;
		internal float m_Progress;
		public bool isDone => m_IsDone == null || m_IsDone();
		public float progress => isDone ? 1f : m_Progress;
		/// <summary>
		/// allowSceneActivation is only stored here, and isDone and progress ignore it. In Unity,
		/// setting it to false holds a scene load at progress 0.9 with isDone false until it is set
		/// back to true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.StandIn
{
	static class Coroutines
	{
		internal static readonly List<Coroutine> All = new List<Coroutine>();
		static bool s_InEndOfFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
			All.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in All) if (c.m_Owner == (object)owner && !c.m_Done && match(c)) c.m_Done = true;
		}

		static void Step(Coroutine c)
		{
			object y;
			try
			{
				if (!c.m_Routine.MoveNext()) { Finish(c); return; }
				y = c.m_Routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); Finish(c); return; }
			if (c.m_Done) return;
			int frame = Time.frameCount;
			c.m_Frame = frame + 1; c.m_Until = float.NegativeInfinity; c.m_Wait = null; c.m_EndOfFrame = false;
			switch (y)
			{
				case WaitForSeconds w: c.m_Until = Time.time + w.m_Seconds; break;
				case WaitForEndOfFrame _: c.m_EndOfFrame = true; c.m_Frame = s_InEndOfFrame ? frame + 1 : frame; break;
				case CustomYieldInstruction ci: c.m_Wait = () => !ci.keepWaiting; break;
				case AsyncOperation op: c.m_Wait = () => op.isDone; break;
				case IEnumerator e: Wait(c, Start(c.m_Owner, e, null)); break;
				case Coroutine k: Wait(c, k); break;
			}
		}

		static void Wait(Coroutine c, Coroutine child)
		{
			if (child == null || child.m_Done) return;
			c.m_Frame = int.MaxValue;
			(child.m_Waiters ??= new List<Coroutine>()).Add(c);
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			if (c.m_Waiters == null) return;
			foreach (Coroutine w in c.m_Waiters) if (!w.m_Done) Step(w);
		}

		static void Run(bool endOfFrame)
		{
			s_InEndOfFrame = endOfFrame;
			int frame = Time.frameCount;
			foreach (Coroutine c in All.ToArray())
			{
				if (c.m_Done || c.m_EndOfFrame != endOfFrame || c.m_Frame > frame || Time.time < c.m_Until) continue;
				if (c.m_Wait != null)
				{
					bool ready;
					try { ready = c.m_Wait(); } catch (Exception e) { Debug.LogException(e); ready = true; }
					if (!ready) continue;
				}
				Step(c);
			}
			All.RemoveAll(c => c.m_Done);
			s_InEndOfFrame = false;
		}

		internal static void Tick() => Run(false);
		internal static void EndOfFrame() => Run(true);
	}

	static class Invokes
	{
		class Entry { internal MonoBehaviour Owner; internal string Name; internal float Due, Rate; internal bool Dead; }
		static readonly List<Entry> s_All = new List<Entry>();

		internal static void Clear() => s_All.Clear();
		internal static void Add(MonoBehaviour owner, string name, float time, float rate) => s_All.Add(new Entry { Owner = owner, Name = name, Due = Time.time + time, Rate = rate });
		internal static void Cancel(MonoBehaviour owner, string name) { foreach (Entry e in s_All) if (e.Owner == (object)owner && (name == null || e.Name == name)) e.Dead = true; }
		internal static bool Any(MonoBehaviour owner, string name) => s_All.Exists(e => !e.Dead && e.Owner == (object)owner && (name == null || e.Name == name));

		internal static void Tick()
		{
			foreach (Entry e in s_All.ToArray())
			{
				if (e.Dead || Time.time < e.Due) continue;
				if (e.Owner.m_Destroyed) { e.Dead = true; continue; }
				if (e.Rate > 0) e.Due += e.Rate; else e.Dead = true;
				MethodInfo m = World.FindMethod(e.Owner.GetType(), e.Name, null);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.");
				else World.Call(e.Owner, m, null);
			}
			s_All.RemoveAll(e => e.Dead);
		}
	}
}
