/*
 * Drives a lobby HUD screen: InitUIManager maps control names to handlers that the base framework
 * calls to get each control's text, image or visual state, and maps buttons and one toggle to
 * click handlers that open other UI prefabs by id, change scene or send requests. A collapsible
 * hub panel is driven by the g2_3_5_1_Toggle toggle: its own buttons close it through CloseHubUI,
 * and Update closes it when the current selection moves outside it. A one-second repeating invoke,
 * started by the chance button's refresh handler and stopped once the stored play time runs out or
 * the object is destroyed, asks the UI root to refresh the refresh-time control. Two effect
 * objects are kept in fields so each is spawned only once while it exists.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every member is private or an override: the base class reaches the handlers through the names
/// registered in InitUIManager, InitButtonHandler and InitToggleHandler.
/// </summary>
public class CSG2_3 : CSHUDController
{
	/// <summary>
	/// Effect spawned by Onxxx_Event_FreeWarBtn while the global value it checks equals 1;
	/// destroyed there when the value changes and again in OnDestroy.
	/// </summary>
	private GameObject m_EffectGO;
	/// <summary>
	/// Effect shown over the world button while the TIMEPVP1STATE global is OPEN or LATE;
	/// Onxxx_g2_3_3_11_WorldBtn creates it only while this field is null and destroys it otherwise.
	/// </summary>
	private GameObject m_WorldEffect;
    private bool mIsHubOpen;

	/// <summary>
	/// Teardown runs in this order: base Release, then removal of the free-war effect, then the
	/// repeating timer is stopped.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();

		// 이펙트 제거
		GameObject.DestroyImmediate(m_EffectGO);

		// Stops the one-second OnRemainTimerEvent repeat that Onxxx_g2_3_3_13_ChanceBtn starts, so
		// no refresh message is sent for this screen after it is gone.
		CancelInvoke("OnRemainTimerEvent");
	}

	#region UIManager Overrides

	/// <summary>
	/// UIManager 초기화 함수.
	/// - Child UI 표시 상태 처리.
	/// - Button, Label 등 초기화 핸들러 등록.
	/// </summary>
	protected override void InitUIManager()
	{
		//g2_3_3_1_2_Label, Battle Label
		SpecialControlHandler.Add("g2_3_3_1_2_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_1_2_Label));
		//g2_3_3_2_2_Label, Subjugation Label
		SpecialControlHandler.Add("g2_3_3_2_2_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_2_2_Label));
		//g2_3_3_3_2_Label, Inventory Label
		SpecialControlHandler.Add("g2_3_3_3_2_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_3_2_Label));
		//g2_3_3_4_2_Label, Champion Label
		SpecialControlHandler.Add("g2_3_3_4_2_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_4_2_Label));
		//g2_3_3_5_2_Label, Guild Label
		SpecialControlHandler.Add("g2_3_3_5_2_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_5_2_Label));
		//g2_3_3_6_2_Label, Recruit Label
		SpecialControlHandler.Add("g2_3_3_6_2_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_6_2_Label));
		//g2_3_3_7_2_Label, Mission Label
		SpecialControlHandler.Add("g2_3_3_7_2_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_7_2_Label));
        //g2_3_3_9_1_Label, Shop Label
        SpecialControlHandler.Add("g2_3_3_9_1_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_9_1_Label));
		//g2_3_3_11_WorldBtn, World Button event state
		SpecialControlHandler.Add("g2_3_3_11_WorldBtn", new ProcessSpecialControlFn(Onxxx_g2_3_3_11_WorldBtn));
		//g2_3_3_11_2_Label, World Button Label
		SpecialControlHandler.Add("g2_3_3_11_2_Label", new ProcessSpecialControlFn(Onxxx_g2_3_3_11_2_Label));
		//g2_3_3_13_ChanceBtn
		SpecialControlHandler.Add("g2_3_3_13_ChanceBtn", new ProcessSpecialControlFn(Onxxx_g2_3_3_13_ChanceBtn));
		//g2_3_3_13_1_Icon 
		SpecialControlHandler.Add("g2_3_3_13_1_Icon", new ProcessSpecialControlFn(Onxxx_ChanceBtn_g2_3_3_13_1_Icon));
		//g2_3_3_13_2_Label 
		SpecialControlHandler.Add("g2_3_3_13_2_Label", new ProcessSpecialControlFn(Onxxx_ChanceBtn_g2_3_3_13_2_Label));

		//g2_3_3_13_3_RefreshTime
		SpecialControlHandler.Add("g2_3_3_13_3_RefreshTime", new ProcessSpecialControlFn(Onxxx_TractionTimerLabelHandler));
		//g2_3_3_13_3_0_Sprite
		SpecialControlHandler.Add("g2_3_3_13_3_0_Sprite", new ProcessSpecialControlFn(Onxxx_RefreshTimeText_g2_3_3_13_3_0_Sprite));
		//g2_3_3_13_3_1_Label
		SpecialControlHandler.Add("g2_3_3_13_3_1_Label", new ProcessSpecialControlFn(Onxxx_RefreshTimeText_g2_3_3_13_3_1_Label));
		//g2_3_3_14_2_Event Activity Event State
		SpecialControlHandler.Add("g2_3_3_14_2_Event", new ProcessSpecialControlFn(Onxxx_BtnEvent_g2_3_3_14_2_Event));
		//g2_3_3_14_1_Label Symbol Label
		SpecialControlHandler.Add("g2_3_3_14_1_Label", new ProcessSpecialControlFn(Onxxx_BtnEvent_g2_3_3_14_1_Label));

		//g2_3_3_15_JewelNationBtn
		SpecialControlHandler.Add("g2_3_3_15_JewelNationBtn", new ProcessSpecialControlFn(Onxxx_JewelNationBtn_g2_3_3_15_JewelNationBtn));
		//g2_3_3_15_0_Icon 
		SpecialControlHandler.Add("g2_3_3_15_0_Icon", new ProcessSpecialControlFn(Onxxx_JewelNationBtn_g2_3_3_15_0_Icon));
		//g2_3_3_15_1_Label 
		SpecialControlHandler.Add("g2_3_3_15_1_Label", new ProcessSpecialControlFn(Onxxx_JewelNationBtn_g2_3_3_15_1_Label));

		//g2_3_4_1_2_Label, Special Shop Label
		SpecialControlHandler.Add("g2_3_4_1_2_Label", new ProcessSpecialControlFn(OnLang_SpecialShopLabel));
		//g2_3_4_4_1_Label, Clan Battle Label
		SpecialControlHandler.Add("g2_3_4_4_1_Label", new ProcessSpecialControlFn(OnLang_ClanBattleLabel));
        //g2_3_4_5_Chaos, Chaos Raid
        SpecialControlHandler.Add("g2_3_4_5_Chaos", new ProcessSpecialControlFn(Onxxx_Btn_ChaosRaid));

		//g2_3_2_0_1_Label, BLD Mingle Label
		SpecialControlHandler.Add("g2_3_2_0_1_Label", new ProcessSpecialControlFn(OnLang_MingleLabel));

		//g2_3_2_1_1_Label, HUB UI 1 Label
		SpecialControlHandler.Add("g2_3_2_1_1_Label", new ProcessSpecialControlFn(OnLang_SmallLabel));
		//g2_3_2_2_1_Label, HUB UI 2 Label
		SpecialControlHandler.Add("g2_3_2_2_1_Label", new ProcessSpecialControlFn(OnLang_CommunityLabel));
		//g2_3_2_3_1_Label, HUB UI 3 Label
		SpecialControlHandler.Add("g2_3_2_3_1_Label", new ProcessSpecialControlFn(OnLang_HubUI_3_Label));
		//g2_3_2_4_1_Label, HUB UI 4 Label
		SpecialControlHandler.Add("g2_3_2_4_1_Label", new ProcessSpecialControlFn(OnLang_RaidHallLabel));

        //g2_3_5_HubUI
        SpecialControlHandler.Add("g2_3_5_HubUI", new ProcessSpecialControlFn(Onxxx_Set_HubUIPos));

        //g2_3_5_2_0_0_Icon
        SpecialControlHandler.Add("g2_3_5_2_0_0_Icon", new ProcessSpecialControlFn(Onxxx_Btn_g2_3_5_2_0_0_Icon));
        //g2_3_5_2_0_1_Label
        SpecialControlHandler.Add("g2_3_5_2_0_1_Label", new ProcessSpecialControlFn(Onxxx_Label_g2_3_5_2_0_1_Label));
        //g2_3_5_2_1_1_Label
        SpecialControlHandler.Add("g2_3_5_2_1_1_Label", new ProcessSpecialControlFn(Onxxx_Label_g2_3_5_2_1_1_Label));
        //g2_3_5_2_2_1_Label
        SpecialControlHandler.Add("g2_3_5_2_2_1_Label", new ProcessSpecialControlFn(Onxxx_Label_g2_3_5_2_2_1_Label));
        //g2_3_5_2_3_1_Label
        SpecialControlHandler.Add("g2_3_5_2_3_1_Label", new ProcessSpecialControlFn(Onxxx_Label_g2_3_5_2_3_1_Label));
        //g2_3_5_2_4_1_Label
        SpecialControlHandler.Add("g2_3_5_2_4_1_Label", new ProcessSpecialControlFn(Onxxx_Label_g2_3_5_2_4_1_Label));

        //g2_3_5_2_3_0_Icon
        SpecialControlHandler.Add("g2_3_5_2_3_0_Icon", new ProcessSpecialControlFn(Onxxx_Btn_g2_3_5_2_3_0_Icon));
        
		//g2_3_1_1_0_Character
		SpecialControlHandler.Add("g2_3_1_1_0_Character", new ProcessSpecialControlFn(Onxxx_Btn_g2_3_1_1_0_Character));
		// The second character control reuses the first one's handler, so both show the leader's
		// illustration and share the same enabled state.
		SpecialControlHandler.Add("g2_3_1_1_1_Character", new ProcessSpecialControlFn(Onxxx_Btn_g2_3_1_1_0_Character));

		// These buttons, the hub toggle and the five building buttons share one alarm-registration
		// handler as their refresh callback, separate from the click handlers wired in
		// InitButtonHandler.
		SpecialControlHandler.Add("g2_3_3_1_BattleBtn", 	new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_3_5_GuildBtn", 		new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_3_6_SummonBtn", 	new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_3_7_MissionBtn", 	new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_3_9_ShopBtn", 		new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_4_4_SpecialShop",	new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_5_1_Toggle",		new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));

		SpecialControlHandler.Add("g2_3_2_0_Btn", 			new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_2_1_Btn", 			new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_2_2_Btn", 			new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_2_3_Btn", 			new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		SpecialControlHandler.Add("g2_3_2_4_Btn", 			new ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
		// Click handlers are bound by method name strings, so renaming any OnClick_ or OnChange_
		// method below also needs the matching string here or in InitButtonHandler updated; the
		// compiler cannot catch the mismatch.
		InitButtonHandler();
		InitToggleHandler();

		// 전체 닫기
		TSingleton<UIPrefabManager>.Instance.ResetUIStack();
	}

	/// <summary>
	/// Binds each clickable control name to a handler method name. Note that the chaos click is
	/// bound to g2_3_4_5_0_Btn, while its visibility refresh handler is registered on
	/// g2_3_4_5_Chaos.
	/// </summary>
	protected void InitButtonHandler()
	{
		//g2_3_3_3_InventoryBtn, Inventory Button
		EventButtonAdder("g2_3_3_3_InventoryBtn", "OnClick_g2_3_3_3_InventoryBtn");
		//g2_3_3_4_ChampionBtn, Champion Button
		EventButtonAdder("g2_3_3_4_ChampionBtn", "OnClick_g2_3_3_4_ChampionBtn");
		//g2_3_3_6_SummonBtn, Summon Button
		EventButtonAdder("g2_3_3_6_SummonBtn", "OnClick_g2_3_3_6_SummonBtn");
		//g2_3_3_7_MissionBtn, Mission Button
		EventButtonAdder("g2_3_3_7_MissionBtn", "OnClick_g2_3_3_7_MissionBtn");
		//g2_3_3_9_ShopBtn, Shop Button
		EventButtonAdder("g2_3_3_9_ShopBtn", "OnClick_g2_3_3_9_ShopBtn");
        //g2_3_3_5_GuildBtn, Guild Button
		EventButtonAdder("g2_3_3_5_GuildBtn", "OnClick_g2_3_3_5_GuildBtn");
		//g2_3_3_13_ChanceBtn, Chance Button
		EventButtonAdder("g2_3_3_13_ChanceBtn", "OnClick_ChanceBtn");
		//g2_3_3_15_JewelNationBtn Jewel Nation Button
		EventButtonAdder("g2_3_3_15_JewelNationBtn", "OnClick_JewelNationBtn");
		//g2_3_3_1_BattleBtn, Battle Button
		EventButtonAdder("g2_3_3_1_BattleBtn", "OnClick_g2_3_3_1_BattleBtn");
		//g2_3_3_2_SubjugationBtn,
		EventButtonAdder("g2_3_3_2_SubjugationBtn", "OnClick_g2_3_3_2_SubjugationBtn");
		//g2_3_3_11_WorldBtn,
		EventButtonAdder("g2_3_3_11_WorldBtn", "OnClick_g2_3_3_11_WorldBtn");
		//g2_3_3_14_Activity
		EventButtonAdder("g2_3_3_14_Activity", "OnClick_ActivityBtn");
		//g2_3_4_4_SpecialShop
		EventButtonAdder("g2_3_4_4_SpecialShop", "OnClick_g2_3_4_4_SpecialShop");
        //g2_3_4_5_Chaos,
        EventButtonAdder("g2_3_4_5_0_Btn", "OnClick_g2_3_4_5_0_Btn");


        // Each of these five hub-panel handlers does its own action and then calls CloseHubUI, so
        // the panel folds up after any choice.
        EventButtonAdder("g2_3_5_2_0_GoogleBtn", "OnClick_GoogleBtn"); //구글 로그인 계정
        EventButtonAdder("g2_3_5_2_1_CommunityBtn", "OnClick_CommunityBtn"); //커뮤니티
        EventButtonAdder("g2_3_5_2_2_RankingBtn", "OnClick_RankingBtn");	//랭킹
        EventButtonAdder("g2_3_5_2_3_EventBtn","OnClick_EventBtn");			//이벤트
        EventButtonAdder("g2_3_5_2_4_OptionBtn", "OnClick_OptionBtn");		//환경설정

		// The int argument reaches OnClickBLDButtons and is passed on to CSG2_10.UpdateButton. The
		// values do not follow control order: control 0 sends 1, control 1 sends 4, control 2
		// sends 3, control 3 sends 2, and control 4 sends 5.
		EventButtonAdder("g2_3_2_0_Btn", "OnClickBLDButtons", 1); //밍글 버튼
		EventButtonAdder("g2_3_2_1_Btn", "OnClickBLDButtons", 4); //콜로
		EventButtonAdder("g2_3_2_2_Btn", "OnClickBLDButtons", 3); //커뮤니티
		EventButtonAdder("g2_3_2_3_Btn", "OnClickBLDButtons", 2); //레이드홀
		EventButtonAdder("g2_3_2_4_Btn", "OnClickBLDButtons", 5); //랭킹

		EventButtonAdder("g2_3_1_1_0_Character", "OnClickCharacter"); //캐릭터 버튼
    }
    
	/// <summary>
	/// The hub toggle gets parameter 0, which OnChange_HubUIToggle does not read; it acts only on
	/// the toggle's GameObject.
	/// </summary>
	protected void InitToggleHandler()
	{
		EventToggleAdder("g2_3_5_1_Toggle", "OnChange_HubUIToggle", 0);
	}
	#endregion

	/// <summary>
	/// Back does not close this screen; it opens the g2_12 prefab on top of it.
	/// </summary>
	public override void OnBackButton()
	{		
		TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
	}
	
	/// <summary>
	/// Adds nothing to the base message handling; all messages go straight to CSHUDController.
	/// </summary>
	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{		
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	#region Private Methods

	/// <summary>
	/// Runs once a second while the invoke is active. It sends UI_UPDATE_IN_CHILDRENS to g2_3
	/// naming g2_3_3_13_3_RefreshTime, the control registered to Onxxx_TractionTimerLabelHandler,
	/// so that handler re-checks the remaining time on each tick.
	/// </summary>
	private void OnRemainTimerEvent()
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot","g2_3",UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_3_3_13_3_RefreshTime");
	}
	#endregion
	#region Onxxx: EventButton Handling
	/// <summary>
	/// onxxx Event Processor handling
	/// </summary>

	#region Hub UI  Buttons
	private void OnClick_g2_3_3_1_BattleBtn()
	{
		UIManager2 uIBehaviour;
		
		uIBehaviour = TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1", true, false);
	}

	/// <summary>
	/// Subjugation opens no prefab here; CSOpenUIManager's world map opener does the work.
	/// </summary>
	private void OnClick_g2_3_3_2_SubjugationBtn()
	{
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_WorldMap();
	}

	/// <summary>
	/// Opens g4_1 on its equipment tab. The quest event, which carries this button's name, fires
	/// only when UIOpen returned a window, so a failed open reports nothing to QuestDialogManager.
	/// </summary>
	private void OnClick_g2_3_3_3_InventoryBtn()
	{
		UIManager2 uIBehaviour;
		
		uIBehaviour = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true, false);
		
		if (uIBehaviour != null)
		{
			((CSG4_1)uIBehaviour).OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, false);
		    TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_3_3_InventoryBtn");
		}
	}

	/// <summary>
	/// Same pattern as the inventory button: open g3_1 with window type NONE, and report the
	/// OPEN_UI quest event only if the window exists.
	/// </summary>
	private void OnClick_g2_3_3_4_ChampionBtn()
	{
		UIManager2 uIBehaviour;

		uIBehaviour = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);

		if (uIBehaviour != null)
		{
			((CSG3_1)uIBehaviour).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
		    TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_3_4_ChampionBtn");
		}
	}

	/// <summary>
	/// Each WaitWhile calls its predicate. Both predicates return false, so each wait ends on the
	/// first check: the commander window is opened once and the coroutine finishes.
	/// </summary>
	private IEnumerator OnLoadCommanderUI()
	{
		yield return new WaitWhile(OnOpenCommanderUI);
		yield return new WaitWhile(OnOpenCommanderQuestUI);
	}

	private bool OnOpenCommanderUI()
	{
		UIManager2 uIBehaviour;
		
		uIBehaviour = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);
		
		if (uIBehaviour != null)
		{
			((CSG3_1)uIBehaviour).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
		}
		
		return false;
	}
	
	private bool OnOpenCommanderQuestUI()
	{
		return false;
	}
	
	/// <summary>
	/// A member enters the guild agit, and any other player gets the recommended guild list. The
	/// OPEN_UI quest event is reported in both branches, whichever request was sent.
	/// </summary>
	private void OnClick_g2_3_3_5_GuildBtn()
	{
		long guildID = CSPlayer.Instance.Get_GuildID_Me();
		long aid = CSPlayer.Instance.GetMyAID();

		if (LanvoTra.PlayerData.GuildManager.Instance.IsGuildJoin(guildID, aid))
		{
			// Passed as the check argument of Request_EnterGuildAgit; this handler always sends 0.
			long isGuildCheck = 0;
			LanvoTra.PlayerData.GuildManager.Instance.Request_EnterGuildAgit(guildID, isGuildCheck);
		}
		else
		{
			// 길드 가입 정보.
			LanvoTra.PlayerData.GuildManager.Instance.Request_GuildList_Recommand();
		}
		
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_3_5_GuildBtn");
	}
	
	private void OnClick_g2_3_3_6_SummonBtn()
	{
		CSG12_1 uIBehaviour;
		
		// The window is cast straight to CSG12_1 and set up with InitUI(-1) before the quest event
		// is reported.
		uIBehaviour = (CSG12_1) TSingleton<UIPrefabManager>.Instance.UIOpen("g12_1", true, false);
		uIBehaviour.InitUI(-1);
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_3_6_SummonBtn");
	}
	
	private void OnClick_g2_3_3_7_MissionBtn()
	{
		CSG14_1 uIBehaviour;
		uIBehaviour = (CSG14_1) TSingleton<UIPrefabManager>.Instance.UIOpen("g14_1", true, false);
		uIBehaviour.InitUI();
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_3_7_MissionBtn");
	}
	
	#region Hub UI Events
	private void OnClick_RankingBtn()
	{
		// Opens the g20_1 window and initialises it, then folds the hub panel.
		CSG20_1 uGUI = (CSG20_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g20_1", true, false);
		uGUI.InitUI();

		CloseHubUI();
	}
	
	private void OnClick_CommunityBtn()
	{
        // Calls the external community SDK's home screen and then folds the hub panel; no prefab
        // is opened.
        GLink.sharedInstance().executeHome();
		CloseHubUI();
	}
	
	private void OnClick_EventBtn()
	{
		// Opens the daily check through CSUIManagerUtils with a false flag, then folds the hub
		// panel.
		TSingleton<CSUIManagerUtils>.Instance.OpenDailyCheck(false);
		CloseHubUI();
	}
	
	private void OnClick_OptionBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g26_1", true, false);
		CloseHubUI();
	}
	#endregion
	/// <summary>
	/// Connects the Android billing client with the key held by SGGoogleManager, but only if it is
	/// not already connected. It then opens the store on the PACKAGE tab with the DEFAULT list.
	/// </summary>
	private void OnClick_g2_3_3_9_ShopBtn()
	{
		if (!AndroidInAppPurchaseManager.Client.IsConnected)
		{
			AndroidInAppPurchaseManager.Client.Connect(TSingleton<SGGoogleManager>.Instance.Base64key);
		}

		TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.PACKAGE, ShopListType.DEFAULT, true);
	}

	/// <summary>
	/// 월드맵
	/// </summary>
	private void OnClick_g2_3_3_11_WorldBtn()
	{
		CSG48_1 uIBehaviour;
		uIBehaviour = (CSG48_1) TSingleton<UIPrefabManager>.Instance.UIOpen("g48_1", true, false);
		uIBehaviour.InitUI();
	}

	private void OnClick_ChanceBtn()
	{
		// All chance UI opening is handled by CSUIManagerUtils.
		TSingleton<CSUIManagerUtils>.Instance.OpenChanceUI();
	}

	private void OnClick_ActivityBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g47_1", true, false);
	}

	/// <summary>
	/// Two gates in order, player level first and guild membership second. With
	/// DEF_JEWELDUNGEON_OPEN_LEVEL at 20 and the player at 19, a toast is queued from the
	/// CSG2_3__22 format filled with 20 and then played. At level 20 or higher, a guild id above 0
	/// changes the scene to JEWELNATION, and an id of 0 or less shows the no-guild message.
	/// </summary>
	private void OnClick_JewelNationBtn()
	{
		long levelMe = CSUsersInfo.Instance.GetPlayerLevel(0);
		
		if (levelMe < CSReadOnly.DEF_JEWELDUNGEON_OPEN_LEVEL)
		{
			string text = string.Format(CSUtils.GetLocalString("CSG2_3__22"), CSReadOnly.DEF_JEWELDUNGEON_OPEN_LEVEL);
			TSingleton<CSTextQueue>.Instance.AddQueue(text, Vector3.zero, Color.white, 4f, 0f, 170f, 24, 0);
			TSingleton<CSTextQueue>.Instance.PlayQueue();
		}
		else
		{
			long guildID = CSPlayer.Instance.Get_GuildID_Me();
			
			if (guildID > 0)
			{
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.JEWELNATION);
			}
            else // 보석던전 입장 제한: 길드 미가입
			{
                MsgSystem2.Instance.OnMessage("TEXTBOX_DUNGEON_HAVENOTGUILD", 0, 0, null, null, null);
			}
		}
	}
	#endregion

	#region BLD Buttons
	/// <summary>
	/// Ensures a billing connection, opens and initialises g40_1, and then updates the saved
	/// last-open time only when the calendar day has changed.
	/// </summary>
	private void OnClick_g2_3_4_4_SpecialShop()
	{
		if (!AndroidInAppPurchaseManager.Client.IsConnected)
		{
			AndroidInAppPurchaseManager.Client.Connect(TSingleton<SGGoogleManager>.Instance.Base64key);
		}

		UIManager2 uGUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g40_1", true, false);
		((CSG40_1)uGUI).InitUI();

		// 입장 시간 저장 간.
		long ticks = PlayerPrefsInfo.Instance.GetLastOpenSpecialShop();
		DateTime timeBackup = new DateTime(ticks);
		DateTime timeNow = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

		// Only the year, month and day are kept, so the comparison counts calendar days rather
		// than elapsed hours. A saved 23:50 and a current 00:10 the next day differ by exactly one
		// day.
		DateTime timeBackupDateOnly = new DateTime(timeBackup.Year, timeBackup.Month, timeBackup.Day);
		DateTime timeNowDateOnly = new DateTime(timeNow.Year, timeNow.Month, timeNow.Day);

		TimeSpan dateTime = (timeNowDateOnly - timeBackupDateOnly);

		// With a saved 09:00 and a current 22:00 on the same day, the difference is 0, so the
		// first open of the day stays saved. A zero tick count is the earliest DateTime, so the
		// difference is at least one day and the current time is saved.
		if (dateTime.TotalDays >= 1)
		{
			PlayerPrefsInfo.Instance.SetLastOpenSpecialShop(timeNow.Ticks);
		}
	}

	/// <summary>
	/// 클랜 배틀
	/// </summary>
	private void OnClick_g2_3_4_5_0_Btn()
	{
		long guildID = CSPlayer.Instance.Get_GuildID_Me();
		if (guildID >= 0)
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			CSRankManager.Instance.IsOpenLobbyChaosUI = true;
			CSRankManager.Instance.RequestChaosRankList();
		}
	}
	#endregion

	#region HubUI
	/// <summary>
	/// Shows Google Play achievements and then folds the hub panel.
	/// </summary>
	private void OnClick_GoogleBtn()
	{
		TSingleton<SGGoogleManager>.Instance.ShowGooglePlayAchievements();
		CloseHubUI();
	}
	#endregion

	#region 밍글 버튼
	/// <summary>
	/// credit : view button in right corner(밍글)
	/// colosseum : colo of war (5vs5)
	/// community : facebook group
	/// raidHall : Cooperate
	/// ranking : ranking
	/// </summary>
	/// <param name="a_Param"></param>
	private void OnClickBLDButtons(int a_Param)
	{
		// UIOpen's return value is not used. The window is looked up again by name through
		// GetUIManager, and both UpdateButton and the quest event depend on that lookup not being
		// null.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g2_10", true, false);
		CSG2_10 uIBehaviour;
		uIBehaviour = (CSG2_10) TSingleton<UIPrefabManager>.Instance.GetUIManager("g2_10");

		if (uIBehaviour != null)
		{
			uIBehaviour.UpdateButton(a_Param);
			// Each parameter value is turned back into the name of the control that sent it (4
			// goes to g2_3_2_1_Btn, 3 to g2_3_2_2_Btn, 5 to g2_3_2_4_Btn). Parameter 2 reports no
			// quest event.
			if (a_Param == 1) TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_2_0_Btn");
			else if (a_Param == 4) TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_2_1_Btn");
			else if (a_Param == 3) TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_2_2_Btn");
			else if (a_Param == 2) { }
			else if (a_Param == 5) TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_2_4_Btn");
		}
	}
	#endregion

	#region 캐릭 버튼
	/// <summary>
	/// 캐릭터를 누르면 하는 행동
	/// 중복 보이스 금지, 메시지 분류해서 출력
	/// </summary>
	private void OnClickCharacter()
	{
		// Three guards in order: s2_2 open, then voice bundles still downloading (which also shows
		// SYS_VOICE_DOWNLOAD), then a speech bubble g2_18 already open. Any one of them ends the
		// click silently or with that message.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("s2_2")) return;
		if (TSingleton<CSBundleManager>.Instance.NotCacheEtcBundleCount > 0) // 보이스 번들 다운로드 체크
		{
			MsgSystem2.Instance.OnMessage("SYS_VOICE_DOWNLOAD", 0, 0, null, null, null);
			return;	// 다운로드 중에는 대화할 수 없습니다.
		} 
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_18")) return; //음성 체크

		// A leader id of 0 or less means no voice is played.
		long leader = CSPlayer.Instance.GetLeaderCommander();
		if (leader > 0)
		{
			long voiceID = 0;
			List<long> voiceList = CSCMDBasicInfo.Instance.GetCMDVoiceList(leader);
			if (voiceList.Count > 0)
			{
				// Random.Range with int bounds excludes the upper bound, so a list of 3 voices
				// gives index 0, 1 or 2. An empty list leaves voiceID at 0 and nothing is shown.
				int listPick = UnityEngine.Random.Range(0,voiceList.Count);
				voiceID = voiceList[listPick];
			}

			if (voiceID > 0)
			{
				//말풍선 애니 재생
				CSG2_18 obj = null;
				obj = (CSG2_18) TSingleton<UIPrefabManager>.Instance.UIOpen("g2_18", true, false);
				if (obj != null)
				{
					obj.InitUI(voiceID);
					// The bubble is placed at a fixed screen offset, not at the character
					// control's position.
					obj.SetPosition(new Vector3(-146.0f, 44.0f, 0.0f));
				}
			}
		}
	}
	#endregion

	#region Toggle Event Procss Handler
    /// <summary>
    /// Acts only when the toggle turns on. It reports the OPEN_UI quest event and, on the first
    /// opening ever, saves that state to PlayerPrefsInfo and refreshes the toggle's alarm so the
    /// new-feature mark can change. Turning the toggle off does nothing here.
    /// </summary>
    private void OnChange_HubUIToggle(int param, GameObject go)
	{
		if (go != null)
		{
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null && toggle.value)
            {
		        TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((int)eQuestEvent.OPEN_UI, 0, "g2_3_5_1_Toggle");
                bool state = PlayerPrefsInfo.Instance.GetLobbyHubUIOpenedState();

                if (!state) // 아직 새 기능 존재하는지 체크
                {
                    PlayerPrefsInfo.Instance.SetLobbyHubUIOpenedState(true);
                    TSingleton<CSAlarmManager>.Instance.OnUpdateAlarm(this.name, "g2_3_5_1_Toggle");
                }
            }
		}
	}
	#endregion
    #endregion

	/// <summary>
	/// Folds the hub panel only if it is open. The UIPlayTween is played in reverse and the toggle
	/// value is cleared. Any change callback this raises takes the off path of
	/// OnChange_HubUIToggle, which does nothing. This method assumes the toggle object and both
	/// components exist.
	/// </summary>
	private void CloseHubUI()
	{
		GameObject toggleGo = GetGameObject("g2_3_5_1_Toggle");
		UIToggle toggle = toggleGo.GetComponent<UIToggle>();
		if (toggle.value)
		{
			UIPlayTween tween = toggleGo.GetComponent<UIPlayTween>();
			tween.Play(false);
			toggle.value = false;
		}
	}
	#region Onxxx: Language Up
	/// <summary>
	/// onxxx Language up handling
	/// </summary>
	private string Onxxx_g2_3_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string getString = CSUtils.GetLocalString("CSG2_3__1");
		return getString;
	}
	
	private string Onxxx_g2_3_3_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string getString = CSUtils.GetLocalString("CSG2_3__2");
		return getString;
	}
	
	private string Onxxx_g2_3_3_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string getString = CSUtils.GetLocalString("CSG2_3__3");
		return getString;
	}
	
	private string Onxxx_g2_3_3_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string getString = CSUtils.GetLocalString("CSG2_3__4");
		return getString;
	}
	
	private string Onxxx_g2_3_3_5_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string getString = CSUtils.GetLocalString("CSG2_3__5");
		return getString;
	}
	
	private string Onxxx_g2_3_3_6_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string getString = CSUtils.GetLocalString("CSG2_3__6");
		return getString;
	}
	
	private string Onxxx_g2_3_3_7_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__7");
	}

	private string Onxxx_g2_3_3_9_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__9");
	}
	
	/// <summary>
	/// Returns an empty string with resultType None, so no text or image is set. The handler only
	/// keeps the effect in step with the time-PvP state. After DestroyImmediate, Unity's overloaded
	/// null check treats the field as null, so the next OPEN or LATE state spawns a new effect.
	/// </summary>
	private string Onxxx_g2_3_3_11_WorldBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		long eventState = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(eCROWN_GLOBAL.TIMEPVP1STATE);
		
		if (eventState == (long)eEVENT_STATE.OPEN ||
		    eventState == (long)eEVENT_STATE.LATE)
		{
			if (m_WorldEffect == null)
			{
                m_WorldEffect = TSingleton<CSEffectManager>.Instance.OnPlay("eff_timepvp_icon", Vector3.zero);
                // Scaled to 1.2 and moved to the button's position so it sits over the button.
                m_WorldEffect.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                m_WorldEffect.transform.localPosition = new Vector3(cgo.transform.position.x, cgo.transform.position.y, cgo.transform.position.z);
			}
		}
		else
		{
			if (m_WorldEffect != null)
			{
				GameObject.DestroyImmediate(m_WorldEffect);
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Supplies the image name held in CSReadOnly.DEF_NAME_UI_1617 for a world button icon.
	/// </summary>
	private string Onxxx_g2_3_3_11_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1617;
	}

	private string Onxxx_g2_3_3_11_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__14");
	}

	/// <summary>
	/// The timer is cancelled first, so every refresh restarts it instead of adding a second
	/// repeat. Below DEF_CHANCE_OPEN_LEVEL no timer or alarm is registered. At or above it, a
	/// one-second repeat starts and both Normal and Time alarms are registered for this button. The
	/// background is set in every case.
	/// </summary>
	private string Onxxx_g2_3_3_13_ChanceBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		CancelInvoke("OnRemainTimerEvent");

		long levelMe = CSUsersInfo.Instance.GetPlayerLevel(0);
		if (levelMe < CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
		{
		}
		else
		{
			InvokeRepeating("OnRemainTimerEvent", 1.0f, 1.0f);
			TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(base.gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
			TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(base.gameObject.name, cgo.name, CSAlarmManager.AlarmType.Time);
		}

        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnBG(cgo);
		return null;
	}

	private string Onxxx_ChanceBtn_g2_3_3_13_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetChanceIcon(cgo);
		return null;
	}

	/// <summary>
	/// Sets the lock icon through CSUIManagerUtils and returns null with resultType None.
	/// </summary>
	string Onxxx_ChanceBtn_g2_3_3_13_4_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnLockIcon(cgo);
		return null;
	}

    private string Onxxx_ChanceBtn_g2_3_3_13_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnLabel(cgo);
		return null;
	}

	/// <summary>
	/// Does the time check that the timer drives. It reads the PLAYTIMEDATA player value, and when
	/// that value is above 0 and less than 1 second remains, it updates the chance button's alarm
	/// and stops the repeat. When the value is 0 the timer keeps running and nothing else happens.
	/// </summary>
	private string Onxxx_TractionTimerLabelHandler(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		long ulRemain_sec = 0;
		ulRemain_sec = CSPlayer.Instance.GetPlayerData(0, (int)CrownPlayerData.PLAYTIMEDATA);
		if (ulRemain_sec > 0)
		{
			double secRemained = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(ulRemain_sec);
			
			if (secRemained < 1)
			{
				TSingleton<CSAlarmManager>.Instance.OnUpdateAlarm("g2_3", "g2_3_3_13_ChanceBtn");
				CancelInvoke("OnRemainTimerEvent");
			}
		}
		return null;
	}

	/// <summary>
	/// Shows the UI_1818 sprite unless a stored time exists and has run out, in which case it
	/// returns null. A stored value of 0 still shows the sprite.
	/// </summary>
	private string Onxxx_RefreshTimeText_g2_3_3_13_3_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		long ulRemain_sec = 0;
		ulRemain_sec = CSPlayer.Instance.GetPlayerData(0, (int)CrownPlayerData.PLAYTIMEDATA);
		
		if (ulRemain_sec > 0)
		{
			double secRemained = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(ulRemain_sec);
			if (secRemained < 1)
			{
				return null;
			}
		}
		return "UI_1818";
	}
	
	/// <summary>
	/// Returns text only while a stored time has at least one second left; otherwise it returns
	/// null.
	/// </summary>
	private string Onxxx_RefreshTimeText_g2_3_3_13_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		long ulRemain_sec = 0;
		ulRemain_sec = CSPlayer.Instance.GetPlayerData(0, (int)CrownPlayerData.PLAYTIMEDATA);

		if (ulRemain_sec > 0)
		{
			double secRemained = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(ulRemain_sec);
			if (secRemained < 1)
			{
				return null;
			}
			DateTime refTime, dtTime;
			dtTime = new DateTime();
			// Adding the remaining seconds to an empty DateTime turns the duration into a time of
			// day. For example, 3725 seconds becomes 1:02:05, which is then put into the
			// CSG2_3__20 format.
			refTime = dtTime.AddSeconds(secRemained);
			string tempText = CSUtils.GetLocalString("CSG2_3__20");			
			return string.Format(tempText, refTime);
		}

		return null;
	}

	private string Onxxx_BtnEvent_g2_3_3_14_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__19");
	}

	/// <summary>
	/// Needs a TweenScale in the control or its children; without one, the control is left
	/// unchanged. While the activity event is on, the sprite is made opaque, the scale is reset to
	/// the tween's start and the tween runs. Otherwise the sprite is hidden and the tween stopped.
	/// </summary>
	private string Onxxx_BtnEvent_g2_3_3_14_2_Event(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		string getString = string.Empty;
		bool activated = false;
		activated = CSPlayer.Instance.IsActivityEvent();

		TweenScale scale = cgo.GetComponentInChildren<TweenScale>();
		if (scale)
		{
			if (activated)
			{
				TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
				cgo.transform.localScale = scale.from;
				scale.enabled = true;
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
				scale.enabled = false;
			}
		}
		return getString;
	}

	/// <summary>
	/// Same gating as the chance button but without a timer. Only a player at or above
	/// DEF_JEWELDUNGEON_OPEN_LEVEL gets the Normal alarm registered, and the background is set for
	/// every player.
	/// </summary>
	private string Onxxx_JewelNationBtn_g2_3_3_15_JewelNationBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

        long levelMe = CSUsersInfo.Instance.GetPlayerLevel(0);
        if (levelMe < CSReadOnly.DEF_JEWELDUNGEON_OPEN_LEVEL)
        {
        }
        else
        {
            TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(base.gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
        }
        TSingleton<CSUIManagerUtils>.Instance.SetJewelDunBtnBG(cgo);
		return null;
	}
    private string Onxxx_JewelNationBtn_g2_3_3_15_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetJewelDunBtnIcon(cgo);
        return null;
    }

    private string Onxxx_JewelNationBtn_g2_3_3_15_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetJewelDunBtnLabel(cgo);
        return null;
    }

    /// <summary>
    /// Sets the jewel dungeon lock icon through CSUIManagerUtils and returns null.
    /// </summary>
    private string Onxxx_JewelNationBtn_g2_3_3_15_2_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetJewelDunBtnLockIcon(cgo);
        return null;
    }

    private string OnLang_SpecialShopLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG2_3__11");
    }

	/// <summary>
	/// Reads global value 12011. When it equals 1, the button is shown at full alpha and the effect
	/// is spawned once at the button's position; any other value sets alpha 0 and destroys the
	/// effect if it exists.
	/// </summary>
	private string Onxxx_Event_FreeWarBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		long lgTermState;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011, out lgTermState);
		if (lgTermState == 1)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1.0f, true);
			if (m_EffectGO == null)
			{
                m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_timepvp_icon", Vector3.zero);
                m_EffectGO.transform.localScale = Vector3.one;
                m_EffectGO.transform.localPosition = new Vector3(cgo.transform.position.x , cgo.transform.position.y, cgo.transform.position.z);
			}
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0.0f, true);

			if (m_EffectGO != null)
			{
				GameObject.DestroyImmediate(m_EffectGO);
			}
		}

		return string.Empty;
	}

	private string Onxxx_Event_FreeWarBtn_2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__12");
	}

	private string OnLang_ClanBattleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__15");
	}

	/// <summary>
	/// Shows the control only for a player whose guild id is above 0, by setting the widget's alpha
	/// to 1 or 0. The returned empty string with resultType None sets nothing else.
	/// </summary>
	private string Onxxx_Btn_ChaosRaid(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		long guildID = CSPlayer.Instance.Get_GuildID_Me();
		if (guildID > 0)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO,0.0f);
		}
		return string.Empty;
	}

	private string OnLang_MingleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__25");
	}

	private string OnLang_SmallLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__26");
	}
	
	private string OnLang_CommunityLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__27");
	}
	
	private string OnLang_HubUI_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__28");
	}

	private string OnLang_RaidHallLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__29");
	}

    /// <summary>
    /// Sets the hub panel's TweenPosition destination to a fixed point. The toggle's open and close
    /// tweens move toward and back from this point. A control without TweenPosition is left as it
    /// is.
    /// </summary>
    private string Onxxx_Set_HubUIPos(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TweenPosition tween = a_GO.GetComponent<TweenPosition>();

        if (tween == null)
        {
            return null;
        }

        tween.to = new Vector3(-430.0f, 144.0f, 0.0f);
        return null;
    }

    /// <summary>
    /// Enables or disables the button depending on whether a Google login is active.
    /// </summary>
    private string Onxxx_Btn_g2_3_5_2_0_GoogleBtn(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        if (TSingleton<SGGoogleManager>.Instance.CheckGoogleLogin())
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, false);
        }
        return null;
    }

    /// <summary>
    /// Dims the icon to 0.3 alpha, instead of hiding it, when no Google login is active.
    /// </summary>
    private string Onxxx_Btn_g2_3_5_2_0_0_Icon(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        if (TSingleton<SGGoogleManager>.Instance.CheckGoogleLogin())
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1.0f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0.3f);
        }
        return null;
    }

    private string Onxxx_Label_g2_3_5_2_0_1_Label(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string getString = string.Empty;

        getString = CSUtils.GetLocalString("CSG2_3__18");
        return getString;
    }

    private string Onxxx_Label_g2_3_5_2_1_1_Label(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string getString = string.Empty;

        getString = CSUtils.GetLocalString("CSG2_3__13");
        return getString;
    }

    private string Onxxx_Label_g2_3_5_2_2_1_Label(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string getString = string.Empty;

        getString = CSUtils.GetLocalString("CSG2_3__8");
        return getString;
    }

    /// <summary>
    /// Uses the same key, CSG2_3__11, as OnLang_SpecialShopLabel, so both controls show the same
    /// text.
    /// </summary>
    private string Onxxx_Label_g2_3_5_2_3_1_Label(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string getString = string.Empty;

        getString = CSUtils.GetLocalString("CSG2_3__11");
        return getString;
    }

    private string Onxxx_Label_g2_3_5_2_4_1_Label(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string getString = string.Empty;
        getString = CSUtils.GetLocalString("CSG2_3__16");
        return getString;
    }

    /// <summary>
    /// Returns a fixed sprite name with resultType ImageName, so the framework treats it as an
    /// image rather than text.
    /// </summary>
    private string Onxxx_Btn_g2_3_5_2_3_0_Icon(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string getString = string.Empty;

        getString = "LOCALIZE_UI_1018";
        return getString;
    }

    /// <summary>
    /// Sets the button's image itself and returns the name with resultType None. An empty
    /// illustration name disables the button with an empty image. A leader id of 0 or less returns
    /// an empty string and leaves the button untouched.
    /// </summary>
    private string Onxxx_Btn_g2_3_1_1_0_Character(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        string getString = string.Empty;

        long leader = CSPlayer.Instance.GetLeaderCommander();
        if (leader > 0)
        {
            getString = CSCMDBasicInfo.Instance.GetCMDLargeIllustrationName(leader);
            if (CSVDataParser.Instance.IsEmptyData(getString))
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, string.Empty, false);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, getString, true);
            }
        }

        return getString;
    }
	#endregion

	/// <summary>
	/// Runs every frame, folding the hub panel as soon as the UI selection moves to an object
	/// outside it. Names are matched by substring, so any object whose name contains one of these
	/// fragments, such as the panel's own g2_3_5_2 buttons, counts as inside.
	/// </summary>
	public void Update() 
	{
		if (UICamera.selectedObject != null)
		{
			GameObject selectedGo = UICamera.selectedObject;
			if (!selectedGo.name.Contains("g2_3_5_1_Toggle") 
				&& !selectedGo.name.Contains("g2_3_5_0_BG")
				&& !selectedGo.name.Contains("g2_3_5_2")
                && !selectedGo.name.Contains("c7")
			   )
			{
				// The toggle is looked up by name on every frame that has a selection outside the
				// panel, so this method also needs the toggle object and its components to exist.
				GameObject toggleGo = GetGameObject("g2_3_5_1_Toggle");
				UIToggle toggle = toggleGo.GetComponent<UIToggle>();
				if (toggle.value)
				{
					UIPlayTween tween = toggleGo.GetComponent<UIPlayTween>();
					tween.Play(false);
					toggle.value = false;
					// Clearing the selection means later frames skip the check until something
					// else is selected.
					UICamera.selectedObject = null;
				}
			}
		}
	}
}
