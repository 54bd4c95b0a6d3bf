using UnityEngine;

/// <summary>
/// Root of a sound group prefab: applies the UI mute and volume to all its audio sources.
/// </summary>
public class CSSoundGroupController : MonoBehaviour
{
	public void OnUpdateMute(bool a_IsMute)
	{
		foreach (AudioSource source in GetComponentsInChildren<AudioSource>(true))
		{
			source.mute = a_IsMute;
		}
	}

	public void OnUpdateVolume(float a_Volume)
	{
		foreach (AudioSource source in GetComponentsInChildren<AudioSource>(true))
		{
			source.volume = a_Volume;
		}
	}
}
