/*
 * Property kinds as int constants; PT_PLAYER is 0.
 */
namespace LanvoTra
{
	public static class PROPERTY_TYPE
	{
		public const int PT_PLAYER = 0;
	}
}
