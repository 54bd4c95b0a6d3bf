namespace LanvoTra
{
	public enum ItemSlotPosition
	{
		// Equipment slots 1-6: the ItemEquipPosition rows and item var 16.
		HAND_1 = 1,
		HAND_2,
		ARMOR,
		PANTS,
		HELMET,
		TROPHY
	}
}
