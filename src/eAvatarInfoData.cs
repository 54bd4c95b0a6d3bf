public static class eAvatarInfoData
{
	// The battle's troop position, a battle var (CSBattleObjectMgr reads GetPlayerData(0, 14003) too).
	public const int TroopsPositionID = 14003;
}
