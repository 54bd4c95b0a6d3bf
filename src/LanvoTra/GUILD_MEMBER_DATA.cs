/*
 * One guild member field, FIN_POSITION, whose value is 0.
 */
namespace LanvoTra
{
	public enum GUILD_MEMBER_DATA
	{
		FIN_POSITION
	}
}
