/*
 * Drives a ranking screen for one activity point type: a three-tab list (user ranking, point
 * table, and a third tab that gets column headers but no rows here) plus a personal panel with
 * remaining time, own points, own rank and four reward tiers with a progress bar. InitUIManager
 * binds widget names to Onxxx callbacks, each returning a string and a ScriptNameType that says
 * whether the string is text, an image name, or nothing because the callback changed the widget
 * itself. InitUI must run first: it stores mActionType, which almost every callback reads, then
 * refreshes the screen and selects tab 0. Tab changes go through OnChangeTab into RefreshGrid,
 * which fills the UIReuseGrid under the list child at the tab's index; the grid cell callbacks
 * then read each row's key and params. Personal reward tiers are ActivityIndividualReward rows
 * base + 1 to base + 4, with base 0, 10000 or 20000 for the hero, PK and composite types.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSG44_2 : CSHUDController
{
	/// <summary>
	/// Action point type set by InitUI. It selects the player data keys, the localized titles, the
	/// reward row base and the rank list. Many callbacks return null while it is below
	/// ACTION_POINT_HERO.
	/// </summary>
	private LanvoTra.ActionPointType mActionType;
	/// <summary>
	/// Index of the selected tab. It doubles as the child index under both the column group and the
	/// list, so it must stay below their child counts. Only OnChangeTab changes it, and only when a
	/// toggle turns on.
	/// </summary>
	private int mCurrTab = 0;
	
	protected override void OnDestroy()
	{
		// Release runs before the grids are cleared. The loop then visits every list child,
		// including the tabs that RefreshGrid deactivated, so each grid drops the items it was
		// given. Children without a UIReuseGrid are skipped.
		Release();
		
		// 리스트 UIReuseGrid.ClearItem
		Transform listTransform = GetUIGameObject("g44_2_2_1_1_List");
		int count = listTransform.childCount;
		for (int index = 0; index < count; ++index)
		{
			GameObject childObject = listTransform.GetChild(index).gameObject;
			UIReuseGrid reuseGrid = childObject.GetComponent<UIReuseGrid>();
			if (reuseGrid != null)
			{
				reuseGrid.ClearItem(false);
			}
		}
	}
	
	protected override void InitUIManager()
	{
		// The base setup runs before any widget name is bound here. Each key is a widget name, and
		// one callback may serve several names.
		base.InitUIManager();
		
		// 알림 이벤트 시작
		SpecialControlHandler.Add("g44_2_1_2_1_MessageBtn", Onxxx_OnRegisterAlarm);
		
		SpecialControlHandler.Add("g44_2_1_1_Title", Onxxx_TitleLabel);
		
		SpecialControlHandler.Add("g44_2_1_2_0_2_1_Icon", Onxxx_ResourceIcon0);
		SpecialControlHandler.Add("g44_2_1_2_0_2_2_Label", Onxxx_ResourceLabel0);
		
		SpecialControlHandler.Add("g44_2_1_2_0_1_1_Icon", Onxxx_ResourceIcon1);
		SpecialControlHandler.Add("g44_2_1_2_0_1_2_Label", Onxxx_ResourceLabel1);
		
		SpecialControlHandler.Add("g44_2_1_2_0_0_1_Icon", Onxxx_ResourceIcon2);
		SpecialControlHandler.Add("g44_2_1_2_0_0_2_Label", Onxxx_ResourceLabel2);
		
		// Each tab has two label widgets (suffix _1_Name and _2_Name), and both are bound to the
		// same callback, so both show the same localized text.
		SpecialControlHandler.Add("g44_2_2_0_0_1_Name", Onxxx_TabLabel0);
		SpecialControlHandler.Add("g44_2_2_0_1_1_Name", Onxxx_TabLabel1);
		SpecialControlHandler.Add("g44_2_2_0_2_1_Name", Onxxx_TabLabel2);
		
		SpecialControlHandler.Add("g44_2_2_0_0_2_Name", Onxxx_TabLabel0);
		SpecialControlHandler.Add("g44_2_2_0_1_2_Name", Onxxx_TabLabel1);
		SpecialControlHandler.Add("g44_2_2_0_2_2_Name", Onxxx_TabLabel2);
		
		SpecialControlHandler.Add("g44_2_2_1_3_Tip", Onxxx_g44_2_2_1_3_Tip);
		SpecialControlHandler.Add("g44_2_2_1_4_EventTip", Onxxx_g44_2_2_1_4_EventTip);
		SpecialControlHandler.Add("g44_2_2_1_4_1_Label", Onxxx_g44_2_2_1_4_1_Label);
		
		// Tab 0: five column headers plus the cell widgets of a ranking row. The cells read the
		// row's key name (row index) and key value (user AID) set in RefreshGrid.
		SpecialControlHandler.Add("g44_2_2_1_0_0_0_0_Name", Onxxx_ColumnLabel00);
		SpecialControlHandler.Add("g44_2_2_1_0_0_0_1_Name", Onxxx_ColumnLabel01);
		SpecialControlHandler.Add("g44_2_2_1_0_0_0_2_Name", Onxxx_ColumnLabel02);
		SpecialControlHandler.Add("g44_2_2_1_0_0_0_3_Name", Onxxx_ColumnLabel03);
		SpecialControlHandler.Add("g44_2_2_1_0_0_0_4_Name", Onxxx_ColumnLabel04);
		SpecialControlHandler.Add("g44_2_2_1_1_0_0_0_BG", Onxxx_GridControlBG00);
		SpecialControlHandler.Add("g44_2_2_1_1_0_0_2_Rank", Onxxx_GridControl00);
		SpecialControlHandler.Add("g44_2_2_1_1_0_0_3_ServerName", Onxxx_GridControl01);
		SpecialControlHandler.Add("g44_2_2_1_1_0_0_4_Name", Onxxx_GridControl02);
		SpecialControlHandler.Add("g44_2_2_1_1_0_0_5_Point", Onxxx_GridControl03);
		SpecialControlHandler.Add("g44_2_2_1_1_0_0_6_Icon", Onxxx_GridControl04);
		
		// Tab 1: three headers plus the cells of a point table row. The cells read the row's key
		// value (sorted index) and the param list.
		SpecialControlHandler.Add("g44_2_2_1_0_1_0_0_Name", Onxxx_ColumnLabel10);
		SpecialControlHandler.Add("g44_2_2_1_0_1_0_1_Name", Onxxx_ColumnLabel11);
		SpecialControlHandler.Add("g44_2_2_1_0_1_0_2_Name", Onxxx_ColumnLabel12);
		SpecialControlHandler.Add("g44_2_2_1_1_1_0_0_BG", Onxxx_GridControlBG10);
		SpecialControlHandler.Add("g44_2_2_1_1_1_0_4_Num", Onxxx_GridControl10);
		SpecialControlHandler.Add("g44_2_2_1_1_1_0_2_Desc", Onxxx_GridControl11);
		SpecialControlHandler.Add("g44_2_2_1_1_1_0_3_Point", Onxxx_GridControl12);
		
		// Tab 2 registers only column headers. RefreshGrid adds no rows for that tab.
		SpecialControlHandler.Add("g44_2_2_1_0_2_0_0_Name", Onxxx_ColumnLabel20);
		SpecialControlHandler.Add("g44_2_2_1_0_2_0_1_Name", Onxxx_ColumnLabel21);
		SpecialControlHandler.Add("g44_2_2_1_0_2_0_2_Name", Onxxx_ColumnLabel22);
		SpecialControlHandler.Add("g44_2_2_1_0_2_0_3_Name", Onxxx_ColumnLabel23);
		SpecialControlHandler.Add("g44_2_2_1_0_2_0_4_Name", Onxxx_ColumnLabel24);
		
		// Personal panel: remaining time, own activity points and own rank, each as a fixed name
		// label paired with a value callback.
		SpecialControlHandler.Add("g44_2_2_2_0_0_Label", Onxxx_g44_2_2_2_0_0_Label);
		SpecialControlHandler.Add("g44_2_2_2_1_1_0_Name", Onxxx_g44_2_2_2_1_1_0_Name);
		SpecialControlHandler.Add("g44_2_2_2_1_1_1_Value", Onxxx_g44_2_2_2_1_1_1_Value);
		SpecialControlHandler.Add("g44_2_2_2_1_2_0_Name", Onxxx_g44_2_2_2_1_2_0_Name);
		SpecialControlHandler.Add("g44_2_2_2_1_2_1_Value", Onxxx_g44_2_2_2_1_2_1_Value);
		SpecialControlHandler.Add("g44_2_2_2_1_3_0_Name", Onxxx_g44_2_2_2_1_3_0_Name);
		SpecialControlHandler.Add("g44_2_2_2_1_3_1_Value", Onxxx_g44_2_2_2_1_3_1_Value);
		
		SpecialControlHandler.Add("g44_2_2_2_2_1_Label", Onxxx_g44_2_2_2_2_1_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_8_EventIcon", Onxxx_g44_2_2_2_2_8_EventIcon);
		SpecialControlHandler.Add("g44_2_2_2_2_3_Progress", Onxxx_g44_2_2_2_2_3_Progress);
		
		// The four reward slots are numbered 4 to 7 in the widget names. Each wrapper passes tier
		// 1 to 4 to a shared Onxxx_Group_* method, so slot 4 reads row base + 1 and slot 7 reads
		// row base + 4.
		SpecialControlHandler.Add("g44_2_2_2_2_4_0_1_Label", Onxxx_g44_2_2_2_2_4_0_1_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_5_0_1_Label", Onxxx_g44_2_2_2_2_5_0_1_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_6_0_1_Label", Onxxx_g44_2_2_2_2_6_0_1_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_7_0_1_Label", Onxxx_g44_2_2_2_2_7_0_1_Label);
		
		SpecialControlHandler.Add("g44_2_2_2_2_4_1_1_Icon", Onxxx_g44_2_2_2_2_4_1_1_Icon);
		SpecialControlHandler.Add("g44_2_2_2_2_5_1_1_Icon", Onxxx_g44_2_2_2_2_5_1_1_Icon);
		SpecialControlHandler.Add("g44_2_2_2_2_6_1_1_Icon", Onxxx_g44_2_2_2_2_6_1_1_Icon);
		SpecialControlHandler.Add("g44_2_2_2_2_7_1_1_Icon", Onxxx_g44_2_2_2_2_7_1_1_Icon);
		
		SpecialControlHandler.Add("g44_2_2_2_2_4_1_2_Label", Onxxx_g44_2_2_2_2_4_1_2_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_5_1_2_Label", Onxxx_g44_2_2_2_2_5_1_2_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_6_1_2_Label", Onxxx_g44_2_2_2_2_6_1_2_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_7_1_2_Label", Onxxx_g44_2_2_2_2_7_1_2_Label);
		
		SpecialControlHandler.Add("g44_2_2_2_2_4_1_3_Label", Onxxx_g44_2_2_2_2_4_1_3_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_5_1_3_Label", Onxxx_g44_2_2_2_2_5_1_3_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_6_1_3_Label", Onxxx_g44_2_2_2_2_6_1_3_Label);
		SpecialControlHandler.Add("g44_2_2_2_2_7_1_3_Label", Onxxx_g44_2_2_2_2_7_1_3_Label);
		
		SpecialControlHandler.Add("g44_2_2_2_2_4_1_4_Highlight", Onxxx_g44_2_2_2_2_4_1_4_Highlight);
		SpecialControlHandler.Add("g44_2_2_2_2_5_1_4_Highlight", Onxxx_g44_2_2_2_2_5_1_4_Highlight);
		SpecialControlHandler.Add("g44_2_2_2_2_6_1_4_Highlight", Onxxx_g44_2_2_2_2_6_1_4_Highlight);
		SpecialControlHandler.Add("g44_2_2_2_2_7_1_4_Highlight", Onxxx_g44_2_2_2_2_7_1_4_Highlight);
		
		SpecialControlHandler.Add("g44_2_2_2_2_4_1_5_Check", Onxxx_g44_2_2_2_2_4_1_5_Check);
		SpecialControlHandler.Add("g44_2_2_2_2_5_1_5_Check", Onxxx_g44_2_2_2_2_5_1_5_Check);
		SpecialControlHandler.Add("g44_2_2_2_2_6_1_5_Check", Onxxx_g44_2_2_2_2_6_1_5_Check);
		SpecialControlHandler.Add("g44_2_2_2_2_7_1_5_Check", Onxxx_g44_2_2_2_2_7_1_5_Check);
		
		SpecialControlHandler.Add("g44_2_2_2_2_4_1_6_Grade", Onxxx_g44_2_2_2_2_4_1_6_Grade);
		SpecialControlHandler.Add("g44_2_2_2_2_5_1_6_Grade", Onxxx_g44_2_2_2_2_5_1_6_Grade);
		SpecialControlHandler.Add("g44_2_2_2_2_6_1_6_Grade", Onxxx_g44_2_2_2_2_6_1_6_Grade);
		SpecialControlHandler.Add("g44_2_2_2_2_7_1_6_Grade", Onxxx_g44_2_2_2_2_7_1_6_Grade);
		
		
		// Event Handler Button
		InitButtonHandler();
		
		// Event Handler Toggle
		InitToggleHandler();
	}
	
	#region Button Handler
	/// <summary>
	/// Handlers are named by string, so each string and its method name must change together. The
	/// three money buttons share OnClickMoneyPlus and differ only by the number passed with it.
	/// </summary>
	private void InitButtonHandler()
	{
		EventButtonAdder("g44_2_1_0_BackBtn", "OnBackButton");
		EventButtonAdder("g44_2_1_2_0_0_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g44_2_1_2_0_1_3_Btn", "OnClickMoneyPlus", 20);
		EventButtonAdder("g44_2_1_2_0_2_3_Btn", "OnClickMoneyPlus", 40);
		EventButtonAdder("g44_2_1_2_3_ChatBtn", "OnClickChatting");
		EventButtonAdder("g44_2_1_2_2_OptionBtn", "OnClickOption");
		EventButtonAdder("g44_2_1_2_1_MessageBtn", "OnClickMail");
		// This variant hands the clicked GameObject to the handler, which is how OnClickRewardIcon
		// reaches the row's UIContents key.
		EventButtonAdder_ParamGameObject("g44_2_2_1_1_0_0_6_Icon", "OnClickRewardIcon");
	}
	#endregion // Button Handler
	
	#region Toggle Handler
	/// <summary>
	/// All three tabs share OnChangeTab. The number passed (0, 1, 2) becomes mCurrTab and the child
	/// index that RefreshGrid activates.
	/// </summary>
	protected void InitToggleHandler()
	{
		EventToggleAdder("g44_2_2_0_0_Tab", "OnChangeTab", 0);
		EventToggleAdder("g44_2_2_0_1_Tab", "OnChangeTab", 1);
		EventToggleAdder("g44_2_2_0_2_Tab", "OnChangeTab", 2);
	}
	#endregion // Toggle Handler
	
	#region Handler
	/// <summary>
	/// The row's key value is the user AID that RefreshGrid stored for tab 0. The user's rank order
	/// is mapped to a reward band through GetActivityRewardID, and the g44_3 popup opens with that
	/// band's row ID. If the user is not in the rank info, nothing opens. If no band covers the
	/// order, ID 0 is passed on.
	/// </summary>
	void OnClickRewardIcon(GameObject go)
	{
		UIContents contents = go.GetComponent<UIContents>();
		long userAID = contents.GetKeyValue();
		
		CSRankManager.ActivityRank_INFO rankUser = CSRankManager.Instance.GetActivityRankInfo(userAID, mActionType);
		if (rankUser != null)
		{
			long rewardID = GetActivityRewardID(rankUser.Order);
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g44_3", 0, rewardID, false);
		}
	}
	/// <summary>
	/// Only a toggle whose value is true updates mCurrTab and rebuilds the grid, so a toggle being
	/// switched off does not trigger a second refresh. InitUI calls this directly after turning tab
	/// 0 on.
	/// </summary>
	void OnChangeTab(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if (toggle != null)
			{
				if (toggle.value == true)
				{
					mCurrTab = a_Param;
					RefreshGrid();
				}
			}
		}
	}
	
	/// <summary>
	/// Picks the screen title from the three known types. Any other type leaves the title empty.
	/// </summary>
	string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			_result = CSUtils.GetLocalString("CSG44_2__1");
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			_result = CSUtils.GetLocalString("CSG44_2__2");
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			_result = CSUtils.GetLocalString("CSG44_2__3");
		}
		
		return _result;
	}
	
	/// <summary>
	/// The three resource slots each pair an icon callback with an amount callback. Both callbacks
	/// for slot 0 use the all-order currency.
	/// </summary>
	string Onxxx_ResourceIcon0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string _result = string.Empty;
		_result = CSUIManagerUtils.Instance.GetMoneyIconString(LanvoTra.MoneyType.TWOPHASE_MULTIPLE_ALLORDER);
		return _result;
	}
	string Onxxx_ResourceLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSPlayer.Instance.GetString_AllOrder();
	}
	
	string Onxxx_ResourceIcon1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string _result = string.Empty;
		_result = CSUIManagerUtils.Instance.GetMoneyIconString(LanvoTra.MoneyType.SILVER);
		return _result;
	}
	/// <summary>
	/// Amounts are formatted only when non-negative. {0:N0} adds group separators and no decimals,
	/// so 1234567 shows as 1,234,567 in a culture using commas. A negative amount leaves the label
	/// empty.
	/// </summary>
	string Onxxx_ResourceLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		long silver = CSPlayer.Instance.GetMySilver();
		if (silver >= 0L)
			_result = string.Format("{0:N0}", silver);
		return _result;
	}
	
	string Onxxx_ResourceIcon2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string _result = string.Empty;
		_result = CSUIManagerUtils.Instance.GetMoneyIconString(LanvoTra.MoneyType.GOLD);
		return _result;
	}
	string Onxxx_ResourceLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		long gold = CSPlayer.Instance.GetMyGold();
		if (gold >= 0L)
			_result = string.Format("{0:N0}", gold);
		return _result;
	}
	
	/// <summary>
	/// All three tab labels are fixed localized strings that do not depend on mActionType.
	/// </summary>
	string Onxxx_TabLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		_result = CSUtils.GetLocalString("CSG44_2__16");
		
		return _result;
	}
	string Onxxx_TabLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		_result = CSUtils.GetLocalString("CSG44_2__17");
		
		return _result;
	}
	string Onxxx_TabLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		_result = CSUtils.GetLocalString("CSG44_2__18");
		
		return _result;
	}
	
	/// <summary>
	/// Text is set only when keyValue is 0. RefreshGrid sends the tab index along with its refresh
	/// of this widget.
	/// </summary>
	string Onxxx_g44_2_2_1_3_Tip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		if (keyValue == 0L)
		{
			_result = CSUtils.GetLocalString("CSG44_2__35");
		}
		else
		{
			
		}
		return _result;
	}
	/// <summary>
	/// Returns no text (None) because the work is done on the widget itself: its alpha starts at 0
	/// and becomes 1 only when the current server is known (ID &gt; 0) and its ServerSettingInfo
	/// value under the chosen column is positive. Of the three types, only PK names a column here.
	/// </summary>
	string Onxxx_g44_2_2_1_4_EventTip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string _result = string.Empty;
		
		if (keyValue == 0L)
		{
			float fAlpha = 0.0f;
			// 이벤트 중
			long curGameServerID = GlobalConfig.Instance.CurGameServerID;
			if (curGameServerID > 0L)
			{
				string culumnName = string.Empty;
				if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
				{
					
				}
				else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
				{
					culumnName = "SERVERINFO_SET_PK_APOINT";
				}
				else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
				{
					
				}
				
				long initPoint = CSVDataParser.Instance.GetCSVIntData("ServerSettingInfo", culumnName, curGameServerID);
				if (initPoint > 0L)
				{
					fAlpha = 1.0f;
				}
			}
			
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, fAlpha);
		}
		else
		{
			
		}
		return _result;
	}
	/// <summary>
	/// Builds the event notice from the CSG44_2__38 template, with {0} set to the type name and {1}
	/// set to the server's starting point value. If the value is not positive, or the server ID is
	/// not above 0, the label is empty.
	/// </summary>
	string Onxxx_g44_2_2_1_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		long curGameServerID = GlobalConfig.Instance.CurGameServerID;
		if (curGameServerID > 0L)
		{
			_result = CSUtils.GetLocalString("CSG44_2__38");
			
			string typeName = string.Empty;
			string culumnName = string.Empty;
			if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
			{
				typeName = CSUtils.GetLocalString("CSG44_2__1");
			}
			else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
			{
				typeName = CSUtils.GetLocalString("CSG44_2__2");
				culumnName = "SERVERINFO_SET_PK_APOINT";
			}
			else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
			{
				typeName = CSUtils.GetLocalString("CSG44_2__3");
			}
			
			long initPoint = CSVDataParser.Instance.GetCSVIntData("ServerSettingInfo", culumnName, curGameServerID);
			if (initPoint > 0L)
			{
				// The localized template must use only placeholders {0} and {1}. A higher index
				// would make string.Format throw FormatException.
				_result = string.Format(_result, typeName, initPoint);
			}
			else
			{
				_result = string.Empty;
			}
		}
		
		return _result;
	}
	
	/// <summary>
	/// Tab 0 column headers: fixed localized strings, one per column.
	/// </summary>
	string Onxxx_ColumnLabel00(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__4");
		return _result;
	}
	string Onxxx_ColumnLabel01(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__5");
		return _result;
	}
	string Onxxx_ColumnLabel02(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__6");
		return _result;
	}
	string Onxxx_ColumnLabel03(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__7");
		return _result;
	}
	string Onxxx_ColumnLabel04(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__8");
		return _result;
	}
	
	/// <summary>
	/// Alternates row backgrounds by the parity of KeyVar, the key name that RefreshGrid sets to
	/// the row index on tab 0. Rows 0, 1 and 2 get "", "Activity_1026" and "", so only odd rows get
	/// an image name.
	/// </summary>
	string Onxxx_GridControlBG00(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string _result = string.Empty;
		if (KeyVar % 2 == 0L)
		{
			
		}
		else
		{
			_result = "Activity_1026";
		}
		return _result;
	}
	/// <summary>
	/// For tab 0 rows, keyValue is a user AID from the rank list. The rank order is shown as text,
	/// then wrapped in color tags and given an outline by the viewer's relation to that user. The
	/// color wrap happens even when the lookup fails, leaving an empty coloured label.
	/// </summary>
	string Onxxx_GridControl00(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		if (keyValue > 0L)
		{
			CSRankManager.ActivityRank_INFO rankUser = CSRankManager.Instance.GetActivityRankInfo(keyValue, mActionType);
			if (rankUser != null)
			{
				_result = rankUser.Order.ToString();
			}
		}
		
		_result = SetLabelColor(keyValue, _result);
		SetLabelEffect(keyValue, cgo);
		return _result;
	}
	/// <summary>
	/// The server name is resolved from the rank entry's ServerID through the global server list.
	/// An unknown server leaves the text empty but still colored.
	/// </summary>
	string Onxxx_GridControl01(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		if (keyValue > 0L)
		{
			CSRankManager.ActivityRank_INFO rankUser = CSRankManager.Instance.GetActivityRankInfo(keyValue, mActionType);
			if (rankUser != null)
			{
				LanvoTra.CSGlobalGameServerInfo.GameServerData serverData = LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerData(rankUser.ServerID);
				if (serverData != null)
				{
					_result = serverData.ServerName;
				}
			}
		}
		
		_result = SetLabelColor(keyValue, _result);
		SetLabelEffect(keyValue, cgo);
		return _result;
	}
	string Onxxx_GridControl02(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		if (keyValue > 0L)
		{
			CSRankManager.ActivityRank_INFO rankUser = CSRankManager.Instance.GetActivityRankInfo(keyValue, mActionType);
			if (rankUser != null)
			{
				_result = rankUser.UserName;
			}
		}
		
		_result = SetLabelColor(keyValue, _result);
		SetLabelEffect(keyValue, cgo);
		return _result;
	}
	/// <summary>
	/// The user's point total is formatted by GetString_Currency, with the same color and outline
	/// rules as the other cells in the row.
	/// </summary>
	string Onxxx_GridControl03(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		if (keyValue > 0L)
		{
			CSRankManager.ActivityRank_INFO rankUser = CSRankManager.Instance.GetActivityRankInfo(keyValue, mActionType);
			if (rankUser != null)
			{
				_result = CSUtils.Instance.GetString_Currency(rankUser.Point);
			}
		}
		
		_result = SetLabelColor(keyValue, _result);
		SetLabelEffect(keyValue, cgo);
		return _result;
	}
	/// <summary>
	/// The rank band's icon name comes from ActivityReward, and three specific names are swapped
	/// for their Activity_* counterparts. SetButtonState applies the name to the button directly,
	/// which is why the result type is None. Rows with no rank entry keep their previous button
	/// state.
	/// </summary>
	string Onxxx_GridControl04(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string _result = string.Empty;
		if (keyValue > 0L)
		{
			CSRankManager.ActivityRank_INFO rankUser = CSRankManager.Instance.GetActivityRankInfo(keyValue, mActionType);
			if (rankUser != null)
			{
				long rewardID = GetActivityRewardID(rankUser.Order);
				_result = CSVDataParser.Instance.GetCSVData("ActivityReward", "ACTIVITYREWARD_RANK_ICON", rewardID);
				if (_result == "UI_1829")
					_result = "Activity_1027";
				else if (_result == "UI_1830")
					_result = "Activity_1043";
				else if (_result == "UI_1831")
					_result = "Activity_1044";
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, _result, true);
			}
		}
		return _result;
	}
	
	
	/// <summary>
	/// Tab 1 column headers: fixed localized strings.
	/// </summary>
	string Onxxx_ColumnLabel10(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__34");
		return _result;
	}
	string Onxxx_ColumnLabel11(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__9");
		return _result;
	}
	string Onxxx_ColumnLabel12(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__10");
		return _result;
	}
	
	/// <summary>
	/// Same odd/even background as tab 0, but keyed on keyValue, which RefreshGrid sets to the
	/// row's index after sorting.
	/// </summary>
	string Onxxx_GridControlBG10(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string _result = string.Empty;
		if (keyValue % 2 == 0L)
		{
			
		}
		else
		{
			_result = "Activity_1026";
		}
		return _result;
	}
	string Onxxx_GridControl10(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		// Displays the zero-based sorted index as a one-based row number: keyValue 0 shows "1" and
		// keyValue 9 shows "10".
		_result = (keyValue + 1).ToString();
		return _result;
	}
	/// <summary>
	/// Reads four params in order: action type, ordinal, object set type and command grade. If any
	/// is missing, it returns null before doing any lookup. Set type 1 shows the plain point
	/// description. Set type 2 formats the CSG44_2__19 template with the description and ordinal,
	/// and prefixes CSG44_2__36 when the grade flag is 1. Any other set type leaves the cell empty.
	/// </summary>
	string Onxxx_GridControl11(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		long actionType = 0L;
		if (xxxPar != null && xxxPar.Count > 0)
			actionType = xxxPar[0];
		else
			return null;
		
		long ordinal = 0L;
		if (xxxPar != null && xxxPar.Count > 1)
			ordinal = xxxPar[1];
		else
			return null;
		
		long objectSetType = 0L;
		if (xxxPar != null && xxxPar.Count > 2)
			objectSetType = xxxPar[2];
		else
			return null;
		
		long cmdgrade = 0L;
		if (xxxPar != null && xxxPar.Count > 3)
			cmdgrade = xxxPar[3];
		else
			return null;
		
		string pointName = CSVDataParser.Instance.GetKoreanName("ActivityPoint", "ACTIVITYPOINT_DESCRIPT", actionType);
		
		if (objectSetType == 1L)
		{
			_result = pointName;
		}
		else if (objectSetType == 2L)
		{
			_result = CSUtils.GetLocalString("CSG44_2__19");
			_result = string.Format(_result, pointName, ordinal);
			
			if (cmdgrade == 1L)
			{
				_result = CSUtils.GetLocalString("CSG44_2__36") + _result;
			}
		}
		return _result;
	}
	/// <summary>
	/// Uses the same four params as GridControl11 to find the point value. Set type 1 reads
	/// ACTIVITYPOINT_POINT. Set type 2 with ordinal &gt; 0 builds a column name from the grade
	/// flag: flag 1 and ordinal 3 give ACTIVITYPOINT_ITEM_MYTH_GRADE_3, and flag 0 gives
	/// ACTIVITYPOINT_POINT_GRADE_3. A point that is not positive shows "-".
	/// </summary>
	string Onxxx_GridControl12(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		long actionType = 0L;
		if (xxxPar != null && xxxPar.Count > 0)
			actionType = xxxPar[0];
		else
			return null;
		
		long ordinal = 0L;
		if (xxxPar != null && xxxPar.Count > 1)
			ordinal = xxxPar[1];
		else
			return null;
		
		long objectSetType = 0L;
		if (xxxPar != null && xxxPar.Count > 2)
			objectSetType = xxxPar[2];
		else
			return null;
		
		long cmdgrade = 0L;
		if (xxxPar != null && xxxPar.Count > 3)
			cmdgrade = xxxPar[3];
		else
			return null;
		
		long point = 0L;
		if (objectSetType == 1L)
		{
			point = CSVDataParser.Instance.GetCSVIntData("ActivityPoint", "ACTIVITYPOINT_POINT", actionType);
		}
		else if (objectSetType == 2L)
		{
			if (ordinal > 0L)
			{
				// CMDGRADE
				string columnName = string.Empty;
				if (cmdgrade == 0L)
				{
					columnName = "ACTIVITYPOINT_POINT_GRADE_";
				}
				else if (cmdgrade == 1L)
				{
					columnName = "ACTIVITYPOINT_ITEM_MYTH_GRADE_";
				}
				
				point = CSVDataParser.Instance.GetCSVIntData("ActivityPoint", columnName + ordinal, actionType);
			}
		}
		
		if (point > 0L)
		{
			_result = CSUtils.Instance.GetString_Currency(point);
		}
		else
		{
			_result = "-";
		}
		
		return _result;
	}
	
	/// <summary>
	/// Tab 2 column headers: fixed localized strings.
	/// </summary>
	string Onxxx_ColumnLabel20(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__29");
		return _result;
	}
	string Onxxx_ColumnLabel21(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__30");
		return _result;
	}
	string Onxxx_ColumnLabel22(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__31");
		return _result;
	}
	string Onxxx_ColumnLabel23(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__32");
		return _result;
	}
	string Onxxx_ColumnLabel24(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		_result = CSUtils.GetLocalString("CSG44_2__33");
		return _result;
	}
	
	string Onxxx_g44_2_2_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		_result = CSUtils.GetLocalString("CSG44_2__20");
		
		return _result;
	}
	string Onxxx_g44_2_2_2_1_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		_result = CSUtils.GetLocalString("CSG44_2__21");
		
		return _result;
	}
	/// <summary>
	/// If the stored time for this type has no seconds left, the label shows the CSG44_1__8 text.
	/// Otherwise the result type is None, and the coroutine writes the countdown into the label
	/// itself. StopCoroutine by name stops every running copy on this behaviour, so repeated
	/// refreshes keep a single countdown per screen.
	/// </summary>
	string Onxxx_g44_2_2_2_1_1_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		long myActionTime = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			myActionTime = CSPlayer.Instance.GetPlayerData(0, 12225L);
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			myActionTime = CSPlayer.Instance.GetPlayerData(0, 12226L);
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			myActionTime = CSPlayer.Instance.GetPlayerData(0, 12227L);
		}
		
		double time_second = CSTimeManager.Instance.GetRemainSeconds(myActionTime);
		if (time_second <= 0d)
		{
			_result = CSUtils.GetLocalString("CSG44_1__8");
		}
		else
		{
			resultType = ScriptNameType.None;
			
			StopCoroutine("OnUpdateTimeCoroutine");
			StartCoroutine("OnUpdateTimeCoroutine", cgo);
		}
		
		return _result;
	}
	string Onxxx_g44_2_2_2_1_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		_result = CSUtils.GetLocalString("CSG44_2__22");
		
		return _result;
	}
	/// <summary>
	/// Reads this type's activity point total from player info 0 and formats it as currency. An
	/// unknown type shows the formatted value of 0.
	/// </summary>
	string Onxxx_g44_2_2_2_1_2_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		// 유저 활동포인트
		long myActivityPoint = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			myActivityPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10149L);
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			myActivityPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10150L);
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			myActivityPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10151L);
		}
		
		_result = CSUtils.Instance.GetString_Currency(myActivityPoint);
		return _result;
	}
	string Onxxx_g44_2_2_2_1_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		_result = CSUtils.GetLocalString("CSG44_2__23");
		
		return _result;
	}
	/// <summary>
	/// Looks up the viewer's own AID in the rank info for this type. A ranked player sees the
	/// CSG44_2__25 template filled with their order. An unranked player sees CSG44_2__26.
	/// </summary>
	string Onxxx_g44_2_2_2_1_3_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		// 유저 활동포인트 순위
		long myAID = CSPlayer.Instance.GetMyAID();
		CSRankManager.ActivityRank_INFO rankUser = CSRankManager.Instance.GetActivityRankInfo(myAID, mActionType);
		if (rankUser != null)
		{
			_result = string.Format(CSUtils.GetLocalString("CSG44_2__25"), rankUser.Order);
		}
		else
		{
			_result = CSUtils.GetLocalString("CSG44_2__26");
		}
		return _result;
	}
	
	string Onxxx_g44_2_2_2_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string _result = string.Empty;
		
		_result = CSUtils.GetLocalString("CSG44_2__24");
		
		return _result;
	}
	/// <summary>
	/// Looks only at tier 4 (row base + 4) and counts how many Billing item columns for its reward
	/// are positive. With more than one item, the sprite is shown and its TweenScale restarts from
	/// its from scale. Otherwise the sprite is hidden and the tween disabled. Nothing changes when
	/// the tier has no reward type or the object has no TweenScale.
	/// </summary>
	string Onxxx_g44_2_2_2_2_8_EventIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string _result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		long rewardID_IndieGroup_Start = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			rewardID_IndieGroup_Start = 0;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			rewardID_IndieGroup_Start = 10000;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			rewardID_IndieGroup_Start = 20000;
		}
		
		long rewardID = rewardID_IndieGroup_Start + 4;
		long type = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", rewardID);
		if (type > 0L)
		{
			int count = 0;
			for (int idxBill = 1; idxBill <= 11; ++idxBill)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + idxBill, type);
				long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + idxBill, type);
				if (itemValue > 0L)
				{
					count++;
				}
			}
			
			// GetComponentInChildren also checks cgo itself. The bool test on the component uses
			// Unity's overloaded null check.
			TweenScale tween = cgo.GetComponentInChildren<TweenScale>();
			if (tween)
			{
				if (count > 1)
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
					cgo.transform.localScale = tween.from;
					tween.enabled = true;
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
					tween.enabled = false;
				}
			}
		}
		
		return _result;
	}
	/// <summary>
	/// The bar is split into four equal quarters, one per tier. The loop finds the first tier whose
	/// requirement is at least the player's points, and the quarter is filled in proportion to the
	/// distance from the previous tier. Example with tiers 100/300/600/1000 and 450 points: tier 3
	/// matches, pre 300, end 600, so the value is 0.5 + (150/300)*0.25 = 0.625.
	/// </summary>
	string Onxxx_g44_2_2_2_2_3_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		UIProgressBar progressBar = a_GO.GetComponent<UIProgressBar>();
		if (progressBar == null)
		{
			return null;
		}
		
		// 유저 활동포인트
		long myActionPoint = 0, rewardID_IndieGroup_Start = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			myActionPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10149L);
			rewardID_IndieGroup_Start = 0;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			myActionPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10150L);
			rewardID_IndieGroup_Start = 10000;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			myActionPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10151L);
			rewardID_IndieGroup_Start = 20000;
		}
		
		long maxRequireAPoint = 0;
		long reqPointStart = 0, reqPointEnd = 0, reqPointPre = 0;
		int rewardStep = 0;
		
		maxRequireAPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", rewardID_IndieGroup_Start + 4);
		for (int idx = 1; idx <= 4; idx++)
		{
			// The previous requirement is read only from tier 2 on, so tier 1 measures from 0.
			if (idx > 1)
				reqPointPre = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", rewardID_IndieGroup_Start + idx - 1);
			reqPointEnd = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", rewardID_IndieGroup_Start + idx);
			
			if (myActionPoint <= reqPointEnd)
			{
				rewardStep = idx - 1;
				break;
			}
		}
		
		// maxRequireAPoint is tier 4's requirement, the same as the last loop end. Points above it
		// never break the loop, and this branch fills the bar instead of using stale loop values.
		// Exactly 1000 in the example gives 0.75 + 1.0*0.25 = 1.0.
		if (myActionPoint > maxRequireAPoint)
		{
			progressBar.value = 1.0f;
		}
		else
		{
			long posPoint = reqPointEnd - reqPointPre;
			if (posPoint > 0L)
			{
				// The float casts keep the fraction: integer division of 150 by 300 would give 0.
				// A tier whose requirement equals the previous one has zero width, and the else
				// branch sets the bar to 0 for it.
				progressBar.value = (rewardStep * 0.25f) + (((float)(myActionPoint - reqPointPre) / (float)posPoint) * 0.25f);
			}
			else
			{
				progressBar.value = 0.0f;
			}
		}
		
		return result;
	}
	/// <summary>
	/// Slot wrappers: name group 4, 5, 6, 7 maps to tier index 1, 2, 3, 4 in
	/// Onxxx_Group_RewardReqPoint.
	/// </summary>
	string Onxxx_g44_2_2_2_2_4_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardReqPoint(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_5_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardReqPoint(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_6_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardReqPoint(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_7_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardReqPoint(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	/// <summary>
	/// Shows the point requirement of one tier, read from row base + index and formatted as
	/// currency.
	/// </summary>
	string Onxxx_Group_RewardReqPoint(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		long rewardID_IndieGroup_Start = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			rewardID_IndieGroup_Start = 0;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			rewardID_IndieGroup_Start = 10000;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			rewardID_IndieGroup_Start = 20000;
		}
		
		long reqPointEnd = 0;
		reqPointEnd = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", rewardID_IndieGroup_Start + a_Index);
		
		result = CSUtils.Instance.GetString_Currency(reqPointEnd);
		return result;
	}
	string Onxxx_g44_2_2_2_2_4_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardIcon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_5_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardIcon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_6_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardIcon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_7_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardIcon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	/// <summary>
	/// Counts positive Billing item columns 1 to 10 for the tier's reward. A single item takes its
	/// icon from item 1's reward type (commander, item or resource). Several items use the bundle's
	/// BILL_ICON_IMG. No items leaves the image name empty.
	/// </summary>
	string Onxxx_Group_RewardIcon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		long rewardID_IndieGroup_Start = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			rewardID_IndieGroup_Start = 0;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			rewardID_IndieGroup_Start = 10000;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			rewardID_IndieGroup_Start = 20000;
		}
		
		long rewardID = rewardID_IndieGroup_Start + a_Index;
		long type = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", rewardID);
		if (type > 0L)
		{
			int count = 0;
			for (int idxBill = 1; idxBill < 11; ++idxBill)
			{
				long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + idxBill, type);
				if (itemValue > 0L)
				{
					count++;
				}
			}
			
			if (count == 1)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", type);
				long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_1", type);
				if (itemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER) // 사령관
				{
					result = CSCMDBasicInfo.Instance.GetCMDIconName_TID(itemValue);
				}
				else if (itemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM) // 아이템
				{
					result = CSItemBasicInfo.Instance.GetItemIconName_TID(itemValue);
				}
				else if (itemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE) // 재화
				{
					result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)itemValue);
				}
			}
			else if (count > 1)
			{
				result = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", type);
			}
			
			// The old tooltip events are removed before press and release are added again with
			// this tier's row ID, so repeated refreshes do not stack handlers. Press leads to
			// OnPressSelectUI and release to OnReleaseSelectUI.
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(rewardID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(rewardID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
		}
		
		return result;
	}
	string Onxxx_g44_2_2_2_2_4_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardName(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_5_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardName(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_6_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardName(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_7_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardName(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	/// <summary>
	/// Formats the CSG44_2__27 template with the tier's ACTIVITY_INDIVIDUALREWARD_RANK value, read
	/// from row base + index.
	/// </summary>
	string Onxxx_Group_RewardName(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		long rewardID_IndieGroup_Start = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			rewardID_IndieGroup_Start = 0;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			rewardID_IndieGroup_Start = 10000;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			rewardID_IndieGroup_Start = 20000;
		}
		
		long rank = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_RANK", rewardID_IndieGroup_Start + a_Index);
		result = string.Format(CSUtils.GetLocalString("CSG44_2__27"), rank);
		
		return result;
	}
	string Onxxx_g44_2_2_2_2_4_1_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardItemName(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_5_1_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardItemName(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_6_1_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardItemName(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_7_1_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardItemName(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	/// <summary>
	/// A single-item reward shows item 1's name and count through the CSG44_2__28 template. If item
	/// 1's type is none of the three handled, {0} receives an empty name. Several items show
	/// CSG44_2__37 with the tier index. A tier with no reward type, or with no positive item
	/// columns, is left empty.
	/// </summary>
	string Onxxx_Group_RewardItemName(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		long rewardID_IndieGroup_Start = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			rewardID_IndieGroup_Start = 0;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			rewardID_IndieGroup_Start = 10000;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			rewardID_IndieGroup_Start = 20000;
		}
		
		long type = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", rewardID_IndieGroup_Start + a_Index);
		if (type > 0L)
		{
			int count = 0;
			for (int idxBill = 1; idxBill < 11; ++idxBill)
			{
				long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + idxBill, type);
				if (itemValue > 0L)
				{
					count++;
				}
			}
			
			if (count == 1)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", type);
				long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_1", type);
				long itemCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_1", type);
				if (itemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER) // 사령관
				{
					result = CSCMDBasicInfo.Instance.GetCMDName_BYTID(itemValue);
				}
				else if (itemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM) // 아이템
				{
					result = CSItemBasicInfo.Instance.GetItemName_TID(itemValue);
				}
				else if (itemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE) // 재화
				{
					result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((LanvoTra.MoneyType)itemValue);
				}
				
				result = string.Format(CSUtils.GetLocalString("CSG44_2__28"), result, itemCount);
			}
			else if (count > 1)
			{
				result = string.Format(CSUtils.GetLocalString("CSG44_2__37"), a_Index);
			}
		}
		
		return result;
	}
	string Onxxx_g44_2_2_2_2_4_1_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardHighlight(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_5_1_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardHighlight(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_6_1_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardHighlight(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_7_1_4_Highlight(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardHighlight(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	/// <summary>
	/// The highlight is lit when the player's points fall in the half-open range [previous tier,
	/// this tier). With tiers 100 and 300, 300 points light slot 3, not slot 2, because reaching a
	/// requirement moves the highlight on. Points above tier 4 light no slot. For tier 1 the lower
	/// bound is read from row base + 0.
	/// </summary>
	string Onxxx_Group_RewardHighlight(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		long apStart = 0;
		apStart = GetActivityPoint(mActionType);
		
		long requireAPointEnd = 0;
		long requireAPointPre = 0;
		requireAPointEnd = GetActivityReqPoint(mActionType, a_Index);
		requireAPointPre = GetActivityReqPoint(mActionType, a_Index - 1);
		
		if ((requireAPointEnd > apStart) && (apStart >= requireAPointPre))
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
		}
		
		return result;
	}
	string Onxxx_g44_2_2_2_2_4_1_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardCheck(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_5_1_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardCheck(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_6_1_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardCheck(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	string Onxxx_g44_2_2_2_2_7_1_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_Group_RewardCheck(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
	/// <summary>
	/// The check mark is shown only when the player's points are strictly above the tier's
	/// requirement. With a requirement of 300, 300 points leave it hidden and 301 show it.
	/// </summary>
	string Onxxx_Group_RewardCheck(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;
		
		if (mActionType < LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			return null;
		}
		
		long apStart = 0;
		apStart = GetActivityPoint(mActionType);
		
		long requireAPointEnd = 0;
		requireAPointEnd = GetActivityReqPoint(mActionType, a_Index);
		
		if (apStart > requireAPointEnd)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
		}
		
		return result;
	}
	string Onxxx_g44_2_2_2_2_4_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_Group_RewardGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g44_2_2_2_2_5_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_Group_RewardGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g44_2_2_2_2_6_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_Group_RewardGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}
	string Onxxx_g44_2_2_2_2_7_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_Group_RewardGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}
	/// <summary>
	/// Hides every child UISprite, inactive ones included, then for a single-item commander reward
	/// shows as many sprites from the start of the list as the commander's grade. The list must
	/// hold at least that many sprites. The UIGrid repositions them afterwards, and nothing is
	/// shown when the object has no UIGrid.
	/// </summary>
	string Onxxx_Group_RewardGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		
		long rewardID_IndieGroup_Start = 0;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			rewardID_IndieGroup_Start = 0;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			rewardID_IndieGroup_Start = 10000;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			rewardID_IndieGroup_Start = 20000;
		}
		
		UISprite[] spriteList = a_GO.GetComponentsInChildren<UISprite>(true);
		if (spriteList != null)
		{
			for (int idx = 0; idx < spriteList.Length; idx++)
			{
				spriteList[idx].gameObject.SetActive(false);
			}
			
			// CMDGRADE
			long rewardID = rewardID_IndieGroup_Start + index;
			long type = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", rewardID);
			if (type > 0L)
			{
				int count = 0;
				for (int idxBill = 1; idxBill < 11; ++idxBill)
				{
					long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + idxBill, type);
					if (itemValue > 0L)
					{
						count++;
					}
				}
				
				if (count == 1)
				{
					long cmdgrade = 0L;
					long actionGrade = 0L;
					
					long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", type);
					long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_1", type);
					if (itemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM) // 아이템
					{
						
					}
					else if (itemType == (long)CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER) // 사령관
					{
						cmdgrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(itemValue);
					}
					
					UIGrid grid = a_GO.GetComponent<UIGrid>();
					if (grid != null)
					{
						for (int idx = 0; idx < cmdgrade; idx++)
						{
							spriteList[idx].gameObject.SetActive(true);
							
							if (actionGrade > idx)
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(spriteList[idx].gameObject, CSReadOnly.DEF_NAME_UI_1309);
							}
							else
							{
								TSingleton<CSUtilManager>.Instance.SetUISprite(spriteList[idx].gameObject, CSReadOnly.DEF_NAME_UI_1308);
							}
						}
						
						grid.repositionNow = true;
					}
				}
			}
		}
		// The result type is None and the string is empty, because all changes are made on the
		// sprites directly.
		return string.Empty;
	}
	/// <summary>
	/// Press handler named in OnAddEvent, which receives the tier row ID. A single-item reward
	/// opens a detail popup by kind: s4_4 for a commander, s4_6 for an item (s4_1 text for a spell
	/// item), and s4_1 with a description for a resource. Several items open g44_3 in mode 1 for
	/// the row.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long rewardID)
	{
		long type = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_TYPE", rewardID);
		if (type > 0L)
		{
			int count = 0;
			for (int idxBill = 1; idxBill < 11; ++idxBill)
			{
				long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + idxBill, type);
				if (itemValue > 0L)
				{
					count++;
				}
			}
			
			if (count == 1)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", type);
				long itemValue = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_1", type);
				// The item value must exceed DEF_INIT_VALUE before any popup opens. Item types
				// outside the three cases open nothing.
				if (itemValue > CSReadOnly.DEF_INIT_VALUE)
				{
					switch ((CSEnum.SPECIAL_MISSION.REWARD_TYPE)itemType)
					{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER: // 사령관
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, itemValue, false);
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM: // 아이템
						long item_type = CSItemBasicInfo.Instance.GetItemType_TID(itemValue);
						switch ((LanvoTra.ItemType)item_type)
						{
						case LanvoTra.ItemType.CMD:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemValue, false);
							break;
						case LanvoTra.ItemType.SPELL:
							string icon_str = CSUtils.GetLocalString("CSG10_5__39");
							
							CSS4_1 controller_s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
							if (controller_s4_1 != null)
							{
								controller_s4_1.SetText(icon_str);
							}
							break;
						default:
							TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemValue, false);
							break;
						}
						break;
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE: // 재화
						CSS4_1 controller = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
						if (controller != null)
						{
							controller.SetText(CSUIManagerUtils.Instance.GetResourceDesc((LanvoTra.MoneyType)itemValue));
						}
						break;
					}
				}
			}
			else if (count > 1)
			{
				TSingleton<UIPrefabManager>.Instance.UIValOpen("g44_3", 1, rewardID, false);
			}
		}
	}
	/// <summary>
	/// Closes whichever of the three press popups is open. The g44_3 popup is not closed here;
	/// Update removes it once the selection moves to another object.
	/// </summary>
	void OnReleaseSelectUI(GameObject a_GO, long a_Index)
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
	/// Rewrites the label once per second from the stored end time for the type, recomputing the
	/// remaining seconds each pass rather than counting down locally. The gradient is switched on
	/// once less than a day remains. After expiry, the gradient is switched off, and after one
	/// frame the value widget is asked to refresh, which now takes the expired-text branch.
	/// </summary>
	IEnumerator OnUpdateTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (a_Label != null)
			{
				long time = 0;
				if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
				{
					time = CSPlayer.Instance.GetPlayerData(0, 12225L);
				}
				else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
				{
					time = CSPlayer.Instance.GetPlayerData(0, 12226L);
				}
				else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
				{
					time = CSPlayer.Instance.GetPlayerData(0, 12227L);
				}
				
				double totalSec = CSTimeManager.Instance.GetRemainSeconds(time);
				// Example: 90061 seconds becomes 1 day, 1 hour, 1 minute and 1 second, so
				// TotalDays is about 1.04 and the gradient stays off.
				System.TimeSpan remainTime = System.TimeSpan.FromSeconds(totalSec);
				
				while (totalSec > 0.0d)
				{
					if (!a_Label.applyGradient)
					{
						if (remainTime.TotalDays < 1.0d)
						{
							a_Label.applyGradient = true;
						}
					}
					
					a_Label.text = CSTimeManager.Instance.GetTimeStrKR(remainTime, false);
					yield return new WaitForSeconds(1f);
					
					totalSec = CSTimeManager.Instance.GetRemainSeconds(time);
					remainTime = System.TimeSpan.FromSeconds(totalSec);
				}
				
				a_Label.applyGradient = false;
			}
		}
		yield return null;
		
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g44_2_2_2_1_1_1_Value");
	}
	#endregion // Handler
	#region Value

	/// <summary>
	/// Returns the player's activity point total for the type, using the same three player data
	/// keys as the value and progress callbacks. Any other type returns 0.
	/// </summary>
	long GetActivityPoint(LanvoTra.ActionPointType type)
	{
		long actionPoint = 0;
		if (type == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			actionPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10149L);
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			actionPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10150L);
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			actionPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10151L);
		}
		return actionPoint;
	}
	/// <summary>
	/// Returns the ACTIVITY_INDIVIDUALREWARD_VAL requirement of row base + step. A step of 0 reads
	/// the base row itself, which the highlight uses as the lower bound for tier 1.
	/// </summary>
	long GetActivityReqPoint(LanvoTra.ActionPointType type, long step)
	{
		long actionPoint = 0, rewardID_IndieGroup_Start = 0;
		if (type == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			rewardID_IndieGroup_Start = 0;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			rewardID_IndieGroup_Start = 10000;
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			rewardID_IndieGroup_Start = 20000;
		}
		
		actionPoint = CSVDataParser.Instance.GetCSVIntData("ActivityIndividualReward", "ACTIVITY_INDIVIDUALREWARD_VAL", rewardID_IndieGroup_Start + step);
		return actionPoint;
	}

	/// <summary>
	/// Collects the ActivityReward rows whose group equals the type's integer value as text, and
	/// returns the first row whose inclusive rank range holds the order. With ranges 1-1, 2-3 and
	/// 4-10, order 3 returns the second row. If no range matches, or the list is empty, it returns
	/// 0, and overlapping ranges resolve in list order.
	/// </summary>
	long GetActivityRewardID(long order)
	{
		long rewardID = 0;
		List<long> list = CSVDataParser.Instance.GetColumnSameList("ActivityReward", "ACTIVITYREWARD_GROUP", ((int)mActionType).ToString());
		for (int i = 0; i < list.Count; ++i)
		{
			long rank_from = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_RANK_FROM", list[i]);
			long rank_to = CSVDataParser.Instance.GetCSVIntData("ActivityReward", "ACTIVITYREWARD_RANK_TO", list[i]);
			if (rank_from <= order && order <= rank_to)
			{
				rewardID = list[i];
				break;
			}
		}
		return rewardID;
	}

	/// <summary>
	/// Wraps text in a color tag closed by "[-]": bright green when the AID is the viewer's own,
	/// white otherwise.
	/// </summary>
	string SetLabelColorMine(long userAID, string text)
	{
		string keyString = string.Empty;
		if (CSPlayer.Instance.GetMyAID() == userAID)
		{
			keyString += "[" + CSReadOnly.COLOR_HEX_GREEN_BRIGHT + "]";
		}
		else
		{
			keyString += "[" + CSReadOnly.COLOR_HEX_WHITE + "]";
		}
		keyString += text;
		keyString += "[-]";
		return keyString;
	}
	/// <summary>
	/// Color rule for ranking cells: a fixed green tag for the viewer, the skyblue constant
	/// appended as is for members of the viewer's guild, black for everyone else. Testing for a
	/// guild ID of 0 first keeps two guildless players from matching as the same guild (0 == 0).
	/// </summary>
	string SetLabelColor(long userAID, string text)
	{
		string keyString = string.Empty;
		if (CSPlayer.Instance.GetMyAID() == userAID)
		{
			keyString += "[14DD22FF]";
		}
		else
		{
			long myGuildAID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
			long userGuildAID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(userAID);
			
			if (myGuildAID == 0L)
			{
				keyString += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
			}
			else if (myGuildAID == userGuildAID)
			{
				keyString += CSReadOnly.LBL_COLOR_HEX_BASE_SKYBLUE;
			}
			else
			{
				keyString += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
			}
			
		}
		keyString += text;
		keyString += "[-]";
		return keyString;
	}
	/// <summary>
	/// Mirrors SetLabelColor: the outline is on for the viewer and for guildmates, and off for
	/// others. The same guildless check comes first, and labels without a UILabel component are
	/// left alone.
	/// </summary>
	void SetLabelEffect(long userAID, GameObject labelObj)
	{
		UILabel label = labelObj.GetComponent<UILabel>();
		if (label)
		{
			if (CSPlayer.Instance.GetMyAID() == userAID)
			{
				label.effectStyle = UILabel.Effect.Outline;
			}
			else
			{
				long myGuildAID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
				long userGuildAID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(userAID);
				
				if (myGuildAID == 0L)
				{
					label.effectStyle = UILabel.Effect.None;
				}
				else if (myGuildAID == userGuildAID)
				{
					label.effectStyle = UILabel.Effect.Outline;
				}
				else
				{
					label.effectStyle = UILabel.Effect.None;
				}
			}
		}
	}
	/// <summary>
	/// Takes a guild ID directly instead of a user. Bright green is used only for the viewer's own
	/// guild, and white for other guilds or when the viewer has no guild.
	/// </summary>
	string SetLabelColorByGuild(long guildAID, string text)
	{
		string keyString = string.Empty;
		
		long myGuildAID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
		long userGuildAID = guildAID;
		
		if (myGuildAID == 0L)
		{
			keyString += "[" + CSReadOnly.COLOR_HEX_WHITE + "]";
		}
		else if (myGuildAID == userGuildAID)
		{
			keyString += "[" + CSReadOnly.COLOR_HEX_GREEN_BRIGHT + "]";
		}
		else
		{
			keyString += "[" + CSReadOnly.COLOR_HEX_WHITE + "]";
		}
		
		keyString += text;
		keyString += "[-]";
		return keyString;
	}
	
	#endregion // Value

	void RefreshGrid(int tab)
	{
		Transform columnGroupTransform = GetUIGameObject("g44_2_2_1_0_ColumnGroup");
		Transform listTransform = GetUIGameObject("g44_2_2_1_1_List");
		
		Transform listBGTransform = GetUIGameObject("g44_2_2_1_2_ListBG");
		UIPanel listPanel = listTransform.GetComponent<UIPanel>();
		UISprite listBGSprite = listBGTransform.GetComponent<UISprite>();
		// Tab 0 uses a shorter clip region (338 vs 380) and background (380 vs 424) than the other
		// tabs. The tip widgets then receive the tab index so they can show or hide their text for
		// it.
		if (tab == 0)
		{
			listPanel.baseClipRegion = new Vector4(-174f, -48f, 594f, 338f);
			listBGSprite.height = 380;
		}
		else
		{
			listPanel.baseClipRegion = new Vector4(-174f, -69f, 594f, 380f);
			listBGSprite.height = 424;
		}
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, tab, "g44_2_2_1_3_Tip");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, tab, "g44_2_2_1_4_EventTip");
		
		// All column and list children are deactivated first, so only the child at the tab index
		// is visible afterwards. GetChild throws for an index at or past the child count, so the
		// null checks below do not cover a tab with no matching child.
		int count = columnGroupTransform.childCount;
		for (int index = 0; index < count; ++index)
		{
			GameObject childObject = columnGroupTransform.GetChild(index).gameObject;
			childObject.SetActive(false);
		}
		count = listTransform.childCount;
		for (int index = 0; index < count; ++index)
		{
			GameObject childObject = listTransform.GetChild(index).gameObject;
			childObject.SetActive(false);
		}
		
		Transform columnTransform = columnGroupTransform.GetChild(tab);
		if (columnTransform == null)
		{
			return;
		}
		Transform listItemTransform = listTransform.GetChild(tab);
		if (listItemTransform == null)
		{
			return;
		}
		GameObject columnObject = columnTransform.gameObject;
		GameObject listItemObject = listItemTransform.gameObject;
		columnObject.SetActive(true);
		listItemObject.SetActive(true);
		
		// 리스트 UIReuseGrid.InitGrid & AddItem
		UIReuseGrid reuseGrid = listItemObject.GetComponent<UIReuseGrid>();
		if (reuseGrid == null)
		{
			return;
		}
		// The grid is initialized once, then cleared on every refresh, so switching tabs rebuilds
		// the rows from current data rather than appending to them.
		if (reuseGrid.IsInit() == false)
		{
			reuseGrid.InitData(null);
		}
		reuseGrid.ClearItem(false);
		if (tab == 0)
		{
			// Tab 0 rows: key name is the position in the rank list (read by BG00), and key value
			// is the user AID (read by every ranking cell and by OnClickRewardIcon).
			List<long> rankIDList = CSRankManager.Instance.GetActivityRankList(mActionType);
			for (int idx = 0; idx < rankIDList.Count; idx++)
			{
				UIReuseContentsData data = new UIReuseContentsData();
				data.SetKeyName(idx);
				data.SetKeyValue(rankIDList[idx]);
				reuseGrid.AddItem(data, false);
			}
		}
		else if (tab == 1)
		{
			// Tab 1 rows are gathered as five-entry lists (point, point row ID, grade, reward
			// type, myth flag) and sorted before being given to the grid. AddData is cleared
			// before each row, so its entries always sit at indices 0 to 4.
			CSSortingController controller = new CSSortingController();
			List<object> AddData = new List<object>();

			List<long> activityPointIDList = CSVDataParser.Instance.GetColumnSameList("ActivityPoint", "ACTIVITYPOINT_GROUP", ((int)mActionType).ToString());
			for (int idx = 0; idx < activityPointIDList.Count; idx++)
			{
				long rewardType = CSVDataParser.Instance.GetCSVIntData("ActivityPoint", "ACTIVITYPOINT_REWARDTYPE", activityPointIDList[idx]);
				if (rewardType == 1L) // 재화
				{
					long point = CSVDataParser.Instance.GetCSVIntData("ActivityPoint", "ACTIVITYPOINT_POINT", activityPointIDList[idx]);
					AddData.Clear();
					AddData.Add(point); //0
					AddData.Add(activityPointIDList[idx]); //1
					AddData.Add(0L); //2
					AddData.Add(rewardType); //3
					AddData.Add(0L); //4
					controller.AddSortingData<CSSortingData>(AddData);
				}
				else if (rewardType == 2L) // 아이템
				{
					// For item rewards, grades 1 to 10 each add a grade row when either point is
					// positive, plus a myth row with flag 1 when the myth point is positive.
					// Example: grade 3 with item point 0 and myth point 50 adds a row with point
					// 0, then one with point 50.
					for (int i = 1; i <= 10; ++i)
					{
						string columnName_Grade = "ACTIVITYPOINT_POINT_GRADE_";
						string columnName_Myth = "ACTIVITYPOINT_ITEM_MYTH_GRADE_";
						
						long point_Item = CSVDataParser.Instance.GetCSVIntData("ActivityPoint", columnName_Grade + i, activityPointIDList[idx]);
						long point_Myth = CSVDataParser.Instance.GetCSVIntData("ActivityPoint", columnName_Myth + i, activityPointIDList[idx]);
						if (point_Item <= 0L && point_Myth <= 0L)
						{
							continue;
						}

						AddData.Clear();
						AddData.Add(point_Item); //0
						AddData.Add(activityPointIDList[idx]); //1
						AddData.Add((long)i); //2
						AddData.Add(rewardType); //3
						AddData.Add(0L); //4
						controller.AddSortingData<CSSortingData>(AddData);
						
						if (point_Myth > 0L)
						{
							AddData.Clear();
							AddData.Add(point_Myth); //0
							AddData.Add(activityPointIDList[idx]); //1
							AddData.Add((long)i); //2
							AddData.Add(rewardType); //3
							AddData.Add(1L); //4
							controller.AddSortingData<CSSortingData>(AddData);
						}
					}
				}
			}
			
			// The index after sorting becomes each row's key value, which BG10 and GridControl10
			// read. The first four entries become params 0 to 3, and the myth flag is not passed
			// on.
			controller.OnSortingData(false, true);

			List<ISorting> sortingList = controller.GetSortingDataList();
			for (int idx = 0; idx < sortingList.Count; idx++)
			{
				ISorting sorting = sortingList[idx];
				List<object> data = sorting.GetData();
				
				UIReuseContentsData reuseData = new UIReuseContentsData();
				reuseData.SetKeyValue(idx);
				// The unboxing casts need each entry to have been added as a long, as every value
				// above is. A boxed int there would throw InvalidCastException.
				reuseData.SetParam((long)data[0], 0);
				reuseData.SetParam((long)data[1], 1);
				reuseData.SetParam((long)data[2], 2);
				reuseData.SetParam((long)data[3], 3);
				reuseGrid.AddItem(reuseData, false);
			}
		}
		// Tab 2 reaches this point with a cleared, empty grid.
		reuseGrid.UpdateAllCellData();
	}
	/// <summary>
	/// Full refresh: rebuilds the current tab, scrolls the list back to its start, then updates the
	/// cells again so they match the reset position.
	/// </summary>
	public void RefreshGrid()
	{
		RefreshGrid(mCurrTab);
		
		Transform listTransform = GetUIGameObject("g44_2_2_1_1_List");
		UIReuseScrollView listReuseScrollView = listTransform.GetComponent<UIReuseScrollView>();
		listReuseScrollView.ResetPosition();
		
		Transform listItemTransform = listTransform.GetChild(mCurrTab);
		if (listItemTransform == null)
		{
			return;
		}
		UIReuseGrid reuseGrid = listItemTransform.GetComponent<UIReuseGrid>();
		if (reuseGrid == null)
		{
			return;
		}
		reuseGrid.UpdateAllCellData();
	}
	/// <summary>
	/// Rebuilds the current tab without resetting the scroll position.
	/// </summary>
	public void UpdateGrid()
	{
		RefreshGrid(mCurrTab);
	}
	public void InitUI( LanvoTra.ActionPointType type )
	{
		// The type must be stored before the refresh messages, because the callbacks they trigger
		// read mActionType.
		mActionType = type;
		
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g44_2_1_1_Title");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g44_2_2_1_4_EventTip");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g44_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g44_2_2_2_Info");
		
		GameObject toggle = GetGameObject("g44_2_2_0_0_Tab");
		// The toggle is turned on before OnChangeTab is called directly, because OnChangeTab acts
		// only when the toggle's value is already true.
		TSingleton<CSUtilManager>.Instance.ToggleOn(toggle, 0f, 0f);
		OnChangeTab(0, toggle);
		
		string text = string.Empty;
		if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_HERO)
		{
			text = CSUtils.GetLocalString("CSG44_2__1");
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_PK)
		{
			text = CSUtils.GetLocalString("CSG44_2__2");
		}
		else if (mActionType == LanvoTra.ActionPointType.ACTION_POINT_COMPOSITE)
		{
			text = CSUtils.GetLocalString("CSG44_2__3");
		}
		
		SetTitle(text);
		
		// 헤드업 오픈
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}
	
	/// <summary>
	/// While anything is selected, it checks the selected object's name by substring. A selection
	/// whose name contains none of the listed names deletes the g44_3 popup and clears the
	/// selection, so clicking elsewhere closes the reward detail. Matching by substring lets any
	/// object whose name contains g44_3 keep the popup open.
	/// </summary>
	public void Update()
	{
		if (UICamera.selectedObject != null)
		{
			GameObject selectObj = UICamera.selectedObject;
			string selctObjName = selectObj.name;
			if (!selctObjName.Contains("g44_3")	// 그리드의 리워드 보상내역버튼
			    	&& !selctObjName.Contains("g44_2_2_1_1_0_0_6_Icon")
						&& !selctObjName.Contains("g44_2_2_2_2_4_1_1_Icon")
							&& !selctObjName.Contains("g44_2_2_2_2_5_1_1_Icon")
								&& !selctObjName.Contains("g44_2_2_2_2_6_1_1_Icon")
									&& !selctObjName.Contains("g44_2_2_2_2_7_1_1_Icon"))
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete("g44_3");
				UICamera.selectedObject = null;
			}
		}
	}
}
