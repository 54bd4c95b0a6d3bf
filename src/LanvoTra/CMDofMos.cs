/*
 * Five members numbered 0 to 4, from MoS_TANK to MoS_MISSILE.
 */
namespace LanvoTra
{
	public enum CMDofMos
	{
		MoS_TANK,
		MoS_MOBILITY,
		MoS_ARTILLERY,
		MoS_HOWITZER,
		MoS_MISSILE
	}
}
