/*
 * One depot field, DAILYCHANCE_END_TIME, with the value 0.
 */
namespace LanvoTra
{
	public enum InGamePlayerDepotType
	{
		DAILYCHANCE_END_TIME
	}
}
