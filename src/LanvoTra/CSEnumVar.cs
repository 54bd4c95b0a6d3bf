namespace LanvoTra
{
	// Var ids of the castle (block 12251), castle mine (12301) and castle war member (12451) records.
	public static class CSEnumVar
	{
		public const int FIN_CASTLE_OWNER_GUILDUID = 12253;
		public const int FIN_CASTLE_START_TIME = 12254;
		public const int FIN_CASTLE_SILVER_OWNER_AID = 12304;
		public const int FIN_CASTLE_SILVER_START_TIME = 12305;
		public const int FIN_CASTLEWAR_GMEMBERINFO_LOSECOUNT = 12457;
	}
}
