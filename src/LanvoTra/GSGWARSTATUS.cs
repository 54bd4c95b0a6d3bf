/*
 * Status codes; only 0 (NOTYET) and 6 (INCORRECT) are given names.
 */
namespace LanvoTra
{
	public enum GSGWARSTATUS
	{
		NOTYET = 0,
		INCORRECT = 6
	}
}
