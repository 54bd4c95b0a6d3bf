/*
 * One quest command animation value, NONE, which is 0.
 */
namespace LanvoTra
{
	public enum QUEST_CMD_ANIMATION
	{
		NONE
	}
}
