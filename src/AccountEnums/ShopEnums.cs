/*
 * Shop variable id enum whose one member is fixed at 10130.
 */
namespace AccountEnums
{
	public static class ShopEnums
	{
		public enum eVarID
		{
			LUCKYBOX_FREE_TIME = 10130
		}
	}
}
