namespace LanvoTra
{
	// DROPTYPE is DropItemData.type, which CSG10_17 reads as 1 commander, 2 item, 3 money.
	public static class CONST_TYPE2
	{
		public enum QUEST_STATE
		{
			POSSIBLE
		}

		public enum DROPTYPE
		{
			MAININFO = 1,
			ITEM,
			RESOURCE
		}
	}
}
