/*
 * One guild battle type, GBT_CASTLE, with the value 0.
 */
namespace LanvoTra
{
	public enum GuildBattleType
	{
		GBT_CASTLE
	}
}
