namespace LanvoTra
{
	public static class NrTSGTroopsData
	{
		public enum TSG_Tag
		{
			// Troop object vars (block 16301): its id, owner, kind (DungeonMOSType), node and TroopsPosition TID.
			// The client reads 16305 as the TroopsPosition TID (CSG31_2, CSG46_5, CSG1_15 KEY_NPC_ID), 16307 as the
			// unit type (CSG1_15 KEY_UNIT_TYPE, DungeonManager) and 16312 as the raid boss level (CSG31_2).
			FIN_TROOPOBJ_ID = 16302,
			OWNER_AID = 16304,
			TPOS_TID = 16305,
			FIN_TROOPOBJ_NID = 16306,
			OBJECT_TYPE = 16307,
			GUILD_MONOPOLY_POINT = 16308,
			VAR_TAG_3 = 16312,
			DIE = 16310,
			VAR_TAG_2 = 16311,
			FIN_TROOPOBJ_CALLER_AID = 16315,
			FIN_TROOPOBJ_TYPE = 16313,
			TG_3D_TPOS_TID = 16314
		}
	}
}
