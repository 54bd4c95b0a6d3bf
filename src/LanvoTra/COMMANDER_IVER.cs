namespace LanvoTra
{
	public enum COMMANDER_IVER
	{
		// The card's strength, intellect and will (CSG3_30), read as CSG3_10 reads them.
		BW_ARMADA_CNT = 106,
		BW_SKILL_TID = 108,
		BW_COST_RATIO1 = 107,
		BW_ABIL_ATK = 3,
		BW_ABIL_DEF,
		BW_ABIL_LIF,
		BW_ABIL_MAG,
		TPS_ABIL_MOV,
		BW_ABIL_MRS,
		BW_ABIL_ATK_PER
	}
}
