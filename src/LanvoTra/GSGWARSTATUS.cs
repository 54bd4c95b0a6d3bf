namespace LanvoTra
{
	public enum GSGWARSTATUS
	{
		NOTYET,
		INCORRECT
	}
}
