namespace SGSharedDefine
{
	public static class Defines
	{
		public enum eType
		{
			STR,
			INT,
			WIL,
			CMD_CUR_TMOS
		}
	}
}
