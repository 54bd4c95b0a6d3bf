/*
 * Three unit kinds, numbered 0, 1 and 2 in declaration order.
 */
namespace LanvoTra
{
	public enum UNIT_TYPE
	{
		UT_FOOT,
		UT_TANK,
		UT_HERO
	}
}
