/*
 * Quest flags 0 to 3: NONE, IN_COURSE, COMPLETE, DAILY_MISSION.
 */
namespace LanvoTra
{
	public enum QuestFlagType
	{
		NONE,
		IN_COURSE,
		COMPLETE,
		DAILY_MISSION
	}
}
