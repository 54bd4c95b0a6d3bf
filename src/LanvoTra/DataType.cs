namespace LanvoTra
{
	public enum DataType
	{
		TICKET10_SUPPLY_TIME_VALUE,
		Gold
	}
}
