namespace LanvoTra.PlayerData
{
	// Player vars; the numbered ones are those CSPlayer and the screens also read by number.
	public static class TYPE_USER
	{
		public const int FIELD_CASTLE_LEVEL = 0;
		public const int FIELD_USER_SILVER = 10022;
	}
}
