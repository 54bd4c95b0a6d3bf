// Stand-in for the Unity engine: Time, advanced once a frame by the player loop.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// With a fixed step this is the summed frame time rather than a real clock, as it is in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup => PlayerLoop.FixedStep.HasValue ? unscaledTime : (float)PlayerLoop.Clock;
		public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0 ? 0 : value; }

		internal static void Advance(float unscaled)
		{
			frameCount++;
			unscaledDeltaTime = unscaled;
			unscaledTime += unscaled;
			deltaTime = System.Math.Min(unscaled, 1f / 3f) * s_TimeScale;
			time += deltaTime;
			smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
		}

		internal static void Reset()
		{
			time = deltaTime = smoothDeltaTime = unscaledTime = unscaledDeltaTime = 0;
			frameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
