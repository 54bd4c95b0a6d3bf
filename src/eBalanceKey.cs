// Player vars; the numbered ones are those CSPlayer and the screens also read by number.
public enum eBalanceKey
{
	USER_KEY_SND_MAIL_FEE = 10004,
	USER_KEY_CASTLE_EQUIP_ITEMS_MAX = 10005,
	USER_KEY_CASTLE_COMMANDERS_MAX
}
