/*
 * Quest id constants; DAILY_QUEST is the int 0.
 */
namespace LanvoTra
{
	public static class QUEST_ID
	{
		public const int DAILY_QUEST = 0;
	}
}
