/*
 * The special mission's start and end time fields, numbered 0 and 1.
 */
namespace LanvoTra
{
	public enum EVENT
	{
		SPECIAL_MISSION_START_TIME,
		SPECIAL_MISSION_END_TIME
	}
}
