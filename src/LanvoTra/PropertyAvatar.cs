namespace LanvoTra
{
	public static class PropertyAvatar
	{
		public const int PA_GUILD_BATTLE_LEAVE_TIME = 0;
		public const int PA_RESERVATION_COUNT = 1;
	}
}
