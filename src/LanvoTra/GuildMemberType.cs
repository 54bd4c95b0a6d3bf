namespace LanvoTra
{
	// Guild vars (level, flag, points) and member vars (times) as the other screens read them.
	public enum GuildMemberType
	{
		Level = 18003,
		Logo = 18010,
		LogoCover = 18011,
		LastReceiveMedalTime = 18104,
		LastAttendTime = 18106,
		Point = 18006
	}
}
