/*
 * One quest animation value, NONE, which is 0.
 */
namespace LanvoTra
{
	public enum QUEST_ANIMATION
	{
		NONE
	}
}
