namespace Protocol
{
	public enum QUEST_ING
	{
		QUEST_FLAGTYPE,
		QUEST_TID
	}
}
