/*
 * Holds the single integer constant INT_NONE, fixed at 0.
 */
namespace CSConstantValue
{
	public static class Type
	{
		public const int INT_NONE = 0;
	}
}
