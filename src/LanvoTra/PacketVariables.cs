/*
 * Gives the numbered var and category ids as int constants, one static class per record kind, so
 * callers write ItemVariable.EID and the like. Most classes hold only an EID; CommanderVariable
 * also gathers ids from outside its own range.
 */
namespace LanvoTra
{
	// Var ids carried in var/value pairs and type-6 category pairs. Each kind of record has a block
	// of ids; its own id (EID) is block + 2, the id its data class reads it by (item 2, commander
	// 102, guild 18002, guild member 18102, dungeon 16102, trade 20102 ...).
	public static class ItemVariable { public const int EID = 2, TID = 3, INDEX = 16; }
	/// <summary>
	/// Holds aliases: EID, COMMAND_EID and COMMANDER_EID are all 102, and the dungeon ids repeat
	/// ones named elsewhere.
	/// </summary>
	public static class CommanderVariable
	{
		/// <summary>
		/// The three 102 names are separate literals, so changing the commander id means editing
		/// each one; PUBILC_AID 9 and ITEM_1 141 sit on either side of it.
		/// </summary>
		public const int PUBILC_AID = 9, EID = 102, COMMAND_EID = 102, COMMANDER_EID = 102, ITEM_1 = 141;
		/// <summary>
		/// These equal DSVariableName Dungeon_ID, TeamID, TroopsID and AID, and NrTSGTroopsData
		/// FIN_TROOPOBJ_ID and OWNER_AID; keep all of them in step.
		/// </summary>
		public const int DUNGEON_EID = 16102, DUNGEON_TEAM_EID = 16202, DUNGEON_TEAM_TROOPS_OBJECT_EID = 16302, DUNGEON_TEAM_TROOPS_OBJECT_OWNER = 16304;
	}
	public static class NationVariable { public const int NATION_EID = 302; }
	public static class TroopsPosVariable { public const int EID = 402; }
	public static class FormationPosVariable { public const int EID = 502; }
	public static class UserBuildingVariable { public const int EID = 602; }
	public static class StarEffectVariable { public const int EID = 702; }
	public static class QuestIngVariable { public const int EID = 802; }
	public static class UserCommandVariable { public const int EID = 902; }
	public static class CSNikeShopItemVariable { public const int EID = 1602; }
	public static class CSLuckyTempleItemVariable { public const int EID = 1702; }
	/// <summary>
	/// 1852 ends in 52, not 02, as do 1952, 12302, 12352 and 12452, so this block starts at 1850.
	/// </summary>
	public static class CSPrivateBuffVariable { public const int EID = 1852; }
	public static class CSChanceVariable { public const int EID = 1952; }
	/// <summary>
	/// 10002 opens the player var range that holds guild 10018 and silver 10022.
	/// </summary>
	public static class UserVariable { public const int USER_EID = 10002; }
	public static class PlayerBufVariable { public const int EID = 10502; }
	public static class CSReputationVariable { public const int EID = 10802; }
	public static class CSTactSlotVariable { public const int EID = 11002; }
	public static class GMBuffVariable { public const int GMBUFF_EID = 12102; }
	/// <summary>
	/// Named CATALOG_ID rather than EID, yet 12252 follows category 12251 just as the other record
	/// ids follow their category ids.
	/// </summary>
	public static class GuildBattleVariable { public const int CATALOG_ID = 12252; }
	public static class GuildBattleSilverVariable { public const int EID = 12302; }
	public static class GuildBattleStampVariable { public const int EID = 12352; }
	public static class GuildBattleGuildVariable { public const int EID = 12402; }
	public static class GuildBattleMemberVariable { public const int EID = 12452; }
	public static class BattleFieldVariable { public const int EID = 14002; }
	public static class BattleObjectVariable { public const int EID = 14202; }
	public static class BuffVariable { public const int EID = 14402; }
	public static class DungeonUserListVariable { public const int EID = 16402; }
	public static class GuildVariable { public const int GUILD_EID = 18002; }
	/// <summary>
	/// TRADE_ITEM is 20103, one past the trade record id.
	/// </summary>
	public static class TradeVariable { public const int EID = 20102, TRADE_ITEM = 20103; }

	// Category ids that have no class of their own: first-pair ids are block + 1, record ids block + 2.
	public static class PacketCommandVariables
	{
		/// <summary>
		/// These _EID values fill gaps between the classes above: 1752 between 1702 and 1852, and
		/// 10602, 10702 and 10902 around 10802.
		/// </summary>
		public const int c_Catagorie_spiritshop_EID = 1752, c_Catagorie_buiditemlog_EID = 10602, c_Catagorie_PMisson_EID = 10702, c_Catagorie_champhistory_EID = 10902;
		/// <summary>
		/// _ID and _id names are category ids, one below the record id: 12101 pairs with
		/// GMBuffVariable.GMBUFF_EID 12102, and 12251 with GuildBattleVariable.CATALOG_ID 12252.
		/// </summary>
		public const int c_Catagorie_gloabalInfo_ID = 12001, c_gm_buff_catagorie_id = 12101, c_Catagorie_statisticsInfo_ID = 12201, c_guildbattle_catagorie_id = 12251;
		/// <summary>
		/// Each pairs with the class id one above it: 12301 with 12302, 12351 with 12352, 12401
		/// with 12402, 12451 with 12452.
		/// </summary>
		public const int c_guildbattlesilver_catagorie_id = 12301, c_guildbattlestamp_catagorie_id = 12351, c_guildbattleguild_catagorie_id = 12401, c_guildbattlemember_catagorie_id = 12451;
		/// <summary>
		/// The tactic object has both ids here, category 14501 and record 14502; the
		/// CSVDefine.BATTLESUPPORT vars 14503 and 14506 come after them.
		/// </summary>
		public const int c_Catagorie_tacticObject_ID = 14501, c_Catagorie_tacticObject_EID = 14502;
	}
}
