namespace LanvoTra
{
	public enum DSVariableName
	{
		Dungeon_ID,
		Dungeon_OID,
		AID,
		BattleState,
		TroopsCode,
		IsAlive,
		TeamID,
		SpawnTime,
		_FIN_TROOPOBJ_HAVING_ITEM_UID,
		DmgTime_ByPlace,
		TroopsID,
		BattleResultType,
		Stup_Result,
		Acorn_Result,
		Comp_HaveStampUID,
		Comp_HaveStampTime
	}
}
