namespace LanvoTra
{
	public enum DataType
	{
		TICKET10_SUPPLY_TIME_VALUE,
		// The silver var (PTCON.CHAR_SILVER): CSG4_3 checks its silver cost against it.
		Gold = 10022
	}
}
