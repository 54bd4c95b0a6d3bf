/*
 * The guild var ids 18003 and 18006 under other names, as in GUILD_ATTR.
 */
namespace LanvoTra.PlayerData
{
	public enum eGuildVar
	{
		GLD_VOTE_PRES = 18003,
		GLD_CUR_FUND = 18006
	}
}
