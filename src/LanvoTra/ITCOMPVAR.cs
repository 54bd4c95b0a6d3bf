namespace LanvoTra
{
	public enum ITCOMPVAR
	{
		IM_ITEM_AMOUNT
	}
}
