using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Persistent utility singleton. Awake keeps the first instance alive across scene loads and
/// destroys any later duplicates.
/// </summary>
public class CSUtilManager : TSingleton<CSUtilManager>
{
	private int m_CharsPerSecond = 20;      // 텍스트 타이핑할 때 초당 몇글자씩 출력할지 체크
	private float m_BaseSpeed = 1.0f;
	private float m_TimeScale = 1.0f;

	public int CharsPerSecond
	{
		get { return m_CharsPerSecond; }
		set { m_CharsPerSecond = value; }
	} // public int CharsPerSecond

	protected override void Awake()
	{
		// If this object is found as a second instance, its whole GameObject is destroyed, not
		// just the component.
		CSUtilManager[] objs = FindObjectsOfType<CSUtilManager>();
		if (objs.Length > 1)
			Destroy(this.gameObject);
		else
			DontDestroyOnLoad(gameObject);
	}

	public void OnGamePause()
	{
		Time.timeScale = 0.0f;
	}

	/// <summary>
	/// Resume restores the last chosen speed rather than 1, so pausing never loses a speed-up the
	/// player picked.
	/// </summary>
	public void OnGameResume()
	{
		Time.timeScale = m_TimeScale;
	}

	public void OnGameBaseSpeed()
	{
		SetGameSpeed(m_BaseSpeed);
	}

	/// <summary>
	/// The new speed is applied at once through OnGameResume, so calling this while paused also
	/// unpauses the game.
	/// </summary>
	public void SetGameSpeed(float a_Value)
	{
		m_TimeScale = a_Value;
		OnGameResume();
	}

	public float GetCurrGameSpeed()
	{
		return m_TimeScale;
	}

	public float GetRealGameSpeed()
	{
		// Base speed over current speed, e.g. 1.0 / 2.0 = 0.5 at double speed. A stored speed of 0
		// gives infinity.
		float fRatio =  m_BaseSpeed / m_TimeScale;
		return fRatio;
	}

	#region - Convert WorldSpace & ScreenSpace

	/// <summary>
	/// Returns the offset from the screen centre in UIRoot units, not raw pixels. For example, with
	/// activeHeight 720 on a 1080-pixel-high screen, pixel offsets are scaled by 0.667.
	/// </summary>
	public Vector3 GetWorldToScreenPosition(UIRoot a_Root, Camera a_Camera, Vector3 a_Pos3D)
	{
		Vector3 vecOriPos = a_Pos3D;
		Vector3 vecPos = a_Camera.WorldToScreenPoint(vecOriPos);

		Vector3 vecDefaultPos = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		float fCurrDeviceRatio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioDevice();
		
		float fRatioForStandard = (float)a_Root.activeHeight / Screen.height;
		Vector3 vecFinalPos = vecPos - vecDefaultPos;

		// A ratio of 1 or more means the device is at least as wide as the standard aspect, so
		// height scaling alone is enough. Narrower devices are divided by the ratio as well, to
		// keep widths matched.
		if (fCurrDeviceRatio >= 1.0f)
		{
			vecFinalPos *= fRatioForStandard;
		}
		else
		{
			vecFinalPos = vecFinalPos * fRatioForStandard / fCurrDeviceRatio;
		}

		return vecFinalPos;
	} // public Vector3 GetWorldToScreenPosition(UIRoot a_Root, Camera a_Camera, Vector3 a_Pos3D)

	/// <summary>
	/// Returns (0,0) when the main UI root or its UIRoot component is missing. Callers that divide
	/// by this get zero ratios.
	/// </summary>
	public Vector2 GetUIScreen()
	{
		Vector2 vecRatio = Vector2.zero;
		GameObject goMainRoot = TSingleton<CS2DAssetManager>.Instance.UIMainRoot;

		if (goMainRoot != null)
		{
			UIRoot uiRoot = goMainRoot.GetComponent<UIRoot>();

			if (uiRoot != null)
			{
				vecRatio.x = uiRoot.manualWidth;
				vecRatio.y = uiRoot.manualHeight;
			} // if(uiRoot != null)
		} // if(goMainRoot != null)

		return vecRatio;
	}

	public Vector2 GetUIScreenRatio()
	{
		Vector2 vecRatio = GetUIScreen();
		Vector2 vecAfterRatio = new Vector2((float)vecRatio.x / Screen.width, (float)vecRatio.y / Screen.height);

		return vecAfterRatio;
	}

	#endregion

	#region - Resolution Ratio

	/// <summary>
	/// Height scale against the standard height, divided by GetResolutionRatioScreen. For example,
	/// a 1080 screen against a 720 standard gives 1.5 before that division.
	/// </summary>
	public float GetResolutionRatioCurrent()
	{
		float fCurrHeightRatio = (float)Screen.height / CSReadOnly.SCREEN_HEIGHT;
		float fCurrRatio = fCurrHeightRatio / GetResolutionRatioScreen();

		return fCurrRatio;
	} // public float GetResolutionRatioCurrent()

	/// <summary>
	/// Device aspect over standard aspect. It is above 1 on wider screens and below 1 on narrower
	/// ones. This is the reciprocal of GetResolutionRatioScreen.
	/// </summary>
	public float GetResolutionRatioDevice()
	{
		float fStandardRatio = (float)CSReadOnly.SCREEN_WIDTH / CSReadOnly.SCREEN_HEIGHT;
		float fDeviceRatio = (float)Screen.width / Screen.height;

		float fCurrRatio = (fDeviceRatio / fStandardRatio);

		return fCurrRatio;
	} // public float GetResolutionRatioDevice()

	public float GetResolutionRatioScreen()
	{
		float fScreenRatio = (float)CSReadOnly.SCREEN_WIDTH / CSReadOnly.SCREEN_HEIGHT;
		float fDeviceRatio = (float)Screen.width / Screen.height;

		float fCurrRatio = (fScreenRatio / fDeviceRatio);

		return fCurrRatio;
	} // public float GetResolutionRatioScreen()

	#endregion

	#region - 3D Camera Setting Numerical Formula

	/// <  ============================================================================================================ >
	/// < 카메라에서 보이는 절두체 정보 정리 >
	/// 
	/// a_FrustumHeight : 카메라에서 a_Distance 만큼 떨어진 지점의 절두체 높이
	/// a_Distance : 거리 (카메라에서 특정 지점까지의 거리)
	/// a_FOV : 시야각 (도 단위)
	/// 
	/// FOV = 2 * arctan((Height / 2) / Distance)
	/// Height = 2 * tan(FOV / 2) * Distance
	/// Distance = (Height / 2) / tan(FOV / 2)
	/// 시야각은 라디안으로 구하기 때문에 유니티는 각도로 제어하므로 xRadian * (180.0 / PI) 를 해줘야한다.
	/// <  ============================================================================================================ >

	public float GetFrustumFOV(float a_FrustumHeight, float a_Distance)
	{
		// FOV in degrees from the frustum height at a distance. For example, height 10 at distance
		// 5 gives 2 * atan(1) = 90 degrees.
		return 2f * Mathf.Atan(a_FrustumHeight * 0.5f / a_Distance) * Mathf.Rad2Deg;
	} // public float GetFrustumFOV(float a_FrustumHeight, float a_Distance)

	public float GetFrustumHeight(float a_FOV, float a_Distance)
	{
		// Inverse of GetFrustumFOV. A 90-degree FOV at distance 5 gives height 10.
		return 2f * a_Distance * Mathf.Tan(a_FOV * 0.5f * Mathf.Deg2Rad);
	} // public float GetFrustumHeight(float a_FOV, float a_Distance)

	public float GetFrustumDistance(float a_FOV, float a_Height)
	{
		// A 90-degree FOV with height 10 gives distance 5.
		return a_Height * 0.5f / Mathf.Tan(a_FOV * 0.5f * Mathf.Deg2Rad);
	} // public float GetFrustumDistance(float a_FOV, float a_Height)

	#endregion

	#region - Data Convert Formula

	/// <summary>
	/// Returns the text after the last occurrence of a_Str2, e.g. "a/b/c" with "/" gives "c". Only
	/// one character is skipped, so a_Str2 is expected to be a single character. Null or empty
	/// input is returned unchanged.
	/// </summary>
	public static string LastNextSTR(string a_Str1, string a_Str2)
	{
		string strResult = a_Str1;

		if (false == string.IsNullOrEmpty(strResult))
		{
			// If the separator is not found, LastIndexOf gives -1, so this index becomes 0.
			int nNextIndex = a_Str1.LastIndexOf(a_Str2) + 1;

			if (nNextIndex > CSReadOnly.DEF_BASE_VALUE)
			{
				strResult = a_Str1.Substring(nNextIndex);

				if (true == string.IsNullOrEmpty(strResult) && true == CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : LastNextSTR() Is Empty : [ " + a_Str1 + " ]");
				} // if (true == string.IsNullOrEmpty(result) && true == CSUtils.IsDebug())
			} // if (nNextIndex > CSReadOnly.DEF_BASE_VALUE)
		} // if (false == string.IsNullOrEmpty(strResult))

		return strResult;
	} 

	/// <summary>
	/// Returns the text before the last occurrence of a_Str2, e.g. "a/b/c" with "/" gives "a/b".
	/// Null or empty input is returned unchanged.
	/// </summary>
	public static string LastPrevSTR(string a_Str1, string a_Str2)
	{
		string strResult = a_Str1;

		if (false == string.IsNullOrEmpty(strResult))
		{

			int nPrevIndex = a_Str1.LastIndexOf(a_Str2);

			if (nPrevIndex > CSReadOnly.DEF_BASE_VALUE)
			{
				strResult = a_Str1.Remove(nPrevIndex);

				if (true == string.IsNullOrEmpty(strResult) && true == CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : LastPrevSTR() Is Empty : [ " + a_Str1 + " ]");
				} // if (true == string.IsNullOrEmpty(result) && true == CSUtils.IsDebug())
			} // if (nPrevIndex > CSReadOnly.DEF_BASE_VALUE)
		} // if (false == string.IsNullOrEmpty(strResult))

		return strResult;
	}

	/// <summary>
	/// Returns the text after the first occurrence of a_Str2, with its full length skipped. For
	/// example, "key=val" with "=" gives "val".
	/// </summary>
	public static string FirstNextSTR(string a_Str1, string a_Str2)
	{
		string strResult = a_Str1;

		if (false == string.IsNullOrEmpty(strResult))
		{
			// If a_Str2 is not found, the index is a_Str2.Length - 1, not a "not found" marker.
			int nNextIndex = a_Str1.IndexOf(a_Str2) + a_Str2.Length;

			if (nNextIndex > CSReadOnly.DEF_BASE_VALUE)
			{
				strResult = a_Str1.Substring(nNextIndex);

				if (true == string.IsNullOrEmpty(strResult) && true == CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : FirstNextSTR() Is Empty : [ " + a_Str1 + " ]");
				} // if (true == string.IsNullOrEmpty(result) && true == CSUtils.IsDebug())
			} // if (nNextIndex > CSReadOnly.DEF_BASE_VALUE)
		} // if (false == string.IsNullOrEmpty(strResult))

		return strResult;
	}

	/// <summary>
	/// Returns the text before the first occurrence of a_Str2, e.g. "a/b/c" with "/" gives "a".
	/// </summary>
	public static string FirstPrevSTR(string a_Str1, string a_Str2)
	{
		string strResult = a_Str1;

		if (false == string.IsNullOrEmpty(strResult))
		{
			int nFirstIndex = a_Str1.IndexOf(a_Str2);

			if (nFirstIndex > CSReadOnly.DEF_BASE_VALUE)
			{
				strResult = a_Str1.Remove(nFirstIndex);

				if (true == string.IsNullOrEmpty(strResult) && true == CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : FirstPrevSTR() Is Empty : [ " + a_Str1 + " ]");
				} // if (true == string.IsNullOrEmpty(result) && true == CSUtils.IsDebug())
			} // if (nFirstIndex > CSReadOnly.DEF_BASE_VALUE)
		} // if (false == string.IsNullOrEmpty(strResult))

		return strResult;
	}

	/// <summary>
	/// Repeatedly cuts out the span from the last a_StartSTR through the first a_EndedSTR after it,
	/// until no a_StartSTR remains. For example, "a&lt;b&gt;c&lt;d&gt;" with "&lt;" and "&gt;"
	/// gives "ac".
	/// </summary>
	public static string RemoveInternalSTR(string a_Str, string a_StartSTR, string a_EndedSTR)
	{
		string strResult = a_Str;

		if (false == string.IsNullOrEmpty(strResult))
		{
			string strOrigin = string.Empty;
			string strChange = string.Empty;
			int nLastIndex = 0;

			while (strResult.Contains(a_StartSTR))
			{
				strOrigin = strResult.Substring(strResult.LastIndexOf(a_StartSTR));

				// The + 1 keeps exactly one character of the end marker, so a_EndedSTR is treated
				// as a single character.
				nLastIndex = strOrigin.IndexOf(a_EndedSTR) + 1;

				if (strOrigin.Length == nLastIndex || nLastIndex == 0)
				{
					strChange = strOrigin;
				} // if (strOrigin.Length == nLastIndex)
				else
				{
					strChange = strOrigin.Remove(nLastIndex);
				} // if (strOrigin.Length != nLastIndex)

				// Replace removes every identical copy of the span, not only the one found.
				strResult = strResult.Replace(strChange, string.Empty);
			}
		} // if (false == string.IsNullOrEmpty(strResult))

		return strResult;
	}

	#endregion

	#region - Widget Control

	public void SetWidgetAlpha(GameObject a_GO, float a_Alpha)
	{
		if (a_GO != null)
		{
			UIWidget uiWidget = a_GO.GetComponent<UIWidget>();
			if (uiWidget != null)
			{
				uiWidget.alpha = a_Alpha;
			} // if (uiWidget != null)
		} // if (a_GO != null)
	} // public void SetWidgetAlpha(GameObject a_GO, float a_Alpha)

	public void SetWidgetColor(GameObject a_GO, Color a_Color)
	{
		if (a_GO != null)
		{
			UIWidget uiWidget = a_GO.GetComponent<UIWidget>();
			if (uiWidget != null)
			{
				uiWidget.color = a_Color;
			} // if (uiWidget != null)
		} // if (a_GO != null)
	} // public void SetWidgetColor(GameObject a_GO, Color a_Color)

	#endregion

	#region - Toggle Control

	/// <summary>
	/// Turns the toggle off without firing its onChange listeners. They are detached and then put
	/// back in the same order.
	/// </summary>
	public void ToggleStateOff(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle uiToggle = a_GO.GetComponent<UIToggle>();
			if (uiToggle != null)
			{
				// The listeners are copied first because onChange is cleared before the toggle
				// changes value.
				List<EventDelegate> lstOnChange = new List<EventDelegate>(uiToggle.onChange);
				uiToggle.onChange.Clear();
				ToggleOff(uiToggle);
				uiToggle.onChange.AddRange(lstOnChange);
			} // if (uiToggle != null)
		} // if (a_GO != null)
	} // public void ToggleStateOff(GameObject a_GO)

	public void ToggleStateOn(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle uiToggle = a_GO.GetComponent<UIToggle>();
			if (uiToggle != null)
			{
				List<EventDelegate> lstOnChange = new List<EventDelegate>(uiToggle.onChange);
				uiToggle.onChange.Clear();
				ToggleOn(uiToggle);
				uiToggle.onChange.AddRange(lstOnChange);
			} // if (uiToggle != null)
		} // if (a_GO != null)
	} // public void ToggleStateOn(GameObject a_GO)

	public void ToggleOff(UIToggle a_Toggle)
	{
		ToggleOff(a_Toggle, 0f, 0f);
	} // public void ToggleOff(UIToggle a_Toggle)

	public void ToggleOff(GameObject a_GO, float a_Delay = 0f, float a_Time = 0f)
	{
		if (a_GO != null)
		{
			UIToggle uiToggle = a_GO.GetComponent<UIToggle>();
			if (uiToggle != null)
			{
				ToggleOff(uiToggle, a_Delay, a_Time);
			} // if (uiToggle != null)
		} // if (a_GO != null)
	} // public void ToggleOff(GameObject a_GO, float a_Delay = 0f, float a_Time = 0f)

	/// <summary>
	/// Fades the active sprite out when a TweenAlpha is present. Otherwise it is made transparent
	/// at once. A duration of 0 makes the fade instant.
	/// </summary>
	public void ToggleOff(UIToggle a_Toggle, float a_Delay, float a_Duration)
	{
		if (a_Toggle != null)
		{
			if (a_Toggle.activeSprite != null)
			{
				GameObject goActive = a_Toggle.activeSprite.gameObject;
				TweenAlpha tweenAlpha = goActive.GetComponent<TweenAlpha>();
				if (tweenAlpha != null)
				{
					tweenAlpha.from = 1f;
					tweenAlpha.to = 0f;
					tweenAlpha.delay = a_Delay;
					tweenAlpha.duration = a_Duration;
					tweenAlpha.enabled = true;
				} // if (tweenAlpha != null)
				else
				{
					UIWidget uiWidget = a_Toggle.activeSprite;
					if (uiWidget != null)
					{
						uiWidget.color = new Color(1f, 1f, 1f, 0f);
					} // if (uiWidget != null)
				} // if (tweenAlpha == null)
			} // if (a_Toggle.activeSprite != null)

			// startsActive is cleared so NGUI's start-up state cannot switch the toggle back on.
			a_Toggle.startsActive = false;
			a_Toggle.value = false;
			a_Toggle.SetDuplicationTouch(true);
		} // if (a_Toggle != null)
	} // public void ToggleOff(UIToggle a_Toggle, float a_Delay, float a_Duration)

	public void ToggleOn(UIToggle a_Toggle)
	{
		ToggleOn(a_Toggle, 0f, 0f);
	} // public void ToggleOn(UIToggle a_Toggle)

	public void ToggleOn(GameObject a_GO, float a_Delay = 0f, float a_Time = 0f)
	{
		if (a_GO != null)
		{
			UIToggle uiToggle = a_GO.GetComponent<UIToggle>();
			if (uiToggle != null)
			{
				ToggleOn(uiToggle, a_Delay, a_Time);
			} // if (uiToggle != null)
		} // if (a_GO != null)
	} // public void ToggleOn(GameObject a_GO, float a_Delay = 0f, float a_Time = 0f)

	/// <summary>
	/// Mirror of ToggleOff. It also updates any UIToggledObjects on the same object.
	/// </summary>
	public void ToggleOn(UIToggle a_Toggle, float a_Delay, float a_Duration)
	{
		if (a_Toggle != null)
		{
			if (a_Toggle.activeSprite != null)
			{
				GameObject goActive = a_Toggle.activeSprite.gameObject;
				TweenAlpha tweenAlpha = goActive.GetComponent<TweenAlpha>();
				if (tweenAlpha != null)
				{
					tweenAlpha.from = 0f;
					tweenAlpha.to = 1f;
					tweenAlpha.delay = a_Delay;
					tweenAlpha.duration = a_Duration;
					tweenAlpha.enabled = true;
				} // if (tweenAlpha != null)
				else
				{
					UIWidget uiWidget = a_Toggle.activeSprite;
					if (uiWidget != null)
					{
						uiWidget.color = new Color(1f, 1f, 1f, 1f);
					} // if (uiWidget != null)
				} // if (tweenAlpha == null)
			} // if (a_Toggle.activeSprite != null)

			a_Toggle.startsActive = false;
			a_Toggle.value = true;
			a_Toggle.SetDuplicationTouch(false);

			// UIToggledObjects.Toggle reads UIToggle.current, so this is set only for that call
			// and then reset to null.
			UIToggle.current = a_Toggle;
			UIToggledObjects uiToggledObjects = a_Toggle.GetComponent<UIToggledObjects>();
			if (uiToggledObjects != null)
			{
				uiToggledObjects.Toggle();
			} // if (uiToggledObjects != null)
			UIToggle.current = null;
		} // if (a_Toggle != null)
	} // public void ToggleOn(UIToggle a_Toggle, float a_Delay, float a_Duration)

	#endregion

	#region - AssetBundle Control

	/// <summary>
	/// Unloads every cached bundle but leaves the dictionary entries in place.
	/// </summary>
	public void UnloadAllAssetBundles(bool unloadLoaded)
	{
		Dictionary<string, AssetBundle> dicBundle = TSingleton<CSBundleManager>.Instance.BundleDic;

		if (dicBundle != null)
		{
			// Keys are copied so the loop does not iterate the live key collection.
			List<string> lstBundleNames = new List<string>(dicBundle.Keys);

			foreach (string bundleName in lstBundleNames)
			{
				AssetBundle bundle = dicBundle[bundleName];
				if (bundle != null)
				{
					bundle.Unload(unloadLoaded);
				} // if (bundle != null)
			} // foreach (string bundleName in lstBundleNames)
		} // if (dicBundle != null)
	} // public void UnloadAllAssetBundles(bool unloadLoaded)

	#endregion

	#region - Dictionary Memory

	/// <summary>
	/// Atlas name to number of users. Counts never drop below 0, and entries are kept at 0 rather
	/// than removed.
	/// </summary>
	Dictionary<string, int> mAtlasRefCountDic = new Dictionary<string, int>();
	
	/// <summary>
	/// Lists atlases with no remaining users. Nothing is removed from the dictionary here.
	/// </summary>
	public List<string> GetAtlasClearList()
	{
		List<string> deleteAtlasNames = new List<string>();
		foreach ( string atlasName in mAtlasRefCountDic.Keys)
		{
			int refCnt = mAtlasRefCountDic[atlasName];
			if(refCnt <= 0)
				deleteAtlasNames.Add(atlasName);
		}

		return deleteAtlasNames;
	}

	public void AddAtlasRefCount( string atlasName )
	{
		if(  mAtlasRefCountDic.ContainsKey( atlasName) == false )
		{
			mAtlasRefCountDic.Add( atlasName, 1 );
		}
		else
		{
			int refCnt = mAtlasRefCountDic[atlasName];
			mAtlasRefCountDic[atlasName] = refCnt+1;
		}
	}

	/// <summary>
	/// Does nothing for unknown names or names already at 0.
	/// </summary>
	public void SubAtlasRefCount( string atlasName )
	{
		if( mAtlasRefCountDic.ContainsKey( atlasName) )
		{
			int refCnt = mAtlasRefCountDic[atlasName];
			if(refCnt > 1)
				mAtlasRefCountDic[atlasName] = refCnt-1;
			else if(refCnt == 1)
				mAtlasRefCountDic[atlasName] = 0;
		}
	}
	#endregion

	#region - Image Control

	/// <summary>
	/// Re-applies every child sprite's current name, inactive children included, so their atlases
	/// are resolved again.
	/// </summary>
	public void LoadUISprite(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UISprite[] lstSprite = a_GO.GetComponentsInChildren<UISprite>(true);

			string strImageName = string.Empty;

			for (int i = 0; i < lstSprite.Length; ++ i)
			{
				strImageName = lstSprite[i].spriteName;

				if (false == string.IsNullOrEmpty(strImageName) && strImageName.Length > 0)
				{
					OnChangeUISprite(lstSprite[i].gameObject, strImageName);
				} // if (false == string.IsNullOrEmpty(strImageName) && strImageName.Length > 0)
			} // for (int i = 0; i < lstSprite.Length; ++ i)
		} // if (a_GO != null)
	} // public void LoadUISprite(GameObject a_GO)

	/// <summary>
	/// Also sets the button's normalSprite, so hover and press do not swap back to the old image.
	/// </summary>
	public void OnChangeUISprite(GameObject a_GO, string a_SpriteName)
	{
		if (a_GO != null)
		{
			SetUISprite(a_GO, a_SpriteName);

			UIButton uiButton = a_GO.GetComponent<UIButton>();
			if (uiButton != null)
				uiButton.normalSprite = a_SpriteName;
		} // if (a_GO != null)
	} // public void OnChangeUISprite(GameObject a_GO, string a_SpriteName)

	public void SetUISprite(GameObject a_GO, string a_strName)
	{
		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				// An empty name clears the atlas instead of looking one up.
				if (string.IsNullOrEmpty(a_strName))
				{
					uiSprite.atlas = null;
				}
				else
				{
                    UIAtlas lstAtlas = null;
                    
                    // 다국어 이미지에 대한 데이터 처리
                    if (!string.IsNullOrEmpty(a_strName) && a_strName.Contains("LOCALIZE_"))
                    {
                        string strAtlasName = string.Empty;

                        // 1) 현재 로드된 Atlas 정보 가져오기 (다국어지원 Png에 대한 기존 로드된 Atlas인 경우)
                        if ((bool)uiSprite.atlas)
                        {
                            strAtlasName = uiSprite.atlas.name;
                        }
                        
                        // 2) 아틀라스를 모를 경우 (다국어 SetImage로 Open되는 경우)
                        if (string.IsNullOrEmpty(strAtlasName) || !strAtlasName.Contains("internal"))
                        {
                            strAtlasName = CSVDataParser.Instance.GetAtlasName(a_strName);
                        }

                        // 3) Png Name => 제거 , Atlas Name => 제거 (마지막 "_" 아래부터 제거)
                        int nRemoveIndex = strAtlasName.LastIndexOf("_");
                        strAtlasName = strAtlasName.Remove(nRemoveIndex);
                        
                        // 4) Language 정보 추가 (_ + 현재 언어)
                        strAtlasName = strAtlasName + "_" + GlobalConfig.Instance.MyLanguageArea.ToString().ToLower();
                        
                        // 5) Atlas 경로 완성하기
                        string strAtlasFullPath = string.Empty;

                        // - Asset Bundle Main(s2_lang)에 있는 경우
                        if (strAtlasName.Contains("internal"))
                        {
                            strAtlasFullPath = "Internal/UI/Atlas/" + strAtlasName;
                        }
                        // - Asset Bundle Page에 있는 경우
                        else
                        {
                            strAtlasFullPath = strAtlasName;
                        }
                        
                        lstAtlas = TSingleton<ResourceMgr>.Instance.GetAtlasByName(strAtlasFullPath);
                    }
                    // 기본 이미지에 대한 데이터 처리
                    else
                    {
                        lstAtlas = TSingleton<ResourceMgr>.Instance.GetAtlas(a_strName);
                    }


					// If no atlas is found, the sprite keeps its previous atlas and name.
					if (lstAtlas != null)
					{
						uiSprite.enabled = true;
						uiSprite.atlas = lstAtlas;
						uiSprite.spriteName = a_strName;
					} // if (lstAtlas != null)
					else
					{
						if(CSUtils.IsDebug())
							Debug.LogFormat("<color={0}>Exception Error : [ Image Name : {1} ] , [ Control Name : {2} ]</color>", Colors.silver, a_strName, a_GO.name);
					} // if (lstAtlas == null)
				}
			} // if (uiSprite != null)
		} // if (a_GO != null)
	} // public void SetUISprite(GameObject a_GO, string a_strName)

	public void SetUISpriteSize(GameObject a_GO, Vector2 a_Size)
	{
		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				uiSprite.width = (int)a_Size.x;
				uiSprite.height = (int)a_Size.y;
			} // if (uiSprite != null)
		} // if (a_GO != null)
	} // public void SetUISpriteSize(GameObject a_GO, Vector2 a_Size)

    /// <summary>
    /// Set uisprite origin size.
    /// </summary>
    public void SetUISpriteOriginSize(GameObject a_GO)
    {
        if (a_GO != null)
        {
            // Get origin size.
            Vector2 vecOriginSize = GetUISpriteOriginSize(a_GO);

            // Set origin size.
            SetUISpriteSize(a_GO, vecOriginSize);
        }
    }

    public void SetUISpriteDepth(GameObject a_GO, int a_Depth)
    {
        if (a_GO != null)
        {
            UISprite uiSprite = a_GO.GetComponent<UISprite>();

            if (uiSprite != null)
            {
                uiSprite.depth = a_Depth;
            } // if (uiSprite != null)
        } // if (a_GO != null)
    } // public void SetUISpriteDepth(GameObject a_GO, int a_Depth)

	/// <summary>
	/// Uses the atlas entry's pixel size. The sprite must already have a valid atlas sprite.
	/// </summary>
	public Vector2 GetUISpriteOriginSize(GameObject a_GO)
	{
		Vector2 vecResult = Vector2.zero;

		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();

			if (uiSprite != null)
			{
                vecResult = new Vector2(uiSprite.GetAtlasSprite().width, uiSprite.GetAtlasSprite().height);
			} // if (uiSprite != null)
		} // if (a_GO != null)

		return vecResult;
	} // public Vector2 GetUISpriteOriginSize(GameObject a_GO)

	public Vector2 GetUISpriteSize(GameObject a_GO)
	{
		Vector2 vecResult = Vector2.zero;

		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();

			if (uiSprite != null)
			{
				vecResult = new Vector2(uiSprite.width, uiSprite.height);
			} // if (uiSprite != null)
		} // if (a_GO != null)

		return vecResult;
	} // public Vector2 GetUISpriteSize(GameObject a_GO)

	public void SetSpriteAlpha(GameObject a_GO, float a_Alpha)
	{
		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();

			if (uiSprite != null)
			{
				uiSprite.alpha = a_Alpha;
			} // if (uiSprite != null)
		} // if (a_GO != null)
	} // public void SetSpriteAlpha(GameObject a_GO, float a_Alpha)

	public void SetSpriteGrayscale(GameObject a_GO, bool isGray)
	{
		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();
			
			if (uiSprite != null)
			{
				uiSprite.SetGrayscale(isGray);
			} // if (uiSprite != null)
		} // if (a_GO != null)
	}

	/// <summary>
	/// Returns the icon of the first ClassIcon row whose max is at least the power value. This
	/// relies on rows being in ascending order. It returns empty when the power exceeds every row.
	/// </summary>
	public string GetPowerSpriteName(long power)
	{
		string icon = string.Empty;
		var keys = CSVDataParser.Instance.GetColumnKeyList("ClassIcon");

		for (int i = 0; i < keys.Count; ++i)
		{
			var classMax = CSVDataParser.Instance.GetCSVIntData("ClassIcon", "GWAR_CLSICON_CLASSMAX", keys[i]);
			if (power <= classMax)
			{
				icon = CSVDataParser.Instance.GetCSVData("ClassIcon", "GWAR_CLSICON_ICON", keys[i]);
				break;
			}
		}

		return icon;
	}

	#region - UIGrid

	public void SetGradeSprite(Transform a_Trans, long a_MaxSprite, long a_CurSprite, long a_NewSprite, Vector2 a_Size, int a_Depth = 12,
		float a_CellWidth = -1.0f)
	{
		// Index 0 is an unfilled slot, 1 a current grade, and 2 a newly gained grade.
		string[] arrImageName = { CSReadOnly.DEF_NAME_UI_1310, "Common_1033", "Common_1034" };

		if (a_CurSprite >= CSCMDBasicInfo.Instance.GetCMDMaxGrade())
		{
			arrImageName[1] = "Common_1033";
			arrImageName[2] = "Common_1034";
		}

		SetUIGridSprite(a_Trans, a_MaxSprite, a_CurSprite, a_NewSprite, arrImageName, a_Size, a_Depth, a_CellWidth);
	} // public void SetGradeSprite(Transform a_Trans, long a_MaxSprite, long a_CurSprite, long a_NewSprite, Vector2 a_Size, int a_Depth)
	
	/// <summary>
	/// Rebuilds the grid with a_MaxSprite slots. For example, max 5, cur 3 and new 1 give new,
	/// current, current, empty, empty.
	/// </summary>
	public void SetUIGridSprite(Transform a_Trans, long a_MaxSprite, long a_CurSprite, long a_NewSprite,
		string[] a_ArrName, Vector2 a_Size, int a_Depth, float a_CellWidth = -1.0f)
	{
		Transform transBack = a_Trans;
		long lMax = a_MaxSprite;
		long lCur = a_CurSprite;
		long lNew = a_NewSprite;

		// Old children are removed first so repeated calls do not stack sprites.
		RemoveUIGridSprite(transBack);

		// Depth rises by one per slot, so later slots draw on top.
		int nDepth = a_Depth;

		for (int j = 0; j < lMax; ++ j)
		{
			string strSpriteName = string.Empty;
			if (j < lNew)
			{
				strSpriteName = a_ArrName[2];
			} // if (j < lNew)
			else if (j < a_CurSprite)
			{
				strSpriteName = a_ArrName[1];
			} // if (j < a_CurSprite) 
			else
			{
				strSpriteName = a_ArrName[0];
			} // if (j >= a_CurSprite)

			// The coroutine runs up to its first yield at once, so the sprite already exists when
			// the grid repositions below.
			StartCoroutine(CreateGridSprite(transBack, j, strSpriteName, a_Size, nDepth));
			nDepth++;
		} // for (int j = 0; j < lMax; ++ j)

		UIGrid uiGrid = a_Trans.GetComponent<UIGrid>();
		if (uiGrid)
		{
			// A negative a_CellWidth leaves the grid's width unchanged. At max grade the width is
			// shrunk to 80%.
			if(a_CellWidth >= 0.0f)
			{
				float cellWidth = a_CellWidth;

				if(a_CurSprite >= CSCMDBasicInfo.Instance.GetCMDMaxGrade())
					cellWidth = a_CellWidth * 0.8f;

				uiGrid.cellWidth = cellWidth;
			}
			uiGrid.repositionNow = true;
		}

	} // public void SetUIGridSprite(Transform a_Trans, long a_MaxSprite, long a_CurSprite, long a_NewSprite, string[] a_ArrName, Vector2 a_Size, int a_Depth)

	/// < 스프라이트를 직렬 배치 (호출당 1개씩) > 
	IEnumerator CreateGridSprite(Transform a_Parent, long a_Index, string a_SpriteName, Vector2 a_Size, int a_Depth)
	{
		GameObject goSprite = TSingleton<CS2DAssetManager>.Instance.OpenClone("9902_globalsprite");

		if (goSprite != null)
		{
			// A GUID is appended so every clone has a unique name. RemoveUIGridSprite destroys
			// clones by name.
			goSprite.name = goSprite.name + a_Index.ToString() + System.Guid.NewGuid().ToString();
			goSprite.transform.parent = a_Parent;
			goSprite.transform.localScale = Vector3.one;
			goSprite.transform.localPosition = Vector3.zero;

			SetUISprite(goSprite, a_SpriteName);
			SetUISpriteSize(goSprite, a_Size);
			SetUISpriteDepth(goSprite, a_Depth);
		} // if (goSprite != null)
		yield return null;
	}

	public void RemoveUIGridSprite(Transform a_Trans)
	{
		if (a_Trans != null)
		{
			for (int i = 0; i < a_Trans.childCount; ++i)
			{
				Transform tran = a_Trans.GetChild(i);

				if (tran != null)
				{
					TSingleton<CS2DAssetManager>.Instance.DestroyClone("9902_globalsprite", tran.name);
				} // if(tran != null)
			} // for (int i = 0; i < a_Trans.childCount; ++i)
		} // if(a_Trans != null)
	} // public void RemoveUIGridSprite(Transform a_Trans)

	#endregion - UIGrid

	#endregion

	#region - Label Control

	public void SetLabelColor(GameObject a_GO, Color a_Color)
	{
		if (a_GO != null)
		{
			UILabel uiLabel = a_GO.GetComponent<UILabel>();
			if (uiLabel != null)
			{
				uiLabel.color = a_Color;
			} // if (uiLabel != null)
		} // if (a_GO != null)
	} // public void SetLabelColor(GameObject a_GO, Color a_Color)

	#endregion

	#region - Button Control

	public void SetButtonState(GameObject a_GO, bool a_Active)
	{
		if (a_GO != null)
		{
			UIButton uiBtn = a_GO.GetComponent<UIButton>();
			if (uiBtn != null)
			{
				uiBtn.isEnabled = a_Active;
			} // if (uiBtn != null)
		} // if (a_GO != null)
	} // public void SetButtonState(GameObject a_GO, bool a_Active)

	public void SetButtonState(GameObject a_GO, string a_SpriteName, bool a_Active = true)
	{
		if (a_GO != null)
		{
			SetUISprite(a_GO, a_SpriteName);
			SetBoxColliderState(a_GO, a_Active);

			UIButton uiBtn = a_GO.GetComponent<UIButton>();
			if (uiBtn != null)
			{
				uiBtn.isEnabled = a_Active;
				uiBtn.normalSprite = a_SpriteName;
			} // if (uiBtn != null)
		} // if (a_GO != null)
	} // public void SetButtonState(GameObject a_GO, string a_SpriteName, bool a_Active)

	public void SetButtonState(GameObject a_GO, float a_Alpha, bool a_Active)
	{
		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				uiSprite.alpha = a_Alpha;
			} // if (uiSprite != null)

			BoxCollider goBoxCollider = a_GO.GetComponent<BoxCollider>();
			if (goBoxCollider != null)
			{
				goBoxCollider.enabled = a_Active;
			} // if (goBoxCollider != null)

			UIButton uiBtn = a_GO.GetComponent<UIButton>();
			if (uiBtn != null)
			{
				uiBtn.isEnabled = a_Active;
				uiBtn.hover.a = a_Alpha;
				uiBtn.pressed.a = a_Alpha;
				uiBtn.disabledColor.a = a_Alpha;
				uiBtn.defaultColor = new Color(1f, 1f, 1f, a_Alpha);
			} // if (uiBtn != null)
		} // if (a_GO != null)
	} // public void SetButtonState(GameObject a_GO, float a_Alpha, bool a_Active)

	public void SetBoxColliderState(GameObject a_GO, bool a_Active)
	{
		if (a_GO != null)
		{
			BoxCollider goBoxCollider = a_GO.GetComponent<BoxCollider>();

			if (goBoxCollider != null)
			{
				goBoxCollider.enabled = a_Active;
			} // if (goBoxCollider != null)
		} // if (a_GO != null)
	} // public void SetBoxColliderState(GameObject a_GO, bool a_Active)

	#endregion

	#region - ScrollView Control

	public void OnResetScrollViewPosition(Transform a_Trans, Vector3 a_Pos, Vector3 a_Offset)
	{
		Transform goTrans = a_Trans;

		if (goTrans != null)
		{
			goTrans.localPosition = Vector3.zero;

			UIPanel uiPanel = goTrans.GetComponent<UIPanel>();
			if (uiPanel != null)
			{
				uiPanel.clipOffset = a_Offset;
			}

			SpringPanel uiSpringPanel = goTrans.GetComponent<SpringPanel>();
			if (uiSpringPanel != null)
			{
				uiSpringPanel.target = a_Pos;
			}
		} // if (goTrans != null)
	} // public void OnResetScrollViewPosition(Transform a_Trans, Vector3 a_Pos, Vector3 a_Offset)

	#endregion

	#region - Loading Control
	
	public void OnOpenLoading(CSEnum.LOADING.WINDOW_TYPE a_WinType, CSEnum.LOADING.ACTION_TYPE a_ActType, float a_FadeTime = 0.0f)
	{
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen( "s2_1", true, false);
		if (uiManager != null)
		{
			((CSS2_1)uiManager).OnOpenUI(a_WinType, a_ActType, a_FadeTime);
		}
	} // public void OnOpenLoading(CSEnum.LOADING.WINDOW_TYPE a_WinType, CSEnum.LOADING.ACTION_TYPE a_ActType, float a_FadeTime = 0.0f)

	public void OnCloseLoading()
	{
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("s2_1");
		if (uiManager != null)
		{
			((CSS2_1)uiManager).OnCloseUI();
		}
	} // public void OnCloseLoading()

	#endregion

	#region - Tooltip Control

	/// <summary>
	/// Places a tooltip beside the last touch, on the side facing the screen centre, and keeps it
	/// inside the UI bounds.
	/// </summary>
	public void SetTooltipPosition(Transform a_TransTarget)
	{
		if (a_TransTarget != null)
		{
			Vector2 vecScreen = GetUIScreen();
			Vector2 vecRatio = GetUIScreenRatio();

			// The touch position is converted to UIRoot units measured from the screen centre,
			// matching localPosition.
			Vector3 vecLast = (Vector3)(UICamera.lastEventPosition);
			vecLast.x -= Screen.width * 0.5f;
			vecLast.y -= Screen.height * 0.5f;
			vecLast.x *= vecRatio.x;
			vecLast.y *= vecRatio.y;

			// The gap from the touch is 2% of the UI width, used on both axes.
			Vector3 vecDefault = new Vector3(vecScreen.x * 0.02f, vecScreen.x * 0.02f, 0f);
			
			UIWidget goWidget = a_TransTarget.GetComponentInChildren<UIWidget>();
			if (goWidget)
			{
				// Anchors are refreshed first so the bounds below reflect the current layout.
				goWidget.ResetAndUpdateAnchors();
			}

			Bounds vecBound = NGUIMath.CalculateRelativeWidgetBounds(a_TransTarget);
			Vector3 vecSize = vecBound.size;
			// 26 units of extra height are added to the measured bounds.
			vecSize.y += 26f;

			Vector3 vecLimit = Vector3.zero;
			vecLimit.x = ((vecLast.x < 0f) ? (vecLast.x + vecDefault.x + vecSize.x) : (vecLast.x - vecDefault.x - vecSize.x));
			// The tooltip goes below the touch only when the touch is in the upper half and the
			// tooltip is taller than half the screen. Otherwise it goes above.
			vecLimit.y = ((vecLast.y > 0f && vecSize.y > vecScreen.y * 0.5f) ? (vecLast.y - vecDefault.y - vecSize.y) :
				(vecLast.y + vecDefault.y + vecSize.y));

			Vector3 vecResult = Vector3.zero;
			vecResult.x = ((vecLast.x < 0f) ? (vecLast.x + vecDefault.x + vecSize.x * 0.5f) : (vecLast.x - vecDefault.x - vecSize.x * 0.5f));
			vecResult.y = ((vecLast.y > 0f && vecSize.y > vecScreen.y * 0.5f) ? (vecLast.y - vecDefault.y - vecSize.y * 0.5f) :
				(vecLast.y + vecDefault.y + vecSize.y * 0.5f));

			// The far edge is tested; if it would leave the screen, the tooltip is pinned against
			// that edge.
			if (vecLimit.x > vecScreen.x * 0.5f)
			{
				vecResult.x = vecScreen.x * 0.5f - vecSize.x * 0.5f;
			} // if (vecLimit.x > vecScreen.x * 0.5f)
			else if (vecLimit.x < -(vecScreen.x * 0.5f))
			{
				vecResult.x = -(vecScreen.x * 0.5f) + vecSize.x * 0.5f;
			} // else if (vecLimit.x < -(vecScreen.x * 0.5f))

			if (vecLimit.y > vecScreen.y * 0.5f)
			{
				vecResult.y = vecScreen.y * 0.5f - vecSize.y * 0.5f;
			} // if (vecLimit.y > vecScreen.y * 0.5f)
			else if (vecLimit.y < -(vecScreen.y * 0.5f))
			{
				vecResult.y = -(vecScreen.y * 0.5f) + vecSize.y * 0.5f;
			} // else if (vecLimit.y < -(vecScreen.y * 0.5f))

			a_TransTarget.localPosition = vecResult;
		} // if (a_TransTarget != null)
	}

	#endregion

	#region - SelectTroops Data

	private long GetNationTID(long a_TroopsTID)
	{
		long lTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", 
			"TPOS_NAT", a_TroopsTID);

		// Missing or non-positive nations fall back to 101.
		if (lTID <= 0)
		{
			if (true == CSUtils.IsDebug())
			{
				Debug.LogError("Can Not Found Nation : " + lTID);
			}
			lTID = 101;
		} // if (lTID <= 0)
		
		return lTID;
	} // private long GetNationTID(long a_TroopsTID)

	private long GetNationGID(long a_TroopsTID)
	{
		long lGroupID = GetNationTID(a_TroopsTID);

		lGroupID = CSVDataParser.Instance.GetCSVIntData("Nation",
			"NAT_INDEX", lGroupID);

		if (lGroupID <= 0)
		{
			if (true == CSUtils.IsDebug())
			{
				Debug.LogError("Can Not Found NationGroup : " + lGroupID);
			}
			lGroupID = 0;
		} // if (lGroupID <= 0)

		return lGroupID;
	} // private long GetNationGID(long a_TroopsTID)

	private long GetNationWID(long a_TroopsTID)
	{
		long lWorldID = GetNationGID(a_TroopsTID);

		lWorldID = CSVDataParser.Instance.GetCSVIntData("NationGroup",
			"NATG_INDEX", lWorldID);

		if (lWorldID <= 0)
		{
			if (true == CSUtils.IsDebug())
			{
				Debug.LogError("Can Not Found NationWorld : " + lWorldID);
			}
			lWorldID = 0;
		} // if (lWorldID <= 0)

		return lWorldID;
	} // private long GetNationWID(long a_TroopsTID)

	public string GetNationMode(long a_NationTID)
	{
		string strModeName = string.Empty;

		if (a_NationTID > 0)
		{
			long lModeClass = CSVDataParser.Instance.GetCSVIntData("Nation", 
				"NAT_MODE_CLASS", a_NationTID);

			// Only mode classes 0–2 have a name. Any other value, or a non-positive id, returns
			// empty.
			if (lModeClass >= 0 && lModeClass <= 2)
			{
				switch (lModeClass)
				{
					case 0 :		strModeName = CSUtils.GetLocalString("CSUtilManager__1");		break;
					case 1 :		strModeName = CSUtils.GetLocalString("CSUtilManager__2");		break;
					case 2 :		strModeName = CSUtils.GetLocalString("CSUtilManager__3");		break;
				} // switch (lModeClass)
			} // if (lModeClass >= 0 && lModeClass <= 2)
		} // if (a_NationTID > 0)

		return strModeName;
	} // public string GetNationMode(long a_NationTID)

	/// <summary>
	/// Returns the first troop of the nation flagged as last, or 0 if none is flagged.
	/// </summary>
	public long GetLastTroops(long a_NationTID)
	{
		long lResult = 0;

		List<long> lstNation = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", 
			a_NationTID.ToString());

		for (int i = 0; i < lstNation.Count; ++i)
		{
			long lTroopsTID = lstNation[i];
			long lIsLast = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_IS_LAST_POS", lTroopsTID);

			if (lIsLast == 1)
			{
				lResult = lTroopsTID;
				break;
			} // if (lIsLast == 1)
		} // for (int i = 0; i < lstNation.Count; ++i)

		return lResult;
	} // public long GetLastTroops(long a_NationTID)
    
	public long GetRecentTroopsTID()
	{
		long lResult = 0;

		long lTroopsTID = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, 10038);

		// A non-positive stored value means no record, so the default first troop is used.
		if (lTroopsTID <= 0)
		{
			lResult = CSReadOnly.DEF_FIRST_TROOPS_TID;
		} // if (lTroopsTID <= 0)
		else
		{
			lResult = lTroopsTID;
		} // if (lTroopsTID > 0)

		return lResult;
	} // public long GetRecentTroopsTID()

	public long GetRecentNationTID()
	{
		long lRecentTPos = GetRecentTroopsTID();
		long lRecentNation = GetNationTID(lRecentTPos);

		return lRecentNation;
	} // public long GetRecentNationTID()

	/// <summary>
	/// Open when there is no attack prerequisite. For troop number 1, it is open when its nation is
	/// open. Otherwise the prerequisite troop must have a clear value above 0.
	/// </summary>
	public bool IsOpenableTroopsTID(long a_TroopsTID)
	{
		bool bResult = false;
		
		// TPOS Data For ATTACED CONDITION TROOPS
		long lAttacedTroopsTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
			"TPOS_REQ_ATK", a_TroopsTID);

		// Check Clear
		if (lAttacedTroopsTID <= 0)	// No has Attaced Condition
		{
			bResult = true;
		} // if (lAttacedTroopsTID <= 0)
		else
		{
			long lTroopsNum = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
				"TPOS_NUM", a_TroopsTID);

            if (lTroopsNum == 1)
            {
                long lNationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                    "TPOS_NAT", a_TroopsTID);

                if (IsOpenableNationTID(lNationTID))
                {
					bResult = true;
                }
            }
            else
            {
                long lClearMode = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lAttacedTroopsTID, 404);

                if (lClearMode > 0)
                {
					bResult = true;
                }
            }
		}

		return bResult;
	} // public bool IsOpenableTroopsTID(long a_TroopsTID)

	public bool IsOpenableNationTID(long a_NationTID)
	{
		// Ids below 100 are never openable.
		if (a_NationTID < 100)
		{
			return false;
		}

		bool bResult = false;

		long lReq1 = CSVDataParser.Instance.GetCSVIntData("Nation",
			"NAT_REQ_SPAWN_TROOP_1", a_NationTID);
		long lReq2 = CSVDataParser.Instance.GetCSVIntData("Nation",
			"NAT_REQ_SPAWN_TROOP_2", a_NationTID);
		long lReq3 = CSVDataParser.Instance.GetCSVIntData("Nation",
			"NAT_REQ_SPAWN_TROOP_3", a_NationTID);

		// All three requirements at 0 means always open. All negative means never open. Otherwise
		// clearing any one of the three opens it.
		if (lReq1 == 0 && lReq2 == 0 && lReq3 == 0)
		{
			bResult = true;
		} // if (lReq1 == 0 && lReq2 == 0 && lReq3 == 0)
		else
		{
			if (lReq1 < 0 && lReq2 < 0 && lReq3 < 0)
			{
				// Continue
			} // if (lReq1 < 0 && lReq2 < 0 && lReq3 < 0)
			else
			{
				long lTPosID = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lReq1, 404);

				if (lTPosID > 0)
				{
					bResult = true;
				} // if (lTPosID > 0)
				else
				{
					lTPosID = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lReq2, 404);

					if (lTPosID > 0)
					{
						bResult = true;
					} // if (lTPosID > 0)
					else
					{
						lTPosID = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lReq3, 404);

						if (lTPosID > 0)
						{
							bResult = true;
						} // if (lTPosID > 0)
					} // else
				} // else
			} // if (lReq1 >= 0 || lReq2 >= 0 || lReq3 >= 0)
		} // else
		
		return bResult;
	} // public bool IsOpenableNationTID(long a_NationTID)

	public bool IsOpenableNationGID(long a_NationGID)
	{
		bool bResult = false;

		long lReq1 = CSVDataParser.Instance.GetCSVIntData("NationGroup",
			"NATG_REQ_SPAWN_TROOP", a_NationGID);

		if (lReq1 <= 0)
		{
			bResult = true;
		} // if (lReq1 <= 0)
		else
		{
			long lTPos = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lReq1, 404);

			if (lTPos > 0)
			{
				bResult = true;
			} // if (lTPos > 0)
		} // if (lReq1 > 0)
		
		return bResult;
	} // public bool IsOpenableNationGID(long a_NationGID)

	/// <summary>
	/// Returns the smallest nation id in the group, or 0 when the group is empty.
	/// </summary>
	public long GetFirstNationTIDByNationGID(long a_NationGID)
	{
		long lResult = 0;

		var lstNationIDs = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", 
			a_NationGID.ToString());

		if (lstNationIDs.Count > 0)
			lResult = lstNationIDs[0];

		for (int i = 0; i < lstNationIDs.Count; ++i)
		{
			lResult = Math.Min(lResult, lstNationIDs[i]);
		} // for (int i = 0; i < lstNationIDs.Count; ++i)

		return lResult;
	} // public long GetFirstNationTIDByNationGID(long a_NationGID)

	/// <summary>
	/// Smallest troop of the group's smallest nation, or 0 if none.
	/// </summary>
	public long GetFirstTposIDByNationGID(long a_NationGID)
	{
		long lResult = 0;

		var lstNationIDs = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX",
			a_NationGID.ToString());

		long lFirstNationTID = 0;

		if (lstNationIDs.Count > 0)
			lFirstNationTID = lstNationIDs[0];

		for (int i = 0; i < lstNationIDs.Count; ++i)
		{
			lFirstNationTID = Math.Min(lFirstNationTID, lstNationIDs[i]);
		} // for (int i = 0; i < lstNationIDs.Count; ++i)

		var lstTPosIDs = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT",
			lFirstNationTID.ToString());

		if (lstTPosIDs.Count > 0)
			lResult = lstTPosIDs[0];

		for (int i = 0; i < lstTPosIDs.Count; ++i)
		{
			lResult = Math.Min(lResult, lstTPosIDs[i]);
		} // for (int i = 0; i < lstTPosIDs.Count; ++i)

		return lResult;
	} // public long GetFirstTposIDByNationGID(long a_NationGID)

	/// <summary>
	/// The maxima start at 0, so empty lists give 0.
	/// </summary>
	public long GetLastTposIDByNationGID(long a_NationGID)
	{
		long lResult = 0;

		var lstNationIDs = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX",
			a_NationGID.ToString());

		long lLastNationTID = 0;

		for (int i = 0; i < lstNationIDs.Count; ++i)
		{
			lLastNationTID = Math.Max(lLastNationTID, lstNationIDs[i]);
		} // for (int i = 0; i < lstNationIDs.Count; ++i)

		var lstTPosIDs = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT",
			lLastNationTID.ToString());

		for (int i = 0; i < lstTPosIDs.Count; ++i)
		{
			lResult = Math.Max(lResult, lstTPosIDs[i]);
		} // for (int i = 0; i < lstTPosIDs.Count; ++i)

		return lResult;
	} // public long GetLastTposIDByNationGID(long a_NationGID)

	public bool IsSelectNextTroop { get; set; }
	public long SelectedNextTroopTID { get; set; }

	/// < Usage >
	/// 특정 네이션에서 강화 , 에피소드 슬롯을 지난 다음에 오픈해야할 네이션 숫자를 받아옴
	public List<long> GetNextNationList(long nationTID)
	{
		List<long> nationList = new List<long>();

		CSSortingController sortingController = new CSSortingController();

		List<object> keyList = new List<object>();

		/// < STEP 1 > 
		/// < ============================================================================================================ >
		/// < TABLE : Nation (네이션)
		/// < FIELD : NAT_REQ_SPAWN (네이션 생성을 위한 부대(TPOS테이블)) >
		/// < CONDITION >
		/// 1) 가로 검색 : NAT_REQ_SPAWN_1 , 2 , 3
		/// 2) NAT_TYPE 이 1 인 네이션만 추가
		for (int i = 1; i <= 3; ++i)
		{
			List<long> lstNationTID = CSVDataParser.Instance.GetColumnSameList(
				"Nation", "NAT_REQ_SPAWN_" + i, nationTID.ToString());

			for (int j = 0; j < lstNationTID.Count; ++ j)
			{
				long lNationType = CSVDataParser.Instance.GetCSVIntData("Nation", 
					"NAT_TYPE", lstNationTID[j]);

				if (lNationType == 1) 
				{
					keyList.Clear();

					long lNationModeType = CSVDataParser.Instance.GetCSVIntData("Nation", 
						"NAT_MODE_CLASS", lstNationTID[j]);

					keyList.Add(lstNationTID[j]);
					keyList.Add(lNationModeType);

					// keyList is cleared and reused for each entry, so AddSortingData must read it
					// at call time.
					sortingController.AddSortingData<CSSortingData>(keyList);
				} // if (lNationType == 1)
			} // for (int j = 0; j < lstNationTID.Count; ++ j)
		} // for (int i = 1; i <= 3; ++i)

		sortingController.OnSortingData(true, true);
		List<ISorting> list = sortingController.GetSortingDataList();
		
		for (int i = 0; i < list.Count; ++ i)
		{
			ISorting obj = list[i];
			long troopsTID = obj.GetKey();

			nationList.Add(troopsTID);
		} // for (int i = 0; i < list.Count; ++ i)

		return nationList;
	} // public List<long> GetNextNationList(long nationTID)

	/// < STEP 1 > 
	/// < ============================================================================================================ >
	/// < TABLE : TroopsPosition (부대)
	/// < FIELD : TPOS_NAT (현재 네이션) " >
	/// < CONDITION >
	/// 1) 해당 네이션을 소속한 TPOS를 가져옴.
	public List<long> GetTroopsList(long a_NationTID)
	{
		List<long> lstTroopsTID = new List<long>();

		lstTroopsTID = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT",
			a_NationTID.ToString());

		if (lstTroopsTID != null)
		{
			CSSortingController sortingController = new CSSortingController();

			List<object> keyList = new List<object>();

			for (int i = 0; i < lstTroopsTID.Count; ++ i)
			{
				long lTroopsNum = CSVDataParser.Instance.GetIntData("TroopsPosition", 
					"TPOS_NUM", lstTroopsTID[i]);

				keyList.Clear();

				keyList.Add(lstTroopsTID[i]);
				keyList.Add(lTroopsNum);

				sortingController.AddSortingData<CSSortingData>(keyList);
			} // for (int i = 0; i < lstTroopsTID.Count; ++ i)

			sortingController.OnSortingData(true, false);

			// After sorting, the list holds troop ids ordered by troop number.
			lstTroopsTID = sortingController.GetKeyList();
		} // if (lstTroopsTID != null)

		return lstTroopsTID;
	} // public List<long> GetTroopsList(long a_NationTID)

	public long GetOpenNextTroopsTID()
	{
		long lNextTroopsTID = 0;

		// An explicit selection takes priority over deriving the next troop from progress.
		if(IsSelectNextTroop)
		{
			lNextTroopsTID = SelectedNextTroopTID;
		}
		else
		{
			long lRecentTroopsTID = TSingleton<CSUtilManager>.Instance.GetRecentTroopsTID();
			long lRecentNationTID = TSingleton<CSUtilManager>.Instance.GetRecentNationTID();

			if (lRecentNationTID < 100 && lRecentNationTID <= 0)
			{
				lRecentNationTID = CSReadOnly.DEF_FIRST_NATION_TID;
			} // if (lRecentNationTID <= 0)

			long lModeClass = CSVDataParser.Instance.GetCSVIntData("Nation",
							"NAT_MODE_CLASS", lRecentNationTID);

			lNextTroopsTID = TSingleton<CSDicDataManager>.Instance.GetNextTroopsTID(lRecentTroopsTID);
		}

		return lNextTroopsTID;
	} // public long GetOpenNextTroopsTID()

	public long GetOpenPrevTroopsTID()
	{
		long lRecentTroopsTID = TSingleton<CSUtilManager>.Instance.GetRecentTroopsTID();
		long lRecentNationTID = TSingleton<CSUtilManager>.Instance.GetRecentNationTID();

		if (lRecentNationTID < 100 && lRecentNationTID <= 0)
		{
			lRecentNationTID = CSReadOnly.DEF_FIRST_NATION_TID;
		} // if (lRecentNationTID <= 0)

		long lAttacedTroopsTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
			"TPOS_REQ_ATK", lRecentTroopsTID);

		// A troop with no prerequisite returns itself.
		if (lAttacedTroopsTID == 0)
		{
			lAttacedTroopsTID = lRecentTroopsTID;
		}

		return lAttacedTroopsTID;
	} // public long GetOpenPrevTroopsTID()

    public bool IsConditionLV(long key)
    {
        if (key > 0)
        {
            long myPlayerCurrentLV = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);

            // Requirements are read from the next level's row, e.g. key 5 reads row 6.
            long effectBuildingLV = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_BLD_LV", key + 1);
            if (myPlayerCurrentLV >= effectBuildingLV)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsConditionSilver(long key)
    {
        if (key > 0)
        {
            long myPlayerSilver = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10022);

            long effectUpgradeSilver = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_UPG_SILVER", key + 1);
            if (myPlayerSilver >= effectUpgradeSilver)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsConditionMaxLV(long a_TID)
    {
        if (a_TID > 0)
        {
            long lCurValue = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_CUR_LV", a_TID);
            long lMaxValue = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_MAX_LV", a_TID);
            if (lCurValue < lMaxValue)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Upgradable only when below the max level and both the building-level and silver requirements
    /// are met.
    /// </summary>
    public bool IsUpgradeFormation(long a_TID)
    {
        bool bResult = false;

        if (a_TID > 0)
        {
            long effectTid = a_TID;
            // 최대 레벨이 아니고 요구 건물 레벨을 충족하고 요구 은화가 충족되면 업그레이드 가능.
            if(IsConditionMaxLV(effectTid)
                && IsConditionLV(effectTid)
                && IsConditionSilver(effectTid))
            {
				bResult = true;
            }
        }

        return bResult;
    }

	public long GetLastClearTroopsTID()
	{
		long lResult = 0;

		long lLastReplayTID = GetLastClearReplayTID_Stage();

		if (lLastReplayTID > 0)
		{
			lResult = CSVDataParser.Instance.GetCSVIntData("Replay",
				"REPLAY_REQ_TPOSID", lLastReplayTID);
		} // if (lLastReplayTID > 0)

		return lResult;
	} // public long GetLastClearTroopsTID()

	/// <summary>
	/// Walks every entry and keeps the last one that either has no requirement or whose required
	/// troop is cleared. The loop does not stop at the first uncleared entry.
	/// </summary>
	public long GetLastClearReplayTID_Episode()
	{
		long lResult = 0;
		long lTPosTID = 0;

		///< 에피소드
		List<long> lstReplayTIDs = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Episode();

		///< 첫단계부터 LoopBack하면서 조사.
		for (int i = 0; i < lstReplayTIDs.Count; ++i)
		{
			lTPosTID = CSVDataParser.Instance.GetCSVIntData("Replay",
				"REPLAY_REQ_TPOSID", lstReplayTIDs[i]);

			// 이전 Stage가 필요합니다.
			if (lTPosTID > 0)
			{
				long lReqClearMode = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lTPosTID, 404);

				///< 계산 결과 이전 Stage가 클리어되어 있네요!
				if (lReqClearMode > 0)
				{
					lResult = lstReplayTIDs[i];
				} // if (lReqClearMode > 0)
			} // if (lTPosTID > 0)
					///< Out-Limit 무조건 잘린다.
			else
			{
				lResult = lstReplayTIDs[i];
			} // if (lTPosTID <= 0)
		} // for (int i = 0; i < lstReplayTIDs.Count; ++i)

		return lResult;
	} // GetLastClearReplayTID_Episode()

	/// <summary>
	/// Depends on the episode result, so the chapter list is always within the latest episode.
	/// </summary>
	public long GetLastClearReplayTID_Chapter()
	{
		long lResult = 0;
		long lTPosTID = 0;

		///< 챕터
		long lEpisodeTID = GetLastClearReplayTID_Episode();
		List<long> lstReplayTIDs = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Chapter(lEpisodeTID);

		///< 첫단계부터 LoopBack하면서 조사.
		for (int i = 0; i < lstReplayTIDs.Count; ++i)
		{
			lTPosTID = CSVDataParser.Instance.GetCSVIntData("Replay",
				"REPLAY_REQ_TPOSID", lstReplayTIDs[i]);

			// 이전 Stage가 필요합니다.
			if (lTPosTID > 0)
			{
				long lReqClearMode = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lTPosTID, 404);

				///< 계산 결과 이전 Stage가 클리어되어 있네요!
				if (lReqClearMode > 0)
				{
					lResult = lstReplayTIDs[i];
				} // if (lReqClearMode > 0)
			} // if (lTPosTID > 0)
			///< Out-Limit 무조건 잘린다.
			else
			{
				lResult = lstReplayTIDs[i];
			} // if (lTPosTID <= 0) 
		} // for (int i = 0; i < lstReplayTIDs.Count; ++i)

		return lResult;
	} // public long GetLastClearReplayTID_Chapter()

	public long GetLastClearReplayTID_Stage()
	{
		long lResult = 0;
		long lTPosTID = 0;
		
		///< 스테이지
		long lChapterTID = GetLastClearReplayTID_Chapter();
		long lEpisodeTID = GetLastClearReplayTID_Episode();
		List<long> lstReplayTIDs = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Stage(lEpisodeTID, lChapterTID);

		///< 첫단계부터 LoopBack하면서 조사.
		for (int i = 0; i < lstReplayTIDs.Count; ++i)
		{
			lTPosTID = CSVDataParser.Instance.GetCSVIntData("Replay", 
				"REPLAY_REQ_TPOSID", lstReplayTIDs[i]);

			// 이전 Stage가 필요합니다.
			if (lTPosTID > 0)
			{
				long lReqClearMode = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lTPosTID, 404);

				///< 계산 결과 이전 Stage가 클리어되어 있네요!
				if (lReqClearMode > 0)
				{
					lResult = lstReplayTIDs[i];
				} // if (lReqClearMode > 0)
			} // if (lTPosTID > 0)
			///< Out-Limit 무조건 잘린다.
			else
			{
				lResult = lstReplayTIDs[i];
			} // if (lTPosTID <= 0)
		} // for (int i = 0; i < lstReplayTIDs.Count; ++i)

		return lResult;
	} // public long GetLastClearReplayTID_Stage()

	/// <summary>
	/// A requirement of 0 counts as cleared. A negative requirement or a non-positive replay id
	/// gives false.
	/// </summary>
	public bool IsClearTroopsPosition(long a_ReplayTID)
	{
		bool bResult = false;

		if (a_ReplayTID > 0)
		{
			long lTPosTID = CSVDataParser.Instance.GetCSVIntData("Replay", 
				"REPLAY_REQ_TPOSID", a_ReplayTID);

			if (lTPosTID > 0)
			{
				long lClearMode = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(lTPosTID, 404);

				if (lClearMode > 0)
				{
					bResult = true;
				} // if (lClearMode > 0)
			} // if (lTPosTID > 0)
			else if (lTPosTID == 0)
			{
				bResult = true;
			} // if (lTPosTID == 0)
		} // if (a_ReplayTID > 0)

		return bResult;
	} // public bool IsClearTroopsPosition(long a_ReplayTID)

	#endregion

	#region - Event Control

	public void OnActiveEventUI(bool a_IsActive)
	{
		OnActiveEvent2DUI(a_IsActive);
		OnActiveEvent3DUI(a_IsActive);
	} // public void OnActiveEventUI(bool a_IsActive)

	public void OnActiveEvent2DUI(bool a_IsActive)
	{
	} // public void OnActiveEvent2DUI(bool a_IsActive)
	
	public void OnActiveEvent3DUI(bool a_IsActive)
	{
	} // public void OnActiveEvent3DUI(bool a_IsActive)

	#endregion

	#region - Lobby Camera Move

	public bool GetCurrentState()
	{
		bool bState = true;

		return bState;
	} // public bool GetCurrentState()

	#endregion

	public void CancelLeanTween(GameObject go, bool includeChildren = false)
	{
		if(includeChildren) {
			// GetComponentsInChildren includes go itself, but skips inactive children.
			Transform[] trans = go.GetComponentsInChildren<Transform>();
			for(int i = 0; i < trans.Length; ++i) {
				LeanTween.cancel(trans[i].gameObject);
			}
		}
		else {
			LeanTween.cancel(go);
		}
	}

	/// <summary>
	/// Returns true as soon as any object in the set is tweening.
	/// </summary>
	public bool IsTweening(GameObject go, bool includeChildren = false)
	{
		bool bResult = false;
		if(includeChildren) {
			Transform[] trans = go.GetComponentsInChildren<Transform>();
			for(int i = 0; i < trans.Length; ++i) {
				bResult = LeanTween.isTweening(trans[i].gameObject);
				if(bResult) break;
			}
		}
		else {
			bResult = LeanTween.isTweening(go);
		}
		return bResult;
	}

	/// <summary>
	/// c# class의 member를 복사하여 넘겨줍니다.
	/// https://forum.unity3d.com/threads/what-is-the-best-way-to-copy-a-class.233047/
	/// </summary>
	/// <returns>The component.</returns>
	/// <param name="original">Original.</param>
	/// <param name="destination">Destination.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T CopyComponent<T>(T original, GameObject destination) where T : Component
	{
		System.Type type = original.GetType();
		Component copy = destination.GetComponent(type);

		if(copy == null)
			copy = destination.AddComponent(type);		
		
		// Only public fields are copied. Properties and private fields keep the destination's
		// values.
		var members = type.GetMembers();
		var fields = type.GetFields();

		foreach(var field in fields) {			
			field.SetValue(copy, field.GetValue(original));
		}

		return copy as T;
	}

	/// <summary>
	/// Reassigns each material's shader by looking it up by name. Names that Shader.Find cannot
	/// resolve are left as they are.
	/// </summary>
	public void RefreshShader(GameObject go)
	{
		Renderer [] renderers = go.GetComponentsInChildren<Renderer>( true );

		for( int i = 0 ; i < renderers.Length ; ++i )
		{
			Material [] mats = renderers[i].sharedMaterials;
			for( int m = 0 ; m < mats.Length ; ++m )
			{
				if( mats[m] != null && mats[m].shader != null )
				{
					string name = mats[m].shader.name;
					Shader sd = Shader.Find( name );
					if( sd != null )
					{
						// sharedMaterials returns a fresh array, but its elements are the shared
						// materials, so the change applies to every renderer using them.
						renderers[i].sharedMaterials[m].shader = sd;
					}
					else if( CSUtils.IsDebug() )
					{
						Debug.Log( "shader not found!!! - "+name );
					}
				}//if
			}//for
		}//for
	}
}
