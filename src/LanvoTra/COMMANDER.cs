namespace LanvoTra
{
	// Commander var of the passive skill (CSPlayer.4 reads var 130).
	public enum COMMANDER
	{
		PassiveSkill = 130
	}
}
