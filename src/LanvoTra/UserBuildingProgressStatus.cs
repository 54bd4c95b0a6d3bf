/*
 * A single status, Completed, with the default value 0.
 */
namespace LanvoTra
{
	public enum UserBuildingProgressStatus
	{
		Completed
	}
}
