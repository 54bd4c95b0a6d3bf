// Screen keys and the small enums the screens share. Numbers that tables, packets or views carry
// are written out; the others only need to differ.
namespace CSEnum
{
	public static class COMMON_UI
	{
		public const string UIMAINROOT = "uimainroot";
		public const string G2_1 = "g2_1";
		public const string G2_3 = "g2_3";
		public const string G3_7 = "g3_7";
		public const string G4_1 = "g4_1";
		public const string G4_9 = "g4_9";
		public const string G6_1 = "g6_1";
		public const string G6_2 = "g6_2";
		public const string G1_25 = "g1_25";
		public const string G12_2 = "g12_2";
		public const string G19_1 = "g19_1";
		public const string G28_1 = "g28_1";
		public const string G34_1 = "g34_1";
		public const string G34_1_1_2_ItemList = "g34_1_1_2_ItemList";
		public const string G34_2 = "g34_2";
		public const string G39_3 = "g39_3";
		public const string G48_1 = "g48_1";
		public const string G48_7 = "g48_7";
	}

	public static class ACT
	{
		public const string G7_4 = "g7_4";

		public enum RESULT_TYPE
		{
			CMD_REINFORCE, CMD_EVOLUTION, CMD_SYNTHESIS, CMD_AWAKENING,
			ITEM_REINFORCE, ITEM_PROMOTION, ITEM_ENCHANT, ITEM_REMODEL, ITEM_FABRICATION,
			JEWEL_REINFORCE_SUCCESS, JEWEL_REINFORCE_FAIL, JEWEL_ENCHANT, JEWEL_TRANSFORM, RANDOM_BOX,
		}
	}

	public static class BATTLE
	{
		public const string G5_1 = "g5_1";
		public const string G5_12 = "g5_12";
		public const string EFFECT_BUILDING_MOVE = "eff_building_move";
	}

	public static class COMMANDER
	{
		public const string G3_1 = "g3_1";
		public const string G3_2 = "g3_2";
		public const string G3_5 = "g3_5";
		public const string G3_8 = "g3_8";
		public const string G3_10 = "g3_10";
		public const string G3_11 = "g3_11";
		public const string G3_13 = "g3_13";
		public const string G3_14 = "g3_14";
		public const string G3_15 = "g3_15";
		public const string G3_20 = "g3_20";
		public const string G3_25 = "g3_25";
		public const string G3_26 = "g3_26";
		public const string G3_30 = "g3_30";
		public const string G3_31 = "g3_31";
		public const string G3_32 = "g3_32";
		public const string G3_33 = "g3_33";
		public const string G3_34 = "g3_34";
		public const string G3_35 = "g3_35";
		public const string G32_1 = "g32_1";
		public const string G8082_1_FormationUI = "8082_1_FormationUI";
		// Squad group of the champion formation (squads 31-33), as 10 is the battle and 20 the
		// defence group.
		public const int Champion = 30;

		// g3_30's buttons open the modes g3_1 handles as REINFORCE and AWAKENING under the names ENCHANT and AWAKEN.
		public enum WINDOW_TYPE { NONE, INFO, SQUAD, SELL, REINFORCE, EVOLUTION, SYNTHESIS, AWAKENING, TRANSFORM, READY, ENCHANT = REINFORCE, AWAKEN = AWAKENING }
		public enum WINDOW_INFO_TYPE { NONE, COMMANDER, USER_INFO, NPC_INFO, SQUAD_LEFT, SQUAD_RIGHT }
		// g3_7's tab buttons pass 1 to 4 for skill, ability, equipment and jewel.
		public enum INFO_TYPE { NONE, SKILL, ABILITY, EQUIP, JEWEL }
		public enum SORT_TYPE { GRADE, LEVEL }
		// Commander.CMD_REQ_MATERIAL. g3_30 enables reinforce/evolve/awaken for MATERIAL_GOLD, the ETC commanders g3_1 lists as targets;
		// g10_5 lists TRAINING (its squad members, as g3_1's squad mode lists ETC) and FORMATION.
		public enum MATERIAL_TYPE { ETC, REINFORCE, EVOLUTION, SYNTHESIS, AWAKENING, FORMATION = 6, MATERIAL_GOLD = ETC, TRAINING = ETC }
		// UIToggle.group of the formation screen's toggles: CSG10_5.Formation names the squad's slots 2 and the commander list 4.
		public enum TOGGLE_GROUP { FORMATION_LEFT = 2, FORMATION_RIGHT = 3, CHAMPION = 4 }
	}

	// ChampTapButton key of the silver summon tab.
	public enum COMMANDER_TAB { SILVER = 1 }

	public static class CHAT
	{
		// INPUT_TYPE and OUTPUT_TYPE share numbers: the chat type buttons pass one as the other.
		// s1_1's tab buttons pass ALL 7, GUILD 2, NORMAL 1, SYSTEM 4, BATTLE 6.
		public enum OUTPUT_TYPE { DEFAULT, NORMAL, GUILD, WHISPER, SYSTEM, GM, BATTLE, ALL }
		public enum INPUT_TYPE { DEFAULT, NORMAL, GUILD, WHISPER, SYSTEM, GM, ALL = 7 }
		public enum CHANNEL_TYPE { DEFAULT, ALL, NORMAL, GUILD, WHISPER, SYSTEM, GM, WORLD, AREA, DUNGEON, NATION }
	}

	public static class Castle
	{
		public enum RESOURCE { NONE, SILVER, GOLD, IRON }
	}

	public static class DUEL
	{
		public const string G21_1 = "g21_1";
		public const string G49_1 = "g49_1";
		public const string G24_1_2_1_1_0_BG = "g24_1_2_1_1_0_BG";

		public enum WINDOW_TYPE { DUEL, RANK }
	}

	public static class EVENT
	{
		public const string G40_1 = "g40_1";
		public const string G41_1 = "g41_1";
		public const string G41_2 = "g41_2";
	}

	public static class FREEWAR
	{
		public const string G10_17 = "g10_17";
		public const string G20_1 = "g20_1";
	}

	public static class GBATTLECASTLE
	{
		public const string G38_1 = "g38_1";
		public const string G38_2 = "g38_2";
		public const string G38_3 = "g38_3";
		public const string G38_4 = "g38_4";
		public const string G38_6 = "g38_6";
		public const string G38_7 = "g38_7";
	}

	// CSCMDBasicInfo.GetCMD_Gender_TID: 0 for CMD_M sprites, else 1.
	public enum GENDER { GENDER_MALE = 0, GENDER_FEMALE = 1 }

	public static class GUILD_BATTLE
	{
		public enum SELECT_TYPE { NONE, MEMBER, NPC, SYMBOL, DROPITEM, TARGET }
	}

	public static class INDUN
	{
		public const string G44_1 = "g44_1";
		public const string G45_1 = "g45_1";
		public const string G46_1 = "g46_1";
		public const string G46_4 = "g46_4";
	}

	public static class INPUT
	{
		public enum EVENT_TYPE { CLICK, DOUBLE_CLICK, PRESS, RELEASE, SELECT, DESELECT, HOVER_OVER, HOVER_OUT, DRAG_START, DRAG, DRAG_OVER, DRAG_OUT, DRAG_ENDED }
	}

	public static class INVENTORY
	{
		public enum WINDOW_TYPE { EQUIP, SELL, ANALYZE, MATERIAL, JEWEL, JEWEL_DECOMP, REINFORCE, PROMOTION, ENCHANT, REMODEL }
		public enum EQUIP_SUBTYPE { NONE, REINFORCE, PROMOTION, ENCHANT, REMODEL }
		public enum JEWEL_LIST_TYPE { NORMAL, REINFORCE, ENCHANT, TRANSFORM, DECOMP }
		public enum SORT_TYPE { GRADE, LVDEFAULT, ITEMTYPE, RARITY }
	}

	public static class ITEM
	{
		// Item.ITEM_TYPE.
		public enum BASE_TYPE { NONE = 0, WEAPON = 1, ARMOR = 2, VEHICLE = 3, CAPE = 4, HELMET = 5, ACCESSORY = 6, CONSUME = 7, MATERIAL = 8, CONSUMPTION = 9, ALL = 10 }
		// Item.ITEM_RARITY; 1-6 match the DEF_NAME_UI_1391-1396 rarity names.
		public enum RARITY_TYPE { NONE = 0, NORMAL = 1, HIGH = 2, RARE = 3, HERO = 4, LEGEND = 5, MYTH = 6 }
		// Item.ITEM_DETAIL_TYPE (76 random box and 77 gift box are written in CSItemBasicInfo).
		public enum SUBTYPE { WINGS = 78 }
		public enum USE_TYPE { NONE, USER_NAME, GUILD_NAME, RANDOM_BOX, GIFT_BOX, CMD_SUMMON, ITEM_SUMMON }
	}

	public enum ITEMINFO_WINDOW_TYPE { NONE, USER_INFO }

	// Item data index of the amount (CSItemBasicInfo.GetItemAmountTID reads index 11).
	public enum Item { AMOUNT = 11 }

	public static class LOADING
	{
		public enum WINDOW_TYPE { LOADING, BG_BASE, BG_RANDOM }
		public enum ACTION_TYPE { FADE_IN, FADE_OUT }
	}

	public static class MAIL
	{
		// g2_7 opens g2_8 with 0, the guild screen g1_17 with 1.
		public enum SEND_TYPE { BASIC_PLAYER = 0, GUILD_MASTER = 1 }
	}

	public static class MANTOMAN
	{
		public const string G10_5 = "g10_5";
		public const string G10_5_2_1_6_2_0_Label = "g10_5_2_1_6_2_0_Label";
		public const string G10_5_2_1_6_3_Squad = "g10_5_2_1_6_3_Squad";
		public const string G10_5_2_1_6_5_Party = "g10_5_2_1_6_5_Party";
		public const string G10_5_2_2_6_3_Squad = "g10_5_2_2_6_3_Squad";
		public const string G10_5_5_1_1_Grid = "g10_5_5_1_1_Grid";
	}

	public static class MAP
	{
		public enum TILE_TYPE { SQUARE, HEXAGON }
	}

	// Billing.BILL_REQ_CURRENT and ChampSummon.CHAMP_SUMMON_MONEY_TYPE (0 is the summon ticket);
	// 10/20/100/120 are written in CSG28_1, 100/20/40/130 in the currency plus buttons.
	public enum MONEY_TYPE { NONE = 0, SILVERCHECK = 10, SILVER = 20, ORDER = 40, GOLD = 100, GOLDMIX = 120, MANTOMANORDER = 130 }

	// Player data variable of the summon mileage.
	public enum PlayerData { MILEAGE = 10046 }

	public static class QUEST
	{
		public const string G29_1 = "g29_1";

		// Quest event of a button press (written as 1512 elsewhere).
		public enum EnterEvent { OPEN_BTN = 1512 }
	}

	public static class SERIAL
	{
		public const string G10_1 = "g10_1";
		public const string G12_1 = "g12_1";
		public const string G28_2 = "g28_2";
	}

	public static class SERVER
	{
		// Nation variables.
		public enum PLAYERINFO_VARTYPE { NATION_ADMIN_LEVEL = 307, NATION_DAY_CLEAR_COUNT = 308 }
	}

	// Special mission group variable of the progress count.
	public enum SPECIALMISSION_VAR { VAR1 = 1 }

	public static class SPECIAL_MISSION
	{
		// SpecialMissionReturn.SR_MISSION_ITEM_TYPE_n.
		public enum REWARD_TYPE { NONE = 0, COMMANDER = 1, ITEM = 2, RESOURCE = 3, MAX }
		// The n of the SR_MISSION_..._n columns.
		public enum COLUMN_NUMBER { NUMBER_1 = 1, NUMBER_2 = 2, NUMBER_3 = 3, NUMBER_4 = 4 }
		// SpecialMission.S_MISSION_PREFAB.
		public enum WINDOW_TYPE { GRID_NONE_1 = 1, GRID_USE_1 = 2, GRID_USE_2 = 3, GRID_USE_3 = 4, GRID_USE_4 = 5, GRID_USE_5 = 6 }
	}

	// Squad groups: 20 is the defence squad (CSG3_1), 10 the battle squad.
	public enum SQUAD_USAGE { DEFENSE = 20 }
	public enum STATISTICS_TYPE { BATTLE = 10 }

	public static class SUMMON
	{
		public enum REQUEST_TYPE { FREE, ITEM, SILVER, GOLD, SILVERCHECK }
		// ChampTapButton.CHAMP_TAP_GROUP.
		public enum TAB_GROUP_TYPE { COMMANDER = 1, EQUIPMENT = 2 }
		// ChampTapButton.CHAMP_TAP_NAME / ChampSummon.CHAMP_SUMMON_SHOPTYPE.
		public enum GROUP_TYPE { NORMAL = 1, SPECIAL = 2, FIXED = 3 }
	}

	// User command of the duel ticket refill (orders are 31, man-to-man orders 181).
	public enum USER_COMMAND_UID { DUEL_ORDER = 151 }

	public static class WBATTLE
	{
		public const string G23_1 = "g23_1";
		public const string G23_6 = "g23_6";
	}

	public static class WORLD_BATTLE
	{
		// g23_1's tab toggles pass 1, 2 and 3.
		public enum WINDOW_TYPE { RANKING = 1, HISTORY, SHARERANKING }
	}
}
