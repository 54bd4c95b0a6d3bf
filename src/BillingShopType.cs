/// <summary>
/// Billing BILL_SHOP_TYPE: the store tabs of CSG28_1.GetTabList (normal 6 1 2 7 13 14 15 10, guild 3, special
/// 6 11); 1 and 6 are bought with real money, 3 with guild money, 11 with cash points.
/// </summary>
public enum BillingShopType
{
	CASH = 1,
	GOLD = 2,
	GUILD = 3,
	COUPON = 4,
	SUPPORT = 5,
	PACKAGE = 6,
	EVENT = 7,
	BOOST = 8,
	ETC = 10,
	CASHPOINT = 11,
	CMD_MATERIAL = 13,
	ITEM_MATERIAL = 14,
	GOD_SPIRIT = 15
}
