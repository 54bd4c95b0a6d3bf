/*
 * Exit confirmation pop-up with a community banner. In the battle scene, outside PVP and when no
 * timer is needed, Awake pauses the game; the close path and OnDestroy resume it outside PVP.
 * Confirm calls Application.Quit, and the banner opens the URL held in the localized string
 * CommunityURL. Labels and the banner image are filled through SpecialControlHandler.
 */
using System.Collections.Generic;
using UnityEngine;


#pragma warning disable 0108

public class CSG2_12 : UIManager2
{	
	string mBannerLink;

	protected override void OnDestroy()
	{
		if (!CSBattleObjectMgr.Instance.IsPVP())
		{
			TSingleton<CSUtilManager>.Instance.OnGameResume();
		}

		Release();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		SpecialControlHandler.Add("g2_12_1_0_1_Title", Onxxx_TitleLabel);
		SpecialControlHandler.Add("g2_12_2_2_Label", Onxxx_TipLabel);
		SpecialControlHandler.Add("g2_12_2_1_0_Sprite", Onxxx_g2_12_2_1_0_Sprite);
		SpecialControlHandler.Add("g2_12_2_3_0_Label", Onxxx_CancelBtnLabel);
		SpecialControlHandler.Add("g2_12_2_4_0_Label", Onxxx_ConfirmBtnLabel);

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g2_12_1_0_3_CloseBtn", "OnClickCloseBtn");
		EventButtonAdder("g2_12_2_1_0_Sprite", "OnClickBannerBtn");
		EventButtonAdder("g2_12_2_4_ConfirmBtn", "OnClickConfirmBtn");
		// Cancel reuses the close handler, so both resume the game and delete the pop-up in the
		// same way.
		EventButtonAdder("g2_12_2_3_CancelBtn", "OnClickCloseBtn");
	}

	/// <summary>
	/// Unlike the give-up pop-up, pausing here also requires the current scene to be BATTLE.
	/// </summary>
	public void Awake()
	{
		if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.BATTLE &&
			 !CSBattleObjectMgr.Instance.IsPVP() && !CSBattleObjectMgr.Instance.DoNeedTimer())
		{
			TSingleton<CSUtilManager>.Instance.OnGamePause();
		}
	}

	/// <summary>
	/// Quits without first resuming or deleting the pop-up.
	/// </summary>
	void OnClickConfirmBtn()
	{
		Application.Quit();
	}

	void OnClickCloseBtn()
	{
		if (!CSBattleObjectMgr.Instance.IsPVP())
		{
			TSingleton<CSUtilManager>.Instance.OnGameResume();
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(((UnityEngine.Object)gameObject).name);
	}

	void OnClickBannerBtn()
	{
		string url = CSUtils.GetLocalString("CommunityURL");
		Application.OpenURL(url);
	}

	private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_12__1");
	}

	private string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;

		returnString = CSUtils.GetLocalString("CSG2_12__2");

		return returnString;
	}

	/// <summary>
	/// Sets the sprite's button state from the LOCALIZE_BANNER_1 key, and returns an empty string
	/// with result type None instead of supplying text.
	/// </summary>
	private string Onxxx_g2_12_2_1_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string returnString = string.Empty;

		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "LOCALIZE_BANNER_1", true);

		return returnString;
	}

	private string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;

		returnString = CSUtils.GetLocalString("CSG2_12__5");

		return returnString;
	}

	private string Onxxx_ConfirmBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;

		returnString = CSUtils.GetLocalString("CSG2_12__8");

		return returnString;
	}
}
