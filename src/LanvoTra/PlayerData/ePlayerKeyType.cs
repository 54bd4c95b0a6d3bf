/*
 * One player key type, PLAYER, with the value 0.
 */
namespace LanvoTra.PlayerData
{
	public enum ePlayerKeyType
	{
		PLAYER
	}
}
