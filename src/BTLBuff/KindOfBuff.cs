/*
 * Three buff kinds numbered implicitly: NORMAL 0, TACICS 1, SPECIAL 2.
 */
namespace BTLBuff
{
	public enum KindOfBuff
	{
		NORMAL,
		TACICS,
		SPECIAL
	}
}
