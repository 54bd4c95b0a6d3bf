namespace LanvoTra
{
	// A letter's money type, as CSMailManager.Mail_Money_Type_ID numbers it (1 tower money, 2 gold).
	public enum MAIL_MONEY_TYPE
	{
		MMT_TOWER = 1,
		MMT_GOLD
	}
}
