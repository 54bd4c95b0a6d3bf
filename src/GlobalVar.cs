/*
 * Holds client-wide settings and fixed game numbers, plus a per-player table mapping variable ids
 * to long values. The lazily created Instance singleton owns that table: UpdateMyVar and
 * UpdateMyVarOne fill it, overwriting keys that already exist; GetMyVar reads from it; PopMyVar
 * reads a value and removes it. Instance methods also read a server-wide value, look up item names
 * in the Item CSV table and compute a compete score. Most remaining members are static readonly
 * numbers grouped by game feature, and a few static fields stay writable at runtime.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using LanvoTra;

public class GlobalVar
{
    /// <summary>
    /// Writable static flag with no initializer, so it starts as false.
    /// </summary>
    public static bool IsActiveDirect;
    /// <summary>
    /// No initializer and no static constructor assigns it, so this value is always 0.
    /// </summary>
    public static readonly long CONST_DOWNLIST_DEFAULT;

    /// <summary>
    /// Created on first access to Instance and never replaced afterwards in this class.
    /// </summary>
    static private GlobalVar _instance;

    /// <summary>
    /// Backing field for WorldChattingGoldUseNotice; it starts as false.
    /// </summary>
    bool _worldchatingGoldUseNotice;

    /// <summary>
    /// Keys and values are boxed longs, so callers must pass long ids; an int key would not match a
    /// stored long key.
    /// </summary>
    public Hashtable varMyDataHashTable = new Hashtable();

    public GlobalVar()
    {
    }

    public static GlobalVar Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GlobalVar();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Adds a new entry or overwrites an existing one, so the table never holds duplicate var ids.
    /// </summary>
    public void UpdateMyVarOne(long var, long value)
    {
        if (varMyDataHashTable.ContainsKey(var))
        {
            varMyDataHashTable[var] = value;
        }
        else
        {
            varMyDataHashTable.Add(var, value);
        }
    }

    public void UpdateMyVar(List<VarDataPair> SourceDataPair, VarOwnerType OwnerType, long OwnerID)
    {
        // Pairs are applied in list order, so when the list repeats a var id, the later pair's
        // value is the one kept.
        for (int i = 0; i < SourceDataPair.Count; i++)
        {
            VarDataPair pair = SourceDataPair[i];
            UpdateMyVarOne(pair.Var, pair.Value);
        }
    }

    /// <summary>
    /// Removes the entry after reading it, so a second pop of the same var returns false with val
    /// set to 0.
    /// </summary>
    public bool PopMyVar(long var, out long val)
    {
        val = 0;
        if (varMyDataHashTable.ContainsKey(var))
        {
            val = (long)varMyDataHashTable[var];
            varMyDataHashTable.Remove(var);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Leaves the entry in place, and a missing var also yields 0, so check the return value to
    /// tell "absent" from a stored 0.
    /// </summary>
    public bool GetMyVar(long var, out long val)
    {
        val = 0;
        if (varMyDataHashTable.ContainsKey(var))
        {
            val = (long)varMyDataHashTable[var];
            return true;
        }
        return false;
    }

    /// <summary>
    /// A server-wide value, read from GlobalInfo by the key's var id.
    /// </summary>
    public static long GLOBAL_AVATAR_INT_VALUE(AccountEnums.eGLOBAL_AVATAR_ENUMS a_Key)
    {
        return LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue((long)a_Key);
    }

    public string GetItemName(long itemID)
    {
        // Resolves the text through CSVDataParser.GetKoreanName, using the ITEM_STRING column of
        // the Item table row whose id is itemID.
        return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", itemID);
    }

    public bool WorldChattingGoldUseNotice
    {
        get { return _worldchatingGoldUseNotice; }
        set { _worldchatingGoldUseNotice = value; }
    }

    /// <summary>
    /// E.g. attack 10000 and defense 10000: each side gives 10000^1.52 / 20000 ≈ 60.11, the sum ≈
    /// 120.23, raised to 0.65 ≈ 22.49, and the result is 22.
    /// </summary>
    public long GetWinnerCompetePoint(float myAttack_power, float targetDef_power)
    {
        float myPoint = Mathf.Pow(myAttack_power, 1.52f) / 20000f;
        float targetPoint = Mathf.Pow(targetDef_power, 1.52f) / 20000f;
        float total = Mathf.Pow(myPoint + targetPoint, 0.65f);
        // The result never drops below 10, e.g. when both powers are 0; the cast to long drops any
        // fraction rather than rounding.
        return (long)Mathf.Max(total, 10f);
    }

    // 전투 타입 선택
    public static int BattleCharacterOption = 2;

    // 새 NPC 좌표 시스템 On/Off
    public static bool IsActiveNewPosSystem = true;

    // 특수한 의미를 가지는 값
    public static readonly long ErrorValue = -123123123;
    public static readonly long NonSelectedValue = -1;

    public static readonly long CONST_FORCE_GAIN_TAX_TIMLINE_NUMBER = 111;


    #region Building Structure
    // 건물 관련
    public static readonly long CONST_GAINTAX_MAX = 15;
    
    // 명령 관련
    public static readonly long CONST_ORDER_MAX = 30;

    // 자택징집 관련
    public static readonly long CONST_SELF_CALLUP_MAX = 10;

    // 자택관련
    public static readonly long PrivateHouseBID_Start = 12;
    public static readonly long PrivateHouseBID_End = 20;

    // 버프 최대 표시 갯수
    public static readonly long MaxBuffShowSize = 24;

    //회유사 사원(임시로 하나의 동일한 테이블 사용)
    public static readonly long TempleBuildingTID = 1001;
    // 니케상점(임시로 하나의 동일한 테이블 사용)
    public static readonly long NikeShopBuildingGID = 13000;
    // 루시시원(임시로 하나의 동일한 테이블 사용)
    public static readonly long LucyTempleBuildingGID = 3000;
 
    // 건물조직 정보 2014-05-30 추가
    // 본성 ID
	public static readonly long MainBuildingID = 1;
    // 훈련소 ID
	public static readonly long TrainingBuildingID = 3;
    // 징병소 ID
    public static readonly long CallUPBuildingID = 4;
    // 양조장 ID
	public static readonly long CONST_Bread_BID = 5;
    // 대장간 ID
	public static readonly long CONST_IronStorage_BID = 6;
    // 은행 ID
	public static readonly long AccountHall_BID = 11;
    // 창고 ID
	public static readonly long StoreBuildingID = 2;
    // 객점 ID
	public static readonly long TavernBuildingID = 7;
	
	//건물 최대 레벨
	public static readonly long MaxBuildingLv = 99;




    #endregion


    #region Command relation

    public static readonly long Construct_TimeLine_UNIQUEID = 40;
    public static readonly long GainTax_TimeLine_UNIQUEID = 10;
    public static readonly long Training_TimeLine_UNIQUEID = 20;
    public static readonly long FameTraining_TimeLine_UNIQUEID = 120;
    public static readonly long Strengthen_TimeLine_UNIQUEID = 50;
    
    public static readonly long SELFCALLUP_TimeLine_UNIQUEID = 130;
    
    public static readonly long Farm_TimeLine_UNIQUEID = 140;
    public static readonly long Silver_TimeLine_UNIQUEID = 150;
    public static readonly long Iron_TimeLine_UNIQUEID = 160;
    public static readonly long Order_TimeLine_UNIQUEID = 30;

    //양식 1개당 훈련에잡아먹는 병사
    public static readonly long CONST_FOODTOTROOPS = 30;
    // 훈련에 필요한 기본 시간
    public static readonly long CONST_TRAINING_TIME = 21600; //6시간.

    //선술집에 필요한 ID
    public static readonly long COMMAND_ID_TAVERN = 81;
    // 자택징집에 필요한 ID
    public static readonly long COMMAND_ID_SELFCALLUP = 131;
    //지원사(NPC) 소환에 필요한 ID
    public static readonly long COMMAND_ID_SUMMONSUPPLYNPC = 171;
    //  등용명령의 최대 범위
	public static readonly long MAX_PUBLIC_OFFICE = 41;




    #endregion
    /// <summary>
    /// Unlike the constants around it, this is an instance field, so it is read through
    /// GlobalVar.Instance.
    /// </summary>
    public readonly long TempOtherUserNationID = 50000;

    #region User relation

    // 플레이어 국가
    public static readonly long CONST_PLAYERNATIONID = 1;
    public static readonly long CONST_OTHERNATIONID = 2;
	
	//가상 아이템 슬롯을 사용하기 위한 명령 ID
	public static readonly long TEMP_COMMAND_ID_ITEMSLOT = 100001;
	
	// 우편 유저 유효기간
	public static readonly long CONST_MAIL_DAELINE = 10;
	
	// 객점 슬롯 상수
	public static readonly long CONST_MaxTavernSlot = 4;
	/// <summary>
	/// Paired with CONST_MaxTavernSlot, giving a tavern slot range of 2 to 4.
	/// </summary>
	public static readonly long CONST_MinTavernSlot = 2;
	

    // GM
    // 유저에게 지급 가능한 최대치 설정
    public static readonly long GM_USER_ADDMAX_GOLD = 200;
    public static readonly long GM_USER_ADDMAX_ORDER = 10;
    public static readonly long GM_USER_ADDMAX_SILVER = 30000;

    public static readonly long GM_USER_CHAT_BLOCK = 1;				// 채팅 차단
    public static readonly long GM_USER_CHAT_FREE = 2;				// 차단 해제
    public static readonly long GM_USER_CHAT_MAX = 60;			 	// 60분 차단

    #endregion


    #region Per MOS Power Constant 

    public static readonly long CONST_MOSTYPE_ATTACK = 1;	// 공격명
    public static readonly long CONST_MOSTYPE_TRICK = 2;	// 책략명
    public static readonly long CONST_MOSTYPE_MIX = 3;		// 혼합명

    #endregion 

    #region Scenario
    // 시나리오 Type에 대한 UI 표시
    public static readonly long CONST_SECNARIO_SPRITE_MARGIN = 36;
    #endregion

    #region 훈련
    // 최대 훈련 슬롯
    public static readonly long CONST_MAX_TRAINING_SLOT = 4;

    // 출병시 가용할 수 있는 최대 보조 부대 갯수
    public static readonly long CONST_MAX_VASSAL_COUNT = 5;

    // 수비병사 보너스 ( 100 시장조사 1 수비병사 )
    public static readonly long CONST_GLD_REQ_SILVER = 10000;

    // 명성 보너스 ( 1000 시장조사 10 명성 )
    public static readonly long CONST_GLD_REQ_FAME = 1000;

    #endregion

    #region 국가
    public static readonly long CONST_COUNTRY_YUI = 1;
    public static readonly long CONST_COUNTRY_CHOC = 2;
    public static readonly long CONST_COUNTRY_O = 3;
    public static readonly long CONST_COUNTRY_Share = 4;
    #endregion

    #region 다이얼로그 채팅관련
    public static readonly long CONST_CHATTING_CHANGEDHEIGHT = 100;
    public static readonly long CONST_CHATTING_CHANGEDHEIGHT_SmartPhone = 200;
    #endregion

    #region 유대도 관련 
    public static readonly long CONST_MAX_BALLIDOMCOUNT = 6;
    // 1000번부터 3천번 까지
    public static readonly long CONST_START_DISPOSITIONBUFF = 1000;
    public static readonly long CONST_END_DISPOSITIONBUFF = 3000;
    public static readonly long CONST_MAX_PRESENTCOUNT = 14;
    #endregion

    #region 국가 버프 관련 
    public static readonly long CONST_MAX_COUNTRYSILVERBUFF = 100;
    #endregion


    #region 탭 관련 
    public static readonly long CONST_TABPADDING_NORMAL = 24;
    public static readonly long CONST_TABPADDING_ACTIVE = 16;
    #endregion

    #region 전적비 관련 
    public static readonly long CONST_MAX_COMPETE_RETURNCOUNT = 10;
    public static readonly long CONST_MAX_COMPETE_USERCOUNT = 5;
    #endregion

    #region 상단랭킹 관련 
    public static readonly long CONST_MAX_GUILD_RANKCOUNT = 50;
    #endregion

    #region 교역 관련 
    public static readonly long CONST_TRADESLOT_DEFAULT = 2;

    // 1회당 습득 금액.
    public static readonly long CONST_DUNBONUS_SILVER = 3;
    #endregion

    #region 멀티셀렉트 관련 임시 추가
    public static readonly long CONST_MULTISELECT_MAXCOUNT = 10;
    #endregion

    #region 튜토리얼 관련 
    // 튜토리얼 상단 보타주 퀘스트로 그 위치에 가짜 임시 퀘스트를 띄워준다.
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_LE = 91000;
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_LW = 92000;
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_LS = 93000;
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_LN = 94000;
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_RE = 95000;
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_RW = 96000;
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_RS = 97000;
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_RN = 98000;

    // 튜토리얼 아닌것에 대한 내용
    public static readonly long CONST_TUTORIAL_TEMPQUESTID_NON;

    // 부족병사에 대한 내용
    public static readonly long CONST_LACKTROOPS_SCENARIO = 1;
    public static readonly long CONST_LACKTROOPS_RESOURCE = 2;
    public static readonly long CONST_LACKTROOPS_USERRESOURCE = 3;
    public static readonly long CONST_LACKTROOPS_COMPETE = 4;
    public static readonly long CONST_LACKTROOPS_USERATTACK = 5;
    public static readonly long CONST_LACKTROOPS_MAILUSERATTACK = 6;
    public static readonly long CONST_LACKTROOPS_SUBJECTUSERATTACK = 7;
    #endregion

    #region 교별사용 항아리
    // 60028로 항아리 대체 후 2014.10.01 더이상 사용하지 않음.
    public static readonly long CONST_CHANGED_ITEMID = 50043;
    #endregion

    #region 
    // 길드원 버프ID
    public static readonly long CONST_GUILDMEMBER_BUFFID = 40071;
    #endregion

    #region 보석 관련
    public static readonly long CONST_REQGEM_ITEMID = 60019;
    #endregion

    #region 교역 할인권 관련
    // 교역 할인권은 아이템의 BUFF + 40000을 해준다.
    public static readonly long CONST_TRADEDISCOUNT_ITEMID = 51057;
    #endregion

    #region 수굴함 관련.
    public static readonly long CONST_SILVERBOX_01 = 52115;
    public static readonly long CONST_SILVERBOX_02 = 52116;
    public static readonly long CONST_SILVERBOX_03 = 52219;
    public static readonly long CONST_SILVERBOX_04 = 52220;
    public static readonly long CONST_SILVERBOX_05 = 52223;
    public static readonly long CONST_SILVERBOX_06 = 52227;
    #endregion


    public static readonly long CONST_JACKPOT_SILVER_ONE = 500000;
    public static readonly long CONST_JACKPOT_SILVER_TWO = 1300000;

    public static readonly int CONST_FONTSIZE_SMALL = 29;
    
    public static readonly int CONST_FONTSIZE_ONE = 45;
    /// <summary>
    /// Goes with CONST_FONTSIZE_ONE; the _TWO values below form the matching set for
    /// CONST_FONTSIZE_TWO, and CONST_FONTSIZE_THREE has no move values.
    /// </summary>
    public static readonly float CONST_MOVEPIXELX_ONE = 0.5f;
    public static readonly float CONST_MOVEPIXELY_ONE = 0.45f;
    
    public static readonly int CONST_FONTSIZE_TWO = 70;
    public static readonly float CONST_MOVEPIXELX_TWO = 0.6f;
    public static readonly float CONST_MOVEPIXELY_TWO = 0.6f;
    public static readonly int CONST_FONTSIZE_THREE = 62;
    
    public static readonly long CONST_IRON_ITEMID = 60031;
    /// <summary>
    /// These four limits double at each step: 64, 128, 256, 512.
    /// </summary>
    public static readonly int CONST_CHATBUILDER_MINLENGTH = 64;
    public static readonly int CONST_CHATBUILDER_MAXLENGTH = 128;
    public static readonly int CONST_CHATBUILDERLAGE_MAXLENGTH = 256;
    public static readonly int CONST_CHATBUILDERLAGE_MAXLENGTH_2 = 512;

    #region 귀족 던전 관련
    public static readonly long CONST_GDUNGEON_TROOPS_START = 35001;
    public static readonly long CONST_GDUNGEON_BUFFID_01 = 11;
    public static readonly long CONST_GDUNGEON_BUFFID_02 = 12;
    public static readonly long CONST_GDUNGEON_BUFFID_03 = 13;
    #endregion

    #region String Table 관련
    /// <summary>
    /// This is the literal four-letter text "NULL", not a null reference, so it only matches table
    /// cells holding that word.
    /// </summary>
    public static readonly string CONST_STR_NULL = "NULL";
    #endregion

    #region Unity Char Define 관련
    /// <summary>
    /// A one-character string, not a char.
    /// </summary>
    public static readonly string UNITY_SPLITTER = "|";
    #endregion

    #region 가챠 관련

    public static readonly long CONST_FIRSTRECHARGE_RATE = 2; // 가챠 첫 충전 보상 배율	
    public static readonly float CONST_GABGAIN_ACCRATE = 0.3f;// 가챠 클라 UI용
    
    public static readonly long CONST_GABLD_NEW_BUFFID = 40072; // 안전금고
    public static readonly long CONST_GABLD_NEW_RATE = 5;	   // 시장조사 증가 배율

    public static readonly long CONST_MAX_ORDER_PLAYLEFTCOUNT_02 = 20;	// 명령 플레이시 본성 성공 및 건물 실패 명령 플레이 가능 횟수, 2014.01.21 기획팀 변경
    public static readonly long CONST_REQ_ORDER_GOLD = 10; // 명령에 10보석
    
    public static readonly long CONST_ONLY_MILEAGE_ITEM  = 60061; // 마일리지 구입가능 물품
    #endregion

    #region 축산소
    public static readonly long CONST_RANCH_ITEMID = 60071;
    #endregion

    #region 세탁소
    public static readonly long CONST_LAUNDRY_ITEMID = 60073;
    #endregion

    #region 침공하는 NationID

    // 1. 부족 - 3005, 2. 중원 - 3004, 3. 폴리아니 - 3003  -> 기획팀 TB_NATION 테이블
    public static readonly long CONST_RAID_NATIONID = 3005;
    #endregion


    #region UI
    // 입력컨트롤 최대 입력가능 개수
    public static readonly int CONST_MOBAGE_MAXINPUT = 6;
    public static readonly int CONST_DEFAULT_MAXINPUT = 8;
    #endregion

    #region 건설&연구 관련
    public static readonly long CONST_BUILDUP_ONCE_MAXLEVEL = 10;		// 한번에 오를 수 있는 건설 Max Level
    public static readonly long CONST_SKILLUP_ONCE_MAXLEVEL = 9;		// 한번에 오를 수 있는 연구 Max Level
    #endregion

    #region 서버 동기화 관련
    public static readonly float CONST_MeleeAttack_ReadyTimeDiff = 0.5f;    // 근거리는 공격준비 0.5초 빠르게
    public static readonly float CONST_RangeAttack_ReadyTimeDiff = 0.5f;    // 원거리는 공격준비 0.5초 빠르게
    #endregion
    #region 교역 관련
    /// <summary>
    /// Pairs with the next value as a time step in seconds and a maximum count of requests.
    /// </summary>
    public static readonly long CONST_REQTIMEOUT_TERM_TRADE = 3;    // 교역신청 3초간격
    public static readonly long CONST_REQTIMEOUT_TIMES_TRADE = 10;   // 교역신청 10회 횟수제한
    #endregion
}
