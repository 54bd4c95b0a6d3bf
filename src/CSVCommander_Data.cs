public static class CSVCommander_Data
{
	// A commander's vars: 125 its troop, 109 its enchant (as CSCMDBasicInfo and g10_5 read them).
	public enum eValue
	{
		CMD_CUR_TMOS = 125,
		SP_GRADE = 109
	}
}
