namespace LanvoTra
{
	// Player vars; the numbered ones are those CSPlayer and the screens also read by number.
	public enum EPlayerDataCategory
	{
		ePDC_GUILD = 10018,
		ePDC_LEVEL = 10030
	}
}
