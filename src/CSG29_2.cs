/*
 * Drives a screen for one selected special-mission group: a header with banner, title, gain
 * button, description and date range, plus a grid of reward rows, each with up to four reward
 * slots. OnMsg2 stores the incoming key value as the selected group, and UpdateGridControls uses
 * it to fill the grid builder, one row per mission TID, with the TID kept in par1 under the row
 * index. The name-keyed handlers registered in InitUIManager then fill each control: header
 * handlers use a_KeyValue directly as a SpecialMission row id, while row handlers treat it as a
 * grid index and read the TID back through GetSortData_Par1. Slot handlers for columns 1 to 4 all
 * go through shared Group_* methods. Press and release events on slot backgrounds open and close
 * detail popups. Row handlers return empty until the grid builder has been set, and the group must
 * be selected before the grid is built.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Content comes from UIManager2 calling the registered name handlers, each of which returns the
/// text or image name for its control along with a ScriptNameType saying which kind it is.
/// </summary>
public class CSG29_2 : UIManager2
{
	/// <summary>
	/// Set by UpdateGridControls and null before the first grid update, so every row handler and
	/// the tooltip path read rows through this reference.
	/// </summary>
	NGUIGridBuilder m_GridBuilder;
	/// <summary>
	/// Overwritten by every OnMsg2; until the first message it holds DEF_INIT_VALUE, and that value
	/// is what the grid lookup and the gain button would use.
	/// </summary>
	long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;

	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Each control name is paired with the handler that fills it; slot controls in columns 1 to 4
	/// get separate entries but share logic through the Group_* methods.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g29_2_1_1_0_BG",							Onxxx_g29_2_1_1_0_BG);
		SpecialControlHandler.Add("g29_2_1_1_1_Title",						Onxxx_g29_2_1_1_1_Title);
		SpecialControlHandler.Add("g29_2_1_1_2_GainBtn", 					Onxxx_g29_2_1_1_2_GainBtn);
		SpecialControlHandler.Add("g29_2_1_1_2_1_Name", 					Onxxx_g29_2_1_1_2_1_Name);
		SpecialControlHandler.Add("g29_2_1_1_3_Desc", 						Onxxx_g29_2_1_1_3_Desc);
		SpecialControlHandler.Add("g29_2_1_1_4_Date", 						Onxxx_g29_2_1_1_4_Date);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_2_Mask", 						Onxxx_g29_2_2_1_1_1_1_2_Mask);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_2_2_Label", 						Onxxx_g29_2_2_1_1_1_1_2_2_Label);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_3_Name", 						Onxxx_g29_2_2_1_1_1_1_3_Name);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_1_0_BG", 						Onxxx_g29_2_2_1_1_1_1_4_1_0_BG);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_1_1_RarityBG", 						Onxxx_g29_2_2_1_1_1_1_4_1_1_RarityBG);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_1_2_Icon", 						Onxxx_g29_2_2_1_1_1_1_4_1_2_Icon);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_1_3_Amount", 						Onxxx_g29_2_2_1_1_1_1_4_1_3_Amount);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_2_0_BG", 						Onxxx_g29_2_2_1_1_1_1_4_2_0_BG);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_2_1_RarityBG", 						Onxxx_g29_2_2_1_1_1_1_4_2_1_RarityBG);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_2_2_Icon", 						Onxxx_g29_2_2_1_1_1_1_4_2_2_Icon);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_2_3_Amount", 						Onxxx_g29_2_2_1_1_1_1_4_2_3_Amount);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_3_0_BG", 						Onxxx_g29_2_2_1_1_1_1_4_3_0_BG);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_3_1_RarityBG", 						Onxxx_g29_2_2_1_1_1_1_4_3_1_RarityBG);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_3_2_Icon", 						Onxxx_g29_2_2_1_1_1_1_4_3_2_Icon);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_3_3_Amount", 						Onxxx_g29_2_2_1_1_1_1_4_3_3_Amount);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_4_0_BG", 						Onxxx_g29_2_2_1_1_1_1_4_4_0_BG);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_4_1_RarityBG", 						Onxxx_g29_2_2_1_1_1_1_4_4_1_RarityBG);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_4_2_Icon", 						Onxxx_g29_2_2_1_1_1_1_4_4_2_Icon);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_4_4_3_Amount", 						Onxxx_g29_2_2_1_1_1_1_4_4_3_Amount);
		SpecialControlHandler.Add("g29_2_2_1_1_1_1_5_State", 						Onxxx_g29_2_2_1_1_1_1_5_State);

		InitButtonHandler();
	}

	/// <summary>
	/// The group id is stored before the base call, so anything the base call runs already reads
	/// the new selection.
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		m_SelectGID = a_KeyValue;

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	/// <summary>
	/// The base update runs first; only the reward grid named below gets extra work here.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO.name == "g29_2_2_1_1_1_Grid")
		{
			if (a_GridBuilder != null)
			{
				// The builder from the previous fill is reset through InitDataWithoutDelete before
				// its reference is replaced by the one passed in.
				if (m_GridBuilder != null)
					m_GridBuilder.InitDataWithoutDelete(this);

				m_GridBuilder = a_GridBuilder;

				// Example: a list of TIDs 501, 502, 503 adds rows 0, 1 and 2, each with KeyValue
				// equal to its index and par1 equal to its TID, so row handlers later cast
				// a_KeyValue to int to get the TID back. An empty list adds no rows, but
				// AddMakeTable still runs.
				List<long> tidList = GetSpecialMissionTIDList(m_SelectGID);

				for (int t = 0; t < tidList.Count; t++)
				{
					LanvoTra.SortingData2 element = new LanvoTra.SortingData2();
					element.KeyValue = t;
					element.par1 = tidList[t];

					m_GridBuilder.AddData(t, element);
				}

				// Called once, after every row has been added, so the table is built from the
				// complete list.
				m_GridBuilder.AddMakeTable(this);
			}
		}
	}

	public override void OnBackButton()
	{
		// The g29_1 UI is deleted before the base back handling runs.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");

		base.OnBackButton();
	}

	#region Button Init
	protected void InitButtonHandler()
	{
		// The handler is bound by the string name of the method, so this string has to stay
		// identical to the method name below if either is renamed.
		EventButtonAdder_ParamGameObject("g29_2_1_1_2_GainBtn", "OnClick_g29_2_1_1_2_GainBtn");
	}
	#endregion

	#region Button Handler
	void OnClick_g29_2_1_1_2_GainBtn(GameObject a_GO)
	{
		// The gain TID comes from the player's nation data for the selected group. A request is
		// sent only when it is above DEF_INIT_VALUE, so a click with nothing to claim does
		// nothing.
		long gainTID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);
		if (gainTID > CSReadOnly.DEF_INIT_VALUE)
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(gainTID);
		}
	}
	#endregion

	#region UIManager2 Specific Controls Handler
	/// <summary>
	/// Header handlers only look up data for a positive key. For zero or a negative key they return
	/// an empty name.
	/// </summary>
	string Onxxx_g29_2_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string result = string.Empty;

		if (a_KeyValue > 0)
		{
			result = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
		}

		return result;
	}

	/// <summary>
	/// The title text is the S_MISSION_INTRO column of the SpecialMission row.
	/// </summary>
	string Onxxx_g29_2_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (a_KeyValue > 0)
		{
			result = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
		}

		return result;
	}

	/// <summary>
	/// Returns no content and only sets the button's state: alpha 1 and enabled when
	/// IsRewardExistGainTID is true, otherwise alpha 0 and disabled. For a key of zero or less, the
	/// state is left as it was.
	/// </summary>
	string Onxxx_g29_2_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (a_KeyValue > 0)
		{
			if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// A fixed localized string with no dependence on the key.
	/// </summary>
	string Onxxx_g29_2_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG29_2__1");
	}

	/// <summary>
	/// The description shows only when S_MISSION_AUTOGAIN is exactly 1. Any other value, or a
	/// non-positive key, leaves it empty.
	/// </summary>
	string Onxxx_g29_2_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (a_KeyValue > 0)
		{
			long autoGain = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);
			if (autoGain == 1)
			{
				result = CSUtils.GetLocalString("CSG29_2__2");
			}
		}

		return result;
	}

	/// <summary>
	/// A range is shown only when S_MISSION_ACTIVETYPE is exactly 1. It reads two global variables
	/// by id and formats each with GetTimeSTR_MM_dd_HH_mm, giving "start ~ end". Otherwise the
	/// result is the empty builder's string.
	/// </summary>
	string Onxxx_g29_2_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		StringBuilder sb = new StringBuilder();

		if (a_KeyValue > 0)
		{
			long activeType = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);
			if (activeType == 1)
			{
				long startTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12209);
				long endTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12211);

				sb.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(startTime));
				sb.Append(" ~ ");
				sb.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(endTime));
			}
		}

		return sb.ToString();
	}

	/// <summary>
	/// Shows the mask at alpha 1 when this row's reward has been fully gained for the selected
	/// group, and hides it at alpha 0 otherwise. If the row has no TID above DEF_INIT_VALUE, the
	/// alpha is left unchanged.
	/// </summary>
	string Onxxx_g29_2_2_1_1_1_1_2_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (m_GridBuilder != null)
		{
			long specialMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (specialMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				if(CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, specialMissionReturnTID))
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
				}
			}
		}

		return string.Empty;
	}

	string Onxxx_g29_2_2_1_1_1_1_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG29_2__3");
	}

	/// <summary>
	/// The row caption is the SR_MISSION_STR column of the SpecialMissionReturn row whose TID is
	/// stored in this grid row.
	/// </summary>
	string Onxxx_g29_2_2_1_1_1_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			long specialMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (specialMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				result = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", specialMissionReturnTID);
			}
		}

		return result;
	}

	/// <summary>
	/// Each slot wrapper differs only in the column number, 1 to 4, that it passes to the shared
	/// method, where it is cast to COLUMN_NUMBER.
	/// </summary>
	string Onxxx_g29_2_2_1_1_1_1_4_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_BG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_BG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_BG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_BG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Besides returning the background name, this registers tooltip input on the slot. Commander
	/// slots register only the press handler, while item and resource slots register both press and
	/// release. The column index is passed to OnAddEvent with the method names OnPressSelectUI and
	/// OnReleaseSelectUI, which take a column index. A reward type outside the three cases gets an
	/// empty name and no events.
	/// </summary>
	string Onxxx_g29_2_2_1_1_1_1_4_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			long specialMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (specialMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				CSEnum.SPECIAL_MISSION.REWARD_TYPE type = CSPlayer.Instance.GetPlayerNation().GetRewardType(
							specialMissionReturnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

				switch (type)
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						{
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							
							result = CSReadOnly.DEF_NAME_UI_1079;
						}
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						{
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

							result = CSReadOnly.DEF_NAME_UI_1079;
						}
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						{
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
							TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

							result = CSReadOnly.DEF_NAME_UI_1079;
						}
						break;
				}
			}
		}

		return result;
	}

	string Onxxx_g29_2_2_1_1_1_1_4_1_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_2_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_3_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_4_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Item rewards get a grade-specific background looked up from the reward TID. Commander and
	/// resource rewards share DEF_NAME_UI_1079, and any other type gets an empty name.
	/// </summary>
	string Onxxx_g29_2_2_1_1_1_1_4_Group_RarityBG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			long specialMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (specialMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				CSEnum.SPECIAL_MISSION.REWARD_TYPE type = CSPlayer.Instance.GetPlayerNation().GetRewardType(
							specialMissionReturnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

				switch (type)
				{
					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
						result = CSReadOnly.DEF_NAME_UI_1079;
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
						{
							long tid = CSPlayer.Instance.GetPlayerNation().GetRewardTID(
								specialMissionReturnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

							result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(tid);
						}
						break;

					case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
						result = CSReadOnly.DEF_NAME_UI_1079;
						break;
				}
			}
		}

		return result;
	}

	string Onxxx_g29_2_2_1_1_1_1_4_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_4_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// The reward TID must be above DEF_INIT_VALUE before the type is read, so an empty column
	/// shows no icon. The type then picks the source: a commander portrait from CommanderTID, an
	/// item icon from Item, or a money icon after casting the TID to MoneyType.
	/// </summary>
	string Onxxx_g29_2_2_1_1_1_1_4_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			long specialMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (specialMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				long tid = CSPlayer.Instance.GetPlayerNation().GetRewardTID(
							specialMissionReturnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
				if (tid > CSReadOnly.DEF_INIT_VALUE)
				{
					CSEnum.SPECIAL_MISSION.REWARD_TYPE type = CSPlayer.Instance.GetPlayerNation().GetRewardType(
								specialMissionReturnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

					switch (type)
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", tid);
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", tid);
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)tid);
							break;
					}
				}
			}
		}

		return result;
	}

	string Onxxx_g29_2_2_1_1_1_1_4_1_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_3_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	string Onxxx_g29_2_2_1_1_1_1_4_4_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// An amount shows only when it is above 1, so a single reward shows no number. It is formatted
	/// with "{0:N0}", which adds group separators and no decimals; for example, 12500 becomes
	/// "12,500" in a culture that uses commas. All three known reward types show the same string,
	/// and any other type stays empty.
	/// </summary>
	string Onxxx_g29_2_2_1_1_1_1_4_Group_Amount(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			long specialMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (specialMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				long amount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(
						specialMissionReturnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
				if (amount > 1)
				{
					string amountString = string.Format("{0:N0}", amount);

					CSEnum.SPECIAL_MISSION.REWARD_TYPE type = CSPlayer.Instance.GetPlayerNation().GetRewardType(
								specialMissionReturnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

					switch (type)
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							result = amountString;
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							result = amountString;
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							result = amountString;
							break;
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	/// The checks run in order: if the gain condition is not met, the row shows CSG29_2__4. If the
	/// condition is met but the reward is not yet gained, it shows CSG29_2__5. Once the reward is
	/// gained, the label is empty, which matches the mask handler showing the mask at alpha 1.
	/// </summary>
	string Onxxx_g29_2_2_1_1_1_1_5_State(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		string result = string.Empty;

		if (m_GridBuilder != null)
		{
			long specialMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (specialMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				if (!CSPlayer.Instance.GetPlayerNation().IsRewardGainCondition(m_SelectGID, specialMissionReturnTID))
				{
					result = CSUtils.GetLocalString("CSG29_2__4");
				}
				else if (!CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, specialMissionReturnTID))
				{
					result = CSUtils.GetLocalString("CSG29_2__5");
				}
			}
		}

		return result;
	}
	#endregion

	#region SpecialMission Getter Function
	/// <summary>
	/// Looks up the mission TIDs for a group id; UpdateGridControls keeps the list order as the row
	/// order.
	/// </summary>
	List<long> GetSpecialMissionTIDList(long a_GID)
	{
		return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
	}
	#endregion


	#region Tooltip
	/// <summary>
	/// The row is found from the UIContents key on the pressed object and must exceed
	/// DEF_BASE_VALUE. The reward TID is read straight from the CSV column "SR_MISSION_ITEM_" plus
	/// the column index; column 2, for example, reads "SR_MISSION_ITEM_2". The reward type then
	/// picks the popup to open.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		UIContents selectWidget = a_GO.GetComponent<UIContents>();
		long keyValue = selectWidget.GetKeyValue();

		if (keyValue > CSReadOnly.DEF_BASE_VALUE)
		{
			long specialMissionReturnTID = m_GridBuilder.GetSortData_Par1((int)keyValue);

			if (specialMissionReturnTID > CSReadOnly.DEF_INIT_VALUE)
			{
				string columnName = "SR_MISSION_ITEM_" + a_Index;

				long tid = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", columnName, specialMissionReturnTID);

				if (tid > CSReadOnly.DEF_INIT_VALUE)
				{
					CSEnum.SPECIAL_MISSION.REWARD_TYPE type = CSPlayer.Instance.GetPlayerNation().GetRewardType(
								specialMissionReturnTID, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

					switch (type)
					{
						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
							{
								TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, tid);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
							{
								TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, tid);
							}
							break;

						case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
							{
								// Resource details go in a separate popup whose text is set after
								// opening. The text is applied only when UIOpen returns a non-null
								// object.
								CSS4_1 resource = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1");
								if (resource != null)
								{
									resource.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)tid));
								}
							}
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Each known detail popup is closed only if IsUIManger reports it open, so one release clears
	/// whichever popup the press opened.
	/// </summary>
	void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		UIPrefabManager prefabManager = TSingleton<UIPrefabManager>.Instance;

		if (prefabManager.IsUIManger("s4_3"))
			prefabManager.UIClose("s4_3");
		if (prefabManager.IsUIManger("s4_4"))
			prefabManager.UIClose("s4_4");
		if (prefabManager.IsUIManger("s4_5"))
			prefabManager.UIClose("s4_5");
		if (prefabManager.IsUIManger("s4_6"))
			prefabManager.UIClose("s4_6");
		if (prefabManager.IsUIManger("s4_1"))
			prefabManager.UIClose("s4_1");
	}
	#endregion
}
