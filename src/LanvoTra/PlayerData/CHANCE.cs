namespace LanvoTra.PlayerData
{
	public enum CHANCE
	{
		RESULT,
		TYPE,
		REWARD1
	}
}
