/*
 * A static class with a single int constant, CG_ATTACK_COMPETE_PAR2, equal to 0.
 */
namespace LanvoTra
{
	public static class defPCCOMMAND
	{
		public const int CG_ATTACK_COMPETE_PAR2 = 0;
	}
}
