namespace LanvoTra
{
	public enum eBattleVarType
	{
		VAR_4000_TROOP_POSID
	}
}
