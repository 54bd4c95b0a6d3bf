/*
 * Re-exposes the global ShopListType.DEFAULT as Flag.ShopListType.DEFAULT inside this namespace.
 */
namespace LanvoTra
{
	public static class Flag
	{
		public static class ShopListType
		{
			/// <summary>
			/// global:: is needed here, because inside this class the name ShopListType would
			/// resolve to the nested class itself.
			/// </summary>
			public const global::ShopListType DEFAULT = global::ShopListType.DEFAULT;
		}
	}
}
