namespace LanvoTra
{
	public enum MailType
	{
		MT_BASIC_PLAYER,
		MT_BASIC_GUILD,
		MT_BASIC_GM
	}

	// The same letter type field as MailType (CSG2_7 and CSG2_9 both read GMB_Type): system mail is GM mail.
	public enum MAILTYPE
	{
		MAIL_SYSTEM = (int)MailType.MT_BASIC_GM,
		MAIL_BROADCAST_POST,
		MAIL_BROADCAST_SERIES,
		MAIL_ACTION_NOTICE
	}
}
