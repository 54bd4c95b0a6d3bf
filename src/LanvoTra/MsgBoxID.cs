/*
 * Message box keys; each constant's string equals its own name, so the name and the looked-up key
 * match.
 */
namespace LanvoTra
{
	public static class MsgBoxID
	{
		public const string TEXTBOX_SQUAD_BATTLEFORMATION = "TEXTBOX_SQUAD_BATTLEFORMATION";
		public const string SYS_CMD_MOS_CHANGE_RESULT = "SYS_CMD_MOS_CHANGE_RESULT";
		public const string SYS_CMD_MOSTYPE_CHANGE_RESULT = "SYS_CMD_MOSTYPE_CHANGE_RESULT";
	}
}
