/*
 * One member, POSSIBLE, holding the enum's default value 0.
 */
namespace Protocol
{
	public enum ITEM_POSSIBLE_USE
	{
		POSSIBLE
	}
}
