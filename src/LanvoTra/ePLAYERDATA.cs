namespace LanvoTra
{
	// Player vars; the numbered ones are those CSPlayer and the screens also read by number.
	public enum ePLAYERDATA
	{
		LEVEL = 10030
	}
}
