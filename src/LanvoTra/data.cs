namespace LanvoTra
{
	public enum data
	{
		acvar_102_14_TroopsPosition_
	}
}
