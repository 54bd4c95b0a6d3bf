/*
 * Status var ids; CHAOS_WIN_LOSE_TM is left at 0, and GUILD_CHAOS_POINT 18123 lies among the 181xx
 * guild member ids.
 */
namespace LanvoTra.PlayerData
{
	public enum eStatusVar
	{
		CHAOS_WIN_LOSE_TM,
		LAST_MAX_PWR = 10141,
		LAST_TOTAL_PWR = 10142,
		GUILD_CHAOS_POINT = 18123,
		CHAOS_PLAY_COUNT = 10117
	}
}
