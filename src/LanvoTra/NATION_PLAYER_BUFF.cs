/*
 * One nation player buff, OCCUPY, with the value 0.
 */
namespace LanvoTra
{
	public enum NATION_PLAYER_BUFF
	{
		OCCUPY
	}
}
