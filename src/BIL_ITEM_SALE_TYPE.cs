/// <summary>
/// Billing BILL_REQ_CURRENT of products sold for real money through the app stores.
/// </summary>
public enum BIL_ITEM_SALE_TYPE
{
	ANDROID_IOS = 90,
}
