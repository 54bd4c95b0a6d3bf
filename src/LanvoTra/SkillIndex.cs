/*
 * One skill index, GUILD_GACHA, with the value 0.
 */
namespace LanvoTra
{
	public enum SkillIndex
	{
		GUILD_GACHA
	}
}
