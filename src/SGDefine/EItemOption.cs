/*
 * A static class with one int constant, EachItemOption, equal to 0.
 */
namespace SGDefine
{
	public static class EItemOption
	{
		public const int EachItemOption = 0;
	}
}
