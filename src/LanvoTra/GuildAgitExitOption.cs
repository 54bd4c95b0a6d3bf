/*
 * Two exit options: ToLobby is 0 and ToGuildAgit is 1.
 */
namespace LanvoTra
{
	public enum GuildAgitExitOption
	{
		ToLobby,
		ToGuildAgit
	}
}
