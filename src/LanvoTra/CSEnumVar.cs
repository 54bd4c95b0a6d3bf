namespace LanvoTra
{
	public static class CSEnumVar
	{
		public const int FIN_CASTLE_OWNER_GUILDUID = 0;
		public const int FIN_CASTLE_START_TIME = 1;
		public const int FIN_CASTLE_SILVER_OWNER_AID = 2;
		public const int FIN_CASTLE_SILVER_START_TIME = 3;
		public const int FIN_CASTLEWAR_GMEMBERINFO_LOSECOUNT = 4;
	}
}
