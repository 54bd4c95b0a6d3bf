namespace LanvoTra
{
	// Member var 18103 (GuildMGrade row): a lower value is the more senior duty (GuildMember.IsSenior);
	// 1 the master (CSG1_30), 6 a plain member (CSG1_22 frees a post to 6), 8 an applicant (CSG1_1).
	public enum GuildDuty
	{
		chairman = 1,
		GUILDDUTY_MASTER = 1,
		GD_Leader = 1,
		officer = 2,
		GUILDDUTY_CADRE = 2,
		GD_CAPTAIN = 2,
		staff = 3,
		GD_Member = 6,
		NOVICE = 7,
		PENDING = 8
	}
}
