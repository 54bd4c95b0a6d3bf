/*
 * Holds TIME_TICK as an int constant equal to 0.
 */
namespace LanvoTra
{
	public static class EffectExhaust
	{
		public const int TIME_TICK = 0;
	}
}
