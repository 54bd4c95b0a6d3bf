/*
 * ITEM is 2 and MONEY is 3; no member has the value 0 or 1.
 */
namespace Shared
{
	public enum eRWDType
	{
		ITEM = 2,
		MONEY = 3
	}
}
