namespace LanvoTra
{
	// Player vars; the numbered ones are those CSPlayer and the screens also read by number.
	public enum PlayerPublicInfo
	{
		CMD_LEADER01 = 10084
	}
}
