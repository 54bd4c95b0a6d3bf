namespace LanvoTra.PlayerData
{
	public enum eStatusVar
	{
		LAST_MAX_PWR,
		CHAOS_WIN_LOSE_TM,
		LAST_TOTAL_PWR,
		GUILD_CHAOS_POINT,
		CHAOS_PLAY_COUNT
	}
}
