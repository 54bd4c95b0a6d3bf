/*
 * Billing item kinds: ITEM 0, ETC 1, PACKAGE 2.
 */
namespace LanvoTra
{
	public enum SHOP_BILLING_ITEM_TYPE
	{
		ITEM,
		ETC,
		PACKAGE
	}
}
