/*
 * One guild data field, FIN_LEVEL, whose value is 0.
 */
namespace LanvoTra
{
	public enum GUILD_DATA
	{
		FIN_LEVEL
	}
}
