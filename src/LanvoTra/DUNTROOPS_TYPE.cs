/*
 * Two troop kinds: PLAYER_UNIT is 0 and NPC_UNIT is 1.
 */
namespace LanvoTra
{
	public enum DUNTROOPS_TYPE
	{
		PLAYER_UNIT,
		NPC_UNIT
	}
}
