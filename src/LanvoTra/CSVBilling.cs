/*
 * String keys for billing fields; each value is its constant's name with a BILL_ prefix.
 */
namespace LanvoTra
{
	public static class CSVBilling
	{
		public const string PRODUCT_ID = "BILL_PRODUCT_ID";
		public const string PRICE = "BILL_PRICE";
	}
}
