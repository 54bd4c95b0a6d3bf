namespace LanvoTra
{
	public enum RewardType
	{
		ITEM,
		Item = ITEM,
		MONEY,
		Money = MONEY,
		Cmd
	}
}
