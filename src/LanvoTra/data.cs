namespace LanvoTra
{
	public enum data
	{
		// The battle's troop position, battle var 14003 (CSBattleObjectMgr and CSBattleData read it so).
		acvar_102_14_TroopsPosition_ = 14003
	}
}
