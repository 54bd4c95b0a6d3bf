public static class CSVCommander_Data
{
	public enum eValue
	{
		CMD_CUR_TMOS,
		SP_GRADE
	}
}
