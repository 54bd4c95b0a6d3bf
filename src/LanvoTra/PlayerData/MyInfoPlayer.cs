/*
 * Player var ids: DUNGEON_PLAY_CNT 10049 and RANKING_RESET_TIME 10050.
 */
namespace LanvoTra.PlayerData
{
	public static class MyInfoPlayer
	{
		public enum Type
		{
			DUNGEON_PLAY_CNT = 10049,
			RANKING_RESET_TIME = 10050
		}
	}
}
