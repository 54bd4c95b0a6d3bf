namespace LanvoTra
{
	public static class CSVDefine
	{
		public static class EQUIP_RARITY
		{
			public const int UNIQUE = 0;
		}

		public static class EQUIP_TYPE
		{
			public const int UNIQUE_ATTACK = 0;
			public const int UNIQUE_MAGIC = 1;
			public const int UNIQUE_ATTACK_DEFENCE = 2;
			public const int UNIQUE_MAGIC_DEFENCE = 3;
		}

		public static class BATTLESUPPORT
		{
			// Tactic object vars: the tactic's item TID (one popup per type and commander), the commander it was used on.
			public const int SUPPORTTYPE = 14503;
			public const int CHAMPIONUID = 14506;
		}
	}
}
