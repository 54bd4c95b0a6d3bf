/*
 * Four castle indexes counted 0 to 3 by position, not by the digit in the name, so CASTLE_GOLD8 is
 * 3.
 */
namespace LanvoTra
{
	public enum GuildCastleIndex
	{
		CASTLE_SILVER1,
		CASTLE_SILVER2,
		CASTLE_IRON2,
		CASTLE_GOLD8
	}
}
