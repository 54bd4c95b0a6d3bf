/*
 * Two quest groups: Move is 0 and Mission is 1.
 */
namespace LanvoTra
{
	public enum PersonalQuestGroupType
	{
		Move,
		Mission
	}
}
