namespace SGSharedDefine
{
	public static class Defines
	{
		// A commander's vars: 106 STR, 108 INT, 107 WIL (as g10_7 and g3_17 read them), 125 its troop.
		public enum eType
		{
			STR = 106,
			INT = 108,
			WIL = 107,
			CMD_CUR_TMOS = 125
		}
	}
}
