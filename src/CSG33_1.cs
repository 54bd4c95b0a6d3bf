/*
 * Drives a three-level replay browser with three linked grids: a top-level list, a list filtered
 * by the top-level pick, and a list filtered by both picks. UpdateGridControls fills each grid
 * from a TID list, storing the row index as the key and the TID as par1. Row callbacks and click
 * handlers turn a row index back into a TID. The three m_SelectTID fields are the shared selection
 * state. A click on an upper grid resets the picks below it to the first entry and asks for the
 * lower grids and the right-hand panel to be redrawn. The replay button opens the "g33_2" UI for
 * the most specific TID that is selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG33_1 : CSHUDController
{
	/// <summary>
	/// Set in UpdateGridControls when the matching grid object is built, and null until then; the
	/// row callbacks and highlight helpers check for null before using them.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder1;
	private NGUIGridBuilder m_GridBuilder2;
	private NGUIGridBuilder m_GridBuilder3;

	/// <summary>
	/// Selected TIDs for the three grid levels. The constructor sets each to
	/// CSReadOnly.DEF_BASE_VALUE, and OnOpenUI tests for that value to decide whether to load the
	/// default pick. Clicks, OnOpenUI and the replay button read and write these fields.
	/// </summary>
	private long m_SelectTID1;
	private long m_SelectTID2;
	private long m_SelectTID3;

	public CSG33_1()
	{
		m_SelectTID1 = CSReadOnly.DEF_BASE_VALUE;
		m_SelectTID2 = CSReadOnly.DEF_BASE_VALUE;
		m_SelectTID3 = CSReadOnly.DEF_BASE_VALUE;
	}

	/// <summary>
	/// Hands cleanup to the base class's Release when the object is destroyed.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Does the base back handling first, then switches back to the previous background sound,
	/// undoing the BGM that OnOpenUI started.
	/// </summary>
	public override void OnBackButton()
	{
		base.OnBackButton();
		TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();
	}

	/// <summary>
	/// Binds each control name to the callback that fills it. Name or image callbacks set
	/// a_ResultType to StringName or ImageName, and the Deco callbacks set the sprite themselves
	/// and return None. Button events are wired last, through InitButtonHandler.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g33_1_1_2_1_1_Icon", Onxxx_g3_1_1_2_1_1_Icon);
		SpecialControlHandler.Add("g33_1_1_2_1_2_Label", Onxxx_g3_1_1_2_1_2_Label);
		SpecialControlHandler.Add("g33_1_1_2_2_1_Icon", Onxxx_g3_1_1_2_2_1_Icon);
		SpecialControlHandler.Add("g33_1_1_2_2_2_Label", Onxxx_g3_1_1_2_2_2_Label);
		SpecialControlHandler.Add("g33_1_1_2_3_1_Icon", Onxxx_g3_1_1_2_3_1_Icon);
		SpecialControlHandler.Add("g33_1_1_2_3_2_Label", Onxxx_g3_1_1_2_3_2_Label);
		SpecialControlHandler.Add("g33_1_1_5_MessageBtn", Onxxx_OnRegisterAlarm);
		SpecialControlHandler.Add("g33_1_1_6_Title", Onxxx_g3_1_1_6_Title);
		SpecialControlHandler.Add("g33_1_2_1_1_1_1_0_1_Name", Onxxx_g33_1_2_1_1_1_1_0_1_Name);
		SpecialControlHandler.Add("g33_1_2_1_1_1_1_0_2_Lock", Onxxx_g33_1_2_1_1_1_1_0_2_Lock);
		SpecialControlHandler.Add("g33_1_2_1_1_1_1_0_3_Num", Onxxx_g33_1_2_1_1_1_1_0_3_Num);
		SpecialControlHandler.Add("g33_1_2_1_1_1_1_0_4_Deco", Onxxx_g33_1_2_1_1_1_1_0_4_Deco);
		SpecialControlHandler.Add("g33_1_2_1_1_1_1_0_5_Deco", Onxxx_g33_1_2_1_1_1_1_0_5_Deco);
		SpecialControlHandler.Add("g33_1_2_1_2_1_1_0_1_Name", Onxxx_g33_1_2_1_2_1_1_0_1_Name);
		SpecialControlHandler.Add("g33_1_2_1_2_1_1_0_2_Lock", Onxxx_g33_1_2_1_2_1_1_0_2_Lock);
		SpecialControlHandler.Add("g33_1_2_1_2_1_1_0_3_Deco", Onxxx_g33_1_2_1_2_1_1_0_3_Deco);
		SpecialControlHandler.Add("g33_1_2_1_2_1_1_0_4_Deco", Onxxx_g33_1_2_1_2_1_1_0_4_Deco);
		SpecialControlHandler.Add("g33_1_2_1_3_1_1_0_1_Name", Onxxx_g33_1_2_1_3_1_1_0_1_Name);
		SpecialControlHandler.Add("g33_1_2_1_3_1_1_0_2_Lock", Onxxx_g33_1_2_1_3_1_1_0_2_Lock);
		SpecialControlHandler.Add("g33_1_2_1_3_1_1_0_3_Deco", Onxxx_g33_1_2_1_3_1_1_0_3_Deco);
		SpecialControlHandler.Add("g33_1_2_1_3_1_1_0_4_Deco", Onxxx_g33_1_2_1_3_1_1_0_4_Deco);
		SpecialControlHandler.Add("g33_1_2_2_1_1_Icon", Onxxx_g33_1_2_2_1_1_Icon);
		SpecialControlHandler.Add("g33_1_2_2_1_2_1_Name", Onxxx_g33_1_2_2_1_2_1_Name);
		SpecialControlHandler.Add("g33_1_2_2_1_3_1_Name", Onxxx_g33_1_2_2_1_3_1_Name);
		SpecialControlHandler.Add("g33_1_2_2_1_4_1_Name", Onxxx_g33_1_2_2_1_4_1_Name);
		SpecialControlHandler.Add("g33_1_2_2_1_5_1_Name", Onxxx_g33_1_2_2_1_5_1_Name);
		SpecialControlHandler.Add("g33_1_2_2_2_2_Desc", Onxxx_g33_1_2_2_2_2_Desc);
		InitButtonHandler();
	}

	/// <summary>
	/// Adds no handling of its own and passes every message to the base class.
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	/// <summary>
	/// Called when a grid object is built or refreshed. The object's name picks which of the three
	/// grids to fill. Each row gets SortingData2 with KeyValue equal to its index and par1 equal to
	/// the TID, so later lookups by row index through GetSortData_Par1 return that TID.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if(a_GridBuilder != null)
		{
			// Rebuilding happens in place: InitDataWithoutDelete resets the data, and rows are
			// added in list order before AddMakeTable builds the table.
			if(a_GO.name == "g33_1_2_1_1_1_Grid")
			{
				m_GridBuilder1 = a_GridBuilder;
				m_GridBuilder1.InitDataWithoutDelete(this);
				// This list depends on the current or default top-level selection only for grids 2
				// and 3, so those grids must be rebuilt after the selection changes.
				List<long> tList = GetGridBuilderTIDList1();
				for(int i = 0; i < tList.Count; i++)
				{
					LanvoTra.SortingData2 tSortingData = new LanvoTra.SortingData2();
					tSortingData.KeyValue = i;
					tSortingData.par1 = tList[i];
					m_GridBuilder1.AddData(i, tSortingData);
				}
				m_GridBuilder1.AddMakeTable(this);
			}
			else if(a_GO.name == "g33_1_2_1_2_1_Grid")
			{
				m_GridBuilder2 = a_GridBuilder;
				m_GridBuilder2.InitDataWithoutDelete(this);
				List<long> tList = GetGridBuilderTIDList2();
				for(int i = 0; i < tList.Count; i++)
				{
					LanvoTra.SortingData2 tSortingData = new LanvoTra.SortingData2();
					tSortingData.KeyValue = i;
					tSortingData.par1 = tList[i];
					m_GridBuilder2.AddData(i, tSortingData);
				}
				m_GridBuilder2.AddMakeTable(this);
			}
			else if(a_GO.name == "g33_1_2_1_3_1_Grid")
			{
				m_GridBuilder3 = a_GridBuilder;
				m_GridBuilder3.InitDataWithoutDelete(this);
				List<long> tList = GetGridBuilderTIDList3();
				for(int i = 0; i < tList.Count; i++)
				{
					LanvoTra.SortingData2 tSortingData = new LanvoTra.SortingData2();
					tSortingData.KeyValue = i;
					tSortingData.par1 = tList[i];
					m_GridBuilder3.AddData(i, tSortingData);
				}
				m_GridBuilder3.AddMakeTable(this);
			}
			// These run for any grid name. Highlighting has to come after the table is made,
			// because OnUpdateDefaultSelectReplayTID finds the row through GetChild_Par1 by TID.
			OnUpdateScrollView(a_GO);
			OnUpdateDefaultSelectReplayTID(a_GO.name);
		}
	}

	#region OnClick Event Handlers

	/// <summary>
	/// Every currency plus button goes to the same OnClickMoneyPlus handler with its own integer
	/// argument. The row background buttons pass the clicked GameObject so the handler can read its
	/// UIContents key.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g33_1_1_1_BackBtn", "OnClick_g33_1_1_1_BackBtn");
		EventButtonAdder("g33_1_1_2_1_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g33_1_1_2_2_3_Btn", "OnClickMoneyPlus", 20);
		EventButtonAdder("g33_1_1_2_3_3_Btn", "OnClickMoneyPlus", 40);
		EventButtonAdder("g33_1_1_3_ChatBtn", "OnClickChatting");
		EventButtonAdder("g33_1_1_4_OptionBtn", "OnClickOption");
		EventButtonAdder("g33_1_1_5_MessageBtn", "OnClickMail");
		EventButtonAdder_ParamGameObject("g33_1_2_1_1_1_1_0_BG", "OnClick_g33_1_2_1_1_1_1_0_BG");
		EventButtonAdder_ParamGameObject("g33_1_2_1_2_1_1_0_BG", "OnClick_g33_1_2_1_2_1_1_0_BG");
		EventButtonAdder_ParamGameObject("g33_1_2_1_3_1_1_0_BG", "OnClick_g33_1_2_1_3_1_1_0_BG");
		EventButtonAdder("g33_1_2_2_1_5_ReplayBtn", "OnClick_g33_1_2_2_1_5_ReplayBtn");
	}

	/// <summary>
	/// Closes the UI through the prefab manager, using this object's name.
	/// </summary>
	protected void OnClick_g33_1_1_1_BackBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	/// <summary>
	/// Handles a click on a top-level row. The row's key is its index, which is mapped back to a
	/// TID. Nothing happens if the TID is 0 or less, or if it is already the selection. A locked
	/// TID, where IsClearTroopsPosition is false, only shows the SYS_REPLAY_CLOSED message.
	/// </summary>
	protected void OnClick_g33_1_2_1_1_1_1_0_BG(GameObject a_GO)
	{
		UIContents tContents = a_GO.GetComponent<UIContents>();
		if(tContents != null)
		{
			long tKeyValue = tContents.GetKeyValue();
			long tReplayTID = m_GridBuilder1.GetSortData_Par1((int)tKeyValue);
			if(tReplayTID > 0 && m_SelectTID1 != tReplayTID)
			{
				if(TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(tReplayTID) == true)
				{
					// The old highlights on all three grids are cleared while the fields still
					// hold the old TIDs. GetChild_Par1 finds rows by TID, so clearing after the
					// fields change would miss them.
					OnUpdateSelectGrid1_FG(tReplayTID, true);
					OnUpdateSelectGrid1_FG(m_SelectTID1, false);
					OnUpdateSelectGrid2_FG(m_SelectTID2, false);
					OnUpdateSelectGrid3_FG(m_SelectTID3, false);

					m_SelectTID1 = tReplayTID;
					// The lower levels default to the first entry of their new lists. If a list is
					// null or empty, that field keeps its previous value.
					List<long> tList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Chapter(m_SelectTID1);
					if(tList != null && tList.Count > 0)
						m_SelectTID2 = tList[0];
					tList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Stage(m_SelectTID1, m_SelectTID2);
					if(tList != null && tList.Count > 0)
						m_SelectTID3 = tList[0];
			
					// Grids 2 and 3 are rebuilt because their TID lists come from the new
					// selection. The message then redraws the right-hand detail panel from the
					// updated fields.
					TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g33_1", "g33_1_2_1_2_1_Grid", 0);
					TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g33_1", "g33_1_2_1_3_1_Grid", 0);

					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g33_1_2_2_Right");
				}
				else
				{
					MsgSystem2.Instance.OnMessage("SYS_REPLAY_CLOSED", 0, 0, null);
				}
			}
		}
	}

	/// <summary>
	/// Same flow as the top-level click, one level down. Grid 1 and m_SelectTID1 are left alone,
	/// only the third level is reset to its first entry, and only grid 3 is rebuilt.
	/// </summary>
	protected void OnClick_g33_1_2_1_2_1_1_0_BG(GameObject a_GO)
	{
		UIContents tContents = a_GO.GetComponent<UIContents>();
		if(tContents != null)
		{
			long tKeyValue = tContents.GetKeyValue();
			long tReplayTID = m_GridBuilder2.GetSortData_Par1((int)tKeyValue);
			if(tReplayTID > 0 && m_SelectTID2 != tReplayTID)
			{
				if(TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(tReplayTID) == true)
				{
					OnUpdateSelectGrid2_FG(tReplayTID, true);
					OnUpdateSelectGrid2_FG(m_SelectTID2, false);
					OnUpdateSelectGrid3_FG(m_SelectTID3, false);

					m_SelectTID2 = tReplayTID;
					List<long> tList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Stage(m_SelectTID1, m_SelectTID2);
					if(tList != null && tList.Count > 0)
						m_SelectTID3 = tList[0];

					TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g33_1", "g33_1_2_1_3_1_Grid", 0);

					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g33_1_2_2_Right");
				}
				else
				{
					MsgSystem2.Instance.OnMessage("SYS_REPLAY_CLOSED", 0, 0, null);
				}
			}
		}
	}

	/// <summary>
	/// Handles a lowest-level click. No grid depends on this level, so the handler only moves the
	/// highlight, stores the TID and refreshes the right panel. The IsAllReplay check only chooses
	/// which message is logged.
	/// </summary>
	protected void OnClick_g33_1_2_1_3_1_1_0_BG(GameObject a_GO)
	{
		UIContents tContents = a_GO.GetComponent<UIContents>();
		if(tContents != null)
		{
			long tKeyValue = tContents.GetKeyValue();
			long tReplayTID = m_GridBuilder3.GetSortData_Par1((int)tKeyValue);
			if(tReplayTID > 0 && m_SelectTID3 != tReplayTID)
			{
				if(TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(tReplayTID) == true)
				{
					OnUpdateSelectGrid3_FG(tReplayTID, true);
					OnUpdateSelectGrid3_FG(m_SelectTID3, false);
					m_SelectTID3 = tReplayTID;

					if(IsAllReplay(tReplayTID) == true)
					{
						Debug.LogError("전체 보기" + tReplayTID);
					}
					else
					{
						Debug.LogError("선택 보기" + tReplayTID);
					}

					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g33_1_2_2_Right");
				}
				else
				{
					MsgSystem2.Instance.OnMessage("SYS_REPLAY_CLOSED", 0, 0, null);
				}
			}
		}
	}

	/// <summary>
	/// Opens the "g33_2" UI and passes it the most specific selection above DEF_INIT_VALUE: stage
	/// first, then chapter, then episode, or 0 if none qualifies. Nothing is opened or recorded if
	/// UIOpen returns null.
	/// </summary>
	protected void OnClick_g33_1_2_2_1_5_ReplayBtn()
	{
		UIManager2 tUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g33_2");
		if(tUI != null)
		{
			long tReplayTID = 0;
			if(m_SelectTID3 > CSReadOnly.DEF_INIT_VALUE)
				tReplayTID = m_SelectTID3;
			else if(m_SelectTID2 > CSReadOnly.DEF_INIT_VALUE)
				tReplayTID = m_SelectTID2;
			else if(m_SelectTID1 > CSReadOnly.DEF_INIT_VALUE)
				tReplayTID = m_SelectTID1;

			((CSG33_2)tUI).OnOpenUI(tReplayTID);
			
			// Integer division drops the last three digits. For example, TID 12034 gives code 12
			// and the retention key "act_memorandum12".
			long tReplayCode = tReplayTID / 1000;
			string tReplayCode_Str = "act_memorandum" + tReplayCode;
			TSingleton<SGIgawManager>.Instance.Retention(tReplayCode_Str);
		}
	}

	#endregion

	#region Event Function

	/// <summary>
	/// The header icon and label pairs share one pattern: the icon callback returns a money icon
	/// name for one currency, and the label callback returns that balance as text.
	/// </summary>
	string Onxxx_g3_1_1_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.COIN);
	}
	
	string Onxxx_g3_1_1_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tStr = string.Empty;
		// Negative balances give an empty label. Otherwise "{0:N0}" adds group separators and no
		// decimals, so 1234567 shows as "1,234,567" under a comma-grouping culture.
		long tCoin = CSPlayer.Instance.GetMyGold();
		if(tCoin >= 0)
			tStr = string.Format("{0:N0}", tCoin);
		return tStr;
	}

	string Onxxx_g3_1_1_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.SILVER);
	}
	
	string Onxxx_g3_1_1_2_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tStr = string.Empty;
		long tSilver = CSPlayer.Instance.GetMySilver();
		if(tSilver >= 0)
			tStr = string.Format("{0:N0}", tSilver);
		return tStr;
	}

	string Onxxx_g3_1_1_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.ACTIONPERPOINT);
	}
	
	/// <summary>
	/// Unlike the other two labels, this text comes ready-formatted from the player object.
	/// </summary>
	string Onxxx_g3_1_1_2_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSPlayer.Instance.GetString_AllOrder();
	}

	string Onxxx_g3_1_1_6_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG33_1__1");
	}

	/// <summary>
	/// The row index is mapped to a TID, and the REPLAY_DESC text is looked up for it. The Name and
	/// Num callbacks on this grid cut the same text at the first space with FirstNextSTR and
	/// FirstPrevSTR, so they show different parts of one description. Rows with no TID greater than
	/// 0 stay empty.
	/// </summary>
	string Onxxx_g33_1_2_1_1_1_1_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tResultName = string.Empty;
		if(m_GridBuilder1 != null)
		{
			long tReplayTID = m_GridBuilder1.GetSortData_Par1((int)a_KeyValue);
			if(tReplayTID > 0)
			{
				tResultName = CSVDataParser.Instance.GetKoreanName("Replay", "REPLAY_DESC", tReplayTID);
				tResultName = CSUtilManager.FirstNextSTR(tResultName, " ");
			}
		}
		return tResultName;
	}

	/// <summary>
	/// Returns the lock image only for a row whose TID is positive and not cleared. Otherwise it
	/// returns an empty string, so unlocked rows show no lock.
	/// </summary>
	string Onxxx_g33_1_2_1_1_1_1_0_2_Lock(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string tImageName = string.Empty;
		if(m_GridBuilder1 != null)
		{
			long tReplayTID = m_GridBuilder1.GetSortData_Par1((int)a_KeyValue);
			if(tReplayTID > 0 && TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(tReplayTID) == false)
			{
				tImageName = CSReadOnly.DEF_NAME_UI_1272;
			}
		}
		return tImageName;
	}

	string Onxxx_g33_1_2_1_1_1_1_0_3_Num(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tResultName = string.Empty;
		if(m_GridBuilder1 != null)
		{
			long tReplayTID = m_GridBuilder1.GetSortData_Par1((int)a_KeyValue);
			if(tReplayTID > 0)
			{
				tResultName = CSVDataParser.Instance.GetKoreanName("Replay", "REPLAY_DESC", tReplayTID);
				tResultName = CSUtilManager.FirstPrevSTR(tResultName, " ");
			}
		}
		return tResultName;
	}

	/// <summary>
	/// Chooses a decoration sprite by row position. The last row (index &gt;= Count - 1) gets its
	/// own sprite, and the other rows cycle through three sprites by index % 3. With five rows,
	/// indices 0 to 3 give 0, 1, 2, 0 and index 4 takes the end sprite. An empty list makes Count -
	/// 1 equal to -1, so any index takes the end sprite.
	/// </summary>
	string Onxxx_g33_1_2_1_1_1_1_0_4_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string tStr = string.Empty;
		List<long> tList = GetGridBuilderTIDList1();
		if(tList != null)
		{
			if(a_KeyValue >= tList.Count - 1)
			{
				tStr = "Memorandum_1004";
			}
			else
			{
				if(a_KeyValue % 3 == 0)
				{
					tStr = "Memorandum_1003";
				}
				else if(a_KeyValue % 3 == 1)
				{
					tStr = "Memorandum_1006";
				}
				else if(a_KeyValue % 3 == 2)
				{
					tStr = "Memorandum_1025";
				}
			}
		}
		// Sets the sprite directly and resizes it with MakePixelPerfect, because the result type
		// is None and the caller does not apply the returned name.
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, tStr);
		UISprite tSprite = a_GO.GetComponent<UISprite>();
		if(tSprite) tSprite.MakePixelPerfect();
		return tStr;
	}

	/// <summary>
	/// Same layout as the _4_Deco callback but with the cycle shifted by one: index % 3 equal to 1,
	/// 2 or 0 picks the sprites that 0, 1 or 2 pick there. The two decorations on a row therefore
	/// differ. The last row uses another end sprite.
	/// </summary>
	string Onxxx_g33_1_2_1_1_1_1_0_5_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string tStr = string.Empty;
		List<long> tList = GetGridBuilderTIDList1();
		if(tList != null)
		{
			if(a_KeyValue >= tList.Count - 1)
			{
				tStr = "Memorandum_1005";
			}
			else
			{
				if(a_KeyValue % 3 == 1)
				{
					tStr = "Memorandum_1003";
				}
				else if(a_KeyValue % 3 == 2)
				{
					tStr = "Memorandum_1006";
				}
				else if(a_KeyValue % 3 == 0)
				{
					tStr = "Memorandum_1025";
				}
			}
		}
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, tStr);
		UISprite tSprite = a_GO.GetComponent<UISprite>();
		if(tSprite) tSprite.MakePixelPerfect();
		return tStr;
	}

	/// <summary>
	/// Second-level rows show the full REPLAY_DESC text. Only the top-level grid splits it at a
	/// space.
	/// </summary>
	string Onxxx_g33_1_2_1_2_1_1_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tResultName = string.Empty;
		if(m_GridBuilder2 != null)
		{
			long tReplayTID = m_GridBuilder2.GetSortData_Par1((int)a_KeyValue);
			if(tReplayTID > 0)
			{
				tResultName = CSVDataParser.Instance.GetKoreanName("Replay", "REPLAY_DESC", tReplayTID);
			}
		}
		return tResultName;
	}

	string Onxxx_g33_1_2_1_2_1_1_0_2_Lock(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string tImageName = string.Empty;
		if(m_GridBuilder2 != null)
		{
			long tReplayTID = m_GridBuilder2.GetSortData_Par1((int)a_KeyValue);
			if(tReplayTID > 0 && TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(tReplayTID) == false)
			{
				tImageName = CSReadOnly.DEF_NAME_UI_1272;
			}
		}
		return tImageName;
	}

	/// <summary>
	/// Uses grid 2's list for the last-row test. Here index % 3 equal to 2, 0 or 1 maps to the
	/// three cycle sprites, an offset that differs from the _4_Deco callback on the same row.
	/// </summary>
	string Onxxx_g33_1_2_1_2_1_1_0_3_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string tStr = string.Empty;
		List<long> tList = GetGridBuilderTIDList2();
		if(tList != null)
		{
			if(a_KeyValue >= tList.Count - 1)
			{
				tStr = "Memorandum_1023";
			}
			else
			{
				if(a_KeyValue % 3 == 2)
				{
					tStr = "Memorandum_1003";
				}
				else if(a_KeyValue % 3 == 0)
				{
					tStr = "Memorandum_1006";
				}
				else if(a_KeyValue % 3 == 1)
				{
					tStr = "Memorandum_1025";
				}
			}
		}
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, tStr);
		UISprite tSprite = a_GO.GetComponent<UISprite>();
		if(tSprite) tSprite.MakePixelPerfect();
		return tStr;
	}

	/// <summary>
	/// The second decoration on a second-level row cycles in 0, 1, 2 order and has its own last-row
	/// sprite.
	/// </summary>
	string Onxxx_g33_1_2_1_2_1_1_0_4_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string tStr = string.Empty;
		List<long> tList = GetGridBuilderTIDList2();
		if(tList != null)
		{
			if(a_KeyValue >= tList.Count - 1)
			{
				tStr = "Memorandum_1024";
			}
			else
			{
				if(a_KeyValue % 3 == 0)
				{
					tStr = "Memorandum_1003";
				}
				else if(a_KeyValue % 3 == 1)
				{
					tStr = "Memorandum_1006";
				}
				else if(a_KeyValue % 3 == 2)
				{
					tStr = "Memorandum_1025";
				}
			}
		}
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, tStr);
		UISprite tSprite = a_GO.GetComponent<UISprite>();
		if(tSprite) tSprite.MakePixelPerfect();
		return tStr;
	}

	/// <summary>
	/// Third-level rows also show the full description, keyed by grid 3's par1 for the row index.
	/// </summary>
	string Onxxx_g33_1_2_1_3_1_1_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tResultName = string.Empty;
		if(m_GridBuilder3 != null)
		{
			long tReplayTID = m_GridBuilder3.GetSortData_Par1((int)a_KeyValue);
			if(tReplayTID > 0)
			{
				tResultName = CSVDataParser.Instance.GetKoreanName("Replay", "REPLAY_DESC", tReplayTID);
			}
		}
		return tResultName;
	}

	/// <summary>
	/// Uses the same lock rule as the other grids, here applied to grid 3's TIDs.
	/// </summary>
	string Onxxx_g33_1_2_1_3_1_1_0_2_Lock(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string tImageName = string.Empty;
		if(m_GridBuilder3 != null)
		{
			long tReplayTID = m_GridBuilder3.GetSortData_Par1((int)a_KeyValue);
			if(tReplayTID > 0 && TSingleton<CSUtilManager>.Instance.IsClearTroopsPosition(tReplayTID) == false)
			{
				tImageName = CSReadOnly.DEF_NAME_UI_1272;
			}
		}
		return tImageName;
	}

	/// <summary>
	/// Third-level decoration. The last-row test uses grid 3's list, and the cycle order is 1, 2,
	/// 0.
	/// </summary>
	string Onxxx_g33_1_2_1_3_1_1_0_3_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string tStr = string.Empty;
		List<long> tList = GetGridBuilderTIDList3();
		if(tList != null)
		{
			if(a_KeyValue >= tList.Count - 1)
			{
				tStr = "Memorandum_1023";
			}
			else
			{
				if(a_KeyValue % 3 == 1)
				{
					tStr = "Memorandum_1003";
				}
				else if(a_KeyValue % 3 == 2)
				{
					tStr = "Memorandum_1006";
				}
				else if(a_KeyValue % 3 == 0)
				{
					tStr = "Memorandum_1025";
				}
			}
		}
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, tStr);
		UISprite tSprite = a_GO.GetComponent<UISprite>();
		if(tSprite) tSprite.MakePixelPerfect();
		return tStr;
	}

	/// <summary>
	/// The second third-level decoration cycles in 2, 0, 1 order. With the _3_Deco callback this
	/// gives a phase unlike the second-level pair.
	/// </summary>
	string Onxxx_g33_1_2_1_3_1_1_0_4_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string tStr = string.Empty;
		List<long> tList = GetGridBuilderTIDList3();
		if(tList != null)
		{
			if(a_KeyValue >= tList.Count - 1)
			{
				tStr = "Memorandum_1024";
			}
			else
			{
				if(a_KeyValue % 3 == 2)
				{
					tStr = "Memorandum_1003";
				}
				else if(a_KeyValue % 3 == 0)
				{
					tStr = "Memorandum_1006";
				}
				else if(a_KeyValue % 3 == 1)
				{
					tStr = "Memorandum_1025";
				}
			}
		}
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, tStr);
		UISprite tSprite = a_GO.GetComponent<UISprite>();
		if(tSprite) tSprite.MakePixelPerfect();
		return tStr;
	}

	/// <summary>
	/// The right-panel callbacks read the selection fields, not the row key. Each returns empty
	/// until its field is above DEF_INIT_VALUE. This one gives the REPLAY_CMDIMG image of the
	/// selected stage.
	/// </summary>
	string Onxxx_g33_1_2_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string tStr = string.Empty;
		if(m_SelectTID3 > CSReadOnly.DEF_INIT_VALUE)
			tStr = CSVDataParser.Instance.GetCSVData("Replay", "REPLAY_CMDIMG", m_SelectTID3);
		return tStr;
	}

	/// <summary>
	/// These three give the descriptions for the selected episode, chapter and stage, in that
	/// order.
	/// </summary>
	string Onxxx_g33_1_2_2_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tStr = string.Empty;
		if(m_SelectTID1 > CSReadOnly.DEF_INIT_VALUE)
			tStr = CSVDataParser.Instance.GetKoreanName("Replay", "REPLAY_DESC", m_SelectTID1);
		return tStr;
	}

	string Onxxx_g33_1_2_2_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tStr = string.Empty;
		if(m_SelectTID2 > CSReadOnly.DEF_INIT_VALUE)
			tStr = CSVDataParser.Instance.GetKoreanName("Replay", "REPLAY_DESC", m_SelectTID2);
		return tStr;
	}

	string Onxxx_g33_1_2_2_1_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string tStr = string.Empty;
		if(m_SelectTID3 > CSReadOnly.DEF_INIT_VALUE)
			tStr = CSVDataParser.Instance.GetKoreanName("Replay", "REPLAY_DESC", m_SelectTID3);
		return tStr;
	}

	/// <summary>
	/// The replay button label and the panel description are fixed localized strings that do not
	/// depend on the selection.
	/// </summary>
	string Onxxx_g33_1_2_2_1_5_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG33_1__2");
	}

	string Onxxx_g33_1_2_2_2_2_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG33_1__3");
	}

	#endregion

	#region Utils

	/// <summary>
	/// Finds the nearest UIScrollView above the grid, resets its position and updates its scroll
	/// bar, so a rebuilt grid starts from its reset position.
	/// </summary>
	private void OnUpdateScrollView(GameObject a_GO)
	{
		if(a_GO != null)
		{
			UIScrollView tScrollView = a_GO.GetComponentInParent<UIScrollView>();
			if(tScrollView != null)
			{
				tScrollView.ResetPosition();
				tScrollView.OnScrollBar();
			}
		}
	}
	
	/// <summary>
	/// A REPLAY_TYPE ending in 0 counts as "all": type 20 gives true and type 21 gives false. A TID
	/// of 0 or less always gives false without a lookup. Only the stage click handler uses it, to
	/// pick a log message.
	/// </summary>
	private bool IsAllReplay(long a_TID)
	{
		bool tIsAllReplay = false;
		if(a_TID > 0)
		{
			long tCSVType = CSVDataParser.Instance.GetCSVIntData("Replay", "REPLAY_TYPE", a_TID);
			if(tCSVType % 10 == 0)
			{
				tIsAllReplay = true;
			}
		}
		return tIsAllReplay;
	}

	/// <summary>
	/// Highlights the stored selection for the grid that was just built. This keeps the selection
	/// marker through a rebuild, since rebuilt rows come back with no highlight.
	/// </summary>
	private void OnUpdateDefaultSelectReplayTID(string a_Name)
	{
		if(string.Equals(a_Name, "g33_1_2_1_1_1_Grid") == true)
		{
			if(m_SelectTID1 > CSReadOnly.DEF_INIT_VALUE)
				OnUpdateSelectGrid1_FG(m_SelectTID1, true);
		}
		else if(string.Equals(a_Name, "g33_1_2_1_2_1_Grid") == true)
		{
			if(m_SelectTID2 > CSReadOnly.DEF_INIT_VALUE)
				OnUpdateSelectGrid2_FG(m_SelectTID2, true);
		}
		else if(string.Equals(a_Name, "g33_1_2_1_3_1_Grid") == true)
		{
			if(m_SelectTID3 > CSReadOnly.DEF_INIT_VALUE)
				OnUpdateSelectGrid3_FG(m_SelectTID3, true);
		}
	}

	#endregion

	#region GridBuilder TID List

	/// <summary>
	/// Top-level rows are the full episode TID list, with no filter.
	/// </summary>
	private List<long> GetGridBuilderTIDList1()
	{
		return TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Episode();
	}

	/// <summary>
	/// Starts from an empty list, so with no top-level TID greater than 0 the grid builds no rows.
	/// Otherwise it returns the chapter list for that TID, whatever the data manager returns.
	/// </summary>
	private List<long> GetGridBuilderTIDList2()
	{
		List<long> tList = new List<long>();
		long tSelectTID = GetSelectGridBuilderTID1();
		if(tSelectTID > 0)
		{
			tList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Chapter(tSelectTID);
		}
		return tList;
	}

	/// <summary>
	/// Needs both upper levels to be positive. Either one missing gives an empty list and an empty
	/// third grid.
	/// </summary>
	private List<long> GetGridBuilderTIDList3()
	{
		List<long> tList = new List<long>();
		long tSelectTID1 = GetSelectGridBuilderTID1();
		if(tSelectTID1 > 0)
		{
			long tSelectTID2 = GetSelectGridBuilderTID2();
			if(tSelectTID2 > 0)
				tList = TSingleton<CSDicDataManager>.Instance.GetReplayTIDList_Stage(tSelectTID1, tSelectTID2);
		}
		return tList;
	}

	#endregion

	#region Selected TID

	/// <summary>
	/// Falls back to the last cleared TID when the field equals DEF_INIT_VALUE. Any other value is
	/// returned as stored, so the lists built from it follow the current selection.
	/// </summary>
	private long GetSelectGridBuilderTID1()
	{
		long tSelectTID = 0;
		if(m_SelectTID1 == CSReadOnly.DEF_INIT_VALUE)
		{
			tSelectTID = GetDefaultGridBuilderTID1();
		}
		else
		{
			tSelectTID = m_SelectTID1;
		}
		return tSelectTID;
	}

	private long GetSelectGridBuilderTID2()
	{
		long tSelectTID = 0;
		if(m_SelectTID2 == CSReadOnly.DEF_INIT_VALUE)
		{
			tSelectTID = GetDefaultGridBuilderTID2();
		}
		else
		{
			tSelectTID = m_SelectTID2;
		}
		return tSelectTID;
	}

	private long GetSelectGridBuilderTID3()
	{
		long tSelectTID = 0;
		if(m_SelectTID3 == CSReadOnly.DEF_INIT_VALUE)
		{
			tSelectTID = GetDefaultGridBuilderTID3();
		}
		else
		{
			tSelectTID = m_SelectTID3;
		}
		return tSelectTID;
	}

	/// <summary>
	/// The defaults come from the last cleared replay at each level, so a fresh screen opens on the
	/// player's latest progress.
	/// </summary>
	private long GetDefaultGridBuilderTID1()
	{
		return TSingleton<CSUtilManager>.Instance.GetLastClearReplayTID_Episode();
	}

	private long GetDefaultGridBuilderTID2()
	{
		return TSingleton<CSUtilManager>.Instance.GetLastClearReplayTID_Chapter();
	}

	private long GetDefaultGridBuilderTID3()
	{
		return TSingleton<CSUtilManager>.Instance.GetLastClearReplayTID_Stage();
	}

	#endregion

	#region Update Selected Grid FG

	/// <summary>
	/// Shows or hides the selection foreground on the grid-1 row whose par1 equals a_TID by setting
	/// its alpha to 1 or 0. It quietly does nothing if the grid is not built, no row matches the
	/// TID, or the child path is absent.
	/// </summary>
	private void OnUpdateSelectGrid1_FG(long a_TID, bool a_IsActive)
	{
		if(m_GridBuilder1 != null)
		{
			GameObject tGO = m_GridBuilder1.GetChild_Par1(a_TID);
			if(tGO != null)
			{
				// This path must match the row prefab's hierarchy. If a name changes, Find returns
				// null and the highlight silently stops appearing.
				Transform tTransform = tGO.transform.Find("g33_1_2_1_1_1_1_0_BG/g33_1_2_1_1_1_1_0_0_FG");
				if(tTransform != null)
				{
					if(a_IsActive == true)
					{
						TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(tTransform.gameObject, 1.0f);
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(tTransform.gameObject, 0.0f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Grid-2 version of the highlight toggle, using that grid's own row path.
	/// </summary>
	private void OnUpdateSelectGrid2_FG(long a_TID, bool a_IsActive)
	{
		if(m_GridBuilder2 != null)
		{
			GameObject tGO = m_GridBuilder2.GetChild_Par1(a_TID);
			if(tGO != null)
			{
				Transform tTransform = tGO.transform.Find("g33_1_2_1_2_1_1_0_BG/g33_1_2_1_2_1_1_0_0_FG");
				if(tTransform != null)
				{
					if(a_IsActive == true)
					{
						TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(tTransform.gameObject, 1.0f);
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(tTransform.gameObject, 0.0f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Grid-3 version of the highlight toggle, using that grid's own row path.
	/// </summary>
	private void OnUpdateSelectGrid3_FG(long a_TID, bool a_IsActive)
	{
		if(m_GridBuilder3 != null)
		{
			GameObject tGO = m_GridBuilder3.GetChild_Par1(a_TID);
			if(tGO != null)
			{
				Transform tTransform = tGO.transform.Find("g33_1_2_1_3_1_1_0_BG/g33_1_2_1_3_1_1_0_0_FG");
				if(tTransform != null)
				{
					if(a_IsActive == true)
					{
						TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(tTransform.gameObject, 1.0f);
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(tTransform.gameObject, 0.0f);
					}
				}
			}
		}
	}

	#endregion
	
	/// <summary>
	/// On the first open, each field still holds DEF_BASE_VALUE, so it takes the last cleared
	/// default and the matching argument is ignored. On later opens, once that level's grid exists,
	/// the highlight moves from the old TID to the argument and the argument becomes the selection.
	/// If the grid is not built yet, the field keeps its old value.
	/// </summary>
	public void OnOpenUI(long a_EpisodeTID = 0L, long a_ChapterTID = 0L, long a_StageTID = 0L)
	{
		if(m_SelectTID1 == CSReadOnly.DEF_BASE_VALUE)
		{
			m_SelectTID1 = GetDefaultGridBuilderTID1();
		}
		else if(m_GridBuilder1 != null)
		{
			OnUpdateSelectGrid1_FG(m_SelectTID1, false);
			OnUpdateSelectGrid1_FG(a_EpisodeTID, true);
			m_SelectTID1 = a_EpisodeTID;
		}

		if(m_SelectTID2 == CSReadOnly.DEF_BASE_VALUE)
		{
			m_SelectTID2 = GetDefaultGridBuilderTID2();
		}
		else if(m_GridBuilder2 != null)
		{
			OnUpdateSelectGrid2_FG(m_SelectTID2, false);
			OnUpdateSelectGrid2_FG(a_ChapterTID, true);
			m_SelectTID2 = a_ChapterTID;
		}

		if(m_SelectTID3 == CSReadOnly.DEF_BASE_VALUE)
		{
			m_SelectTID3 = GetDefaultGridBuilderTID3();
		}
		else if(m_GridBuilder3 != null)
		{
			OnUpdateSelectGrid3_FG(m_SelectTID3, false);
			OnUpdateSelectGrid3_FG(a_StageTID, true);
			m_SelectTID3 = a_StageTID;
		}
		
		// After the fields are settled, all child controls are redrawn and all three grids are
		// rebuilt, so the lists and the lower-level filters match the new selection.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, this.gameObject.name);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g33_1", "g33_1_2_1_1_1_Grid", 0);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g33_1", "g33_1_2_1_2_1_Grid", 0);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g33_1", "g33_1_2_1_3_1_Grid", 0);

		// The title uses the same localized key as the title label callback.
		string tTitle = CSUtils.GetLocalString("CSG33_1__1");
		SetTitle(tTitle);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);

		// Starts the screen's background music directly. OnBackButton switches back to the
		// previous background sound when leaving.
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M08");
	}
}
