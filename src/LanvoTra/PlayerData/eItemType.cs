/*
 * ITEM 0, MONEY 1, CMD 2, each one less than RewardType's matching value.
 */
namespace LanvoTra.PlayerData
{
	public enum eItemType
	{
		ITEM,
		MONEY,
		CMD
	}
}
