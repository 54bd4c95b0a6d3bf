namespace LanvoTra
{
	public enum ItemSlotPosition
	{
		HAND_1,
		HAND_2,
		ARMOR,
		PANTS,
		HELMET,
		TROPHY
	}
}
