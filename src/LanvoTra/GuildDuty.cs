namespace LanvoTra
{
	// A lower value is the more senior duty (GuildMember.IsSenior).
	public enum GuildDuty
	{
		chairman,
		GUILDDUTY_MASTER = 0,
		GD_Leader = 0,
		officer,
		GUILDDUTY_CADRE = 1,
		GD_CAPTAIN = 1,
		staff,
		GD_Member,
		NOVICE,
		PENDING
	}
}
