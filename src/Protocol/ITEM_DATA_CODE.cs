namespace Protocol
{
	// Item vars: a spirit's fragments held are the item's amount (var 11, as CSItemBasicInfo reads it).
	public enum ITEM_DATA_CODE
	{
		ITEM_DATA_CODE_SPIRIT_COUNT = 11
	}
}
