/*
 * One weekly raid type, CHAOS, with the value 0.
 */
namespace LanvoTra.PlayerData
{
	public enum eWeekRaidType
	{
		CHAOS
	}
}
