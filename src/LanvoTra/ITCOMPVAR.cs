namespace LanvoTra
{
	// Item vars; the amount is var 11, as CSItemBasicInfo.GetItemAmountTID reads it.
	public enum ITCOMPVAR
	{
		IM_ITEM_AMOUNT = 11
	}
}
