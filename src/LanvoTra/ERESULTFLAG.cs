/*
 * One result flag, NOLMAL_STANDARD, set to 1 rather than the default 0.
 */
namespace LanvoTra
{
	public enum ERESULTFLAG
	{
		NOLMAL_STANDARD = 1
	}
}
