// Stand-in for LeanTween (Dented Pixel): tweens stepped each frame by a hidden runner over the player loop.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum LeanTweenType
{
	linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeInOutQuart,
	easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInBack, easeOutElastic, easeOutBounce,
	easeSpring, easeShake, punch, animationCurve, once, clamp, pingPong
}

public class LTDescr
{
	internal enum Kind { Move, MoveLocal, MoveX, MoveY, MoveLocalX, MoveLocalY, MoveLocalZ, MoveToTransform, MovePath, Scale, ScaleX, ScaleY,
		RotateX, RotateY, RotateZ, RotateLocal, RotateAroundLocal, Alpha, Color, Value, Call }

	static int s_Next;
	internal readonly int m_Id = ++s_Next;
	internal GameObject m_Target;
	internal Kind m_Kind;
	internal Vector3 m_From, m_To, m_Axis;
	internal Color m_FromColor, m_ToColor;
	internal Transform m_ToTrans;
	internal Vector3[] m_Path;
	internal Quaternion m_StartRot;
	internal float m_Time, m_Delay, m_Passed;
	internal bool m_Init, m_Paused, m_Done, m_Back, m_DestroyOnComplete;
	internal LeanTweenType m_Ease = LeanTweenType.linear, m_Loop = LeanTweenType.once;
	internal int m_LoopCount;
	internal AnimationCurve m_Curve;
	internal Action m_OnComplete;
	internal Action<object> m_OnCompleteParam;
	internal object m_Param;
	internal Action<float> m_OnUpdate;

	public int id { get { return m_Id; } }
	public int uniqueId { get { return m_Id; } }
	public float time { get { return m_Time; } }

	public LTDescr setEase(LeanTweenType ease) { m_Ease = ease; return this; }
	public LTDescr setEase(AnimationCurve curve) { m_Curve = curve; m_Ease = LeanTweenType.animationCurve; return this; }
	public LTDescr setEaseOutQuad() { return setEase(LeanTweenType.easeOutQuad); }
	public LTDescr setEasePunch() { return setEase(LeanTweenType.punch); }
	public LTDescr setDelay(float delay) { m_Delay = delay; return this; }
	public LTDescr setOnComplete(Action onComplete) { m_OnComplete = onComplete; return this; }
	public LTDescr setOnComplete(Action<object> onComplete, object param) { m_OnCompleteParam = onComplete; m_Param = param; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { m_OnUpdate = onUpdate; return this; }
	// loops count single legs: a ping-pong round trip is two
	public LTDescr setLoopPingPong(int loops = -1) { m_Loop = LeanTweenType.pingPong; m_LoopCount = loops < 0 ? -1 : loops * 2; return this; }
	public LTDescr setLoopClamp() { m_Loop = LeanTweenType.clamp; return this; }
	public LTDescr setLoopType(LeanTweenType loopType) { m_Loop = loopType; return this; }
	public LTDescr setLoopCount(int loops) { m_LoopCount = loops; return this; }
	public LTDescr setRepeat(int repeat) { m_LoopCount = repeat; if (m_Loop == LeanTweenType.once) m_Loop = LeanTweenType.clamp; return this; }
	public LTDescr setTo(Vector3 to) { m_To = to; return this; }
	public LTDescr setDestroyOnComplete(bool destroy) { m_DestroyOnComplete = destroy; return this; }
	public LTDescr pause() { m_Paused = true; return this; }
	public LTDescr resume() { m_Paused = false; return this; }

	void Init()
	{
		m_Init = true;
		Transform t = m_Target != null ? m_Target.transform : null;
		switch (m_Kind)
		{
			case Kind.Move: case Kind.MoveX: case Kind.MoveY: case Kind.MoveToTransform: m_From = t.position; break;
			case Kind.MoveLocal: case Kind.MoveLocalX: case Kind.MoveLocalY: case Kind.MoveLocalZ: m_From = t.localPosition; break;
			case Kind.Scale: case Kind.ScaleX: case Kind.ScaleY: m_From = t.localScale; break;
			case Kind.RotateX: case Kind.RotateY: case Kind.RotateZ: m_From = t.eulerAngles; break;
			case Kind.RotateLocal: m_From = t.localEulerAngles; break;
			case Kind.RotateAroundLocal: m_StartRot = t.localRotation; break;
			case Kind.Alpha: m_From.x = LeanTween.GetColor(m_Target).a; break;
			case Kind.Color: m_FromColor = LeanTween.GetColor(m_Target); break;
		}
	}

	float Ease(float t)
	{
		switch (m_Ease)
		{
			case LeanTweenType.animationCurve: return m_Curve != null ? m_Curve.Evaluate(t) : t;
			// Punch here is a sine of four half-waves that dies away to zero at the end, so the
			// target comes back to where it started. LeanTween itself eases punch along a
			// keyframed AnimationCurve.
			case LeanTweenType.punch: return Mathf.Sin(t * Mathf.PI * 4f) * (1f - t);
			default: return LeanTween.Ease(m_Ease, t);
		}
	}

	static float L(float a, float b, float r) { return a + (b - a) * r; }
	static Vector3 L(Vector3 a, Vector3 b, float r) { return a + (b - a) * r; }

	void Apply(float r)
	{
		Transform t = m_Target != null ? m_Target.transform : null;
		Vector3 v;
		switch (m_Kind)
		{
			case Kind.Move: t.position = L(m_From, m_To, r); break;
			case Kind.MoveToTransform: if (m_ToTrans != null) m_To = m_ToTrans.position; t.position = L(m_From, m_To, r); break;
			// Only the first four points are read, as one cubic Bezier. LeanTween itself treats
			// the array as a chain of curves of four points each, so a longer path loses every
			// segment after the first here.
			case Kind.MovePath:
				float u = 1f - r;
				t.position = m_Path[0] * (u * u * u) + m_Path[1] * (3f * u * u * r) + m_Path[2] * (3f * u * r * r) + m_Path[3] * (r * r * r);
				break;
			case Kind.MoveLocal: t.localPosition = L(m_From, m_To, r); break;
			case Kind.MoveX: v = t.position; v.x = L(m_From.x, m_To.x, r); t.position = v; break;
			case Kind.MoveY: v = t.position; v.y = L(m_From.y, m_To.y, r); t.position = v; break;
			case Kind.MoveLocalX: v = t.localPosition; v.x = L(m_From.x, m_To.x, r); t.localPosition = v; break;
			case Kind.MoveLocalY: v = t.localPosition; v.y = L(m_From.y, m_To.y, r); t.localPosition = v; break;
			case Kind.MoveLocalZ: v = t.localPosition; v.z = L(m_From.z, m_To.z, r); t.localPosition = v; break;
			case Kind.Scale: t.localScale = L(m_From, m_To, r); break;
			case Kind.ScaleX: v = t.localScale; v.x = L(m_From.x, m_To.x, r); t.localScale = v; break;
			case Kind.ScaleY: v = t.localScale; v.y = L(m_From.y, m_To.y, r); t.localScale = v; break;
			case Kind.RotateX: v = t.eulerAngles; v.x = L(m_From.x, m_To.x, r); t.eulerAngles = v; break;
			case Kind.RotateY: v = t.eulerAngles; v.y = L(m_From.y, m_To.y, r); t.eulerAngles = v; break;
			case Kind.RotateZ: v = t.eulerAngles; v.z = L(m_From.z, m_To.z, r); t.eulerAngles = v; break;
			case Kind.RotateLocal: t.localEulerAngles = L(m_From, m_To, r); break;
			case Kind.RotateAroundLocal: t.localRotation = m_StartRot * Quaternion.AngleAxis(m_To.x * r, m_Axis); break;
			case Kind.Alpha: Color c = LeanTween.GetColor(m_Target); c.a = L(m_From.x, m_To.x, r); LeanTween.SetColor(m_Target, c); break;
			case Kind.Color: LeanTween.SetColor(m_Target, m_FromColor + (m_ToColor - m_FromColor) * r); break;
		}
	}

	// Advances the tween by dt; returns true when it has finished.
	internal bool Step(float dt)
	{
		if (m_Paused) return false;
		if (m_Delay > 0f) { m_Delay -= dt; if (m_Delay > 0f) return false; dt = -m_Delay; m_Delay = 0f; }
		if (!m_Init) Init();
		m_Passed += dt;
		float ratio = m_Time <= 0f ? 1f : Mathf.Clamp01(m_Passed / m_Time);
		float r = Ease(m_Back ? 1f - ratio : ratio);
		Apply(r);
		if (m_OnUpdate != null) m_OnUpdate(m_Kind == Kind.Value ? L(m_From.x, m_To.x, r) : r);
		if (ratio < 1f) return false;
		if (m_Loop == LeanTweenType.once || (m_LoopCount > 0 && --m_LoopCount == 0)) return true;
		m_Passed = 0f;
		if (m_Loop == LeanTweenType.pingPong) m_Back = !m_Back;
		return false;
	}

	internal void Complete()
	{
		if (m_OnComplete != null) m_OnComplete();
		if (m_OnCompleteParam != null) m_OnCompleteParam(m_Param);
		if (m_DestroyOnComplete && m_Target != null) UnityEngine.Object.Destroy(m_Target);
	}
}

public class LeanTween
{
	static readonly List<LTDescr> s_Tweens = new List<LTDescr>();
	static GameObject s_Runner;

	sealed class Runner : MonoBehaviour
	{
		void Update() { LeanTween.Update(Time.deltaTime); }
	}

	static void Update(float dt)
	{
		foreach (LTDescr d in s_Tweens.ToArray())
		{
			if (d.m_Done) continue;
			if (!ReferenceEquals(d.m_Target, null) && d.m_Target == null) { d.m_Done = true; continue; }
			if (d.Step(dt)) { d.m_Done = true; d.Complete(); }
		}
		s_Tweens.RemoveAll(d => d.m_Done);
	}

	static LTDescr Add(GameObject go, LTDescr.Kind kind, Vector3 to, float time)
	{
		if (s_Runner == null)
		{
			// a new world (the old runner is gone) starts with no tweens
			s_Tweens.Clear();
			s_Runner = new GameObject("~LeanTween");
			s_Runner.AddComponent<Runner>();
			UnityEngine.Object.DontDestroyOnLoad(s_Runner);
		}
		LTDescr d = new LTDescr { m_Target = go, m_Kind = kind, m_To = to, m_Time = time };
		// Tweens are kept in an unbounded list here. LeanTween itself preallocates a fixed number
		// of slots (400 unless init is given another count) and logs an error when they run out.
		s_Tweens.Add(d);
		return d;
	}

	internal static float Ease(LeanTweenType e, float t)
	{
		switch (e)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return t * (2f - t);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: t -= 1f; return t * t * t + 1f;
			case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
			case LeanTweenType.easeInQuart: return t * t * t * t;
			case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * Mathf.Pow(1f - t, 4f);
			case LeanTweenType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case LeanTweenType.easeInOutExpo:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : 1f - Mathf.Pow(2f, 10f - 20f * t) / 2f;
			case LeanTweenType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case LeanTweenType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case LeanTweenType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
			case LeanTweenType.easeOutElastic: return t <= 0f || t >= 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * Mathf.PI * 2f / 3f) + 1f;
			case LeanTweenType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			case LeanTweenType.easeSpring: return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * Mathf.Exp(-6f * t);
			// This is one full sine period, from 0 up to 1, down to -1 and back to 0. LeanTween
			// itself uses a keyframed shake curve here.
			case LeanTweenType.easeShake: return Mathf.Sin(t * Mathf.PI * 2f);
			default: return t;
		}
	}

	// The colour a tween reads and writes: a component's "color" property (sprites, widgets), else the renderer's material.
	static PropertyInfo ColorProperty(GameObject go, out Component owner)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			// LeanTween itself does not search components by reflection. Its alpha and color
			// tweens work on sprite renderers and renderer materials, while here any component
			// with a writable Color property named color, such as an NGUI widget, is tweened
			// first.
			PropertyInfo p = c.GetType().GetProperty("color", BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(Color) && p.CanWrite) { owner = c; return p; }
		}
		owner = null;
		return null;
	}

	internal static Color GetColor(GameObject go)
	{
		Component c;
		PropertyInfo p = ColorProperty(go, out c);
		if (p != null) return (Color)p.GetValue(c);
		Renderer r = go.GetComponent<Renderer>();
		return r != null && r.material != null ? r.material.color : Color.white;
	}

	internal static void SetColor(GameObject go, Color color)
	{
		Component c;
		PropertyInfo p = ColorProperty(go, out c);
		if (p != null) { p.SetValue(c, color); return; }
		Renderer r = go.GetComponent<Renderer>();
		if (r != null && r.material != null) r.material.color = color;
	}

	public static LTDescr move(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.Move, to, time); }
	public static LTDescr move(GameObject go, Transform to, float time) { LTDescr d = Add(go, LTDescr.Kind.MoveToTransform, to.position, time); d.m_ToTrans = to; return d; }
	// a cubic Bezier: start, two control points, end
	public static LTDescr move(GameObject go, Vector3[] path, float time) { LTDescr d = Add(go, LTDescr.Kind.MovePath, path[3], time); d.m_Path = path; return d; }
	public static LTDescr moveX(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.MoveX, new Vector3(to, 0f, 0f), time); }
	public static LTDescr moveY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.MoveY, new Vector3(0f, to, 0f), time); }
	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.MoveLocal, to, time); }
	public static LTDescr moveLocalX(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.MoveLocalX, new Vector3(to, 0f, 0f), time); }
	public static LTDescr moveLocalY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.MoveLocalY, new Vector3(0f, to, 0f), time); }
	public static LTDescr moveLocalZ(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.MoveLocalZ, new Vector3(0f, 0f, to), time); }
	public static LTDescr scale(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.Scale, to, time); }
	public static LTDescr scaleX(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.ScaleX, new Vector3(to, 0f, 0f), time); }
	public static LTDescr scaleY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.ScaleY, new Vector3(0f, to, 0f), time); }
	public static LTDescr rotateX(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.RotateX, new Vector3(to, 0f, 0f), time); }
	public static LTDescr rotateY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.RotateY, new Vector3(0f, to, 0f), time); }
	public static LTDescr rotateZ(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.RotateZ, new Vector3(0f, 0f, to), time); }
	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.RotateLocal, to, time); }
	// the angle is kept in to.x, so setTo(Vector3.right * angle) changes it while running
	public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float angle, float time) { LTDescr d = Add(go, LTDescr.Kind.RotateAroundLocal, new Vector3(angle, 0f, 0f), time); d.m_Axis = axis; return d; }
	public static LTDescr alpha(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.Alpha, new Vector3(to, 0f, 0f), time); }
	public static LTDescr color(GameObject go, Color to, float time) { LTDescr d = Add(go, LTDescr.Kind.Color, Vector3.zero, time); d.m_ToColor = to; return d; }
	public static LTDescr value(GameObject go, float from, float to, float time) { LTDescr d = Add(go, LTDescr.Kind.Value, new Vector3(to, 0f, 0f), time); d.m_From = new Vector3(from, 0f, 0f); return d; }
	public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time) { return value(go, from, to, time).setOnUpdate(callOnUpdate); }
	public static LTDescr delayedCall(float delayTime, Action callback) { return delayedCall(null, delayTime, callback); }
	public static LTDescr delayedCall(GameObject go, float delayTime, Action callback) { return Add(go, LTDescr.Kind.Call, Vector3.zero, delayTime).setOnComplete(callback); }

	public static LTDescr descr(int id) { return s_Tweens.Find(d => d.m_Id == id && !d.m_Done); }
	public static bool isTweening(int id) { return descr(id) != null; }
	public static bool isTweening(GameObject go) { return (object)go != null && s_Tweens.Exists(d => !d.m_Done && ReferenceEquals(d.m_Target, go)); }

	public static void cancel(int id)
	{
		LTDescr d = descr(id);
		if (d != null) d.m_Done = true;
	}

	public static void cancel(GameObject go, bool callOnComplete = false)
	{
		if ((object)go == null) return;
		foreach (LTDescr d in s_Tweens.ToArray())
		{
			if (d.m_Done || !ReferenceEquals(d.m_Target, go)) continue;
			d.m_Done = true;
			if (callOnComplete) d.Complete();
		}
	}
}
