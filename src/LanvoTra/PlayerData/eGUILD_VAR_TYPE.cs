namespace LanvoTra.PlayerData
{
	public enum eGUILD_VAR_TYPE
	{
		GUILD_VAR_FLAG_BG_ID,
		GUILD_VAR_FLAG_SHAPE_ID,
		GUILD_VAR_LEVEL,
		GUILD_VAR_MEMBER_CNT
	}
}
