/*
 * ITEMAMOUNTTID_COUNT is 0, not the item amount var 11 that ITCOMPVAR and ItemData use.
 */
namespace LanvoTra
{
	public enum ItemAmount
	{
		ITEMAMOUNTTID_COUNT
	}
}
