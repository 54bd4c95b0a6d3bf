namespace LanvoTra.PlayerData
{
	public static class Hero
	{
		public enum EquipSlotIndex
		{
			EquipSlot_Weapon,
			EquipSlot_Armor,
			EquipSlot_Horse,
			EquipSlot_Cape,
			EquipSlot_Helmet,
			EquipSlot_Accesory
		}
	}
}
