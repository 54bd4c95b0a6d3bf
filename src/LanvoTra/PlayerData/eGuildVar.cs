namespace LanvoTra.PlayerData
{
	public enum eGuildVar
	{
		GLD_VOTE_PRES,
		GLD_CUR_FUND
	}
}
