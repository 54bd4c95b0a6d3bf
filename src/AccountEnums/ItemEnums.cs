/*
 * Nested BItem enum whose one member carries the explicit number 10604.
 */
namespace AccountEnums
{
	public static class ItemEnums
	{
		public enum BItem
		{
			BUY_TODAY = 10604
		}
	}
}
