/*
 * A single constant, GBDELAYEDTIMEMENTERINGGUILDBATTLE, held as the enum value 0.
 */
namespace LanvoTra
{
	public enum GuildBattleConstants
	{
		GBDELAYEDTIMEMENTERINGGUILDBATTLE
	}
}
