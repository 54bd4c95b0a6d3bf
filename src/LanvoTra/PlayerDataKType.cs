/*
 * Player data key constants; Invalid is the value 0.
 */
namespace LanvoTra
{
	public static class PlayerDataKType
	{
		public const int Invalid = 0;
	}
}
