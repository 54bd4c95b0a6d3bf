/*
 * STAR_EFFECT_ID is the int 0, not StarEffectVariable.EID 702.
 */
namespace LanvoTra.PlayerData
{
	public static class TYPE_FORMATION_POS
	{
		public const int STAR_EFFECT_ID = 0;
	}
}
