/*
 * Shows the bundle download screen and moves on to LOGIN once the downloads finish. Enter starts
 * background music and DownloadStartCoroutine. That coroutine builds the UI clone and starts the
 * bundle download. It then refreshes the progress bar and text every frame until both
 * download-complete flags are set, and finally closes the UI and requests the LOGIN switch. Exit
 * also closes the UI and stops the coroutine.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class DownloadScene : BaseScene
{
	private GameObject _DownloadGO;

	private UITexture _Background;

	private UITexture _Background2;

	private UISlider _Slider;

	private UILabel _Thumb;

	private UILabel _SizeLabel;

	private UILabel _Version;

	private UILabel _Caching;

	private UISprite _Logo;

	private bool _IsOnTip;

	private int _MaxBGCount = 9;

	public DownloadScene()
	{
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("Internal/Sound/BGMHime/M20");
		Debug.Log("=================================== DownloadScene ===================================");
		// Started by name so that Exit can stop it with the same string.
		base.StartCoroutine("DownloadStartCoroutine");
	}

	public override void Exit()
	{
		this.CloseDownload();
		base.StopCoroutine("DownloadStartCoroutine");
		base.Exit();
	}

	private IEnumerator DownloadStartCoroutine()
	{
		this.OpenDownload();
		TSingleton<CSBundleManager>.Instance.StartDownloadBundle();
		// On the frame both flags become true, the UI is refreshed once more and the loop breaks
		// without yielding.
		while (true)
		{
			this.OnUpdateDownloadUI();
			if (TSingleton<CSBundleManager>.Instance.IsDownloadComplete && TSingleton<CSBundleManager>.Instance.IsEtcDownloadComplete)
			{
				break;
			}
			yield return null;
		}
		// ChangeScene works asynchronously, and the later Exit of this scene runs CloseDownload
		// again.
		this.CloseDownload();
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);
	}

	private void OpenDownload()
	{
		this._DownloadGO = TSingleton<CS2DAssetManager>.Instance.OpenClone("Internal/UI/2D/0002_download");
		if (this._DownloadGO != null)
		{
			// The clone is parented to the UI root at unit scale, and its widgets are then found
			// by path under it.
			this._DownloadGO.transform.parent = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
			this._DownloadGO.transform.localScale = Vector3.one;
			this._Background = UtilHelper.Find<UITexture>(this._DownloadGO.transform, "0002_0_BG");
			this._Background2 = UtilHelper.Find<UITexture>(this._DownloadGO.transform, "0002_6_BG");
			this._Slider = UtilHelper.Find<UISlider>(this._DownloadGO.transform, "0002_1_DownloadBar");
			this._Thumb = UtilHelper.Find<UILabel>(this._DownloadGO.transform, "0002_1_DownloadBar/0002_1_1_Thumb");
			this._SizeLabel = UtilHelper.Find<UILabel>(this._DownloadGO.transform, "0002_5_SizeLabel");
			this._Version = UtilHelper.Find<UILabel>(this._DownloadGO.transform, "0002_4_Version");
			this._Caching = UtilHelper.Find<UILabel>(this._DownloadGO.transform, "0002_8_Caching");
			this._Logo = UtilHelper.Find<UISprite>(this._DownloadGO.transform, "0002_9_Logo");
			if (GlobalConfig.Instance.GetServerType() != ServerType.SGH2_PELMEMEX)
			{
				this._Version.text = string.Empty;
			}
			else
			{
				this._Version.text = "  Android_Test";
			}
			if (this._Logo != null)
			{
				string str = this._Logo.spriteName;
				// For a localizable logo, the part of the atlas name after its last underscore is
				// replaced by the lower-cased language area. For example, Logo_en with area JP
				// loads Internal/UI/Atlas/Logo_jp.
				if (!string.IsNullOrEmpty(str) && str.Contains("LOCALIZE_"))
				{
					string name = this._Logo.atlas.name;
					int num = name.LastIndexOf("_");
					name = name.Remove(num);
					name = string.Concat(new object[] { name, "_", GlobalConfig.Instance.MyLanguageArea.ToString().ToLower() });
					this._Logo.atlas = TSingleton<ResourceMgr>.Instance.GetAtlasByName(string.Concat("Internal/UI/Atlas/", name));
				}
			}
			this._Slider.value = 0f;
			UILabel uILabel = UtilHelper.Find<UILabel>(this._DownloadGO.transform, "0002_10_LoadingLabel");
			TweenAlpha tweenAlpha = UtilHelper.Find<TweenAlpha>(this._DownloadGO.transform, "0002_10_LoadingLabel/0002_10_0_Deco");
			this._Slider.value = 0f;
			uILabel.text = CSUtils.GetLocalString("DownloadScene__1");
			uILabel.transform.localPosition = new Vector3(0f, -190f, 0f);
			tweenAlpha.ResetToBeginning();
		}
	}

	private void OnUpdateDownloadUI()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// The percentage text comes from the slider value set on the previous call. So the text
		// lags the bar by one frame, and the first refresh shows 0%.
		stringBuilder.Append(((Int32)(this._Slider.value * 100f)).ToString());
		stringBuilder.Append("% ");
		stringBuilder.Append("(");
		stringBuilder.Append(TSingleton<CSBundleManager>.Instance.GetBundleCurrentSize());
		stringBuilder.Append("MB / ");
		stringBuilder.Append(TSingleton<CSBundleManager>.Instance.GetBundleTotalSize());
		stringBuilder.Append("MB)");
		// The bar takes the ratio of downloaded size to total size.
		this._Slider.value = TSingleton<CSBundleManager>.Instance.CurrentDownloadedSize / TSingleton<CSBundleManager>.Instance._totalSize;
		this._Thumb.text = stringBuilder.ToString();
	}

	private void CloseDownload()
	{
		if (this._IsOnTip)
		{
			this._MaxBGCount = 8;
		}
		else
		{
			this._MaxBGCount = 9;
		}
		// DestroyImmediate removes only the UITexture component, not its GameObject; the clone
		// itself is released by DestroyClone.
		if (this._Background != null)
		{
			UnityEngine.Object.DestroyImmediate(this._Background);
		}
		TSingleton<CS2DAssetManager>.Instance.DestroyClone("Internal/UI/2D/0002_download", "Internal/UI/2D/0002_download");
	}
}
