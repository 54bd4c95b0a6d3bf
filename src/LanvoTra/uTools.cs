/*
 * A nested enum valued 0 and 1, separate from the top-level PlayerDataType class.
 */
namespace LanvoTra
{
	public static class uTools
	{
		public enum PlayerDataType
		{
			IS_MUTE,
			SELECT_CHAT_CHANNEL
		}
	}
}
