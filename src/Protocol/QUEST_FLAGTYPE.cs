namespace Protocol
{
	// A flag above 0 is a state; Nation.GetQuestState casts it to QuestFlagType. CSG14_1 reads the same
	// var 807 as 1 in progress, 2 to claim, 5 claimed.
	public enum QUEST_FLAGTYPE
	{
		IN_PROGRESS = 1,
		REWARD_FLAG_ON,
		REWARD_ON = 5
	}
}
