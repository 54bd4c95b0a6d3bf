namespace LanvoTra
{
	public enum GLOBAL_INFO_NUMBER
	{
		// A var of the global info block (12001-12049) the server sends: 1 while the war takes entries.
		GWAR_REWARD_GET_STATE = 12014
	}
}
