namespace LanvoTra
{
	public static class NrTSGTroopsData
	{
		public enum TSG_Tag
		{
			OBJECT_TYPE,
			OWNER_AID,
			GUILD_MONOPOLY_POINT,
			FIN_TROOPOBJ_NID,
			FIN_TROOPOBJ_ID,
			VAR_TAG_3,
			DIE,
			TPOS_TID,
			VAR_TAG_2,
			FIN_TROOPOBJ_CALLER_AID,
			FIN_TROOPOBJ_TYPE,
			TG_3D_TPOS_TID
		}
	}
}
