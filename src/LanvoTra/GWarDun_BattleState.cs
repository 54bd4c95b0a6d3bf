/*
 * Battle phases in declaration order: DunState_After 0, DunState_Ing 1, DunState_Before 2.
 */
namespace LanvoTra
{
	public enum GWarDun_BattleState
	{
		DunState_After,
		DunState_Ing,
		DunState_Before
	}
}
