// Stand-in for the Unity engine: audio components and clips; nothing is heard, but play state follows the clip's length.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute, playOnAwake = true;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float start, pausedAt;

		float Now => paused ? pausedAt : Time.unscaledTime;
		public bool isPlaying => playing && !paused && clip != null && clip.length > 0 && (loop || Now - start < clip.length);
		public void Play() { playing = true; paused = false; start = Time.unscaledTime; }
		public void Stop() { playing = paused = false; }
		public void Pause() { if (!paused) { pausedAt = Time.unscaledTime; paused = true; } }
		public void UnPause() { if (paused) { start += Time.unscaledTime - pausedAt; paused = false; } }
	}
}
