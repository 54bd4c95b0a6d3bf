/*
 * Nine achievement event names, numbered 0 to 8 in listed order.
 */
namespace LanvoTra
{
	public enum AchievementEventName
	{
		commanderReinforce,
		commanderEvolution,
		itemDecomposition,
		itemEnhance,
		playerLevel,
		playerWin,
		playerDefeat,
		itemImprove,
		commanderSummon
	}
}
