/*
 * Text keys for dungeon messages; every value repeats its constant's name exactly.
 */
namespace LanvoTra
{
	public static class MsgKey
	{
		public const string SYS_DUNGEON_EXIT_BUTTON = "SYS_DUNGEON_EXIT_BUTTON";
		public const string TEXTBOX_DUNGEON_REPUTE_MAX = "TEXTBOX_DUNGEON_REPUTE_MAX";
		public const string TEXTBOX_DUNGEON_REPUTE = "TEXTBOX_DUNGEON_REPUTE";
	}
}
