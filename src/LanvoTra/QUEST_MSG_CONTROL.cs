/*
 * Two message sides: LEFT is 0 and RIGHT is 1.
 */
namespace LanvoTra
{
	public enum QUEST_MSG_CONTROL
	{
		LEFT,
		RIGHT
	}
}
