namespace LanvoTra
{
	public enum eFREEWARREWARD
	{
		SINGLE,
		REPEAT
	}
}
