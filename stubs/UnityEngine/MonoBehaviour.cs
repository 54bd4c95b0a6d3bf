// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke; its messages are called by the player loop).
using System;
using System.Collections;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) => routine == null ? throw new NullReferenceException("routine is null") : Coroutines.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = World.FindMethod(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Coroutines.Start(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => c.m_Routine == routine);
		public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, c => c == routine);
		public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_Method == methodName);
		public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

		public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, 0f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);
		public void CancelInvoke() => Invokes.Cancel(this, null);
		public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
		public bool IsInvoking() => Invokes.Any(this, null);
		public bool IsInvoking(string methodName) => Invokes.Any(this, methodName);
	}
}
