namespace LanvoTra
{
	// Castle war member record vars (block 12451): when the member last left the war, sorties made.
	public static class PropertyAvatar
	{
		public const int PA_GUILD_BATTLE_LEAVE_TIME = 12453;
		public const int PA_RESERVATION_COUNT = 12454;
	}
}
