/*
 * Opens the screens that follow scene changes and battle results, switching the background music
 * and reporting quest events along the way. Opening the lobby is the base step: every
 * battle-result handler calls OnOpenUI_Lobby first and then opens one more window or sends one
 * request on top. The squad handlers work out a nation ID and a troops ID from the TroopsPosition
 * CSV table and from CSUtilManager's recent-troops state. They then open window g10_1 with the
 * nation and pass both IDs to OnOpenUI_Squad, which opens and refreshes window g10_5.
 * OnOpenUI_Squard_Next_Win reads CSUtilManager's next-troop selection and clears it afterwards.
 */
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSOpenUIManager : TSingleton<CSOpenUIManager>
{
	public bool m_IsDone = false;
	
	//---------------------------------------------------
	// UI들을 순서대로 열기 
	//---------------------------------------------------
	protected override void Awake()
	{
		// FindObjectsOfType also counts this instance, so a count above one means another manager
		// already exists and this duplicate is destroyed. The surviving manager is kept across
		// scene loads.
		if(FindObjectsOfType(typeof(CSOpenUIManager)).Length > 1)
			Destroy(this.gameObject);
		else
			DontDestroyOnLoad(this.gameObject);
	}

	public void OnOpenUI_Base()
	{
		// This only resets the depth manager and opens no window.
		TSingleton<CSUIDepthManager>.Instance.Reset();
	}
	
	public void OnOpenUI_Lobby()
	{		
		// The server type of the currently selected game server decides which lobby parts open.
		// The quest guide, lobby banner, g1_39 return and daily check run only for GameServerType.
		long curGameServerID = GlobalConfig.Instance.CurGameServerID;
		var serverData = CSGlobalGameServerInfo.Instance.GetGameServerData((long)curGameServerID);
		
		// Lobby 메인 BGM으로 변경
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M21");
		
		if(serverData.ServerType == ServerRoleType.GameServerType)
		{
			// The IsUIActivate check means re-entering the lobby does not call UIOpen again on
			// g2_3 while it is already active.
			if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_3") == false)
			{
				TSingleton<UIPrefabManager>.Instance.UIOpen("g2_3");
			}
			
			TSingleton<CSUIManagerUtils>.Instance.UpdateQuestGuideUI();
			
			TSingleton<CSUIManagerUtils>.Instance.OpenLobbyBannerUI();
		}
		
		// Unlike g2_3, window g2_1 opens for every server type.
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g2_1") == false)
		{
			TSingleton<UIPrefabManager>.Instance.UIOpen("g2_1");
		}
		
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
		
		// local game 홈은 skip
		if(serverData.ServerType == ServerRoleType.GameServerType)
		{
			// IsFromChaosLogUI works as a one-shot flag. It is cleared together with
			// IsDirectPlunder before g1_39 opens, so the next lobby entry does not reopen that
			// window.
			if(CSRankManager.Instance.IsFromChaosLogUI == true)
			{
				CSRankManager.Instance.IsFromChaosLogUI = false;
				CSRankManager.Instance.IsDirectPlunder = false;
				CSG1_39 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g1_39") as CSG1_39;
				if(pUIManager != null)
				{
					pUIManager.InitUI();
				}
			}
		}
		
		// local game 홈은 skip
		if(serverData.ServerType == ServerRoleType.GameServerType)
		{			
			// Quest Event 송신
			bool isDailyBenifitQuestIng = TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_COMPLETE_QUEST_DAILY_BENEFIT, 0, string.Empty);
			
			// The daily check is considered only when the quest event call returns false and the
			// player's nation reports DAILY_QUEST complete. Setting IsOpenDailyCheck after opening
			// makes later lobby entries skip OpenDailyCheck for as long as the flag stays true.
			if(false == isDailyBenifitQuestIng)
			{
				Nation nationData = CSPlayer.Instance.GetPlayerNation();
				if(nationData.IsQuestCompleteByQuestIng(QUEST_ID.DAILY_QUEST) == true)
				{
					if(true == TSingleton<CSUIManagerUtils>.Instance.IsOpenDailyCheck)
					{
						
					}
					else
					{
						TSingleton<CSUIManagerUtils>.Instance.OpenDailyCheck();
						TSingleton<CSUIManagerUtils>.Instance.IsOpenDailyCheck = true;
					}
				}
			}
		}
	}
	
	public void OnOpenUI_WorldMap()
	{
		// The player's CURRENT_LOCATION property is used as a troops TID, and the TPOS_NAT column
		// of the TroopsPosition table maps it to the nation the world map opens on.
		long playerTroopsTID = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(
			PROPERTY_TYPE.PT_PLAYER, 
			(long)ePlayerProperty.CURRENT_LOCATION);
		
		long nationTID = CSVDataParser.Instance.GetCSVIntData(
			"TroopsPosition", 
			"TPOS_NAT", 
			playerTroopsTID);
		
		// Troops TID 0 is passed here, whereas the overload below forwards a caller-supplied
		// troops TID.
		TSingleton<CSUIManagerUtils>.Instance.GotoWorldMap(nationTID, 0);
		
		// 배경음악 국가맵 음악으로 설정
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M18");
	}
	
	public void OnOpenUI_WorldMap(long nationTID, long troopsTID)
	{
		TSingleton<CSUIManagerUtils>.Instance.GotoWorldMap(nationTID, troopsTID);
				
		// 배경음악 국가맵 음악으로 설정
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M18");
	}
	
	public void OnOpenUI_Squard_Curr_Win()
	{
		// 가장 최근 진입한 진영을 구해옴
		long recentTroopsTID = TSingleton<CSUtilManager>.Instance.GetRecentTroopsTID();
		long nationTID = CSVDataParser.Instance.GetCSVIntData(
			"TroopsPosition", 
			"TPOS_NAT", 
			recentTroopsTID);
		long nationIndex = CSVDataParser.Instance.GetCSVIntData(
			"Nation", 
			"NAT_INDEX", 
			nationTID);
		
		// The as-cast yields null if g10_1's manager is not a CSG10_1. In that case InitUI is
		// skipped, but the squad window, music and quest event still proceed.
		CSG10_1 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g10_1") as CSG10_1;
		if(pUIManager != null)
		{
			pUIManager.InitUI(nationTID);
		}
		
		// Every squad handler in this class passes squad type 10.
		OnOpenUI_Squad(nationTID, recentTroopsTID, 10);
		
		// 배경음악 진영별 음악으로 설정
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M18");
		
		// Quest Event 송신
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_ENTER_TROOPS, recentTroopsTID, string.Empty);
	}
	
	public void OnOpenUI_Squard_Next_Win()
	{
		// 리깅및 최근 진입한 진영이 없는 경우 -> 초기 진영으로 리깅
		long nationTID = 0;
		// Both IDs start at 0 and stay 0 when no branch below finds a destination. The check
		// further down repairs only the nation ID.
		long troopsTID = 0;
		
		// 가장 최근 진영 정보 구해쇼
		long recentTroopsTID = TSingleton<CSUtilManager>.Instance.GetRecentTroopsTID();
		
		// 마지막 진영이 아닌 경우만 처리
		long isLastPos = CSVDataParser.Instance.GetCSVIntData(
			"TroopsPosition", 
			"TPOS_IS_LAST_POS", 
			recentTroopsTID);
		
		// 마지막 위치가 아닌 경우 -> 다음 진영으로 이동
		if(isLastPos == 0)
		{
			// When the recent troops are not at the last position, the troops come from
			// GetOpenNextTroopsTID. The nation, however, is still looked up from recentTroopsTID,
			// not from the new troops TID.
			troopsTID = TSingleton<CSUtilManager>.Instance.GetOpenNextTroopsTID();
			
			nationTID = CSVDataParser.Instance.GetCSVIntData(
				"TroopsPosition",
				"TPOS_NAT", 
				recentTroopsTID);
		}
		// 가장 최근 유저가 입성한 진영이 만약 지역의 끝이라면 ..
		else
		{
			// At the last position, a next troop chosen earlier through IsSelectNextTroop and
			// SelectedNextTroopTID takes priority, and its own nation is looked up.
			if(TSingleton<CSUtilManager>.Instance.IsSelectNextTroop == true)
			{
				troopsTID = TSingleton<CSUtilManager>.Instance.SelectedNextTroopTID;
				nationTID = CSVDataParser.Instance.GetCSVIntData(
					"TroopsPosition",
					"TPOS_NAT", 
					troopsTID);
			}
			else
			{
				// 현재 진영 구해오기
				long currentNationTID = TSingleton<CSUtilManager>.Instance.GetRecentNationTID();
				List<long> nextNations = TSingleton<CSUtilManager>.Instance.GetNextNationList(currentNationTID);
				
				// A destination is picked automatically only when there is exactly one next
				// nation, using the player's first troops in it. With zero or several next
				// nations, both IDs stay 0. With an empty or null troop list, only the nation is
				// set.
				if(nextNations.Count == 1)
				{
					nationTID = nextNations[0];
					List<long> troopList = CSPlayer.Instance.GetPlayerInfo(0).GetTrooposList(nationTID);
					if(troopList != null && troopList.Count > 0 )
					{
						troopsTID = troopList[0];
					}
				}
			}
		}
		
		// 선택된 진영이 없는 경우 첫 진영으로 설정
		if(nationTID < 100)
		{
			// Any nation ID below 100, including the 0 left when no branch set one, falls back to
			// DEF_FIRST_NATION_TID. For example, last position, no selected troop and two next
			// nations leave nationTID at 0, so the first nation opens with troopsTID 0.
			nationTID = CSReadOnly.DEF_FIRST_NATION_TID;
		}
		
		CSG10_1 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g10_1") as CSG10_1;
		if(pUIManager != null)
		{
			pUIManager.InitUI(nationTID);
		}
		
		OnOpenUI_Squad(nationTID, troopsTID, 10);
		
		// 배경음악 국가맵 음악으로 설정
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M18");
		
		// Quest Event 송신
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_ENTER_TROOPS, troopsTID, string.Empty);
		
		// 다음 진영을 선택하게 함.
		TSingleton<CSUtilManager>.Instance.IsSelectNextTroop = false;
		TSingleton<CSUtilManager>.Instance.SelectedNextTroopTID = 0;
	}
	
	/// <summary>
	/// Follows the same flow as OnOpenUI_Squard_Curr_Win, reopening the most recently entered
	/// troops.
	/// </summary>
	public void OnOpenUI_Squard_Curr_Lose()
	{
		// 가장 최근 진입한 진영을 구해옴
		long recentTroopsTID = TSingleton<CSUtilManager>.Instance.GetRecentTroopsTID();
		long nationTID = CSVDataParser.Instance.GetCSVIntData(
			"TroopsPosition", 
			"TPOS_NAT", 
			recentTroopsTID);

		CSG10_1 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g10_1") as CSG10_1;
		if(pUIManager != null)
		{
			pUIManager.InitUI(nationTID);
		}

		OnOpenUI_Squad(nationTID, recentTroopsTID, 10);
		
		// 배경음악 진영별 음악으로 설정
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M18");

		// Quest Event 송신
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_ENTER_TROOPS, recentTroopsTID, string.Empty);
	}
	
	public void OnOpenUI_Squard_Prev_Lose()
	{
		// GetOpenPrevTroopsTID supplies the troops to fall back to, and their nation comes from
		// the same TPOS_NAT lookup.
		long troopsTID = TSingleton<CSUtilManager>.Instance.GetOpenPrevTroopsTID();
		long nationTID = CSVDataParser.Instance.GetCSVIntData(
			"TroopsPosition", 
			"TPOS_NAT", 
			troopsTID);
		
		CSG10_1 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g10_1") as CSG10_1;
		if(pUIManager != null)
		{
			pUIManager.InitUI(nationTID);
		}
		
		OnOpenUI_Squad(nationTID, troopsTID, 10);
		
		// 배경음악 국가맵 음악으로 설정
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M18");

		// Quest Event 송신
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_ENTER_TROOPS, troopsTID, string.Empty);
	}
	
	/// <summary>
	/// Opens g10_5 with the nation and troops IDs as values, then configures it through its
	/// manager. The methods are called directly on the cast result, so "g10_5" must resolve to a
	/// CSG10_5.
	/// </summary>
	public void OnOpenUI_Squad(long nationTID, long troopsTID, long squadType)
	{
		// NationTID, TroopsTID
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g10_5", nationTID, troopsTID);
				
		// The manager is fetched after UIValOpen so that the lookup finds the window that was just
		// opened.
		CSG10_5 pUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5") as CSG10_5;
		
		// 강제로 첫번째 탭이 되도록 함
		pUIManager.InitCurrentSquadTab(squadType);
		
		// 새로 추가될 부대 양방향 체크
		pUIManager.OnUpdateCheckRepeat();
		
		// The grid refreshes and the count message run after InitCurrentSquadTab and
		// OnUpdateCheckRepeat. The string arguments are child names inside g10_5.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_2_1_6_3_Squad");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_2_1_6_5_Party");
		
		// The count object is refreshed by sending UI_UPDATE_PAR_GAMEOBJECT through uimainroot,
		// not through UpdateGrid.
		TSingleton<UIPrefabManager>.Instance.SendMsg(
			"uimainroot", 
			"g10_5", 
			UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
			0, 0, "g10_5_2_1_4_3_2_Count");
		
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_2_2_6_3_Squad");
		
		// Squad Info Skill용
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_5_1_1_Grid");
		
		// Squad Chart Result 부분
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_4_8_2_0_Grid");
		
		pUIManager.UpdateFormationUI();

		pUIManager.OpenTopHUD();
	}
	
	public void OnOpenUI_BATTLE_LOSE_SHOP()
	{
		OnOpenUI_Lobby();
		
		// The Android billing client is connected, using SGGoogleManager's Base64key, only when it
		// is not already connected. This happens before the cash store opens.
		if(AndroidInAppPurchaseManager.Client.IsConnected == false)
		{
			AndroidInAppPurchaseManager.Client.Connect(TSingleton<SGGoogleManager>.Instance.Base64key);
		}
				
		TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT);
	}
	
	public void OnOpenUI_BATTLE_LOSE_INVENTORY()
	{
		OnOpenUI_Lobby();
		//g4_1:인벤토리창
		UIManager2 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1") as UIManager2;
		if(pUIManager != null)
		{
			//개인정보창
			((CSG4_1)pUIManager).OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP);
			
			//동료 대화 완료 체크
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_UI_OPENED, 0, "g2_3_3_3_InventoryBtn");
		}
	}
	
	/// <summary>
	/// The three commander handlers differ in the unit type passed as the troops TID (UT_FOOT,
	/// UT_TANK, UT_HERO). Only this one sends a UI-opened quest event.
	/// </summary>
	public void OnOpenUI_BATTLE_LOSE_NORMAL_COMMANDER()
	{
		OnOpenUI_Lobby();
		UIManager2 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1") as UIManager2;
		if(pUIManager != null)
		{
			((CSG3_1)pUIManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
			
			// 보병
			long troopsTID = (long)UNIT_TYPE.UT_FOOT;
			// 소속 부대
			long squadTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(troopsTID);
			
			((CSG3_1)pUIManager).OnUpdateUI(troopsTID, squadTID);
			((CSG3_1)pUIManager).OnUpdateSquad();

			// 홈화면 열기이벤트 추가
			// 동료 대화 완료 체크
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_UI_OPENED, 0, "g2_3_3_4_ChampionBtn");
		}
	}
	
	public void OnOpenUI_BATTLE_LOSE_COMBAT_COMMANDER()
	{
		OnOpenUI_Lobby();
		UIManager2 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1") as UIManager2;
		if(pUIManager != null)
		{
			((CSG3_1)pUIManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
			
			// 전차
			long troopsTID = (long)UNIT_TYPE.UT_TANK;
			// 소속 부대
			long squadTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(troopsTID);
			
			((CSG3_1)pUIManager).OnUpdateUI(troopsTID, squadTID);
			((CSG3_1)pUIManager).OnUpdateSquad();
		}
	}
	
	public void OnOpenUI_BATTLE_LOSE_SPECIAL_COMMANDER()
	{
		OnOpenUI_Lobby();
		UIManager2 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1") as UIManager2;
		if(pUIManager != null)
		{
			((CSG3_1)pUIManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
			
			// 일반
			long troopsTID = (long)UNIT_TYPE.UT_HERO;
			// 소속 부대
			long squadTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(troopsTID);
			
			((CSG3_1)pUIManager).OnUpdateUI(troopsTID, squadTID);
			((CSG3_1)pUIManager).OnUpdateSquad();
		}
	}
	
	public void OnOpenUI_BATTLE_LOSE_PROPERTY()
	{
		OnOpenUI_Lobby();
		CSG13_3 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g13_3") as CSG13_3;
		// InitUI is called on the cast result directly, so "g13_3" must resolve to a CSG13_3.
		pUIManager.InitUI();
		
		//오른쪽 메뉴 이벤트 처럼 처리됨
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_UI_OPENED, 0, "g2_10_0_0_MenuBtnCastle1");
	}
	
	public void OnOpenUI_BATTLE_END_DUEL()
	{
		OnOpenUI_Lobby();
		UIManager2 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g21_1") as UIManager2;
		if(pUIManager != null)
		{
			((CSG21_1)pUIManager).OnOpenUI(CSEnum.DUEL.WINDOW_TYPE.DUEL);
		}
	}
	
	public void OnOpenUI_BATTLE_END_MANTOMAN()
	{		
		OnOpenUI_Lobby();
		
		// No window opens here. After the lobby is up, only the rank request packet is sent.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0();
	}

	public void OnOpenUI_BATTLE_END_DAILYDUNGEON()
	{
		OnOpenUI_Lobby();

		CSG27_1 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g27_1") as CSG27_1;
		if(pUIManager != null)
		{
			pUIManager.InitDailyDungeon();
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_UI_OPENED, 0, "g24_1_2_1_4_0_BG");
		}
	}
	
	public void OnOpenUI_BATTLE_END_PDUNGEON()
	{
		OnOpenUI_Lobby();

		// This only requests the private dungeon info list. The quest event is sent regardless of
		// any window.
		LanvoTra.PlayerData.DungeonManager.Instance.RequestPrivateDunAllInfoList();
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)QuestConditionType.QC_UI_OPENED, 0, "g24_1_2_1_2_0_BG");
	}

	public void OnOpenUI_BATTLE_END_FREEWAR()
	{
		OnOpenUI_Lobby();
		
		// The free war windows open only if the player has joined; otherwise only the lobby
		// appears. g23_5 opens even when the g23_1 manager cast yields null.
		if(CSPlayer.Instance.IsFreeWarJoin())
		{
			UIManager2 pUIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g23_1") as UIManager2;
			if(pUIManager != null)
			{
				((CSG23_1)pUIManager).OnOpenUI(CSEnum.WORLD_BATTLE.WINDOW_TYPE.RANKING);
			}

			TSingleton<UIPrefabManager>.Instance.UIOpen("g23_5");
		}
	}
	
	/// <summary>
	/// Opens top HUD window g2_16 and binds it to the calling window manager with the given HUD
	/// type. UIOpen runs before GetUIManager so that the lookup finds it.
	/// </summary>
	public void OnOpenUI_TopHUD(UIManager2 manager, HUDType type = HUDType.Default)
	{
		string DEF_UIID_TOP_HUD = "g2_16";
		TSingleton<UIPrefabManager>.Instance.UIOpen(DEF_UIID_TOP_HUD);
		CSG2_16 g2_16 = TSingleton<UIPrefabManager>.Instance.GetUIManager(DEF_UIID_TOP_HUD) as CSG2_16;
		
		// The bool test uses UnityEngine.Object's conversion, so a null or destroyed manager skips
		// SetUIManager.
		if (g2_16)
		{
			g2_16.SetUIManager(manager, type);
		}
		
	}
}
