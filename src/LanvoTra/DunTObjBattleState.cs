/*
 * Four battle states in declaration order: Stand 0, Move 1, Charging 2, Battle 3.
 */
namespace LanvoTra
{
	public enum DunTObjBattleState
	{
		Stand,
		Move,
		Charging,
		Battle
	}
}
