using LanvoTra;

namespace CommonDefinderForClient.Define
{
	public static class EnumDef
	{
		// CommanderTID.CMD_TYPE; 1 is a player's commander
		public enum CMDType
		{
			PC = 1
		}

		// commander vars: level 105 and exp 117 (CSCMDBasicInfo.GetCMDLevel, GetCMDCurEXP)
		public enum SkillVariableType
		{
			HERO_LV = 105,
			HERO_BACKUP_EXP = 117
		}

		// keys of the values CSBattleData keeps from before a battle (CS_BattleController.SaveOldValue: 40000 + vars 105, 117, 118)
		public static class CommanderOldEnum
		{
			public const ENUMLIST HERO_LV = ENUMLIST.COMMANDER_CRID;
			public const ENUMLIST HERO_BACKUP_EXP = ENUMLIST.COMMANDER_LEVEL;
			public const ENUMLIST HERO_BACKUP_REQ_EXP = ENUMLIST.COMMANDER_XP;
		}
	}
}
