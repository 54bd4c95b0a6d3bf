namespace LanvoTra
{
	// 0 is plain text (a user link carries 0); commander links are read as MEMBER and UNIT.
	public enum Chatting_ParType
	{
		MEMBER = 1,
		ITEM,
		UNIT = MEMBER
	}
}
