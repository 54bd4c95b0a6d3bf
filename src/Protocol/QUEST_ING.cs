namespace Protocol
{
	// Quest vars: the quest's id (its record id var) and its state, which CSG14_1 reads as 807.
	public enum QUEST_ING
	{
		QUEST_TID = 802,
		QUEST_FLAGTYPE = 807
	}
}
