namespace LanvoTra
{
	// Shop item var 1604 under the names each screen gives it.
	public enum NikeShopItemType
	{
		None,
		NSIT_ITEM,
		NIKE_SHOP_USER_ITEM = NSIT_ITEM,
		NIKE_SHOP_TYPE_ITEM = NSIT_ITEM,
		NikeShopItemType_Item = NSIT_ITEM,
		ITEM = NSIT_ITEM,
		ITEM_TYPE = NSIT_ITEM,
		NSIT_MONEY,
		NIKE_SHOP_USER_MONEY = NSIT_MONEY,
		NikeShopItemType_Money = NSIT_MONEY,
		MONEY = NSIT_MONEY,
		MONEY_TYPE = NSIT_MONEY,
		NSIT_CMD,
		NIKE_SHOP_USER_TAMER = NSIT_CMD,
		NIKE_SHOP_PRIVATE_BUFF,
		NIKE_SHOP_TYPE_EXP
	}
}
