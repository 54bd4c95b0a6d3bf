/*
 * Eleven reward sources numbered 0 to 10, GetQuest 0 through ChangeClass 10.
 */
namespace LanvoTra
{
	public enum RewardGetRoot
	{
		GetQuest,
		NikeShopBingo,
		TempleOfLuck,
		DMT,
		ClassCompete,
		Mail,
		SpecialMission,
		Shop,
		Login,
		LevelUp,
		ChangeClass
	}
}
