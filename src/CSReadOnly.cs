
/// <summary>
/// Holds the program's shared fixed values as public static readonly fields. They cover a 960 by
/// 540 reference screen size and UI colors in three forms: bare RRGGBBAA hex strings,
/// UnityEngine.Color values and bracketed hex tags for label text. They also cover game limits,
/// record IDs, time spans and string keys. The class has no methods and no state beyond these
/// fields, each set by its initializer when the type is first initialized and never reassignable
/// afterwards. Because the fields are static readonly rather than const, callers read them at run
/// time, so none can serve as a switch case label or attribute argument. Several fields share a
/// value, so a value compared back against them cannot tell which field it came from.
/// </summary>
public class CSReadOnly
{
    /// <summary>
    /// Width and height give 960 / 540 = 16 / 9, a 16:9 shape; code that derives a scale from them
    /// should take both together so the ratio holds.
    /// </summary>
    public static readonly int SCREEN_WIDTH = 960;
    public static readonly int SCREEN_HEIGHT = 540;
    /// <summary>
    /// Kept as a double, unlike the integer limits around it, so it can be compared with fractional
    /// day counts without a cast; the value is 14 days.
    /// </summary>
    public static readonly double TIME_DAY_RECENTLY_GUILD = 14.0;
    public static readonly int NGUI_POPUPLIST_SORTORDER = 2;
    /// <summary>
    /// Bare hex colors are eight hex digits in RRGGBBAA order with no brackets. COLOR_HEX_DEFAULT,
    /// COLOR_HEX_WHITE and COLOR_HEX_ALPHA_FULL all hold FFFFFFFF, so an equal string does not
    /// reveal which of them was meant.
    /// </summary>
    public static readonly string COLOR_HEX_DEFAULT = "FFFFFFFF";
    public static readonly string COLOR_HEX_WHITE = "FFFFFFFF";
    /// <summary>
    /// Red, green and blue are D2, D2, CD, that is 210, 210 and 205 of 255, with full alpha: a
    /// shade below the FFFFFF of COLOR_HEX_WHITE.
    /// </summary>
    public static readonly string COLOR_HEX_WHITE_WINTER = "D2D2CDFF";
    public static readonly string COLOR_HEX_BLACK = "000000FF";
    public static readonly string COLOR_HEX_ALPHA_FULL = "FFFFFFFF";
    /// <summary>
    /// Across the three alpha entries only the last pair changes. 80 is 128 of 255, about half
    /// opacity, and 00 is fully transparent, while the color pairs stay white.
    /// </summary>
    public static readonly string COLOR_HEX_ALPHA_HALF = "FFFFFF80";
    public static readonly string COLOR_HEX_ALPHA_NONE = "FFFFFF00";
    public static readonly string COLOR_HEX_BROWN_BRIGHT = "BE6211FF";
    public static readonly string COLOR_HEX_BROWN_DARK = "503C20FF";
    public static readonly string COLOR_HEX_GREEN_BRIGHT = "8BFF69FF";
    public static readonly string COLOR_HEX_GREEN_DARK = "60FF30FF";
    public static readonly string COLOR_HEX_GREEN_SPRING = "83F12BFF";
    public static readonly string COLOR_HEX_GRAY_BRIGHT = "D8D0C0FF";
    public static readonly string COLOR_HEX_GRAY_DARK = "7C6F54FF";
    public static readonly string COLOR_HEX_YELLOW_BRIGHT = "FFDB80FF";
    public static readonly string COLOR_HEX_YELLOW_SUMMER = "EFF12BFF";
    public static readonly string COLOR_HEX_YELLOW_DARK = "FFB700FF";
    public static readonly string COLOR_HEX_SKYBLUE_BRIGHT = "00FFFFFF";
    public static readonly string COLOR_HEX_SKYBLUE_DARK = "40C0FFFF";
    public static readonly string COLOR_HEX_DEEPBLUE = "253AFFFF";
    public static readonly string COLOR_HEX_RED_BRIGHT = "FF5050FF";
    public static readonly string COLOR_HEX_ORANGE_DARK = "D85018FF";
    public static readonly string COLOR_HEX_ORANGE_FALL = "F4A651FF";
    public static readonly string COLOR_HEX_VIOLET_BRIGHT = "CA63FFFF";
    public static readonly string COLOR_HEX_CMD_RARE = "CB920AFF";
    public static readonly string COLOR_HEX_CMD_UNIQUE = "CC33CCFF";
    public static readonly string COLOR_HEX_PINK_BRIGHT = "FF2463FF";
    public static readonly string COLOR_HEX_GOLD_BRIGHT = "DDB872FF";
    public static readonly string COLOR_HEX_GRAY = "575757FF";
    public static readonly string COLOR_HEX_DUN_NPC_NAME = "FF6F00FF";
    /// <summary>
    /// The alpha pair here is lowercase "ff". Hex number parsing accepts either case, but an
    /// ordinal string comparison against an uppercase "FF" form of the same color would not match.
    /// </summary>
    public static readonly string COLOR_HEX_DUN_ENEMY_NAME = "D02D2Dff";
    /// <summary>
    /// UnityEngine.Color is a struct with channels from 0 to 1 rather than 0 to 255. Reading one of
    /// these fields hands the caller a copy, so setting r, g, b or a on it changes only that copy
    /// and never the stored field.
    /// </summary>
    public static readonly UnityEngine.Color COLOR_RGBA_DEFAULT = new UnityEngine.Color(1f, 1f, 1f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_WHITE = new UnityEngine.Color(1f, 1f, 1f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_BLACK = new UnityEngine.Color(0f, 0f, 0f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_ALPHA_FULL = new UnityEngine.Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Alpha is exactly 0.5 here, while the hex 80 in COLOR_HEX_ALPHA_HALF converts to 128 / 255 ≈
    /// 0.502, so the two half-alpha forms differ by about 0.002.
    /// </summary>
    public static readonly UnityEngine.Color COLOR_RGBA_ALPHA_HALF = new UnityEngine.Color(1f, 1f, 1f, 0.5f);
    public static readonly UnityEngine.Color COLOR_RGBA_ALPHA_NONE = new UnityEngine.Color(1f, 1f, 1f, 0f);
    /// <summary>
    /// These channels are the hex pairs of COLOR_HEX_BROWN_BRIGHT divided by 255: BE is 190 / 255 ≈
    /// 0.745, 62 is 98 / 255 ≈ 0.384, and 11 is 17 / 255 ≈ 0.067. The two forms are separate
    /// literals, so editing one leaves the other unchanged.
    /// </summary>
    public static readonly UnityEngine.Color COLOR_RGBA_BROWN_BRIGHT = new UnityEngine.Color(0.745f, 0.384f, 0.066f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_BROWN_DARK = new UnityEngine.Color(0.314f, 0.235f, 0.125f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_GREEN_BRIGHT = new UnityEngine.Color(0.545f, 0.992f, 0.412f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_GREEN_DARK = new UnityEngine.Color(0.376f, 1f, 0.188f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_GRAY_BRIGHT = new UnityEngine.Color(0.847f, 0.816f, 0.753f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_GRAY_DARK = new UnityEngine.Color(0.486f, 0.435f, 0.329f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_YELLOW_BRIGHT = new UnityEngine.Color(1f, 0.859f, 0.5f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_YELLOW_DARK = new UnityEngine.Color(1f, 0.706f, 0f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_SKYBLUE_BRIGHT = new UnityEngine.Color(0f, 1f, 1f, 1f);
    /// <summary>
    /// Same conversion as COLOR_HEX_SKYBLUE_DARK: 40 is 64 / 255 ≈ 0.251, C0 is 192 / 255 ≈ 0.753,
    /// and FF is 1.
    /// </summary>
    public static readonly UnityEngine.Color COLOR_RGBA_SKYBLUE_DARK = new UnityEngine.Color(0.251f, 0.753f, 1f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_RED_BRIGHT = new UnityEngine.Color(1f, 0.314f, 0.314f, 1f);
    /// <summary>
    /// Matches COLOR_HEX_ORANGE_DARK D85018: 216 / 255 ≈ 0.847, 80 / 255 ≈ 0.314 and 24 / 255 ≈
    /// 0.094.
    /// </summary>
    public static readonly UnityEngine.Color COLOR_RGBA_ORANGE_DARK = new UnityEngine.Color(0.847f, 0.314f, 0.094f, 1f);
    public static readonly UnityEngine.Color COLOR_RGBA_VIOLET_BRIGHT = new UnityEngine.Color(0.792f, 0.388f, 1f, 1f);
    /// <summary>
    /// The LBL_ entries wrap RRGGBBAA digits in square brackets, the form NGUI label markup reads
    /// as a color change inside a text run. A run opened with one of these is closed with
    /// LBL_COLOR_HEX_QUIT.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_DEFAULT = "[FFFFFFFF]";
    /// <summary>
    /// Carries no color. In NGUI label markup "[-]" returns to the color in effect before the most
    /// recent bracketed tag, so each opening tag needs its own closing "[-]" or the rest of the
    /// text keeps the color.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_QUIT = "[-]";
    public static readonly string LBL_COLOR_HEX_BASE_BLACK = "[000000FF]";
    public static readonly string LBL_COLOR_HEX_BASE_WHITE = "[FFFFFFFF]";
    public static readonly string LBL_COLOR_HEX_BASE_GRAY = "[A0A0A0FF]";
    /// <summary>
    /// BASE_RED and LACK_RED are different reds, FF2E2E and D91C1C, so swapping one field for the
    /// other changes the shade.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_BASE_RED = "[FF2E2EFF]";
    public static readonly string LBL_COLOR_HEX_LACK_RED = "[D91C1CFF]";
    public static readonly string LBL_COLOR_HEX_BASE_BLUE = "[266EFFFF]";
    public static readonly string LBL_COLOR_HEX_BASE_SKYBLUE = "[58A7FFFF]";
    public static readonly string LBL_COLOR_HEX_BASE_GREEN = "[26FF73FF]";
    /// <summary>
    /// Same digits as COLOR_HEX_GREEN_BRIGHT, bracketed. Bare and bracketed forms are independent
    /// literals, so keeping them in step is done by hand.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_GREEN_BRIGHT = "[8BFF69FF]";
    public static readonly string LBL_COLOR_HEX_BASE_YELLOW = "[FFD584FF]";
    public static readonly string LBL_COLOR_HEX_ABILITY = "[FEDD00FF]";
    public static readonly string LBL_COLOR_HEX_CHAT_NORMAL = "[FFE646FF]";
    /// <summary>
    /// CHAT_BLUE holds the same 58A7FF as BASE_SKYBLUE, and CHAT_YELLOW the same FFD584 as
    /// BASE_YELLOW; CHAT_WHITE equals the default white.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_CHAT_BLUE = "[58A7FFFF]";
    public static readonly string LBL_COLOR_HEX_CHAT_YELLOW = "[FFD584FF]";
    public static readonly string LBL_COLOR_HEX_CHAT_WHITE = "[FFFFFFFF]";
    public static readonly string LBL_COLOR_HEX_CHAT_PURPLE = "[B483FEFF]";
    /// <summary>
    /// Bare twins of the LBL_COLOR_HEX_CHAT_ fields with the brackets dropped. Neither set is built
    /// from the other, so a color change has to be made in both places.
    /// </summary>
    public static readonly string COLOR_HEX_CHAT_BLUE = "58A7FFFF";
    public static readonly string COLOR_HEX_CHAT_YELLOW = "FFD584FF";
    public static readonly string COLOR_HEX_CHAT_WHITE = "FFFFFFFF";
    public static readonly string COLOR_HEX_CHAT_PURPLE = "B483FEFF";
    /// <summary>
    /// MODE_EASY reuses the BASE_GREEN digits and MODE_HARD reuses BASE_RED. MODE_NORMAL, FFC300,
    /// has no other field with its value.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_MODE_EASY = "[26FF73FF]";
    public static readonly string LBL_COLOR_HEX_MODE_NORMAL = "[FFC300FF]";
    public static readonly string LBL_COLOR_HEX_MODE_HARD = "[FF2E2EFF]";
    public static readonly string LBL_COLOR_HEX_GOLD_BRIGHT = "[DDB872FF]";
    public static readonly string LBL_COLOR_HEX_CMD_NORMAL = "[FFFFFFFF]";
    /// <summary>
    /// The bracketed rarity colors do not share digits with the bare COLOR_HEX_CMD_ entries: rare
    /// is FF9300 here and CB920A there, unique is FF00FF here and CC33CC there. Moving a display
    /// between the two forms therefore changes the shade.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_CMD_RARE = "[FF9300FF]";
    public static readonly string LBL_COLOR_HEX_CMD_UNIQUE = "[FF00FFFF]";
    public static readonly string LBL_COLOR_HEX_CMD_MYTEAM = "[00BAFFFF]";
    public static readonly string LBL_COLOR_HEX_CMD_ENEMYTEAM = "[FF2A00FF]";
    public static readonly string LBL_COLOR_HEX_BUFF = "[00FE54FF]";
    public static readonly string LBL_COLOR_HEX_DEBUFF = "[FF0000FF]";
    public static readonly string LBL_COLOR_HEX_NUMBER_YELLOW = "[FFD200FF]";
    /// <summary>
    /// The bare DAILYEVENT fields below differ from these bracketed ones. Normal is FFD8B1 here but
    /// plain FFFFFF there, and special is FFBA43 here but FFB401 there.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_DAILYEVENT_NORMAL = "[FFD8B1FF]";
    public static readonly string LBL_COLOR_HEX_DAILYEVENT_SPECIAL = "[FFBA43FF]";
    public static readonly string COLOR_HEX_DAILYEVENT_NORMAL = "FFFFFFFF";
    public static readonly string COLOR_HEX_DAILYEVENT_SPECIAL = "FFB401FF";
    public static readonly string COLOR_HEX_NUMBER_YELLOW = "FFD200FF";
    /// <summary>
    /// The top and bottom pair, F9480B and FF0000, are both fully opaque.
    /// </summary>
    public static readonly string COLOR_HEX_GRAD_TOP_RED = "F9480BFF";
    public static readonly string COLOR_HEX_GRAD_BOTTOM_RED = "FF0000FF";
    /// <summary>
    /// These codes do not run in order of load: usual is 0, light 1 and heavy 3, with no 2. Compare
    /// a code against these fields for equality, not with &lt; or &gt;.
    /// </summary>
    public static readonly int SERVER_USER_COUNT_LIGHT = 1;
    public static readonly int SERVER_USER_COUNT_USUAL = 0;
    public static readonly int SERVER_USER_COUNT_HEAVY = 3;
    /// <summary>
    /// At -1 this sits outside the non-negative range of the counts and IDs in this class, so it
    /// stays distinct from DEF_INIT_VALUE's 0.
    /// </summary>
    public static readonly long DEF_BASE_VALUE = -1L;
    public static readonly long DEF_INIT_VALUE = 0L;
    /// <summary>
    /// Eight nines, 99,999,999, which would fit in an int although it is stored as a long.
    /// </summary>
    public static readonly long DEF_USER_EXP_MAX = 99999999L;
    public static readonly long DEF_FIRST_TROOPS_TID = 1L;
    /// <summary>
    /// Holds 101, the same number as DEF_FIRST_PRIVATE_DUNGEON_TID; the two share the value only by
    /// literal.
    /// </summary>
    public static readonly long DEF_FIRST_NATION_TID = 101L;
    public static readonly long DEF_JEWEL_NATIONCLASS_TID = 500L;
    /// <summary>
    /// The group and type IDs here are one apart: 8000 and 8001.
    /// </summary>
    public static readonly long DEF_SILVER_BUILDING_GID = 8000L;
    public static readonly long DEF_SILVER_BUILDING_TID = 8001L;
    /// <summary>
    /// Most limits are longs even when small. Comparing one with an int count widens the int, and
    /// assigning one to an int needs an explicit cast.
    /// </summary>
    public static readonly long DEF_ITEM_MNG_COLUMN_COUNT = 3L;
    public static readonly long DEF_ACTIVE_SKILL_MAX_COUNT = 5L;
    /// <summary>
    /// The maximum is 4, and exactly four public-skill TIDs follow: 1, 2, 971 and 981.
    /// </summary>
    public static readonly long DEF_PUBLIC_SKILL_MAX_COUNT = 4L;
    public static readonly long DEF_PUBLIC_SKILL_TID_WAIT = 1L;
    public static readonly long DEF_PUBLIC_SKILL_TID_RETIRE = 2L;
    public static readonly long DEF_PUBLIC_SKILL_TID_FORWARD = 971L;
    public static readonly long DEF_PUBLIC_SKILL_TID_BACKWARD = 981L;
    public static readonly long DEF_DUEL_CONSUME_POINT = 1L;
    public static readonly long DEF_DUEL_WIN_COUNT_MAX = 10L;
    /// <summary>
    /// 604800 is 7 × 86400, one week if counted in seconds. DEF_MANTOMAN_END_RESET_TIME and
    /// DEF_GUILDBATTLE_NEXT_TIME hold the same value, and DEF_MANTOMAN_START_RESET_TIME holds
    /// 86400, one day on the same reading.
    /// </summary>
    public static readonly long DEF_RANKING_RESET_TIME = 604800L;
    public static readonly long DEF_MANTOMAN_START_RESET_TIME = 86400L;
    public static readonly long DEF_MANTOMAN_END_RESET_TIME = 604800L;
    public static readonly long DEF_FIRST_PRIVATE_DUNGEON_TID = 101L;
    /// <summary>
    /// Formation allows up to 9 entries and reinforcement up to 3; the two caps are independent.
    /// </summary>
    public static readonly long DEF_SQUAD_FORMATION_COUNT_MAX = 9L;
    public static readonly long DEF_SQUAD_REINFORCE_COUNT_MAX = 3L;
    /// <summary>
    /// 156 is 13 × 12. Growing a count in steps of DEF_ITEM_SLOT_EXPAND_UNIT from any multiple of
    /// 12 lands exactly on this cap, while a start that is not a multiple of 12 would pass it or
    /// stop short of it.
    /// </summary>
    public static readonly long DEF_ITEM_SLOT_COUNT_MAX = 156L;
    public static readonly long DEF_ITEM_SLOT_EXPAND_PRICE = 100L;
    public static readonly long DEF_ITEM_SLOT_EXPAND_UNIT = 12L;
    /// <summary>
    /// Item caps are 10 for reinforcement and 6 for evolution, and DEF_ITEM_HIGH_GRADE at 5 sits
    /// one below the evolution cap.
    /// </summary>
    public static readonly long DEF_ITEM_REINFORCE_GRADE_MAX = 10L;
    public static readonly long DEF_ITEM_EVOLUTION_GRADE_MAX = 6L;
    public static readonly long DEF_ITEM_MULTIPLE_COUNT_MAX = 10L;
    public static readonly long DEF_ITEM_HIGH_GRADE = 5L;
    /// <summary>
    /// These repeat the item-slot numbers: cap 156, price 100 and unit 12. The 13 × 12 arithmetic
    /// above therefore holds for this cap too.
    /// </summary>
    public static readonly long DEF_CMD_SLOT_COUNT_MAX = 156L;
    public static readonly long DEF_CMD_SLOT_EXPAND_PRICE = 100L;
    public static readonly long DEF_CMD_SLOT_EXPAND_UNIT = 12L;
    public static readonly long DEF_CMD_REINFORCE_SLOT_COUNT_MAX = 5L;
    public static readonly long DEF_CMD_EVOLUTION_SLOT_COUNT_MAX = 5L;
    /// <summary>
    /// Synthesis and awakening take one slot each, while reinforce and evolution take 5 and selling
    /// takes 10.
    /// </summary>
    public static readonly long DEF_CMD_SYNTHESIS_SLOT_COUNT_MAX = 1L;
    public static readonly long DEF_CMD_AWAKENING_SLOT_COUNT_MAX = 1L;
    public static readonly long DEF_CMD_SELL_SLOT_COUNT_MAX = 10L;
    /// <summary>
    /// The command caps differ from the item caps: reinforcement 5, evolution 7 and high grade 4.
    /// </summary>
    public static readonly long DEF_CMD_REINFORCE_GRADE_MAX = 5L;
    public static readonly long DEF_CMD_EVOLUTION_GRADE_MAX = 7L;
    public static readonly long DEF_CMD_HIGH_GRADE = 4L;
    /// <summary>
    /// Helper unlock levels rise 41, 51 and 60. The last step is nine levels rather than ten.
    /// </summary>
    public static readonly long DEF_CMD_HELPER_1_OPEN_LEVEL = 41L;
    public static readonly long DEF_CMD_HELPER_2_OPEN_LEVEL = 51L;
    public static readonly long DEF_CMD_HELPER_3_OPEN_LEVEL = 60L;
    /// <summary>
    /// Squad slot 2 opens at level 1, and slots 3 to 6 at levels 6, 11, 21 and 31. The levels
    /// ascend, so an open-slot count can be found by walking them in order.
    /// </summary>
    public static readonly long DEF_CMD_SQUAD_SLOT_2_OPEN_LEVEL = 1L;
    public static readonly long DEF_CMD_SQUAD_SLOT_3_OPEN_LEVEL = 6L;
    public static readonly long DEF_CMD_SQUAD_SLOT_4_OPEN_LEVEL = 11L;
    public static readonly long DEF_CMD_SQUAD_SLOT_5_OPEN_LEVEL = 21L;
    public static readonly long DEF_CMD_SQUAD_SLOT_6_OPEN_LEVEL = 31L;
    public static readonly long DEF_CMD_REINFORCE_FORM_TID = 900101L;
    /// <summary>
    /// Every reward group ID here is a multiple of 100: 100, 300, 400, 700 and 900.
    /// </summary>
    public static readonly long DEF_RWD_DEFAULT_GID = 100L;
    public static readonly long DEF_RWD_30_DAYS_GID = 300L;
    public static readonly long DEF_RWD_FIRST_CHARGE_GID = 400L;
    public static readonly long DEF_RWD_LEVEL_UP_GID = 700L;
    public static readonly long DEF_RWD_GID_NEW_USER_EVENT = 900L;
    public static readonly long DEF_WORLD_BATTLE_END_SEARCH_COUNT = 5L;
    /// <summary>
    /// Counted in days, per its name, unlike the spans above whose values read as seconds.
    /// </summary>
    public static readonly long DEF_MAIL_DELETE_TIME_LIMIT_DAYS = 100L;
    public static readonly long DEF_LUCKY_SHOP_REMAIN_COUNT_MAX = 5L;
    public static readonly long DEF_GUILDBATTLE_AURORA_FORCE = 100000L;
    public static readonly long DEF_GUILDBATTLE_NEXT_TIME = 604800L;
    /// <summary>
    /// 2400 is 40 × 60, forty minutes if counted in seconds; the stamp keep time of 300 is five
    /// minutes on the same reading.
    /// </summary>
    public static readonly long DEF_GUILDBATTLE_PLAY_TIME = 2400L;
    public static readonly long DEF_GUILDBATTLE_STAMP_KEEP_TIME = 300L;
    /// <summary>
    /// Shares 41 with DEF_CMD_HELPER_1_OPEN_LEVEL. The open levels in this block are not sorted:
    /// 41, 15, 10 and 12.
    /// </summary>
    public static readonly long DEF_SMITHY_FAB_OPEN_LEVEL = 41L;
    public static readonly long DEF_TACTICS_OPEN_LEVEL = 15L;
    public static readonly long DEF_CHANCE_OPEN_LEVEL = 10L;
    public static readonly long DEF_JEWELDUNGEON_OPEN_LEVEL = 12L;
    /// <summary>
    /// Each DEF_NAME_UI_ field holds "UI_" followed by the number in its own name, for example
    /// DEF_NAME_UI_1884 holds "UI_1884". The fields are not in numeric order, so look one up by
    /// name rather than by position.
    /// </summary>
    public static readonly string DEF_NAME_UI_1001 = "UI_1001";
    public static readonly string DEF_NAME_UI_1005 = "UI_1005";
    public static readonly string DEF_NAME_UI_1009 = "UI_1009";
    public static readonly string DEF_NAME_UI_1010 = "UI_1010";
    public static readonly string DEF_NAME_UI_1011 = "UI_1011";
    public static readonly string DEF_NAME_UI_1012 = "UI_1012";
    public static readonly string DEF_NAME_UI_1884 = "UI_1884";
    public static readonly string DEF_NAME_UI_1381 = "UI_1381";
    public static readonly string DEF_NAME_UI_1013 = "UI_1013";
    public static readonly string DEF_NAME_UI_1014 = "UI_1014";
    public static readonly string DEF_NAME_UI_1015 = "UI_1015";
    public static readonly string DEF_NAME_UI_1016 = "UI_1016";
    public static readonly string DEF_NAME_UI_1017 = "UI_1017";
    public static readonly string DEF_NAME_UI_1025 = "UI_1025";
    public static readonly string DEF_NAME_UI_1029 = "UI_1029";
    public static readonly string DEF_NAME_UI_1031 = "UI_1031";
    public static readonly string DEF_NAME_UI_1032 = "UI_1032";
    public static readonly string DEF_NAME_UI_1033 = "UI_1033";
    public static readonly string DEF_NAME_UI_1034 = "UI_1034";
    public static readonly string DEF_NAME_UI_1035 = "UI_1035";
    public static readonly string DEF_NAME_UI_1046 = "UI_1046";
    public static readonly string DEF_NAME_UI_1047 = "UI_1047";
    public static readonly string DEF_NAME_UI_1048 = "UI_1048";
    public static readonly string DEF_NAME_UI_1050 = "UI_1050";
    public static readonly string DEF_NAME_UI_1054 = "UI_1054";
    public static readonly string DEF_NAME_UI_1056 = "UI_1056";
    public static readonly string DEF_NAME_UI_1057 = "UI_1057";
    public static readonly string DEF_NAME_UI_1058 = "UI_1058";
    public static readonly string DEF_NAME_UI_1059 = "UI_1059";
    public static readonly string DEF_NAME_UI_1061 = "UI_1061";
    public static readonly string DEF_NAME_UI_1062 = "UI_1062";
    public static readonly string DEF_NAME_UI_1063 = "UI_1063";
    public static readonly string DEF_NAME_UI_1064 = "UI_1064";
    public static readonly string DEF_NAME_UI_1066 = "UI_1066";
    public static readonly string DEF_NAME_UI_1067 = "UI_1067";
    public static readonly string DEF_NAME_UI_1068 = "UI_1068";
    public static readonly string DEF_NAME_UI_1069 = "UI_1069";
    public static readonly string DEF_NAME_UI_1070 = "UI_1070";
    public static readonly string DEF_NAME_UI_1071 = "UI_1071";
    public static readonly string DEF_NAME_UI_1072 = "UI_1072";
    public static readonly string DEF_NAME_UI_1073 = "UI_1073";
    public static readonly string DEF_NAME_UI_1074 = "UI_1074";
    public static readonly string DEF_NAME_UI_1079 = "UI_1079";
    public static readonly string DEF_NAME_UI_1086 = "UI_1086";
    public static readonly string DEF_NAME_UI_1087 = "UI_1087";
    public static readonly string DEF_NAME_UI_1090 = "UI_1090";
    public static readonly string DEF_NAME_UI_1091 = "UI_1091";
    public static readonly string DEF_NAME_UI_1092 = "UI_1092";
    public static readonly string DEF_NAME_UI_1093 = "UI_1093";
    public static readonly string DEF_NAME_UI_1094 = "UI_1094";
    public static readonly string DEF_NAME_UI_1095 = "UI_1095";
    public static readonly string DEF_NAME_UI_1102 = "UI_1102";
    public static readonly string DEF_NAME_UI_1118 = "UI_1118";
    public static readonly string DEF_NAME_UI_1126 = "UI_1126";
    public static readonly string DEF_NAME_UI_1130 = "UI_1130";
    public static readonly string DEF_NAME_UI_1131 = "UI_1131";
    public static readonly string DEF_NAME_UI_1132 = "UI_1132";
    public static readonly string DEF_NAME_UI_1133 = "UI_1133";
    public static readonly string DEF_NAME_UI_1150 = "UI_1150";
    public static readonly string DEF_NAME_UI_1151 = "UI_1151";
    public static readonly string DEF_NAME_UI_1178 = "UI_1178";
    public static readonly string DEF_NAME_UI_1182 = "UI_1182";
    public static readonly string DEF_NAME_UI_1189 = "UI_1189";
    public static readonly string DEF_NAME_UI_1190 = "UI_1190";
    public static readonly string DEF_NAME_UI_1191 = "UI_1191";
    public static readonly string DEF_NAME_UI_1192 = "UI_1192";
    public static readonly string DEF_NAME_UI_1196 = "UI_1196";
    public static readonly string DEF_NAME_UI_1197 = "UI_1197";
    public static readonly string DEF_NAME_UI_1198 = "UI_1198";
    public static readonly string DEF_NAME_UI_1199 = "UI_1199";
    public static readonly string DEF_NAME_UI_1201 = "UI_1201";
    public static readonly string DEF_NAME_UI_1202 = "UI_1202";
    public static readonly string DEF_NAME_UI_1203 = "UI_1203";
    public static readonly string DEF_NAME_UI_1204 = "UI_1204";
    public static readonly string DEF_NAME_UI_1209 = "UI_1209";
    public static readonly string DEF_NAME_UI_1213 = "UI_1213";
    public static readonly string DEF_NAME_UI_1214 = "UI_1214";
    public static readonly string DEF_NAME_UI_1216 = "UI_1216";
    public static readonly string DEF_NAME_UI_1220 = "UI_1220";
    public static readonly string DEF_NAME_UI_1226 = "UI_1226";
    public static readonly string DEF_NAME_UI_1227 = "UI_1227";
    public static readonly string DEF_NAME_UI_1229 = "UI_1229";
    public static readonly string DEF_NAME_UI_1230 = "UI_1230";
    public static readonly string DEF_NAME_UI_1231 = "UI_1231";
    public static readonly string DEF_NAME_UI_1232 = "UI_1232";
    public static readonly string DEF_NAME_UI_1241 = "UI_1241";
    public static readonly string DEF_NAME_UI_1242 = "UI_1242";
    public static readonly string DEF_NAME_UI_1253 = "UI_1253";
    public static readonly string DEF_NAME_UI_1254 = "UI_1254";
    public static readonly string DEF_NAME_UI_1261 = "UI_1261";
    public static readonly string DEF_NAME_UI_1272 = "UI_1272";
    public static readonly string DEF_NAME_UI_1273 = "UI_1273";
    public static readonly string DEF_NAME_UI_1274 = "UI_1274";
    public static readonly string DEF_NAME_UI_1275 = "UI_1275";
    public static readonly string DEF_NAME_UI_1278 = "UI_1278";
    public static readonly string DEF_NAME_UI_1279 = "UI_1279";
    public static readonly string DEF_NAME_UI_1287 = "UI_1287";
    public static readonly string DEF_NAME_UI_1288 = "UI_1288";
    public static readonly string DEF_NAME_UI_1289 = "UI_1289";
    public static readonly string DEF_NAME_UI_1290 = "UI_1290";
    public static readonly string DEF_NAME_UI_1291 = "UI_1291";
    public static readonly string DEF_NAME_UI_1292 = "UI_1292";
    public static readonly string DEF_NAME_UI_1308 = "UI_1308";
    public static readonly string DEF_NAME_UI_1309 = "UI_1309";
    public static readonly string DEF_NAME_UI_1310 = "UI_1310";
    public static readonly string DEF_NAME_UI_1311 = "UI_1311";
    /// <summary>
    /// UI_2037 and UI_2038 sit between 1311 and 1315, another place where list order and number
    /// order differ.
    /// </summary>
    public static readonly string DEF_NAME_UI_2037 = "UI_2037";
    public static readonly string DEF_NAME_UI_2038 = "UI_2038";
    public static readonly string DEF_NAME_UI_1315 = "UI_1315";
    public static readonly string DEF_NAME_UI_1318 = "UI_1318";
    public static readonly string DEF_NAME_UI_1319 = "UI_1319";
    public static readonly string DEF_NAME_UI_1320 = "UI_1320";
    public static readonly string DEF_NAME_UI_1321 = "UI_1321";
    public static readonly string DEF_NAME_UI_1322 = "UI_1322";
    public static readonly string DEF_NAME_UI_1323 = "UI_1323";
    public static readonly string DEF_NAME_UI_1326 = "UI_1326";
    public static readonly string DEF_NAME_UI_1327 = "UI_1327";
    public static readonly string DEF_NAME_UI_1332 = "UI_1332";
    public static readonly string DEF_NAME_UI_1354 = "UI_1354";
    public static readonly string DEF_NAME_UI_1355 = "UI_1355";
    public static readonly string DEF_NAME_UI_1335 = "UI_1335";
    public static readonly string DEF_NAME_UI_1839 = "UI_1839";
    public static readonly string DEF_NAME_UI_1347 = "UI_1347";
    public static readonly string DEF_NAME_UI_1346 = "UI_1346";
    public static readonly string DEF_NAME_UI_1348 = "UI_1348";
    public static readonly string DEF_NAME_UI_1349 = "UI_1349";
    public static readonly string DEF_NAME_UI_1352 = "UI_1352";
    public static readonly string DEF_NAME_UI_1353 = "UI_1353";
    public static readonly string DEF_NAME_UI_1356 = "UI_1356";
    public static readonly string DEF_NAME_UI_1357 = "UI_1357";
    public static readonly string DEF_NAME_UI_1358 = "UI_1358";
    public static readonly string DEF_NAME_UI_1359 = "UI_1359";
    public static readonly string DEF_NAME_UI_1369 = "UI_1369";
    public static readonly string DEF_NAME_UI_1370 = "UI_1370";
    public static readonly string DEF_NAME_UI_1388 = "UI_1388";
    public static readonly string DEF_NAME_UI_1390 = "UI_1390";
    public static readonly string DEF_NAME_UI_1391 = "UI_1391";
    public static readonly string DEF_NAME_UI_1392 = "UI_1392";
    public static readonly string DEF_NAME_UI_1393 = "UI_1393";
    public static readonly string DEF_NAME_UI_1394 = "UI_1394";
    public static readonly string DEF_NAME_UI_1395 = "UI_1395";
    public static readonly string DEF_NAME_UI_1396 = "UI_1396";
    public static readonly string DEF_NAME_UI_1397 = "UI_1397";
    public static readonly string DEF_NAME_UI_1398 = "UI_1398";
    public static readonly string DEF_NAME_UI_1399 = "UI_1399";
    public static readonly string DEF_NAME_UI_1400 = "UI_1400";
    public static readonly string DEF_NAME_UI_1401 = "UI_1401";
    public static readonly string DEF_NAME_UI_1402 = "UI_1402";
    public static readonly string DEF_NAME_UI_1403 = "UI_1403";
    public static readonly string DEF_NAME_UI_1410 = "UI_1410";
    public static readonly string DEF_NAME_UI_1411 = "UI_1411";
    public static readonly string DEF_NAME_UI_1417 = "UI_1417";
    public static readonly string DEF_NAME_UI_1419 = "UI_1419";
    public static readonly string DEF_NAME_UI_1420 = "UI_1420";
    public static readonly string DEF_NAME_UI_1423 = "UI_1423";
    public static readonly string DEF_NAME_UI_1424 = "UI_1424";
    public static readonly string DEF_NAME_UI_1425 = "UI_1425";
    public static readonly string DEF_NAME_UI_1429 = "UI_1429";
    public static readonly string DEF_NAME_UI_1435 = "UI_1435";
    public static readonly string DEF_NAME_UI_1838 = "UI_1838";
    public static readonly string DEF_NAME_UI_1437 = "UI_1437";
    public static readonly string DEF_NAME_UI_1447 = "UI_1447";
    public static readonly string DEF_NAME_UI_1490 = "UI_1490";
    public static readonly string DEF_NAME_UI_1492 = "UI_1492";
    public static readonly string DEF_NAME_UI_1511 = "UI_1511";
    public static readonly string DEF_NAME_UI_1512 = "UI_1512";
    public static readonly string DEF_NAME_UI_1513 = "UI_1513";
    public static readonly string DEF_NAME_UI_1514 = "UI_1514";
    public static readonly string DEF_NAME_UI_1515 = "UI_1515";
    public static readonly string DEF_NAME_UI_1517 = "UI_1517";
    public static readonly string DEF_NAME_UI_1518 = "UI_1518";
    public static readonly string DEF_NAME_UI_1519 = "UI_1519";
    public static readonly string DEF_NAME_UI_1534 = "UI_1534";
    public static readonly string DEF_NAME_UI_1538 = "UI_1538";
    public static readonly string DEF_NAME_UI_1539 = "UI_1539";
    public static readonly string DEF_NAME_UI_1541 = "UI_1541";
    public static readonly string DEF_NAME_UI_1552 = "UI_1552";
    public static readonly string DEF_NAME_UI_1553 = "UI_1553";
    public static readonly string DEF_NAME_UI_1554 = "UI_1554";
    public static readonly string DEF_NAME_UI_1560 = "UI_1560";
    public static readonly string DEF_NAME_UI_1561 = "UI_1561";
    public static readonly string DEF_NAME_UI_1562 = "UI_1562";
    public static readonly string DEF_NAME_UI_1568 = "UI_1568";
    public static readonly string DEF_NAME_UI_1569 = "UI_1569";
    public static readonly string DEF_NAME_UI_1712 = "UI_1712";
    public static readonly string DEF_NAME_UI_1711 = "UI_1711";
    public static readonly string DEF_NAME_UI_1755 = "UI_1755";
    public static readonly string DEF_NAME_UI_1570 = "UI_1570";
    public static readonly string DEF_NAME_UI_1572 = "UI_1572";
    public static readonly string DEF_NAME_UI_1580 = "UI_1580";
    public static readonly string DEF_NAME_UI_1584 = "UI_1584";
    public static readonly string DEF_NAME_UI_1587 = "UI_1587";
    public static readonly string DEF_NAME_UI_1588 = "UI_1588";
    public static readonly string DEF_NAME_UI_1592 = "UI_1592";
    public static readonly string DEF_NAME_UI_1593 = "UI_1593";
    public static readonly string DEF_NAME_UI_1595 = "UI_1595";
    public static readonly string DEF_NAME_UI_1596 = "UI_1596";
    public static readonly string DEF_NAME_UI_1707 = "UI_1707";
    public static readonly string DEF_NAME_UI_1708 = "UI_1708";
    public static readonly string DEF_NAME_UI_1709 = "UI_1709";
    public static readonly string DEF_NAME_UI_1601 = "UI_1601";
    public static readonly string DEF_NAME_UI_1621 = "UI_1621";
    public static readonly string DEF_NAME_UI_1623 = "UI_1623";
    public static readonly string DEF_NAME_UI_1624 = "UI_1624";
    public static readonly string DEF_NAME_UI_1609 = "UI_1609";
    public static readonly string DEF_NAME_UI_1614 = "UI_1614";
    public static readonly string DEF_NAME_UI_1615 = "UI_1615";
    public static readonly string DEF_NAME_UI_1613 = "UI_1613";
    public static readonly string DEF_NAME_UI_1616 = "UI_1616";
    public static readonly string DEF_NAME_UI_1617 = "UI_1617";
    public static readonly string DEF_NAME_UI_1642 = "UI_1642";
    public static readonly string DEF_NAME_UI_1652 = "UI_1652";
    public static readonly string DEF_NAME_UI_1668 = "UI_1668";
    public static readonly string DEF_NAME_UI_1669 = "UI_1669";
    public static readonly string DEF_NAME_UI_1670 = "UI_1670";
    public static readonly string DEF_NAME_UI_1608 = "UI_1608";
    public static readonly string DEF_NAME_UI_1679 = "UI_1679";
    /// <summary>
    /// The two buff-line fields hold their own names as values.
    /// </summary>
    public static readonly string DEF_NAME_BUFF_LINE_DOWN = "BUFF_LINE_DOWN";
    public static readonly string DEF_NAME_BUFF_LINE_UP = "BUFF_LINE_UP";
    /// <summary>
    /// The exception to the name-equals-value pattern: the field says BUFF_PASSIVE, but the string
    /// is "AE_PASSIVE".
    /// </summary>
    public static readonly string DEF_NAME_BUFF_PASSIVE = "AE_PASSIVE";
    /// <summary>
    /// UI_1155 through UI_1163 form an unbroken run of nine keys, placed after the buff names.
    /// </summary>
    public static readonly string DEF_NAME_UI_1155 = "UI_1155";
    public static readonly string DEF_NAME_UI_1156 = "UI_1156";
    public static readonly string DEF_NAME_UI_1157 = "UI_1157";
    public static readonly string DEF_NAME_UI_1158 = "UI_1158";
    public static readonly string DEF_NAME_UI_1159 = "UI_1159";
    public static readonly string DEF_NAME_UI_1160 = "UI_1160";
    public static readonly string DEF_NAME_UI_1161 = "UI_1161";
    public static readonly string DEF_NAME_UI_1162 = "UI_1162";
    public static readonly string DEF_NAME_UI_1163 = "UI_1163";
    /// <summary>
    /// COMBAT_1 to COMBAT_4 hold BattleField_1008 to BattleField_1011, so the number in each value
    /// is the field's index plus 1007.
    /// </summary>
    public static readonly string DEF_NAME_COMBAT_1 = "BattleField_1008";
    public static readonly string DEF_NAME_COMBAT_2 = "BattleField_1009";
    public static readonly string DEF_NAME_COMBAT_3 = "BattleField_1010";
    public static readonly string DEF_NAME_COMBAT_4 = "BattleField_1011";
    /// <summary>
    /// The Con_ fields give start IDs for the prefixes E, N and H. The Tpos starts are 1, 100000
    /// and 200000, so each of the later two is a round base for its prefix.
    /// </summary>
    public static readonly long Con_E_TposStartID = 1L;
    public static readonly long Con_N_TposStartID = 100000L;
    public static readonly long Con_H_TposStartID = 200000L;
    /// <summary>
    /// The N and H starts equal their default start plus the E start. For N, 10000 + 100 = 10100,
    /// and for H, 100000 + 100 = 100100.
    /// </summary>
    public static readonly long Con_E_NatStartID = 100L;
    public static readonly long Con_N_NatStartID = 10100L;
    public static readonly long Con_H_NatStartID = 100100L;
    /// <summary>
    /// The group starts repeat the Nat starts exactly, so an ID can sit at the same offset from
    /// either base.
    /// </summary>
    public static readonly long Con_E_NatGroupStartID = 100L;
    public static readonly long Con_N_NatGroupStartID = 10100L;
    public static readonly long Con_H_NatGroupStartID = 100100L;
    /// <summary>
    /// No E default field exists; the E starts above are the bare base numbers that these defaults
    /// offset. Con_H_DefaultStartID equals Con_N_TposStartID.
    /// </summary>
    public static readonly long Con_N_DefaultStartID = 10000L;
    public static readonly long Con_H_DefaultStartID = 100000L;
    /// <summary>
    /// The item TIDs are not listed in numeric order: 72048 comes before 72043.
    /// </summary>
    public static readonly long DEF_ITEM_TID_SWEEP = 71033L;
    public static readonly long DEF_ITEM_TID_TRANS_CMD = 71034L;
    public static readonly long DEF_ITEM_TID_TACTICS_MONEY = 71036L;
    public static readonly long DEF_ITEM_TID_NORMAL_CHANCE = 72041L;
    public static readonly long DEF_ITEM_TID_REVIVE = 72048L;
    public static readonly long DEF_ITEM_TID_FSPIRIT = 72043L;
    /// <summary>
    /// Counted in minutes, per the MIN suffix. Read from midnight, 780 / 60 = 13 gives 13:00 and
    /// 1260 / 60 = 21 gives 21:00.
    /// </summary>
    public static readonly long DEF_TIME_FREEWAR_AFTERNOON_START_MIN = 780L;
    public static readonly long DEF_TIME_FREEWAR_NIGHT_START_MIN = 1260L;
    public static readonly long DEF_BILLING_TID_SEASON_PACK = 501L;
    public static readonly long DEF_QUEST_TID_TUTORIAL_MOSCHANGE = 106L;
    public static readonly long DEF_QUEST_TID_TUTORIAL_SUMMON = 201L;
    /// <summary>
    /// The summon entry is 9 while the champion TID is 3950304; the two belong to separate ID
    /// ranges.
    /// </summary>
    public static readonly long DEF_CHAMPSUMMON_TID_TUTORIAL_SUMMON = 9L;
    public static readonly long DEF_CHAMP_TID_TUTORIAL_SUMMON = 3950304L;
    /// <summary>
    /// Each of these holds the number in its field name, 41 and 75.
    /// </summary>
    public static readonly long DEF_MOS_TID_TUTORIAL_MOS041 = 41L;
    public static readonly long DEF_MOS_TID_TUTORIAL_MOS075 = 75L;
}
