/*
 * Nation var id 308, the number CSEnum's NATION_DAY_CLEAR_COUNT also carries.
 */
namespace AccountEnums
{
	public static class NationEnums
	{
		public enum eVarID
		{
			DDUN_ENTER_TODAY = 308
		}
	}
}
