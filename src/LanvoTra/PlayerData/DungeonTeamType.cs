namespace LanvoTra.PlayerData
{
	// Team ids as the server sends them; 0 is no team (CSG48_5).
	public enum DungeonTeamType
	{
		Tournament_1 = 1,
		ATTACK_TEAM = 1,
		UserA = 1,
		DungeonTeam_Red = 1,
		T_GWAR_ATT = 1,
		TEAM_RED = 1,
		Tournament_2,
		DEFEND_TEAM = 2,
		UserB = 2,
		DungeonTeam_Blue = 2,
		DF_OP = 2,
		T_GWAR_DEF = 2,
		TEAM_BLUE = 2,
		NPC1
	}
}
