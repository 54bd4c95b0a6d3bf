namespace LanvoTra
{
	public enum Chatting_ParType
	{
		MEMBER,
		ITEM,
		UNIT
	}
}
