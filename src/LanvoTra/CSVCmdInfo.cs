/*
 * Numbers five stat kinds, STR through INT, as int constants 0 to 4 in declaration order.
 */
namespace LanvoTra
{
	public static class CSVCmdInfo
	{
		public static class eType
		{
			public const int STR = 0;
			public const int DEX = 1;
			public const int WIZ = 2;
			public const int DEF = 3;
			public const int INT = 4;
		}
	}
}
