/*
 * Wraps the Survivor_Flag enum: ALIVE 0, RETREAT 1, DEAD 2.
 */
namespace LanvoTra
{
	public static class Common
	{
		public enum Survivor_Flag
		{
			ALIVE,
			RETREAT,
			DEAD
		}
	}
}
