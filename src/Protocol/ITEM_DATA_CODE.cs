namespace Protocol
{
	public enum ITEM_DATA_CODE
	{
		ITEM_DATA_CODE_SPIRIT_COUNT
	}
}
