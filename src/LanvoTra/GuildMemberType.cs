namespace LanvoTra
{
	public enum GuildMemberType
	{
		Level,
		Logo,
		LogoCover,
		LastReceiveMedalTime,
		LastAttendTime,
		Point
	}
}
