/*
 * One special state, GUILDROOM, with the value 0.
 */
namespace LanvoTra
{
	public enum SPECIALSTATE
	{
		GUILDROOM
	}
}
