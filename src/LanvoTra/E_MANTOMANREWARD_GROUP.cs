/*
 * Two reward groups: GROUP_01 is 0 and GROUP_02 is 1.
 */
namespace LanvoTra
{
	public enum E_MANTOMANREWARD_GROUP
	{
		GROUP_01,
		GROUP_02
	}
}
