namespace LanvoTra
{
	public enum SkillVariableType
	{
		QUEST_STATE,
		// commander vars: level, exp, exp needed (CSCMDBasicInfo.GetCMDLevel, GetCMDCurEXP, GetCMDReqEXP)
		HERO_LV = 105,
		HERO_BACKUP_EXP = 117,
		HERO_BACKUP_REQ_EXP
	}
}
