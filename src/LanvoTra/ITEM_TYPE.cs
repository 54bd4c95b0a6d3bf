/*
 * Two item types: ML is 0 and SC is 1.
 */
namespace LanvoTra
{
	public enum ITEM_TYPE
	{
		ML,
		SC
	}
}
