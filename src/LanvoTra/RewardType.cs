namespace LanvoTra
{
	// A reward's kind; PCOMMAND_GC_REWARD_MI_VAR's rewards are read by this and by NikeShopItemType alike.
	public enum RewardType
	{
		ITEM = 1,
		Item = ITEM,
		MONEY,
		Money = MONEY,
		Cmd
	}
}
