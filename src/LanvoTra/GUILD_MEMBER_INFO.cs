/*
 * Member war stats numbered 0 to 2: attack points, win count, lose count.
 */
namespace LanvoTra
{
	public enum GUILD_MEMBER_INFO
	{
		GWAR_ATTACK_POINT,
		GWAR_WIN_COUNT,
		GWAR_LOSE_COUNT
	}
}
