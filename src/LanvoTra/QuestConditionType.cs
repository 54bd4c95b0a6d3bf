/*
 * Three quest condition types numbered 0 to 2 in declaration order.
 */
namespace LanvoTra
{
	public enum QuestConditionType
	{
		QC_COMPLETE_QUEST_DAILY_BENEFIT,
		QC_ENTER_TROOPS,
		QC_UI_OPENED
	}
}
