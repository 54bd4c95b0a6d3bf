/*
 * Battle give-up confirmation pop-up. Outside PVP, and when no timer is needed, Awake pauses the
 * game; every exit path and OnDestroy resume it outside PVP, so resume can run twice on one close.
 * Confirm cancels open quest dialogs, sets IsGiveup, sends REQ_BATTLE_GIVEUP and deletes the
 * pop-up, while Close and Cancel only resume and delete it. The four labels come from localized
 * strings through SpecialControlHandler.
 */
using System.Collections.Generic;
using UnityEngine;


#pragma warning disable 0108

public class CSG2_11 : UIManager2
{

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
		SpecialControlHandler.Add("g2_11_1_0_1_Title", Onxxx_TitleLabel);
		SpecialControlHandler.Add("g2_11_2_2_Label", Onxxx_TipLabel);
		SpecialControlHandler.Add("g2_11_2_3_0_Label", Onxxx_CancelBtnLabel);
		SpecialControlHandler.Add("g2_11_2_4_0_Label", Onxxx_ConfirmBtnLabel);

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g2_11_1_0_3_CloseBtn", "OnClickCloseBtn");
		EventButtonAdder("g2_11_2_3_CancelBtn", "OnClickCancelBtn");
		EventButtonAdder("g2_11_2_4_ConfirmBtn", "OnClickConfirmBtn");

	}
	/// <summary>
	/// The pause test also requires DoNeedTimer to be false, while every resume checks only IsPVP.
	/// </summary>
	public void Awake()
	{
		if (!CSBattleObjectMgr.Instance.IsPVP() && !CSBattleObjectMgr.Instance.DoNeedTimer())
		{
			TSingleton<CSUtilManager>.Instance.OnGamePause();
		}
	}

	/// <summary>
	/// Resumes first, so the game is running again by the time the give-up request goes out and the
	/// pop-up is deleted.
	/// </summary>
	void OnClickConfirmBtn()
	{
		if (!CSBattleObjectMgr.Instance.IsPVP())
		{
			TSingleton<CSUtilManager>.Instance.OnGameResume();
		}

		TSingleton<QuestDialogManager>.Instance.CancelAllDialog();

		CSBattleObjectMgr.Instance.IsGiveup = true;

		//GiveUp 패킷 날린다.
		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.REQ_BATTLE_GIVEUP, 0, null);

		TSingleton<UIPrefabManager>.Instance.UIDelete(((UnityEngine.Object)gameObject).name);
	}

	void OnClickCloseBtn()
	{
		if (!CSBattleObjectMgr.Instance.IsPVP())
		{
			TSingleton<CSUtilManager>.Instance.OnGameResume();
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(((UnityEngine.Object)gameObject).name);
	}

	void OnClickCancelBtn()
	{
		if (!CSBattleObjectMgr.Instance.IsPVP())
		{
			TSingleton<CSUtilManager>.Instance.OnGameResume();
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(((UnityEngine.Object)gameObject).name);
	}

	/// <summary>
	/// The title uses the same localized key as the exit pop-up's title.
	/// </summary>
	private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_12__1");
	}

	private string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string returnString = string.Empty;

		// The tip switches to a separate string while the battle detail type is BTDT_BOSSREADY;
		// every other type uses CSG2_12__3.
		if (CSBattleObjectMgr.Instance.GetBattleDetailType() == LanvoTra.BattleDetailType.BTDT_BOSSREADY)
		{
			returnString = CSUtils.GetLocalString("CSG2_12__11");
		}
		else
		{
			returnString = CSUtils.GetLocalString("CSG2_12__3");
		}
		return returnString;
	}

	private string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_12__6");
	}

	private string Onxxx_ConfirmBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_12__9");
	}

}
