namespace LanvoTra
{
	// Vars of a world dungeon (block 16101), its teams (16201) and their troop objects (16301); a troop object's
	// owner and own id (GetID, compared with troop object ids) are the ones NrTSGTroopsData.TSG_Tag names too.
	public enum DSVariableName
	{
		Dungeon_ID = 16102,
		Dungeon_OID = 16103,
		TeamID = 16202,
		AID = 16304,
		TroopsID = 16302,
		BattleState = 16317,
		TroopsCode,
		IsAlive,
		SpawnTime,
		_FIN_TROOPOBJ_HAVING_ITEM_UID,
		DmgTime_ByPlace,
		BattleResultType,
		Stup_Result,
		Acorn_Result,
		Comp_HaveStampUID,
		Comp_HaveStampTime
	}
}
