
/// <summary>
/// Static settings for one building type, one per row of TBL_BldBasic, keyed by TID. The move,
/// initial-create, store-show and removal settings are stored as long values. BLD_BASIC_REPEAT_NUM
/// defaults to 1. Both RESTRIC_TYPE fields default to -1, which lies outside their listed codes (1
/// village first, 2 whole city). The two string fields default to empty instead of null, so a row
/// that omits them still yields non-null values. CREQ fields hold construction costs and UREQ
/// fields hold upgrade costs, each as silver, gold, honor, and one item ID with its count. Effect
/// and sound IDs come in pairs for summoning, landing after summoning, drag selection, removal,
/// upgrade, moving onto a valid spot and dropping onto a valid spot.
/// </summary>
public class CSBuildingBasic
{
    /// <summary>
    /// TBL_BldBasic TID
    /// </summary>
    public long TID;
    /// <summary>
    /// 건물 이름
    /// </summary>
    public long BLD_BASIC_NAME;
    /// <summary>
    /// 건물 그룹 아이디
    /// </summary>
    public long BLD_BASIC_GID;
    /// <summary>
    /// 건물 3d 블록 모델 리소스
    /// </summary>
    public string BLD_BASIC_3D_MODEL = string.Empty;
    /// <summary>
    /// 건물 이동 여부
    /// </summary>
    public long BLD_BASIC_ISMOVE;
    /// <summary>
    /// 건물 초기 세팅 여부
    /// </summary>
    public long BLD_INIT_CREATE;
    /// <summary>
    /// 건설 목록 UI여부
    /// </summary>
    public long BLD_STORE_SHOW;
    /// <summary>
    /// 건물 반복 가능 
    /// </summary>
    public long BLD_BASIC_REPEAT_NUM = 1;
    /// <summary>
    /// 건설 위치 조건(1:마을우선 2:도시전역)
    /// </summary>
    public long BLD_BASIC_RESTRIC_TYPE_1 = -1;
    /// <summary>
    /// 건설 위치 조건(1)
    /// </summary>
    public long BLD_BASIC_RESTRIC_TYPE_1_VAL_1;
    /// <summary>
    /// 건설 위치 조건(2)
    /// </summary>
    public long BLD_BASIC_RESTRIC_TYPE_1_VAL_2;
    /// <summary>
    /// 건설 위치 조건(1:마을우선 2:도시전역) , 자원 건물(1:농장 2:광산 3:목장 4:전초 5:용기술)
    /// </summary>
    public long BLD_BASIC_RESTRIC_TYPE_2 = -1;
    /// <summary>
    /// 건설 위치 조건(1)
    /// </summary>
    public long BLD_BASIC_RESTRIC_TYPE_2_VAL_1;
    /// <summary>
    /// 건설 위치 조건(2)
    /// </summary>
    public long BLD_BASIC_RESTRIC_TYPE_2_VAL_2;
    /// <summary>
    /// 건설 조건 COST 화폐 실버
    /// </summary>
    public long BLD_BASIC_CREQ_SILVER;
    /// <summary>
    /// 건설 조건 COST 화폐 골드
    /// </summary>
    public long BLD_BASIC_CREQ_GOLD;
    /// <summary>
    /// 건설 조건 COST 화폐 명예
    /// </summary>
    public long BLD_BASIC_CREQ_HONOR;
    /// <summary>
    /// 건설 조건 COST 아이템 아이디
    /// </summary>
    public long BLD_BASIC_CREQ_ITEMID;
    /// <summary>
    /// 건설 조건 COST 아이템 갯수
    /// </summary>
    public long BLD_BASIC_CREQ_ITEMNUM;
    /// <summary>
    /// 건물 업그래이드 조건 COST 화폐 실버
    /// </summary>
    public long BLD_BASIC_UREQ_SILVER;
    /// <summary>
    /// 건물 업그래이드 조건 COST 화폐 골드
    /// </summary>
    public long BLD_BASIC_UREQ_GOLD;
    /// <summary>
    /// 건물 업그래이드 조건 COST 화폐 명예
    /// </summary>
    public long BLD_BASIC_UREQ_HONOR;
    /// <summary>
    /// 건물 업그래이드 조건 COST 아이템 아이디
    /// </summary>
    public long BLD_BASIC_UREQ_ITEMID;
    /// <summary>
    /// 건물 업그래이드 조건 COST 아이템 갯수
    /// </summary>
    public long BLD_BASIC_UREQ_ITEMNUM;
    /// <summary>
    /// 건물 제거 가능 여부
    /// </summary>
    public long BLD_BASIC_ISREMOVAL;
    /// <summary>
    /// 3d 건물 평지에서 솟아 나는 동안 뿌리는 Mobile 이펙트 아이디
    /// </summary>
    public long BLD_BASIC_SUMMON_EFFECT;
    /// <summary>
    /// 3d 건물 평지에서 솟아 나는 동안 뿌리는 Mobile 이펙트 아이디의 사운드 아이디
    /// </summary>
    public long BLD_BASIC_SUMMON_SOUND;
    /// <summary>
    /// 3d 건물 평지에서 솟아 났을때 땅에 뿌리는 Mobile 이펙트 아이디
    /// </summary>
    public long BLD_BASIC_SUMMON_LANDING_EFFECT;
    /// <summary>
    /// 3d 건물 평지에서 솟아 났을때 땅에 뿌리는 Mobile 이펙트 아이디의 사운드 아이디
    /// </summary>
    public long BLD_BASIC_SUMMON_LANDING_SOUND;
    /// <summary>
    /// 3d 건물 드래그시 플레이 되는 이펙트 아이디
    /// </summary>
    public long BLD_BASIC_SELECT_EFFECT;
    /// <summary>
    /// 3d 건물 드래그시 플레이 되는 이펙트 아이디의 사운드 아이디
    /// </summary>
    public long BLD_BASIC_SELECT_SOUND;
    /// <summary>
    /// 3d 건물 파괴시 플레이 되는 이펙트 아이디
    /// </summary>
    public long BLD_BASIC_REMOVE_EFFECT;
    /// <summary>
    /// 3d 건물 파괴시 플레이 되는 이펙트 아이디의 사운드 아이디
    /// </summary>
    public long BLD_BASIC_REMOVE_SOUND;
    /// <summary>
    /// 3d 건물 업그래이드시 플레이 되는 이펙트 아이디
    /// </summary>
    public long BLD_BASIC_UPGRADE_EFFECT;
    /// <summary>
    /// 3d 건물  업그래이드시 플레이 되는 이펙트 아이디의 사운드 아이디
    /// </summary>
    public long BLD_BASIC_UPGRADE_SOUND;
    /// <summary>
    /// 3d 건물 이동가능 자리에 올려 놓았을때 플레이 되는 이펙트 아이디
    /// </summary>
    public long BLD_BASIC_MOVE_EFFECT;
    /// <summary>
    /// 3d 건물 이동가능 자리에 올려 놓았을때 플레이 되는 이펙트 아이디의 사운드 아이디
    /// </summary>
    public long BLD_BASIC_MOVE_SOUND;
    /// <summary>
    /// 3d 건물 설치 가능자리에서 드랍시 플레이 되는 이펙트 아이디
    /// </summary>
    public long BLD_BASIC_LANDING_EFFECT;
    /// <summary>
    /// 3d 건물 설치 가능자리에서 드랍시 플레이 되는 이펙트 아이디의 사운드 아이디
    /// </summary>
    public long BLD_BASIC_LANDING_SOUND;
    /// <summary>
    /// UI 건물 아이콘 리소스(1)
    /// </summary>
    public string BLD_BASIC_ICON = string.Empty;
}
