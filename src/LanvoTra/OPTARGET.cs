/*
 * One target option, ONLY_MYSELF, with the value 0.
 */
namespace LanvoTra
{
	public enum OPTARGET
	{
		ONLY_MYSELF
	}
}
