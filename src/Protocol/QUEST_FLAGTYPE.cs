namespace Protocol
{
	// A flag above 0 is a state; Nation.GetQuestState casts it to QuestFlagType.
	public enum QUEST_FLAGTYPE
	{
		IN_PROGRESS = 1,
		REWARD_FLAG_ON,
		REWARD_ON
	}
}
