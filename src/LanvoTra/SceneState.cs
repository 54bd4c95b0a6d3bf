/*
 * One scene state, BATTLE_START, with the value 0.
 */
namespace LanvoTra
{
	public enum SceneState
	{
		BATTLE_START
	}
}
