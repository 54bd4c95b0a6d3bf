/*
 * Day-of-week enum with two members, numbered 0 and 1 implicitly.
 */
namespace AccountEnums
{
	public enum ENUM_DAY_OF_WEEK
	{
		DW_SUNDAY,
		DW_SUNDAY_SLIFT_NUMBER
	}
}
