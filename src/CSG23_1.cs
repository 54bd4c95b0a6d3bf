/*
 * Drives a HUD window with three tabs, each backed by its own UI prefab (g23_2, g23_3, g23_6) that
 * this window opens, refreshes and deletes along with itself. InitUIManager binds control names to
 * label handlers and hooks up the buttons and tab toggles. Each label handler either returns text
 * or an image name with a matching ScriptNameType, or changes the GameObject directly and returns
 * ScriptNameType.None. Most statistic handlers follow the same chain: the latest basic number from
 * CSRankManager, then its FreeWarBasicInfo, then the entry for the player's AID, falling back to
 * empty, "-" or "0" when a link is missing. Several handlers branch on the global value under key
 * 12011. While that value is 1, a coroutine counts down a label, then polls until the value
 * changes, and then asks the server for fresh basic info.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CSG23_1 : CSHUDController
{
	/// <summary>
	/// The tab last passed to OnUpdateUI, which OnRefreshUI replays. Until OnUpdateUI first runs,
	/// it holds the enum's default value.
	/// </summary>
	private CSEnum.WORLD_BATTLE.WINDOW_TYPE m_CurrTab;
	private Vector3 m_StartPos = Vector3.zero;
	private Vector3 m_EndedPos = new Vector3(0f, -1000f, 0f);

	protected override void OnDestroy()
	{
		// Release is inherited from the base HUD controller, so teardown of whatever the base
		// class holds happens whenever this object is destroyed.
		Release();
	}

	public override void OnBackButton()
	{
		// The back key and the on-screen close button both go through OnCloseUI, so the child tab
		// windows are deleted either way.
		OnCloseUI();
	}

	protected override void InitUIManager()
	{
		// Each entry maps a control name to a handler that the base UI manager calls to fill that
		// control. The handler's returned string is read as an image name or as label text,
		// depending on the ScriptNameType it sets.
		SpecialControlHandler.Add("g23_1_1_2_1_1_Icon", Onxxx_g23_1_1_2_1_1_Icon);
		SpecialControlHandler.Add("g23_1_1_2_1_2_Label", Onxxx_g23_1_1_2_1_2_Label);
		SpecialControlHandler.Add("g23_1_1_2_2_1_Icon", Onxxx_g23_1_1_2_2_1_Icon);
		SpecialControlHandler.Add("g23_1_1_2_2_2_Label", Onxxx_g23_1_1_2_2_2_Label);
		SpecialControlHandler.Add("g23_1_1_6_Title", Onxxx_g23_1_1_6_Title);
		SpecialControlHandler.Add("g23_1_2_1_1_1_Name", Onxxx_g23_1_2_1_1_1_Name);
		SpecialControlHandler.Add("g23_1_2_1_2_1_Name", Onxxx_g23_1_2_1_2_1_Name);
		SpecialControlHandler.Add("g23_1_2_1_3_1_Name", Onxxx_g23_1_2_1_3_1_Name);
		// The three "_2_Name" controls reuse the handlers of the matching "_1_Name" controls, so
		// each pair of labels always shows the same localized text.
		SpecialControlHandler.Add("g23_1_2_1_1_2_Name", Onxxx_g23_1_2_1_1_1_Name);
		SpecialControlHandler.Add("g23_1_2_1_2_2_Name", Onxxx_g23_1_2_1_2_1_Name);
		SpecialControlHandler.Add("g23_1_2_1_3_2_Name", Onxxx_g23_1_2_1_3_1_Name);
		SpecialControlHandler.Add("g23_1_2_2_1_1_Label", Onxxx_g23_1_2_2_1_1_Label);
		SpecialControlHandler.Add("g23_1_2_2_2_2_Name", Onxxx_g23_1_2_2_2_2_Name);
		SpecialControlHandler.Add("g23_1_2_2_2_3_1_Name", Onxxx_g23_1_2_2_2_3_1_Name);
		SpecialControlHandler.Add("g23_1_2_2_2_3_2_Value", Onxxx_g23_1_2_2_2_3_2_Value);
		SpecialControlHandler.Add("g23_1_2_2_3_2_Name", Onxxx_g23_1_2_2_3_2_Name);
		SpecialControlHandler.Add("g23_1_2_2_3_4_1_Value", Onxxx_g23_1_2_2_3_4_1_Value);
		SpecialControlHandler.Add("g23_1_2_2_3_4_2_Point", Onxxx_g23_1_2_2_3_4_2_Point);
		SpecialControlHandler.Add("g23_1_2_2_3_4_3_Desc", Onxxx_g23_1_2_2_3_4_3_Desc);
		SpecialControlHandler.Add("g23_1_2_2_4_2_Name", Onxxx_g23_1_2_2_4_2_Name);
		SpecialControlHandler.Add("g23_1_2_2_4_3_1_Name", Onxxx_g23_1_2_2_4_3_1_Name);
		SpecialControlHandler.Add("g23_1_2_2_4_3_2_Value", Onxxx_g23_1_2_2_4_3_2_Value);
		SpecialControlHandler.Add("g23_1_2_2_4_4_1_Name", Onxxx_g23_1_2_2_4_4_1_Name);
		SpecialControlHandler.Add("g23_1_2_2_4_4_2_Value", Onxxx_g23_1_2_2_4_4_2_Value);
		SpecialControlHandler.Add("g23_1_2_2_4_5_Ratio", Onxxx_g23_1_2_2_4_5_Ratio);
		SpecialControlHandler.Add("g23_1_2_2_4_6_1_Name", Onxxx_g23_1_2_2_4_6_1_Name);
		SpecialControlHandler.Add("g23_1_2_2_4_6_2_Value", Onxxx_g23_1_2_2_4_6_2_Value);
		SpecialControlHandler.Add("g23_1_2_2_5_2_Name", Onxxx_g23_1_2_2_5_2_Name);
		SpecialControlHandler.Add("g23_1_2_2_5_3_Open", Onxxx_g23_1_2_2_5_3_Open);
		SpecialControlHandler.Add("g23_1_2_2_5_3_1_Timer", Onxxx_g23_1_2_2_5_3_1_Timer);
		SpecialControlHandler.Add("g23_1_2_2_5_3_2_1_Name", Onxxx_g23_1_2_2_5_3_2_1_Name);
		SpecialControlHandler.Add("g23_1_2_2_5_3_3_1_Name", Onxxx_g23_1_2_2_5_3_3_1_Name);
		SpecialControlHandler.Add("g23_1_2_2_5_4_Desc", Onxxx_g23_1_2_2_5_4_Desc);
		SpecialControlHandler.Add("g23_1_2_2_5_5_Desc", Onxxx_g23_1_2_2_5_5_Desc);
		SpecialControlHandler.Add("g23_1_2_2_5_6_Desc", Onxxx_g23_1_2_2_5_6_Desc);
		SpecialControlHandler.Add("g23_1_2_3_0_1_Name", Onxxx_g23_1_2_3_0_1_Name);
		SpecialControlHandler.Add("g23_1_2_3_0_2_Desc", Onxxx_g23_1_2_3_0_2_Desc);
		SpecialControlHandler.Add("g23_1_2_3_1_1_Name", Onxxx_g23_1_2_3_1_1_Name);
		SpecialControlHandler.Add("g23_1_2_3_2_1_Name", Onxxx_g23_1_2_3_2_1_Name);
		SpecialControlHandler.Add("g23_1_2_3_2_2_Desc", Onxxx_g23_1_2_3_2_2_Desc);
		SpecialControlHandler.Add("g23_1_2_3_2_3_Desc", Onxxx_g23_1_2_3_2_3_Desc);
		SpecialControlHandler.Add("g23_1_2_3_2_4_Desc", Onxxx_g23_1_2_3_2_4_Desc);
		SpecialControlHandler.Add("g23_1_1_5_MessageBtn", Onxxx_OnRegisterAlarm);
		
		// Button and toggle hooks are registered after the label handlers, within the same
		// initialisation call.
		InitButtonHandler();
		InitToggleHandler();
	}
	
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Forwards every message unchanged, so all message handling stays in CSHUDController.
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	
	//=======================================================================
	// UI_Event
	//=======================================================================

	protected void InitButtonHandler()
	{
		// Each button is bound by the string name of its handler method, so renaming one of these
		// private methods breaks the binding silently unless this string is changed too.
		EventButtonAdder("g23_1_1_1_BackBtn", "OnBackButton"); // 닫기
		EventButtonAdder("g23_1_2_2_3_3_InfoBtn", "OnClick_g23_1_2_2_3_3_InfoBtn"); // 1위 명령관/군단 숭고한 노력!/정보
		EventButtonAdder("g23_1_2_2_5_3_2_JoinBtn", "OnClick_g23_1_2_2_5_3_2_JoinBtn"); // 자유전 참여하기
		EventButtonAdder("g23_1_2_2_5_3_3_ChangeBtn", "OnClick_g23_1_2_2_5_3_3_ChangeBtn"); // 자유전 참여 부대 변경
		EventButtonAdder("g23_1_2_3_1_2_InfoBtn", "OnClick_g23_1_2_3_1_2_InfoBtn"); // 1위 명령관/명예의 전당/정보
	}

	protected void InitToggleHandler()
	{
		// The integer 1, 2 or 3 reaches OnTouch_g23_1_2_1_Toggles and is cast straight to
		// WINDOW_TYPE. OnUpdateUI acts only on RANKING, HISTORY and SHARERANKING, so a value that
		// casts to any other member hides both info panels and opens nothing.
		EventToggleAdder("g23_1_2_1_1_Ranking", "OnTouch_g23_1_2_1_Toggles", 1, null);
		EventToggleAdder("g23_1_2_1_2_History", "OnTouch_g23_1_2_1_Toggles", 2, null);
		EventToggleAdder("g23_1_2_1_3_SharerRanking", "OnTouch_g23_1_2_1_Toggles", 3, null);
	}

	// 하단 : [닫기]
	private void OnClick_g23_1_1_1_BackBtn()
	{
		// Does the same thing as OnBackButton, which is what the registered close button actually
		// calls.
		OnCloseUI();
	}

	// 중단 오른쪽: [부대 변경]
	private void OnClick_g23_1_2_2_5_3_3_ChangeBtn()
	{
		// UIOpen returns the window's UIManager2 script, or null, in which case nothing else
		// happens.
		UIManager2 a_UIScript = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);

		if (a_UIScript != null)
		{
			(a_UIScript as CSG3_1).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
			// Division type 20 is the same value passed to GetOffenseSquadTID and
			// OnCheckSquadFormationState elsewhere in this class, so the squad editor opens on
			// that division's current squad.
			long divisionType = 20L;
			long squadTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(divisionType);
			(a_UIScript as CSG3_1).OnUpdateUI(divisionType, squadTID);
			(a_UIScript as CSG3_1).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
		}
	}

	// 하단 : [이벤트 알림 받기]
	private void OnClick_g23_1_2_2_5_7_1_Btn()
	{
		// Flips the player flag under key 10040: a stored 0 sends 1, and any other stored value (1
		// or otherwise) sends 0. The local value is not changed here; the request goes to the
		// server only.
		long messageState = CSPlayer.Instance.GetPlayerData(0L, 10040L);
		long state = 0L;

		if (messageState == 0L)
		{
			state = 1L;
		}
		else
		{
			state = 0L;
		}

		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_APPLYING_FREEWAR_VAR1(state);
	}

	// 중단 왼쪽 상단 : 정보 버튼
	private void OnClick_g23_1_2_2_3_3_InfoBtn()
	{
		// Both info buttons open the same g23_7 dialog and differ only in the argument to InitUI:
		// 1 here, 2 for the hall-of-fame button.
		CSG23_7 a_Dialog_UI = (CSG23_7)TSingleton<UIPrefabManager>.Instance.UIOpen("g23_7", true, false);
		a_Dialog_UI.InitUI(1L);
	}

	// 하단 오른쪽 상단 : 정보 버튼
	private void OnClick_g23_1_2_3_1_2_InfoBtn()
	{
		CSG23_7 a_Dialog_UI = (CSG23_7)TSingleton<UIPrefabManager>.Instance.UIOpen("g23_7", true, false);
		a_Dialog_UI.InitUI(2L);
	}

	// 하단 : [자유전 참여하기]
	private void OnClick_g23_1_2_2_5_3_2_JoinBtn()
	{
		long state = 0L;
		// The join path runs only when the global value under key 12011 is 1; any other value,
		// including a missing entry that leaves 0, shows the SYS_NOT_YET system message instead.
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);

		if (state == 1L)
		{
			// OnCheckSquadFormationStateConfirm runs here only when the check returns true for
			// division 20. When it returns false, this method does nothing further.
			if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(20L, 0L) == true)
			{
				OnCheckSquadFormationStateConfirm();
			}
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_NOT_YET", 0L, 0L, null, null, null);
		}
	}

	/// <summary>
	/// Public, so it can be called from outside this class as well as from the join button. It
	/// opens the g23_5 window first and then sends the join request with argument 1.
	/// </summary>
	public void OnCheckSquadFormationStateConfirm()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g23_5", true, false);
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(1L);
	}

	// 메뉴
	private void OnTouch_g23_1_2_1_Toggles(int a_Param, GameObject a_GO)
	{
		// Toggle groups fire for the toggle turning off as well as the one turning on. Acting only
		// when value is true makes a tab switch reload the content once, for the new tab.
		if (a_GO != null)
		{
			UIToggle t = a_GO.GetComponent<UIToggle>();

			if (t != null && t.value == true)
			{
				OnUpdateUI((CSEnum.WORLD_BATTLE.WINDOW_TYPE)a_Param);
			}
		}
	}

	//=======================================================================
	// Label & Button Network Event
	//=======================================================================

	// 상단 메뉴 옆 골드
	private string Onxxx_g23_1_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// ImageName tells the caller to treat the returned string as a sprite name, not as text.
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1012;
	}

	private string Onxxx_g23_1_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string a = string.Empty;
		long tmp = CSPlayer.Instance.GetMyGold();
		// A negative amount yields an empty label. Otherwise N0 adds group separators with no
		// decimals, e.g. 1234567 becomes "1,234,567" under a culture that uses commas.
		if (tmp >= 0L)
		{
			a = string.Format("{0:N0}", tmp);
		}
		return a;
	}

	// 상단 메뉴 실버 골드
	private string Onxxx_g23_1_1_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1011;
	}

	private string Onxxx_g23_1_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string a = string.Empty;
		long tmp = CSPlayer.Instance.GetMySilver();
		if (tmp >= 0L)
		{
			a = string.Format("{0:N0}", tmp);
		}
		return a;
	}

	// 메인 타이틀
	private string Onxxx_g23_1_1_6_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__1");
	}
	
	//=======================================================================
	// UI Update Function
	//=======================================================================
	
	// 자유전 랭킹 : [랭킹]
	private string Onxxx_g23_1_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__2");
	}

	// 자유전 랭킹 : [전투 기록]
	private string Onxxx_g23_1_2_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__3");
	}

	// 자유전 랭킹 : [명예자 명예의 전당]
	private string Onxxx_g23_1_2_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__25");
	}

	// 중단 왼쪽 상단 : [숭고한 노력!]
	private string Onxxx_g23_1_2_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__4");
	}

	// 중단 왼쪽 상단 : [참여부대 정보]
	private string Onxxx_g23_1_2_2_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__5");
	}

	// 중단 왼쪽 상단 : (참여부대 이름)
	private string Onxxx_g23_1_2_2_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		// Shows the localized label only when a squad TID greater than 0 is set for division 20;
		// otherwise the label is blank.
		long kc = CSPlayer.Instance.GetOffenseSquadTID(20L);
		if (kc > 0L)
		{
			s1 = CSUtils.GetLocalString("CSG23_1__6");
		}
		return s1;
	}

	// 중단 왼쪽 상단 : (연합자유전 참가)
	private string Onxxx_g23_1_2_2_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		// The player value under key 10142 is shown with N0 grouping; a negative value leaves the
		// label empty.
		long s2 = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10142L);
		if (s2 >= 0L)
		{
			s1 = string.Format("{0:N0}", s2);
		}
		return s1;
	}

	// 중단 왼쪽 상단 : [계열사 방어]
	private string Onxxx_g23_1_2_2_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__7");
	}

	// 중단 왼쪽 상단 : (순위)
	private string Onxxx_g23_1_2_2_3_4_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		// This chain repeats in every statistic handler below. A basic number of 0 or less, or a
		// missing FreeWarBasicInfo, leaves the label empty; a missing entry for the player's AID
		// gives a handler-specific fallback.
		long s2 = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		
		if (s2 > 0L)
		{
			CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(s2);

			if (freeWarBasicInfo != null)
			{
				long s3 = CSPlayer.Instance.GetMyAID();
				CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(s3);

				if (freeWarOneUserInfo != null)
				{
					long s4 = freeWarOneUserInfo.order;
					// The player's order is inserted into the localized format string CSG23_1__8.
					// When the player has no entry, the label shows "-".
					s1 = string.Format(CSUtils.GetLocalString("CSG23_1__8"), s4);
				}
				else
				{
					s1 = "-";
				}
			}
		}
		
		return s1;
	}

	// 중단 왼쪽 상단 : (포인트)
	private string Onxxx_g23_1_2_2_3_4_2_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long s2 = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		
		if (s2 > 0L)
		{
			CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(s2);
			
			if (freeWarBasicInfo != null)
			{
				long s3 = CSPlayer.Instance.GetMyAID();
				CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(s3);
				
				if (freeWarOneUserInfo != null)
				{
					long s4 = freeWarOneUserInfo.gainpoint;
					// When the player has no entry, the point label stays empty. In that same case
					// Onxxx_g23_1_2_2_3_4_3_Desc shows its text instead, so the two labels never
					// both have content.
					s1 = string.Format(CSUtils.GetLocalString("CSG23_1__9"), s4);
				}
			}
		}
		
		return s1;
	}

	// 중단 왼쪽 상단 : 순위 없음 설명
	private string Onxxx_g23_1_2_2_3_4_3_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long s2 = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		
		if (s2 > 0L)
		{
			CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(s2);

			if (freeWarBasicInfo != null)
			{
				long s3 = CSPlayer.Instance.GetMyAID();
				CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(s3);

				// This is the reverse of the point handler's test: the description appears only
				// when basic info exists but holds no entry for the player.
				if (freeWarOneUserInfo == null)
				{
					s1 = CSUtils.GetLocalString("CSG23_1__10");
				}
			}
		}
		
		return s1;
	}
	
	// 중단 오른쪽 상단 : [총 참전횟수]
	private string Onxxx_g23_1_2_2_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__11");
	}
	
	private string Onxxx_g23_1_2_2_4_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__12");
	}
	
	// 중단 오른쪽 하단 : (총 참전횟수)
	private string Onxxx_g23_1_2_2_4_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long s2 = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		
		if (s2 > 0L)
		{
			CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(s2);
			
			if (freeWarBasicInfo != null)
			{				
				long s3 = CSPlayer.Instance.GetMyAID();
				CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(s3);

				if (freeWarOneUserInfo != null)
				{
					// The total is wins plus losses, e.g. 7 wins and 3 losses show as "10". When
					// basic info exists but the player has no entry, the label shows "0".
					long s4 = freeWarOneUserInfo.wincount + freeWarOneUserInfo.losecount;
					s1 = string.Format("{0:N0}", s4);
				}
				else
				{
					s1 = "0";
				}
			}
		}
		
		return s1;
	}
	
	private string Onxxx_g23_1_2_2_4_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__13");
	}
	
	// 중단 오른쪽 하단 : (부대 승리횟수)
	private string Onxxx_g23_1_2_2_4_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long s2 = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		
		if (s2 > 0L)
		{
			CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(s2);
			
			if (freeWarBasicInfo != null)
			{				
				long s3 = CSPlayer.Instance.GetMyAID();
				CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(s3);

				if (freeWarOneUserInfo != null)
				{
					long s4 = freeWarOneUserInfo.wincount;
					s1 = string.Format("{0:N0}", s4);
				}
				else
				{
					s1 = "0";
				}
			}
		}
		
		return s1;
	}
	
	// 중단 오른쪽 하단 : (승율)
	private string Onxxx_g23_1_2_2_4_5_Ratio(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long s2 = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		
		if (s2 > 0L)
		{
			CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(s2);
			
			if (freeWarBasicInfo != null)
			{				
				long s3 = CSPlayer.Instance.GetMyAID();
				CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(s3);

				if (freeWarOneUserInfo != null)
				{
					float f = 0.0f;
					long s4 = freeWarOneUserInfo.wincount + freeWarOneUserInfo.losecount;
					
					// Guarding against a total of 0 avoids dividing by zero, so an entry with no
					// battles shows "0%".
					if (s4 > 0L)
					{
						// Float division scaled to a percentage, then rounded by F0. For example,
						// 3 wins of 4 gives 75 and shows "75%", and 2 of 3 gives 66.67 and shows
						// "67%".
						f = ((float)freeWarOneUserInfo.wincount / (float)s4) * 100.0f;
					}

					s1 = string.Format("{0:F0}%", f);
				}
				else
				{
					s1 = "0%";
				}
			}
		}
		
		return s1;
	}

	// 중단 오른쪽 하단 : [패배횟수]
	private string Onxxx_g23_1_2_2_4_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__33");
	}

	// 중단 오른쪽 하단 : (패배횟수)
	private string Onxxx_g23_1_2_2_4_6_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long s2 = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
		
		if (s2 > 0L)
		{
			CSRankManager.FreeWarBasicInfo freeWarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(s2);
			
			if (freeWarBasicInfo != null)
			{				
				long s3 = CSPlayer.Instance.GetMyAID();
				CSRankManager.FreeWarOneUserInfo freeWarOneUserInfo = freeWarBasicInfo.GetFreeWarOneUserInfo(s3);

				if (freeWarOneUserInfo != null)
				{
					long s4 = freeWarOneUserInfo.losecount;
					s1 = string.Format("{0:N0}", s4);
				}
				else
				{
					s1 = "0";
				}
			}
		}
		
		return s1;
	}

	// 하단 : 자유전 진행 상태 문구
	private string Onxxx_g23_1_2_2_5_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long state = 0L;
		// The value under key 12011 picks the text: 1 gives CSG23_1__14, 0 gives CSG23_1__15, and
		// any other value leaves the label empty.
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);

		if (state == 1L)
		{
			s1 = CSUtils.GetLocalString("CSG23_1__14");
		}
		else if (state == 0L)
		{
			s1 = CSUtils.GetLocalString("CSG23_1__15");
		}
		
		return s1;
	}

	// 자유전 진행 여부
	private string Onxxx_g23_1_2_2_5_3_Open(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// None means the returned string is ignored; this handler only changes the widget's alpha.
		a_ResultType = ScriptNameType.None;
		long state = 0L;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);

		// An alpha of 1 shows the widget when the value is 1, and 0 hides it when the value is 0.
		// Any other value keeps whatever alpha the widget already had.
		if (state == 1L)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
		}
		else if (state == 0L)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
		}

		return string.Empty;
	}

	// 자유전 남은 시간
	private string Onxxx_g23_1_2_2_5_3_1_Timer(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		long state = 0L;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);
		
		if (state == 1L)
		{
			// Stopping by name first keeps at most one countdown running, even though this handler
			// can run on every refresh. The string form of StopCoroutine only stops coroutines
			// started by name, as this one is.
			StopCoroutine("OnUpdateFreeWarTimeCoroutine");
			// The label GameObject is passed as the coroutine's single argument. Nothing starts
			// the countdown when the value under key 12011 is not 1.
			StartCoroutine("OnUpdateFreeWarTimeCoroutine", a_GO);
		}

		return string.Empty;
	}

	private string Onxxx_g23_1_2_2_5_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__16");
	}
	
	private string Onxxx_g23_1_2_2_5_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__17");
	}

	// 참여 부대 정보
	private string Onxxx_g23_1_2_2_5_4_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long state = 0L;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);

		// The three description handlers that follow show text only while the value under key
		// 12011 is 0, the case in which Onxxx_g23_1_2_2_5_3_Open hides its widget.
		if (state == 0L)
		{
			s1 = CSUtils.GetLocalString("CSG23_1__18");
		}
		
		return s1;
	}

	private string Onxxx_g23_1_2_2_5_5_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long state = 0L;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);

		if (state == 0L)
		{
			s1 = CSUtils.GetLocalString("CSG23_1__19");
		}
		
		return s1;
	}

	private string Onxxx_g23_1_2_2_5_6_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		long state = 0L;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);
		
		if (state == 0L)
		{
			s1 = CSUtils.GetLocalString("CSG23_1__20");
		}
		
		return s1;
	}

	// 이벤트 알림 받기 버튼
	private string Onxxx_g23_1_2_2_5_7_1_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		// The button image follows the flag under key 10040: 1 selects DEF_NAME_UI_1669 and 0
		// selects DEF_NAME_UI_1668. Any other value leaves the button unchanged.
		long messageState = CSPlayer.Instance.GetPlayerData(0L, 10040L);

		if (messageState == 1L)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1669, true); // On
		}
		else if (messageState == 0L)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1668, true); // Off
		}

		return string.Empty;
	}

	private string Onxxx_g23_1_2_2_5_7_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string s1 = string.Empty;
		// Uses the same 1/0 test on key 10040 as the button-state handler, so the text and the
		// image agree; any other value gives empty text.
		long messageState = CSPlayer.Instance.GetPlayerData(0L, 10040L);

		if (messageState == 1L)
		{
			s1 = CSUtils.GetLocalString("CSG23_1__21");
		}
		else if (messageState == 0L)
		{
			s1 = CSUtils.GetLocalString("CSG23_1__22");
		}
		return s1;
	}

	// 자유전 명예의 전당 : [보상 수령이력]
	private string Onxxx_g23_1_2_3_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__26");
	}

	// 아래쪽 문구
	private string Onxxx_g23_1_2_3_0_2_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__27");
	}

	// 1위 명령관/명예의 전당
	private string Onxxx_g23_1_2_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__28");
	}

	// +1
	private string Onxxx_g23_1_2_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__29");
	}

	// 명예자 명예의 전당에 자신의 군단명이 등극하면?
	private string Onxxx_g23_1_2_3_2_2_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__30");
	}

	// 자유전 명예의 전당 전날 순위 군단명은 사라지고
	private string Onxxx_g23_1_2_3_2_3_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__31");
	}

	// 명예자의 명예의 전당에 등극한 군단의 명령관은(어떠한 특별한 보상 없이) 숭고한 노력+1의 칭호를 부여합니다. 위에는 최고명령관칭호 기준입니다.
	private string Onxxx_g23_1_2_3_2_4_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG23_1__32");
	}

	//=======================================================================
	// 그외 함수. 
	//=======================================================================

	// UI 탭 선택 하기. (a_Type = CSEnum.WORLD_BATTLE.WINDOW_TYPE)
	private void OnSelectUI(CSEnum.WORLD_BATTLE.WINDOW_TYPE a_Type)
	{
		// Sets the matching tab toggle on through CSUtilManager. A tab whose toggle is not found,
		// or a type outside the three cases, is skipped without error.
		Transform t = null;

		switch (a_Type)
		{
		case CSEnum.WORLD_BATTLE.WINDOW_TYPE.RANKING:
			t = GetUIGameObject("g23_1_2_1_1_Ranking");

			if (t != null)
			{
				TSingleton<CSUtilManager>.Instance.ToggleOn(t.gameObject, 0.0f, 0.0f); // toggle
			}
			break;
		case CSEnum.WORLD_BATTLE.WINDOW_TYPE.HISTORY:
			t = GetUIGameObject("g23_1_2_1_2_History");

			if (t != null)
			{
				TSingleton<CSUtilManager>.Instance.ToggleOn(t.gameObject, 0.0f, 0.0f); // toggle
			}
			break;
		case CSEnum.WORLD_BATTLE.WINDOW_TYPE.SHARERANKING:
			t = GetUIGameObject("g23_1_2_1_3_SharerRanking");

			if (t != null)
			{
				TSingleton<CSUtilManager>.Instance.ToggleOn(t.gameObject, 0.0f, 0.0f); // toggle
			}
			break;
		}
	}

	// 해당하는 자유전 UI 열기. (a_Type = CSEnum.WORLD_BATTLE.WINDOW_TYPE)
	private void OnUpdateUI(CSEnum.WORLD_BATTLE.WINDOW_TYPE a_Type)
	{
		// The tab is stored before anything else, so OnRefreshUI replays it even if the work below
		// does not open a window.
		m_CurrTab = a_Type;
		GameObject g1 = GetGameObject("g23_1_2_2_Info"); // 중단 왼쪽 상단
		GameObject g2 = GetGameObject("g23_1_2_3_Info"); // 중단 오른쪽 상단
		// Both info panels are hidden first, and then the chosen tab re-enables exactly one of
		// them: g1 for ranking and history, g2 for share ranking.
		g1.SetActive(false);
		g2.SetActive(false);
		
		switch (a_Type)
		{
		case CSEnum.WORLD_BATTLE.WINDOW_TYPE.RANKING:
			// If the child window already exists, UIOpen returns it and only its list is redrawn
			// from the data it already has. A fresh window instead triggers a server request, so
			// its data arrives later.
			if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g23_2"))
			{
				CSG23_2 s1 = (CSG23_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g23_2", true, false);
				s1.UpdateScrollList();
			}
			else
			{
				TSingleton<UIPrefabManager>.Instance.UIOpen("g23_2", true, false);
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0();
			}
			g1.SetActive(true);
			break;
		case CSEnum.WORLD_BATTLE.WINDOW_TYPE.HISTORY:
			if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g23_3"))
			{
				CSG23_3 s1 = (CSG23_3)TSingleton<UIPrefabManager>.Instance.UIOpen("g23_3", true, false);
				s1.UpdateScrollList();
			}
			else
			{
				TSingleton<UIPrefabManager>.Instance.UIOpen("g23_3", true, false);
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0();
			}
			g1.SetActive(true);
			break;
		case CSEnum.WORLD_BATTLE.WINDOW_TYPE.SHARERANKING:
			if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g23_6"))
			{
				CSG23_6 s1 = (CSG23_6)TSingleton<UIPrefabManager>.Instance.UIOpen("g23_6", true, false);
				s1.UpdateScrollList();
			}
			else
			{
				TSingleton<UIPrefabManager>.Instance.UIOpen("g23_6", true, false);
				// The share-ranking tab requests its data with a different packet from the other
				// two tabs, with argument 0.
				TSingleton<CSGamePacket>.Instance.PCCOMMAND_CG_REQ_SHAREFREEWAR_RANKING_START_VAR1(0L);
			}
			g2.SetActive(true);
			break;
		}
	}
		
	//=======================================================================
	// 외부 노출 함수.
	//=======================================================================
	
	// UI Open 및 메뉴 설정.
	public void OnOpenUI(CSEnum.WORLD_BATTLE.WINDOW_TYPE a_Type)
	{
		// OnSelectUI puts the tab strip in the right state and OnUpdateUI loads the matching
		// content, so after opening the highlighted tab and the visible panels agree.
		OnSelectUI(a_Type);
		OnUpdateUI(a_Type);
		
		string localString = CSUtils.GetLocalString("CSG23_1__1");
		SetTitle(localString);
		// The top HUD is opened with this window as owner after the title is set.
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}

	// 국가 업데이트 시 화면 갱신.
	public void OnRefreshUI()
	{
		// Rebuilds the current tab in the same two steps as OnOpenUI, but leaves the title and top
		// HUD as they are.
		OnSelectUI(m_CurrTab);
		OnUpdateUI(m_CurrTab);
	}
	
	// 닫기 
	public void OnCloseUI()
	{
		// The four child windows that this class can open are deleted before the window itself,
		// which is deleted by its own GameObject name.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_5");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g23_6");
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}
	
	private IEnumerator OnUpdateFreeWarTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();

			if (a_Label != null)
			{
				long time = 0L;
				// The global value under key 12222 is passed to CSTimeManager as the target time.
				// The label shows the remaining-time string once per second until IsRestTime
				// returns false, and is then cleared.
				LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12222L, out time);

				while (TSingleton<CSTimeManager>.Instance.IsRestTime(time) == true)
				{
					a_Label.text = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(time);
					yield return new WaitForSeconds(1.0f);
				}

				a_Label.text = string.Empty;
			}
		}

		// When the GameObject or its UILabel is missing, the countdown is skipped, but the polling
		// below still runs.
		yield return null;

		long state = 0L;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);

		// Checks the value under key 12011 once a second and leaves the loop as soon as it is no
		// longer 1.
		while (state == 1L)
		{
			yield return new WaitForSeconds(1.0f);
			LanvoTra.PlayerData.GlobalInfo.Instance.GetData(12011L, out state);
		}

		yield return null;

		// A single request for fresh basic info is sent once the value has changed, which lets the
		// ranking labels that depend on it be refilled.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0();
	}
}
