// Stand-in for the Unity engine: Animator, legacy Animation, clips and AnimationCurve; nothing is animated, but states, parameters and curves keep their values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name = "";
		public AnimatorControllerParameterType type;
		public int defaultInt;
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
	}

	public class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
	}

	// No controller runs here: parameters are kept as they are set, and the state is the one last played.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] List<AnimatorControllerParameter> ps = new List<AnimatorControllerParameter>();
		[NonSerialized] int state;

		public static int StringToHash(string name)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c >> 1) ^ (0xEDB88320 & (uint)-(int)(c & 1));
			}
			return (int)~c;
		}
		public AnimatorControllerParameter[] parameters => ps.ToArray();
		/// <summary>
		/// An unknown name adds a new Int parameter here, while Unity only warns that the parameter
		/// does not exist.
		/// </summary>
		public void SetInteger(string name, int value)
		{
			var p = ps.FirstOrDefault(x => x.name == name);
			if (p == null) ps.Add(p = new AnimatorControllerParameter { name = name, type = AnimatorControllerParameterType.Int });
			p.defaultInt = value;
		}
		public void Play(string stateName) { state = StringToHash(stateName.Substring(stateName.LastIndexOf('.') + 1)); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { shortNameHash = state };
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	// Legacy animation: the component's clip plays for its length (a looping one until stopped); blank clips end at once.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		[NonSerialized] AnimationClip cur;
		[NonSerialized] float start;

		bool Loops => (cur.wrapMode != WrapMode.Default ? cur.wrapMode : wrapMode) is var w && (w == WrapMode.Loop || w == WrapMode.PingPong);
		public bool IsPlaying(string name) => cur != null && cur.name == name && cur.length > 0 && (Loops || Time.time - start < cur.length);
		/// <summary>
		/// Only the component's own clip can be found here, while Unity also plays, by name, any
		/// clip added to the Animation.
		/// </summary>
		public bool Play(string name)
		{
			if (clip == null || clip.name != name) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			cur = clip; start = Time.time;
			return true;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	// Evaluates between keys with Hermite interpolation on the keys' tangents, clamped outside them.
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			if (t >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			int i = 1;
			while (keys[i].time < t) i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float dt = b.time - a.time;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent) || dt <= 0) return a.value;
			float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}
}
