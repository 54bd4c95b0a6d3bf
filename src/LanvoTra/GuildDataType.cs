namespace LanvoTra
{
	public static class GuildDataType
	{
		public const int GD_Emblem_Picture = 0;
		public const int GD_Emblem_Background = 1;
	}
}
