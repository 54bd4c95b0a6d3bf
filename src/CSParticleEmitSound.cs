/*
 * Turns changes in the sibling ParticleSystem's particle count into sounds: a drop since the last
 * Update plays the death clip, a rise plays the emit clip, and OnDestroy stops both clips by name.
 */
using UnityEngine;

public class CSParticleEmitSound : MonoBehaviour
{
	public CSParticleEmitSound()
	{
	}

	public void OnDestroy()
	{
		if (this.OnEmitSound)
		{
			TSingleton<CSSoundManager>.Instance.OnStopSoundUI(this.OnEmitSound.name);
		}
		if (this.OnDeathSound)
		{
			TSingleton<CSSoundManager>.Instance.OnStopSoundUI(this.OnDeathSound.name);
		}
	}

	public void Awake()
	{
		this.particleSystem = base.GetComponent<ParticleSystem>();
	}

	private void Update()
	{
		if (this.particleSystem == null)
		{
			return;
		}
		long particleCount = this.particleSystem.particleCount;
		// From the initial 0, the first frame with particles plays the emit clip; a fall from 5 to
		// 3 plays the death clip once, and an unchanged count plays nothing.
		if (particleCount < this.particleNum)
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundClip(this.OnDeathSound, false);
		}
		else if (particleCount > this.particleNum)
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundClip(this.OnEmitSound, false);
		}
		this.particleNum = particleCount;
	}

	public AudioClip OnEmitSound;

	public AudioClip OnDeathSound;

	private long particleNum;

	private ParticleSystem particleSystem;
}
