/*
 * Five object kinds, NPC 0 through PLAYER 4, in declaration order.
 */
namespace LanvoTra
{
	public enum DungeonMOSType
	{
		NPC,
		PORTAL,
		ITEM,
		SYMBOL,
		PLAYER
	}
}
