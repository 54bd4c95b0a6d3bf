/*
 * Shows a popup grid of at most two nations that follow a given nation, and acts on the one the
 * player picks. InitUI stores the current nation and a mode, then refreshes the grid.
 * UpdateGridControls fills the grid rows, putting first the nation whose NET_REQ_RECOMMEND equals
 * the current nation. The handlers registered in InitUIManager fill each row's controls from
 * Nation table data. Most of them compare the row's NET_REQ_RECOMMEND with mNationTID to choose
 * between two looks. A row click either switches to the lobby with a troop preselected (mode 1) or
 * passes the nation to g10_1 and closes this popup (mode 2).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG10_20 : UIManager2 
{
	/// <summary>
	/// The nation that every row is compared against through NET_REQ_RECOMMEND. It is 0 until
	/// InitUI sets it, and only InitUI writes it.
	/// </summary>
	private long mNationTID = 0L;
	/// <summary>
	/// Selects what a row click does: 1 goes to the lobby and 2 notifies g10_1. Any other value
	/// makes the click do nothing.
	/// </summary>
	private long mType = 0L;

	public CSG10_20()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		// Each entry maps a control name to a handler that returns a string and sets the out
		// result type. The handler name does not always match the control name, as on the icon and
		// recommend entries below.
		SpecialControlHandler.Add("g10_20_1_1_Title", Onxxx_g10_20_1_1_Title);
		SpecialControlHandler.Add("g10_20_2_2_0_1_Title", Onxxx_g10_20_2_2_0_1_Title);
		SpecialControlHandler.Add("g10_20_2_2_0_2_Label", Onxxx_g10_20_2_2_0_2_Label);
		SpecialControlHandler.Add("g10_20_2_2_0_3_1_Icon", Onxxx_g10_20_2_2_0_1_Icon);
		SpecialControlHandler.Add("g10_20_2_2_0_4_Recommend", Onxxx_g10_20_2_2_0_7_Recommend);
		SpecialControlHandler.Add("g10_20_2_2_0_4_1_Label", Onxxx_g10_20_2_2_0_7_1_Label);
		SpecialControlHandler.Add("g10_20_2_2_0_5_0_DifficultyIcon", Onxxx_g10_20_2_2_0_5_0_DifficultyIcon);
		SpecialControlHandler.Add("g10_20_2_2_0_5_1_Label", Onxxx_g10_20_2_2_0_5_1_Label);
		SpecialControlHandler.Add("g10_20_2_2_0_6_0_Label", Onxxx_g10_20_2_2_0_6_0_Label);
		SpecialControlHandler.Add("g10_20_2_2_0_7_0_Label", Onxxx_g10_20_2_2_0_7_0_Label);
		SpecialControlHandler.Add("g10_20_2_2_0_7_3_Label", Onxxx_g10_20_2_2_0_7_3_Label);

		// Buttons are wired after the control handlers; InitToggleHandler currently registers
		// nothing.
		InitButtonHandler();
		InitToggleHandler();
	}

	protected void	InitButtonHandler()
	{
		EventButtonAdder("g10_20_1_2_ExitBtn", "OnBackButton");
		// The GameObject variant passes the clicked control to the handler, so the handler can
		// read that row's key from its UIContents.
		EventButtonAdder_ParamGameObject("g10_20_2_2_0_6_Btn", "OnClick_g10_20_2_2_0_0_BG");
	}

	protected void	InitToggleHandler()
	{
	}

	public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long keyValue)
	{
		// Only this grid is filled here; calls for any other grid name do nothing.
		if(uigo.name == "g10_20_2_2_Grid")
		{
			gridBuilder.InitDataWithoutDelete(this);

			// These are the candidate nations that come after mNationTID, in the order the helper
			// returns them.
			List<long>	listNation = TSingleton<CSUtilManager>.Instance.GetNextNationList(mNationTID);

			long	tNationTID = 0;
			// Finds the first candidate that recommends mNationTID. Example: if the list is [101,
			// 102] and only 102 recommends it, the list becomes [102, 101].
			for(int i = 0; i < listNation.Count; ++i)
			{
				long	netRecom = CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", listNation[i]);
				if(mNationTID == netRecom)
				{
					tNationTID = listNation[i];
					break;
				}
			}
			// When no candidate matches, tNationTID stays 0 and the order is left unchanged.
			// Remove drops only the first occurrence before the ID is reinserted at the front.
			if(tNationTID > 0)
			{
				listNation.Remove(tNationTID);
				listNation.Insert(0, tNationTID);
			}

			// The limit of two is applied after the reordering, so the recommended nation is kept
			// even when there are three or more candidates. An empty list adds no rows.
			int	count = Mathf.Min(listNation.Count, 2);
			for(int i = 0; i < count; ++i)
			{
				SortingData2	data = new SortingData2();
				// Each row is keyed by its nation TID; the handlers below use keyValue as a Nation
				// table ID.
				data.KeyValue = listNation[i];

				gridBuilder.AddData(i, data);
			}

			gridBuilder.AddMakeTable(this, false);

			UIGrid	tGrid = gridBuilder.GetComponent<UIGrid>();
			if(tGrid)
			{
				// Forces the grid to lay out the newly added rows.
				tGrid.repositionNow = true;
			}
		}
	}

	//!< 국가그룹에 있는 국가 데이터를 가지고 온다.
	List<long>	GetNationTIDList(long a_NationGID)
	{
		// Always returns a list, never null; it is empty when the group ID is not positive or the
		// group lookup returns null.
		List<long>	nationGIDList = new List<long>();

		if(a_NationGID > 0)
		{
			List<long>	nationTIDList = TSingleton<CSDicDataManager>.Instance.GetNationTIDListByGID(a_NationGID);

			if(nationTIDList != null)
			{
				for(int i = 0; i < nationTIDList.Count; ++i)
				{
					long	tNationTID = nationTIDList[i];

					long	natMode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", tNationTID);
					if(natMode == 0) // 노말 난이도만 가지고 온다.
					{
						nationGIDList.Add(tNationTID);
					}
				}
			}
		}
		
		return	nationGIDList;
	}

	void	OnClick_g10_20_2_2_0_0_BG(GameObject a_GO)
	{
		// A click on an object without UIContents is ignored.
		UIContents	uiContents = a_GO.GetComponent<UIContents>();
		if(uiContents != null)
		{
			long	keyValue = uiContents.GetKeyValue();

			if(mType == 1)
			{
				// Mode 1 uses only the first troop the player has for the chosen nation. With no
				// troops, nothing happens and the popup stays open.
				List<long>	listTroopsTID = CSPlayer.Instance.GetPlayerInfo(0).GetTrooposList(keyValue);
				if(listTroopsTID != null && listTroopsTID.Count > 0)
				{
					// Both values are set before ChangeScene so that they are already in place
					// when the lobby sub-scene opens.
					TSingleton<CSUtilManager>.Instance.IsSelectNextTroop = true;
					TSingleton<CSUtilManager>.Instance.SelectedNextTroopTID = listTroopsTID[0];
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Next_Win);
				}
			}
			else if(mType == 2)
			{
				// Mode 2 sends the chosen nation key to g10_1 and then deletes this popup by its
				// object name.
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, keyValue, "g10_1");
				TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
			}
		}
	}

	string Onxxx_g10_20_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string resultStr	= CSUtils.GetLocalString("CSG10_20__5");
		
		return	resultStr;
	}

	string Onxxx_g10_20_2_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The image name is the nation's NAT_MAP_BG with "_A" appended. A non-positive key gives
		// an empty name.
		resultType	= ScriptNameType.ImageName;
		string resultName	= string.Empty;

		if(keyValue > 0)
		{
			resultName	= CSVDataParser.Instance.GetCSVData("Nation", "NAT_MAP_BG", keyValue);
			resultName += "_A";
		}

		return	resultName;
	}

	string	Onxxx_g10_20_2_2_0_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;
		
		if(keyValue > 0)
		{
			long	natIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", keyValue);

			// The map number comes from the Nation row whose ID is NAT_INDEX plus one. For
			// example, NAT_INDEX 5 reads NAT_MAP_NUM of row 6.
			long	natMapNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", natIndex + 1);
			if(natMapNum > 0)
			{
				result = natMapNum.ToString() + CSUtils.GetLocalString("CSG10_3__4");

			}
		}

		return	result;
	}

	string	Onxxx_g10_20_2_2_0_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		StringBuilder	strHlep		= new StringBuilder();

		if(keyValue > 0)
		{
			string	natName	= CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", keyValue);

			// Puts each character on its own line with no trailing newline. For example, "ABC"
			// becomes "A\nB\nC".
			char[]	cnatName	= natName.ToCharArray();
			for(int i = 0; i < cnatName.Length; ++i)
			{
				strHlep.Append(cnatName[i]);

				if(cnatName.Length != (i + 1))
				{
					strHlep.Append("\n");
				}
			}
		}

		return	strHlep.ToString();
	}

	string	Onxxx_g10_20_2_2_0_5_0_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.ImageName;
		// Starts with sprite DEF_NAME_UI_1204 and switches to DEF_NAME_UI_1201 only when the
		// player's nation has variable 303 equal to 1. A missing nation keeps the default.
		string	resultStr	= CSReadOnly.DEF_NAME_UI_1204;

		if(keyValue > 0)
		{
			Nation	mNation	= CSPlayer.Instance.myPlayerInfoManager.GetNation(keyValue);
			if(mNation != null)
			{
				long	clrValue = mNation.GetVarValue(303);

				if(clrValue == 1)
				{
					resultStr	= CSReadOnly.DEF_NAME_UI_1201;
				}
			}
		}
		
		return	resultStr;
	}

	string	Onxxx_g10_20_2_2_0_5_1_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.ImageName;
		string	resultStr	= CSReadOnly.DEF_NAME_UI_1204;
		
		if(keyValue > 0)
		{
			// Same check as the previous handler, but on the nation found by adding
			// Con_N_DefaultStartID to the key. The next handler uses Con_H_DefaultStartID instead.
			keyValue += CSReadOnly.Con_N_DefaultStartID;
			Nation	mNation	= CSPlayer.Instance.myPlayerInfoManager.GetNation(keyValue);
			if(mNation != null)
			{
				long	clrValue = mNation.GetVarValue(303);
				
				if(clrValue == 1)
				{
					resultStr	= CSReadOnly.DEF_NAME_UI_1201;
				}
			}
		}
		
		return	resultStr;
	}
	
	string	Onxxx_g10_20_2_2_0_5_2_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.ImageName;
		string	resultStr	= CSReadOnly.DEF_NAME_UI_1204;
		
		if(keyValue > 0)
		{
			keyValue += CSReadOnly.Con_H_DefaultStartID;
			Nation	mNation	= CSPlayer.Instance.myPlayerInfoManager.GetNation(keyValue);
			if(mNation != null)
			{
				long	clrValue = mNation.GetVarValue(303);
				
				if(clrValue == 1)
				{
					resultStr	= CSReadOnly.DEF_NAME_UI_1201;
				}
			}
		}
		
		return	resultStr;
	}

	string	Onxxx_g10_20_2_2_0_6_Act(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;

		if(keyValue > 0)
		{
			long	natIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", keyValue);

			long	natGNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", natIndex);
			if(natGNum > 0)
			{
				string	natGNumStr = natGNum.ToString() + CSUtils.GetLocalString("CSG10_3__2");

				long	nationModeClass = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", keyValue);
				string	modeText = string.Empty;
				if(nationModeClass == 0)		{	modeText = CSUtils.GetLocalString("CSG10_20__1");	}
				else if(nationModeClass == 1)	{	modeText = CSUtils.GetLocalString("CSG10_20__2");	}
				else if(nationModeClass == 2)	{	modeText = CSUtils.GetLocalString("CSG10_20__3");	}

				// Produces "group [mode]". A NAT_MODE_CLASS outside 0 to 2 leaves the brackets
				// empty, and a non-positive NATG_NUM gives an empty string.
				result = "{0} [{1}]";
				result = string.Format(result, natGNumStr, modeText);
			}
		}

		return	result;
	}

	string	Onxxx_g10_20_2_2_0_7_Recommend(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns no text; its only effect is setting the control's alpha. The control is fully
		// visible on the recommended row and hidden on the others. A non-positive key leaves the
		// alpha unchanged.
		resultType	= ScriptNameType.None;
		string			result	= string.Empty;

		if(keyValue > 0)
		{
			long	nationTID = mNationTID;
			long	netRecom	= CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);
			
			if(nationTID == netRecom)
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
			}
		}
		
		return	result;
	}
	
	string	Onxxx_g10_20_2_2_0_7_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;

		result = CSUtils.GetLocalString("CSG10_20__4");

		return	result;
	}
	
	string	Onxxx_g10_20_2_2_0_5_0_DifficultyIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.None;
		string			result	= string.Empty;
		if(keyValue > 0)
		{
			long	nationTID = mNationTID;
			long	netRecom	= CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);

			long	maxStar = 0;
			string	spriteName = string.Empty;
			// The recommended row fills 2 slots with UI_2030, and other rows fill 3 slots with
			// UI_2029. Remaining children get UI_2032. Example: with 3 children, a recommended row
			// shows UI_2030, UI_2030, UI_2032.
			if(nationTID == netRecom)
			{
				maxStar		= 2;
				spriteName	= "UI_2030";
			}
			else
			{
				maxStar		= 3;
				spriteName	= "UI_2029";
			}

			int	childCount = cgo.transform.childCount;

			// When the control has fewer children than maxStar, no sprite is changed.
			if(maxStar <= childCount)
			{
				for(int i = 0; i < childCount; ++i)
				{
					Transform	trans = cgo.transform.GetChild(i);
					if(i < maxStar)
					{
						TSingleton<CSUtilManager>.Instance.SetUISprite(trans.gameObject, spriteName);
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetUISprite(trans.gameObject, "UI_2032");
					}
				}
			}
		}

		return	result;
	}

	string	Onxxx_g10_20_2_2_0_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;
		if(keyValue > 0)
		{
			long	nationTID = mNationTID;
			long	netRecom	= CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);

			// Picks between two fixed localized texts depending on whether this row recommends
			// mNationTID.
			if(nationTID == netRecom)
			{
				result = CSUtils.GetLocalString("CSG10_20__8");
			}
			else
			{
				result = CSUtils.GetLocalString("CSG10_20__9");
			}
		}
		
		return	result;
	}
	
	string	Onxxx_g10_20_2_2_0_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;

		result = CSUtils.GetLocalString("CSG10_20__10");
		
		return	result;
	}
	
	string	Onxxx_g10_20_2_2_0_7_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;

		result = CSUtils.GetLocalString("CSG10_20__11");
		
		return	result;
	}
	
	string	Onxxx_g10_20_2_2_0_7_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;
		if(keyValue > 0)
		{
			long	nationTID = mNationTID;
			long	netRecom	= CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);

			if(nationTID == netRecom)
			{
				result = CSUtils.GetLocalString("CSG10_20__12");
			}
			else
			{
				result = CSUtils.GetLocalString("CSG10_20__13");
			}
		}
		
		return	result;
	}

	string	Onxxx_g10_20_2_2_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		StringBuilder	strHlep		= new StringBuilder();

		// Builds up to three parts: "group [mode]", " map number", and " name". Each part is
		// appended only when its value is positive or non-empty. Example: group 3 and map 2 give
		// "3<suffix> [mode] 2<suffix> name". Without a group, the text starts with a space.
		if(keyValue > 0)
		{
			long	natIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", keyValue);
			long	natGNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", natIndex);

			if(natGNum > 0)
			{
				string	natGNumStr = natGNum.ToString() + CSUtils.GetLocalString("CSG10_3__2");

				long	nationModeClass = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", keyValue);
				string	modeText = string.Empty;
				if(nationModeClass == 0)		{	modeText = CSUtils.GetLocalString("CSG10_20__1");	}
				else if(nationModeClass == 1)	{	modeText = CSUtils.GetLocalString("CSG10_20__2");	}
				else if(nationModeClass == 2)	{	modeText = CSUtils.GetLocalString("CSG10_20__3");	}
				
				strHlep.Append(string.Format("{0} [{1}]", natGNumStr, modeText));
			}

			long	natMapNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", keyValue);
			if(natMapNum > 0)
			{
				strHlep.Append(" ");
				strHlep.Append(natMapNum);
				strHlep.Append(CSUtils.GetLocalString("CSG10_3__4"));
			}

			string	natName	= CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", keyValue);
			if(!string.IsNullOrEmpty(natName))
			{
				strHlep.Append(" ");
				strHlep.Append(natName);
			}
		}
		return	strHlep.ToString();
	}

	string	Onxxx_g10_20_2_2_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;
		if(keyValue > 0)
		{
			long	nationTID = mNationTID;
			long	netRecom	= CSVDataParser.Instance.GetCSVIntData("Nation", "NET_REQ_RECOMMEND", keyValue);
			
			// Non-recommended rows get a fixed text. Recommended rows fill the CSG10_20__6
			// template with group and mode, or get an empty string when NATG_NUM is not positive.
			if(nationTID == netRecom)
			{
				long	natIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", keyValue);
				long	natGNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", natIndex);

				if(natGNum > 0)
				{
					string	natGNumStr = natGNum.ToString() + CSUtils.GetLocalString("CSG10_3__2");

					long	nationModeClass = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", keyValue);
					string	modeText = string.Empty;
					if(nationModeClass == 0)		{	modeText = CSUtils.GetLocalString("CSG10_20__1");	}
					else if(nationModeClass == 1)	{	modeText = CSUtils.GetLocalString("CSG10_20__2");	}
					else if(nationModeClass == 2)	{	modeText = CSUtils.GetLocalString("CSG10_20__3");	}
					
					result = string.Format( CSUtils.GetLocalString("CSG10_20__6"), natGNumStr, modeText );
				}
			}
			else
			{
				result = CSUtils.GetLocalString("CSG10_20__7");
			}
		}
		
		return	result;
	}

	string	Onxxx_g10_20_2_2_0_9_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType	= ScriptNameType.StringName;
		string			result	= string.Empty;
		if(keyValue > 0)
		{
			// Unlike the 0_3 title, this reads NAT_MAP_NUM from the row's own key and not from
			// NAT_INDEX plus one.
			long	natGNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", keyValue);
			if(natGNum > 0)
			{
				result = natGNum.ToString() + CSUtils.GetLocalString("CSG10_3__4");

			}
		}
		
		return	result;
	}

	/// <summary>
	/// Must be called after the popup is created; until then mNationTID is 0 and mType 0. Both
	/// fields are set before the refresh, so the rows and handlers read the new values. The type
	/// defaults to 1.
	/// </summary>
	public void	InitUI(long nationTID, long type = 1)
	{
		mNationTID = nationTID;
		mType = type;
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_20", "g10_20_2_2_Grid", 0);
	}
}
