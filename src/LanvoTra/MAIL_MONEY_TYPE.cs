namespace LanvoTra
{
	public enum MAIL_MONEY_TYPE
	{
		MMT_TOWER,
		MMT_GOLD
	}
}
