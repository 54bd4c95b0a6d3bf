/*
 * Wraps AE_Commander_Type, whose only member, CLICK, is 0.
 */
namespace LanvoTra
{
	public static class NCommandAE
	{
		public enum AE_Commander_Type
		{
			CLICK
		}
	}
}
