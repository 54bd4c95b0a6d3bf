/*
 * Nested Indext enum: WrongValue is -1, so Main follows as 0 and One as 1.
 */
namespace LanvoTra
{
	public static class CSConstants
	{
		public enum Indext
		{
			WrongValue = -1,
			Main,
			One
		}
	}
}
