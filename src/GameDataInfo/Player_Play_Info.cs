namespace GameDataInfo
{
	public enum Player_Play_Info
	{
		GACHA_psoket0
	}
}
