/*
 * MONEY_GOLD takes MoneyType.GOLD's value; the next two members count up from it by one.
 */
namespace LanvoTra.PlayerData
{
	public enum eCurrencyType
	{
		MONEY_GOLD = (int)MoneyType.GOLD,
		MONEY_SOULSTONE,
		MONEY_JELLO
	}
}
