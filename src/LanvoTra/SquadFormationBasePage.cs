/*
 * A static holder whose nested TYPE enum has one value, DUNGEON, equal to 30.
 */
namespace LanvoTra
{
	public static class SquadFormationBasePage
	{
		public enum TYPE
		{
			DUNGEON = 30
		}
	}
}
