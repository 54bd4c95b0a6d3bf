/*
 * Caches game lookup data in one Unity object that is kept across scene loads. The Init_ methods
 * either read tables through CSVDataParser or take values from callers, and they fill the
 * dictionaries and lists below. The Get and Is methods then read that data back. Nothing is loaded
 * lazily, so each Init_ or Set method must run before the getters that depend on it; otherwise
 * those getters return their miss value (0, null, an empty list or CSReadOnly.DEF_INIT_VALUE).
 * Most getters return the stored collections themselves rather than copies. GetNextTroopsTID and
 * FindTroopsAdviceSameGroup query tables directly on every call, and the new-item and
 * new-commander flags are runtime state changed through their Set, Remove and Update methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CSDicDataManager : TSingleton<CSDicDataManager> {
    #region >>> Member variables definition block... >>>
    /// <summary>
    /// 쉬운 국가 ID 리스트
    /// </summary>
    private List<long> m_EasyNationList = new List<long>();
    /// <summary>
    /// 국가 그룹 ID, 국가 ID 리스트
    /// </summary>
    private Dictionary<long, List<long>> m_dicNationGID = new Dictionary<long, List<long>>();
    /// <summary>
    /// 시스템 메시지 ID, 시스템 프리팹 이름
    /// </summary>
    private Dictionary<long, string> m_dicMessageID = new Dictionary<long, string>();
    /// <summary>
    /// 제조소 제작품 ID 리스트
    /// </summary>
    private List<long> m_listFabricationID = new List<long>();
    /// <summary>
    /// UIOpenList에 접근 할 수 있는 UI 이름들
    /// </summary>
    private List<string> m_OpenUIListName = new List<string>();
    /// <summary>
    /// 별자리 GID 리스트
    /// </summary>
    private List<long> m_ConstellationGIDList = new List<long>();
    /// <summary>
    /// 국가 성문 이름과 위치
    /// </summary>
    private Dictionary<long, Vector3> m_DicBuildingNamePos = new Dictionary<long, Vector3>();
    /// <summary>
    /// 부대 조언 룰 세팅
    /// </summary>
    private Dictionary<long, Dictionary<long, long>> m_DicTroopsAdvice = new Dictionary<long, Dictionary<long, long>>();
    /// <summary>
    /// 도시별 시나리오 미션
    /// </summary>
    private Dictionary<long, long> m_DicScenarioMission = new Dictionary<long, long>();
    /// <summary>
    /// Slot numbers 1 through 8, appended by Init_DailyDungeonDic; they are also the keys of
    /// mSubListMap.
    /// </summary>
    private List<long> mDailyDungeonList = new List<long>();
    /// <summary>
    /// Maps a daily dungeon slot number to the IDs of type-4 nations whose NAT_INIT_TYPE names that
    /// slot.
    /// </summary>
    private Dictionary<long, List<long>> mSubListMap = new Dictionary<long, List<long>>();
    /// <summary>
    /// Maps a type-4 nation ID to the list that GetColumnSameList returns for TroopsPosition's
    /// TPOS_NAT column with that nation's key.
    /// </summary>
    private Dictionary<long, List<long>> mTroopsListMap = new Dictionary<long, List<long>>();
    /// <summary>
    /// 기존 교관스킬의 종류를 미리 저장해 놨음 (Skill_GetActive 테이블을 이용함) => 출력 때마다 VS type의 UID(GASK_TYPE) 리스트를 뽑아오지 말고 미리 이렇게 저장해 놓자...
    /// </summary>
    private Dictionary<long, List<long>> m_DicCMDSkill = new Dictionary<long, List<long>>();
    /// <summary>
    /// 사운드 이름의 인덱스
    /// </summary>
    private Dictionary<string, long> m_DicSoundIndex = new Dictionary<string, long>();
    /// <summary>
    /// 특성별 특수 미션 리스트
    /// </summary>
    private Dictionary<long, List<long>> m_DicSpecialMissionGID = new Dictionary<long, List<long>>();
    /// <summary>
    /// 툴팁 출력 컨트롤의 TID
    /// </summary>
    private Dictionary<string, Dictionary<string, long>> m_DicTooltipControl = new Dictionary<string, Dictionary<string, long>>();
    /// <summary>
    /// 새로운 제품이 있는 경우
    /// </summary>
    private Dictionary<long, bool> m_DicNewItem = new Dictionary<long, bool>();
    /// <summary>
    /// 교관에게 새로운 업그레이드 기회가 생겼을 경우
    /// </summary>
    private Dictionary<long, bool> m_DicNewCommander = new Dictionary<long, bool>();
    /// <summary>
    /// 퀘스트 메시지 미리 다 알려줌
    /// </summary>
    private Dictionary<long, List<long>> m_DicQuestMessageGID = new Dictionary<long, List<long>>();
    /// <summary>
    /// 다시보기 TID 미리 다 알려줌
    /// </summary>
    private Dictionary<long, Dictionary<long, List<long>>> m_DicReplayTID = new Dictionary<long, Dictionary<long, List<long>>>();
    #endregion

    #region >>> BaseObject & Override Method >>>
    /// <summary>
    /// Each copy counts every loaded CSDicDataManager. A copy that wakes while another already
    /// exists destroys its whole GameObject. The survivor is kept across scene loads, so the cached
    /// tables outlive scene changes.
    /// </summary>
    protected override void Awake() {
        if(FindObjectsOfType<CSDicDataManager>().Length > 1) {
            Destroy(this.gameObject);
        }
        else {
            DontDestroyOnLoad(this.gameObject);
        }
    }
    #endregion

    #region >>> Init Method >>>
    /// <summary>
    /// Walks every Mission row and keeps one mission per nation, for missions whose goal passes the
    /// filter below. The nation is found through the goal's troops position. GetQuestIDInNation
    /// returns 0 for every nation until this has run.
    /// </summary>
    public void Init_ScenarioMissionDic()
    {
        var tMissionTable = CSVDataParser.Instance.GetCSVTable("Mission");

        if(tMissionTable != null)
        {
            var tMissionKeyList = tMissionTable.GetKeyList();
            for(int i = 0, max = tMissionKeyList.Count; i < max; ++i)
            {
                string tKey = tMissionKeyList[i];
                // The goal ID is read from the table named by Const_Mission, using the row key
                // taken from the Mission table, so rows are matched by the same key string in
                // both.
                long tGoalID = CSVDataParser.Instance.GetCSVIntData(LanvoTra.PlayerData.Nation.Const_Mission, "MISSION_GOAL", tKey);

                long tGoalType = CSVDataParser.Instance.GetCSVIntData("QuestGoal", "QUEST_GOAL_TYPE", tGoalID);
                long tTroopsTID = CSVDataParser.Instance.GetCSVIntData("QuestGoal", "QUEST_GOAL_TROOPS_ID", tGoalID);

                // All three tests must pass: a goal ID above 20000, a goal type of 1225 and a
                // positive troops position. Any other row is skipped.
                if(tGoalID > 20000L && tGoalType == 1225L && tTroopsTID > 0L)
                {
                    long tNationID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", tTroopsTID);
                    // long.Parse throws on a key that is not a plain integer.
                    long tQuestID = long.Parse(tKey);

                    // When several missions point at one nation, the later row in key order
                    // replaces the earlier one.
                    if(m_DicScenarioMission.ContainsKey(tNationID))
                        m_DicScenarioMission[tNationID] = tQuestID;
                    else
                        m_DicScenarioMission.Add(tNationID, tQuestID);
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for a nation with no stored mission, so a miss can't be told apart from a stored
    /// quest ID of 0.
    /// </summary>
    public long GetQuestIDInNation(long nationTID) {
        long result = 0L;
        if(m_DicScenarioMission.ContainsKey(nationTID)) {
            result = m_DicScenarioMission[nationTID];
        }
        return result;
    }

    /// <summary>
    /// Builds the two-level advice map. TPADV_TYPE is the outer key, TPADV_SKILL_ID is the inner
    /// key, and the row's own key, converted by CSVStream.GetInt, is the stored value.
    /// </summary>
    public void Init_TroopsAdviceSettings() {
        LanvoTra.CSVStream tCSVStream = CSVDataParser.Instance.GetCSVTable("TroopsAdvice");
        if(tCSVStream != null) {
            var tKeyList = tCSVStream.GetKeyList();
            for(int i = 0, max = tKeyList.Count; i < max; ++i) {
                string tKey = tKeyList[i];
                long tType = tCSVStream.GetIntData(tKey, "TPADV_TYPE");
                long tSkillID = tCSVStream.GetIntData(tKey, "TPADV_SKILL_ID");
                long tTroopsTID = LanvoTra.CSVStream.GetInt(tKey);

                OnAdd_TroopsAdviceSettings(tType, tSkillID, tTroopsTID);
            }
        }
    }

    /// <summary>
    /// Yields 0 when either level is missing. Both levels are checked before the indexer is used,
    /// so no exception is thrown.
    /// </summary>
    public long GetTroopsAdviceTID(long a_Key, long a_SubKey) {
        long gid = 0;
        if(m_DicTroopsAdvice.ContainsKey(a_Key) && m_DicTroopsAdvice[a_Key].ContainsKey(a_SubKey)) {
            gid = m_DicTroopsAdvice[a_Key][a_SubKey];
        }
        return gid;
    }

    /// <summary>
    /// Looks for an advice entry in the same group as a_SubKey rather than an exact match. Outer
    /// key 1 compares Skill_Active ASK_DIVID values. Outer key 2 compares IDs rounded down to a
    /// multiple of ten, so 1237 and 1231 both give 1230 and match. Any other outer key leaves both
    /// IDs at 0 and never matches. The first hit in dictionary order is returned, else 0.
    /// </summary>
    public long FindTroopsAdviceSameGroup(long a_SubKey) {
        long gid = 0;
        var tKeyList = new List<long>(m_DicTroopsAdvice.Keys);
        for(int i = 0; i < tKeyList.Count; ++i) {
            long tKey = tKeyList[i];
            long tID = 0L;
            if(tKey == 1L) {
                tID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIVID", a_SubKey);
            }
            else if(tKey == 2L) {
                tID = a_SubKey - (a_SubKey % 10L);
            }
            foreach(var tSubKey in m_DicTroopsAdvice[tKey].Keys) {
                long tSubID = 0L;
                if(tKey == 1L) {
                    tSubID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIVID", tSubKey);
                }
                else if(tKey == 2L) {
                    tSubID = tSubKey - (tSubKey % 10L);
                }
                // The tSubID > 0 test stops an entry with no group (a lookup result of 0, or an ID
                // below 10) from matching an a_SubKey that also has none.
                if(tSubID > 0L && tID == tSubID) {
                    gid = m_DicTroopsAdvice[tKey][tSubKey];
                    break;
                }
            }

            // The inner break only leaves the foreach; this check ends the outer loop as well.
            if(gid > 0L) {
                break;
            }
        }
        return gid;
    }

    /// <summary>
    /// Inserts or replaces on both levels, so a repeated type and skill pair keeps the value from
    /// the last row read.
    /// </summary>
    private void OnAdd_TroopsAdviceSettings(long a_Key, long a_SubKey, long a_SubVal) {
        if(m_DicTroopsAdvice.ContainsKey(a_Key)) {
            if(m_DicTroopsAdvice[a_Key].ContainsKey(a_SubKey)) {
                m_DicTroopsAdvice[a_Key][a_SubKey] = a_SubVal;
            }
            else {
                m_DicTroopsAdvice[a_Key].Add(a_SubKey, a_SubVal);
            }
        }
        else {
            var tTroopsInfo = new Dictionary<long, long>();
            tTroopsInfo.Add(a_SubKey, a_SubVal);
            m_DicTroopsAdvice.Add(a_Key, tTroopsInfo);
        }
    }

    /// <summary>
    /// Groups nation IDs by NAT_INDEX. Each list holds its nations in table key order.
    /// </summary>
    public void Init_NationGroupSettings() {
        LanvoTra.CSVStream tCSVStream = CSVDataParser.Instance.GetCSVTable("Nation");
        if(tCSVStream != null) {
            var tKeyList = tCSVStream.GetKeyList();
            for(int i = 0, max = tKeyList.Count; i < max; ++i) {
                string tKey = tKeyList[i];
                long tNationID = LanvoTra.CSVStream.GetInt(tKey);
                long tGID = tCSVStream.GetIntData(tKey, "NAT_INDEX");
                if(m_dicNationGID.ContainsKey(tGID)) {
                    m_dicNationGID[tGID].Add(tNationID);
                }
                else {
                    var tNationIDList = new List<long>();
                    tNationIDList.Add(tNationID);
                    m_dicNationGID.Add(tGID, tNationIDList);
                }
            }
        }
    }

    /// <summary>
    /// Keeps the list free of duplicates. A repeat is ignored and is logged only when
    /// CSUtils.IsDebug() is true. List.Contains makes each call linear in the list size.
    /// </summary>
    public void Init_EasyNation(long a_NationID) {
        if(!m_EasyNationList.Contains(a_NationID)) {
            m_EasyNationList.Add(a_NationID);
        }
        else {
            if(CSUtils.IsDebug()) {
                Debug.LogError("The same key already exists : [ " + a_NationID + " ]");
            }
        }
    }

    /// <summary>
    /// Hands out the stored list itself, so changes made by the caller alter this manager's data.
    /// </summary>
    public List<long> GetEasyNationList() {
        return m_EasyNationList;
    }

    /// <summary>
    /// The first value stored for a key wins; later calls with the same key leave it unchanged.
    /// </summary>
    public void Init_MessageSystemNameSettings(long a_Key, string a_Value) {
        if(!m_dicMessageID.ContainsKey(a_Key)) {
            m_dicMessageID.Add(a_Key, a_Value);
        }
        else {
            if(CSUtils.IsDebug()) {
                Debug.LogError("The same key already exists : [ " + a_Key + " ]");
            }
        }
    }

    public void Init_FabricationItemSettings(long a_Key) {
        if(!m_listFabricationID.Contains(a_Key)) {
            m_listFabricationID.Add(a_Key);
        }
        else {
            if(CSUtils.IsDebug()) {
                Debug.LogError("The same key already exists : [ " + a_Key + " ]");
            }
        }
    }

    /// <summary>
    /// Names are compared with default string equality, so case matters.
    /// </summary>
    public void Init_UIOpenListNameSettings(string a_Key) {
        if(!m_OpenUIListName.Contains(a_Key)) {
            m_OpenUIListName.Add(a_Key);
        }
        else {
            if(CSUtils.IsDebug()) {
                Debug.LogError("The same key already exists : [ " + a_Key + " ]");
            }
        }
    }

    /// <summary>
    /// Unlike the other Init_ adders, this one drops a duplicate GID silently, with no debug log.
    /// </summary>
    public void Init_ConstellationGIDSettings(long a_GID) {
        if(!m_ConstellationGIDList.Contains(a_GID)) {
            m_ConstellationGIDList.Add(a_GID);
        }
    }
    #endregion

    #region >>> Get, Set Method >>>
    /// <summary>
    /// Returns the stored list. When the group is unknown, it returns null after an error log that
    /// appears only in debug builds, so callers must check for null.
    /// </summary>
    public List<long> GetNationTIDListByGID(long a_Key) {
        if(m_dicNationGID.ContainsKey(a_Key)) {
            return m_dicNationGID[a_Key];
        }
        else {
            if(CSUtils.IsDebug()) {
                Debug.LogError("Can Not Found : Nation Group ID : " + a_Key);
            }
        }
        return null;
    }

    /// <summary>
    /// TroopsPosition 테이블에서 전투 위치 다음에 전투하기 용이하도록 숫자가 인접해 있음. 즉 1000 다음에 1001이 있는 것이 정상인데 최선의 결과 값이 찾은 값을 따르기에 도면의 방향으로 테이블이 구성된 모습이 아님
    /// </summary>
    /// <returns>The next troops identifier.</returns>
    /// <param name="a_TroopTID">Troop T.</param>
    public long GetNextTroopsTID(long a_TroopTID) {
        // Finds the position after a_TroopTID by scanning the 41 IDs from a_TroopTID-20 to
        // a_TroopTID+20 in ascending order and taking the first match; -1 means no match. A
        // candidate in the same nation matches when its TPOS_REQ_ATK names a_TroopTID. A candidate
        // in a higher-numbered nation matches when its TPOS_NUM is 1 and CSUtilManager reports
        // that nation as openable. Candidates in lower-numbered nations never match.
        long result = -1L;
        // The input's range picks the branch. All three branches scan the same way, and only the
        // middle branch has a fallback.
        if(a_TroopTID < CSReadOnly.Con_N_TposStartID) {
            for(int i = -20; i <= 20; ++i) {
                long tCalTroopsTID = a_TroopTID + i;
                // Candidate IDs at or below zero are looked up as row 1 instead.
                if(tCalTroopsTID <= 0L) {
                    tCalTroopsTID = 1L;
                }

                long tBeginNationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", a_TroopTID);
                long tCalNationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", tCalTroopsTID);
                if(tBeginNationTID == tCalNationTID) {
                    long tReqTroopsTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_REQ_ATK", tCalTroopsTID);
                    if(tReqTroopsTID == a_TroopTID) {
                        result = a_TroopTID + i;
                        break;
                    }
                }
                else if(tCalNationTID > tBeginNationTID) {
                    long tTroopsNumber = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NUM", tCalTroopsTID);
                    if(tTroopsNumber == 1L && TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(tCalNationTID)) {
                        result = tCalTroopsTID;
                        break;
                    }
                }
            }
        }
        else if(a_TroopTID < CSReadOnly.Con_H_TposStartID) {
            for(int i = -20; i <= 20; ++i) {
                long tCalTroopsTID = a_TroopTID + i;
                if(tCalTroopsTID <= 0L) {
                    tCalTroopsTID = 1L;
                }

                long tBeginNationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", a_TroopTID);
                long tCalNationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", tCalTroopsTID);
                if(tBeginNationTID == tCalNationTID) {
                    long tReqTroopsTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_REQ_ATK", tCalTroopsTID);
                    if(tReqTroopsTID == a_TroopTID) {
                        result = a_TroopTID + i;
                        break;
                    }
                }
                else if(tCalNationTID > tBeginNationTID) {
                    long tTroopsNumber = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NUM", tCalTroopsTID);
                    if(tTroopsNumber == 1L && TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(tCalNationTID)) {
                        result = tCalTroopsTID;
                        break;
                    }
                }
            }

            // When nothing matched near the input, the scan is retried around the corresponding ID
            // in the range that starts at Con_H_TposStartID. The base drops the last digit and
            // adds the gap between the two start IDs, so 4237 becomes 4230 plus (Con_H_TposStartID
            // - Con_N_TposStartID).
            if(result < 0L) {
                long tCalBeginTroopsTID = a_TroopTID - (a_TroopTID % 10L) + CSReadOnly.Con_H_TposStartID - CSReadOnly.Con_N_TposStartID;
                for(int i = -20; i <= 20; ++i) {
                    long tCalTroopsTID = tCalBeginTroopsTID + i;
                    if(tCalTroopsTID <= 0L) {
                        tCalTroopsTID = 1L;
                    }

                    // In this scan, the nation and TPOS_REQ_ATK tests are made against the shifted
                    // base rather than against a_TroopTID.
                    long tCalBeginNationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", tCalBeginTroopsTID);
                    long tCalNationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", tCalTroopsTID);
                    if(tCalBeginNationTID == tCalNationTID) {
                        long tReqTroopsTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_REQ_ATK", tCalTroopsTID);
                        if(tReqTroopsTID == tCalBeginTroopsTID) {
                            result = tCalBeginTroopsTID + i;
                            break;
                        }
                    }
                    else if(tCalNationTID > tCalBeginNationTID) {
                        long tTroopsNumber = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NUM", tCalTroopsTID);
                        if(tTroopsNumber == 1L && TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(tCalNationTID)) {
                            result = tCalTroopsTID;
                            break;
                        }
                    }
                }
            }
        }
        else {
            for(int i = -20; i <= 20; ++i) {
                long tCalTroopsTID = a_TroopTID + i;
                if(tCalTroopsTID <= 0L) {
                    tCalTroopsTID = 1L;
                }

                long tBeginNationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", a_TroopTID);
                long tCalNationTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NAT", tCalTroopsTID);
                if(tBeginNationTID == tCalNationTID) {
                    long tReqTroopsTID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_REQ_ATK", tCalTroopsTID);
                    if(tReqTroopsTID == a_TroopTID) {
                        result = a_TroopTID + i;
                        break;
                    }
                }
                else if(tCalNationTID > tBeginNationTID) {
                    long tTroopsNumber = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_NUM", tCalTroopsTID);
                    if(tTroopsNumber == 1L && TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(tCalNationTID)) {
                        result = tCalTroopsTID;
                        break;
                    }
                }
            }
        }

        // Still -1 when no candidate in any scan matched.
        return result;
    }

    /// <summary>
    /// Returns null on a miss, with the error logged only in debug builds.
    /// </summary>
    public string GetMessageName(long a_Key) {
        if(m_dicMessageID.ContainsKey(a_Key)) {
            return m_dicMessageID[a_Key];
        }
        else {
            if(CSUtils.IsDebug()) {
                Debug.LogError("Can Not Found : MessageID : " + a_Key);
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<long> GetAllFabricationItem() {
        return m_listFabricationID;
    }

    /// <summary>
    /// Does a linear search through the registered names.
    /// </summary>
    public bool IsUIOpenList(string a_Key) {
        return m_OpenUIListName.Contains(a_Key);
    }

    /// <summary>
    /// 교관시스템의 스킬종류를 "GASK_TYPE"을 KEY로 하여 리스트로 만들어 둔다.
    /// </summary>
    public void Init_CMDSkillList() {
        // Appends each GASK_ASK under its GASK_TYPE in key order, with no duplicate check, so a
        // skill listed twice under one type appears twice.
        var tCSVStream = CSVDataParser.Instance.GetCSVTable("Skill_GetActive");
        if(tCSVStream != null) {
            string tKey = string.Empty;
            long tType = 0L;
            long tSkill = 0L;
            var keyList = tCSVStream.GetKeyList();
            for(int i = 0, max = keyList.Count; i < max; ++i) {
                tKey = keyList[i];
                tType = tCSVStream.GetIntData(tKey, "GASK_TYPE");
                tSkill = tCSVStream.GetIntData(tKey, "GASK_ASK");

                if(m_DicCMDSkill.ContainsKey(tType)) {
                    m_DicCMDSkill[tType].Add(tSkill);
                }
                else {
                    var tList = new List<long>();
                    tList.Add(tSkill);
                    m_DicCMDSkill.Add(tType, tList);
                }
            }
        }
    }

    /// <summary>
    /// 가능한 교관스킬 종류의 TID가 있는 리스트를 뽑아내기
    /// return : 가능한 교관스킬 종류의 TID가 있는 리스트
    /// </summary>
    public List<long> GetCMDMosTypeSkillTIDList(long a_MosType) {
        // Returns null with no log when the type has no skills; a hit returns the stored list
        // itself.
        if(m_DicCMDSkill.ContainsKey(a_MosType)) {
            return m_DicCMDSkill[a_MosType];
        }
        return null;
    }

    /// <summary>
    /// Null or empty names are ignored, and the first index stored for a name is kept.
    /// </summary>
    public void SetSoundIndex(string a_Key, long a_Index) {
        if(!string.IsNullOrEmpty(a_Key) && !m_DicSoundIndex.ContainsKey(a_Key)) {
            m_DicSoundIndex.Add(a_Key, a_Index);
        }
    }

    /// <summary>
    /// Returns 0 for an unknown or empty name, which is the same value as a stored index of 0.
    /// </summary>
    public long GetSoundIndex(string a_Key) {
        long tResultVal = 0L;
        if(!string.IsNullOrEmpty(a_Key) && m_DicSoundIndex.ContainsKey(a_Key)) {
            tResultVal = m_DicSoundIndex[a_Key];
        }
        return tResultVal;
    }

    /// <summary>
    /// Stores the caller's list object, not a copy. A second call for the same GID is refused and
    /// is logged only in debug builds.
    /// </summary>
    public void SetSpecialMission(long a_GID, List<long> a_ListTID) {
        if(m_DicSpecialMissionGID.ContainsKey(a_GID)) {
            if(CSUtils.IsDebug()) {
                Debug.LogError("The same key already exists : [ " + a_GID + " ]");
            }
        }
        else {
            m_DicSpecialMissionGID.Add(a_GID, a_ListTID);
        }
    }

    /// <summary>
    /// Returns the stored list, or null after a debug-only log.
    /// </summary>
    public List<long> GetSpecialMission(long a_GID) {
        if(m_DicSpecialMissionGID.ContainsKey(a_GID)) {
            return m_DicSpecialMissionGID[a_GID];
        }
        else {
            if(CSUtils.IsDebug()) {
                Debug.LogError("Exception Error : Can Not Found Key : [ " + a_GID + " ]");
            }
        }
        return null;
    }

    /// <summary>
    /// Looks up the prefab first, then the control. Each missing level gets its own debug log, and
    /// in that case the result stays CSReadOnly.DEF_INIT_VALUE.
    /// </summary>
    public long GetTooltipTID(string a_PrefabName, string a_ControlName) {
        long tTID = CSReadOnly.DEF_INIT_VALUE;
        if(m_DicTooltipControl.ContainsKey(a_PrefabName)) {
            if(m_DicTooltipControl[a_PrefabName].ContainsKey(a_ControlName)) {
                tTID = m_DicTooltipControl[a_PrefabName][a_ControlName];
            }
            else {
                if(CSUtils.IsDebug()) {
                    Debug.LogError("Exception Error : Can Not Found SubKey : [ " + a_ControlName + " ]");
                }
            }
        }
        else {
            if(CSUtils.IsDebug()) {
                Debug.LogError("Exception Error : Can Not Found Key : [ " + a_PrefabName + " ]");
            }
        }
        return tTID;
    }

    /// <summary>
    /// The control map is kept by reference, and the first map stored for a prefab wins.
    /// </summary>
    public void SetTooltipControl(string a_PrefabName, Dictionary<string, long> a_DicControl) {
        if(m_DicTooltipControl.ContainsKey(a_PrefabName)) {
            if(CSUtils.IsDebug()) {
                Debug.LogError("The same key already exists : [ " + a_PrefabName + " ]");
            }
        }
        else {
            m_DicTooltipControl.Add(a_PrefabName, a_DicControl);
        }
    }

    /// <summary>
    /// Returns a new list of control names copied from the keys, or null for an unknown prefab.
    /// </summary>
    public List<string> GetTooltipControl(string a_PrefabName) {
        if(m_DicTooltipControl.ContainsKey(a_PrefabName)) {
            return m_DicTooltipControl[a_PrefabName].Keys.ToList();
        }
        return null;
    }

    /// <summary>
    /// A true result means SetTooltipControl would refuse this prefab.
    /// </summary>
    public bool IsTooltipSameKEY(string a_PrefabName) {
        return m_DicTooltipControl.ContainsKey(a_PrefabName);
    }

    /// <summary>
    /// Prints every control name and TID through Debug.LogError whatever CSUtils.IsDebug() returns.
    /// The prefab names are not printed.
    /// </summary>
    public void TestDataSettings() {
        var e = m_DicTooltipControl.GetEnumerator();
        while(e.MoveNext()) {
            var tData = e.Current.Value;
            var t = tData.GetEnumerator();
            while(t.MoveNext()) {
                Debug.LogError("ControlName : " + t.Current.Key + " , TID : " + t.Current.Value);
            }
        }
    }

    /// <summary>
    /// Entries are kept whether the flag is true or false. A false entry stays until
    /// OnRemoveNewItem or OnUpdateNewItem removes it.
    /// </summary>
    public void SetNewItem(long a_ItemUID, bool a_IsNew) {
        if(!m_DicNewItem.ContainsKey(a_ItemUID)) {
            m_DicNewItem.Add(a_ItemUID, a_IsNew);
        }
        else {
            m_DicNewItem[a_ItemUID] = a_IsNew;
        }
    }

    /// <summary>
    /// Lists every key, including keys flagged false.
    /// </summary>
    public List<long> GetNewItemList() {
        return m_DicNewItem.Keys.ToList();
    }

    /// <summary>
    /// Returns true when any entry exists, even one whose flag is false. After SetNewItem(5,
    /// false), this returns true while IsNewItem(5) returns false; once OnUpdateNewItem runs, both
    /// return false.
    /// </summary>
    public bool IsNewItem() {
        bool tResult = false;
        if(m_DicNewItem.Count > 0) {
            tResult = true;
        }
        return tResult;
    }

    /// <summary>
    /// Returns the stored flag, or false for an unknown item.
    /// </summary>
    public bool IsNewItem(long a_ItemUID) {
        bool tResult = false;
        if(m_DicNewItem.ContainsKey(a_ItemUID)) {
            tResult = m_DicNewItem[a_ItemUID];
        }
        return tResult;
    }

    public void OnRemoveNewItem(long a_ItemUID) {
        if(m_DicNewItem.ContainsKey(a_ItemUID)) {
            m_DicNewItem.Remove(a_ItemUID);
        }
    }

    /// <summary>
    /// Keys are gathered first and removed after the loop, because removing from a Dictionary while
    /// enumerating it makes the next MoveNext throw.
    /// </summary>
    public void OnUpdateNewItem() {
        var tRemoveKeys = new List<long>();
        var e = m_DicNewItem.GetEnumerator();
        while(e.MoveNext()) {
            if(!e.Current.Value) {
                tRemoveKeys.Add(e.Current.Key);
            }
        }
        for(int i = 0; i < tRemoveKeys.Count; ++i) {
            m_DicNewItem.Remove(tRemoveKeys[i]);
        }
    }

    /// <summary>
    /// Follows the same flag rules as SetNewItem, applied to commanders.
    /// </summary>
    public void SetNewCommander(long a_CMDUID, bool a_IsNew) {
        if(!m_DicNewCommander.ContainsKey(a_CMDUID)) {
            m_DicNewCommander.Add(a_CMDUID, a_IsNew);
        }
        else {
            m_DicNewCommander[a_CMDUID] = a_IsNew;
        }
    }

    public List<long> GetNewCommanderList() {
        return m_DicNewCommander.Keys.ToList();
    }

    /// <summary>
    /// Counts entries flagged false as well, until OnUpdateAllNewCommander drops them.
    /// </summary>
    public bool IsNewCommander() {
        bool tResult = false;
        if(m_DicNewCommander.Count > 0) {
            tResult = true;
        }
        return tResult;
    }

    public bool IsNewCommander(long a_CMDUID) {
        bool tResult = false;
        if(m_DicNewCommander.ContainsKey(a_CMDUID)) {
            tResult = m_DicNewCommander[a_CMDUID];
        }
        return tResult;
    }

    public void OnRemoveNewCommander(long a_CMDUID) {
        if(m_DicNewCommander.ContainsKey(a_CMDUID)) {
            m_DicNewCommander.Remove(a_CMDUID);
        }
    }

    /// <summary>
    /// Drops every false entry. Keys are collected first for the same enumeration reason as in
    /// OnUpdateNewItem.
    /// </summary>
    public void OnUpdateAllNewCommander() {
        var tRemoveKeys = new List<long>();
        var e = m_DicNewCommander.GetEnumerator();
        while(e.MoveNext()) {
            if(!e.Current.Value) {
                tRemoveKeys.Add(e.Current.Key);
            }
        }
        for(int i = 0; i < tRemoveKeys.Count; ++i) {
            m_DicNewCommander.Remove(tRemoveKeys[i]);
        }
    }

    /// <summary>
    /// Empties the current dictionary, then adopts the caller's instance as the live store. Anyone
    /// still holding the old dictionary sees it empty. A null argument is accepted because the
    /// readers check for null.
    /// </summary>
    public void SetInitQuestMessageGID(Dictionary<long, List<long>> a_DicQuestMessageGID) {
        if(m_DicQuestMessageGID != null) {
            m_DicQuestMessageGID.Clear();
        }

        m_DicQuestMessageGID = a_DicQuestMessageGID;
    }

    /// <summary>
    /// Never returns null: a miss gives a fresh empty list, and a hit gives the stored list itself.
    /// </summary>
    public List<long> GetQuestMessageTIDList(long a_QuestMessageGID) {
        var tResult = new List<long>();

        if(m_DicQuestMessageGID != null && m_DicQuestMessageGID.ContainsKey(a_QuestMessageGID)) {
            tResult = m_DicQuestMessageGID[a_QuestMessageGID];
        }

        return tResult;
    }

    /// <summary>
    /// Uses the same replace rule as SetInitQuestMessageGID. The map is nested as episode, then
    /// chapter, then the stage TID list.
    /// </summary>
    public void SetInitReplayTID(Dictionary<long, Dictionary<long, List<long>>> a_DicReplayTID) {
        if(m_DicReplayTID != null) {
            m_DicReplayTID.Clear();
        }

        m_DicReplayTID = a_DicReplayTID;
    }

    /// <summary>
    /// Returns a new list of episode keys in dictionary enumeration order, or an empty list when
    /// nothing is set.
    /// </summary>
    public List<long> GetReplayTIDList_Episode() {
        var tResult = new List<long>();

        if(m_DicReplayTID != null) {
            var tReplayTIDEnu = m_DicReplayTID.GetEnumerator();
            while(tReplayTIDEnu.MoveNext()) {
                tResult.Add(tReplayTIDEnu.Current.Key);
            }
        }

        return tResult;
    }

    /// <summary>
    /// Returns the chapter keys of one episode, or an empty list when the episode is absent.
    /// </summary>
    public List<long> GetReplayTIDList_Chapter(long a_EpisodeTID) {
        var tResult = new List<long>();

        if(m_DicReplayTID != null && m_DicReplayTID.ContainsKey(a_EpisodeTID)) {
            var tReplayTIDEnu = m_DicReplayTID[a_EpisodeTID].GetEnumerator();
            while(tReplayTIDEnu.MoveNext()) {
                tResult.Add(tReplayTIDEnu.Current.Key);
            }
        }

        return tResult;
    }

    /// <summary>
    /// Returns the stored stage list for the episode and chapter pair, or a fresh empty list when
    /// either level is missing.
    /// </summary>
    public List<long> GetReplayTIDList_Stage(long a_EpisodeTID, long a_ChapterTID) {
        var tResult = new List<long>();

        if(m_DicReplayTID != null && m_DicReplayTID.ContainsKey(a_EpisodeTID) && m_DicReplayTID[a_EpisodeTID].ContainsKey(a_ChapterTID)) {
            tResult = m_DicReplayTID[a_EpisodeTID][a_ChapterTID];
        }

        return tResult;
    }

    /// <summary>
    /// Builds the daily dungeon data: eight slot numbers, a nation list for each slot and a troops
    /// list for each nation.
    /// </summary>
    public void Init_DailyDungeonDic() {
        // Adds slots 1 through 8; the loop stops before 9.
        for(int i = 1; i < 9; ++i) {
            mDailyDungeonList.Add(i);
        }

        // Gives each slot an empty list, clearing one that is already present, so the nation lists
        // below always start empty.
        for(int i = 0; i < mDailyDungeonList.Count; ++i) {
            long key = mDailyDungeonList[i];
            if(mSubListMap.ContainsKey(key)) {
                mSubListMap[key].Clear();
            }
            else {
                mSubListMap[key] = new List<long>();
            }
        }

        // Every Nation row is read by key, and only nations with NAT_TYPE 4 are recorded.
        System.Collections.Generic.List<string> keyList = CSVDataParser.Instance.GetCSVTable("Nation").GetKeyList();
        for(int i = 0; i < keyList.Count; ++i) {
            long NationID = System.Convert.ToInt64(keyList[i]);
            long DungeonSelectNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INIT_TYPE", NationID);
            long NationType = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_TYPE", NationID);
            if(NationType == 4L) {
                // NAT_INIT_TYPE picks the slot. It must be one of the seeded keys 1 to 8, because
                // the indexer read throws KeyNotFoundException for any other key.
                mSubListMap[DungeonSelectNum].Add(NationID);

                System.Collections.Generic.List<long> tList = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", keyList[i]);
                // Assigning through the indexer replaces any earlier list for this nation.
                mTroopsListMap[NationID] = tList;
            }
        }
        keyList = null;
    }

    /// <summary>
    /// This getter and the two below return the live collections, not copies.
    /// </summary>
    public System.Collections.Generic.List<long> GetDailyDungeonList() {
        return mDailyDungeonList;
    }

    public System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>> GetDailyDungeonSubList() {
        return mSubListMap;
    }
    public System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>> GetDailyDungeonTroopsList() {
        return mTroopsListMap;
    }
    #endregion

}
