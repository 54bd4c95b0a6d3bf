namespace GameDataInfo
{
	public enum Player_Play_Info
	{
		// A commander's force (HP) now, commander var 123 (CSBattleObjectMgr.UpdateASPEAndHP reads it too).
		GACHA_psoket0 = 123
	}
}
