namespace LanvoTra
{
	public static class GuildMemberDataType
	{
		public const int GMD_TotalCPoint = 0;
		public const int GMD_DailyCPoint = 1;
	}
}
