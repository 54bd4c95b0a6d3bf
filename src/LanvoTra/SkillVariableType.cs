namespace LanvoTra
{
	public enum SkillVariableType
	{
		QUEST_STATE,
		HERO_BACKUP_REQ_EXP,
		HERO_LV = 117,
		HERO_BACKUP_EXP
	}
}
