/*
 * Item owner enum holding a single member, eIO_GM, at value 0.
 */
namespace AccountEnums
{
	public enum ENUM_ITEM_OWNER
	{
		eIO_GM
	}
}
