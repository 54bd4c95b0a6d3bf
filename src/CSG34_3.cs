/*
 * Shows details of one commander tied to a spirit. InitUI stores the commander and spirit TIDs and
 * sends a UI_UPDATE message carrying the commander TID. The handlers treat keyValue as that
 * commander TID and read portrait, name, stats, the passive skill and intro text from CSV tables.
 * The spirit's current grade, read through m_SpiritTID, shifts the stat row IDs and the passive
 * skill TID, so it must be stored before the panel fills. Pressing the passive skill background
 * opens the g3_6 panel, and destroying or exiting this panel also removes or closes g3_6.
 */
using UnityEngine;
using System.Collections.Generic;
public class CSG34_3 : UIManager2
{
	private long m_CmdTID;
	/// <summary>
	/// Set by InitUI; its current grade selects the stat rows and the passive skill level shown.
	/// </summary>
	private long m_SpiritTID;
	private struct CmdTypeData
	{
		public long type;
		public long mosTID;
		public long keyValue;
	}
	CmdTypeData[] mSelectedCmdTypes = new CmdTypeData[3];
	/// <summary>
	/// Besides releasing, it turns off the active toggle of group 1 and deletes g3_6 if still
	/// present, so that panel does not outlive this one.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
		TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
		}
	}
	/// <summary>
	/// Only keys listed here get handlers. InitEventHandler then attaches the press event to the
	/// passive skill background.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g34_3_1_1_1_Title",new ProcessSpecialControlFn(Onxxx_g34_3_1_1_1_Title));
		SpecialControlHandler.Add("g34_3_1_2_0_0_1_Icon",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_0_1_Icon));
		SpecialControlHandler.Add("g34_3_1_2_0_0_2_Grade",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_0_2_Grade));
		SpecialControlHandler.Add("g34_3_1_2_0_0_3_Name",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_0_3_Name));
		SpecialControlHandler.Add("g34_3_1_2_0_0_4_0_Mos",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_0_4_0_Mos));
		SpecialControlHandler.Add("g34_3_1_2_0_1_0_0_Name",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_1_0_0_Name));
		SpecialControlHandler.Add("g34_3_1_2_0_1_0_1_Value",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_1_0_1_Value));
		SpecialControlHandler.Add("g34_3_1_2_0_1_1_0_Name",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_1_1_0_Name));
		SpecialControlHandler.Add("g34_3_1_2_0_1_1_1_Value",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_1_1_1_Value));
		SpecialControlHandler.Add("g34_3_1_2_0_1_2_0_Name",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_1_2_0_Name));
		SpecialControlHandler.Add("g34_3_1_2_0_1_2_1_Value",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_0_1_2_1_Value));
		SpecialControlHandler.Add("g34_3_1_2_1_0_0_BG",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_1_0_0_BG));
		SpecialControlHandler.Add("g34_3_1_2_1_0_1_Icon",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_1_0_1_Icon));
		SpecialControlHandler.Add("g34_3_1_2_1_0_3_Label",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_1_0_3_Label));
		SpecialControlHandler.Add("g34_3_1_2_1_0_2_Name",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_1_0_2_Name));
		SpecialControlHandler.Add("g34_3_1_2_1_1_Name",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_1_1_Name));
		SpecialControlHandler.Add("g34_3_1_2_1_2_1_0_Info",new ProcessSpecialControlFn(Onxxx_g34_3_1_2_1_2_1_0_Info));
		InitButtonHandler();
		InitEventHandler();
	}
	string Onxxx_g34_3_1_1_1_Title(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_3__1");
	}
	/// <summary>
	/// Picks one of two background sprites by comparing the commander's CMD_GRADE with the
	/// high-grade threshold: below it gives DEF_NAME_UI_1354, and at or above it gives
	/// DEF_NAME_UI_1355.
	/// </summary>
	string Onxxx_g34_3_1_2_0_0_0_BG(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			long cmdGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", keyValue);
			if(cmdGrade < CSCMDBasicInfo.Instance.GetCMDHighGrade())
			{
				str = CSReadOnly.DEF_NAME_UI_1354;
			}
			else
			{
				str = CSReadOnly.DEF_NAME_UI_1355;
			}
		}
		return str;
	}
	string Onxxx_g34_3_1_2_0_0_1_Icon(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		if (keyValue > 0)
		{
			return CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", keyValue);
		}
		return string.Empty;
	}
	string Onxxx_g34_3_1_2_0_0_2_Grade(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		// Draws the grade from the spirit, not the commander. Old grid sprites are removed, cells
		// are set 16 wide, and grade sprites of 24 by 24 are added before the grid is laid out
		// again.
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			UIGrid grid = cgo.GetComponent<UIGrid>();
			if (grid != null)
			{
				TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
				long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(m_SpiritTID);
				grid.cellWidth = 16;
				TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, grade, grade,0,new Vector2(24,24),12,-1);
				grid.repositionNow = true;
			}
		}
		return string.Empty;
	}
	string Onxxx_g34_3_1_2_0_0_3_Name(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		if (keyValue > 0)
		{
			return CSCMDBasicInfo.Instance.GetCMDName_BYTID(keyValue);
		}
		return string.Empty;
	}
	string Onxxx_g34_3_1_2_0_0_4_0_Mos(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		if (keyValue > 0)
		{
			// Two lookups: the commander's CMD_CUR_TMOS gives a Mos row, whose MOS_ICON is
			// returned. It returns null rather than empty when keyValue is not positive.
			long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", keyValue);
			return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID);
		}
		return null;
	}
	string Onxxx_g34_3_1_2_0_0_4_1_Mos(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		if (keyValue > 0)
		{
			long mosTID = mSelectedCmdTypes[1].mosTID;
			return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID);
		}
		return null;
	}
	string Onxxx_g34_3_1_2_0_0_4_2_Mos(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		if (keyValue > 0)
		{
			long mosTID = mSelectedCmdTypes[2].mosTID;
			return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID);
		}
		return null;
	}
	string Onxxx_g34_3_1_2_0_1_0_0_Name(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_3__2");
	}
	string Onxxx_g34_3_1_2_0_1_0_1_Value(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		if (keyValue > 0)
		{
			long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(m_SpiritTID);
			// The stat row is the commander TID with its last digit replaced by the spirit grade,
			// e.g. keyValue 10234 and grade 3 give (10234 / 10) * 10 + 3 = 10233. A grade of 10 or
			// more would spill into the tens digit. The CMD_INT and CMD_WIL values below use the
			// same rule.
			long strID = (keyValue / 10) * 10 + grade;
			return CSVDataParser.Instance.GetStringData("CommanderTID", "CMD_STR", strID);
		}
		return string.Empty;
	}
	string Onxxx_g34_3_1_2_0_1_1_0_Name(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_3__3");
	}
	string Onxxx_g34_3_1_2_0_1_1_1_Value(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		if (keyValue > 0)
		{
			long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(m_SpiritTID);
			long intID = (keyValue / 10) * 10 + grade;
			return CSVDataParser.Instance.GetStringData("CommanderTID", "CMD_INT", intID);
		}
		return string.Empty;
	}
	string Onxxx_g34_3_1_2_0_1_2_0_Name(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_3__4");
	}
	string Onxxx_g34_3_1_2_0_1_2_1_Value(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		if (keyValue > 0)
		{
			long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(m_SpiritTID);
			long wilID = (keyValue / 10) * 10 + grade;
			return CSVDataParser.Instance.GetStringData("CommanderTID", "CMD_WIL", wilID);
		}
		return string.Empty;
	}
	string Onxxx_g34_3_1_2_1_0_0_BG(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			// Shows the skill frame only when the commander has a skill at index 6; otherwise the
			// background is empty. This control is also the target of the press event set in
			// InitEventHandler.
			long tid = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, 6);
			if (tid > 0)
			{
				str = CSReadOnly.DEF_NAME_UI_1118;
			}
		}
		return str;
	}
	string Onxxx_g34_3_1_2_1_0_1_Icon(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		// Routes to the shared icon handler with the SP slot, so the passive skill table is used.
		return Onxxx_g9_4_1_2_2_Group_Icon(cgo,CSCMDBasicInfo.SkillIndexDef.SP,KeyVar,keyValue,out resultType,xxxPar);
	}
	/// <summary>
	/// Resolves a skill TID for the given slot. CMD_1 and CMD_2 read it from the Nike shop item at
	/// slot KeyVar using var values 1617 and 1618, and that item must exist there. Every other slot
	/// asks CSCMDBasicInfo by commander TID and slot index. SP reads the Skill_Passive icon column,
	/// and all other slots read Skill_Active. A TID that is not positive leaves the icon empty.
	/// </summary>
	string Onxxx_g9_4_1_2_2_Group_Icon(GameObject cgo,CSCMDBasicInfo.SkillIndexDef a_Type,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			long tid = 0;
			if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_1)
			{
				LanvoTra.PlayerData.CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				tid = item.GetVarValue(1617);
			}
			else if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_2)
			{
				LanvoTra.PlayerData.CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				tid = item.GetVarValue(1618);
			}
			else
			{
				tid = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Type);
			}
			if (tid > 0)
			{
				if (a_Type == CSCMDBasicInfo.SkillIndexDef.SP)
				{
					str = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", tid);
				}
				else
				{
					str = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", tid);
				}
			}
		}
		return str;
	}
	string Onxxx_g34_3_1_2_1_0_3_Label(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			long tid = 0;
			// Uses the same index 6 as the background handler, so the label and frame agree on
			// whether a skill exists.
			tid = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, 6);
			if (tid > 0)
			{
				str = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", tid);
			}
			// With no passive name it falls back to the CSG34_3__5 string. When a name is found it
			// is returned but this label's GameObject is hidden, so the label is visible only in
			// the fallback case.
			if (string.IsNullOrEmpty(str))
			{
				str = CSUtils.GetLocalString("CSG34_3__5");
			}
			else
			{
				cgo.SetActive(false);
			}
		}
		return str;
	}
	string Onxxx_g34_3_1_2_1_0_2_Name(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		// Routes to the shared name handler with the SP slot.
		return Onxxx_g9_4_1_2_2_Group_Name(cgo,CSCMDBasicInfo.SkillIndexDef.SP,KeyVar,keyValue,out resultType,xxxPar);
	}
	/// <summary>
	/// Same TID lookup as the icon handler. For SP only, the TID is shifted by grade - 1, e.g. base
	/// 5000 with grade 3 gives 5002; a grade of 0 would step one row before the base. Active skills
	/// use the base TID unchanged.
	/// </summary>
	string Onxxx_g9_4_1_2_2_Group_Name(GameObject cgo, CSCMDBasicInfo.SkillIndexDef a_Type, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			long tid = 0;
			if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_1)
			{
				LanvoTra.PlayerData.CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				tid = item.GetVarValue(1617);
			}
			else if (a_Type == CSCMDBasicInfo.SkillIndexDef.CMD_2)
			{
				LanvoTra.PlayerData.CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				tid = item.GetVarValue(1618);
			}
			else
			{
				tid = CSCMDBasicInfo.Instance.GetSkillTID(keyValue, (int)a_Type);
			}
			if (tid > 0)
			{
				if (a_Type == CSCMDBasicInfo.SkillIndexDef.SP)
				{
					long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(m_SpiritTID);
					tid = tid + (grade - 1);
					str = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", tid);
				}
				else
				{
					str = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", tid);
				}
			}
		}
		return str;
	}
	string Onxxx_g34_3_1_2_1_1_Name(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_3__6");
	}
	string Onxxx_g34_3_1_2_1_2_1_0_Info(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			// Resets the enclosing scroll view so new intro text starts from its initial position.
			UIScrollView scroll = cgo.GetComponentInParent<UIScrollView>();
			if (scroll != null)
			{
				scroll.ResetPosition();
			}
			// Two lookups: the commander's CMD_INTRO gives an id into CommanderIntro, whose
			// CMD_INTRO_DESC is the text shown.
			long introID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_INTRO",keyValue);
			str = CSVDataParser.Instance.GetKoreanName("CommanderIntro", "CMD_INTRO_DESC", introID);
		}
		return str;
	}
	// ================================ Event Key
	void InitButtonHandler()
	{
		EventButtonAdder("g34_3_1_1_2_ExitBtn", "OnClick_ExitBtn");
	}
	protected void InitEventHandler()
	{
		// Registers OnPressSkillIcon by name with the tooltip manager under type 6 for the passive
		// skill background.
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(6, gameObject.name, "g34_3_1_2_1_0_0_BG", "OnPressSkillIcon", string.Empty);
	}
	/// <summary>
	/// Reads the commander TID from the pressed control's UIContents and fetches the skill at the
	/// given index. It then applies the same grade - 1 shift as the name handler and opens g3_6
	/// with commander, skill and index. The cast expects g3_6 to carry CSG3_6.
	/// </summary>
	void OnPressSkillIcon(GameObject go, long index)
	{
		UIContents uiContents = go.GetComponent<UIContents>();
		long skillID = CSCMDBasicInfo.Instance.GetSkillTID(uiContents.GetKeyValue(), index);
		if (skillID > 0)
		{
			long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(m_SpiritTID);
			skillID = skillID + (grade - 1);
			UIManager2 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_6", true, false);
			if (ui != null)
			{
				((CSG3_6)ui).InitUI(uiContents.GetKeyValue(), skillID, index);
			}
		}
	}
	void OnReleaseSkillIcon(GameObject go, long index)
	{
		// Closes g3_6 only while UIPrefabManager still reports it, so a repeated release does
		// nothing.
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_6");
		}
	}
	void OnClick_ExitBtn()
	{	
		// Closes this panel and then any open g3_6; each close is guarded so a panel already gone
		// is skipped.
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger(gameObject.name))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
		}
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_6");
		}
	}
	/// <summary>
	/// Fields are stored before the message is sent because the handlers that fill the panel read
	/// m_SpiritTID. The message goes to uimainroot for g34_3 and carries cmdTID.
	/// </summary>
	public void InitUI(long cmdTID, long spiritTID)
	{
		m_CmdTID = cmdTID;
		m_SpiritTID = spiritTID;
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g34_3", UIMessage.UI_UPDATE, 0, cmdTID, "g34_3");
	}
}
