/*
 * Plays the UI sound named after this GameObject through the sound manager when the NGUI event
 * picked by trigger fires. Hover, press, release and click sounds also need the component enabled
 * and a UIButton beside it; enable and disable sounds and Play do not.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Sound Trigger(Sound)")]
public class CSSoundTrigger : MonoBehaviour
{
	public CSSoundTrigger()
	{
	}

	private bool canPlay
	{
		get
		{
			if (!base.enabled)
			{
				return false;
			}
			UIButton button = base.GetComponent<UIButton>();
			return !(button == null);
		}
	}

	private void OnEnable()
	{
		if (this.trigger == CSSoundTrigger.Trigger.OnEnable)
		{
			this.PlaySound();
		}
	}

	private void OnDisable()
	{
		if (this.trigger == CSSoundTrigger.Trigger.OnDisable)
		{
			this.PlaySound();
		}
	}

	private void OnHover(bool isOver)
	{
		if (this.trigger == CSSoundTrigger.Trigger.OnMouseOver)
		{
			// mIsOver is shared by hover and press and drops repeated states, so only a change
			// from the last recorded state can play.
			if (this.mIsOver == isOver)
			{
				return;
			}
			this.mIsOver = isOver;
		}
		if (this.canPlay)
		{
			if ((isOver && this.trigger == CSSoundTrigger.Trigger.OnMouseOver) || (!isOver && this.trigger == CSSoundTrigger.Trigger.OnMouseOut))
			{
				this.PlaySound();
			}
		}
	}

	private void OnPress(bool isPressed)
	{
		if (this.trigger == CSSoundTrigger.Trigger.OnPress)
		{
			if (this.mIsOver == isPressed)
			{
				return;
			}
			this.mIsOver = isPressed;
		}
		if (this.canPlay)
		{
			if ((isPressed && this.trigger == CSSoundTrigger.Trigger.OnPress) || (!isPressed && this.trigger == CSSoundTrigger.Trigger.OnRelease))
			{
				this.PlaySound();
			}
		}
	}

	private void OnClick()
	{
		if (this.canPlay && this.trigger == CSSoundTrigger.Trigger.OnClick)
		{
			this.PlaySound();
		}
	}

	private void OnSelect(bool isSelected)
	{
		if (this.canPlay)
		{
			// Deselection always reaches OnHover; selection does only under the controller scheme,
			// where it then acts like a hover.
			if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
			{
				this.OnHover(isSelected);
			}
		}
	}

	/// <summary>
	/// The Custom trigger matches no event handler, so this call is its only way to sound.
	/// </summary>
	public void Play()
	{
		this.PlaySound();
	}

	private void PlaySound()
	{
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUI(base.gameObject.name);
	}

	public CSSoundTrigger.Trigger trigger;

	private bool mIsOver;

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		Custom,
		OnEnable,
		OnDisable
	}
}
