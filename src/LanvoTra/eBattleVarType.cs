namespace LanvoTra
{
	public enum eBattleVarType
	{
		// The battle's troop position, battle var 14003 (CSBattleObjectMgr and CSBattleData read it so).
		VAR_4000_TROOP_POSID = 14003
	}
}
