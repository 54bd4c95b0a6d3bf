/*
 * Wraps CASTLE_WAR_TYPE, whose only member, CASTLE, is 0.
 */
namespace LanvoTra
{
	public static class SGEnum
	{
		public enum CASTLE_WAR_TYPE
		{
			CASTLE
		}
	}
}
