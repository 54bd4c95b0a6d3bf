/*
 * Guild var ids for level (18003) and silver accumulation (18006); eGuildVar and GuildMemberType
 * use the same two ids.
 */
namespace LanvoTra
{
	public enum GUILD_ATTR
	{
		GUILD_LEVEL = 18003,
		GUILD_SILVER_ACCUMULATION = 18006
	}
}
