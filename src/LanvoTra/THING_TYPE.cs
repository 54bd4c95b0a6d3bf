/*
 * Three kinds, numbered 0 to 2 in declaration order.
 */
namespace LanvoTra
{
	public enum THING_TYPE
	{
		ITEM_TYPE,
		MONEY_TYPE,
		CASHMALL_TYPE
	}
}
