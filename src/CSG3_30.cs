/*
 * Drives a commander card detail panel: it renders one card's name, level, grade, abilities,
 * experience bar and action buttons, and runs the animations for level-ups and experience gains.
 * InitUIManager maps named child controls to callbacks. Each callback receives the card UID as
 * a_KeyValue and returns text, a sprite name, or applies button state and tooltip events itself.
 * Every incoming message overwrites m_SelectUID, and the click handlers and coroutines all act on
 * that UID. The window slides between m_StartPos and m_EndedPos while input is blocked. The
 * ability animations tween from the mPrevValue snapshot, so InitPrevValue (run by OnOpenUI or
 * OnOpenAction) must fill it before a level-up plays.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CSG3_30 : UIManager2
{
	#region MEMBER FIELD

	/// <summary>
	/// Released and set to null in OnMsg2 whenever a UI_SELECT message arrives while it is
	/// non-null, so a new selection never keeps the previous grid.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder = null;

	// 커맨드카드 UID 값. 
	private long m_SelectUID = CSReadOnly.DEF_BASE_VALUE;

	// 커맨더카드 정보창 타입(스킬 or 마스터리)
	private CSEnum.COMMANDER.INFO_TYPE m_InfoType = CSEnum.COMMANDER.INFO_TYPE.SKILL;

	/// <summary>
	/// Hidden position: x -1000 places the window off the left edge. It shares y with m_EndedPos,
	/// so the slide tweens move only horizontally.
	/// </summary>
	private Vector3 m_StartPos = new Vector3(-1000f, -28f, 0f);
	/// <summary>
	/// Shown position. OnOpenAction compares the window's current localPosition against this vector
	/// to decide whether a slide-in is needed at all.
	/// </summary>
	private Vector3 m_EndedPos = new Vector3(-214f, -28f, 0f);

	/// <summary>
	/// Snapshot of the six ability values, indexed 0..5 in GetValueCurrent order. It stays empty
	/// until InitPrevValue runs, and UpdateAbility indexes it directly, so a level-up effect before
	/// any open call throws ArgumentOutOfRangeException.
	/// </summary>
	private List<float> mPrevValue = new List<float>();

	#endregion

	#region Logic Event Base (OnDestroy, Reset, OnBackButton)

	protected override void OnDestroy()
	{
		// Release is inherited from the base class. OnDestroy adds nothing beyond it.
		Release();
	}

	// get a Unity "Initial Values" Here.
	public override void Reset()
	{
		base.Reset();

		// Dropped without ClearAndDestroy here, unlike in OnMsg2, so any rows still built are no
		// longer reachable through this field.
		m_GridBuilder = null;

		m_SelectUID = CSReadOnly.DEF_BASE_VALUE;
		m_InfoType = CSEnum.COMMANDER.INFO_TYPE.SKILL;
	
		Transform trans = GetUIGameObject("g3_30_0_Window");
		if (trans != null)
		{
			// Parks the window off screen. The next OnOpenAction then sees a position different
			// from m_EndedPos and plays the slide-in instead of skipping it.
			trans.localPosition = m_StartPos;
		}
	}
	
	public override void OnBackButton()
	{
		// Back is delegated to the g3_7 manager, which closes things through OnCloseUI. If
		// GetUIManager finds no g3_7 instance, pressing back does nothing here.
		CSG3_7 g3_7 = (CSG3_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
		if (g3_7 != null)
		{
			g3_7.OnCloseUI();
		}
	}
	#endregion

	#region UICONTROL EVENT(SCRIPT CONTROL, BUTTON CONTROL, TOGGLE CONTROL EVENT)

	protected override void InitUIManager()
	{
		//여기서 비동기 로딩, 초기화들을 호출할수도있다.
		//UIManager2.InitUIManager()는 UIPrefabManager::Update에서 호출한다. 

		// SpecialControlHandler - 함수명에 역슬래시(OnScript_ ~ Text)공간을 인식하지 못한다. 그래서 Text, Icon 연결시키려면 다른 방법을 찾아야한다. 
		SpecialControlHandler.Add("g3_30_0_0_0_1_Icon", Onxxx_g3_7_1_1_1_1_Icon);
		// The callback names follow a g3_7 numbering while the keys are g3_30 control names, so
		// the pairing exists only in this table. Renaming a control in the prefab silently
		// disconnects its callback unless the key here changes too.
		SpecialControlHandler.Add("g3_30_0_0_0_2_Name", Onxxx_g3_7_1_1_1_2_Name);
		SpecialControlHandler.Add("g3_30_0_0_0_3_Level", Onxxx_g3_7_1_1_1_3_Level);
		SpecialControlHandler.Add("g3_30_0_0_0_4_1_Icon", Onxxx_g3_7_1_1_1_4_2_Icon);
		SpecialControlHandler.Add("g3_30_0_0_0_5_0_Grade", Onxxx_g3_7_1_1_1_5_1_Grade);

		// 커맨드 카드 능력 관련
		SpecialControlHandler.Add("g3_30_0_0_0_6_0_1_0_Name", Onxxx_g3_7_1_1_1_6_1_1_1_Name);
		// The three name/value pairs under 6_0 show card variables read through GetVarValue, and
		// their labels come from localization keys CSG3_7__1 to CSG3_7__3.
		SpecialControlHandler.Add("g3_30_0_0_0_6_0_1_1_Value", Onxxx_g3_7_1_1_1_6_1_1_2_Value);
		SpecialControlHandler.Add("g3_30_0_0_0_6_0_2_0_Name", Onxxx_g3_7_1_1_1_6_1_2_1_Name);
		SpecialControlHandler.Add("g3_30_0_0_0_6_0_2_1_Value", Onxxx_g3_7_1_1_1_6_1_2_2_Value);
		SpecialControlHandler.Add("g3_30_0_0_0_6_0_3_0_Name", Onxxx_g3_7_1_1_1_6_1_3_1_Name);
		SpecialControlHandler.Add("g3_30_0_0_0_6_0_3_1_Value", Onxxx_g3_7_1_1_1_6_1_3_2_Value);

		// Slots 0..5 under 6_1 map to icon wrappers 1..6. Each wrapper forwards a fixed index to
		// the shared group method, so slot order in the prefab must match this order.
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_0_1_Icon", Onxxx_g3_7_1_1_1_6_2_1_1_Icon);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_1_1_Icon", Onxxx_g3_7_1_1_1_6_2_2_1_Icon);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_2_1_Icon", Onxxx_g3_7_1_1_1_6_2_3_1_Icon);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_3_1_Icon", Onxxx_g3_7_1_1_1_6_2_4_1_Icon);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_4_1_Icon", Onxxx_g3_7_1_1_1_6_2_5_1_Icon);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_5_1_Icon", Onxxx_g3_7_1_1_1_6_2_6_1_Icon);
		//약속: Grid 내부에 능력치 개수 6개 짝수는 값 Value 구성, 홀수는 화살표 %구성
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_0_2_Value", Onxxx_g3_7_1_1_1_6_2_1_2_Value);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_1_2_Value", Onxxx_g3_7_1_1_1_6_2_2_2_Value);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_2_2_Value", Onxxx_g3_7_1_1_1_6_2_3_2_Value);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_3_2_Value", Onxxx_g3_7_1_1_1_6_2_4_2_Value);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_4_2_Value", Onxxx_g3_7_1_1_1_6_2_5_2_Value);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_5_2_Value", Onxxx_g3_7_1_1_1_6_2_6_2_Value);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_0_3_Percent", Onxxx_g3_7_1_1_1_6_2_1_3_Percent);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_1_3_Percent", Onxxx_g3_7_1_1_1_6_2_2_3_Percent);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_2_3_Percent", Onxxx_g3_7_1_1_1_6_2_3_3_Percent);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_3_3_Percent", Onxxx_g3_7_1_1_1_6_2_4_3_Percent);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_4_3_Percent", Onxxx_g3_7_1_1_1_6_2_5_3_Percent);
		SpecialControlHandler.Add("g3_30_0_0_0_6_1_5_3_Percent", Onxxx_g3_7_1_1_1_6_2_6_3_Percent);

		// The 9_0 icon and the 10/11 controls cover the enchant-level badge and the experience
		// bar. The bar's slider and its thumb label read the same level and experience values.
		SpecialControlHandler.Add("g3_30_0_0_0_9_0_Icon", Onxxx_g3_7_1_1_1_9_1_Icon);
		SpecialControlHandler.Add("g3_30_0_0_0_10_EnchantLV", Onxxx_g3_7_1_1_1_10_EnchantLV);
		SpecialControlHandler.Add("g3_30_0_0_0_11_Slider", Onxxx_g3_7_1_1_1_11_Slider);
		SpecialControlHandler.Add("g3_30_0_0_0_11_2_Thumb", Onxxx_g3_7_1_1_1_11_1_Thumb);
		// Action buttons get two registrations: a callback here that sets their sprite and enabled
		// state, and a click handler in InitButtonHandler. Both are needed for a working button.
		SpecialControlHandler.Add("g3_30_0_0_1_0_ReinforceBtn", Onxxx_g3_30_0_0_1_0_ReinforceBtn);
		SpecialControlHandler.Add("g3_30_0_0_1_0_2_Tooltip", Onxxx_g3_30_0_0_1_0_2_Tooltip);
		SpecialControlHandler.Add("g3_30_0_0_1_1_AwakeningBtn", Onxxx_g3_7_1_1_2_9_AwakeningBtn);
		SpecialControlHandler.Add("g3_30_0_0_1_1_2_Tooltip", Onxxx_g3_30_0_0_1_1_2_Tooltip);
		SpecialControlHandler.Add("g3_30_0_0_1_2_EvolutionBtn", Onxxx_g3_7_1_1_2_3_EvolutionBtn);
		SpecialControlHandler.Add("g3_30_0_0_1_5_LockBtn", Onxxx_g3_7_1_1_2_6_LockBtn);
		SpecialControlHandler.Add("g3_30_0_0_1_7_Info", Onxxx_g3_30_0_0_1_7_Info);

		// Button captions are fixed localized strings and ignore the card UID.
		SpecialControlHandler.Add("g3_30_0_0_1_0_0_Name", Onxxx_g3_7_1_1_2_2_1_Name);
		SpecialControlHandler.Add("g3_30_0_0_1_1_0_Name", Onxxx_g3_7_1_1_2_9_1_Name);
		SpecialControlHandler.Add("g3_30_0_0_1_2_0_Name", Onxxx_g3_7_1_1_2_3_1_Name);
		SpecialControlHandler.Add("g3_30_0_0_1_3_0_Name", Onxxx_g3_7_1_1_2_4_1_Name);

		SpecialControlHandler.Add("g3_30_0_0_0_12_CmdExpBtn", Onxxx_g3_7_1_1_1_12_CmdExpBtn);

		// Click handlers are bound after the render callbacks. InitToggleHandler currently
		// registers nothing.
		InitButtonHandler();
		InitToggleHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// The grid builder is torn down only for UI_SELECT. Other message IDs, such as the
		// UI_UPDATE sent after an experience gain, keep it.
		if (a_MessageID == UIMessage.UI_SELECT && m_GridBuilder != null)
		{
			m_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder = null;
		}

		// Assigned for every message ID, before base handling. Any message sent to this panel
		// therefore changes the card that later clicks and coroutines act on; UpdateExpUpEffect
		// resends the same UID so the selection survives its refresh.
		m_SelectUID = a_KeyValue;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public long SelectUID
	{
		// Plain access to the same field OnMsg2 writes. Setting it from outside does not refresh
		// the displayed controls.
		get { return m_SelectUID; }
		set { m_SelectUID = value; }
	}

	protected void InitButtonHandler()
	{
		// The WINDOW_TYPE value is cast to int and arrives as a_Param in OnClick_CommanderButtons,
		// which casts it back. The enum members and this shared handler must stay in step.
		EventButtonAdder("g3_30_0_0_1_0_ReinforceBtn", "OnClick_CommanderButtons", (int)CSEnum.COMMANDER.WINDOW_TYPE.ENCHANT);
		EventButtonAdder("g3_30_0_0_1_1_AwakeningBtn", "OnClick_CommanderButtons", (int)CSEnum.COMMANDER.WINDOW_TYPE.AWAKEN);
		EventButtonAdder("g3_30_0_0_1_2_EvolutionBtn", "OnClick_CommanderButtons", (int)CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);

		// The _ParamGameObject variant passes the pressed GameObject to handlers that take a
		// single GameObject parameter.
		EventButtonAdder_ParamGameObject("g3_30_0_0_1_4_ReaderBtn", "OnClick_g3_7_1_1_2_5_ReaderBtn");
		EventButtonAdder_ParamGameObject("g3_30_0_0_1_5_LockBtn", "OnClick_g3_7_1_1_2_6_LockBtn");
		EventButtonAdder_ParamGameObject("g3_30_0_0_1_6_LinkBtn", "OnClick_g3_7_1_1_2_7_LinkBtn");
		// The plain EventButtonAdder form is paired here with a handler that takes no parameters.
		EventButtonAdder("g3_30_0_0_0_12_CmdExpBtn", "OnClick_CmdExpBtn");

		// The card illustration itself is clickable. The clicked GameObject is forwarded so the
		// opened panel can animate from the icon's transform.
		EventButtonAdder_ParamGameObject("g3_30_0_0_0_1_Icon", "OnClick_CmdCardBtn");
	}

	/// <summary>
	/// Empty: this panel has no toggles, but InitUIManager still calls it.
	/// </summary>
	protected void InitToggleHandler()
	{
	}

	// EventButtonAdder 이벤트 함수는 public, private 상관없이 지정만 하면 된다. 그런데 동일한 함수 명칭이 다른 UI Manager를 상속 받는 곳에 선언되어 있으면 충돌이 나서 EventButtonAdder 방법으로는 사용할 수 없다.
	private void OnClick_CommanderButtons(int a_Param, GameObject a_GO)
	{
		// Switches the sub-panel first, then reports a quest event tagged with the pressed
		// button's control name. A param outside the three handled types still switches the panel
		// but reports no quest event.
		OnUpdateEnchantUI((CSEnum.COMMANDER.WINDOW_TYPE)a_Param);

		if (a_Param == (int)CSEnum.COMMANDER.WINDOW_TYPE.ENCHANT)
		{
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g3_30_0_0_1_0_ReinforceBtn");
		}
		else if (a_Param == (int)CSEnum.COMMANDER.WINDOW_TYPE.AWAKEN)
		{
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g3_30_0_0_1_1_AwakeningBtn");
		}
		else if (a_Param == (int)CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION)
		{
			TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g3_30_0_0_1_2_EvolutionBtn");
		}
	}

	// 외형 변경
	private void OnClick_TransformBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_27", 0, m_SelectUID);

		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g3_7_1_1_2_4_TransformBtn");
	}

	// 대표 커맨더
	private void OnClick_g3_7_1_1_2_5_ReaderBtn(GameObject a_GO)
	{
		// The change-leader request is sent only when the selected card is not already the leader,
		// so pressing the button on the current leader does nothing. The local message goes out
		// right after the request, without waiting for a server reply.
		long leader = CSPlayer.Instance.GetLeaderCommander();
		long select = m_SelectUID;
		if (leader != select)
		{
			// 대표 커맨더 설정 요청
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1(select);

			// g3_1 UI를 위한 데이터 갱신 메세지 전송한다. 
			MsgSystem2.Instance.OnMessage_LeaderCommander(select);
		}
	}

	// 커맨더 카드 잠금
	private void OnClick_g3_7_1_1_2_6_LockBtn(GameObject a_GO)
	{
		// Sends the inverse of the current lock flag: a locked card gets a false request and an
		// unlocked one gets true. The button sprite only changes when Onxxx_g3_7_1_1_2_6_LockBtn
		// runs again on the next refresh.
		if (CSCMDBasicInfo.Instance.IsCommanderLock(m_SelectUID))
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_LOCK_CMD_BIN_VAR2(m_SelectUID, false);
		}
		else
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_LOCK_CMD_BIN_VAR2(m_SelectUID, true);
		}
	}

	// 연계대상
	private void OnClick_g3_7_1_1_2_7_LinkBtn(GameObject a_GO)
	{
		// Passes the selected UID to the chat manager's commander-link request.
		CSChatManager.Instance.Request_ChatLink_Commander(m_SelectUID);
	}

	// 부대 경험치 진도를 올리기 위하여
	private void OnClick_CmdExpBtn()
	{
		// UIOpen's result is cast and used without a null check. The opened g3_26 panel receives
		// the selected UID through InitUI.
		CSG3_26 g3_26 = (CSG3_26)TSingleton<UIPrefabManager>.Instance.UIOpen("g3_26", true);
		g3_26.InitUI(m_SelectUID);
	}

	private void OnClick_AllSquadCancelBtn()
	{
		// Only looks for membership and stops at the first squad that holds the card. The system
		// message it raises removes nothing by itself; the removal requests are sent by
		// CancelAllSquad.
		bool isPos = false;
		List<long> posList = CSPlayer.Instance.GetPlayerNation().GetAllSquadTIDList();
		for (int i = 0; i < posList.Count; i++)
		{
			if (CSPlayer.Instance.IsCMDInPos(m_SelectUID, posList[i]) == true)
			{
				isPos = true;
				break;
			}
		}
		
		// When the card is in no squad, no message is shown at all.
		if (isPos == true)
		{
			MsgSystem2.Instance.OnMessage("SYS_FORMATION_CLEAR");
		}
	}
	
	public void CancelAllSquad()
	{
		// Unlike the check above, this loop does not stop at the first match: it sends one
		// position request for every squad that contains the selected card.
		List<long> posList = CSPlayer.Instance.GetPlayerNation().GetAllSquadTIDList();
		for (int i = 0; i < posList.Count; i++)
		{
			if (CSPlayer.Instance.IsCMDInPos(m_SelectUID, posList[i]) == true)
			{
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(-1, m_SelectUID, posList[i]);
			}
		}
	}

	// 아이템 일괄 해제
	private void OnClick_AllItemCancelBtn()
	{
		// Adds up the removal price of all equipped items, then either raises a confirmation
		// message carrying the total or, when the total is 0, unequips at once. Example: items
		// priced 100 and 250 plus one item whose management TID is 0 give 350, sent as param [0,
		// 350].
		LanvoTra.PlayerData.Commander card = CSPlayer.Instance.GetCommander(m_SelectUID);
		if (card != null)
		{
			long removePrice = 0;
			List<long> uidList = card.GetAllEquipedItemUIDList();
			for (int i = 0; i < uidList.Count; i++)
			{
				long tid = CSItemBasicInfo.Instance.GetItemManagementTID(uidList[i]);
				// Items without a management entry (TID 0 or less) add nothing to the price.
				if (tid > 0)
				{
					removePrice += CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_REMOVE_PRICE", tid);
				}
			}

            // No confirmation is shown when removal is free. In that case the items are unequipped directly.
            if (removePrice > 0)
            {
                List<long> param = new List<long>();
                param.Add(0);
                param.Add(removePrice);

                MsgSystem2.Instance.OnMessage("SYS_ITEM_UNEQUIP_ALL", 0, 0, null, null, param);
            }
            else
            {
                // Free removal skips the prompt and goes straight to CancelAllItem, which
                // recomputes the price itself.
                CancelAllItem();
            }
		}
	}
	
	
	/// <summary>
	/// Recomputes the price rather than reusing the figure shown in the prompt, so it reflects the
	/// equipment at the moment of confirmation. It is all-or-nothing: every item gets an unequip
	/// request, or none does.
	/// </summary>
	public void CancelAllItem()
	{
		LanvoTra.PlayerData.Commander card = CSPlayer.Instance.GetCommander(m_SelectUID);
		if (card != null)
		{
			long removePrice = 0;
			List<long> uidList = card.GetAllEquipedItemUIDList();
			for (int i = 0; i < uidList.Count; i++)
			{
				long tid = CSItemBasicInfo.Instance.GetItemManagementTID(uidList[i]);
				if (tid > 0)
				{
					removePrice += CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_REMOVE_PRICE", tid);
				}
			}
			
			long currSilverCount= CSPlayer.Instance.GetMySilver();
			long reqSilverCount = removePrice;
			// Equal silver counts as enough. For example, 350 silver against a 350 price passes,
			// while 300 raises SYS_LACK_SILVER and sends no requests. With no items the price is 0
			// and the loop sends nothing.
			if (currSilverCount >= reqSilverCount)
			{
				// Sends one unequip request per item UID, all sent without waiting for replies.
				for (int i = 0; i < uidList.Count; i++)
				{
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_UNEQUIPITEM_BIN_VAR2(m_SelectUID, uidList[i]);
				}
			}
			else
			{
				MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER");
			}
		}
	}
	
	private void OnClick_CmdCardBtn(GameObject a_GO)
	{
		// The UIValOpen result is cast and used without a null check. OpenAct receives the icon's
		// transform as the origin for its animation.
		CSG3_36 g3_36 = (CSG3_36)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_36", 0, m_SelectUID);
		g3_36.OpenAct(a_GO.transform);
	}
	

	private string Onxxx_g3_7_1_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ret = CSReadOnly.DEF_NAME_UI_1326;
		if (a_KeyValue > 0)
		{
			long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
			if (curGrade < CSCMDBasicInfo.Instance.GetCMDHighGrade()) // 커맨더의 grade가 GrdCmdHigh의 CMD_GRD_OBJ_EXP의 값보다 낮으면
			{
				ret = CSReadOnly.DEF_NAME_UI_1354;
			}
			else
			{
				ret = CSReadOnly.DEF_NAME_UI_1355;
			}
		}
		return ret;
	}

	/// <summary>
	/// Reports None because it applies the illustration itself through SetButtonState (enabled). It
	/// still returns the name. A UID of 0 or less leaves the control untouched and returns an empty
	/// string.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		string icon = string.Empty;
		if (a_KeyValue > 0)
		{
			icon = CSCMDBasicInfo.Instance.GetCMDIllustrationName(a_KeyValue);
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, icon, true);
		}
		
		return icon;
	}

	private string Onxxx_g3_7_1_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string name = string.Empty;
		if (a_KeyValue > 0)
		{
			name = CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue);
		}

		return name;
	}
	
	/// <summary>
	/// Formats level against the card's own maximum, e.g. level 12 of 60 gives "Lv.12/60". Level 0
	/// or a missing card yields empty text.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			long level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
			long maxLv = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_KeyValue);
			if (level > 0)
			{
				ret = "Lv." + level + "/" + maxLv;
			}
		}
		return ret;
	}

	private string Onxxx_g3_7_1_1_1_4_1_Type(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			long mosID = CSCMDBasicInfo.Instance.GetCMDMOSTID(a_KeyValue);
			if (mosID > 0)
			{
				ret = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_TYPE_STRING", mosID);
			}
		}
		return ret;
	}

	/// <summary>
	/// Returns a sprite name for the card's MOS icon. A non-positive UID gives an empty sprite
	/// name.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_4_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			ret = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);
		}
		return ret;
	}

	/// <summary>
	/// Clears earlier tooltip events first, so repeated refreshes do not stack handlers and a card
	/// that drops below top grade loses the tooltip. An inactive control keeps no events and skips
	/// the grade grid update.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_5_1_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
		
		if (a_GO.activeInHierarchy == true)
		{
			TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, a_KeyValue);
			
			long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
			long maxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
			// The basic-buff tooltip is attached only when the current grade equals the maximum
			// grade. Press opens it and release closes it.
			if (grade == CSCMDBasicInfo.Instance.GetCMDMaxGrade())
			{
				// 최고 등급에 대해서만 제공한다.
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressSelectGrade", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
		}

		return string.Empty;
	}

	// 커맨드 카드 능력
	private string Onxxx_g3_7_1_1_1_6_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// The label text comes from a fixed localization key and ignores the card.
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG3_7__1");
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			LanvoTra.PlayerData.Commander card = CSPlayer.Instance.GetCommander(a_KeyValue);
			if (card != null)
			{
				// Reads a raw card variable and prints it with ToString, without number
				// formatting. A missing card or a non-positive UID gives empty text.
				ret = card.GetVarValue((int)LanvoTra.COMMANDER_IVER.BW_ARMADA_CNT).ToString();
			}
		}
		
		return ret;
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_7__2");
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			LanvoTra.PlayerData.Commander card = CSPlayer.Instance.GetCommander(a_KeyValue);
			if (card != null)
			{
				ret = card.GetVarValue((int)LanvoTra.COMMANDER_IVER.BW_SKILL_TID).ToString();
			}
		}
		
		return ret;
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_7__3");
	}
	
	private string Onxxx_g3_7_1_1_1_6_1_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			LanvoTra.PlayerData.Commander card = CSPlayer.Instance.GetCommander(a_KeyValue);
			if (card != null)
			{
				ret = card.GetVarValue((int)LanvoTra.COMMANDER_IVER.BW_COST_RATIO1).ToString();
			}
		}
		
		return ret;
	}

	// 커맨드 카드 능력 수치
	// 커맨드 카드 능력 수치 - 아이콘
	private string Onxxx_g3_7_1_1_1_6_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// The six icon wrappers differ only in the 1-based index they forward, which selects a
		// fixed sprite in the group method.
		return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_5_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO, 6, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		string ret = string.Empty;
		// Indices outside 1..6 return an empty sprite name. Inside, index minus one picks the
		// case, e.g. index 3 → case 2 → "CommanderSkill_1030". The icons do not depend on the
		// card.
		if (a_Index >= 1 && a_Index <= 6)
		{
			switch (a_Index - 1)
			{
			case 0:
				ret = "CommanderSkill_1028";
				break;
			case 1:
				ret = "CommanderSkill_1029";
				break;
			case 2:
				ret = "CommanderSkill_1030";
				break;
			case 3:
				ret = "CommanderSkill_1031";
				break;
			case 4:
				ret = "CommanderSkill_1032";
				break;
			case 5:
				ret = "CommanderSkill_1033";
				break;
			}
		}
		
		return ret;
	}
	
	// 커맨드 카드 능력 수치 - 수치.
	private string Onxxx_g3_7_1_1_1_6_2_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Each value wrapper casts its ability member to LanvoTra.ENUMLIST. Order ATK, DEF, LIF,
		// MAG, MOV, MRS matches GetValueCurrent indices 0..5, which the level-up tween relies on.
		return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_ATK, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_DEF, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_LIF, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_4_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_MAG, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_5_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.TPS_ABIL_MOV, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_6_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_MRS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_Group_Value(GameObject a_GO, LanvoTra.ENUMLIST a_Enum, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			// "#,0.0" gives one decimal with group separators, e.g. 12345.67 → "12,345.7" under a
			// comma-grouping culture. This matches the format UpdateAbility tweens with, so the
			// animated and static text look alike.
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(a_KeyValue, a_Enum).ToString("#,0.0");
		}
		
		return ret;
	}

	// 커맨드 카드 능력 수치 - %
	private string Onxxx_g3_7_1_1_1_6_2_1_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Each percent wrapper passes its ability member cast to LanvoTra.ENUMLIST into the shared
		// percent check.
		return Onxxx_g3_7_1_1_1_6_2_Group_Percent(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_ATK_PER, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_2_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Percent(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_DEF, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_3_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Percent(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_LIF, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_4_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Percent(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_MAG, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_5_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Percent(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.TPS_ABIL_MOV, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_6_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		return Onxxx_g3_7_1_1_1_6_2_Group_Percent(a_GO, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_MRS, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_1_1_1_6_2_Group_Percent(GameObject a_GO, LanvoTra.ENUMLIST a_Enum, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			// The suffix is "%" only when the ability is flagged as a percentage. Otherwise the
			// label is empty, and it is also empty for a non-positive UID.
			if (CSCMDBasicInfo.Instance.IsAbilityPercent(a_Enum) == true)
			{
				ret = "%";
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Shows the mastery badge only at maximum enchant level, with press and release tooltip
	/// events. Below maximum the widget is disabled and its events cleared. Returns empty text with
	/// None, because visibility is set directly on the widget.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		// This runs before the UID check, so a UID of 0 or less clears the events but leaves the
		// widget's enabled state as it was.
		TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			UIWidget widget = a_GO.GetComponent<UIWidget>();
			if (widget)
			{
				long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
				long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
				if (enchantLV >= maxEnchantLV)
				{
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
					TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

					widget.enabled = true;
				}
				else
				{
					TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
					widget.enabled = false;
				}
			}
		}
		
		return ret;
	}
	
	private string Onxxx_g3_7_1_1_1_10_EnchantLV(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			long curLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
			// Enchant level 0 shows no badge sprite. Only levels above 0 get an icon name from
			// GetCMDEnchantIcon.
			if (curLV > 0)
			{
				ret = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(curLV);
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Sets the slider directly and returns empty text with None. At or past max level the bar is
	/// full. Otherwise it shows the ratio, e.g. 450 of 1200 → 0.375.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_11_Slider(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		if (a_KeyValue > 0)
		{
			UISlider slider = a_GO.GetComponent<UISlider>();
			if (slider != null)
			{
				long level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
				long maxLv = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_KeyValue);
				if (level >= maxLv)
				{
					slider.value = 1.0f;
				}
				else
				{
					long curExp = CSCMDBasicInfo.Instance.GetCMDCurEXP(a_KeyValue);
					long reqExp = CSCMDBasicInfo.Instance.GetCMDReqEXP(a_KeyValue);
					// A required experience of 0 or less leaves the slider at its previous value,
					// which avoids dividing by zero.
					if (reqExp > 0)
					{
						slider.value = (float)(curExp) / (float)(reqExp);
					}
				}
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Companion text for the slider: "MAX" at the level cap, otherwise "450/1,200" style with N0
	/// grouping. A required experience of 0 or less gives empty text.
	/// </summary>
	private string Onxxx_g3_7_1_1_1_11_1_Thumb(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string ret = string.Empty;
		if (a_KeyValue > 0)
		{
			long level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
			long maxLv = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_KeyValue);
			if (level >= maxLv)
			{
				ret = "MAX";
			}
			else
			{
				long curExp = CSCMDBasicInfo.Instance.GetCMDCurEXP(a_KeyValue);
				long reqExp = CSCMDBasicInfo.Instance.GetCMDReqEXP(a_KeyValue);
				if (reqExp > 0)
				{
					ret = string.Format("{0:N0}/{1:N0}", curExp, reqExp);
				}
			}
		}
		
		return ret;
	}
	
	// 버튼 - 강화
	private string Onxxx_g3_30_0_0_1_0_ReinforceBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// The button is enabled with sprite 1001 only for a MATERIAL_GOLD card below maximum
		// enchant. Both a maxed card and a non-gold card get the disabled 1002 sprite.
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_KeyValue);
			if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.MATERIAL_GOLD) // 커맨드 카드 강화 재료로 적합한 경우
			{
				long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
				long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
				if (enchantLV >= maxEnchantLV) // 강화 레벨이 최고 레벨인 경우
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderSkill_1002", false);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderSkill_1001", true);
				}
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderSkill_1002", false);
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Only a press event is attached here, which opens the same mastery tooltip as the 9_0 badge.
	/// OnDelEvent first prevents duplicates across refreshes.
	/// </summary>
	private string Onxxx_g3_30_0_0_1_0_2_Tooltip(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;

		TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

		string ret = string.Empty;
		
		if (a_KeyValue > 0)
		{
			// 강화 UI 툴팁
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		}
		
		return ret;
	}

	// 버튼 - 진화
	private string Onxxx_g3_7_1_1_2_3_EvolutionBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Evolution is enabled only when all four checks pass: the card is unlocked, below max
		// grade, at max enchant level and at max card level. Any failed check leaves isEvolution
		// false and shows the disabled 1002 sprite.
		a_ResultType = ScriptNameType.None;
		
		if (a_KeyValue > 0)
		{
			bool isEvolution = false;
			
			if (CSCMDBasicInfo.Instance.IsCommanderLock(a_KeyValue) == false)
			{
				long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
				long maxGrade = CSCMDBasicInfo.Instance.GetCMDMaxGrade();
				if (curGrade < maxGrade) // 현재 등급이 최고 등급이 아닐 경우 진화 조건 확인
				{
					// 강화 레벨 검사
					long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
					long maxEnchantLV = CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV();
					if (enchantLV >= maxEnchantLV) // 강화 레벨이 최고 강화 레벨일 경우
					{
						// 커맨드 카드 레벨 검사
						long level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
						long maxLv = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_KeyValue);
						if (level >= maxLv) // 커맨드 카드 레벨이 최고 레벨일 경우
						{
							// 진화 체크
							isEvolution = true;
						}
					}
				}
			}
			
			if (isEvolution == true) // 진화 조건이 완성된 경우
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderSkill_1001", true);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderSkill_1002", false);
			}
		}
		
		return string.Empty;
	}

	// 버튼 - 외형 변경
	private string Onxxx_g3_7_1_1_2_4_TransformBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		
		if (a_KeyValue > 0)
		{
			// 외형 체크
			bool isTransform = false;

			// 커맨드 카드 재료 형태 검사
			CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_KeyValue);
			if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.MATERIAL_GOLD) // 강화/진화/각성에 쓸 수 있는 형태의 경우
			{
				isTransform = true;
			}

			if (isTransform == true)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1712, true);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1711, false);
			}
		}
		
		return string.Empty;
	}

	// 버튼 - 각성 여부
	private string Onxxx_g3_7_1_1_2_9_AwakeningBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// A MATERIAL_GOLD card is enabled only while its grade is above its awakened grade, e.g.
		// grade 4 with awakening 3. Equal values disable it. A card of any other material type
		// always gets the enabled sprite.
		a_ResultType = ScriptNameType.None;
		
		if (a_KeyValue > 0)
		{
			// 각성 체크
			CSEnum.COMMANDER.MATERIAL_TYPE materialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_KeyValue);
			if (materialType == CSEnum.COMMANDER.MATERIAL_TYPE.MATERIAL_GOLD) // 강화/진화/각성에 쓸 수 있는 카드인 경우
			{
				long curGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
				long curAwakeningGrade = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);
				if (curGrade > curAwakeningGrade) // 현재 등급이 이미 각성한 등급보다 더 높은 경우
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderSkill_1001", true);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderSkill_1002", false);
				}
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "CommanderSkill_1001", true);
			}
		}
		
		return string.Empty;
	}

	// 버튼 - 각성 여부 Tooltip
	private string Onxxx_g3_30_0_0_1_1_2_Tooltip(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// The press event opens a tooltip whose text comes from GetCMDAwakenTooltip for this UID.
		a_ResultType = ScriptNameType.None;

		TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

		string ret = string.Empty;
		
		if (a_KeyValue > 0)
		{
			// 각성 UI 툴팁
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressAwakeningTooltip", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		}
		
		return ret;
	}

	// 버튼 - 잠금 여부
	private string Onxxx_g3_7_1_1_2_6_LockBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Both states leave the button enabled, because locking and unlocking are both allowed.
		// Only the sprite differs, to show the current lock state.
		a_ResultType = ScriptNameType.None;
		
		if (a_KeyValue > 0)
		{
			if (CSCMDBasicInfo.Instance.IsCommanderLock(a_KeyValue) == true)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1274, true);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1275, true);
			}
		}
		
		return string.Empty;
	}

	// 버튼 - 정보
	private string Onxxx_g3_30_0_0_1_7_Info(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Unlike the other tooltip callbacks, events are cleared only when the UID is positive, so
		// a UID of 0 or less keeps the previous card's handler.
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressCMDInfo", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		}

		return string.Empty;
	}

	// 버튼 Label - Level, Exp
	private string Onxxx_g3_7_1_1_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Localized captions. These ignore the UID and are not affected by the card's state.
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_7__7");
	}

	// 버튼 Label - 강화
	private string Onxxx_g3_7_1_1_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_7__8");
	}

	// 버튼 Label - 외형 변경
	private string Onxxx_g3_7_1_1_2_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_7__9");
	}
	
	// 버튼 Label - 각성 필요 여부
	private string Onxxx_g3_7_1_1_2_9_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_7__10");
	}

	// 커맨드카드 레벨업 게이지 버튼
	private string Onxxx_g3_7_1_1_1_12_CmdExpBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// The sprite is re-enabled first and then hidden at max level. This lets a reused control
		// show again when a lower-level card is selected.
		a_ResultType = ScriptNameType.None;
		if (a_KeyValue > 0)
		{
			long level = CSCMDBasicInfo.Instance.GetCMDLevel(a_KeyValue);
			long maxLv = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(a_KeyValue);
			UISprite btn = a_GO.GetComponent<UISprite>();
			if (btn != null)
			{
				btn.enabled = true;
				if (level >= maxLv)
				{
					btn.enabled = false;
				}
			}
		}
		// Returns null, while the other callbacks return an empty string.
		return null;
	}

	// 수치 체크 콜백 함수들
	private void OnPressSelectUI(GameObject a_GO, long a_CMDUID)
	{
		// Tooltip chain: UID → mastery TID → CMDMSTR_BUFF_1 row → description. A buff ID of 0 or
		// less opens nothing, so a card without that buff shows no tooltip. The s4_1 panel is
		// reused by every press handler here.
		if (a_CMDUID > 0)
		{
			long cmd_mstr_tid = CSCMDBasicInfo.Instance.GetCMDMasteryTID(a_CMDUID);

			// 강화한 경우에만 부여
			long cmdMstrBuff1 = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_BUFF_1", cmd_mstr_tid);
			if (cmdMstrBuff1 > 0)
			{
				UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0);
				if (uiManager != null)
				{
					// The text is a localized prefix followed directly by the effect description,
					// with no separator added.
					string desc = CSUtils.GetLocalString("CSG3_7__11") + CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", cmdMstrBuff1);
					((CSS4_1)uiManager).SetText(desc);
				}
			}
		}
	}

	/// <summary>
	/// Same flow as OnPressSelectUI, but it reads CMDMSTR_BASIC_BUFF and uses a different localized
	/// prefix. It is only bound at maximum grade by the grade callback.
	/// </summary>
	private void OnPressSelectGrade(GameObject a_GO, long a_CMDUID)
	{
		if (a_CMDUID > 0)
		{
			long cmd_mstr_tid = CSCMDBasicInfo.Instance.GetCMDMasteryTID(a_CMDUID);
			
			long cmdMstrBasicBuff = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_BASIC_BUFF", cmd_mstr_tid);
			if (cmdMstrBasicBuff > 0)
			{
				UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0);
				if (uiManager != null)
				{
					string desc = CSUtils.GetLocalString("CSG3_7__17") + CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", cmdMstrBasicBuff);
					((CSS4_1)uiManager).SetText(desc);
				}
			}
		}
	}

	private void OnPressCMDInfo(GameObject a_GO, long a_CMDUID)
	{
		if (a_CMDUID > 0)
		{
			UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0);
			if (uiManager != null)
			{
				// The UID is used directly as the row key of the Commander table to find the intro
				// entry, and its description is then read from CommanderIntro.
				long intro = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_INTRO", a_CMDUID);
				string desc = CSVDataParser.Instance.GetKoreanName("CommanderIntro", "CMD_INTRO_DESC", intro);
				((CSS4_1)uiManager).SetText(desc);
			}
		}
	}

	private void OnPressAwakeningTooltip(GameObject a_GO, long a_CMDUID)
	{
		if (a_CMDUID > 0)
		{
			UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0);
			if (uiManager != null)
			{
				// The awakening text comes entirely from GetCMDAwakenTooltip, with no prefix.
				string desc = CSCMDBasicInfo.Instance.GetCMDAwakenTooltip(a_CMDUID);
				((CSS4_1)uiManager).SetText(desc);
			}
		}
	}

	private void OnReleaseSelectUI(GameObject a_GO, long a_CMDUID)
	{
		// Closes s4_1 whichever press handler opened it. Tooltips attached with press only rely on
		// some other code to close them.
		TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
	}
	
	#endregion

	// 커맨드 카드 레벨업 이펙트
	private IEnumerator UpdateLevelupEffect()
	{
		// Level-up sequence: sound, effect under the background, a 1.3 s wait, a g3_1 grid
		// refresh, then the ability tweens run to completion before the effect is destroyed. Input
		// is re-enabled only at the end of UpdateAbilitiesEffect.
		Transform bgTrans = GetUIGameObject("g3_30_0_0_0_0_BG");

		// sound
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10012");

		GameObject effectObj = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("eff_expitem_levelup", Vector3.zero, bgTrans);

		Transform effectTrans = effectObj.transform;
		Vector3 pos = effectTrans.localPosition;
		// Moves the effect down to y -50 in the background's local space, keeping its x and z.
		pos.y = -50f;
		effectTrans.localPosition = pos;
		
		yield return new WaitForSeconds(1.3f);

		// The g3_1 list is refreshed only when that panel is active, so this panel also works on
		// its own.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			CSG3_1 uiScript_g3_1 = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
			if (uiScript_g3_1)
			{
				uiScript_g3_1.OnUpdateSelectGridItem(m_SelectUID);
			}
		}

		// Waiting on the nested coroutine keeps the level-up effect alive until every ability has
		// finished animating.
		yield return StartCoroutine("UpdateAbilitiesEffect");

		NGUITools.Destroy(effectObj);
	}
	
	private IEnumerator UpdateAbilitiesEffect()
	{
		// 능력 업데이트
		Transform abilities = GetUIGameObject("g3_30_0_0_0_6_1_MainAbilities");
		// Walks the children in order, so child i must be the row for ability i. More than six
		// children would index past mPrevValue. Each row starts 0.2 s after the previous one.
		int count = abilities.childCount;
		for (int i = 0; i < count; ++i)
		{
			Transform child = abilities.GetChild(i);
			UpdateAbility(child, i);
			yield return new WaitForSeconds(0.2f);
		}
		
		// Stores the new values as the baseline, so the next level-up animates from here rather
		// than from the values at open time.
		for (int i = 0; i < 6; ++i)
		{
			mPrevValue[i] = GetValueCurrent(i);
		}

		// Resets g3_1 to its INFO window for the selected card after the animation, and only when
		// g3_1 is active.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 temp = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
			if (temp != null)
			{
				CSG3_1 uiScript_g3_1 = (CSG3_1)temp;
				uiScript_g3_1.OnResetSelectData();
				uiScript_g3_1.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
				uiScript_g3_1.OnUpdateSelectUI(m_SelectUID);
			}
		}
		
		// A 1.8 s hold lets the 2 s ability tweens finish before input is unblocked.
		yield return new WaitForSeconds(1.8f);

		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
	}
	
	private IEnumerator UpdateExpUpEffect(long gainExp)
	{
		// Input stays blocked for the whole tween. It is released after the fixed wait even when
		// the slider or label is missing and no tween ran.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

		float time = 1f;
		
		// 레벨업 게이지 업데이트
		Transform sliderTrans = GetUIGameObject("g3_30_0_0_0_11_Slider");
		UISlider slider = sliderTrans.GetComponent<UISlider>();
		Transform expValueTrans = GetUIGameObject("g3_30_0_0_0_11_2_Thumb");
		UILabel expLabel = expValueTrans.GetComponent<UILabel>();
		if (slider && expLabel)
		{
			// The local reqExp holds the current experience and reqMax holds the required
			// experience. The tween runs from (current - gain) to current, e.g. 900 with a 300
			// gain on 1200 moves the bar from 0.5 to 0.75.
			long reqExp = CSCMDBasicInfo.Instance.GetCMDCurEXP(m_SelectUID);
			long reqMax = CSCMDBasicInfo.Instance.GetCMDReqEXP(m_SelectUID);
			
			// sound
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10014");
			
			Transform thumb = slider.thumb;
			// A one-shot effect attached to the slider thumb, so it follows the bar as the bar
			// fills.
			GameObject effectObj = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("Battle_Gauge_Effect_blue", Vector3.zero, thumb);
			
			// Each tween step writes the slider ratio and the N0 label together, so both stay in
			// sync during the animation.
			LeanTween.value(slider.gameObject, (float value) =>
			                {
				slider.value = value/reqMax;
				expLabel.text = string.Format("{0:N0}/{1:N0}", value, reqMax);
			}, reqExp - gainExp, reqExp, time).setOnComplete(() =>
			                                                 {
				// On completion the effect is removed and a UI_UPDATE for this panel is sent,
				// which redraws every control from current data with the same UID.
				NGUITools.Destroy(effectObj);
				
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_30", UIMessage.UI_UPDATE, 0, m_SelectUID, "g3_30");
			});
		}
		
		// The wait equals the tween duration, so input is released about when the bar stops.
		yield return new WaitForSeconds(time);
		
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
	}
	
	private void UpdateAbility(Transform trans, int index)
	{
		// Needs the mPrevValue entry for this index. The row's child 2 is the value label and
		// child 4 is where the effect is anchored, so a row with fewer than five children throws.
		float prevValue = mPrevValue[index];
		float currValue = GetValueCurrent(index);
		
		Transform label1 = trans.GetChild(2);
		Transform header1 = trans.GetChild(4);
		
		UILabel label = label1.GetComponent<UILabel>();
		if (label)
		{
			// The effect plays under the row header while the label counts up over 2 s, and is
			// destroyed when the tween completes.
			GameObject effectObj = TSingleton<CSEffectManager>.Instance.OnPlay("eff_ability_update", Vector3.zero, header1);
			
			LeanTween.value(label.gameObject, (float value) =>
			                {
				label.text = value.ToString("#,0.0");
			}, prevValue, currValue, 2f).setOnComplete(() =>
			                                           {
				NGUITools.Destroy(effectObj);
			});
		}
	}
	
	private float GetValuePrev(int index)
	{
		float ret = 0;
		switch (index)
		{
		case 0:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_VER.BW_ABIL_ATK);
			break;

		case 1:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_VER.BW_ABIL_DEF);
			break;

		case 2:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_VER.BW_ABIL_LIF);
			break;

		case 3:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_VER.BW_ABIL_MAG);
			break;

		case 4:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_VER.TPS_ABIL_MOV);
			break;

		case 5:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_VER.BW_ABIL_MRS);
			break;

		default:
			ret = 0;
			break;
		}

		return ret;
	}
	
	private float GetValueCurrent(int index)
	{
		float ret = 0;
		// Index 0..5 maps to ATK, DEF, LIF, MAG, MOV, MRS, the same order as the value callbacks.
		// Any other index returns 0.
		switch (index)
		{
		case 0:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_ATK);
			break;
			
		case 1:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_DEF);
			break;
			
		case 2:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_LIF);
			break;
			
		case 3:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_MAG);
			break;
			
		case 4:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.TPS_ABIL_MOV);
			break;
			
		case 5:
			ret = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(m_SelectUID, (LanvoTra.ENUMLIST)LanvoTra.COMMANDER_IVER.BW_ABIL_MRS);
			break;
			
		default:
			ret = 0;
			break;
		}
		
		return ret;
	}
	
	private void InitPrevValue()
	{
		// Clearing first keeps the list at exactly six entries however many times the panel is
		// opened.
		mPrevValue.Clear();
		for (int i = 0; i < 6; ++i)
		{
			mPrevValue.Add(GetValueCurrent(i));
		}
	}
	
	// 강화, 진화, 각성 UI 전환 호출용
	public void OnOpenUI()
	{
		// Snaps to the shown position with no tween and no input block. This is for switching
		// between sub-UIs.
		Transform trans = GetUIGameObject("g3_30_0_Window");
		if (trans != null)
		{
			trans.localPosition = m_EndedPos;
		}

		// Takes the baseline here so a later level-up animates from the values visible at open
		// time.
		InitPrevValue();
	}
	
	public void OnOpenAction()
	{
		Transform trans = GetUIGameObject("g3_30_0_Window");
		// Skipped when already at m_EndedPos, so no input block is left pending. InitPrevValue
		// still runs either way.
		if (trans != null && trans.localPosition != m_EndedPos)
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			
			float time = 0.3f;
			float delay = 0f;
			// A 0.3 s linear slide. Input is unblocked only in the completion callback, so the
			// panel cannot be used mid-slide.
			LeanTween.moveLocal(trans.gameObject, m_EndedPos, time).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete(() =>
			                                                                                                                        {
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			});
		}

		InitPrevValue();
	}
	
	public void OnCloseAction()
	{
		Transform trans = GetUIGameObject("g3_30_0_Window");
		// If the window is already at m_StartPos, nothing happens: no tween, and the panel is not
		// closed or reset.
		if (trans != null && trans.localPosition != m_StartPos)
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

			float time = 0.3f;
			float delay = 0f;
			// After sliding out, the panel closes and resets under its own GameObject name. Close
			// runs before reset, in that order.
			LeanTween.moveLocal(trans.gameObject, m_StartPos, time).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete(() =>
			                                                                                                                        {
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

				// 내릴 때 처음 UI로 전환되도록 처리
				TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
				TSingleton<UIPrefabManager>.Instance.UIReset(gameObject.name);
			});
		}
	}

	// 강화/진화/각성 UI선택
	public void OnUpdateEnchantUI(CSEnum.COMMANDER.WINDOW_TYPE a_Type)
	{
		// 서브 패널들 닫기
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_13");
		// Deletes all six sub-panels before opening the next type, so switching between enchant,
		// awaken and evolution never leaves two open.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_33");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_34");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");
		
		// Without an active g3_1 the sub-panels are still deleted, but no new list opens.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
		{
			UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
			if (uiManager != null)
			{
				CSG3_1 uiScript_g3_1 = (CSG3_1)uiManager;
				// Sorting comes before OnOpenUI, and the scroll view is reset last so the list
				// starts from the top.
				uiScript_g3_1.OnUpdateSort(a_Type);
				uiScript_g3_1.OnOpenUI(a_Type);
				uiScript_g3_1.OnResetScrollViewPosition();
			}
		}
	}
	
	public void StartLevelupAction()
	{
		// Started by name, as a string, with no input block here. UpdateAbilitiesEffect releases
		// the block at the end of the chain.
		StartCoroutine("UpdateLevelupEffect");
	}
	
	public void StartExpUpAction(long gainExp)
	{
		// The string form passes gainExp as the coroutine's single argument.
		StartCoroutine("UpdateExpUpEffect", gainExp);
	}
}
