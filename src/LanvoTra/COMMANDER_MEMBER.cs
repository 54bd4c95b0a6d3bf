/*
 * Three members in order: MOS is 0, ENCHANT 1, LEVEL 2.
 */
namespace LanvoTra
{
	public enum COMMANDER_MEMBER
	{
		MOS,
		ENCHANT,
		LEVEL
	}
}
