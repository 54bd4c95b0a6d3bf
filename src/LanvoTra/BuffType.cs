namespace LanvoTra
{
	// PBuff.PBUFF_TYPE, which Nation reads as Protocol.PBUFF_TYPE (1 stipend, 2 guild war).
	public enum BuffType
	{
		KIND_LEVELUP = 1,
		KIND_DEFENSE = 3
	}
}
