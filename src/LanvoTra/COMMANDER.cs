namespace LanvoTra
{
	// Commander var of the passive skill (CSPlayer.SerializedPackets reads var 130).
	public enum COMMANDER
	{
		PassiveSkill = 130
	}
}
