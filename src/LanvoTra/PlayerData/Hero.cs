namespace LanvoTra.PlayerData
{
	public static class Hero
	{
		public enum EquipSlotIndex
		{
			// Slots count from 1, as ItemSlotPosition (CSG3_1.SelectItemSlot casts one to the other; 0 is no slot).
			EquipSlot_Weapon = 1,
			EquipSlot_Armor,
			EquipSlot_Horse,
			EquipSlot_Cape,
			EquipSlot_Helmet,
			EquipSlot_Accesory
		}
	}
}
