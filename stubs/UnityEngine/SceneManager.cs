// Stand-in for the Unity engine: SceneManager. Scenes are not written: a load destroys what is not DontDestroyOnLoad and makes an empty scene with the default Main Camera.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		class Load { internal AsyncOperation Op; internal int Frame; internal bool Done; }
		static readonly List<Load> s_Pending = new List<Load>();

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var l = new Load { Frame = Time.frameCount, Op = new AsyncOperation() };
			l.Op.m_IsDone = () => l.Done;
			s_Pending.Add(l);
			return l.Op;
		}

		internal static void Tick()
		{
			foreach (Load l in s_Pending.ToArray())
			{
				if (Time.frameCount <= l.Frame) continue;
				l.Op.m_Progress = 0.9f;
				if (!l.Op.allowSceneActivation) continue;
				foreach (GameObject go in World.Objects.ToArray())
					if (go.transform.parent == null && !go.m_DontDestroy) World.DestroyNow(go);
				World.NewScene();
				l.Done = true;
				s_Pending.Remove(l);
			}
		}

		internal static void Reset() => s_Pending.Clear();
	}
}
