using System.Collections;
using UnityEngine;

/// <summary>
/// The loading view (Internal/UI/2D/0000_loading, a CSLoadingProgressBar) shown over the UI while a
/// scene loads or the game waits for the server, and the fade over it.
/// </summary>
public class CSLoadingEffect : TSingleton<CSLoadingEffect>
{
	public enum LoadingViewType
	{
		DefaultImg,
		RandomImg,
	}

	private const string LOADING_VIEW = "Internal/UI/2D/0000_loading";
	private const string DEFAULT_IMAGE = "Internal/UI/Image/Webtoon/Loading_01";

	private CSLoadingProgressBar GetView()
	{
		GameObject go = TSingleton<CS2DAssetManager>.Instance.IsGO(LOADING_VIEW)
			? TSingleton<CS2DAssetManager>.Instance.GetGO(LOADING_VIEW)
			: TSingleton<CS2DAssetManager>.Instance.OpenGO(LOADING_VIEW);
		return go != null ? go.GetComponent<CSLoadingProgressBar>() : null;
	}

	private void Show(CSLoadingProgressBar a_View)
	{
		a_View.gameObject.SetActive(true);
		a_View.OnStart();
	}

	private void Hide()
	{
		CSLoadingProgressBar view = TSingleton<CS2DAssetManager>.Instance.IsGO(LOADING_VIEW) ? GetView() : null;
		if (view != null)
		{
			view.OnEnded();
			TSingleton<CS2DAssetManager>.Instance.CloseGO(LOADING_VIEW);
		}
	}

	/// <summary>
	/// RandomImg cycles the loading pictures; DefaultImg shows the first one.
	/// </summary>
	public void LoadingViewStart(LoadingViewType a_Type)
	{
		CSLoadingProgressBar view = GetView();
		if (view == null)
			return;

		if (a_Type == LoadingViewType.RandomImg)
			view.IsOnRandomImage = true;
		else
			view.SetBackground(DEFAULT_IMAGE);
		Show(view);
	}

	public void LoadingViewEnd()
	{
		Hide();
	}

	/// <summary>
	/// The progress mark alone, while a request is answered.
	/// </summary>
	public void PreLoaderStart()
	{
		CSLoadingProgressBar view = GetView();
		if (view != null)
			Show(view);
	}

	public void PreLoaderEnd()
	{
		Hide();
	}

	public void FadeIn(float a_Delay, float a_Time)
	{
		StartCoroutine(FadeCoroutine(a_Delay, a_Time, true));
	}

	public void FadeOut(float a_Delay, float a_Time)
	{
		StartCoroutine(FadeCoroutine(a_Delay, a_Time, false));
	}

	private IEnumerator FadeCoroutine(float a_Delay, float a_Time, bool a_IsIn)
	{
		yield return new WaitForSeconds(a_Delay);
		CSLoadingProgressBar view = GetView();
		if (view == null)
			yield break;

		view.FadeTime = a_Time;
		view.gameObject.SetActive(true);
		if (a_IsIn)
			view.OnFadeStart();
		else
			view.OnFadeEnded();
	}
}
