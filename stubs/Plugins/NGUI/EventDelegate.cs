// Stand-in for NGUI's EventDelegate: a callback or a method found by name on a target, with parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;
		[NonSerialized] object mValue;
		[NonSerialized] public Type expectedType = typeof(void);

		public Parameter() { }
		public Parameter(Object obj, string field) { this.obj = obj; this.field = field; }
		public Parameter(object val) { mValue = val; }

		public object value
		{
			get
			{
				if (mValue != null) return mValue;
				if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
				Type t = obj.GetType();
				const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = t.GetField(this.field, f);
				if (fi != null) return fi.GetValue(obj);
				PropertyInfo pi = t.GetProperty(this.field, f);
				return pi?.GetValue(obj);
			}
			set { mValue = value; }
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	public bool oneShot;
	[NonSerialized] Callback mCallback;
	[NonSerialized] MethodInfo mMethod;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public Parameter[] parameters
	{
		get { if (mMethod == null && mCallback == null) Cache(); return mParameters; }
	}

	public bool isValid => mCallback != null || mTarget != null && Cache() != null;

	public void Set(Callback call)
	{
		Clear();
		mCallback = call;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		Clear();
		mTarget = target;
		mMethodName = methodName;
		if (Cache() == null && target != null) Debug.LogError("Could not find method '" + methodName + "' on " + target.GetType());
	}

	public void Clear() { mTarget = null; mMethodName = null; mCallback = null; mMethod = null; mParameters = null; }

	MethodInfo Cache()
	{
		if (mMethod != null || (object)mTarget == null || string.IsNullOrEmpty(mMethodName)) return mMethod;
		const BindingFlags f = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(f))
				if (m.Name == mMethodName) { mMethod = m; break; }
		if (mMethod == null) return null;
		ParameterInfo[] ps = mMethod.GetParameters();
		if (mParameters == null || mParameters.Length != ps.Length)
		{
			Parameter[] old = mParameters;
			mParameters = new Parameter[ps.Length];
			for (int i = 0; i < ps.Length; i++) mParameters[i] = old != null && i < old.Length && old[i] != null ? old[i] : new Parameter();
		}
		for (int i = 0; i < ps.Length; i++) if (mParameters[i] != null) mParameters[i].expectedType = ps[i].ParameterType;
		return mMethod;
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			if (mCallback.Target is Object o && o == null) return false;
			mCallback();
			return true;
		}
		if (mTarget == null || Cache() == null) return false;
		ParameterInfo[] ps = mMethod.GetParameters();
		object[] args = ps.Length == 0 ? null : new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			Type pt = ps[i].ParameterType;
			object v = mParameters[i]?.value;
			if (v is GameObject go && typeof(Component).IsAssignableFrom(pt)) v = go.GetComponent(pt);
			else if (v is Component c && pt == typeof(GameObject)) v = c.gameObject;
			else if (v is IConvertible && pt.IsPrimitive && v.GetType() != pt) v = Convert.ChangeType(v, pt);
			args[i] = v ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
		}
		mMethod.Invoke(mMethod.IsStatic ? null : mTarget, args);
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj is Callback cb) return mCallback != null && mCallback.Equals(cb);
		if (obj is EventDelegate d)
			return ReferenceEquals(this, d) || (mCallback != null ? mCallback.Equals(d.mCallback) : d.mCallback == null && (object)mTarget == d.mTarget && mMethodName == d.mMethodName);
		return false;
	}

	public override int GetHashCode() => mMethodName?.GetHashCode() ?? 0;

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try { del.Execute(); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
				catch (Exception e) { Debug.LogException(e); }
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			i++;
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		list.Clear();
		return Add(list, callback);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		// A new entry is added even when an equal callback is already listed. NGUI itself returns
		// the existing entry instead.
		var del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) => Add(list, ev, ev != null && ev.oneShot);

	// An instance already in the list is not added twice; a new instance always is.
	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list) if (ReferenceEquals(d, ev)) return;
		// For a delegate with a target and method, NGUI itself skips an entry that is equal by
		// target and method name. It then adds a copy that shares the parameters and leaves the
		// caller's instance unchanged. Here the caller's own instance is listed and its oneShot is
		// overwritten.
		ev.oneShot = oneShot;
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		return list.RemoveAll(d => d != null && d.Equals(callback)) > 0;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		return list.RemoveAll(d => d != null && d.Equals(ev)) > 0;
	}
}
