namespace LanvoTra
{
	// Player vars; the numbered ones are those CSPlayer and the screens also read by number.
	public enum PlayerPublicDataType
	{
		MASTERCMDID,
		GUILDID = 10018,
		LEVEL = 10030
	}
}
