/*
 * Answers tutorial questions about the player from the troop position in use and the quest states
 * of the player's nation. It can start a mock battle for quest 1 or 2 on login and leaves the
 * lobby after certain dialog messages end. It also opens the touch-guide windows for a target
 * control. It persists across scene loads like the other managers.
 */
using UnityEngine;
using LanvoTra.PlayerData;

public class TutorialInfo : TSingleton<TutorialInfo>
{
	//==========================================================================================
	protected override void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	//==========================================================================================
	/// <summary>
	/// 튜토리얼 1000 테스트 용병 인지
	/// </summary>
	public bool IsCur10001Troop()
	{
		// Reads the troop position the player is using; only 10001 counts here.
		long curTroopPosID = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, PlayerDataType.PDT_USING_TROOPPOSIDX);
		if ( curTroopPosID == 10001)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 튜토리얼 2000 테스트 용병 인지
	/// </summary>
	public bool IsCur10002Troop()
	{
		long curTroopPosID = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, PlayerDataType.PDT_USING_TROOPPOSIDX);
		if (curTroopPosID == 10002)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 튜토리얼 1000 or  2000 이벤트 테스트 용병인지
	/// </summary>
	public bool IsCurTutorialTroop()
	{
		// True for either tutorial troop position, 10001 or 10002; BattleScene uses this to force
		// speed X1.
		long curTroopPosID = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, PlayerDataType.PDT_USING_TROOPPOSIDX);
		if (curTroopPosID == 10001 || curTroopPosID == 10002)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 소환관련 튜토리얼 진행 상태인지
	/// </summary>
	public bool IsSummonTutorialIng()
	{
		// A missing nation gives false; otherwise any of quests 101, 102 or 103 in progress gives
		// true.
		Nation nation = CSPlayer.Instance.myPlayerInfoManager.GetMyNation();
		if (nation != null)
		{
			if (nation.IsQuestIng(101) ||
				nation.IsQuestIng(102) ||
				nation.IsQuestIng(103))
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 1000 2000 튜토리얼 시작 되어 있는지
	/// </summary>
	public bool IsMockBattleStarted()
	{
		// Quest 1 with troop 10001 is checked before quest 2 with troop 10002; only the first
		// match starts a battle and logs its first-time event.
		if( IsStartingBattleOnLogin(11, 1, 10001))
		{
			TSingleton<SGIgawManager>.Instance.FirstTime("turotial_prebattle1");
			return true;
		}
		if( IsStartingBattleOnLogin(11, 2, 10002))
		{
			TSingleton<SGIgawManager>.Instance.FirstTime("turotial_prebattle2");
			return true;
		}
		return false;
	}
	private bool IsStartingBattleOnLogin(long a_NID, long a_questID, long a_TroopPosID)
	{
		// The quest must be in the active list with value 1 under key 807; then the scenario
		// battle with ID 11 starts at once as a side effect.
		QuestIng tmpQuestIng = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetQuestIng(a_questID);
		if (tmpQuestIng != null)
		{
			long StateResult;
			tmpQuestIng.GetData(807L, out StateResult);
			if (StateResult == 1)  // 튜토리얼 결과 받지 않은 사람
			{
				CSBattleObjectMgr.Instance.GoToWarOnScenario(a_NID, a_TroopPosID);
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// 확인 버튼 클릭이후에 다이얼로그 매니저 트리거 가지고 오는것 보다, 커스텀한 작업이 있는 곳
	/// </summary>
	public bool HavingTriggerOnEndDialog(long a_QuestMessageTID)
	{
		// An automatic next battle takes priority and counts as handled.
		if (CSBattleObjectMgr.Instance.CheckNextBattleAuto())
		{
			return true;
		}
		// Rounds the message ID down to the nearest hundred; for example, 537 - 37 = 500 ends the
		// battle and goes to the lobby city, while 612 becomes 600 and returns false.
		long QuestMessageTID_TimeDivided = a_QuestMessageTID - (a_QuestMessageTID % 100L);
		if (QuestMessageTID_TimeDivided == 500L)
		{
			CSBattleController.Instance.OnBattleEnd();
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
			return true;
		}
		return false;
	}

	//==========================================================================================
	/// <summary>
	/// UI블럭 뷰 관련 함수 : 단계적으로 기능 생길 때 마다 이름 변경됨(지금 명칭과는 다른 이력에서 이런 이름을 사용했습니다.)
	/// </summary>
	public void AttatchTouchUIToUI(UIPanel a_Panel, GameObject a_ControlTargetGO, string a_UIName)
	{
		// A null target, an empty name or "-" means no touch guide is opened.
		if (a_ControlTargetGO == null || string.IsNullOrEmpty(a_UIName) || string.Equals(a_UIName, "-"))
		{
			return;
		}
		GameObject TutorialViewObj = TSingleton<UIPrefabManager>.Instance.UIOpen(a_UIName, true).gameObject;
		if (TutorialViewObj != null)
		{
			// Only windows c7_2, c7_3, c7_4, c7_6 and c7_8 receive the panel and target; any other
			// name opens without them.
			if (string.Equals(a_UIName, "c7_2"))
			{
				CSC7_2 script = TutorialViewObj.GetComponent<CSC7_2>();
				if (script != null)
				{
					script.OnOpenUI(a_Panel, a_ControlTargetGO);
				}
			}
			else if (string.Equals(a_UIName, "c7_3"))
			{
				CSC7_3 script = TutorialViewObj.GetComponent<CSC7_3>();
				if (script != null)
				{
					script.OnOpenUI(a_Panel, a_ControlTargetGO);
				}
			}
			else if (string.Equals(a_UIName, "c7_4"))
			{
				CSC7_4 script = TutorialViewObj.GetComponent<CSC7_4>();
				if (script != null)
				{
					script.OnOpenUI(a_Panel, a_ControlTargetGO);
				}
			}
			else if (string.Equals(a_UIName, "c7_6"))
			{
				CSC7_6 script = TutorialViewObj.GetComponent<CSC7_6>();
				if (script != null)
				{
					script.OnOpenUI(a_Panel, a_ControlTargetGO);
				}
			}
			else if (string.Equals(a_UIName, "c7_8"))
			{
				CSC7_8 script = TutorialViewObj.GetComponent<CSC7_8>();
				if (script != null)
				{
					script.OnOpenUI(a_Panel, a_ControlTargetGO);
				}
			}
		}
	}
	public void DeleteTouchUIFromUI(string a_UIName)
	{
		// Deletes the window only if it is currently open.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger(a_UIName))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete(a_UIName);
		}
	}
	//==========================================================================================

	public void AttatchTouchUIToBuilding(long a_BuildingUID)
	{
	}
	public void DeleteTouchUIFromBuilding()
	{
	}

	public void AttatchUpgradeUIOnBuilding(long a_BuildingUID)
	{
	}
	public void DeleteUpgradeUIOnBuilding(long a_BuildingUID)
	{
	}
}
