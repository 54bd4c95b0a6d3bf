/*
 * One-member enum whose WAYPOINT_NOW_MAX holds the default value 0.
 */
namespace LanvoTra
{
	public enum BATTLEDATA
	{
		WAYPOINT_NOW_MAX
	}
}
