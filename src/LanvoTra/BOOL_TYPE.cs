/*
 * Two members in order: FALSE equals 0 and TRUE equals 1.
 */
namespace LanvoTra
{
	public enum BOOL_TYPE
	{
		FALSE,
		TRUE
	}
}
