/*
 * ITEM is 0 and COMMANDER 1; TYPE_MAX, 2, equals the count before it.
 */
namespace LanvoTra
{
	public enum TRADE_TYPE
	{
		ITEM,
		COMMANDER,
		TYPE_MAX
	}
}
