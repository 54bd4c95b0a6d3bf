/*
 * Six chance groups numbered 0 to 5, Etc first and LeaderSelect last.
 */
namespace LanvoTra.PlayerData
{
	public enum CHANCE_GROUP
	{
		Etc,
		TownInvest,
		Personnel,
		Academy,
		Sportsday,
		LeaderSelect
	}
}
