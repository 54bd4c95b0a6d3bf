/*
 * Drives a duel screen HUD. InitUIManager registers callbacks, keyed by control name, that fill
 * icons and labels from player data, and it also wires the button and toggle handlers. OnOpenUI
 * selects the Duel or Rank toggle and shows the matching sub-panel (g21_2 or g21_3) through
 * OnUpdateUI, and touching a toggle later repeats that swap. A coroutine rewrites the duel-order
 * timer label every second until the duel order reaches _MaxDuelOrder, and it is restarted each
 * time that label's callback runs. The title and top HUD are set up on the first OnOpenUI only,
 * and OnBackButton removes the sub-panels and this UI before opening g24_1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SpecialControlHandler, EventButtonAdder, EventToggleAdder, GetUIGameObject and SetTitle are used
/// unqualified here, so they come from CSHUDController or its bases.
/// </summary>
public class CSG21_1 : CSHUDController
{
	/// <summary>
	/// Cap on the duel order count. The resource label shows current/5, and IsMaxDuelOrder ends the
	/// countdown once the current count is 5 or more.
	/// </summary>
	private const long _MaxDuelOrder = 5;

	/// <summary>
	/// Set on the first OnOpenUI so that later calls skip the title and top HUD setup.
	/// </summary>
	private bool _isInit = false;
	public CSG21_1()
	{

	}

	/// <summary>
	/// Hands cleanup to Release when Unity destroys this object.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Tears down the duel screen in order: the g21_7 asset, the two sub-panels, and then this UI
	/// by its own GameObject name. Only after that does it open g24_1.
	/// </summary>
	public override void OnBackButton()
	{
		TSingleton<CS2DAssetManager>.Instance.DestroyGO("g21_7");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g21_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g21_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
		TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1", true, false);
	}

	#region InitUIManager
	/// <summary>
	/// Each registered callback receives the control's GameObject and key values. It returns a
	/// string and sets resultType to say how that string is used: ImageName for a sprite,
	/// StringName for label text, or None when the callback acted on the GameObject itself.
	/// </summary>
	protected override void InitUIManager()
	{
		// specialcontrol
		SpecialControlHandler.Add("g21_1_1_2_1_1_Icon", Onxxx_g21_1_1_2_1_1_Icon);
		SpecialControlHandler.Add("g21_1_1_2_1_2_Label", Onxxx_g21_1_1_2_1_2_Label);
		SpecialControlHandler.Add("g21_1_1_2_2_1_Icon", Onxxx_g21_1_1_2_2_1_Icon);
		SpecialControlHandler.Add("g21_1_1_2_2_2_Label", Onxxx_g21_1_1_2_2_2_Label);
		SpecialControlHandler.Add("g21_1_1_2_3_1_Icon", Onxxx_g21_1_1_2_3_1_Icon);
		SpecialControlHandler.Add("g21_1_1_2_3_2_Label", Onxxx_g21_1_1_2_3_2_Label);

		SpecialControlHandler.Add("g21_1_1_2_3_4_Label", Onxxx_g21_1_1_2_3_4_Label);

		SpecialControlHandler.Add("g21_1_1_6_Title", Onxxx_g21_1_1_6_Title);

		// The message button gets this display callback, and InitButtonHandler also gives it a
		// separate click handler, OnClickMail.
		SpecialControlHandler.Add("g21_1_1_5_MessageBtn", Onxxx_OnRegisterAlarm);
		
		SpecialControlHandler.Add("g21_1_2_1_1_1_Name", Onxxx_g21_1_2_1_1_1_Name);
		SpecialControlHandler.Add("g21_1_2_1_2_1_Name", Onxxx_g21_1_2_1_2_1_Name);
		SpecialControlHandler.Add("g21_1_2_1_3_1_Name", Onxxx_g21_1_2_1_3_1_Name);

		// The second name control of each tab row reuses the first control's callback, so both
		// controls show the same localized text.
		SpecialControlHandler.Add("g21_1_2_1_1_2_Name", Onxxx_g21_1_2_1_1_1_Name);
		SpecialControlHandler.Add("g21_1_2_1_2_2_Name", Onxxx_g21_1_2_1_2_1_Name);
		SpecialControlHandler.Add("g21_1_2_1_3_2_Name", Onxxx_g21_1_2_1_3_1_Name);
		
		SpecialControlHandler.Add("g21_1_2_2_1_1_Label", Onxxx_g21_1_2_2_1_1_Label);
		
		SpecialControlHandler.Add("g21_1_2_2_2_2_Name", Onxxx_g21_1_2_2_2_2_Name);
		SpecialControlHandler.Add("g21_1_2_2_2_3_1_Name", Onxxx_g21_1_2_2_2_3_1_Name);
		SpecialControlHandler.Add("g21_1_2_2_2_3_2_Value", Onxxx_g21_1_2_2_2_3_2_Value);

		SpecialControlHandler.Add("g21_1_2_2_2_4_1_Name", Onxxx_g21_1_2_2_2_4_1_Name);
		SpecialControlHandler.Add("g21_1_2_2_2_4_2_Value", Onxxx_g21_1_2_2_2_4_2_Value);
		
		SpecialControlHandler.Add("g21_1_2_2_2_5_1_Name", Onxxx_g21_1_2_2_2_5_1_Name);

		SpecialControlHandler.Add("g21_1_2_2_2_7_PowerIcon", Onxxx_g21_1_2_2_2_7_PowerIcon);

		SpecialControlHandler.Add("g21_1_2_2_3_2_Name", Onxxx_g21_1_2_2_3_2_Name);
		SpecialControlHandler.Add("g21_1_2_2_3_4_1_Value", Onxxx_g21_1_2_2_3_4_1_Value);
		SpecialControlHandler.Add("g21_1_2_2_3_4_2_Point", Onxxx_g21_1_2_2_3_4_2_Point);

		SpecialControlHandler.Add("g21_1_2_2_4_2_Name", Onxxx_g21_1_2_2_4_2_Name);
		SpecialControlHandler.Add("g21_1_2_2_4_3_1_Name", Onxxx_g21_1_2_2_4_3_1_Name);
		SpecialControlHandler.Add("g21_1_2_2_4_3_2_Value", Onxxx_g21_1_2_2_4_3_2_Value);

		SpecialControlHandler.Add("g21_1_2_2_4_4_1_Name", Onxxx_g21_1_2_2_4_4_1_Name);
		SpecialControlHandler.Add("g21_1_2_2_4_4_2_Value", Onxxx_g21_1_2_2_4_4_2_Value);

		SpecialControlHandler.Add("g21_1_2_2_4_5_1_Name", Onxxx_g21_1_2_2_4_5_1_Name);
		SpecialControlHandler.Add("g21_1_2_2_4_5_2_Value", Onxxx_g21_1_2_2_4_5_2_Value);

		SpecialControlHandler.Add("g21_1_2_2_4_6_0_Label", Onxxx_g21_1_2_2_4_6_0_Label);

		SpecialControlHandler.Add("g21_1_2_2_5_2_Name", Onxxx_g21_1_2_2_5_2_Name);

		SpecialControlHandler.Add("g21_1_2_2_3_4_Count", Onxxx_g21_1_2_2_3_4_Count);
		SpecialControlHandler.Add("g21_1_2_2_3_5_RewardBtn", Onxxx_g21_1_2_2_3_5_RewardBtn);
		SpecialControlHandler.Add("g21_1_2_2_3_5_1_Name", Onxxx_g21_1_2_2_3_5_1_Name);
		SpecialControlHandler.Add("g21_1_2_2_3_6_0_BG", Onxxx_g21_1_2_2_3_6_0_BG);
		SpecialControlHandler.Add("g21_1_2_2_3_6_1_Icon", Onxxx_g21_1_2_2_3_6_1_Icon);
		SpecialControlHandler.Add("g21_1_2_2_3_6_2_Amount", Onxxx_g21_1_2_2_3_6_2_Amount);

		// Button and toggle wiring runs after all display callbacks are registered.
		InitButtonHandler();
		InitToggleHandler();
	}

	/// <summary>
	/// Adds nothing of its own; every message goes straight to the base handler.
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	#endregion

	#region InitCall
	/// <summary>
	/// Handlers are bound by method name as strings, so renaming any of these methods breaks its
	/// button without a compile error.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g21_1_1_1_BackBtn", "OnClick_g21_1_1_1_BackBtn");

		// Both currency plus buttons share OnClickMoneyPlus and differ only by the extra argument,
		// 100 or 20.
		EventButtonAdder("g21_1_1_2_1_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g21_1_1_2_2_3_Btn", "OnClickMoneyPlus", 20);

		EventButtonAdder("g21_1_1_2_3_3_Btn", "OnClick_g21_1_1_2_3_3_Btn");

		EventButtonAdder("g21_1_1_3_ChatBtn", "OnClickChatting");
		EventButtonAdder("g21_1_1_4_OptionBtn", "OnClickOption");
		EventButtonAdder("g21_1_1_5_MessageBtn", "OnClickMail");

		EventButtonAdder("g21_1_2_2_2_5_ChangeBtn", "OnClick_g21_1_2_2_2_5_ChangeBtn");
		EventButtonAdder("g21_1_2_2_3_3_InfoBtn", "OnClick_g21_1_2_2_3_3_InfoBtn");
		EventButtonAdder("g21_1_2_2_5_3_InfoBtn", "OnClick_g21_1_2_2_5_3_InfoBtn");
		EventButtonAdder("g21_1_2_2_3_5_RewardBtn", "OnClick_g21_1_2_2_3_5_RewardBtn");
		EventButtonAdder("g21_1_2_2_4_6_1_ListBtn", "OnClick_g21_1_2_2_4_6_1_ListBtn");
	}

	protected void InitToggleHandler()
	{
		// The window type is passed as an int and comes back as a_Param in
		// OnTouch_g21_1_2_1_Toggles, which casts it back to the enum.
		EventToggleAdder("g21_1_2_1_1_Duel", "OnTouch_g21_1_2_1_Toggles", (int)CSEnum.DUEL.WINDOW_TYPE.DUEL);
		EventToggleAdder("g21_1_2_1_2_Rank", "OnTouch_g21_1_2_1_Toggles", (int)CSEnum.DUEL.WINDOW_TYPE.RANK);
	}
	#endregion

	#region Button Event
	void OnClick_g21_1_1_1_BackBtn()
	{
		OnBackButton();
	}

	/// <summary>
	/// Sends a buy request for duel orders to the message system.
	/// </summary>
	void OnClick_g21_1_1_2_3_3_Btn()
	{
		// 결투명령권 + 버튼
		// 결투명령권 구입
		long currentDuelOrder = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10069);

		List<long> newKeyValueList = new List<long>();
		// The value sent is 5 times the current player data value plus one. For example, a value
		// of 2 gives 5 * 3 = 15.
		newKeyValueList.Add(5 * (currentDuelOrder + 1));// 구매갯수
		MsgSystem2.Instance.OnMessage("SYS_RESOURCE_BUY_ORDER", 0, 0, null, newKeyValueList);
	}

	/// <summary>
	/// Opens the commander UI g3_1 with the defense squad.
	/// </summary>
	void OnClick_g21_1_2_2_2_5_ChangeBtn()
	{
		// 선택작전 변경
		UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);
		// The calls run in this order: reset the window to NONE, load the current defense squad
		// TID, then switch to the SQUAD window so it opens showing that squad.
		if (ui != null)
		{
			((CSG3_1)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);

			long squadType = (long)CSEnum.SQUAD_USAGE.DEFENSE;
			long selectSquadTid = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(squadType);
			((CSG3_1)ui).OnUpdateUI(squadType, selectSquadTid);

			((CSG3_1)ui).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
		}
	}

	void OnClick_g21_1_2_2_3_3_InfoBtn()
	{
		// 보상
		TSingleton<UIPrefabManager>.Instance.UIOpen("g21_4", true, false);
	}

	/// <summary>
	/// Opens the g21_5 reward info panel. The grid is refreshed with key value 0 after UIOpen
	/// because the panel must exist before the grid update.
	/// </summary>
	void OnClick_g21_1_2_2_5_3_InfoBtn()
	{
		// 보상
		TSingleton<UIPrefabManager>.Instance.UIOpen("g21_5", true, false);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g21_5", "g21_5_2_3_Grid", 0);
	}

	void OnClick_g21_1_2_2_3_5_RewardBtn()
	{
		// 보상받기 리스트
		TSingleton<UIPrefabManager>.Instance.UIOpen("g21_6", true, false);
	}

	/// <summary>
	/// InitUI is called only when the cast result is non-null.
	/// </summary>
	void OnClick_g21_1_2_2_4_6_1_ListBtn()
	{
		// 상세 승패
		CSG21_7 csg21_7 = (CSG21_7)TSingleton<UIPrefabManager>.Instance.UIOpen("g21_7", true, false);
		if (csg21_7 != null)
		{
			csg21_7.InitUI();
		}
	}

	/// <summary>
	/// Reacts only when the toggle is turned on. The toggle being turned off in the same group is
	/// ignored, so each switch refreshes the panels once.
	/// </summary>
	void OnTouch_g21_1_2_1_Toggles(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if (toggle != null)
			{
				if (toggle.value)
				{
					OnUpdateUI((CSEnum.DUEL.WINDOW_TYPE)a_Param);
				}
			}
		}
	}
	#endregion

	#region UIEvent
	string Onxxx_g21_1_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1012;
	}

	string Onxxx_g21_1_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		// A negative gold value leaves the label empty. Otherwise it gets thousands separators, so
		// 1234567 shows as "1,234,567".
		long myGold = CSPlayer.Instance.GetMyGold();
		if (myGold >= 0)
		{
			sResult = string.Format("{0:N0}", myGold);
		}

		return sResult;
	}

	string Onxxx_g21_1_1_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1011;
	}

	string Onxxx_g21_1_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		long mySilver = CSPlayer.Instance.GetMySilver();
		if (mySilver >= 0)
		{
			sResult = string.Format("{0:N0}", mySilver);
		}

		return sResult;
	}

	string Onxxx_g21_1_1_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1220;
	}

	string Onxxx_g21_1_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		// A negative duel order leaves the label empty. Otherwise, for example, 3 shows as "3/5".
		long myDuelOrder = CSPlayer.Instance.GetMyDuelOrder();
		if (myDuelOrder >= 0)
		{
			string sMyDuelOrder = string.Format("{0:N0}", myDuelOrder);
			string sMaxDuelOrder = string.Format("{0:N0}", CSG21_1._MaxDuelOrder);
			sResult = sMyDuelOrder + "/" + sMaxDuelOrder;
		}

		return sResult;
	}

	/// <summary>
	/// Returns no text. Any running countdown for this label is stopped and a new one is started on
	/// cgo, so repeated refreshes never stack several coroutines on it.
	/// </summary>
	string Onxxx_g21_1_1_2_3_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		StopCoroutine("OnUpdateDuelOrderTimeCoroutine");
		StartCoroutine("OnUpdateDuelOrderTimeCoroutine", cgo);

		return string.Empty;
	}

	string Onxxx_g21_1_1_6_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		//대결
		return CSUtils.GetLocalString("CSG21_1__1");
	}

	string Onxxx_g21_1_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 대결
		return CSUtils.GetLocalString("CSG21_1__2");
	}

	string Onxxx_g21_1_2_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 순위표
		return CSUtils.GetLocalString("CSG21_1__3");
	}

	string Onxxx_g21_1_2_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 통합 순위표
		return CSUtils.GetLocalString("CSG21_1__19");
	}

	string Onxxx_g21_1_2_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 나의 대결
		return CSUtils.GetLocalString("CSG21_1__4");
	}

	string Onxxx_g21_1_2_2_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 공격 대표부대
		return CSUtils.GetLocalString("CSG21_1__5");
	}

	string Onxxx_g21_1_2_2_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		// 공격 대표부대
		long squadTid = CSPlayer.Instance.GetOffenseSquadTID();
		// The localized label appears only when an offense squad TID greater than 0 is set.
		// Otherwise the label stays empty.
		if (squadTid > 0)
		{
			sResult = CSUtils.GetLocalString("CSG21_1__6");
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		long serverIndex = 0;// 0 : 현재 서버
		long pointType = 10142;// Constants.INDEX_CITIZEN_ATTACK_POINT(10142) 공격 포인트
		long myPoint = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(serverIndex, pointType);
		// Negative point values leave the label empty.
		if (myPoint >= 0)
		{
			sResult = string.Format("{0:N0}", myPoint);
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		// 방어 대표부대
		long squadTid = CSPlayer.Instance.GetDefenseSquadTID();
		// As with the offense label, the text appears only when a defense squad TID greater than 0
		// is set.
		if (squadTid > 0)
		{
			sResult = CSUtils.GetLocalString("CSG21_1__7");
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_2_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		long serverIndex = 0;// 0 : 현재 서버
		long pointType = 10141;// Constants.INDEX_CITIZEN_DEFENSE_POINT(10141) 방어 포인트
		long myPoint = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(serverIndex, pointType);
		if (myPoint >= 0)
		{
			sResult = string.Format("{0:N0}", myPoint);
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_2_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_1__8");
	}

	string Onxxx_g21_1_2_2_2_7_PowerIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string imageName = string.Empty;

		// The power sprite name is returned for the image. It is also used, with "_" appended, as
		// the frame prefix for a 5 fps sprite animation on the same object when the object has
		// one.
		long power = CSPlayer.Instance.GetLastMaxPower();
		imageName = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(power);

		UISpriteAnimation uiSpriteAnimation = cgo.GetComponent<UISpriteAnimation>();
		if (uiSpriteAnimation)
		{
			uiSpriteAnimation.namePrefix = imageName + "_";
			uiSpriteAnimation.framesPerSecond = 5;
			uiSpriteAnimation.Play();
		}

		return imageName;
	}

	string Onxxx_g21_1_2_2_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 나의 전적
		return CSUtils.GetLocalString("CSG21_1__9");
	}

	string Onxxx_g21_1_2_2_3_4_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		long myScore = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10052);
		// Only values from 1 to 100 are shown as a number plus a localized suffix. For example, 7
		// shows as "7" plus the suffix, while 0, negatives or 101 show the localized fallback
		// text.
		if (myScore > 0 && myScore <= 100)
		{
			sResult = myScore.ToString();
			sResult += CSUtils.GetLocalString("CSG21_1__10");
		}
		else
		{
			// 없음
			sResult = CSUtils.GetLocalString("CSG21_1__11");
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_3_4_2_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		// No sign check is made here, so any stored value is formatted with separators and the
		// localized suffix appended.
		long score = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10056);// DEF_INDEX_CITIZEN_DUEL_SCORE 10056#결투 전적 점수
		sResult = string.Format("{0:N0}", score);
		sResult += CSUtils.GetLocalString("CSG21_1__12");
		return sResult;
	}

	string Onxxx_g21_1_2_2_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 승률
		return CSUtils.GetLocalString("CSG21_1__13");
	}

	string Onxxx_g21_1_2_2_4_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 승리
		return CSUtils.GetLocalString("CSG21_1__14");
	}

	string Onxxx_g21_1_2_2_4_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		long myWin = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10054);
		// Negative values leave the label empty.
		if (myWin >= 0)
		{
			sResult = myWin.ToString();
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_4_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 패배
		return CSUtils.GetLocalString("CSG21_1__15");
	}

	string Onxxx_g21_1_2_2_4_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		long myLose = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10051);
		// Negative values leave the label empty.
		if (myLose >= 0)
		{
			sResult = myLose.ToString();
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_4_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 연승
		return CSUtils.GetLocalString("CSG21_1__20");
	}

	string Onxxx_g21_1_2_2_4_5_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		long consecutive = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10054);
		long lose = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10054);
		long consecutiveWin = consecutive - lose;
		if (consecutiveWin >= 0)
		{
			sResult = consecutiveWin.ToString();
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_4_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		//상세승패 보기
		return CSUtils.GetLocalString("CSG21_1__21");
	}

	string Onxxx_g21_1_2_2_5_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		//선별전
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG21_1__16");
	}

	string Onxxx_g21_1_2_2_3_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;

		long duelCnt = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10053);// DEF_INDEX_CITIZEN_DUEL_COUNT 10053#현재 획득한 결투 보상
		// The suffix is appended even when the count is negative. For example, 3 gives "3" plus
		// the suffix, and -1 gives the suffix alone.
		if (duelCnt >= 0)
		{
			sResult = duelCnt.ToString();
		}
		sResult += CSUtils.GetLocalString("CSG21_1__17");
		return sResult;
	}

	string Onxxx_g21_1_2_2_3_5_RewardBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		long duelCnt = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10053);// DEF_INDEX_CITIZEN_DUEL_COUNT 10053#현재 획득한 결투 보상
		// With a positive count the button is enabled with sprite DEF_NAME_UI_1708. A count of
		// zero or less disables it with DEF_NAME_UI_1709.
		if (duelCnt > 0)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1708, true);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1709, false);
		}
		return string.Empty;
	}

	string Onxxx_g21_1_2_2_3_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 결투 재화 보상
		return CSUtils.GetLocalString("CSG21_1__18");
	}

	string Onxxx_g21_1_2_2_3_6_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string bgName = string.Empty;
		long duelCnt = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10053);// DEF_INDEX_CITIZEN_DUEL_COUNT 10053#현재 획득한 결투 보상
		// With no positive count the returned image name is empty.
		if (duelCnt > 0)
		{
			// 결투 보상에 따른 BG
			bgName = "Compete_1031";
		}

		return bgName;
	}

	string Onxxx_g21_1_2_2_3_6_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string sResult = string.Empty;
		long duelCnt = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10053);// DEF_INDEX_CITIZEN_DUEL_COUNT 10053#현재 획득한 결투 보상
		// The currency icon is shown only when the count is positive, matching the background and
		// amount callbacks.
		if (duelCnt > 0)
		{
			// 결투 보상에 따른 재화 아이템 아이콘
			sResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.DUEL);
		}

		return sResult;
	}

	string Onxxx_g21_1_2_2_3_6_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sResult = string.Empty;
		long duelCnt = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 10053);// DEF_INDEX_CITIZEN_DUEL_COUNT 10053#현재 획득한 결투 보상
		// The amount comes from GetCompeteReturnSum with first argument 0 and the count, formatted
		// with thousands separators. It stays empty when the count is zero or less.
		if (duelCnt > 0)
		{
			// 결투 보상 수치
			sResult = string.Format("{0:N0}", TSingleton<CSServerFormula>.Instance.GetCompeteReturnSum(0, duelCnt));
		}
		return sResult;
	}

	#endregion

	/// <summary>
	/// Only DUEL and RANK are handled. Any other value turns no toggle on.
	/// </summary>
	void OnSelectUI(CSEnum.DUEL.WINDOW_TYPE a_Type)
	{
		Transform go = null;

		switch (a_Type)
		{
			case CSEnum.DUEL.WINDOW_TYPE.DUEL:
			go = GetUIGameObject("g21_1_2_1_1_Duel");
			if (go != null)
			{
				TSingleton<CSUtilManager>.Instance.ToggleOn(go.gameObject);
			}
			break;

			case CSEnum.DUEL.WINDOW_TYPE.RANK:
			go = GetUIGameObject("g21_1_2_1_2_Rank");
			if (go != null)
			{
				TSingleton<CSUtilManager>.Instance.ToggleOn(go.gameObject);
			}
			break;
		}
	}

	/// <summary>
	/// Each case closes the other sub-panel and the g21_7 asset before opening its own, so only one
	/// of g21_2 and g21_3 is left open.
	/// </summary>
	void OnUpdateUI(CSEnum.DUEL.WINDOW_TYPE a_Type)
	{
		switch (a_Type)
		{
			case CSEnum.DUEL.WINDOW_TYPE.DUEL:
			{
				TSingleton<UIPrefabManager>.Instance.UIClose("g21_3");
				TSingleton<CS2DAssetManager>.Instance.CloseGO("g21_7");
				TSingleton<UIPrefabManager>.Instance.UIOpen("g21_2", true, false);
				// The grid is refreshed with key value 0 after g21_2 is opened.
				TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g21_2", "g21_2_2_1_Grid", 0);
			}
			break;

			case CSEnum.DUEL.WINDOW_TYPE.RANK:
			{
				TSingleton<UIPrefabManager>.Instance.UIClose("g21_2");
				TSingleton<CS2DAssetManager>.Instance.CloseGO("g21_7");
				CSG21_3 csg21_3 = (CSG21_3)TSingleton<UIPrefabManager>.Instance.UIOpen("g21_3", true, false);
				// The rank list is refreshed right after g21_3 opens.
				csg21_3.UpdateScrollList();
			}
			break;
		}
	}

	/// <summary>
	/// Counts down to the next duel order on the label. It needs a UILabel on a_GO; without one
	/// nothing is written.
	/// </summary>
	IEnumerator OnUpdateDuelOrderTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (a_Label != null)
			{
				
				long userCommandUID = (long)CSEnum.USER_COMMAND_UID.DUEL_ORDER;

				LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(userCommandUID);
				if (userCommand != null)
				{
					// Each pass checks the cap first, then writes the remaining time and waits one
					// second. When the cap is reached the loop ends, and a run that starts at the
					// cap writes no time text at all.
					while(true)
					{
						if(IsMaxDuelOrder())
						{
							break;
						}

						a_Label.text = userCommand.GetRestTimeSTR();

						yield return new WaitForSeconds(1.0f);
					}
				}

				// Reached when the cap is hit, and also right away when no duel order user command
				// exists. In both cases the label ends on "MAX".
				a_Label.text = "MAX";
			}
		}

		yield return null;
	}

	/// <summary>
	/// Returns true only when the duel order is non-negative and at least 5. For example, 5 or 6
	/// gives true, and 4 or -1 gives false.
	/// </summary>
	bool IsMaxDuelOrder()
	{
		bool result = false;

		long myDuelOrder = CSPlayer.Instance.GetMyDuelOrder();
		if (myDuelOrder >= 0)
		{
			if (myDuelOrder >= CSG21_1._MaxDuelOrder)
			{
				result = true;
			}
		}

		return result;
	}

	#region override
	/// <summary>
	/// Called to show a given tab. It turns on that tab's toggle and then refreshes the sub-panels
	/// for it.
	/// </summary>
	public void OnOpenUI(CSEnum.DUEL.WINDOW_TYPE a_Type)
	{
		OnSelectUI(a_Type);
		OnUpdateUI(a_Type);

		// The title and top HUD are set up only once per instance, while toggle and panel updates
		// repeat on every call.
		if (!_isInit)
		{
			string title = CSUtils.GetLocalString("CSG21_1__1");
			SetTitle(title);
			TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this);

			_isInit = true;
		}
	}
	#endregion
}
