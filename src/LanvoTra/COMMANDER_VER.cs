/*
 * Six ability members numbered 0 to 5, BW_ABIL_ATK through BW_ABIL_MRS.
 */
namespace LanvoTra
{
	public enum COMMANDER_VER
	{
		BW_ABIL_ATK,
		BW_ABIL_DEF,
		BW_ABIL_LIF,
		BW_ABIL_MAG,
		TPS_ABIL_MOV,
		BW_ABIL_MRS
	}
}
