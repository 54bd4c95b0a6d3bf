/*
 * Nested constant SALE_COST, value 0, reached through Commander_Basic.vComponent.
 */
namespace GameDataInfo
{
	public static class Commander_Basic
	{
		public static class vComponent
		{
			public const int SALE_COST = 0;
		}
	}
}
