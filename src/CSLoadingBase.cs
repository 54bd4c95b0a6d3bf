using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the loading views that CSLoadingEffect shows. The fades run the alpha of the view over
/// FadeTime; the fade-out hides the view when done.
/// </summary>
public class CSLoadingBase : MonoBehaviour
{
	public float FadeTime { get; set; }

	protected virtual void OnReset()
	{
	}

	public virtual void OnStart()
	{
	}

	public virtual void OnEnded()
	{
	}

	public virtual void SetBackground(string a_Name)
	{
	}

	public virtual void OnFadeStart()
	{
	}

	public virtual void OnFadeEnded()
	{
	}

	protected IEnumerator FadeStartCoroutine()
	{
		TweenAlpha.Begin(gameObject, FadeTime, 1f).from = 0f;
		yield return new WaitForSeconds(FadeTime);
	}

	protected IEnumerator FadeEndedCoroutine()
	{
		TweenAlpha.Begin(gameObject, FadeTime, 0f);
		yield return new WaitForSeconds(FadeTime);
		gameObject.SetActive(false);
		TweenAlpha.Begin(gameObject, 0f, 1f);
	}
}
