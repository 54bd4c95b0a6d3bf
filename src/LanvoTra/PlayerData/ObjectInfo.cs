namespace LanvoTra.PlayerData
{
	public enum ObjectInfo
	{
		Item_Grade,
		Item_Enchant,
		// A tactic object's vars as the battle HUD's slot 0 and commander icons read them: its use state (the
		// slots 1-2 read it as tactobject_basic USE_STATE) and its item TID (14503).
		BATTLE_SKILL_VISIBLE = 14505,
		BATTLE_SKILL_TID = 14503,
		DECK_TID = 4
	}
}
