/*
 * One member, TACTICSCARD, valued 0.
 */
namespace LanvoTra.PlayerData
{
	public enum sgGamePlayer
	{
		TACTICSCARD
	}
}
