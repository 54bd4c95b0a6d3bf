// Stand-in for iTween: each tween is a component on its target, stepped by the player loop and removed when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these four ease types exist here, while iTween has many more, such as spring and
	/// easeInOutSine.
	/// </summary>
	public enum EaseType { linear, easeOutQuad, easeInQuart, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	enum Kind { MoveTo, MoveBy, ScaleTo, ScaleBy, RotateTo, ColorTo, ShakePosition, ShakeRotation, ShakeScale, PunchScale }

	Kind m_Kind;
	Hashtable m_Args;
	bool m_Local, m_Init, m_Back;
	float m_Time, m_Delay, m_Passed, m_Last;
	EaseType m_Ease;
	LoopType m_Loop;
	Vector3 m_From, m_To;
	Color[] m_FromColors, m_ToColors;
	Renderer[] m_Renderers;

	/// <summary>
	/// An odd argument count drops the last argument here, while iTween logs an error and returns
	/// null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo, true); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo, true); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleBy, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo, false); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ColorTo, false); }
	public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.ColorTo, true); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition, false); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation, false); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeScale, false); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale, false); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	static T Arg<T>(Hashtable args, string key, T fallback)
	{
		object v = args[key];
		if (v == null) return fallback;
		if (v is T same) return same;
		if (v is string s && typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), s, true);
		return (T)Convert.ChangeType(v, typeof(T));
	}

	/// <summary>
	/// Callback keys such as oncomplete and onstart are not read here, and neither are speed and
	/// ignoretimescale; iTween sends the callbacks and can work out the time from speed.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		iTween t = target.AddComponent<iTween>();
		t.m_Kind = kind;
		t.m_Args = args;
		t.m_Local = Arg(args, "islocal", false);
		t.m_Time = Arg(args, "time", 1f);
		t.m_Delay = Arg(args, "delay", 0f);
		t.m_Ease = Arg(args, "easetype", EaseType.easeOutExpo);
		t.m_Loop = Arg(args, "looptype", LoopType.none);
		if (!from) return;
		// "From" tweens jump to the given value at once and run back to the current one.
		t.Begin();
		Vector3 to = t.m_From;
		t.m_From = t.m_To;
		t.m_To = to;
		Color[] toColors = t.m_FromColors;
		t.m_FromColors = t.m_ToColors;
		t.m_ToColors = toColors;
		t.Apply(0f);
	}

	Vector3 Current()
	{
		Transform tr = transform;
		switch (m_Kind)
		{
			case Kind.MoveTo: case Kind.MoveBy: case Kind.ShakePosition: return m_Local ? tr.localPosition : tr.position;
			case Kind.RotateTo: case Kind.ShakeRotation: return m_Local ? tr.localEulerAngles : tr.eulerAngles;
			default: return tr.localScale;
		}
	}

	// x/y/z replace single axes of the base value; a vector key replaces it whole.
	Vector3 Target(Vector3 v, string vectorKey)
	{
		if (vectorKey != null && m_Args[vectorKey] is Vector3 whole) v = whole;
		v.x = Arg(m_Args, "x", v.x);
		v.y = Arg(m_Args, "y", v.y);
		v.z = Arg(m_Args, "z", v.z);
		return v;
	}

	void Begin()
	{
		m_Init = true;
		m_From = Current();
		switch (m_Kind)
		{
			case Kind.MoveTo: m_To = Target(m_From, "position"); break;
			// ScaleTo and RotateTo take only x, y and z here, and a whole scale or rotation value
			// is ignored, while iTween accepts one as a Vector3 or Transform.
			case Kind.ScaleTo: case Kind.RotateTo: m_To = Target(m_From, null); break;
			case Kind.MoveBy: m_To = Target(Vector3.zero, "position"); break;
			case Kind.ScaleBy: m_To = Target(Vector3.one, "scale"); break;
			default: m_To = Target(Vector3.zero, "amount"); break;
		}
		if (m_Kind != Kind.ColorTo) return;
		// every renderer below keeps the channels the args do not name
		m_Renderers = Array.FindAll(GetComponentsInChildren<Renderer>(true), r => r.material != null);
		m_FromColors = new Color[m_Renderers.Length];
		m_ToColors = new Color[m_Renderers.Length];
		for (int i = 0; i < m_Renderers.Length; i++)
		{
			Color c = m_FromColors[i] = m_Renderers[i].material.color;
			if (m_Args["color"] is Color whole) c = whole;
			m_ToColors[i] = new Color(Arg(m_Args, "r", c.r), Arg(m_Args, "g", c.g), Arg(m_Args, "b", c.b), Arg(m_Args, "a", c.a));
		}
	}

	void Set(Vector3 v)
	{
		Transform tr = transform;
		switch (m_Kind)
		{
			case Kind.MoveTo: case Kind.MoveBy: case Kind.ShakePosition: if (m_Local) tr.localPosition = v; else tr.position = v; break;
			case Kind.RotateTo: case Kind.ShakeRotation: if (m_Local) tr.localEulerAngles = v; else tr.eulerAngles = v; break;
			default: tr.localScale = v; break;
		}
	}

	static Vector3 Shake(Vector3 amount, float k)
	{
		return new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) * k;
	}

	void Apply(float t)
	{
		float e = m_Ease == EaseType.linear ? t : LeanTween.Ease(m_Ease == EaseType.easeOutQuad ? LeanTweenType.easeOutQuad
			: m_Ease == EaseType.easeInQuart ? LeanTweenType.easeInQuart : LeanTweenType.easeOutExpo, t);
		switch (m_Kind)
		{
			case Kind.MoveTo: Set(m_From + (m_To - m_From) * e); break;
			// adds its share of the amount each frame, so overlapping moves add up
			case Kind.MoveBy: Set(Current() + m_To * (e - m_Last)); m_Last = e; break;
			case Kind.ScaleTo: Set(m_From + (m_To - m_From) * e); break;
			case Kind.ScaleBy: Set(Vector3.Scale(m_From, Vector3.one + (m_To - Vector3.one) * e)); break;
			case Kind.RotateTo:
				Set(new Vector3(m_From.x + Mathf.DeltaAngle(m_From.x, m_To.x) * e, m_From.y + Mathf.DeltaAngle(m_From.y, m_To.y) * e, m_From.z + Mathf.DeltaAngle(m_From.z, m_To.z) * e));
				break;
			case Kind.ShakePosition: case Kind.ShakeRotation: case Kind.ShakeScale: Set(t >= 1f ? m_From : m_From + Shake(m_To, 1f - t)); break;
			case Kind.PunchScale: Set(m_From + m_To * (Mathf.Sin(t * Mathf.PI * 4f) * (1f - t))); break;
			case Kind.ColorTo:
				for (int i = 0; i < m_Renderers.Length; i++)
					if (m_Renderers[i] != null) m_Renderers[i].material.color = m_FromColors[i] + (m_ToColors[i] - m_FromColors[i]) * e;
				break;
		}
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (m_Delay > 0f) { m_Delay -= dt; if (m_Delay > 0f) return; dt = -m_Delay; m_Delay = 0f; }
		if (!m_Init) Begin();
		m_Passed += dt;
		float t = m_Time <= 0f ? 1f : Mathf.Clamp01(m_Passed / m_Time);
		Apply(m_Back ? 1f - t : t);
		if (t < 1f) return;
		if (m_Loop == LoopType.none) { Destroy(this); return; }
		m_Passed = 0f;
		m_Last = 0f;
		if (m_Loop == LoopType.pingPong) m_Back = !m_Back;
	}
}
