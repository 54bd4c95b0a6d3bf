/*
 * Shows the player's nation special missions as a selectable grid and opens a detail window for
 * the selected one. UpdateGridControls fills the grid from the filtered GID list plus one trailing
 * row whose par1 and par2 are 0, and the special-control handlers then draw each row's name and
 * alarm sprite from its row index. A row click goes through OnUpdateButton, which restores the old
 * row's mask, stores m_SelectGID, closes windows g29_2 to g29_8 and opens the one chosen by the
 * SpecialMission prefab column. m_SelectGID outlives grid rebuilds, so a rebuild reselects the
 * same mission when its row is still there.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;

public class CSG29_1 : CSHUDController
{
	#region class, struct, enum
	#endregion
	#region vbles
	/// <summary>
	/// Builder handed in by the last UpdateGridControls call for the mission grid. It stays null
	/// until then and again after MSG_DELETE. Row keys are indexes 0..n and par1 holds each row's
	/// mission GID.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;
	/// <summary>
	/// GID of the selected row, starting at the default GID. A value of 0 means the trailing row,
	/// which OnOpenContentsUI sends to g29_8.
	/// </summary>
	private long m_SelectGID = CSReadOnly.DEF_RWD_DEFAULT_GID;
	#endregion

	#region public property
	#endregion

	#region private property
	#endregion

	#region Unity_CallFunc
	#region Constructor
	#endregion
	
	#region OnDestroy
	/// <summary>
	/// OnBackButton runs before Release, so the detail windows are deleted and alarms refreshed
	/// while this screen is still alive.
	/// </summary>
	protected override void OnDestroy()
	{
		OnBackButton();
		Release();
	}
	#endregion

	#region Ngui Event

	#endregion

	#endregion

	#region public func
	#region UIManager2
	/// <summary>
	/// Each handler returns a string and reports through a_ResultType whether it is a sprite name
	/// or display text.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g29_1_1_2_1_1_Icon", Onxxx_g29_1_1_2_1_1_Icon);
		SpecialControlHandler.Add("g29_1_1_2_1_2_Label", Onxxx_g29_1_1_2_1_2_Label);
		SpecialControlHandler.Add("g29_1_1_2_2_1_Icon", Onxxx_g29_1_1_2_2_1_Icon);
		SpecialControlHandler.Add("g29_1_1_2_2_2_Label", Onxxx_g29_1_1_2_2_2_Label);
		SpecialControlHandler.Add("g29_1_1_2_3_1_Icon", Onxxx_g29_1_1_2_3_1_Icon);
		SpecialControlHandler.Add("g29_1_1_2_3_2_Label", Onxxx_g29_1_1_2_3_2_Label);
		
		SpecialControlHandler.Add("g29_1_1_6_Title", Onxxx_g29_1_1_6_Title);
		// The message button is also bound as a click target in InitButtonHandler.
		SpecialControlHandler.Add("g29_1_1_5_MessageBtn", Onxxx_OnRegisterAlarm);

		SpecialControlHandler.Add("g29_1_2_1_1_1_1_3_Name", Onxxx_g29_1_2_1_1_1_1_3_Name);
		SpecialControlHandler.Add("g29_1_2_1_1_1_1_4_Alarm", Onxxx_g29_1_2_1_1_1_1_4_Alarm);
		
		InitButtonHandler();
	}
	#endregion

	#region MSG
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// The rows are cleared and the reference dropped before base handling, so later handler
		// calls find it null and return empty text.
		if (a_MessageID==UIMessage.MSG_DELETE)
		{
			if (m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
				m_GridBuilder = null;
			}
		}

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	#endregion
	#region Grid
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if (a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if (toggle != null && toggle.value == true)
			{
				long GID = a_GO.GetComponent<UIContents>().GetKeyValue();
			}
		}
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// Other grids are left to the base class. Example: with the GID list [a, b, c], rows 0, 1
		// and 2 get par1 a, b and c, and row 3 is the trailing row.
		if (a_GO.name == "g29_1_2_1_1_1_Grid" && a_GridBuilder != null)
		{
			if (m_GridBuilder != null)
			{
				// The old builder's rows are cleared before the new builder replaces it, so no
				// rows from an earlier build remain.
				m_GridBuilder.ClearAndDestroy(this);
			}
			m_GridBuilder = a_GridBuilder;

			// SMission List
			List<long> NationSMissionList = GetSpecialMissionGIDList();
			for (int i=0; i<NationSMissionList.Count; i++)
			{
				LanvoTra.SortingData2 OneNationSMission = new LanvoTra.SortingData2();
				OneNationSMission.KeyValue = i;
				OneNationSMission.par1 = NationSMissionList[i];
				m_GridBuilder.AddData(i, OneNationSMission);
			}

			// AddDummy
			LanvoTra.SortingData2 dummyData = new LanvoTra.SortingData2();
			// The trailing row always follows the missions. The Name handler labels it with
			// CSG29_1__2, and because its GID is 0, selecting it opens g29_8. After ReMakeTable,
			// the stored m_SelectGID is reselected.
			dummyData.KeyValue = NationSMissionList.Count;
			dummyData.par1 = 0;
			dummyData.par2 = 0;
			m_GridBuilder.AddData(NationSMissionList.Count, dummyData);

			// Set Grid
			m_GridBuilder.ReMakeTable(this);

			// 최초 Select
			OnSelectDefaultButton(m_SelectGID);
		}
	}

	#endregion
	#endregion

	#region private func

	// 버튼 핸들러 초기화
	protected void InitButtonHandler()
	{
		EventButtonAdder("g29_1_1_1_BackBtn", "OnBackButton");
		// Each money-plus button passes its value as the handler parameter.
		EventButtonAdder("g29_1_1_2_1_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g29_1_1_2_2_3_Btn", "OnClickMoneyPlus", (long)MoneyType.SILVER);
		EventButtonAdder("g29_1_1_2_3_3_Btn", "OnClickMoneyPlus", (long)MoneyType.CRYSTAL_ALL);
		EventButtonAdder("g29_1_1_3_ChatBtn", "OnClickChatting");
		EventButtonAdder("g29_1_1_4_OptionBtn", "OnClickOption");
		EventButtonAdder("g29_1_1_5_MessageBtn", "OnClickMail");
		// This handler receives the clicked button object, whose UIContents key is the row index.
		EventButtonAdder_ParamGameObject("g29_1_2_1_1_1_1_1_Btn", "OnClick_g29_1_2_1_1_1_1_1_Btn");
	}
	
	#region UI OnClick Action
	// Back
	public override void OnBackButton()
	{
		// Detail windows are deleted here, not only closed.
		OnDeleteContentsUI();
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
		base.OnBackButton();
	}

	private void OnClick_g29_1_2_1_1_1_1_1_Btn(GameObject a_GO)
	{
		OnUpdateButton(a_GO);
	}
	#endregion

	#region Func_Write
	// Gold
	private string Onxxx_g29_1_1_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.GOLD);
	}
	
	private string Onxxx_g29_1_1_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		// A negative amount gives an empty label. N0 adds group separators and no decimals, so
		// 1234567 shows as "1,234,567" under a culture that uses commas.
		long Gold = CSPlayer.Instance.GetMyGold();
		if(Gold >= 0)
		{
			RetStr = string.Format("{0:N0}", Gold);
		}
		
		return RetStr;
	}
	
	// Silver
	private string Onxxx_g29_1_1_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.SILVER);
	}
	
	private string Onxxx_g29_1_1_2_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;
		
		long Silver = CSPlayer.Instance.GetMySilver();
		if(Silver >= 0)
		{
			RetStr = string.Format("{0:N0}", Silver);
		}

		return RetStr;
	}
	
	// All Crystal
	private string Onxxx_g29_1_1_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.CRYSTAL_ALL);
	}
	
	private string Onxxx_g29_1_1_2_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		// The crystal label comes from the player object as a finished string, with no number
		// formatting here.
		return CSPlayer.Instance.GetString_AllOrder();
	}


	private string Onxxx_g29_1_1_6_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG29_1__1");
	}


	/// <summary>
	/// a_KeyValue is the row index. Example: par1 = 12 gives the SpecialMission name for GID 12.
	/// par1 = 0 with par2 = 0 (the trailing row) gives the CSG29_1__2 text. A negative GID gives an
	/// empty string.
	/// </summary>
	private string Onxxx_g29_1_2_1_1_1_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string RetStr = string.Empty;

		if (m_GridBuilder != null)
		{
			long GID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (GID > 0)
			{
				RetStr = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_NAME", GID);
			}
			else if (GID == 0)
			{
				long dummy = m_GridBuilder.GetSortData_Par2((int)a_KeyValue);
				if (dummy == 0)
				{
					// Btn
					RetStr = CSUtils.GetLocalString("CSG29_1__2");
				}
			}
		}

		return RetStr;
	}
	
	/// <summary>
	/// The alarm is refreshed for every row with a GID of 0 or more, including the trailing row.
	/// The sprite name returned is the same for all rows.
	/// </summary>
	private string Onxxx_g29_1_2_1_1_1_1_4_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		
		if (m_GridBuilder != null)
		{
			long GID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (GID >= 0)
			{
				OnUpdateAlarm(a_GO, GID);
			}
		}

		return CSReadOnly.DEF_NAME_UI_1435;
	}

	/// <summary>
	/// Missions are kept in table order when their active type is 0 or 1. The level-up mission is
	/// kept while it is not finished and gained, and is dropped if it has no SMission data. The
	/// 30-day mission is always kept. Any other mission needs IsRewardActive, and the first-charge
	/// mission also needs a gain TID of 0 or less.
	/// </summary>
	private List<long> GetSpecialMissionGIDList()
	{
		List<long> ReturnList = new List<long>();
		List<long> SMissionGIDList = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGIDList();
		if (SMissionGIDList.Count > 0)
		{
			for (int i=0; i<SMissionGIDList.Count; i++)
			{
				long ActiveType = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", SMissionGIDList[i]);
				if (ActiveType == 0 || ActiveType == 1)
				{
					if (SMissionGIDList[i] == CSReadOnly.DEF_RWD_LEVEL_UP_GID)
					{
						LanvoTra.PlayerData.SMission SMissionData = CSPlayer.Instance.GetPlayerNation().GetSMission(CSReadOnly.DEF_RWD_LEVEL_UP_GID);
						if (SMissionData != null)
						{
							if (SMissionData.IsFinishedAndGainedMission() == false)
							{
								ReturnList.Add(SMissionGIDList[i]);
							}
						}
					}
					else if (SMissionGIDList[i] == CSReadOnly.DEF_RWD_30_DAYS_GID)
					{
						// 30 days는 누적 접속 보상이라 보상 수령 체크 하지 않음
						ReturnList.Add(SMissionGIDList[i]);
					}
					else
					{
						if (CSPlayer.Instance.GetPlayerNation().IsRewardActive(SMissionGIDList[i]) == true)
						{
							if (SMissionGIDList[i] == CSReadOnly.DEF_RWD_FIRST_CHARGE_GID)
							{
								long RewardGainTID = CSPlayer.Instance.GetPlayerNation().GetRewardGainTID(SMissionGIDList[i]);
								if (RewardGainTID <= 0)
								{
									ReturnList.Add(SMissionGIDList[i]);
								}
							}
							else
							{
								ReturnList.Add(SMissionGIDList[i]);
							}
						}
					}
				}
			}
		}
		return ReturnList;
	}

	// UI Default OnSelect
	private void OnSelectDefaultButton(long a_GID)
	{
		// The lookup finds the row whose par1 equals the GID, then that row's button child, and
		// selects it the same way a click would.
		if (a_GID != CSReadOnly.DEF_INIT_VALUE)
		{
			GameObject GO = m_GridBuilder.GetChild_Par1(a_GID);
			if (GO != null)
			{
				Transform trans = GO.transform.Find("g29_1_2_1_1_1_1_1_Btn");
				if (trans != null)
				{
					OnUpdateButton(trans.gameObject);
				}
			}
		}
	}

	private void OnUpdateButton(GameObject a_GO)
	{
		// 이전 버튼 Alpha 처리
		if (m_SelectGID > CSReadOnly.DEF_BASE_VALUE)
		{

			// The previous row's mask goes back to alpha 1, which is how unselected rows look.
			GameObject GO = m_GridBuilder.GetChild_Par1(m_SelectGID);
			if (GO != null)
			{
				OnUpdateButton_Mask(GO, true);
			}
		}

		// 선택 버튼 GID 저장
		if (a_GO != null)
		{
			UIContents uiContents = a_GO.GetComponent<UIContents>();
			if (uiContents != null)
			{
				// The button's key is a row index, so par1 turns it into the mission GID.
				m_SelectGID = m_GridBuilder.GetSortData_Par1((int)uiContents.GetKeyValue());

				// The mask is a sibling of the button under the row object. Alpha 0 marks the row
				// as selected.
				OnUpdateButton_Mask(a_GO.transform.parent.gameObject, false);
			}
		}

		// UI 갱신
		OnCloseContentsUI();
		// Closing before opening leaves at most one detail window visible. If a_GO is null or has
		// no UIContents, m_SelectGID is unchanged and the same window reopens.
		OnOpenContentsUI(m_SelectGID);
	}

	/// <summary>
	/// a_IsActive true sets the mask to alpha 1 (unselected); false sets it to alpha 0 (selected).
	/// </summary>
	private void OnUpdateButton_Mask(GameObject a_GO, bool a_IsActive)
	{
		if (a_GO != null)
		{
			Transform trans = a_GO.transform;
			if (trans != null)
			{
				trans = trans.Find("g29_1_2_1_1_1_1_2_Mask");
				if (trans != null)
				{
					if (a_IsActive)
					{
						TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(trans.gameObject, 1.0f);
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(trans.gameObject, 0.0f);
					}
				}
			}
		}
	}

	// UI OnOpen
	private void OnOpenContentsUI(long a_GID)
	{
		// Default Reward(30 Days) Check
		if (a_GID == 0)
		{
			// The early return skips the alarm update and the prefab lookup for the trailing row.
			TSingleton<UIPrefabManager>.Instance.UIOpen("g29_8", true);
			return;
		}

		OnUpdateGridAlarm(a_GID);

		// The prefab column is cast to a window type. Each grid type opens its window with the GID
		// and then refreshes that window's grid with key 0. An unlisted value opens nothing, but
		// the alarm has already been updated.
		long SpecialMissionPrefab = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_PREFAB", a_GID);
		switch ((CSEnum.SPECIAL_MISSION.WINDOW_TYPE)SpecialMissionPrefab)
		{
		case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_NONE_1:
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_5", 0 , a_GID);
			break;
		case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_1:
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_3", 0 , a_GID);
			TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_3", "g29_3_2_1_1_1_Grid", 0);
			break;
		case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_2:
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_4", 0 , a_GID);
			TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_4", "g29_4_2_1_1_1_Grid", 0);
			break;
		case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_3:
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_2", 0 , a_GID);
			TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_2", "g29_2_2_1_1_1_Grid", 0);
			break;
		case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_4:
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_6", 0 , a_GID);
			TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_6", "g29_6_2_1_1_1_Grid", 0);
			break;
		case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_5:
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_7", 0 , a_GID);
			TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_7", "g29_7_2_1_1_1_Grid", 0);
			break;
		default:
			break;
		}
	}

	private void OnUpdateGridAlarm(long a_GID)
	{
		if (m_GridBuilder != null)
		{
			GameObject GO = m_GridBuilder.GetChild_Par1(a_GID);
			if (GO != null)
			{
				// The alarm object is found by name under the row that carries this GID. Nothing
				// happens when no row matches.
				Transform trans = GO.transform.Find("g29_1_2_1_1_1_1_4_Alarm");
				if (trans != null)
				{
					OnUpdateAlarm(trans.gameObject, a_GID);
				}
			}
		}
	}

	/// <summary>
	/// When no reward gain TID exists, the sprite and tween are disabled and the scale is reset to
	/// the tween's start value, so the icon is not frozen partway through the animation.
	/// </summary>
	private void OnUpdateAlarm(GameObject a_GO, long a_GID)
	{
		TweenScale TS = a_GO.GetComponent<TweenScale>();
		UISprite US = a_GO.GetComponent<UISprite>();

		if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_GID))
		{
			US.enabled = true;
			TS.enabled = true;
		}
		else
		{
			US.enabled = false;
			TS.enabled = false;
			TS.gameObject.transform.localScale = TS.from;
		}
	}

	// UI OnClose
	private void OnCloseContentsUI()
	{
		// All seven detail windows are closed, whichever one is open.
		TSingleton<UIPrefabManager>.Instance.UIClose("g29_2");
		TSingleton<UIPrefabManager>.Instance.UIClose("g29_3");
		TSingleton<UIPrefabManager>.Instance.UIClose("g29_4");
		TSingleton<UIPrefabManager>.Instance.UIClose("g29_5");
		TSingleton<UIPrefabManager>.Instance.UIClose("g29_6");
		TSingleton<UIPrefabManager>.Instance.UIClose("g29_7");
		TSingleton<UIPrefabManager>.Instance.UIClose("g29_8");
	}
	
	// UI OnDelete
	private void OnDeleteContentsUI()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_4");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_5");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_6");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_7");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_8");
	}
	#endregion
	#region Func_Write
	// UI Update
	public void OnUpdateUI()
	{
		// This reopens the current mission's window without closing the others first.
		OnOpenContentsUI(m_SelectGID);
	}

	public void OnUpdateResultUI()
	{
		// When the selected mission still has a reward to gain, only its window is refreshed.
		if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(m_SelectGID) == true)
		{
			OnUpdateUI();
		}
		else
		{
			// 미션 수령 후 반응 변경
			if (m_SelectGID == CSReadOnly.DEF_RWD_FIRST_CHARGE_GID)
			{
				// The first-charge and finished level-up missions are filtered out by
				// GetSpecialMissionGIDList once claimed, so the selection falls back to the
				// default GID.
				m_SelectGID = CSReadOnly.DEF_RWD_DEFAULT_GID;
			}
			else if (m_SelectGID == CSReadOnly.DEF_RWD_LEVEL_UP_GID)
			{
				LanvoTra.PlayerData.SMission SMissionData = CSPlayer.Instance.GetPlayerNation().GetSMission(m_SelectGID);
				if (SMissionData != null)
				{
					if (SMissionData.IsFinishedAndGainedMission() == true)
					{
						m_SelectGID = CSReadOnly.DEF_RWD_DEFAULT_GID;
					}
				}
			}

			// 수령 가능한 보상 확인
			OnCloseContentsUI();
			// The mission grid is refreshed through the prefab manager before the window reopens,
			// then alarms are updated.
			TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_1", "g29_1_2_1_1_1_Grid", 0);
			OnOpenContentsUI(m_SelectGID);
			TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
		}
	}

	/// <summary>
	/// This scrolls to and selects the first row, in grid order, whose mission has a reward to
	/// gain. The count includes the trailing row. Nothing happens when no parent UIPanel exists.
	/// </summary>
	public void SelectUpdatedTab()
	{
		List<long> GridData = m_GridBuilder.GetKeyList();
		
		List<long> tempList = new List<long>();
		
		for (int i = 0; i < GridData.Count; ++i)
		{
			GameObject GridChildGO = m_GridBuilder.GetChild_Par1(i);
			if(GridChildGO != null && GridChildGO.activeSelf == true)
			{
				tempList.Add(GridData[i]);
			}
		}
		
		UIPanel pp = m_GridBuilder.gameObject.GetComponentInParent<UIPanel>();
		
		if (pp != null)
		{
			long PanelHeight = (long)pp.height;
			long OneHeight = (long)m_GridBuilder._OneHeight;
			
			// 보상 받을 수 있는 미션으로 이동
			for (int i = 0; i < GridData.Count; ++i)
			{
				long CSVGID = m_GridBuilder.GetSortData_Par1(i);
				
				if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(CSVGID) == true)
				{
					// Only rows whose top offset reaches the panel height are scrolled to.
					// Example: with 10 rows, OneHeight 100 and a panel height of 400, row 5 sits
					// at 500, so the drag amount is 5 / 10 = 0.5. Row 3 sits at 300 and leaves the
					// scroll as it is.
					if (i * OneHeight >= PanelHeight)
					{
						GameObject SearchDragUI = m_GridBuilder.GetChild(i);
						if (SearchDragUI != null)
						{
							UIScrollView uiScroll = NGUITools.FindInParents<UIScrollView>(SearchDragUI);
							
							if (uiScroll != null)
							{
								float DragCount = (float)i / (float)GridData.Count;
								
								uiScroll.SetDragAmount(0f, DragCount, false );
							}
						}
					}

					OnSelectDefaultButton(CSVGID);
					// Only the first matching row is selected.
					break;
				}
			}
		}
	}
	#endregion
	#endregion
}
