namespace LanvoTra
{
	public enum GUILD_ATTR
	{
		GUILD_LEVEL,
		GUILD_SILVER_ACCUMULATION
	}
}
