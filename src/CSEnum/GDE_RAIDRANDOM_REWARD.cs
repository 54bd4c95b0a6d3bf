/*
 * Two raid random reward enums, each with three members numbered 0 to 2.
 */
namespace CSEnum
{
	public static class GDE_RAIDRANDOM_REWARD
	{
		public enum E_CLASS_TYPE
		{
			MATERIAL_ITEM,
			MONEY,
			COSTUME_ITEM
		}

		public enum E_RANK_TYPE
		{
			LAST_NAME_RANK,
			MAX_RANK,
			RANK_RANK
		}
	}
}
