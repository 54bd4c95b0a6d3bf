/*
 * Runs one shop screen that shows a single commander item for purchase and handles its buttons and
 * skill tooltips. InitUIManager binds named controls to handler methods, and each handler returns
 * a string plus a ScriptNameType that says whether the string is text, a sprite name, or nothing
 * because the handler drew the control itself. Handlers use keyValue as the row key into the
 * commander tables and KeyVar as the key of the player's CSNikeShopItem. Skill slots CMD_1 and
 * CMD_2 take their skill IDs from the shop item, while the other slots ask CSCMDBasicInfo, and the
 * icon, name and tooltip paths all repeat this rule. Pressing a skill background opens the "g3_6"
 * panel, and the exit button and OnDestroy both tear that panel down with this screen.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;


/// <summary>
/// UI controller built on UIManager2. Its special-control handlers all share one signature: the
/// control's GameObject, the item key (KeyVar), the commander row key (keyValue), the out result
/// type and an extra parameter list that these handlers never read.
/// </summary>
public class CSG9_4 : UIManager2
{
	#region Override UIManager2
	/// <summary>
	/// Releases this screen, switches off the active toggle in group 1 and deletes any open "g3_6"
	/// panel. Without the delete, a tooltip opened from a skill icon would stay on screen after
	/// this screen is gone.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
		TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
		}
	}

	/// <summary>
	/// Each string key must match a control name exactly, or that control never gets its content. A
	/// new display control needs an entry here as well as a handler. Button and tooltip wiring runs
	/// after the handler table has been filled.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g9_4_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g9_4_1_1_1_Title));
		SpecialControlHandler.Add("g9_4_1_2_1_1_0_BG", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_1_1_0_BG));
		SpecialControlHandler.Add("g9_4_1_2_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_1_1_1_Icon));
		SpecialControlHandler.Add("g9_4_1_2_1_1_2_Grade", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_1_1_2_Grade));
		SpecialControlHandler.Add("g9_4_1_2_1_1_3_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_1_1_3_Name));
		SpecialControlHandler.Add("g9_4_1_2_1_1_4_Mos", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_1_1_4_Mos));
		SpecialControlHandler.Add("g9_4_1_2_2_2_1_1_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_2_1_1_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_2_1_2_Value", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_2_1_2_Value));
		SpecialControlHandler.Add("g9_4_1_2_2_2_2_1_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_2_2_1_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_2_2_2_Value", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_2_2_2_Value));
		SpecialControlHandler.Add("g9_4_1_2_2_2_3_1_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_2_3_1_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_2_3_2_Value", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_2_3_2_Value));
		SpecialControlHandler.Add("g9_4_1_2_2_1_0_BG", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_1_0_BG));
		SpecialControlHandler.Add("g9_4_1_2_2_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_1_1_Icon));
		SpecialControlHandler.Add("g9_4_1_2_2_2_1_Icon", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_2_1_Icon));
		SpecialControlHandler.Add("g9_4_1_2_2_3_1_Icon", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_3_1_Icon));
		SpecialControlHandler.Add("g9_4_1_2_2_4_1_Icon", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_4_1_Icon));
		SpecialControlHandler.Add("g9_4_1_2_2_5_1_Icon", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_5_1_Icon));
		SpecialControlHandler.Add("g9_4_1_2_2_6_1_Icon", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_6_1_Icon));
		SpecialControlHandler.Add("g9_4_1_2_2_1_3_Label", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_1_3_Label));
		SpecialControlHandler.Add("g9_4_1_2_2_1_2_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_1_2_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_2_2_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_2_2_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_3_2_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_3_2_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_4_2_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_4_2_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_5_2_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_5_2_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_6_2_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_6_2_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_7_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_7_Name));
		SpecialControlHandler.Add("g9_4_1_2_2_8_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_2_8_Name));
		SpecialControlHandler.Add("g9_4_1_2_3_1_Name", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_3_1_Name));
		SpecialControlHandler.Add("g9_4_1_2_3_2_1_Value", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_3_2_1_Value));
		SpecialControlHandler.Add("g9_4_1_2_3_2_2_Icon", new ProcessSpecialControlFn(Onxxx_g9_4_1_2_3_2_2_Icon));

		InitButtonHandler();
		InitEventHandler();
	}
	#endregion

	#region SpecialControl 
	/// <summary>
	/// Returns fixed localized text. The text does not depend on either key.
	/// </summary>
	private string Onxxx_g9_4_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_4__1");
	}

	/// <summary>
	/// Picks the frame sprite by comparing the commander's CMD_GRADE to GetCMDHighGrade(). For
	/// example, with a high grade of 5, grade 3 gives DEF_NAME_UI_1354 and grade 5 or higher gives
	/// DEF_NAME_UI_1355. A keyValue of 0 or less yields an empty sprite name.
	/// </summary>
	private string Onxxx_g9_4_1_2_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rSTR = string.Empty;

		if (keyValue > 0)
		{
			long iCOST = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", keyValue);

			if (iCOST < CSCMDBasicInfo.Instance.GetCMDHighGrade())
			{
				rSTR = CSReadOnly.DEF_NAME_UI_1354;
			}
			else
			{
				rSTR = CSReadOnly.DEF_NAME_UI_1355;
			}
		}

		return rSTR;
	}

	/// <summary>
	/// Portrait sprite name comes from the CMD_PORTRAIT_FR column of the CommanderTID row.
	/// </summary>
	private string Onxxx_g9_4_1_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		if (keyValue > 0)
		{
			return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", keyValue);
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns ScriptNameType.None because it fills the UIGrid with grade sprites itself rather
	/// than returning a name. Nothing is drawn if the control has no UIGrid.
	/// </summary>
	private string Onxxx_g9_4_1_2_1_1_2_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (keyValue > 0)
		{
			UIGrid xgrd = cgo.GetComponent<UIGrid>();
			if (xgrd != null)
			{
				// Existing grid sprites are removed first so that rebinding the same control does
				// not stack a second set of stars.
				TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);

				long iGRADE = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", keyValue);
				long iAWAKENING = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);
				xgrd.cellWidth = 16f;
				// The grade is passed in both grade arguments, and the awakening level comes from
				// the commander's current state rather than the table.
				TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, iGRADE, iGRADE, iAWAKENING, new Vector2(24, 24));
				// Sets repositionNow so the grid lays out the newly added sprites at the 16-unit
				// cell width.
				xgrd.repositionNow = true;
			}
		}

		return string.Empty;
	}

	private string Onxxx_g9_4_1_2_1_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		if (keyValue > 0)
		{
			return CSCMDBasicInfo.Instance.GetCMDName_BYTID(keyValue);
		}

		return string.Empty;
	}

	/// <summary>
	/// Uses a two-step lookup: the commander row's CMD_CUR_TMOS value is the row key into the Mos
	/// table's MOS_ICON column. Unlike its sibling handlers, this one returns null rather than an
	/// empty string when keyValue is not positive.
	/// </summary>
	private string Onxxx_g9_4_1_2_1_1_4_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		if (keyValue > 0)
		{
			long iCOST = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
			return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", iCOST);
		}

		return null;
	}

	private string Onxxx_g9_4_1_2_2_2_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_4__2");
	}

	/// <summary>
	/// Reads the stat from the "Commander" table with GetStringData, not from the "CommanderTID"
	/// table that the header handlers use. The two handlers below follow the same pattern for
	/// CMD_INT and CMD_WIL.
	/// </summary>
	private string Onxxx_g9_4_1_2_2_2_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		if (keyValue > 0)
		{
			return CSVDataParser.Instance.GetStringData("Commander", "CMD_STR", keyValue);
		}

		return string.Empty;
	}

	private string Onxxx_g9_4_1_2_2_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_4__3");
	}

	private string Onxxx_g9_4_1_2_2_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		if (keyValue > 0)
		{
			return CSVDataParser.Instance.GetStringData("Commander", "CMD_INT", keyValue);
		}

		return string.Empty;
	}

	private string Onxxx_g9_4_1_2_2_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_4__4");
	}

	private string Onxxx_g9_4_1_2_2_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		if (keyValue > 0)
		{
			return CSVDataParser.Instance.GetStringData("Commander", "CMD_WIL", keyValue);
		}

		return string.Empty;
	}

	/// <summary>
	/// Shows the DEF_NAME_UI_1118 frame only when the commander has a skill in the SP slot, meaning
	/// GetSkillTID returns more than 0. Otherwise the frame sprite is left empty.
	/// </summary>
	private string Onxxx_g9_4_1_2_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string rSTR = string.Empty;

		if (keyValue > 0)
		{
			long threestar = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.SP);
			if (threestar > 0)
			{
				rSTR = CSReadOnly.DEF_NAME_UI_1118;
			}
		}

		return rSTR;
	}

	/// <summary>
	/// The six slot-icon handlers are thin wrappers that fix the slot type in this order: SP,
	/// CMD_1, CMD_2, MOS_BS, MOS_1, MOS_2. This is the same order as the tooltip registrations in
	/// InitEventHandler.
	/// </summary>
	private string Onxxx_g9_4_1_2_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.SP, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g9_4_1_2_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_1, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g9_4_1_2_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_2, KeyVar, keyValue, out resultType, xxxPar);
	}

    private string Onxxx_g9_4_1_2_2_4_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        return Onxxx_g9_4_1_2_2_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_BS, KeyVar, keyValue, out resultType, xxxPar);
	}

    private string Onxxx_g9_4_1_2_2_5_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        return Onxxx_g9_4_1_2_2_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_1, KeyVar, keyValue, out resultType, xxxPar);
	}

    private string Onxxx_g9_4_1_2_2_6_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
        return Onxxx_g9_4_1_2_2_Group_Icon(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_2, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// Resolves one slot's skill ID and then its icon. CMD_1 and CMD_2 read CMD_C4 and CMD_C5 from
	/// the shop item found by KeyVar, and every other slot asks CSCMDBasicInfo with keyValue. Even
	/// for the item-based slots, a keyValue of 0 or less returns an empty icon. Group_Name and
	/// OnPressSkillIcon repeat this resolution, so a change to it must be made in all three places.
	/// </summary>
	private string Onxxx_g9_4_1_2_2_Group_Icon(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Type, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string skillIcon = string.Empty;

		if (keyValue > 0)
		{
			long iSkillTID = 0;
			if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_1)
			{
				// The item may be missing for a stale KeyVar, in which case the skill ID stays 0.
				CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				iSkillTID = item != null ? item.GetVarValue((long)LanvoTra.DataCode.CMD_C4) : 0;
			}
			else if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_2)
			{
				CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				iSkillTID = item != null ? item.GetVarValue((long)LanvoTra.DataCode.CMD_C5) : 0;
			}
			else
			{
				iSkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Type);
			}

			// A skill ID of 0, whether the slot is empty or the item is missing, leaves the icon
			// name empty. Only the SP slot reads the passive-skill table, and every other slot
			// reads the active-skill table.
			if (iSkillTID > 0)
			{
				if (a_Type == CSCMDBasicInfo.SkillIndexDef.SP)
				{
					skillIcon = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", iSkillTID);
				}
				else
				{
					skillIcon = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", iSkillTID);
				}
			}
		}

		return skillIcon;
	}

	/// <summary>
	/// Shows a fallback localized text only when the commander has no passive skill name. If a name
	/// is found, this label control deactivates itself and the name it returns is not displayed.
	/// For example, an SP skill ID of 0 leaves rSTR empty, so the fallback text is shown.
	/// </summary>
	private string Onxxx_g9_4_1_2_2_1_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rSTR = string.Empty;

		if (keyValue > 0)
		{
			long iSkillTID = 0;

			iSkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)CSCMDBasicInfo.SkillIndexDef.SP);

			if (iSkillTID > 0)
			{
				rSTR = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", iSkillTID);
			}

			if (string.IsNullOrEmpty(rSTR) == true)
			{
				rSTR = CSUtils.GetLocalString("CSG9_4__5");
			}
			else
			{
				cgo.SetActive(false);
			}
		}

		return rSTR;
	}


	private string Onxxx_g9_4_1_2_2_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.SP, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g9_4_1_2_2_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_1, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g9_4_1_2_2_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.CMD_2, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g9_4_1_2_2_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_BS, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g9_4_1_2_2_5_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_1, KeyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g9_4_1_2_2_6_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g9_4_1_2_2_Group_Name(cgo, CSCMDBasicInfo.SkillIndexDef.MOS_2, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// Mirrors Group_Icon but reads the name columns: PSK_NAME for SP and ASK_NAME for every other
	/// slot. It returns an empty string when no skill is resolved.
	/// </summary>
	private string Onxxx_g9_4_1_2_2_Group_Name(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Type, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string rSTR = string.Empty;

		if (keyValue > 0)
		{
			long iSkillTID = 0;
			if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_1)
			{
				CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				iSkillTID = item != null ? item.GetVarValue((long)LanvoTra.DataCode.CMD_C4) : 0;
			}
			else if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_2)
			{
				CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				iSkillTID = item != null ? item.GetVarValue((long)LanvoTra.DataCode.CMD_C5) : 0;
			}
			else
			{
				iSkillTID = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Type);
			}

			if (iSkillTID > 0)
			{
				if (a_Type == CSCMDBasicInfo.SkillIndexDef.SP)
				{
					rSTR = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", iSkillTID);
				}
				else
				{
					rSTR = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", iSkillTID);
				}
			}
		}

		return rSTR;
	}

	/// <summary>
	/// The next three handlers return fixed localized section texts.
	/// </summary>
	private string Onxxx_g9_4_1_2_2_7_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_4__6");
	}

	private string Onxxx_g9_4_1_2_2_8_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_4__7");
	}

	private string Onxxx_g9_4_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_4__8");
	}

	/// <summary>
	/// Shows the item's price and colors the label against the player's balance in the item's
	/// payment currency. For example, a price of 500 against a balance of 300 turns the label
	/// bright red, and a balance of 500 or more turns it white. A missing item shows a price of 0
	/// and leaves the color unchanged.
	/// </summary>
	private string Onxxx_g9_4_1_2_3_2_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long price = 0;

		CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

		if (item != null)
		{
			price = item.GetProductPrice();

			UILabel xLabel = cgo.GetComponent<UILabel>();
			if (xLabel != null)
			{
				LanvoTra.MoneyType type = item.GetProductPayMentType();
				long iMONEY = CSPlayer.Instance.GetMoneyByType(type);

				if (iMONEY < price)
				{
					xLabel.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
				}
				else
				{
					xLabel.color = Color.white;
				}
			}
		}

		return CSUtils.Instance.GetString_Currency(price);
	}

	/// <summary>
	/// Returns the icon of the currency used to pay for the item, or null when no item matches
	/// KeyVar.
	/// </summary>
	private string Onxxx_g9_4_1_2_3_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
		if (item != null)
		{
			return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(item.GetProductPayMentType());
		}

		return null;
	}
	#endregion

	#region Event Init & 처리
	/// <summary>
	/// The purchase button uses the GameObject-passing variant so its UIContents can supply the
	/// item key at click time.
	/// </summary>
	private void InitButtonHandler()
	{
		EventButtonAdder("g9_4_1_1_3_ExitBtn", "OnClick_g9_4_1_1_3_ExitBtn");
		EventButtonAdder_ParamGameObject("g9_4_1_2_3_Purchase", "OnClick_g9_4_1_2_3_Purchase");
	}

	/// <summary>
	/// Registers each slot's background control, named with 0_BG rather than the icon control, with
	/// the tooltip manager. The slot enum value is given as the index, and OnPressSkillIcon
	/// receives it back as its index argument.
	/// </summary>
	protected void InitEventHandler()
	{
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.SP, gameObject.name, "g9_4_1_2_2_1_0_BG", "OnPressSkillIcon");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.CMD_1, gameObject.name, "g9_4_1_2_2_2_0_BG", "OnPressSkillIcon");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.CMD_2, gameObject.name, "g9_4_1_2_2_3_0_BG", "OnPressSkillIcon");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.MOS_BS, gameObject.name, "g9_4_1_2_2_4_0_BG", "OnPressSkillIcon");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.MOS_1, gameObject.name, "g9_4_1_2_2_5_0_BG", "OnPressSkillIcon");
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI((long)CSCMDBasicInfo.SkillIndexDef.MOS_2, gameObject.name, "g9_4_1_2_2_6_0_BG", "OnPressSkillIcon");
	}

	/// <summary>
	/// Reads the shop item key (GetKeyname) and the commander key (GetKeyValue) from the pressed
	/// control's UIContents. It then resolves the skill ID with the same slot rule as Group_Icon.
	/// The "g3_6" panel opens only when the skill ID is positive and an icon name exists for it.
	/// </summary>
	private void OnPressSkillIcon(GameObject go, long index)
	{
		UIContents contents = go.GetComponent<UIContents>();
		long nikeKey = contents.GetKeyname();
		long iSkillTID = 0;

        if (index == (long)CSCMDBasicInfo.SkillIndexDef.CMD_1)
		{
			CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(nikeKey);
			iSkillTID = item != null ? item.GetVarValue((long)LanvoTra.DataCode.CMD_C4) : 0;
		}
        else if (index == (long)CSCMDBasicInfo.SkillIndexDef.CMD_2)
		{
			CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(nikeKey);
			iSkillTID = item != null ? item.GetVarValue((long)LanvoTra.DataCode.CMD_C5) : 0;
		}
		else
		{
			iSkillTID = CSCMDBasicInfo.Instance.GetSkillTID(contents.GetKeyValue(), index);
		}

		if (iSkillTID > 0)
		{
			string skillIcon = string.Empty;

			if (index == (long)CSCMDBasicInfo.SkillIndexDef.SP)
			{
				skillIcon = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", iSkillTID);
			}
			else
			{
				skillIcon = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", iSkillTID);
			}

			if (string.IsNullOrEmpty(skillIcon) == false)
			{
				// UIValOpen can return null, in which case InitUI is skipped. The cast requires
				// the "g3_6" prefab's manager to be a CSG3_6.
				UIManager2 uiManager2 = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_6", index, iSkillTID);
				if (uiManager2 != null)
				{
					CSG3_6 xControl = (CSG3_6)uiManager2;
					xControl.InitUI(contents.GetKeyValue(), iSkillTID, index);
				}
			}
		}
	}

	private void OnReleaseSkillIcon(GameObject go, long index)
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_6");
		}
	}

	/// <summary>
	/// Switches off the active toggle and closes this screen if it is open. It then closes any open
	/// skill tooltip so that the tooltip does not stay behind on its own.
	/// </summary>
	private void OnClick_g9_4_1_1_3_ExitBtn()
	{
		TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger(gameObject.name) == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_6");
		}
	}

	/// <summary>
	/// Checks capacity in a fixed order before buying. The hard cap is checked first, then the
	/// player's current slot count, and only then is the purchase request sent. For example, with a
	/// cap of 50 and a slot value of 20, owning 20 commanders shows the expansion prompt and owning
	/// 19 sends the purchase.
	/// </summary>
	private void OnClick_g9_4_1_2_3_Purchase(GameObject a_GO)
	{
		UIContents xCTRL = a_GO.GetComponent<UIContents>();
		Debug.LogWarning("<color=aqua> Clicked. " + xCTRL.GetKeyname() + " " + xCTRL.GetKeyValue() + " </color>");

		//보유 니케 수와 보유 최대니케 수를 확인.
		long iCOMMANDER_COUNT = CSPlayer.Instance.GetPlayerNation().GetCommanderIDList().Count;
		// The player-data value stored under USER_LV serves as the current slot count in the
		// comparison below.
		long iPLAYER_CMDSLOT_COUNT = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)LanvoTra.DataCode.USER_LV);
		long iCMD_CMDSLOT_MAX = CSReadOnly.DEF_CMD_SLOT_COUNT_MAX;

		if (iCOMMANDER_COUNT >= iCMD_CMDSLOT_MAX)
		{
			//보유 슬롯의 끝() 입니다. 더이상 니케를 추가 구매할 수 없습니다.
			MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_MAX", 0, 0);
		}
		else if (iCOMMANDER_COUNT >= iPLAYER_CMDSLOT_COUNT)
		{
			//니케 슬롯을 확장 하시겠습니까?
			long iCMD_CMDSLOT_EXPANDPRICE = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
			// The expansion price and unit are passed to the message in that order as its prefix
			// parameters.
			long iCMD_CMDSLOT_EXPANDUNIT = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;

			List<long> xPREFIXPAR = new List<long>();

			xPREFIXPAR.Add(iCMD_CMDSLOT_EXPANDPRICE);
			xPREFIXPAR.Add(iCMD_CMDSLOT_EXPANDUNIT);

			MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND", 0, 0, null, xPREFIXPAR);
		}
		else
		{
			// Input is blocked before sending so that a second purchase cannot be issued while the
			// request is pending. This class never calls PreventInput(false).
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

			// The buffer has a fixed size of PACKETSIZE_64 bytes. The whole array is sent along
			// with xPACKET.Length(), so the byte count comes from what was actually written.
			byte[] abData = new byte[VarParser.PACKETSIZE_64];
			DralaTec.COutputBuffer xPACKET = new DralaTec.COutputBuffer(abData);

			// The only payload is the shop item key, written as a 64-bit variant.
			xPACKET.WriteVariant64(xCTRL.GetKeyname());

			CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.CMD_SHOP_PURCHASE, xPACKET.Length(), abData);
		}
	}
	#endregion
}
