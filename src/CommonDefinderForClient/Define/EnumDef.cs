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

		// commander vars (CS_BattleController keeps level 117 and exp 118 before a battle)
		public enum SkillVariableType
		{
			HERO_LV = 117,
			HERO_BACKUP_EXP
		}

		// keys of the values CSBattleData keeps from before a battle (CS_BattleController.SaveOldValue: vars 117, 118, 105)
		public static class CommanderOldEnum
		{
			public const ENUMLIST HERO_LV = ENUMLIST.COMMANDER_LEVEL;
			public const ENUMLIST HERO_BACKUP_EXP = ENUMLIST.COMMANDER_XP;
			public const ENUMLIST HERO_BACKUP_REQ_EXP = ENUMLIST.COMMANDER_CRID;
		}
	}
}
