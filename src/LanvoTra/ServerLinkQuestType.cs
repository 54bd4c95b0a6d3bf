/*
 * One server link quest type, QUEST_PersonalDungeon_ClearAndSelectReward, valued 0.
 */
namespace LanvoTra
{
	public enum ServerLinkQuestType
	{
		QUEST_PersonalDungeon_ClearAndSelectReward
	}
}
