namespace LanvoTra
{
	public enum ePlayerProperty
	{
		CURRENT_LOCATION
	}
}
