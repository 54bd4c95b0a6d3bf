/*
 * Runs a mission screen with five tabs, a quest grid, reward tooltips, a claim-all button and a
 * currency bar. InitUIManager maps control names to callbacks that return either an image name or
 * text, or set up the control directly and return ScriptNameType.None. It also wires the buttons
 * and tab toggles. Turning on a tab stores its index in m_CurSelectedTab and rebuilds the grid
 * through UpdateGridControls; each row's callbacks then read that mission's state through
 * GetChallengeQuestState. Claiming sends a finish-quest packet. OnMsg2 starts a one-second timer
 * that refreshes the reset-time label, and OnDestroy cancels it and deletes any reward popups
 * still open.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public class CSG14_1 : CSHUDController
{
	/// <summary>
	/// Set to true when a tab toggle turns on, and set back to false the next time
	/// UpdateGridControls rebuilds the quest grid.
	/// </summary>
	private bool m_IsTapChanged;
	/// <summary>
	/// Index of the selected tab, 0 to 4, cast to MissionRepeatType wherever it is used. TakeAll,
	/// RefreshGrid() and the reset-time label all read it, so it must be current before those run.
	/// </summary>
	private long m_CurSelectedTab;

	/// <summary>
	/// Tear-down runs in this order: Release, stop the timer, delete the reward popups, and refresh
	/// alarms once the screen is gone.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();

		// The name must match the InvokeRepeating call in OnMsg2. Otherwise the timer keeps
		// sending refresh messages for this screen after it is destroyed.
		CancelInvoke("OnTimerEvent");

		// These are the same three popups OnPressSelectUI can open and OnReleaseSelectUI closes.
		// They are deleted here in case the screen is destroyed while a reward is still pressed.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("s4_4");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("s4_6");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("s4_1");
		}

		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}

	/// <summary>
	/// Each registered callback receives the control object and a key value, and returns a string
	/// with a ScriptNameType. The type says whether the string is an image name, a text value, or
	/// nothing to apply. After registering them, the method resets the tab state and then wires
	/// buttons and toggles.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g14_1_1_5_Title", Onxxx_g14_1_1_3_Title);

		SpecialControlHandler.Add("g14_1_1_1_0_1_Icon", Onxxx_GoldIcon);
		SpecialControlHandler.Add("g14_1_1_1_0_2_Label", Onxxx_GoldLabel);

		SpecialControlHandler.Add("g14_1_1_1_1_1_Icon", Onxxx_SilverIcon);
		SpecialControlHandler.Add("g14_1_1_1_1_2_Label", Onxxx_SilverLabel);

		SpecialControlHandler.Add("g14_1_1_1_2_1_Icon", Onxxx_OrderIcon);
		SpecialControlHandler.Add("g14_1_1_1_2_2_Label", Onxxx_OrderLabel);
		SpecialControlHandler.Add("g14_1_1_1_2_4_Label", Onxxx_OrderUpdateLabel);

		// The g14_1_2_1_1_1 controls belong to each quest-grid row. Their callbacks treat keyValue
		// as the mission TID, which matches the KeyValue that UpdateGridControls gives each row.
		SpecialControlHandler.Add("g14_1_2_1_1_1_0_1_State", Onxxx_g14_1_2_1_1_1_0_1_State);
		SpecialControlHandler.Add("g14_1_2_1_1_1_0_2_Value", Onxxx_g14_1_2_1_1_1_0_2_Value);
		SpecialControlHandler.Add("g14_1_2_1_1_1_0_3_Progress", Onxxx_g14_1_2_1_1_1_0_3_Progress);
		SpecialControlHandler.Add("g14_1_2_1_1_1_5_CompleteIcon", Onxxx_g14_1_2_1_1_1_5_CompleteIcon);
		SpecialControlHandler.Add("g14_1_2_1_1_1_6_CompleteMask", Onxxx_g14_1_2_1_1_1_6_CompleteMask);
		SpecialControlHandler.Add("g14_1_2_1_1_1_1_1_Icon", Onxxx_g14_1_2_1_1_1_1_1_Icon);
		SpecialControlHandler.Add("g14_1_2_1_1_1_1_2_FlagBG", Onxxx_g14_1_2_1_1_1_1_2_FlagBG);
		SpecialControlHandler.Add("g14_1_2_1_1_1_1_2_Flag", Onxxx_g14_1_2_1_1_1_1_2_Flag);
		SpecialControlHandler.Add("g14_1_2_1_1_1_2_Subject", Onxxx_g14_1_2_1_1_1_2_Subject);
		SpecialControlHandler.Add("g14_1_2_1_1_1_3_Desc", Onxxx_g14_1_2_1_1_1_3_Desc);
		SpecialControlHandler.Add("g14_1_2_1_1_1_4_1_0_BG", Onxxx_g14_1_2_1_1_1_4_1_0_BG);
		SpecialControlHandler.Add("g14_1_2_1_1_1_4_1_1_Icon", Onxxx_g14_1_2_1_1_1_4_1_1_Icon);
		SpecialControlHandler.Add("g14_1_2_1_1_1_4_1_2_Value", Onxxx_g14_1_2_1_1_1_4_1_2_Value);
		SpecialControlHandler.Add("g14_1_2_1_1_1_4_1_3_Cursor", Onxxx_g14_1_2_1_1_1_4_1_3_Cursor);
		SpecialControlHandler.Add("g14_1_2_1_1_1_4_1_4_Grade", Onxxx_g14_1_2_1_1_1_4_1_4_Grade);
		SpecialControlHandler.Add("g14_1_2_1_1_1_4_2_0_BG", Onxxx_g14_1_2_1_1_1_4_2_0_BG);
		SpecialControlHandler.Add("g14_1_2_1_1_1_4_2_1_Icon", Onxxx_g14_1_2_1_1_1_4_2_1_Icon);
		SpecialControlHandler.Add("g14_1_2_1_1_1_4_2_2_Value", Onxxx_g14_1_2_1_1_1_4_2_2_Value);

		SpecialControlHandler.Add("g14_1_2_2_1_0_1_Name", Onxxx_g14_1_2_2_1_0_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_1_1_1_Name", Onxxx_g14_1_2_2_1_1_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_2_0_1_Name", Onxxx_g14_1_2_2_2_0_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_2_1_1_Name", Onxxx_g14_1_2_2_2_1_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_3_0_1_Name", Onxxx_g14_1_2_2_3_0_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_3_1_1_Name", Onxxx_g14_1_2_2_3_1_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_4_0_1_Name", Onxxx_g14_1_2_2_4_0_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_4_1_1_Name", Onxxx_g14_1_2_2_4_1_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_5_0_1_Name", Onxxx_g14_1_2_2_5_0_1_Name);
		SpecialControlHandler.Add("g14_1_2_2_5_1_1_Name", Onxxx_g14_1_2_2_5_1_1_Name);

		SpecialControlHandler.Add("g14_1_2_3_1_Value", Onxxx_g14_1_2_3_1_Value);

		SpecialControlHandler.Add("g14_1_2_4_1_Name", Onxxx_g14_1_2_4_1_Name);

		// The message button and all five tab roots share this one callback.
		SpecialControlHandler.Add("g14_1_1_4_MessageBtn", Onxxx_OnRegisterAlarm);
		SpecialControlHandler.Add("g14_1_2_2_1_Tab", Onxxx_OnRegisterAlarm);
		SpecialControlHandler.Add("g14_1_2_2_2_Tab", Onxxx_OnRegisterAlarm);
		SpecialControlHandler.Add("g14_1_2_2_3_Tab", Onxxx_OnRegisterAlarm);
		SpecialControlHandler.Add("g14_1_2_2_4_Tab", Onxxx_OnRegisterAlarm);
		SpecialControlHandler.Add("g14_1_2_2_5_Tab", Onxxx_OnRegisterAlarm);

		// Starts on tab 0, so the reset-time label and TakeAll use the first tab until a toggle
		// changes it.
		m_CurSelectedTab = 0L;
		m_IsTapChanged = false;

		InitButtonHandler();
		InitToggleHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g14_1_1_0_BackBtn", "OnBackButton");

		// The three plus buttons share one handler and differ only by the integer each one passes.
		EventButtonAdder("g14_1_1_1_0_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g14_1_1_1_1_3_Btn", "OnClickMoneyPlus", 20);
		EventButtonAdder("g14_1_1_1_2_3_Btn", "OnClickMoneyPlus", 40);

		EventButtonAdder("g14_1_1_2_ChatBtn", "OnClickChatting");
		EventButtonAdder("g14_1_1_3_OptionBtn", "OnClickOption");
		EventButtonAdder("g14_1_1_4_MessageBtn", "OnClickMail");

		EventButtonAdder("g14_1_2_4_TakeAllBtn", "OnClick_g14_1_2_4_TakeAllBtn");
		// This adder passes the clicked row object, so the handler can read that row's UIContents
		// key value.
		EventButtonAdder_ParamGameObject("g14_1_2_1_1_1_0_0_GainBtn", "OnClick_g14_1_2_1_1_1_0_0_GainBtn");
	}

	protected void InitToggleHandler()
	{
		// The integer each toggle passes (0 to 4) becomes a_Param in OnChange_g14_1_2_2_Tabs. That
		// is the tab index used for m_CurSelectedTab and the grid key.
		EventToggleAdder("g14_1_2_2_1_0_BG", "OnChange_g14_1_2_2_Tabs", 0);
		EventToggleAdder("g14_1_2_2_2_0_BG", "OnChange_g14_1_2_2_Tabs", 1);
		EventToggleAdder("g14_1_2_2_3_0_BG", "OnChange_g14_1_2_2_Tabs", 2);
		EventToggleAdder("g14_1_2_2_4_0_BG", "OnChange_g14_1_2_2_Tabs", 3);
		EventToggleAdder("g14_1_2_2_5_0_BG", "OnChange_g14_1_2_2_Tabs", 4);
	}

	/// <summary>
	/// The base class handles the message first. The repeating timer starts on the first message.
	/// The IsInvoking check stops later messages from stacking extra one-second repeats.
	/// </summary>
	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
		if (!IsInvoking("OnTimerEvent"))
			InvokeRepeating("OnTimerEvent", 1.0f, 1.0f);
	}

	/// <summary>
	/// Only the quest grid is handled here. a_KeyValue is the tab index from RefreshGrid or InitUI,
	/// cast to MissionRepeatType to pick the nation's mission list. The rebuild works out whether
	/// any row is in state 2, enables TakeAll to match, resets the scroll view, and sets each row's
	/// button.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		if (a_GO != null)
		{
			if (a_GO.name == "g14_1_2_1_1_Grid")
			{
				bool isClear = false;
				Transform TakeAllBtn = GetUIGameObject("g14_1_2_4_TakeAllBtn");
				UIButton TakeAllBtn_comp = TakeAllBtn.GetComponent<UIButton>();

				// The list comes from the nation of player info 0L, the same source
				// GetChallengeQuestState reads states from.
				List<long> QuestList = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetMissionQuestTIDList((MissionRepeatType)a_KeyValue);

				if (0 <= QuestList.Count)
				{
					if (m_IsTapChanged)
					{
						m_IsTapChanged = false;
					}

					// Rows must be cleared with InitDataWithoutDelete before AddData, and the
					// table is built only once, by AddMakeTable after the loop.
					a_GridBuilder.InitDataWithoutDelete(this);

					int nCnt = QuestList.Count;
					for (int i = 0; i < nCnt; ++i)
					{
						long questTID = QuestList[i];
						// TIDs of zero or less are skipped, but the loop index still advances. For
						// example, the list [5, 0, 7] adds rows at indices 0 and 2.
						if (0 < questTID)
						{
							long pState = GetChallengeQuestState(questTID);
							// One row in state 2 is enough to enable TakeAll. That is the same
							// state OnClick_g14_1_2_4_TakeAllBtn sends requests for.
							if (pState == 2)
							{
								isClear = true;
							}

							LanvoTra.SortingData2 pData = new LanvoTra.SortingData2();
							pData.KeyValue = questTID;

							a_GridBuilder.AddData(i, pData);
						}
					}

					a_GridBuilder.AddMakeTable(this, false);

					TakeAllBtn_comp.isEnabled = isClear;
					GameObject QuestList1_Obj = GetUIGameObject("g14_1_2_1_QuestList").gameObject;

					UIScrollView QuestList1_Com = QuestList1_Obj.GetComponent<UIScrollView>();
					if (null != QuestList1_Com)
					{
						// Moves the scroll view back to the top after the rows are replaced, so a
						// new tab does not open at the old scroll offset.
						QuestList1_Com.ResetPosition();
					}
					// This must run after AddMakeTable, because it finds row objects by key value
					// and those exist only once the table is built.
					SetChallengeQuestToggle(a_GridBuilder, QuestList);
				}

				// Applies isClear to the button again after the list block. It holds the same
				// value set inside the block.
				TakeAllBtn_comp.isEnabled = isClear;
			}
		}
	}

	/// <summary>
	/// Reads the mission TID from the row's UIContents. State 2 sends a finish request with notice
	/// option 1. State 1 opens the hotkey UI only if the mission has a positive hotkey type. Any
	/// other state, or a missing nation or quest record, does nothing.
	/// </summary>
	private void OnClick_g14_1_2_1_1_1_0_0_GainBtn(UnityEngine.GameObject a_GO)
	{
		UIContents contents = a_GO.GetComponent<UIContents>();
		if (null != contents)
		{
			long pQuestTID = contents.GetKeyValue();
			if (0 < pQuestTID)
			{
				LanvoTra.PlayerData.Nation a_NationInfo = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation();
				if (null != a_NationInfo)
				{
					LanvoTra.PlayerData.QuestIng QuestData = a_NationInfo.GetQuestIng(pQuestTID);
					if (null != QuestData)
					{
						long pState = 0;
						// Reads the same 807L field that GetChallengeQuestState returns, but
						// directly from the record found above.
						QuestData.GetData(807L, out pState);
						if (pState == 2)
						{
							RequestGainQuest(pQuestTID, 1);
						}
						else if (pState == 1)
						{
							if (IsEnableHotKey(pQuestTID) == true)
							{
								OnOpenHotKeyUI(pQuestTID);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes the mission TID and the notice option as two variant-length 64-bit values into a
	/// PACKETSIZE_64 buffer. Only sOB.Length() bytes are sent. A single claim passes option 1;
	/// TakeAll passes 0.
	/// </summary>
	private void RequestGainQuest(long a_missionTID, long a_gainNoticeOption)
	{
		byte[] sPacket = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer sOB = new DralaTec.COutputBuffer(sPacket);

		sOB.WriteVariant64(a_missionTID);
		sOB.WriteVariant64(a_gainNoticeOption);

		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.CSG_FINISHQUEST_REQ, sOB.Length(), sPacket);
	}

	/// <summary>
	/// The tab toggle is reset before the base back handling, so the screen starts from the first
	/// tab when reopened. Alarms are refreshed so their indicators match any claims made here.
	/// </summary>
	public override void OnBackButton()
	{
		ResetTab();
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();

		base.OnBackButton();
	}

	/// <summary>
	/// Uses the list for m_CurSelectedTab and sends one finish request, with option 0, for each
	/// mission in state 2. For example, states [2, 1, 2] send two requests, for the first and third
	/// missions.
	/// </summary>
	public void OnClick_g14_1_2_4_TakeAllBtn()
	{
		List<long> QuestList = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetMissionQuestTIDList((MissionRepeatType)m_CurSelectedTab);
		if (0 <= QuestList.Count)
		{
			bool IsClear = false;

			int nCnt = QuestList.Count;
			for (int i = 0; i < nCnt; ++i)
			{
				long pState = GetChallengeQuestState(QuestList[i]);
				if (pState == 2)
				{
					RequestGainQuest(QuestList[i], 0);
					IsClear = true;
				}
			}
		}
	}

	// QuestState Tab
	private void OnChange_g14_1_2_2_Tabs(int a_Param, GameObject a_GO)
	{
		// Toggle events fire when a tab turns on and when it turns off, so only the turning-on
		// case acts. The grid is rebuilt from a_Param itself. m_CurSelectedTab must be set before
		// SendMsg, because the reset-time label callback reads it.
		if (null != a_GO)
		{
			UIToggle pToggle = a_GO.GetComponent<UIToggle>();
			if (null != pToggle)
			{
				if (pToggle.value == true)
				{
					m_IsTapChanged = true;
					RefreshGrid(a_Param);
					m_CurSelectedTab = (long)a_Param;
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g14_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g14_1_2_3_1_Value");
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the grid for whichever tab is stored in m_CurSelectedTab.
	/// </summary>
	public void RefreshGrid()
	{
		RefreshGrid(m_CurSelectedTab);
	}

	private void RefreshGrid(long a_Option)
	{
		// Values outside 0 to 4 are ignored. Each case passes its own number as the grid key, so
		// the key UpdateGridControls receives always equals the tab index.
		if ((0 <= a_Option) && (4 >= a_Option))
		{
			switch (a_Option)
			{
				case 0:
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g14_1", "g14_1_2_1_1_Grid", 0L);
					break;
				case 1:
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g14_1", "g14_1_2_1_1_Grid", 1L);
					break;
				case 2:
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g14_1", "g14_1_2_1_1_Grid", 2L);
					break;
				case 3:
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g14_1", "g14_1_2_1_1_Grid", 3L);
					break;
				case 4:
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g14_1", "g14_1_2_1_1_Grid", 4L);
					break;
			}
		}
	}

	/// <summary>
	/// The three currency icons return fixed image names and ignore every argument.
	/// </summary>
	private string Onxxx_GoldIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1012;
	}

	/// <summary>
	/// A negative gold value gives an empty label. The N0 format adds group separators for the
	/// current culture, so 1234567 shows as "1,234,567" in English cultures.
	/// </summary>
	private string Onxxx_GoldLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;
		long gold = CSPlayer.Instance.GetMyGold();
		if (-1 < gold)
		{
			rt = string.Format("{0:N0}", gold);
		}
		return rt;
	}

	private string Onxxx_SilverIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1011;
	}

	private string Onxxx_SilverLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;
		long silver = CSPlayer.Instance.GetMySilver();
		if (-1 < silver)
		{
			rt = string.Format("{0:N0}", silver);
		}
		return rt;
	}

	private string Onxxx_OrderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1010;
	}

	/// <summary>
	/// When order is non-negative, the label's layout is set first: width 89 at y -2 when order is
	/// at or above the maximum, otherwise width 53 at y 6. The text returned is always
	/// GetString_AllOrder, whatever the order value.
	/// </summary>
	private string Onxxx_OrderLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		long order = CSPlayer.Instance.GetMyOrder();
		if (-1 < order)
		{
			UILabel pLabel = cgo.GetComponent<UILabel>();
			if (order >= CSPlayer.Instance.GetMaxOrder())
			{
				pLabel.width = 89;
				Vector3 localPos = cgo.transform.localPosition;
				localPos.y = -2.0f;
				cgo.transform.localPosition = localPos;
			}
			else
			{
				pLabel.width = 53;
				Vector3 localPos = cgo.transform.localPosition;
				localPos.y = 6.0f;
				cgo.transform.localPosition = localPos;
			}
		}

		return CSPlayer.Instance.GetString_AllOrder();
	}

	/// <summary>
	/// Every refresh of this control restarts the countdown coroutine. Stopping it by name first
	/// keeps a single loop writing to the label. The label text is written by the coroutine, not by
	/// the returned string.
	/// </summary>
	private string Onxxx_OrderUpdateLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		StopCoroutine("OnUpdateOrderTimeCoroutine");
		StartCoroutine("OnUpdateOrderTimeCoroutine", cgo);

		return string.Empty;
	}

	private string Onxxx_g14_1_1_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG14_1__1");
	}

	/// <summary>
	/// States 1 and 2 share one background, state 5 uses another, and any other state gives an
	/// empty name.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long state = GetChallengeQuestState(keyValue);
			if (state == 2)
			{
				rt = CSReadOnly.DEF_NAME_UI_1034;
			}
			else if (state == 1)
			{
				rt = CSReadOnly.DEF_NAME_UI_1034;
			}
			else if (state == 5)
			{
				rt = CSReadOnly.DEF_NAME_UI_1035;
			}
		}
		return rt;
	}

	/// <summary>
	/// The colour is reset to white first, so a reused row does not keep the yellow from an earlier
	/// state-1 mission. State 1 picks its text by whether the mission has a hotkey.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_0_1_State(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 완료/진행중
		string rt = string.Empty;

		if (0 < keyValue)
		{
			UILabel pLabel = cgo.GetComponent<UILabel>();
			if (null != pLabel)
			{
				pLabel.color = CSReadOnly.COLOR_RGBA_WHITE;
				long state = GetChallengeQuestState(keyValue);
				if (state == 2)
				{
					rt = CSUtils.GetLocalString("CSG14_1__2");
				}
				else if (state == 1)
				{
					pLabel.color = CSReadOnly.COLOR_RGBA_YELLOW_DARK;
					if (IsEnableHotKey(keyValue) == true)
					{
						rt = CSUtils.GetLocalString("CSG14_1__19");
					}
					else
					{
						rt = CSUtils.GetLocalString("CSG14_1__3");
					}
				}
				else if (state == 5)
				{
					rt = CSUtils.GetLocalString("CSG14_1__4");
				}
				else if (state == 4)
				{
					// States 4 and 3 show fixed English text instead of a localized key. Any state
					// not listed leaves the label empty.
					rt = "Postpone";
				}
				else if (state == 3)
				{
					rt = "Failed";
				}
			}
		}
		return rt;
	}

	/// <summary>
	/// The "(current/goal)" text appears only for states 1 and 2, in white or dark yellow. Other
	/// states give an empty string.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_0_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			UILabel pLabel = cgo.GetComponent<UILabel>();
			if (null != pLabel)
			{
				long state = GetChallengeQuestState(keyValue);
				if (state == 2)
				{
					rt = GetQuestComCount(keyValue);
					pLabel.color = CSReadOnly.COLOR_RGBA_WHITE;
				}
				else if (state == 1)
				{
					rt = GetQuestComCount(keyValue);
					pLabel.color = CSReadOnly.COLOR_RGBA_YELLOW_DARK;
				}
			}
		}

		return rt;
	}


	/// <summary>
	/// The slider is set to current count divided by goal count; for example, 3 of 10 gives 0.3.
	/// Both helpers return -1 when they find no data.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_0_3_Progress(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (0 < keyValue)
		{
			UISlider pSlider = cgo.GetComponent<UISlider>();
			long GoalCount = GetQuestGoalCount(keyValue);
			long CurCount = GetQuestCurrCount(keyValue);
			float value = ((float)CurCount / (float)GoalCount);
			if (null != pSlider)
			{
				pSlider.value = value;
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// State 5 gets one localized string, and every other state of a positive TID gets the other.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_0_1_Complete(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 완료 
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long state = GetChallengeQuestState(keyValue);
			if (state == 5)
			{
				rt = CSUtils.GetLocalString("CSG14_1__5");
			}
			else
			{
				rt = CSUtils.GetLocalString("CSG14_1__6");
			}
		}

		return rt;
	}

	/// <summary>
	/// Always returns the same image name. The sprite is shown only for state 5 and is hidden for
	/// any other state or for a non-positive key.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_5_CompleteIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;

		rt = "LOCALIZE_UI_1019";

		bool state = false;
		if (0 < keyValue)
		{
			long pState = GetChallengeQuestState(keyValue);
			if (pState == 5)
			{
				state = true;
			}
			else
			{
				state = false;
			}
		}

		UISprite pSprite = cgo.GetComponent<UISprite>();
		if (state == true)
		{
			pSprite.enabled = true;
		}
		else
		{
			pSprite.enabled = false;
		}
		return rt;
	}

	/// <summary>
	/// Follows the same visibility rule as the complete icon, shown only in state 5, but sets no
	/// image.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_6_CompleteMask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		bool state = false;
		if (0 < keyValue)
		{
			long pState = GetChallengeQuestState(keyValue);
			if (pState == 5)
			{
				state = true;
			}
			else
			{
				state = false;
			}
		}

		UISprite pSprite = cgo.GetComponent<UISprite>();
		if (state == true)
		{
			pSprite.enabled = true;
		}
		else
		{
			pSprite.enabled = false;
		}

		return string.Empty;
	}

	/// <summary>
	/// Picks the row background by state: states 1 and 2 share one image, state 5 uses another.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long state = GetChallengeQuestState(keyValue);
			if (state == 2)
			{
				rt = CSReadOnly.DEF_NAME_UI_1399;
			}
			else if (state == 1)
			{
				rt = CSReadOnly.DEF_NAME_UI_1399;
			}
			else if (state == 5)
			{
				rt = CSReadOnly.DEF_NAME_UI_1400;
			}
		}
		return rt;
	}

	/// <summary>
	/// Every row with a positive TID gets the same icon.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			rt = CSReadOnly.DEF_NAME_UI_1347;
		}
		return rt;
	}

	/// <summary>
	/// State 2 and state 5 use different flag backgrounds. State 1 and other states give no image.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_1_2_FlagBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long state = GetChallengeQuestState(keyValue);
			if (state == 2)
			{
				rt = CSReadOnly.DEF_NAME_UI_1402;
			}
			else if (state == 1)
			{
				rt = string.Empty;
			}
			else if (state == 5)
			{
				rt = CSReadOnly.DEF_NAME_UI_1401;
			}
		}
		return rt;
	}

	/// <summary>
	/// Both state 2 and state 5 show the same "CLEAR!" text.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_1_2_Flag(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// 완료 
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long state = GetChallengeQuestState(keyValue);
			if (state == 2)
			{
				rt = "CLEAR!";
			}
			else if (state == 1)
			{
				rt = string.Empty;
			}
			else if (state == 5)
			{
				rt = "CLEAR!";
			}
		}
		return rt;
	}

	/// <summary>
	/// Looks up the mission title by TID in the Const_Mission table. The description callback below
	/// reads MISSION_DESC the same way.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_2_Subject(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			rt = CSVDataParser.Instance.GetKoreanName(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_STRING", keyValue);
		}
		return rt;
	}

	private string Onxxx_g14_1_2_1_1_1_3_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			rt = CSVDataParser.Instance.GetKoreanName(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_DESC", keyValue);
		}
		return rt;
	}

	/// <summary>
	/// The reward slot is pressable only if the mission has a positive item, money type or
	/// commander reward. Existing tooltip events on the control are removed first, so a repeated
	/// refresh of a reused row registers a single press/release pair.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_4_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		string rt = string.Empty;

		if (0 < keyValue)
		{
			long pState = GetChallengeQuestState(keyValue);

			long pItem = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_ITEM", keyValue);
			long pMoney_Type = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_TYPE", keyValue);
			long pComander = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_COMMANDER", keyValue);
			if ((0 < pItem) || (0 < pMoney_Type) || (0 < pComander))
			{
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);

				TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, true);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
			}
		}
		return rt;
	}

	/// <summary>
	/// Opens the popup for one reward, in priority order: money type, then item, then commander.
	/// This is the same order the reward icon uses. For money, types 20, 10 and 40 each pick their
	/// own localized text; any other type sets empty text.
	/// </summary>
	private void OnPressSelectUI(GameObject a_GO, long a_MissionTID)
	{
		long pItem = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_ITEM", a_MissionTID);
		long pMoney_Type = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_TYPE", a_MissionTID);
		long pComander = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_COMMANDER", a_MissionTID);

		if (0 < pMoney_Type)
		{
			CSS4_1 uiController = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
			if (null != uiController)
			{
				string text = string.Empty;

				if (pMoney_Type == 20)
				{
					text = CSUtils.GetLocalString("Money_Par_20");
				}
				else if (pMoney_Type == 10)
				{
					text = CSUtils.GetLocalString("Money_Par_10");
				}
				else if (pMoney_Type == 40)
				{
					text = CSUtils.GetLocalString("Money_Par_40");
				}

				uiController.SetText(text);
			}
		}
		else if (0 < pItem)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0L, pItem);
		}
		else if (0 < pComander)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0L, pComander);
		}
	}

	/// <summary>
	/// Closes whichever of the three reward popups is open. The index argument is not used.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}

	/// <summary>
	/// Uses the same priority as OnPressSelectUI. A mission with both a money type and an item
	/// shows the money icon.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_4_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long pItem = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_ITEM", keyValue);
			long pMoney_Type = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_TYPE", keyValue);
			long pCommander = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_COMMANDER", keyValue);

			if (0 < pMoney_Type)
			{
				rt = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)pMoney_Type);
			}
			else if (0 < pItem)
			{
				rt = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", pItem);
			}
			else if (0 < pCommander)
			{
				rt = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", pCommander);
			}
		}
		return rt;
	}

	/// <summary>
	/// Shows the money amount when there is a money type, otherwise the item count. A value of zero
	/// or less gives an empty label, and commander rewards get no number.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_4_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long pItem = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_ITEM", keyValue);
			long pMoney_Type = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_TYPE", keyValue);
			if (0 < pMoney_Type)
			{
				long pMoney = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_AMOUNT", keyValue);
				if (0 >= pMoney)
				{
					rt = string.Empty;
				}
				else
				{
					rt = string.Format("{0:N0}", pMoney);
				}
			}
			else if (0 < pItem)
			{
				long pItemCount = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_ITEM_COUNT", keyValue);
				if (0 >= pItemCount)
				{
					rt = string.Empty;
				}
				else
				{
					rt = string.Format("{0:N0}", pItemCount);
				}
			}
		}

		return rt;
	}

	/// <summary>
	/// The sprite is cleared and any existing TweenAlpha removed first, so a reused row loses the
	/// earlier effect. Only money type 10 gets the sprite and a looping fade from alpha 0 to 1.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_4_1_3_Cursor(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		TSingleton<CSUtilManager>.Instance.SetUISprite(cgo, string.Empty);

		TweenAlpha pTweenAlpha = cgo.GetComponent<TweenAlpha>();
		if (null != pTweenAlpha)
		{
			GameObject.DestroyObject(pTweenAlpha);
		}

		if (0 < keyValue)
		{
			long pMoney_Type = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_TYPE", keyValue);
			if (10 == (int)pMoney_Type)
			{
				TSingleton<CSUtilManager>.Instance.SetUISprite(cgo, "Achievement_1009");
				pTweenAlpha = cgo.AddComponent<TweenAlpha>();
				if (null != pTweenAlpha)
				{
					pTweenAlpha.from = 0.0f;
					pTweenAlpha.to = 1.0f;
					pTweenAlpha.style = UITweener.Style.Loop;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The grade grid is updated only while the control is active in the hierarchy.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_4_1_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (cgo.activeInHierarchy)
		{
			TSingleton<CSUIManagerUtils>.Instance.UpdateItemGradeGrid(cgo, keyValue);
		}

		return string.Empty;
	}

	/// <summary>
	/// States 1 and 2 share one image, state 5 uses another, and any other state gives an empty
	/// name.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_4_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long pState = GetChallengeQuestState(keyValue);
			if (pState == 2)
			{
				rt = CSReadOnly.DEF_NAME_UI_1397;
			}
			else if (pState == 1)
			{
				rt = CSReadOnly.DEF_NAME_UI_1397;
			}
			else if (pState == 5)
			{
				rt = CSReadOnly.DEF_NAME_UI_1398;
			}
		}
		return rt;
	}

	/// <summary>
	/// Passes the money type to the icon lookup even when it is zero or less, since there is no
	/// positive check here.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_4_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long pMoney_Type = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_TYPE", keyValue);
			rt = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)pMoney_Type);
		}

		return rt;
	}

	/// <summary>
	/// Only an amount of exactly 0 is blanked. A negative amount is still formatted, for example
	/// "-5", whereas the first reward value blanks anything at zero or below.
	/// </summary>
	private string Onxxx_g14_1_2_1_1_1_4_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		if (0 < keyValue)
		{
			long pMoney = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_REWARD_MONEY_AMOUNT", keyValue);
			if (0 == pMoney)
			{
				rt = string.Empty;
			}
			else
			{
				rt = string.Format("{0:N0}", pMoney);
			}
		}
		return rt;
	}

	/// <summary>
	/// This callback and the nine after it each return a fixed localized string for the tab labels,
	/// two per tab root, and ignore their arguments.
	/// </summary>
	private string Onxxx_g14_1_2_2_1_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__7");

		return rt;
	}

	private string Onxxx_g14_1_2_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__8");

		return rt;
	}

	private string Onxxx_g14_1_2_2_2_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__9");

		return rt;
	}

	private string Onxxx_g14_1_2_2_2_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__10");

		return rt;
	}

	private string Onxxx_g14_1_2_2_3_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__11");

		return rt;
	}

	private string Onxxx_g14_1_2_2_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__12");

		return rt;
	}

	private string Onxxx_g14_1_2_2_4_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__13");

		return rt;
	}

	private string Onxxx_g14_1_2_2_4_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__14");

		return rt;
	}

	private string Onxxx_g14_1_2_2_5_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__15");

		return rt;
	}

	private string Onxxx_g14_1_2_2_5_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__16");

		return rt;
	}

	private string Onxxx_g14_1_2_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		// Only Day, Week and Month tabs show a reset time followed by a localized suffix; any
		// other tab shows an empty label. The timer and tab changes refresh this label.
		MissionRepeatType type = (MissionRepeatType)m_CurSelectedTab;
		if ((type == MissionRepeatType.Type_Day) ||
			(type == MissionRepeatType.Type_Week) ||
			(type == MissionRepeatType.Type_Month))
		{
			rt = TSingleton<CSTimeManager>.Instance.GetString_Time_Missin(type) + CSUtils.GetLocalString("CSG14_1__17");
		}
		return rt;
	}

	private string Onxxx_g14_1_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rt = string.Empty;

		rt = CSUtils.GetLocalString("CSG14_1__18");

		return rt;
	}

	// QuestUI 
	public void ResetTab()
	{
		// Turns on the first tab's toggle, looked up through the prefab manager under "g14_1"
		// rather than through this controller.
		TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g14_1", "g14_1_2_2_1_0_BG").GetComponent<UIToggle>().value = true;
	}

	/// <summary>
	/// Turns on the toggle for the given type, then calls the tab handler directly with (int)type
	/// as the tab index. That is the same cast used elsewhere between tab index and
	/// MissionRepeatType.
	/// </summary>
	public void OnSelectTab(MissionRepeatType type)
	{
		// Type_NONE returns before any toggle is touched.
		if (type == MissionRepeatType.Type_NONE) return;

		GameObject pTab = null;

		if (type == MissionRepeatType.Type_Day)
		{
			pTab = GetGameObject("g14_1_2_2_1_0_BG");
		}
		else if (type == MissionRepeatType.Type_Week)
		{
			pTab = GetGameObject("g14_1_2_2_2_0_BG");
		}
		else if (type == MissionRepeatType.Type_Month)
		{
			pTab = GetGameObject("g14_1_2_2_3_0_BG");
		}
		else if (type == MissionRepeatType.Type_Free)
		{
			pTab = GetGameObject("g14_1_2_2_4_0_BG");
		}
		else if (type == MissionRepeatType.Type_Event)
		{
			pTab = GetGameObject("g14_1_2_2_5_0_BG");
		}

		UIToggle pToggle = pTab.GetComponent<UIToggle>();
		pToggle.value = true;
		OnChange_g14_1_2_2_Tabs((int)type, pTab);
	}

	// Quest 
	public void SelectUpdatedTab()
	{
		// Checks indices 0 to 3 in order and selects the first one with an alarm condition. For
		// example, conditions on 1 and 3 select 1. If none is set, it falls back to Day. Index 4
		// is not checked here.
		for (int i = 0; i < 4; ++i)
		{
			bool state = TSingleton<CSAlarmManager>.Instance.IsMissionCondition((MissionRepeatType)i);
			if (state == true)
			{
				OnSelectTab((MissionRepeatType)i);
				return;
			}
		}
		OnSelectTab(MissionRepeatType.Type_Day);
	}

	private void SetChallengeQuestToggle(NGUIGridBuilder a_GridBuilder, List<long> a_QuestList)
	{
		// For each row found by mission TID, sets the button sprite and whether it is enabled.
		// State 2 is enabled; states 1 and 5 are disabled. Rows with other states, or rows not
		// found, are left unchanged.
		for (int i = 0; i < a_QuestList.Count; ++i)
		{
			GameObject pObj = a_GridBuilder.GetChildByKeyValue(a_QuestList[i]);
			if (null != pObj)
			{
				long state = GetChallengeQuestState(a_QuestList[i]);
				if (state == 2)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(pObj, CSReadOnly.DEF_NAME_UI_1552, true);
				}
				else if (state == 1)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(pObj, CSReadOnly.DEF_NAME_UI_1553, false);
				}
				else if (state == 5)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(pObj, CSReadOnly.DEF_NAME_UI_1554, false);
				}
			}
		}
	}

	/// <summary>
	/// All state checks on this screen go through this method. It returns 0 when the TID is not
	/// positive or the nation or quest record is missing.
	/// </summary>
	private long GetChallengeQuestState(long a_QuestTID)
	{
		long rt = 0;

		if (0 < a_QuestTID)
		{
			LanvoTra.PlayerData.Nation a_NationInfo = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation();
			if (null != a_NationInfo)
			{
				LanvoTra.PlayerData.QuestIng pQuestIng = a_NationInfo.GetQuestIng(a_QuestTID);
				if (null != pQuestIng)
				{
					// An out argument must be assigned by the callee, so once GetData is called,
					// the initial 0 no longer survives.
					pQuestIng.GetData(807L, out rt);
				}
			}
		}

		return rt;
	}

	private bool IsEnableHotKey(long a_MissionTID)
	{
		bool rt = false;

		if (0 < a_MissionTID)
		{
			// A mission has a hotkey only when MISSION_HOTKEY_TYPE is positive. OnOpenHotKeyUI
			// uses the same test.
			long pHotKeyType = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_HOTKEY_TYPE", a_MissionTID);
			if (0 < pHotKeyType)
			{
				rt = true;
			}
		}

		return rt;
	}

	// HotKey UI 
	public void OnOpenHotKeyUI(long a_MissionTID)
	{
		// Finds the target control in the prefab named by the mission's CSV row, opening that
		// prefab if no manager for it exists yet. If the control is found, it opens c7_7 and hands
		// it the target.
		if (0 < a_MissionTID)
		{
			long pHotKeyType = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_HOTKEY_TYPE", a_MissionTID);
			if (0 < pHotKeyType)
			{
				Transform pTarget = null;

				string pPrefabName = CSVDataParser.Instance.GetCSVData("Mission", "MISSION_HOTKEY_PREFAB", a_MissionTID);
				string pControlName = CSVDataParser.Instance.GetCSVData("Mission", "MISSION_HOTKEY_CONTROL", a_MissionTID);

				UIManager2 pManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(pPrefabName);
				if (null != pManager)
				{
					pManager.GetUIGameObject(pControlName, out pTarget);
				}
				else
				{
					pManager = TSingleton<UIPrefabManager>.Instance.UIOpen(pPrefabName);
					if (null != pManager)
					{
						pManager.GetUIGameObject(pControlName, out pTarget);
					}
				}

				if (null != pTarget)
				{
					pManager = TSingleton<UIPrefabManager>.Instance.UIOpen("c7_7");
					if (null != pManager)
					{
						((CSC7_7)pManager).OnOpenUI(pTarget);
					}
				}
			}
		}

		// This screen is deleted on every path, including a non-positive TID, no hotkey type, or
		// no target found.
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	private string GetQuestComCount(long a_QuestTID)
	{
		// Returns "(current/goal)" for a mission. The goal is QUEST_GOAL_RESOURCE_AMOUNT when that
		// is positive, otherwise QUEST_GOAL_COUNT. For example, current 1500 with count 1 and
		// resource 5000 gives "(1,500/5,000)". A missing record gives an empty string.
		if (0 < a_QuestTID)
		{
			long pQuestCount = 0;
			LanvoTra.PlayerData.Nation a_NationInfo = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation();
			if (null != a_NationInfo)
			{
				LanvoTra.PlayerData.QuestIng pQuestIng = a_NationInfo.GetQuestIng(a_QuestTID);
				if (null != pQuestIng)
				{
					pQuestIng.GetData(811L, out  pQuestCount);

					long pQuestGoalTID = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_GOAL", a_QuestTID);

					long pQuestGoalCount = CSVDataParser.Instance.GetCSVIntData("QuestGoal", "QUEST_GOAL_COUNT", pQuestGoalTID);
					long pResourceGoalCount = CSVDataParser.Instance.GetCSVIntData("QuestGoal", "QUEST_GOAL_RESOURCE_AMOUNT", pQuestGoalTID);

					if (0 < pResourceGoalCount)
					{
						pQuestGoalCount = pResourceGoalCount;
					}
					return string.Format("({0:N0}/{1:N0})", pQuestCount, pQuestGoalCount);
				}
			}
		}

		return string.Empty;
	}

	private long GetQuestGoalCount(long a_QuestTID)
	{
		// Uses the same goal rule as GetQuestComCount, and returns -1 only when the TID is not
		// positive.
		long rt = -1;

		if (0 < a_QuestTID)
		{
			long pQuestGoalTID = CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_GOAL", a_QuestTID);

			rt = CSVDataParser.Instance.GetCSVIntData("QuestGoal", "QUEST_GOAL_COUNT", pQuestGoalTID);
			long pResourceGoalCount = CSVDataParser.Instance.GetCSVIntData("QuestGoal", "QUEST_GOAL_RESOURCE_AMOUNT", pQuestGoalTID);

			if (0 < pResourceGoalCount)
			{
				rt = pResourceGoalCount;
			}
		}

		return rt;
	}

	private long GetQuestCurrCount(long a_QuestTID)
	{
		// The -1 is kept only when GetData is never called, that is, for a non-positive TID or a
		// missing nation or quest record.
		long rt = -1;

		if (0 < a_QuestTID)
		{
			LanvoTra.PlayerData.Nation a_NationInfo = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation();
			if (null != a_NationInfo)
			{
				LanvoTra.PlayerData.QuestIng pQuestIng = a_NationInfo.GetQuestIng(a_QuestTID);
				if (null != pQuestIng)
				{
					pQuestIng.GetData(811L, out rt);
				}
			}
		}

		return rt;
	}

	/// <summary>
	/// Called once a second from OnMsg2's InvokeRepeating. It asks the screen to refresh only the
	/// reset-time label.
	/// </summary>
	private void OnTimerEvent()
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g14_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g14_1_2_3_1_Value");
	}

	IEnumerator OnUpdateOrderTimeCoroutine(GameObject a_GO)
	{
		// Once a second, while order is below the maximum, writes the command's rest-time string,
		// passed through FirstNextSTR, into the label. When the maximum is reached, or the command
		// is missing, the label is cleared and the coroutine ends.
		if (null != a_GO)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (null != a_Label)
			{
				long userCommandUID = 31L;
				LanvoTra.PlayerData.UserCommand pCommand = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetUserCommand(userCommandUID);
				if (null != pCommand)
				{
					while (true)
					{
						if (false == IsMaxOrder())
						{
							string pTime = pCommand.GetRestTimeSTR();
							a_Label.text = CSUtilManager.FirstNextSTR(pTime, ":");
						}
						else
						{
							break;
						}

						yield return new WaitForSeconds(1.0f);
					}
				}

				a_Label.text = string.Empty;
			}
		}

		yield return null;
	}

	private bool IsMaxOrder()
	{
		// A negative order counts as not at maximum, so the countdown keeps running.
		bool rt = false;

		long nCurOrder = CSPlayer.Instance.GetMyOrder();
		if (0 <= nCurOrder)
		{
			if (nCurOrder >= CSPlayer.Instance.GetMaxOrder())
			{
				rt = true;
			}

		}
		return rt;
	}

	/// <summary>
	/// Moves both order labels along Y to -4 and -18 when a_IsMove is true, or to -10 and -24
	/// otherwise, using the linear ease and zero times passed to MoveToY.
	/// </summary>
	private void OnUpdateOrderPosition(bool a_IsMove)
	{
		GameObject pObj = GetGameObject("g14_1_1_1_2_2_Label");
		if (null != pObj)
		{
			if (true == a_IsMove)
			{
				TSingleton<CSActionManager>.Instance.MoveToY(pObj, -0x4, 0.0f, 0.0f, true, iTween.EaseType.linear);
			}
			else
			{
				TSingleton<CSActionManager>.Instance.MoveToY(pObj, -0xA, 0.0f, 0.0f, true, iTween.EaseType.linear);
			}
		}

		pObj = GetGameObject("g14_1_1_1_2_4_Label");
		if (null != pObj)
		{
			if (true == a_IsMove)
			{
				TSingleton<CSActionManager>.Instance.MoveToY(pObj, -0x12, 0.0f, 0.0f, true, iTween.EaseType.linear);
			}
			else
			{
				TSingleton<CSActionManager>.Instance.MoveToY(pObj, -0x18, 0.0f, 0.0f, true, iTween.EaseType.linear);
			}
		}
	}

	/// <summary>
	/// Does nothing unless the object has both a TweenScale and a UISprite. Turning it off also
	/// puts the scale back to tween.from, so the next enable starts from the start scale.
	/// </summary>
	void UpdateNotify(GameObject go, bool isOn)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null) return;
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite == null) return;

		if (isOn)
		{
			sprite.enabled = true;
			tween.enabled = true;
		}
		else
		{
			sprite.enabled = false;
			tween.enabled = false;
			tween.transform.localScale = tween.from;
		}
	}

	public void InitUI()
	{
		// The grid is first built for tab 0, then SelectUpdatedTab may switch to the first tab
		// with an alarm condition. The title and top HUD are set last.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g14_1", "g14_1_2_1_1_Grid", 0L);
		SelectUpdatedTab();
		string title = CSUtils.GetLocalString("CSG14_1__1");
		SetTitle(title);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}
}
