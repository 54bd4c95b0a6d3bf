/*
 * SINGLE starts at 1, so REPEAT is 2, and no member is 0.
 */
namespace LanvoTra
{
	public enum eFREEWARREWARD
	{
		SINGLE = 1,
		REPEAT
	}
}
