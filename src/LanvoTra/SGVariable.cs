/*
 * Seven int constants with the values 0 through 6, one per line in order, far below the five-digit
 * var ids.
 */
namespace LanvoTra
{
	public static class SGVariable
	{
		public const int NPC_POSTYPE = 0;
		public const int NPC_TROOPS_POSITION_TID = 1;
		public const int SELECT_MY_BUILDING_TYPE = 2;
		public const int CHAR_MAX_COMBAT_POWER = 3;
		public const int CHAR_GENERAL = 4;
		public const int NPC_HP = 5;
		public const int MY_ENDTIME = 6;
	}
}
