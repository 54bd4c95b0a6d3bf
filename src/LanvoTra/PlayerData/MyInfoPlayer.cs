namespace LanvoTra.PlayerData
{
	public static class MyInfoPlayer
	{
		public enum Type
		{
			DUNGEON_PLAY_CNT,
			RANKING_RESET_TIME
		}
	}
}
