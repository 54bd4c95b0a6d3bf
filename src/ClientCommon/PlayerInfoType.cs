/*
 * Holds one integer constant, MONEY_1, with the value 0.
 */
namespace ClientCommon
{
	public static class PlayerInfoType
	{
		public const int MONEY_1 = 0;
	}
}
