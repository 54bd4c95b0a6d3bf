namespace LanvoTra.PlayerData
{
	public enum ObjectInfo
	{
		Item_Grade,
		Item_Enchant,
		BATTLE_SKILL_VISIBLE,
		BATTLE_SKILL_TID,
		DECK_TID
	}
}
