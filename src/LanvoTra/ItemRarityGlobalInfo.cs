namespace LanvoTra
{
	// The ItemRarityGI_ values equal CSEnum.ITEM.RARITY_TYPE (CSItemBasicInfo casts between them).
	public enum ItemRarityGlobalInfo
	{
		NONE,
		ItemRarityGI_Normal,
		COMMON = 1,
		IRGI_WHITE = 1,
		ItemRarityGI_Quality,
		RARE = 2,
		IRGI_BULE = 2,
		ItemRarityGI_Named,
		EPIC = 3,
		IRGI_PURPLE = 3,
		ItemRarityGI_Rare,
		HEROIC = 4,
		IRGI_YELLOW = 4,
		ItemRarityGI_Legend
	}
}
