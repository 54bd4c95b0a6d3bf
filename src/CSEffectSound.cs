/*
 * Mirrors the sound manager's effect volume and mute onto this GameObject's AudioSource, at Start
 * and again every frame.
 */
using UnityEngine;

public class CSEffectSound : MonoBehaviour
{
	public CSEffectSound()
	{
	}

	private void Start()
	{
		this.mAudioSource = base.GetComponent<AudioSource>();
		this.mAudioSource.volume = TSingleton<CSSoundManager>.Instance._VolumeEF;
		this.mAudioSource.mute = TSingleton<CSSoundManager>.Instance._IsMuteEF;
	}

	private void Update()
	{
		if (this.mAudioSource == null)
		{
			return;
		}
		// Copying per frame lets later manager changes reach effects that are already playing.
		this.mAudioSource.volume = TSingleton<CSSoundManager>.Instance._VolumeEF;
		this.mAudioSource.mute = TSingleton<CSSoundManager>.Instance._IsMuteEF;
	}

	private AudioSource mAudioSource;
}
