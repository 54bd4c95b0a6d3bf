/*
 * Both values come from MoneyType, so they follow any change made there.
 */
namespace LanvoTra
{
	public enum soCharMoneyType2
	{
		siSliverStone = (int)MoneyType.SILVER,
		siGoldStone = (int)MoneyType.GOLD
	}
}
