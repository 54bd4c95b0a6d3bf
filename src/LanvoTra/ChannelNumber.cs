namespace LanvoTra
{
	public enum ChannelNumber
	{
		NORMAL,
		GUILD,
		WHISPER,
		NATION,
		AREA,
		DUNGEON,
		GM,
		WORLD,
		SYSTEM,
		ALL
	}
}
