namespace LanvoTra
{
	public enum GWAR_ROLE
	{
		// Member var 18111 as GuildMember.GetGuildMemberRole reads it (0, 1, 2), the roles g48_1 offers in
		// that order, and the flags the war map draws for them.
		NORMAL = 0,
		NONE = 0,
		GWAR_ROLE_ATTACK = 0,
		BASE = 1,
		MASTER = 1,
		GWAR_ROLE_DEFENCE = 1,
		ROBBER = 2,
		SUBMASTER = 2,
		GWAR_ROLE_WAIT = 2
	}
}
