/*
 * Answers questions about commanders for UI and game logic by combining two sources. Per-commander
 * values live in the player's data through CSPlayer and are addressed by UID. Static CSV tables
 * are read through CSVDataParser and addressed by template ID (TID). Most UID methods first
 * resolve the TID or the commander record, and they fall back to 0, an empty string or false when
 * the UID is not positive or no commander is found. Several lookup keys are built as a type times
 * 100 plus a grade or level; the mastery, awakening and management lookups depend on that scheme.
 * All access goes through the lazily created shared Instance, and the class keeps no other state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;
using UnityEngine;

public class CSCMDBasicInfo
{
	/// <summary>
	/// Skill slot indices run from 1 to 6. They serve as the index argument of GetSkillTID and as
	/// the unit for skill opening rules. PSV shares value 6 with SP.
	/// </summary>
	public enum SkillIndexDef
	{
		MOS_BS = 0x1,
		MOS_1,
		MOS_2,
		CMD_1,
		CMD_2,
		SP,
		PSV = SP
	}

	// Free is a commander with no material use (CSEnum.COMMANDER.MATERIAL_TYPE.ETC).
	public enum CMDMaterialTypeDef { Free }

	/// <summary>
	/// Backing field of the singleton; it stays null until Instance is first read.
	/// </summary>
	private static CSCMDBasicInfo instance;

	/// <summary>
	/// Creates the object on first access and returns that same object on every later access.
	/// </summary>
	public static CSCMDBasicInfo Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSCMDBasicInfo();
			}
			return instance;
		}
	}

	/// <summary>
	/// Thin wrapper that turns a property name string into its numeric enum value.
	/// GetStringNameOfSupprotBuff uses it to match AEProperty rows against supporter bonus types.
	/// </summary>
	private long GetEnum(string str)
	{
		CSVDataParser instance = CSVDataParser.Instance;
		return instance.GetEnum(str);
	}

	/// <summary>
	/// Looks up the localized commander name for a template ID in the CommanderTID table. An empty
	/// result counts as missing data: it is logged only in debug builds, and an empty string is
	/// returned.
	/// </summary>
	public string GetCMDName_BYTID(long CMD_TID)
	{
		string cmdName = string.Empty;
		cmdName = CSVDataParser.Instance.GetKoreanName("CommanderTID", "CMD_NAME_CLIENT", CMD_TID);
		if (cmdName == string.Empty)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("String Data Is Empty.");
			}
			return string.Empty;
		}
		return cmdName;
	}

	/// <summary>
	/// Does the same name lookup, then fills the localized template with the table grade as
	/// argument {0} and the name as argument {1}. An empty name returns empty without formatting,
	/// even though the template was already fetched.
	/// </summary>
	public string GetCMDGradeName_BYTID(long CMD_TID)
	{
		string localString = CSUtils.GetLocalString("CSCMDBasicInfo__33");
		string cmdName = string.Empty;
		cmdName = CSVDataParser.Instance.GetKoreanName("CommanderTID", "CMD_NAME_CLIENT", CMD_TID);
		if (cmdName == string.Empty)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("String Data Is Empty.");
			}
			return string.Empty;
		}
		long cMDGrade_BYTID = GetCMDGrade_BYTID(CMD_TID);
		localString = string.Format(localString, cMDGrade_BYTID, cmdName);
		return localString;
	}

	/// <summary>
	/// Unlike the _BYTID variants, this reads a numeric string ID from the Commander table and
	/// resolves it through StringManager. It has no empty check and no debug log.
	/// </summary>
	public string GetCMDName(long cmd_uid)
	{
		long nameStringID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_NAME_CLIENT", cmd_uid);
		return LanvoTra.StringManager.Instance.GetStringByID(nameStringID.ToString());
	}

	/// <summary>
	/// Title counterpart of GetCMDName_BYTID, with the same handling of an empty result.
	/// </summary>
	public string GetCMDTitle_BYTID(long CMD_TID)
	{
		string cmdTitle = string.Empty;
		cmdTitle = CSVDataParser.Instance.GetKoreanName("CommanderTID", "CMD_TITLE", CMD_TID);
		if (cmdTitle == string.Empty)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("String Data Is Empty.");
			}
			return string.Empty;
		}
		return cmdTitle;
	}

	/// <summary>
	/// Title counterpart of GetCMDName: it reads the string ID from the Commander table's CMD_TITLE
	/// column and resolves it through StringManager.
	/// </summary>
	public string GetCMDTitle(long cmd_uid)
	{
		long titleStringID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_TITLE", cmd_uid);
		return LanvoTra.StringManager.Instance.GetStringByID(titleStringID.ToString());
	}

	/// <summary>
	/// Portrait names come from three CommanderTID columns: CMD_PORTRAIT_MR here, CMD_PORTRAIT_FR
	/// for the illustration and CMD_PORTRAIT_BR for the large illustration. Each column has a UID
	/// form, which first resolves the TID through CSPlayer, and a _TID form. Both forms return
	/// empty for IDs that are not positive.
	/// </summary>
	public string GetCMDIconName(long a_UID)
	{
		string iconName = string.Empty;
		if (a_UID > 0)
		{
			long cMD_TID = CSPlayer.Instance.GetCMD_TID(a_UID);
			if (cMD_TID > 0)
			{
				iconName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cMD_TID);
			}
		}
		return iconName;
	}

	public string GetCMDIconName_TID(long a_TID)
	{
		string iconName = string.Empty;
		if (a_TID > 0)
		{
			iconName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", a_TID);
		}
		return iconName;
	}

	/// <summary>
	/// UID form of the CMD_PORTRAIT_FR lookup; returns empty when the UID or its resolved TID is
	/// not positive.
	/// </summary>
	public string GetCMDIllustrationName(long a_UID)
	{
		string illustrationName = string.Empty;
		if (a_UID > 0)
		{
			long cMD_TID = CSPlayer.Instance.GetCMD_TID(a_UID);
			if (cMD_TID > 0)
			{
				illustrationName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", cMD_TID);
			}
		}
		return illustrationName;
	}

	public string GetCMDIllustrationName_TID(long a_TID)
	{
		string illustrationName = string.Empty;
		if (a_TID > 0)
		{
			illustrationName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", a_TID);
		}
		return illustrationName;
	}

	/// <summary>
	/// UID form of the CMD_PORTRAIT_BR lookup, with the same empty fallback.
	/// </summary>
	public string GetCMDLargeIllustrationName(long a_UID)
	{
		string illustrationName = string.Empty;
		if (a_UID > 0)
		{
			long cMD_TID = CSPlayer.Instance.GetCMD_TID(a_UID);
			if (cMD_TID > 0)
			{
				illustrationName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_BR", cMD_TID);
			}
		}
		return illustrationName;
	}

	public string GetCMDLargeIllustrationName_TID(long a_TID)
	{
		string illustrationName = string.Empty;
		if (a_TID > 0)
		{
			illustrationName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_BR", a_TID);
		}
		return illustrationName;
	}

	/// <summary>
	/// Reads variable 105 of the commander record. It returns 0 for a UID that is not positive or a
	/// commander missing from player data. The per-commander getters below follow the same pattern,
	/// each with its own variable key.
	/// </summary>
	public long GetCMDLevel(long CMD_UID)
	{
		if (CMD_UID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(CMD_UID);
			if (commander != null)
			{
				return commander.GetVarValue(105);
			}
		}
		return 0L;
	}

	/// <summary>
	/// Current grade is variable 114 of the commander record. Max awakening, the mastery and MOS
	/// change keys, visit price, grade color and max level are all derived from it.
	/// </summary>
	public long GetCMDCurGrade(long CMDUID)
	{
		long result = 0L;
		if (CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(CMDUID);
			if (commander != null)
			{
				result = commander.GetVarValue(114);
			}
		}
		return result;
	}

	/// <summary>
	/// Reads the base grade from the CommanderTID table, for use when only a template ID is known.
	/// </summary>
	public long GetCMDGrade_BYTID(long CMDTID)
	{
		long result = 0L;
		if (CMDTID > 0)
		{
			result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", CMDTID);
		}
		return result;
	}

	public long GetCMDMaxGrade()
	{
		return CSReadOnly.DEF_CMD_EVOLUTION_GRADE_MAX;
	}

	/// <summary>
	/// True when the current grade is DEF_CMD_HIGH_GRADE or higher. A commander missing from player
	/// data reads grade 0.
	/// </summary>
	public bool IsCMDHighGrade(long a_UID)
	{
		bool result = false;
		if (a_UID > 0)
		{
			long cMDCurGrade = GetCMDCurGrade(a_UID);
			if (cMDCurGrade >= CSReadOnly.DEF_CMD_HIGH_GRADE)
			{
				result = true;
			}
		}
		return result;
	}

	public long GetCMDHighGrade()
	{
		return CSReadOnly.DEF_CMD_HIGH_GRADE;
	}

	/// <summary>
	/// Maps enchant levels 1 to 5 onto icon names Common_1036 to Common_1040 in order, so level 3
	/// gives Common_1038. Any other level, including 0, gives empty.
	/// </summary>
	public string GetCMDEnchantIcon(long a_EnchantLV)
	{
		string enchantIcon = string.Empty;
		if (1 <= a_EnchantLV && a_EnchantLV <= 5)
		{
			switch (a_EnchantLV - 1)
			{
			case 0L:
				enchantIcon = "Common_1036";
				break;
			case 1L:
				enchantIcon = "Common_1037";
				break;
			case 2L:
				enchantIcon = "Common_1038";
				break;
			case 3L:
				enchantIcon = "Common_1039";
				break;
			case 4L:
				enchantIcon = "Common_1040";
				break;
			}
		}
		return enchantIcon;
	}

	/// <summary>
	/// Enchant level is commander variable 109; GetCMDPlusReinforceValue compares target levels
	/// against it.
	/// </summary>
	public long GetCMDCurEnchantLV(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				result = commander.GetVarValue(109);
			}
		}
		return result;
	}

	public long GetCMDMaxEnchantLV()
	{
		return CSReadOnly.DEF_CMD_REINFORCE_GRADE_MAX;
	}

	/// <summary>
	/// Current experience is variable 117; the required experience in GetCMDReqEXP is variable 118.
	/// </summary>
	public long GetCMDCurEXP(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				result = commander.GetVarValue(117);
			}
		}
		return result;
	}

	public long GetCMDReqEXP(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				result = commander.GetVarValue(118);
			}
		}
		return result;
	}

	/// <summary>
	/// Sums the Exp table column EXP_REQ_&lt;current grade&gt; over rows 1 to level. For example,
	/// grade 3 and level 2 read EXP_REQ_3 at rows 1 and 2 and add them. A level of 0 or less, or a
	/// UID that is not positive, gives 0. A positive UID with no commander reads grade 0 and so
	/// uses column EXP_REQ_0.
	/// </summary>
	public long GetCMDReqExpToLv(long cmdUID, long level)
	{
		long result = 0L;
		if (cmdUID > 0)
		{
			long cMDCurGrade = GetCMDCurGrade(cmdUID);
			string expColumn = "EXP_REQ_" + cMDCurGrade;
			for (int i = 1; i <= level; i++)
			{
				result += CSVDataParser.Instance.GetCSVIntData("Exp", expColumn, i);
			}
		}
		return result;
	}

	/// <summary>
	/// Enchant mastery is commander variable 110.
	/// </summary>
	public long GetCMDCurEnchantMastery(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				result = commander.GetVarValue(110);
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a multi-line tooltip. It starts with a localized header, followed on the same line by
	/// the STR, INT and WIL values of the min-grade mastery row, each only when positive. Then
	/// comes a blank line and an awakening heading. After that there is one entry per awakening
	/// level from 1 to the current grade, whose effect ID comes from the CMDAwaken row built by
	/// GetCMDAwakenTID.
	/// </summary>
	public string GetCMDAwakenTooltip(long a_CMDUID)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(CSUtils.GetLocalString("CSCMDBasicInfo__27"));
		long cMDMinGradeMasteryTID = GetCMDMinGradeMasteryTID(a_CMDUID);
		if (cMDMinGradeMasteryTID > 0)
		{
			long masteryValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_STR", cMDMinGradeMasteryTID);
			if (masteryValue > 0)
			{
				stringBuilder.Append(CSUtils.GetLocalString("CSCMDBasicInfo__28"));
				stringBuilder.Append("+");
				stringBuilder.Append(masteryValue);
			}
			masteryValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_INT", cMDMinGradeMasteryTID);
			if (masteryValue > 0)
			{
				stringBuilder.Append(" ");
				stringBuilder.Append(CSUtils.GetLocalString("CSCMDBasicInfo__29"));
				stringBuilder.Append("+");
				stringBuilder.Append(masteryValue);
			}
			masteryValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", "CMDMSTR_WIL", cMDMinGradeMasteryTID);
			if (masteryValue > 0)
			{
				stringBuilder.Append(" ");
				stringBuilder.Append(CSUtils.GetLocalString("CSCMDBasicInfo__30"));
				stringBuilder.Append("+");
				stringBuilder.Append(masteryValue);
			}
		}
		// The two AppendLine calls end the stat line and leave one blank line before the awakening
		// heading.
		stringBuilder.AppendLine();
		stringBuilder.AppendLine();
		stringBuilder.AppendLine(CSUtils.GetLocalString("CSCMDBasicInfo__31"));
		long cMDMaxAwakening = GetCMDMaxAwakening(a_CMDUID);
		// GetCMDMaxAwakening returns the current grade. A grade 4 commander of MOS type 3
		// therefore lists levels 1 to 4, using awaken TIDs 301 to 304.
		for (int i = 1; i <= cMDMaxAwakening; i++)
		{
			string awakenDesc = string.Empty;
			long cMDAwakenTID = GetCMDAwakenTID(a_CMDUID, i);
			long awakenAEID = CSVDataParser.Instance.GetCSVIntData("CMDAwaken", "CMDAWK_AE", cMDAwakenTID);
			// Levels whose CMDAWK_AE value is not positive add no text.
			if (awakenAEID > 0)
			{
				awakenDesc = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", awakenAEID);
				stringBuilder.Append(i);
				stringBuilder.Append(CSUtils.GetLocalString("CSCMDBasicInfo__32"));
				stringBuilder.Append(awakenDesc);
			}
			// A line break follows an entry only when that entry produced a description and is not
			// the last level, so the loop adds no trailing newline.
			if (!string.IsNullOrEmpty(awakenDesc) && i < cMDMaxAwakening)
			{
				stringBuilder.AppendLine();
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Builds the CMDAwaken key from the commander's MOS type and the level: type 3 and level 2
	/// give 302. A UID that is not positive gives 0; the level itself is not range-checked.
	/// </summary>
	public long GetCMDAwakenTID(long a_CMDUID, long awakenLv)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMDMOSType = GetCMDMOSType(a_CMDUID);
			result = cMDMOSType * 100 + awakenLv;
		}
		return result;
	}

	/// <summary>
	/// Current awakening level is commander variable 115.
	/// </summary>
	public long GetCMDCurAwakening(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				result = commander.GetVarValue(115);
			}
		}
		return result;
	}

	/// <summary>
	/// Opened jewel slot count is commander variable 182.
	/// </summary>
	public long GetCMDJewelOpenCount(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				result = commander.GetVarValue(182);
			}
		}
		return result;
	}

	/// <summary>
	/// Max awakening equals the current grade, so raising the grade raises the cap.
	/// </summary>
	public long GetCMDMaxAwakening(long a_CMDUID)
	{
		return GetCMDCurGrade(a_CMDUID);
	}

	/// <summary>
	/// The commander's MOS TID is variable 125. IsRecommendableItem, the MOS change key, the awaken
	/// key and the MOS icon all start from it.
	/// </summary>
	public long GetCMDMOSTID(long a_CMDUID)
	{
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				return commander.GetVarValue(125);
			}
		}
		return 0L;
	}

	/// <summary>
	/// Template counterpart that reads CMD_CUR_TMOS; any table value that is not positive is
	/// returned as 0.
	/// </summary>
	public long GetCMDMOSTID_ByTID(long CMD_TID)
	{
		if (CMD_TID > 0)
		{
			long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", CMD_TID);
			if (mosTID > 0)
			{
				return mosTID;
			}
		}
		return 0L;
	}

	/// <summary>
	/// Decides whether an item may be suggested for a commander. The result starts true and stays
	/// true when the commander has no MOS TID. An item already owned by any commander is rejected.
	/// For item type 10, the MOS type from the Mos table limits the detail type: type 1 needs 11
	/// and type 2 needs 12. Type 3 needs 11 only for the MOS041 tutorial MOS, and type 5 needs 12
	/// only for the MOS075 tutorial MOS. Other MOS types and other item types pass.
	/// </summary>
	public bool IsRecommendableItem(long a_CMDUID, long itemUID)
	{
		bool result = true;
		long cMDMOSTID = GetCMDMOSTID(a_CMDUID);
		if (cMDMOSTID > 0)
		{
			long ownerCmdUID = CSPlayer.Instance.GetCmdIDbyItemEID_All(itemUID);
			if (ownerCmdUID > 0)
			{
				result = false;
			}
			else
			{
				long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", cMDMOSTID);
				long itemType = CSItemBasicInfo.Instance.GetItemType(itemUID);
				long itemDetailType = CSItemBasicInfo.Instance.GetItemDetailType(itemUID);
				if (itemType == 10)
				{
					switch (mosType)
					{
					case 1L:
						if (itemDetailType != 11)
						{
							result = false;
						}
						break;
					case 3L:
						if (cMDMOSTID == CSReadOnly.DEF_MOS_TID_TUTORIAL_MOS041 && itemDetailType != 11)
						{
							result = false;
						}
						break;
					case 2L:
						if (itemDetailType != 12)
						{
							result = false;
						}
						break;
					case 5L:
						if (cMDMOSTID == CSReadOnly.DEF_MOS_TID_TUTORIAL_MOS075 && itemDetailType != 12)
						{
							result = false;
						}
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a key from the Mos table's MOS_TYPE for the commander's current MOS and from the
	/// current grade: type 2 at grade 5 gives 205. GetCMDMasteryTID instead takes the type from
	/// CommanderTID's CMD_TYPE_TMOS column.
	/// </summary>
	public long GetCMDMOSChangeTID(long a_CMDUID)
	{
		long result = 0L;
		long cMDMOSTID = GetCMDMOSTID(a_CMDUID);
		if (cMDMOSTID > 0)
		{
			long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", cMDMOSTID);
			long cMDCurGrade = GetCMDCurGrade(a_CMDUID);
			result = mosType * 100 + cMDCurGrade;
		}
		return result;
	}

	/// <summary>
	/// Uses the same type × 100 scheme with the current awakening level. It returns 0 until the
	/// commander has at least one awakening.
	/// </summary>
	public long GetCMDCurrAwakenTID(long a_CMDUID)
	{
		long result = 0L;
		long cMDMOSTID = GetCMDMOSTID(a_CMDUID);
		if (cMDMOSTID > 0)
		{
			long cMDCurGrade = GetCMDCurGrade(a_CMDUID);
			long mosType = CSVDataParser.Instance.GetIntData("Mos", "MOS_TYPE", cMDMOSTID);
			long cMDCurAwakening = GetCMDCurAwakening(a_CMDUID);
			if (cMDCurAwakening > 0)
			{
				result = mosType * 100 + cMDCurAwakening;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the icon of the template's starting MOS (CMD_CUR_TMOS). It is empty when either the
	/// TID or the MOS TID is not positive.
	/// </summary>
	public string GetCMDMOSIcon_TID(long CMD_TID)
	{
		if (CMD_TID > 0)
		{
			long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", CMD_TID);
			if (mosTID > 0)
			{
				return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns the icon of the commander's current MOS, read from variable 125; empty when no MOS
	/// TID is found.
	/// </summary>
	public string GetCMDMOSIcon(long CMD_UID)
	{
		long cMDMOSTID = GetCMDMOSTID(CMD_UID);
		if (cMDMOSTID > 0)
		{
			return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", cMDMOSTID);
		}
		return string.Empty;
	}

	/// <summary>
	/// Reads the MOS type from the template's CMD_TYPE_TMOS column. The awaken, mastery and
	/// min-grade mastery keys all use it.
	/// </summary>
	public long GetCMDMOSType(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMD_TID = CSPlayer.Instance.GetCMD_TID(a_CMDUID);
			if (cMD_TID > 0)
			{
				result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS", cMD_TID);
			}
		}
		return result;
	}

	/// <summary>
	/// A commander counts as locked only when variable 121 is exactly 1; any other value gives
	/// false.
	/// </summary>
	public bool IsCommanderLock(long a_CMDUID)
	{
		bool result = false;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				long lockState = commander.GetVarValue(121);
				if (lockState == 1)
				{
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Reads the CMD_TYPE column through GetCMDTID, which yields 0 for commanders not in player
	/// data.
	/// </summary>
	public long GetCMDType(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMDTID = GetCMDTID(a_CMDUID);
			if (cMDTID > 0)
			{
				result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE", cMDTID);
			}
		}
		return result;
	}

	/// <summary>
	/// Casts the CMD_REQ_MATERIAL integer directly to the enum. A missing commander gives 0, so the
	/// caller receives whichever enum member has value 0.
	/// </summary>
	public CSEnum.COMMANDER.MATERIAL_TYPE GetCMDMaterialType(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMDTID = GetCMDTID(a_CMDUID);
			if (cMDTID > 0)
			{
				result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_MATERIAL", cMDTID);
			}
		}
		return (CSEnum.COMMANDER.MATERIAL_TYPE)result;
	}

	public CSEnum.COMMANDER.MATERIAL_TYPE GetCMDMaterialType_TID(long a_CMDTID)
	{
		long result = 0L;
		if (a_CMDTID > 0 && a_CMDTID > 0)
		{
			result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_MATERIAL", a_CMDTID);
		}
		return (CSEnum.COMMANDER.MATERIAL_TYPE)result;
	}

	/// <summary>
	/// Every material type handled here maps to the same icon, Commander_1026; SYNTHESIS is caught
	/// in the default branch. Any other value gives empty.
	/// </summary>
	public string GetCMDMaterialTypeIcon(long a_CMDUID)
	{
		string materialTypeIcon = string.Empty;
		if (a_CMDUID > 0)
		{
			CSEnum.COMMANDER.MATERIAL_TYPE cMDMaterialType = GetCMDMaterialType(a_CMDUID);
			switch (cMDMaterialType)
			{
			default:
				if (cMDMaterialType != CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS)
				{
					break;
				}
				materialTypeIcon = "Commander_1026";
				break;
			case CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE:
				materialTypeIcon = "Commander_1026";
				break;
			case CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION:
				materialTypeIcon = "Commander_1026";
				break;
			case CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION:
				materialTypeIcon = "Commander_1026";
				break;
			case CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING:
				materialTypeIcon = "Commander_1026";
				break;
			}
		}
		return materialTypeIcon;
	}

	/// <summary>
	/// Each handled material type has its own localized name, and SYNTHESIS is caught in the
	/// default branch. Other values give empty.
	/// </summary>
	public string GetCMDMaterialTypeName(long a_CMDUID)
	{
		string materialTypeName = string.Empty;
		if (a_CMDUID > 0)
		{
			CSEnum.COMMANDER.MATERIAL_TYPE cMDMaterialType = GetCMDMaterialType(a_CMDUID);
			switch (cMDMaterialType)
			{
			default:
				if (cMDMaterialType != CSEnum.COMMANDER.MATERIAL_TYPE.SYNTHESIS)
				{
					break;
				}
				materialTypeName = CSUtils.GetLocalString("CSCMDBasicInfo__26");
				break;
			case CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE:
				materialTypeName = CSUtils.GetLocalString("CSCMDBasicInfo__1");
				break;
			case CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION:
				materialTypeName = CSUtils.GetLocalString("CSCMDBasicInfo__23");
				break;
			case CSEnum.COMMANDER.MATERIAL_TYPE.EVOLUTION:
				materialTypeName = CSUtils.GetLocalString("CSCMDBasicInfo__24");
				break;
			case CSEnum.COMMANDER.MATERIAL_TYPE.AWAKENING:
				materialTypeName = CSUtils.GetLocalString("CSCMDBasicInfo__25");
				break;
			}
		}
		return materialTypeName;
	}

	/// <summary>
	/// Checks every squad of the player's nation and stops at the first one whose formation holds
	/// this commander.
	/// </summary>
	public bool IsCMDSquadFormation(long a_CMDUID)
	{
		bool result = false;
		if (a_CMDUID > 0)
		{
			List<long> allSquadTIDList = CSPlayer.Instance.GetPlayerNation().GetAllSquadTIDList();
			for (int i = 0; i < allSquadTIDList.Count; i++)
			{
				result = IsCMDSquadFormation(a_CMDUID, allSquadTIDList[i]);
				if (result)
				{
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Scans formation slots 0 through DEF_SQUAD_FORMATION_COUNT_MAX +
	/// DEF_SQUAD_REINFORCE_COUNT_MAX - 1, so reinforce slots also count. GetEnum_Fin_Pos_Cmd maps
	/// each slot index to the variable key that holds that slot's commander UID. The loop does not
	/// break early, but once the result is true it stays true.
	/// </summary>
	public bool IsCMDSquadFormation(long a_CMDUID, long a_SquadTID)
	{
		bool result = false;
		if (a_CMDUID > 0 && a_SquadTID > 0)
		{
			PlayerData.FormationPos formationPosBySquad_ID = CSPlayer.Instance.GetPlayerNation().GetFormationPosBySquad_ID(a_SquadTID);
			long calculateNumber = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;
			for (int i = 0; i < calculateNumber; i++)
			{
				long posCmdUID = formationPosBySquad_ID.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (posCmdUID > 0 && posCmdUID == a_CMDUID)
				{
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Commanders with REINFORCE material type are fixed at level 1. Others get 20 + 5 × current
	/// grade, so grade 4 allows level 40.
	/// </summary>
	public long GetCMD_MaxLevel(long a_CMDUID)
	{
		CSEnum.COMMANDER.MATERIAL_TYPE cMDMaterialType = GetCMDMaterialType(a_CMDUID);
		if (cMDMaterialType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
		{
			return 1L;
		}
		return GetMaxLevel_Grade(GetCMDCurGrade(a_CMDUID));
	}

	/// <summary>
	/// Applies the same rule from template data, using the table grade.
	/// </summary>
	public long GetCMD_MaxLevel_TID(long a_CMDTID)
	{
		CSEnum.COMMANDER.MATERIAL_TYPE cMDMaterialType_TID = GetCMDMaterialType_TID(a_CMDTID);
		if (cMDMaterialType_TID == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
		{
			return 1L;
		}
		return GetMaxLevel_Grade(GetCMDGrade_BYTID(a_CMDTID));
	}

	/// <summary>
	/// Resolves the TID first; a commander not in player data yields TID 0 and therefore 0.
	/// </summary>
	public long GetCMD_OriginalMaxLevel(long a_CMDUID)
	{
		long result = 0L;
		long cMDTID = GetCMDTID(a_CMDUID);
		result = GetCMD_OriginalMaxLevel_TID(cMDTID);
		return result;
	}

	/// <summary>
	/// Uses the template's minimum grade instead of the current grade, giving the cap before any
	/// grade increase: min grade 2 gives 30. A TID that is not positive gives 0.
	/// </summary>
	public long GetCMD_OriginalMaxLevel_TID(long a_CMDTID)
	{
		long result = 0L;
		if (a_CMDTID > 0)
		{
			long cMDMinGrade_TID = GetCMDMinGrade_TID(a_CMDTID);
			CSEnum.COMMANDER.MATERIAL_TYPE cMDMaterialType_TID = GetCMDMaterialType_TID(a_CMDTID);
			if (cMDMaterialType_TID == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
			{
				result = 1L;
			}
			else
			{
				result = GetMaxLevel_Grade(cMDMinGrade_TID);
			}
		}
		return result;
	}

	public long GetCMD_Gender(long a_CMDUID)
	{
		long result = 0L;
		long cMDTID = GetCMDTID(a_CMDUID);
		result = GetCMD_Gender_TID(cMDTID);
		return result;
	}

	/// <summary>
	/// Returns 0 when the CMD_SPR sprite name contains "CMD_M" and 1 otherwise, including for empty
	/// names and TIDs that are not positive.
	/// </summary>
	public long GetCMD_Gender_TID(long a_CMDTID)
	{
		long result = 1L;
		if (a_CMDTID > 0)
		{
			string sprName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_SPR", a_CMDTID);
			if (!string.IsNullOrEmpty(sprName) && sprName.Contains("CMD_M"))
			{
				result = 0L;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the TID only when the commander exists in player data. This is what makes the
	/// UID-based template lookups here yield 0 for unknown commanders.
	/// </summary>
	public long GetCMDTID(long CMDUID)
	{
		long result = 0L;
		PlayerData.Commander commander = CSPlayer.Instance.GetCommander(CMDUID);
		if (commander != null)
		{
			result = CSPlayer.Instance.GetCMD_TID(CMDUID);
		}
		return result;
	}

	/// <summary>
	/// Finds which slot from 1 to 6 holds skillTID by calling GetSkillTID for each index, and
	/// returns the first match. When nothing matches, the result is CMD_1. A skillTID of 0 matches
	/// the first slot that yields 0.
	/// </summary>
	public SkillIndexDef GetSkillType(long cmdUID, long skillTID)
	{
		SkillIndexDef result = SkillIndexDef.CMD_1;
		for (int i = 1; i <= 6; i++)
		{
			long skillTID2 = GetSkillTID(cmdUID, i);
			if (skillTID2 == skillTID)
			{
				result = (SkillIndexDef)i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Looks up a slot's skill in one of two modes. If the ID names an owned commander, slots 1 to
	/// 5 come from data keys 127 to 131 and slot 6 from key 126. Otherwise the ID is treated as a
	/// template ID: slots 1 to 3 come from the MOS_TASK columns of the template's starting MOS, and
	/// slots 4 to 6 from CommanderTID columns. Any other index yields 0.
	/// </summary>
	public long GetSkillTID(long a_ChampionUID, long a_Index)
	{
		long result = 0L;
		if (CSPlayer.Instance.GetCommander(a_ChampionUID) != null)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_ChampionUID);
			if (commander != null)
			{
				if (a_Index == 1)
				{
					commander.GetData(127L, out result);
				}
				else if (a_Index == 2)
				{
					commander.GetData(128L, out result);
				}
				else if (a_Index == 3)
				{
					commander.GetData(129L, out result);
				}
				else if (a_Index == 4)
				{
					commander.GetData(130L, out result);
				}
				else if (a_Index == 5)
				{
					commander.GetData(131L, out result);
				}
				else if (a_Index == 6)
				{
					commander.GetData(126L, out result);
				}
				return result;
			}
		}
		else
		{
			long cmdTID = a_ChampionUID;
			long cmdGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", cmdTID);
			if (a_Index == 1)
			{
				long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
				result = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_BS", mosTID);
			}
			else if (a_Index == 2)
			{
				long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
				result = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_1", mosTID);
			}
			else if (a_Index == 3)
			{
				long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
				result = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_2", mosTID);
			}
			else if (a_Index == 4)
			{
				result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GET_SKILL_1", cmdTID);
			}
			else if (a_Index == 5)
			{
				result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GET_SKILL_2", cmdTID);
			}
			else if (a_Index == 6)
			{
				result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TPSK_SP", cmdTID);
			}
			// For template lookups, the MOS skill TIDs are shifted by grade minus 1. A MOS_TASK_1
			// value of 5000 on a grade 3 template gives 5002; values of zero or less are left
			// unchanged.
			if (a_Index == 1 || a_Index == 2 || a_Index == 3)
			{
				if (result > 0)
				{
					result += cmdGrade - 1;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Auto use is on when the stored setting for the slot is 0 and off for any other value.
	/// Unknown commanders and UIDs that are not positive give false.
	/// </summary>
	public bool IsAutoUseSkill(long a_CMDUID, long a_Index)
	{
		bool result = false;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				long a_Data = 0L;
				commander.GetData(GetSaveSkillParamName(a_Index), out a_Data);
				if (a_Data == 0)
				{
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Maps skill slots 1 to 5 to setting keys 133 to 137 (slot + 132). Slot 6 and any other value
	/// return DEF_INIT_VALUE.
	/// </summary>
	public long GetSaveSkillParamName(long a_SkillType)
	{
		long result = CSReadOnly.DEF_INIT_VALUE;
		if (1 <= a_SkillType && a_SkillType <= 5)
		{
			switch (a_SkillType - 1)
			{
			case 0L:
				result = 133L;
				break;
			case 1L:
				result = 134L;
				break;
			case 2L:
				result = 135L;
				break;
			case 3L:
				result = 136L;
				break;
			case 4L:
				result = 137L;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// A skill is open when the commander level reaches its open level. Slots with open level 0 are
	/// always open, even for unknown commanders, which read as level 0.
	/// </summary>
	public bool IsOpenSkill(long cmdUID, SkillIndexDef skillIndex)
	{
		bool result = false;
		long cMDLevel = GetCMDLevel(cmdUID);
		long skillOpenLevel = 0L;
		skillOpenLevel = GetSkillOpenLevel(cmdUID, skillIndex);
		if (cMDLevel >= skillOpenLevel)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Only MOS_1, CMD_1 and CMD_2 have level gates, at 5, 15 and 20; every other slot returns 0.
	/// </summary>
	public long GetSkillOpenLevel(long cmdUID, SkillIndexDef skillIndex)
	{
		long result = 0L;
		if (skillIndex == SkillIndexDef.MOS_1)
		{
			result = 5L;
		}
		else if (skillIndex == SkillIndexDef.CMD_1)
		{
			result = 15L;
		}
		else if (skillIndex == SkillIndexDef.CMD_2)
		{
			result = 20L;
		}
		return result;
	}

	/// <summary>
	/// Returns the slots that opened since the level stored as the old value of ENUMLIST 40105 in
	/// battle data. A slot qualifies when its open level is above that old level and at or below
	/// the current level, read from key 105. With old level 14 and current level 20, CMD_1 (15) and
	/// CMD_2 (20) are returned as 4 and 5. Slots with open level 0 are not reported when the old
	/// level is 0 or more.
	/// </summary>
	public List<long> GetSkillOpenIndexList(long a_CMDUID)
	{
		List<long> openIndexList = new List<long>();
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				commander.GetData(105L, out long cmdLevel);
				long oldValue = (long)CSBattleObjectMgr.Instance.m_Battledata.GetOldValue(a_CMDUID, (ENUMLIST)40105);
				if (cmdLevel > oldValue)
				{
					// The loop bound comes from EnumHelper over SkillIndexDef, and each index is
					// cast back to the enum to get its open level.
					long length = EnumHelper.GetLength<SkillIndexDef>();
					for (long skillIndex = 1L; skillIndex <= length; skillIndex++)
					{
						long skillOpenLevel = GetSkillOpenLevel(a_CMDUID, (SkillIndexDef)skillIndex);
						if (skillOpenLevel > oldValue && cmdLevel >= skillOpenLevel)
						{
							openIndexList.Add(skillIndex);
						}
					}
				}
			}
		}
		return openIndexList;
	}

	/// <summary>
	/// Applies the same selection to explicit levels: prevLV 4 and currLV 5 return [2] for MOS_1.
	/// The list stays empty unless currLV is greater than prevLV and the commander exists.
	/// </summary>
	public List<long> GetSkillOpenIndexList(long a_CMDUID, long prevLV, long currLV)
	{
		List<long> openIndexList = new List<long>();
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null && currLV > prevLV)
			{
				long length = EnumHelper.GetLength<SkillIndexDef>();
				for (long skillIndex = 1L; skillIndex <= length; skillIndex++)
				{
					long skillOpenLevel = GetSkillOpenLevel(a_CMDUID, (SkillIndexDef)skillIndex);
					if (skillOpenLevel > prevLV && currLV >= skillOpenLevel)
					{
						openIndexList.Add(skillIndex);
					}
				}
			}
		}
		return openIndexList;
	}

	/// <summary>
	/// Grades 1 to 6 cost grade × 1000 silver, so grade 4 costs 4000. Any other grade, including 0
	/// for unknown commanders, returns 0.
	/// </summary>
	public long GetCMDVisitPriceSilver(long a_UID)
	{
		long result = 0L;
		long cMDCurGrade = Instance.GetCMDCurGrade(a_UID);
		if (1 <= cMDCurGrade && cMDCurGrade <= 6)
		{
			switch (cMDCurGrade - 1)
			{
			case 0L:
				result = 1000L;
				break;
			case 1L:
				result = 2000L;
				break;
			case 2L:
				result = 3000L;
				break;
			case 3L:
				result = 4000L;
				break;
			case 4L:
				result = 5000L;
				break;
			case 5L:
				result = 6000L;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns false for a UID that is not positive or a commander missing from player data;
	/// otherwise it defers to the commander record.
	/// </summary>
	public bool IsCMDHaveEquipItem(long a_CMDUID)
	{
		bool result = false;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				result = commander.IsEquipedItem();
			}
		}
		return result;
	}

	/// <summary>
	/// Level cap formula shared by the max-level methods: grade 3 gives 20 + 15 = 35.
	/// </summary>
	private long GetMaxLevel_Grade(long cmdGrade)
	{
		return 20 + cmdGrade * 5;
	}

	public long GetAvailableMaxSlotCount()
	{
		return GlobalVar.CONST_MAX_TRAINING_SLOT;
	}

	/// <summary>
	/// Reads the grade from the Commander table keyed by the given ID, whereas
	/// GetCMDColorByOriginID reads CommanderTID.
	/// </summary>
	public Color GetCMDColorByID(long cmd_uid)
	{
		long cmdGrade = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", cmd_uid);
		return Instance.GetCMDColor(cmdGrade);
	}

	public Color GetCMDColorByOriginID(long OriginID)
	{
		long cmdGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", OriginID);
		return GetCMDColor(cmdGrade);
	}

	/// <summary>
	/// Picks a hex label color by current grade: below 5 is normal, exactly 5 is rare, and 6 or
	/// above is unique.
	/// </summary>
	public string GetCMDGradeColor(long cmdUID)
	{
		string gradeColor = string.Empty;
		long cMDCurGrade = GetCMDCurGrade(cmdUID);
		if (cMDCurGrade < 5)
		{
			gradeColor = CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL;
		}
		else if (cMDCurGrade == 5)
		{
			gradeColor = CSReadOnly.LBL_COLOR_HEX_CMD_RARE;
		}
		else if (cMDCurGrade >= 6)
		{
			gradeColor = CSReadOnly.LBL_COLOR_HEX_CMD_UNIQUE;
		}
		return gradeColor;
	}

	/// <summary>
	/// Grade tiers: up to 2 is general, 3 to 4 quality, 5 to 6 named, 7 to 8 rare, 9 legend and 10
	/// mix. Grades above 10 fall back to the general color, as do zero and negative grades.
	/// </summary>
	public Color GetCMDColor(long gradeNum)
	{
		if (gradeNum <= 2)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfGeneral;
		}
		if (gradeNum <= 4)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfQuality;
		}
		if (gradeNum <= 6)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfNamed;
		}
		if (gradeNum <= 8)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfRare;
		}
		if (gradeNum <= 9)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfLegend;
		}
		if (gradeNum <= 10)
		{
			return CSItemBasicInfo.Instance.m_ItemColorOfMix;
		}
		return CSItemBasicInfo.Instance.m_ItemColorOfGeneral;
	}

	/// <summary>
	/// Fixed seed cost per grade from 1 to 9 (1, 3, 5, 8, 12, 15, 20, 30, 50); out-of-range grades
	/// cost 1.
	/// </summary>
	public long GetReqSeedOnTavern(long grade)
	{
		long result = 1L;
		if (1 <= grade && grade <= 9)
		{
			switch (grade - 1)
			{
			case 0L:
				result = 1L;
				break;
			case 1L:
				result = 3L;
				break;
			case 2L:
				result = 5L;
				break;
			case 3L:
				result = 8L;
				break;
			case 4L:
				result = 12L;
				break;
			case 5L:
				result = 15L;
				break;
			case 6L:
				result = 20L;
				break;
			case 7L:
				result = 30L;
				break;
			case 8L:
				result = 50L;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Grades 4 and below, including 0 and negatives, cost 5; grades 9 and above cost 500.
	/// </summary>
	public int GetReqGoldOfInitCMDSkill(int grade)
	{
		if (grade <= 4)
		{
			return 5;
		}
		if (grade == 5)
		{
			return 20;
		}
		if (grade == 6)
		{
			return 50;
		}
		if (grade == 7)
		{
			return 100;
		}
		if (grade == 8)
		{
			return 300;
		}
		return 500;
	}

	/// <summary>
	/// Holds six rows of six prices, one row per grade band and one column per prior change count.
	/// The row is grade - 4 clamped to 0..5, so grades 4 and below share row 0 and grades 9 and
	/// above share row 5. The count is capped at 5 but not raised from below, so it must be 0 or
	/// more. Example: grade 6 with count 2 gives row 2, index 2 × 6 + 2 = 14, price 40.
	/// </summary>
	public int GetReqGoldOfInitCMDMOS_Kor(int grade, int changedCount)
	{
		int[] priceTable = new int[36]
		{
			5, 5, 3, 3, 2, 2, 20, 18, 16, 14,
			12, 10, 50, 45, 40, 35, 30, 25, 100, 90,
			80, 70, 60, 50, 300, 270, 240, 210, 180, 150,
			500, 450, 400, 350, 300, 250
		};
		changedCount = Math.Min(changedCount, 5);
		int gradeRow = grade - 4;
		gradeRow = Math.Max(gradeRow, 0);
		gradeRow = Math.Min(gradeRow, 5);
		int priceIndex = gradeRow * 6 + changedCount;
		return priceTable[priceIndex];
	}

	/// <summary>
	/// Uses the same price steps as GetReqGoldOfInitCMDSkill for grades 1 to 9, but grades outside
	/// 1..9 cost 0.
	/// </summary>
	public int GetReqGoldOfInitCMDMOS_Cha(int Grade)
	{
		if (Grade >= 1 && Grade <= 4)
		{
			return 5;
		}
		if (Grade == 5)
		{
			return 20;
		}
		if (Grade == 6)
		{
			return 50;
		}
		if (Grade == 7)
		{
			return 100;
		}
		if (Grade == 8)
		{
			return 300;
		}
		if (Grade == 9)
		{
			return 500;
		}
		return 0;
	}

	/// <summary>
	/// Ticket cost by grade; grades 9 and 10 both cost 99, and grades outside 1..10 cost 0.
	/// </summary>
	public int GetReqTicketOfInitCMDMOS(int Grade)
	{
		if (Grade >= 1 && Grade <= 4)
		{
			return 1;
		}
		if (Grade == 5)
		{
			return 4;
		}
		if (Grade == 6)
		{
			return 10;
		}
		if (Grade == 7)
		{
			return 20;
		}
		if (Grade == 8)
		{
			return 60;
		}
		if (Grade == 9)
		{
			return 99;
		}
		if (Grade == 10)
		{
			return 99;
		}
		return 0;
	}

	/// <summary>
	/// The count grows by one per grade from 6 to 9. Grade 5 and below need 1, and every grade
	/// above 9 needs 5.
	/// </summary>
	public int GetReqItemCountOfChangeStatus(int cmd_grade)
	{
		if (cmd_grade <= 5)
		{
			return 1;
		}
		if (cmd_grade == 6)
		{
			return 2;
		}
		if (cmd_grade == 7)
		{
			return 3;
		}
		if (cmd_grade == 8)
		{
			return 4;
		}
		if (cmd_grade == 9)
		{
			return 5;
		}
		if (cmd_grade == 10)
		{
			return 5;
		}
		return 5;
	}

	/// <summary>
	/// Three bands: grades 1 to 4 cost 10, 5 to 6 cost 20 and 7 to 10 cost 30; anything else costs
	/// 0.
	/// </summary>
	public int GetReqGoldOfInitSkillPoint(int Grade)
	{
		if (Grade >= 1 && Grade <= 4)
		{
			return 10;
		}
		if (Grade >= 5 && Grade <= 6)
		{
			return 20;
		}
		if (Grade >= 7 && Grade <= 10)
		{
			return 30;
		}
		return 0;
	}

	/// <summary>
	/// AE field names whose values GetStringOfSupprotBuffValue shows as plain numbers.
	/// </summary>
	private bool IsBufAbsoluteValue(string FieldName)
	{
		if (FieldName == "CAE_PATK")
		{
			return true;
		}
		if (FieldName == "CAE_PDEF")
		{
			return true;
		}
		if (FieldName == "CAE_TATK")
		{
			return true;
		}
		if (FieldName == "CAE_TDEF")
		{
			return true;
		}
		if (FieldName == "CAE_SPD")
		{
			return true;
		}
		if (FieldName == "CAE_GRD")
		{
			return true;
		}
		if (FieldName == "CAE_DMG_COR")
		{
			return true;
		}
		if (FieldName == "CAE_TBTL_ASPE")
		{
			return true;
		}
		if (FieldName == "CAE_TBTL_LEN")
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// AE field names whose values are shown as a percentage after dividing by 10.
	/// </summary>
	private bool IsBufPermillageValue(string FieldName)
	{
		if (FieldName == "CAE_CRI")
		{
			return true;
		}
		if (FieldName == "CAE_CATK")
		{
			return true;
		}
		if (FieldName == "CAE_PDOD")
		{
			return true;
		}
		if (FieldName == "CAE_TDOD")
		{
			return true;
		}
		if (FieldName == "CAE_HIT")
		{
			return true;
		}
		if (FieldName == "CAE_CURE")
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Absolute fields print the raw number. Permillage fields print value / 1000 × 100 as a
	/// percentage, so 150 becomes 15%. Any other field prints the raw number followed by a percent
	/// sign.
	/// </summary>
	private string GetStringOfSupprotBuffValue(string fieldName, long value)
	{
		if (IsBufAbsoluteValue(fieldName))
		{
			return value.ToString();
		}
		if (IsBufPermillageValue(fieldName))
		{
			return (float)value / 1000f * 100f + "%";
		}
		return value + "%";
	}

	/// <summary>
	/// Walks every AEProperty row and uses its AP_ENGNAME as a column of the AE_Commander table.
	/// For each value that is non-zero and not the error value, it collects a "&lt;localized
	/// name&gt; &lt;signed value&gt;" line, in row order. isSignal starts true and turns false when
	/// the entry at position Index is negative; positions are 1-based and count only collected
	/// entries. For example, Index 2 with a negative second entry gives false.
	/// </summary>
	public List<string> GetStringNameOfAEPowerList(long AEID, int Index, out bool isSignal)
	{
		string powerText = string.Empty;
		List<string> powerList = new List<string>();
		isSignal = true;
		long propertyID;
		CSVStream csvTable = CSVDataParser.Instance.GetCSVTable("AEProperty");
		List<string> keyList = csvTable.GetKeyList();
		for (int i = 0; i < keyList.Count; i++)
		{
			string propertyKey = keyList[i];
			propertyID = CSVStream.GetInt(propertyKey);
			string engName = csvTable.GetStringData(propertyKey, "AP_ENGNAME");
			long powerValue = CSVDataParser.Instance.GetCSVIntData("AE_Commander", engName, AEID);
			if (powerValue != 0L && powerValue != GlobalVar.ErrorValue)
			{
				string valueText = string.Empty;
				// Positive values get an explicit plus sign; negative values keep the minus sign
				// from their number text.
				if (powerValue > 0)
				{
					valueText = "+";
				}
				valueText += GetStringOfSupprotBuffValue(engName, powerValue);
				powerText = CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", propertyID) + " " + valueText;
				powerList.Add(powerText);
				if (powerList.Count == Index && powerValue < 0)
				{
					isSignal = false;
				}
			}
		}
		return powerList;
	}

	/// <summary>
	/// Computes the supporter bonus for positions 10, 11 and 12; other positions or a null
	/// commander return 0 with all outputs zero. The bonus is (var106 + var107 + var108) × (1 + 0.2
	/// × enchant) × grade / 8, or / 16 for position 11, truncated toward zero by the cast to long.
	/// Example: stats summing to 300, enchant 5 and grade 4 give 300 × 2 × 4 / 8 = 300. Position 11
	/// fills only the first value.
	/// </summary>
	public long GetSupporterBuf_Kor(int Position, PlayerData.Commander commander, out long PlusType1, out long PlusValue1, out long PlusType2, out long PlusValue2)
	{
		long result = 0L;
		PlusType1 = 0L;
		PlusValue1 = 0L;
		PlusType2 = 0L;
		PlusValue2 = 0L;
		if (commander != null)
		{
			float varValue = commander.GetVarValue(106);
			float varValue2 = commander.GetVarValue(107);
			float varValue3 = commander.GetVarValue(108);
			float enchantLv = commander.GetVarValue(109);
			float grade = commander.GetVarValue(114);
			switch (Position)
			{
			case 10:
			{
				result = 4001L;
				PlusType1 = 100011L;
				PlusType2 = 100018L;
				float statSum = varValue + varValue2 + varValue3;
				float enchantRate = 1f + enchantLv * 0.2f;
				float gradeFactor = grade;
				float bonusValue = statSum * enchantRate * gradeFactor / 8f;
				PlusValue1 = (long)bonusValue;
				PlusValue2 = (long)bonusValue;
				break;
			}
			case 11:
			{
				result = 4011L;
				PlusType1 = 100023L;
				PlusType2 = 100024L;
				float statSum = varValue + varValue2 + varValue3;
				float enchantRate = 1f + enchantLv * 0.2f;
				float gradeFactor = grade;
				float bonusValue = statSum * enchantRate * gradeFactor / 16f;
				PlusValue1 = (long)bonusValue;
				PlusValue2 = 0L;
				break;
			}
			case 12:
			{
				result = 4021L;
				PlusType1 = 100008L;
				PlusType2 = 100016L;
				float statSum = varValue + varValue2 + varValue3;
				float enchantRate = 1f + enchantLv * 0.2f;
				float gradeFactor = grade;
				float bonusValue = statSum * enchantRate * gradeFactor / 8f;
				PlusValue1 = (long)bonusValue;
				PlusValue2 = (long)bonusValue;
				break;
			}
			}
		}
		return result;
	}

	public long GetSupporterBuf(int Position, PlayerData.Commander commander, out long PlusType1, out long PlusValue1, out long PlusType2, out long PlusValue2)
	{
		return GetSupporterBuf_Kor(Position, commander, out PlusType1, out PlusValue1, out PlusType2, out PlusValue2);
	}

	/// <summary>
	/// Title text for each supporter position; any other position gives null.
	/// </summary>
	public string GetStringNameOfSupprotTitle(int position)
	{
		switch (position)
		{
		case 10:
			return LanvoTra.StringManager.Instance.GetOriginStringFromStringTable(3900717);
		case 11:
			return LanvoTra.StringManager.Instance.GetOriginStringFromStringTable(3900721);
		case 12:
			return LanvoTra.StringManager.Instance.GetOriginStringFromStringTable(3900724);
		default:
			return null;
		}
	}

	/// <summary>
	/// Formats the supporter bonus: a base string followed by one line per positive bonus, joined
	/// with the {N} marker. A bonus gets a line when its type equals the enum of an AEProperty
	/// row's AP_ENGNAME. A bonus with no matching row or a value of 0 adds no line. Because of the
	/// else-if, a row that matches the first type is not also checked against the second.
	/// </summary>
	public string GetStringNameOfSupprotBuff(int position, PlayerData.Commander commander)
	{
		long plusType1;
		long plusValue1;
		long plusType2;
		long plusValue2;
		GetSupporterBuf(position, commander, out plusType1, out plusValue1, out plusType2, out plusValue2);
		CSVStream csvTable = CSVDataParser.Instance.GetCSVTable("AEProperty");
		string buffText = LanvoTra.StringManager.Instance.GetOriginStringFromStringTable(3900720);
		string firstBonusLine = null;
		string secondBonusLine = null;
		List<string> keyList = csvTable.GetKeyList();
		for (int i = 0; i < keyList.Count; i++)
		{
			long propertyTID = CSVStream.GetInt(keyList[i]);
			string propertyEngName = CSVDataParser.Instance.GetCSVData("AEProperty", "AP_ENGNAME", propertyTID);
			long propertyType = GetEnum(propertyEngName);
			if (plusValue1 > 0 && plusType1 == propertyType)
			{
				firstBonusLine = LanvoTra.StringManager.Instance.GetOriginStringFromStringTable(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", propertyTID);
				firstBonusLine = firstBonusLine + " +" + GetStringOfSupprotBuffValue(propertyEngName, plusValue1);
			}
			else if (plusValue2 > 0 && plusType2 == propertyType)
			{
				secondBonusLine = LanvoTra.StringManager.Instance.GetOriginStringFromStringTable(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", propertyTID);
				secondBonusLine = secondBonusLine + " +" + GetStringOfSupprotBuffValue(propertyEngName, plusValue2);
			}
		}
		if (firstBonusLine != null)
		{
			buffText = buffText + "{N}" + firstBonusLine;
		}
		if (secondBonusLine != null)
		{
			buffText = buffText + "{N}" + secondBonusLine;
		}
		return buffText;
	}

	public string GetStringNameOfRaidBuff(long buffID, long isLeft)
	{
		return null;
	}

	/// <summary>
	/// Builds the management key from template data: CMD_TYPE_TMOS × 100 + table grade, so type 4
	/// at grade 3 gives 403. The TID is not checked for being positive.
	/// </summary>
	public long GetCMDManagementID(long CMD_TID)
	{
		long mosType = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_TYPE_TMOS", CMD_TID);
		long cmdGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", CMD_TID);
		return mosType * 100 + cmdGrade;
	}

	/// <summary>
	/// CMDMastery key for the current grade; GetCMDPlusReinforceValue reads its per-level stats
	/// from this row.
	/// </summary>
	public long GetCMDMasteryTID(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMDMOSType = GetCMDMOSType(a_CMDUID);
			long cMDCurGrade = GetCMDCurGrade(a_CMDUID);
			result = cMDMOSType * 100 + cMDCurGrade;
		}
		return result;
	}

	/// <summary>
	/// CMDMastery key for the template's minimum grade. The awaken tooltip and
	/// GetCMDPlusAwakeningValue read this row, so their values do not change with the current
	/// grade.
	/// </summary>
	public long GetCMDMinGradeMasteryTID(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMDMOSType = GetCMDMOSType(a_CMDUID);
			long cMDMinGrade = GetCMDMinGrade(a_CMDUID);
			result = cMDMOSType * 100 + cMDMinGrade;
		}
		return result;
	}

	public long GetCMDMinGrade(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMDTID = GetCMDTID(a_CMDUID);
			result = GetCMDMinGrade_TID(cMDTID);
		}
		return result;
	}

	public long GetCMDMinGrade_TID(long a_CMDTID)
	{
		long result = 0L;
		if (a_CMDTID > 0)
		{
			result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_MIN_GRADE", a_CMDTID);
		}
		return result;
	}

	/// <summary>
	/// Price is 100 times the minimum grade, so min grade 3 costs 300; unknown commanders cost 0.
	/// </summary>
	public long GetPriceOpenJewelSlot(long a_CMDUID)
	{
		long result = 100L;
		long cMDMinGrade = GetCMDMinGrade(a_CMDUID);
		result *= cMDMinGrade;
		return result;
	}

	/// <summary>
	/// Returns the form ID of the owned commander's template; the voice and photo lists are keyed
	/// by it.
	/// </summary>
	public long GetCMDFormID(long a_CMDUID)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
			if (commander != null)
			{
				result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", commander.GetCMD_TID());
			}
		}
		return result;
	}

	public long GetCMDFormID_ByTID(long a_CMDTID)
	{
		long result = 0L;
		if (a_CMDTID > 0)
		{
			result = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", a_CMDTID);
		}
		return result;
	}

	public long GetCMDPlusReinforceValue_STR(long a_CMDUID, long a_ResultReinforceLV)
	{
		return GetCMDPlusReinforceValue(a_CMDUID, a_ResultReinforceLV, "CMDMSTR_STR");
	}

	public long GetCMDPlusReinforceValue_INT(long a_CMDUID, long a_ResultReinforceLV)
	{
		return GetCMDPlusReinforceValue(a_CMDUID, a_ResultReinforceLV, "CMDMSTR_INT");
	}

	public long GetCMDPlusReinforceValue_WIL(long a_CMDUID, long a_ResultReinforceLV)
	{
		return GetCMDPlusReinforceValue(a_CMDUID, a_ResultReinforceLV, "CMDMSTR_WIL");
	}

	/// <summary>
	/// Stat gain from raising enchant from the current level to a target: the per-level value from
	/// the current-grade mastery row times the level difference. A per-level value of 5, current
	/// level 2 and target 5 give 15. A target at or below the current level returns 0.
	/// </summary>
	public long GetCMDPlusReinforceValue(long a_CMDUID, long a_ResultReinforceLV, string a_ColumnName)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMDCurEnchantLV = GetCMDCurEnchantLV(a_CMDUID);
			long resultReinforceLv = a_ResultReinforceLV;
			if (resultReinforceLv > cMDCurEnchantLV)
			{
				long cMDMasteryTID = Instance.GetCMDMasteryTID(a_CMDUID);
				if (cMDMasteryTID > 0)
				{
					long valuePerLevel = CSVDataParser.Instance.GetCSVIntData("CMDMastery", a_ColumnName, cMDMasteryTID);
					long levelGain = resultReinforceLv - cMDCurEnchantLV;
					result = valuePerLevel * levelGain;
				}
			}
		}
		return result;
	}

	public long GetCMDPlusAwakeningValue_STR(long a_CMDUID, long a_ResultAwakeningLV)
	{
		return GetCMDPlusAwakeningValue(a_CMDUID, a_ResultAwakeningLV, "CMDAWK_STR");
	}

	public long GetCMDPlusAwakeningValue_INT(long a_CMDUID, long a_ResultAwakeningLV)
	{
		return GetCMDPlusAwakeningValue(a_CMDUID, a_ResultAwakeningLV, "CMDAWK_INT");
	}

	public long GetCMDPlusAwakeningValue_WIL(long a_CMDUID, long a_ResultAwakeningLV)
	{
		return GetCMDPlusAwakeningValue(a_CMDUID, a_ResultAwakeningLV, "CMDAWK_WIL");
	}

	/// <summary>
	/// Same calculation for awakening, but using the min-grade mastery row and the current
	/// awakening level. A target of 3 from level 1 with 8 per level gives 16.
	/// </summary>
	public long GetCMDPlusAwakeningValue(long a_CMDUID, long a_ResultAwakeningLV, string a_ColumnName)
	{
		long result = 0L;
		if (a_CMDUID > 0)
		{
			long cMDCurAwakening = GetCMDCurAwakening(a_CMDUID);
			long resultAwakeningLv = a_ResultAwakeningLV;
			if (resultAwakeningLv > cMDCurAwakening)
			{
				long cMDMinGradeMasteryTID = Instance.GetCMDMinGradeMasteryTID(a_CMDUID);
				if (cMDMinGradeMasteryTID > 0)
				{
					long valuePerLevel = CSVDataParser.Instance.GetCSVIntData("CMDMastery", a_ColumnName, cMDMinGradeMasteryTID);
					long levelGain = resultAwakeningLv - cMDCurAwakening;
					result = valuePerLevel * levelGain;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Localized ability labels; any value not listed gives empty.
	/// </summary>
	public string GetAbilityName(ENUMLIST a_EnumValue)
	{
		string abilityName = string.Empty;
		switch (a_EnumValue)
		{
		case ENUMLIST.CUR_HP:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__2");
			break;
		case ENUMLIST.EQUIP_TOTAL:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__3");
			break;
		case ENUMLIST.MAX_HP:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__4");
			break;
		case ENUMLIST.CHAMP_COST_START:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__5");
			break;
		case ENUMLIST.ATTACK:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__6");
			break;
		case ENUMLIST.SPEED:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__7");
			break;
		case ENUMLIST.PDEF:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__8");
			break;
		case ENUMLIST.TDEF:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__9");
			break;
		case ENUMLIST.CRIT:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__10");
			break;
		case ENUMLIST.STR:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__11");
			break;
		case ENUMLIST.GRD:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__12");
			break;
		case ENUMLIST.PDOD:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__13");
			break;
		case ENUMLIST.CATK:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__14");
			break;
		case ENUMLIST.INT:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__15");
			break;
		case ENUMLIST.CHA_COST_RESTORE:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__16");
			break;
		case ENUMLIST.TATK:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__17");
			break;
		case ENUMLIST.STY:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__18");
			break;
		case ENUMLIST.PASSIVE01:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__19");
			break;
		case ENUMLIST.TDOD:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__20");
			break;
		case ENUMLIST.WIL:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__21");
			break;
		case ENUMLIST.CURE:
			abilityName = CSUtils.GetLocalString("CSCMDBasicInfo__22");
			break;
		}
		return abilityName;
	}

	/// <summary>
	/// Values not listed default to false.
	/// </summary>
	public bool IsAbilityPercent(ENUMLIST a_EnumValue)
	{
		bool result = false;
		switch (a_EnumValue)
		{
		default:
			result = false;
			break;
		case ENUMLIST.CUR_HP:
		case ENUMLIST.EQUIP_TOTAL:
		case ENUMLIST.MAX_HP:
		case ENUMLIST.ATTACK:
		case ENUMLIST.INT:
		case ENUMLIST.STY:
		case ENUMLIST.PASSIVE01:
		case ENUMLIST.CURE:
			result = false;
			break;
		case ENUMLIST.CHAMP_COST_START:
		case ENUMLIST.SPEED:
		case ENUMLIST.PDEF:
		case ENUMLIST.TDEF:
		case ENUMLIST.CRIT:
		case ENUMLIST.STR:
		case ENUMLIST.GRD:
		case ENUMLIST.PDOD:
		case ENUMLIST.CATK:
		case ENUMLIST.CHA_COST_RESTORE:
		case ENUMLIST.TATK:
		case ENUMLIST.TDOD:
		case ENUMLIST.WIL:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// Converts a stored ability value for display. For 174 and 175, a curve based on variables 148
	/// and 165 is added: 62.5 - 4000 / (4000 + x) × 62.5, which is 0 at x = 0, 31.25 at x = 4000,
	/// and approaches 62.5 as x grows. For 147, the value is divided by 10 and 100 is added, so 50
	/// gives 105. The listed values are returned raw, and every other value is divided by 10. An
	/// unknown commander gives 0.
	/// </summary>
	public float GetAbilityCalculateValue(long a_CMDUID, ENUMLIST a_EnumValue)
	{
		float result = 0f;
		PlayerData.Commander commander = CSPlayer.Instance.GetCommander(a_CMDUID);
		if (commander != null)
		{
			float abilityValue = commander.GetVarValue((int)a_EnumValue);
			if ((int)a_EnumValue == 174)
			{
				float varValue2 = commander.GetVarValue(148);
				result = 62.5f - 4000f / (4000f + varValue2) * 62.5f + abilityValue;
			}
			else if ((int)a_EnumValue == 175)
			{
				float varValue3 = commander.GetVarValue(165);
				result = 62.5f - 4000f / (4000f + varValue3) * 62.5f + abilityValue;
			}
			else if ((int)a_EnumValue == 147)
			{
				result = abilityValue / 10f + 100f;
			}
			else if (a_EnumValue == ENUMLIST.CUR_HP || (int)a_EnumValue == 170 || (int)a_EnumValue == 139 || (int)a_EnumValue == 160 || (int)a_EnumValue == 158 || (int)a_EnumValue == 148 || (int)a_EnumValue == 168 || (int)a_EnumValue == 165 || (int)a_EnumValue == 169 || (int)a_EnumValue == 40124 || (int)a_EnumValue == 40170 || (int)a_EnumValue == 40139 || (int)a_EnumValue == 40160 || (int)a_EnumValue == 40148 || (int)a_EnumValue == 40165 || a_EnumValue == ENUMLIST.COMMANDER_LEVEL)
			{
				result = abilityValue;
			}
			else
			{
				result = abilityValue / 10f;
			}
		}
		return result;
	}

	/// <summary>
	/// Sums each listed commander's own master points plus its awaken bonus master points. UIDs
	/// that are not positive and commanders not in player data are skipped, and a null list gives
	/// 0.
	/// </summary>
	public long GetTotalEnchantEXP(List<long> UIDList)
	{
		long totalEXP = 0L;
		if (UIDList != null)
		{
			for (int i = 0; i < UIDList.Count; i++)
			{
				if (UIDList[i] > 0)
				{
					PlayerData.Commander commander = CSPlayer.Instance.GetCommander(UIDList[i]);
					if (commander != null)
					{
						totalEXP += commander.GetMyMasterPoint();
						totalEXP += commander.GetPlusMyMasterPointByAwaken();
					}
				}
			}
		}
		return totalEXP;
	}

	public List<long> GetCMDVoiceList(long cmdUID)
	{
		long cMDTID = GetCMDTID(cmdUID);
		return GetCMDVoiceList_ByTID(cMDTID);
	}

	/// <summary>
	/// Collects the voice TIDs whose RES_CMD_VOICE_CMD equals the form ID as text, so templates
	/// sharing a form share voices.
	/// </summary>
	public List<long> GetCMDVoiceList_ByTID(long cmdTID)
	{
		long cMDFormID_ByTID = GetCMDFormID_ByTID(cmdTID);
		return CSVDataParser.Instance.GetColumnSameList("CommanderVoice", "RES_CMD_VOICE_CMD", cMDFormID_ByTID.ToString());
	}

	/// <summary>
	/// Joins the path and file columns directly, so the path column must carry its own trailing
	/// separator.
	/// </summary>
	public string GetCMDVoicePath(long voiceTID)
	{
		string voiceFile = CSVDataParser.Instance.GetCSVData("CommanderVoice", "RES_CMD_VOICE_FILE", voiceTID);
		string voicePath = CSVDataParser.Instance.GetCSVData("CommanderVoice", "RES_CMD_VOICE_PATH", voiceTID);
		return voicePath + voiceFile;
	}

	public List<long> GetCMDPhotoList(long cmdUID)
	{
		long cMDTID = GetCMDTID(cmdUID);
		return GetCMDPhotoList_ByTID(cMDTID);
	}

	/// <summary>
	/// Photo counterpart of the voice list, keyed on EVENT_SCENE_CMD_ID.
	/// </summary>
	public List<long> GetCMDPhotoList_ByTID(long cmdTID)
	{
		long cMDFormID_ByTID = GetCMDFormID_ByTID(cmdTID);
		return CSVDataParser.Instance.GetColumnSameList("EventScene", "EVENT_SCENE_CMD_ID", cMDFormID_ByTID.ToString());
	}

	/// <summary>
	/// Joins path and file name directly, in the same way as GetCMDVoicePath.
	/// </summary>
	public string GetCMDPhotoPath(long photoTID)
	{
		string photoFile = CSVDataParser.Instance.GetCSVData("EventScene", "EVENT_SCENE_FILENAME", photoTID);
		string photoPath = CSVDataParser.Instance.GetCSVData("EventScene", "EVENT_SCENE_FILEPATH", photoTID);
		return photoPath + photoFile;
	}
}
