/*
 * Nested SeqNo enum with one member, BEFORE_BUBBLE, equal to 0.
 */
namespace LanvoTra
{
	public static class AttackEffect
	{
		public enum SeqNo
		{
			BEFORE_BUBBLE
		}
	}
}
