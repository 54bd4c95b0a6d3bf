namespace LanvoTra.PlayerData
{
	// Chance vars, which CSG43_1 reads by number: Chance row 1955, ChanceReward row 1956, state 1959.
	public enum CHANCE
	{
		TYPE = 1955,
		REWARD1,
		RESULT = 1959
	}
}
