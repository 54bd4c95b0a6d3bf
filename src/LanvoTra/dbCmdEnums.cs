/*
 * Six distinct int constants, valued 0 through 5 in the order they are declared.
 */
namespace LanvoTra
{
	public static class dbCmdEnums
	{
		public const int LC_MY_COMPE_ORDERING = 0;
		public const int LC_MY_COMPE_WHEN = 1;
		public const int LC_MY_PCO_PORTRAIT = 2;
		public const int LC_MY_USER_SCORE = 3;
		public const int LC_MY_LAST_MAXPOWER = 4;
		public const int LC_MY_OLD_MAXPOWER = 5;
	}
}
