namespace LanvoTra
{
	public enum GLOBAL_INFO_NUMBER
	{
		GWAR_REWARD_GET_STATE
	}
}
