using System.Collections.Generic;

using UnityEngine;

namespace LanvoTra.PlayerData
{
    /// <summary>
    /// Derives from InventoryBase, and UpdateDataPair is its only override here; every collection
    /// is a field, most of them public, so other code can read or change the dictionaries directly
    /// as well as through these methods.
    /// </summary>
    public class Nation : InventoryBase
    {
        // Reputation var ids: FEVER is the nation reputation value.
        public enum Att { FEVER = 10808 }

        // 영웅 정보
        public Dictionary<long, Commander> m_CommanderData = new Dictionary<long, Commander>();
        // 아이템 정보
        public Dictionary<long, ItemComponent> m_ItemComponentData = new Dictionary<long, ItemComponent>();
        // 부대 배치 정보
        public Dictionary<long, TroopsPos> m_TroopsPosDataHT = new Dictionary<long, TroopsPos>();
        // 전술 정보
        public Dictionary<long, UserCommand> m_UserCommandDataHT = new Dictionary<long, UserCommand>();
        // 건물 정보
        public Dictionary<long, UserBuilding> m_BuildingInfoDataHT = new Dictionary<long, UserBuilding>();
        // 진형 정보
        public Dictionary<long, FormationPos> m_FormationPosDataHT = new Dictionary<long, FormationPos>();
        // 진행중인 퀘스트 정보
        public Dictionary<long, QuestIng> m_QuestIngDataHT = new Dictionary<long, QuestIng>();
        // 수집
        public Dictionary<long, ChampHistory> m_ChampHistoryDataHT = new Dictionary<long, ChampHistory>();
        // 버프 정보
        public Dictionary<long, PlayerBuf> m_PlayerBufDataHT = new Dictionary<long, PlayerBuf>();
        // 스타 효과
        public Dictionary<long, StarEffect> m_StarEffectDataHT = new Dictionary<long, StarEffect>();
        /// <summary>
        /// Slot-numbered shop entries, filled through AddNikeShopItem and emptied by InitNikeShop
        /// or Reset.
        /// </summary>
        public Dictionary<long, CSNikeShopItem> m_NikeShopDataHT = new Dictionary<long, CSNikeShopItem>();
        /// <summary>
        /// Keyed by shop slot number; apart from Reset, AddSpiritShopItem, GetSpiritShopItem and
        /// InitSpiritShop are the methods here that touch it.
        /// </summary>
        public Dictionary<long, CSSpiritShopItem> m_SpiritShopDataHT = new Dictionary<long, CSSpiritShopItem>();
        //뽑기 
        public Dictionary<long, CSLuckyTempleItem> m_LuckyTempleDataHT = new Dictionary<long, CSLuckyTempleItem>();
        /// <summary>
        /// Keyed by the uid passed to AddChance; GetChanceList copies these keys out in dictionary
        /// enumeration order.
        /// </summary>
        public Dictionary<long, CSChance> m_ChanceDataHT = new Dictionary<long, CSChance>();//추첨권

        /// <summary>
        /// Keyed by slot index; GetIndexUsedTactSlot scans the values, not the keys, looking for
        /// the used state.
        /// </summary>
        public Dictionary<long, CSTactSlot> m_TactSlotDataHT = new Dictionary<long, CSTactSlot>();
        
        /// <summary>
        /// Keyed by the id given to AddReputation, GetReputation and DeleteReputation;
        /// InitReputation and Reset both empty it.
        /// </summary>
        public  Dictionary <long , CSReputation > m_ReputationDataHT = new Dictionary<long, CSReputation>();
 
       
        // 아이템 획득 로그
        public Dictionary<long, BItemLog> m_BItemLogHT = new Dictionary<long, BItemLog>();
        
        // 스페셜미션
        public Dictionary<long, SMission> m_SMissionHT = new Dictionary<long, SMission>();

        // 프라이빗 버프 데이터 
        private Dictionary<long, CSPrivateBuff> m_PrivateBuffData = new Dictionary<long, CSPrivateBuff>();

        /// <summary>
        /// Result buffer for GetQuestIngListOnHUD. The same List instance is cleared, refilled and
        /// handed back on every call, so a caller that keeps the list sees it change on the next
        /// call.
        /// </summary>
        private List<long> m_GuideList = new List<long>();

        /// <summary>
        /// Every collection is created by its field initializer, so a new Nation starts with empty
        /// dictionaries and NationID 0.
        /// </summary>
        public Nation()
        {

        }

        #region 프라이빗 버프 함수 

        /// <summary>
        /// Get-or-create for private buffs: an existing entry comes back with IsNew false;
        /// otherwise a new CSPrivateBuff is stored under a_Key and returned with IsNew true, which
        /// tells the caller whether to fill it from scratch. Two calls with the same key return the
        /// same object.
        /// </summary>
        public CSPrivateBuff GetNewPrivateBuff(long a_Key , out bool IsNew)
        {
            if (m_PrivateBuffData.ContainsKey(a_Key))
            {
                IsNew = false;
                return m_PrivateBuffData[a_Key];
            }
            else
            {
                CSPrivateBuff newData = new CSPrivateBuff();
                m_PrivateBuffData.Add(a_Key, newData);
                IsNew = true;
                return newData;
            }
        }

        /// <summary>
        /// Lookup without creation; returns null when a_Key is absent, unlike GetNewPrivateBuff.
        /// </summary>
        public CSPrivateBuff GetPrivateBuff(long a_Key )
        {
            if (m_PrivateBuffData.ContainsKey(a_Key))
            {
                return m_PrivateBuffData[a_Key];
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Collects the keys of private buffs that are still active and also marked visible. A buff
        /// passes when its PBUFF_REST_TIME value satisfies CSTimeManager.IsRestTime and its PriBuff
        /// table row has PRIBUFF_SHOW equal to 1; null entries are skipped. The list follows
        /// dictionary enumeration order and is not sorted.
        /// </summary>
        public List<long> GetPrivateBuffIDList()
        {
            List<long> list = new List<long>();

            // The generic dictionary enumerator is used through the non-generic
            // IDictionaryEnumerator, so Key and Value come back as object and are cast below.
            System.Collections.IDictionaryEnumerator enumerator = m_PrivateBuffData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                CSPrivateBuff data = (CSPrivateBuff)enumerator.Value;

                if (data != null)
                {
                    long restTime = data.GetVarValue((long)Protocol.DATA_CODE.PBUFF_REST_TIME);

                    if (TSingleton<CSTimeManager>.Instance.IsRestTime(restTime))
                    {
                        // The table is read only after the time check passes, so buffs that fail
                        // IsRestTime cost no PriBuff lookup.
                        long isShow = CSVDataParser.Instance.GetCSVIntData("PriBuff", "PRIBUFF_SHOW", (long)enumerator.Key);

                        if (isShow == 1)
                        { 
                             list.Add((long)enumerator.Key);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// True when at least one non-null private buff passes IsRestTime on its PBUFF_REST_TIME.
        /// It skips the PRIBUFF_SHOW filter that GetPrivateBuffIDList applies, so it can report
        /// true while that list is empty.
        /// </summary>
        public bool IsExistPrivateBuff()
        {
            bool bResult = false;

            // An empty dictionary returns false without creating an enumerator.
            if (m_PrivateBuffData.Count > 0)
            {
                System.Collections.IDictionaryEnumerator enumerator = m_PrivateBuffData.GetEnumerator();

                // The loop keeps going after a match, but the result only ever flips from false to
                // true, so the outcome equals an any-match test.
                while (enumerator.MoveNext())
                {
                    CSPrivateBuff data = (CSPrivateBuff)enumerator.Value;

                    if (data != null)
                    {
                        long restTime = data.GetVarValue((long)Protocol.DATA_CODE.PBUFF_REST_TIME);

                        if (TSingleton<CSTimeManager>.Instance.IsRestTime(restTime))
                        {
                            bResult = true;
                        }
                    }
                }
            }

            return bResult;
        }

        #endregion

        /// <summary>
        /// Empties the per-category dictionaries listed below. It leaves m_FinishedMission,
        /// m_FinishedMissionCountDic, IsHavingFinishedQuest, SpiritItemCountDic, IsSpiritCondition,
        /// m_GuideList and NationID as they are, so those keep their values across a reset until
        /// their own update methods run.
        /// </summary>
        public void Reset()
        {
            m_CommanderData.Clear();
            m_ItemComponentData.Clear();
            m_TroopsPosDataHT.Clear();
            m_UserCommandDataHT.Clear();
            m_BuildingInfoDataHT.Clear();
            m_FormationPosDataHT.Clear();
            m_QuestIngDataHT.Clear();
            m_ChampHistoryDataHT.Clear();
            m_PlayerBufDataHT.Clear();
            m_StarEffectDataHT.Clear();
            m_NikeShopDataHT.Clear();
            m_LuckyTempleDataHT.Clear();     
            m_BItemLogHT.Clear();
            m_SMissionHT.Clear();
            m_PrivateBuffData.Clear();
            m_SpiritShopDataHT.Clear();
            m_ChanceDataHT.Clear();
            m_TactSlotDataHT.Clear();
            m_ReputationDataHT.Clear();
        }

        // 국가별 버프
        public PlayerBuf AddNewPlayerBuf(long BuffID, List<VarDataPair> DataList, out bool IsNew)
        {
            // Goes through GetPlayerBuf, so an existing buff comes back unchanged with IsNew false
            // and none of the stipend handling below runs for it.
            PlayerBuf existData = GetPlayerBuf(BuffID);

            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            PlayerBuf newData = new PlayerBuf();

            // The entry is inserted before the type check, so the buff is already present when
            // ResetStipendByBuffID runs.
            m_PlayerBufDataHT.Add(BuffID, newData);

            // The PBuff table's PBUFF_TYPE for this id decides whether stipend state tied to the
            // buff is reset.
            long stipendType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffID);

            if (stipendType == (long)Protocol.PBUFF_TYPE.STIPEND)
            {
                CSStipendInfo.Instance.ResetStipendByBuffID(BuffID);
            }

            if (CSUtils.IsDebug()) Debug.Log("AddNewPlayerBuf : " + BuffID);

            IsNew = true;
            
            return newData;
        }

        /// <summary>
        /// Removes a buff and returns true, or returns false when the id is absent. For a
        /// STIPEND-type buff the stipend state is reset before the entry is removed, mirroring
        /// AddNewPlayerBuf.
        /// </summary>
        public bool DeletePlayerBuf(long BuffID)
        {
            if (m_PlayerBufDataHT.ContainsKey(BuffID))
            {
                long stipendType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffID);
                
                if (stipendType == (long)Protocol.PBUFF_TYPE.STIPEND)
                {                    
                    CSStipendInfo.Instance.ResetStipendByBuffID(BuffID);
                }  

                m_PlayerBufDataHT.Remove(BuffID);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes every player buff whose PBuff table type is GUILDWARBUFF, going through
        /// DeletePlayerBuf so that any stipend reset it performs still happens.
        /// </summary>
        public void InitGWarBufList()
        {
            // Ids are gathered first and deleted in a second loop, because removing from a
            // Dictionary while enumerating it makes the next MoveNext throw
            // InvalidOperationException.
            List<long> deleteBuffList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_PlayerBufDataHT.GetEnumerator();
            while (enumerator.MoveNext())
            {                
                long data_TID = (long)enumerator.Key;
                long pbuffType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", data_TID);

                if (pbuffType == (long)Protocol.PBUFF_TYPE.GUILDWARBUFF)
                {  
                    deleteBuffList.Add(data_TID);
                }
            }

            for (int loof = 0, fin = deleteBuffList.Count; loof < fin; ++loof)
            {
                DeletePlayerBuf(deleteBuffList[loof]);
            }
        }

        /// <summary>
        /// True as soon as any ChampHistory entry exists; only the count is checked, not the
        /// entries' contents.
        /// </summary>
        public bool IsHavingQuestCom()
        {
            if (m_ChampHistoryDataHT.Count > 0)
            {
                return true;
            }

            return false;
        }
       
        // 국가 묘역
        public ChampHistory AddChampHistory(long CMDOID, out bool IsNew)
        {
            // Get-or-create keyed by CMDOID: an existing record is returned with IsNew false,
            // otherwise a new ChampHistory is stored and returned with IsNew true.
            ChampHistory existData = GetChampHistory(CMDOID);
            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            ChampHistory newData = new ChampHistory();

            m_ChampHistoryDataHT.Add(CMDOID, newData);

            IsNew = true;
            return newData;
        }

        /// <summary>
        /// Returns null for an unknown CMDOID; AddChampHistory relies on that null to decide
        /// whether to create.
        /// </summary>
        public ChampHistory GetChampHistory(long CMDOID)
        {
            if (m_ChampHistoryDataHT.ContainsKey(CMDOID))
            {
                return m_ChampHistoryDataHT[CMDOID];
            }

            return null;
        }
        
        // 국가별 버프
        public PlayerBuf GetPlayerBuf(long BuffID)
        {
            // Returns null when BuffID is absent; AddNewPlayerBuf relies on that null to decide
            // whether to create.
            if (m_PlayerBufDataHT.ContainsKey(BuffID))
            {
                PlayerBuf pd = (PlayerBuf)m_PlayerBufDataHT[BuffID];

                return pd;
            }
            return null;
        }

        /// <summary>
        /// Returns every buff id in ascending order, since the keys are sorted after collection; an
        /// empty dictionary gives an empty list.
        /// </summary>
        public List<long> GetPlayerBufList()
        {
            List<long> list = new List<long>();
            System.Collections.IDictionaryEnumerator e = m_PlayerBufDataHT.GetEnumerator();
            while (e.MoveNext())
            {
                list.Add((long)e.Key);
            }
            list.Sort();
            return list;
        }

        /// <summary>
        /// Like GetPlayerBufList but keeps only ids whose PBuff table PBUFF_TYPE, cast to
        /// PBuffType, equals the requested type. One table read is made per stored buff, and the
        /// result is sorted ascending.
        /// </summary>
        public List<long> GetPlayerBuffList(PBuffType  pbuffType)
        {
            List<long> list = new List<long>();
            System.Collections.IDictionaryEnumerator e = m_PlayerBufDataHT.GetEnumerator();
            while (e.MoveNext())
            {
                long data_TID = (long)e.Key;
                long pbufftype = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", data_TID);
                if (pbuffType == (PBuffType)pbufftype)
                {
                    list.Add(data_TID);
                }
            }

            list.Sort();
            return list;
        }

        public void RequestCompleteQuest(long QuestID)
        {
        }

        // 진행중인 퀘스트
        public QuestIng AddNewQuestIng(long QuestID, List<VarDataPair> DataList, out bool IsNew)
        {
            // Get-or-create for in-progress quests keyed by QuestID, returning the existing
            // QuestIng with IsNew false or a newly stored one with IsNew true.
            QuestIng existData = GetQuestIng(QuestID);
            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            QuestIng newData = new QuestIng();

            m_QuestIngDataHT.Add(QuestID, newData);

            IsNew = true;
            return newData;
        }

#region 퀘스트 신규 구조 함수 추가 ( 리뉴얼 없이 적용된것 ...)
        // 퀘스트 수행가여부(보상 수령 전 - 최종 보상 타입 기준)
        public bool IsQuestIng(long a_questTID)
        {
            // True only when a QuestIng record exists and its QUEST_FLAGTYPE equals IN_PROGRESS; a
            // quest with no record, or one at either reward flag, gives false.
            QuestIng qi = GetQuestIng(a_questTID);

            // 해당 퀘스트 상태 인지..
            if (qi != null)
            {
                long toStepType = 0;
                qi.GetData((long)Protocol.QUEST_ING.QUEST_FLAGTYPE, out toStepType);

                // 퀘스트 진행 중
                if (toStepType == (long)Protocol.QUEST_FLAGTYPE.IN_PROGRESS)
                {
                    return true;
                }
            }
            return false;
        }

        // 퀘스트 진행 or 완료 가능 여부
        // 리턴1 : 진행 중
        // 리턴2 : 완료(보상 수령 가능)
        // 리턴3 : NONE (비진행)
        public QuestFlagType GetQuestState(long a_questTID)
        {
            // Starts at QuestFlagType.NONE and replaces it only when a record exists and its flag
            // value is above 0, so a missing record and a zero or negative flag both come back as
            // NONE. A positive value is cast straight to QuestFlagType and keeps its numeric
            // value.
            QuestFlagType qft = QuestFlagType.NONE;
            QuestIng questIngData = GetQuestIng(a_questTID);
            if (questIngData != null)
            {
                long flagType = 0;
                questIngData.GetData((long)Protocol.QUEST_ING.QUEST_FLAGTYPE, out flagType);

                if (flagType > 0)
                {
                    qft = (QuestFlagType)flagType;
                }
            }

            return qft;
        }
#endregion

        // 진행중인 퀘스트
        public QuestIng GetQuestIng(long QuestID)
        {
            // Returns null for unknown ids; most quest queries in this class start from this
            // lookup.
            if (m_QuestIngDataHT.ContainsKey(QuestID))
            {
                return m_QuestIngDataHT[QuestID];
            }

            return null;
        }
        /// <summary>
        /// Returns the live dictionary itself, not a copy, so anything done through it changes this
        /// nation's quest state.
        /// </summary>
        public Dictionary< long, QuestIng> GetQuestList()
        {
            return m_QuestIngDataHT;
        }

        /// <summary>
        /// Builds the list of mission quest ids of one repeat type, ordered through StructSort.
        /// Only quests with ids of 20000 or more are considered; each gets a rank from its flag
        /// (IN_PROGRESS 2, REWARD_FLAG_ON 1, any other flag 3) that is handed to the sort together
        /// with the id.
        /// </summary>
        public List<long> GetMissionQuestTIDList(MissionRepeatType a_reqRepeatType)
        {
            List<long> IDList = new List<long>();
            StructSort StructSortBuilder = new StructSort();

            System.Collections.IDictionaryEnumerator enumerator = m_QuestIngDataHT.GetEnumerator();

            // 정렬 순서는 (진행 > 완료가능 > 완료)
            while (enumerator.MoveNext())
            {
                long l_QuestID = (long)enumerator.Key;

                // Ids below 20000 are skipped here, in GetMissionQuestTID and in AddFinishedQuest
                // alike, so the three agree on which quests count as missions.
                if (l_QuestID < 20000)
                {
                    continue;
                }
                else
                {
                    long flagType = 0;
                    QuestIng questIng = (QuestIng)enumerator.Value;
                    questIng.GetData((long)Protocol.QUEST_ING.QUEST_FLAGTYPE, out flagType);

                    // The repeat type comes from CSUIManagerUtils for the quest id, not from the
                    // stored record.
                    if (TSingleton<CSUIManagerUtils>.Instance.GetMissionRepeatType(l_QuestID) == a_reqRepeatType)
                    {
                        long preSortValue = 0;

                        if (flagType == (long)Protocol.QUEST_FLAGTYPE.IN_PROGRESS)
                            preSortValue = 2;
                        else if (flagType == (long)Protocol.QUEST_FLAGTYPE.REWARD_FLAG_ON)
                            preSortValue = 1;
                        else
                            preSortValue = 3;

                        // 무료 일일 퀘스트 패널티 (진행 상태가 아니면 제외)
                        if (a_reqRepeatType == MissionRepeatType.Type_Free
                            && flagType == (long)Protocol.QUEST_FLAGTYPE.REWARD_ON)
                        {
                            // For Type_Free only, a quest whose flag is REWARD_ON is dropped and
                            // the rank computed above is discarded. Example: a free quest at
                            // REWARD_ON never reaches AddData, while the same flag on another
                            // repeat type is added with rank 3.
                            continue;
                        }

                        // The quest id is passed both as the key and as the second value, with the
                        // rank as the first value and 0 as the last.
                        StructSortBuilder.AddData(l_QuestID, preSortValue, l_QuestID, 0);
                    }
                }
            }
            // The two flags go straight to StructSort.Sort, so the final order is whatever that
            // sort defines for the rank and id values added above.
            StructSortBuilder.Sort(true, true);

            int loof;
            LongSortingData sortInfo = new LongSortingData();

            for (loof = 0; loof < StructSortBuilder.GetSize(); loof++)
            {
                StructSortBuilder.GetData(loof, ref sortInfo);
                IDList.Add(sortInfo.KeyValue);
            }

            // The builder is reset only after every sorted key has been read into IDList.
            StructSortBuilder.Reset();

            return IDList;
        }

        /// <summary>
        /// 해당 미션 타입의 미션 퀘스트 중에서 가장 진행도가 높은 퀘스트 1개(수행중/수행미완료/수행완료)
        /// </summary>
        /// <param name="a_reqRepeatType"></param>
        /// <returns>퀘스트 TID 리턴</returns>
        public long GetMissionQuestTID(MissionRepeatType a_reqRepeatType)
        {
            // Returns the id of the first quest, in dictionary enumeration order, that has an id
            // of at least 20000 and matches the repeat type; no flag or progress value is
            // compared. Returns 0 when nothing matches.
            long retValue = 0;

            System.Collections.IDictionaryEnumerator enumerator = m_QuestIngDataHT.GetEnumerator();
            
            while (enumerator.MoveNext())
            {
                long l_QuestID = (long)enumerator.Key;

                if (l_QuestID < 20000)
                {
                    continue;
                }
                else
                {
                    if (TSingleton<CSUIManagerUtils>.Instance.GetMissionRepeatType(l_QuestID) == a_reqRepeatType)
                    {
                        retValue = l_QuestID;
                        break;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Rebuilds and returns m_GuideList: quests whose flag read succeeds and equals
        /// IN_PROGRESS, and whose Scenario row has SCENARIO_GUIDE_TYPE 1 and a positive
        /// SCENARIO_START_MESSAGE_TPOSID. Unlike the mission lists there is no 20000 id floor here.
        /// </summary>
        public List<long> GetQuestIngListOnHUD()
        {
            // Clearing first makes the returned list reflect only this call; the list object is
            // the same one earlier callers received.
            m_GuideList.Clear();

            System.Collections.IDictionaryEnumerator enumerator = m_QuestIngDataHT.GetEnumerator();

            while (enumerator.MoveNext())
            {
                long l_QuestID = (long)enumerator.Key;
                QuestIng qi = (QuestIng)enumerator.Value;
                long currState;

                // Here the bool from GetData is checked, so a record without a flag is skipped
                // rather than compared.
                if (qi.GetData((long)Protocol.QUEST_ING.QUEST_FLAGTYPE, out currState))
                {
                    if (currState == (long)Protocol.QUEST_FLAGTYPE.IN_PROGRESS)
                    {
                        long guide_type = CSVDataParser.Instance.GetCSVIntData("Scenario", "SCENARIO_GUIDE_TYPE", l_QuestID);
                        long startMessageTPOSID = CSVDataParser.Instance.GetCSVIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", l_QuestID);

                        if (guide_type == 1 && startMessageTPOSID > 0)
                        {
                            m_GuideList.Add(l_QuestID);
                        }
                    }
                }
            }

            return m_GuideList;
        }

        /// <summary>
        /// Removing an absent id does nothing, and no result is returned, unlike DeletePlayerBuf.
        /// </summary>
        public void DeleteQuestIng(long QuestID)
        {
            if (m_QuestIngDataHT.ContainsKey(QuestID))
            {
                m_QuestIngDataHT.Remove(QuestID);
            }
        }

        // 전술 카드
        public UserCommand AddNewUserCommand(long UserCommandID, List<VarDataPair> DataList, out bool IsNew)
        {
            // Get-or-create for tactic cards keyed by UserCommandID, following the same pattern as
            // the other Add methods.
            UserCommand existData = GetUserCommand(UserCommandID);
            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            UserCommand newData = new UserCommand();

            m_UserCommandDataHT.Add(UserCommandID, newData);

            IsNew = true;
            return newData;
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public UserCommand GetUserCommand(long UserCommandID)
        {
            if (m_UserCommandDataHT.ContainsKey(UserCommandID))
            {
                return m_UserCommandDataHT[UserCommandID];
            }

            return null;
        }

        /// <summary>
        /// True when the quest record exists and its flag is REWARD_FLAG_ON or REWARD_ON;
        /// IN_PROGRESS and missing records give false. For records whose flag is one of those three
        /// values it is the opposite of IsQuestIng.
        /// </summary>
        public bool IsQuestCompleteByQuestIng(long QuestID)
        {
            QuestIng qi = GetQuestIng(QuestID);

            if (qi != null)
            {
                long state_value;

                qi.GetData((long)Protocol.QUEST_ING.QUEST_FLAGTYPE, out state_value);

                if (state_value == (long)Protocol.QUEST_FLAGTYPE.REWARD_FLAG_ON || state_value == (long)Protocol.QUEST_FLAGTYPE.REWARD_ON)
                {
                    return true;
                }
            }

            return false;
        }

        #region 일일 미션 및 업적 퀘스트 완료 관련 함수...

        public static readonly string Const_Mission = "Mission";
        public static readonly string Const_MissionType = "MISSION_TYPE";
        public static readonly string Const_MissionInitType = "MISSION_INIT_TYPE";

        // 수행 완료한 미션 리스트
        public Dictionary<long, QuestIng> m_FinishedMission = new Dictionary<long, QuestIng>();

        // 리스트 보여주기용 개수 저장
        public Dictionary<MissionRepeatType, int> m_FinishedMissionCountDic = new Dictionary<MissionRepeatType, int>();

        /// <summary>
        /// Mirrors whether m_FinishedMission holds any entry; only AddFinishedQuest sets it, at the
        /// end of each call that passes its early returns.
        /// </summary>
        public bool IsHavingFinishedQuest { get; private set; }
        /// <summary>
        /// Returns the stored count for a repeat type, or 0 when that type has never been recorded.
        /// </summary>
        public int GetFinishedMissionCount(MissionRepeatType type)
        {
            int retValue = 0;

            if (m_FinishedMissionCountDic.ContainsKey(type))
            {
                retValue = m_FinishedMissionCountDic[type];
            }

            return retValue;
        }

        /// <summary>
        /// Keeps the finished-mission cache in step with one quest update. A quest whose TID is at
        /// least 20000 and whose repeat type is not Type_NONE is recorded once when its flag is
        /// REWARD_FLAG_ON, raising its type's count, and removed when its flag is REWARD_ON,
        /// lowering the count but never below 0. Any other flag changes no record but still
        /// refreshes IsHavingFinishedQuest.
        /// </summary>
        public void AddFinishedQuest(QuestIng quest)
        {
            // A null quest returns before IsHavingFinishedQuest is recomputed, as do the TID and
            // repeat-type filters below.
            if (quest == null)
                return;

            long flagType;
            quest.GetData((long)Protocol.QUEST_ING.QUEST_FLAGTYPE, out flagType);

            long questType;
            // The value named questType is the quest's QUEST_TID; it is the key used in
            // m_FinishedMission and the input to the repeat-type lookup.
            quest.GetData((long)Protocol.QUEST_ING.QUEST_TID, out questType);

            if (questType < 20000)
                return;

            // Example: a quest 20150 whose repeat type maps to Type_NONE returns here and leaves
            // every cache untouched.
            MissionRepeatType repeatType = TSingleton<CSUIManagerUtils>.Instance.GetMissionRepeatType(questType);

            if (repeatType == MissionRepeatType.Type_NONE)
                return;

            if (flagType == (long)Protocol.QUEST_FLAGTYPE.REWARD_FLAG_ON) // 수행 완료로 상태가 변경된 경우 (REWARD_FLAG_ON == 수행 완료)
            {
                // The ContainsKey guard keeps a repeated REWARD_FLAG_ON update for the same quest
                // from counting twice. Example: two such updates for quest 20150 leave its type's
                // count at 1.
                if (m_FinishedMission.ContainsKey(questType) == false)
                {
                    m_FinishedMission[questType] = quest;

                    if (m_FinishedMissionCountDic.ContainsKey(repeatType))
                    {
                        int value = m_FinishedMissionCountDic[repeatType];
                        // The pre-increment writes back the raised value; a stored 2 becomes 3.
                        m_FinishedMissionCountDic[repeatType] = ++value;
                    }
                    else
                    {
                        m_FinishedMissionCountDic[repeatType] = 1;
                    }
                }
            }
            else if(flagType == (long)Protocol.QUEST_FLAGTYPE.REWARD_ON)    // 퀘스트 보상 완료 상태인 경우 (REWARD_ON == 보상 수령 완료 == 퀘스트 취소와 동의어임)
            {
                // Only quests that passed through REWARD_FLAG_ON are in m_FinishedMission, so a
                // quest that goes straight to REWARD_ON leaves the counts alone.
                if (m_FinishedMission.ContainsKey(questType))
                {
                    m_FinishedMission.Remove(questType);

                    if (m_FinishedMissionCountDic.ContainsKey(repeatType))
                    {
                        int value = m_FinishedMissionCountDic[repeatType];
                        // The count floor is 0: a stored 0 stays 0 rather than going negative.
                        if (value > 0)
                            m_FinishedMissionCountDic[repeatType] = --value;
                    }
                    else    // 미션 수행을 완료하지 않은 경우 REWARD_FLAG_ON 플래그를 건너뛰어서 보상 완료가 됨. 
                    {
                        // 일일 퀘스트 : 안전
                        // 주간 퀘스트 : 안전
                        // 월간 퀘스트 : 안전
                        // 자유 퀘스트 : 불안정
                        // 업적 퀘스트 : 보상 수령 등으로 제거되므로 안전
                        m_FinishedMissionCountDic[repeatType] = 0;
                    }
                }
            }

            // Recomputed after every accepted update, so the flag follows the number of records,
            // not the per-type counters.
            if (m_FinishedMission.Count > 0)
                IsHavingFinishedQuest = true;
            else
                IsHavingFinishedQuest = false;

        }

#endregion

        // 부대 정보
        public TroopsPos AddNewTroopsPos(long TroopsPosID, List<VarDataPair> DataList, out bool IsNew)
        {
            // Get-or-create keyed by TroopsPosID, returning the existing TroopsPos with IsNew
            // false or a new one with IsNew true.
            TroopsPos existData = GetTroopsPos(TroopsPosID);
            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            TroopsPos newData = new TroopsPos();

            m_TroopsPosDataHT.Add(TroopsPosID, newData);

            IsNew = true;
            return newData;
        }

        public TroopsPos GetTroopsPos(long TroopsPosID)
        {
            if (m_TroopsPosDataHT.ContainsKey(TroopsPosID))
            {
                return m_TroopsPosDataHT[TroopsPosID];
            }

            return null;
        }

        /// <summary>
        /// Returns the TROOPSPOS_TROOPSPOSID value read from each stored TroopsPos rather than the
        /// dictionary key, so the list matches the keys only when the two were stored alike. Order
        /// follows dictionary enumeration.
        /// </summary>
        public List<long> GetTroopsPosList()
        {
            List<long> IDList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_TroopsPosDataHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long l_TroopsPosID;

                TroopsPos data = (TroopsPos)enumerator.Value;

                data.GetData((long)Protocol.DATA_CODE.TROOPSPOS_TROOPSPOSID, out l_TroopsPosID);

                IDList.Add(l_TroopsPosID);
            }

            return IDList;
        }

        // 건물 정보
        public UserBuilding AddNewUserBuilding(long UserBuildingUID, List<VarDataPair> DataList, out bool IsNew)
        {
            // Get-or-create for buildings keyed by their UID.
            UserBuilding existData = GetUserBuilding(UserBuildingUID);
            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            UserBuilding newData = new UserBuilding();

            m_BuildingInfoDataHT.Add(UserBuildingUID, newData);

            IsNew = true;
            return newData;
        }

        public UserBuilding GetUserBuilding(long UserBuildingUID)
        {
            if (m_BuildingInfoDataHT.ContainsKey(UserBuildingUID))
            {
                return m_BuildingInfoDataHT[UserBuildingUID];
            }

            return null;
        }

        /// <summary>
        /// Removing an absent UID does nothing.
        /// </summary>
        public void DeleteBuilding(long UserBuildingUID)
        {
            if (m_BuildingInfoDataHT.ContainsKey(UserBuildingUID))
            {
                m_BuildingInfoDataHT.Remove(UserBuildingUID);
            }
        }

        /// <summary>
        /// Finds a building by group: each building's USERBUILDING_NUSERBUILDINGTID is rounded down
        /// to a multiple of 1000 and compared with a_buildingGID. Example: a TID of 52003 gives
        /// 52003 - 3 = 52000, which matches a GID of 52000. The first match in enumeration order
        /// returns its USERBUILDING_NUSERBUILDINGUID; no match returns 0.
        /// </summary>
        public long GetBuilingUIDByGID(long a_buildingGID) // 인자로 준 GID 와 동일한 GID를 가진 건물의 UID 리턴
        {
            long tempTID = 0;
            long tempUID = 0;

            System.Collections.IDictionaryEnumerator enumerator = m_BuildingInfoDataHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                UserBuilding data = (UserBuilding)enumerator.Value;

                data.GetData((long)Protocol.DATA_CODE.USERBUILDING_NUSERBUILDINGTID, out tempTID);
                data.GetData((long)Protocol.DATA_CODE.USERBUILDING_NUSERBUILDINGUID, out tempUID);

                // For a negative TID the C# remainder keeps the sign, so -52003 % 1000 is -3 and
                // the rounded value is -52000.
                if (tempTID - tempTID % 1000 == a_buildingGID)
                {
                    return tempUID;
                }
            }

            return 0;
        }

        // 진형 정보
        public FormationPos AddNewFormationPos(long a_squardID, List<VarDataPair> DataList, out bool IsNew)
        {
            // Callers pass positive squad ids: GetFormationPosBySquad_ID rejects ids of 0 or
            // below, so for such an id the existing-entry check always misses and Dictionary.Add
            // runs.
            FormationPos existData = GetFormationPosBySquad_ID(a_squardID);
            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            FormationPos newData = new FormationPos();

            m_FormationPosDataHT.Add(a_squardID, newData);
            
            IsNew = true;
            return newData;
        }
#region 스타 효과 관리
        /// <summary>
        /// Get-or-create keyed by star GID.
        /// </summary>
        public StarEffect AddStarEffect(long StarGID, List<VarDataPair> DataList, out bool IsNew)
        {
            StarEffect existData = GetStarEffectByGID(StarGID);

            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            StarEffect newData = new StarEffect();

            m_StarEffectDataHT.Add(StarGID, newData);

            IsNew = true;
            return newData;
        }

        /// <summary>
        /// Returns null for an unknown GID.
        /// </summary>
        public StarEffect GetStarEffectByGID(long StarGID)
        {
            if (m_StarEffectDataHT.ContainsKey(StarGID))
            {
                return m_StarEffectDataHT[StarGID];
            }
            return null;
        }

        /// <summary>
        /// Reads the star effect id stored on the squad's formation under
        /// FORMATIONPOS_NSTAREFFECTID; a squad without a formation, which includes any id of 0 or
        /// below, gives 0.
        /// </summary>
        public long GetStarEffectTID(long a_SquadTID)
        {
            FormationPos currentFormation = GetFormationPosBySquad_ID(a_SquadTID);

            if (currentFormation != null)
            {
              
                long StarEffectID;

                currentFormation.GetData((long)Protocol.DATA_CODE.FORMATIONPOS_NSTAREFFECTID, out StarEffectID);
              
                return StarEffectID; 
            }
            return 0;
        }



        // 부대에 적용된 스타 효과ID GET
        public List<long> GetStarEffectIDList()
        {
            // Returns the STAREFFECT_NSTAREFFECTID value of every stored star effect, in
            // enumeration order and with repeats kept; the lookup by key always finds an entry
            // because the key comes from the same dictionary.
            List<long> list = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_StarEffectDataHT.GetEnumerator();

            while (enumerator.MoveNext())
            {
                StarEffect data = GetStarEffectByGID((long)enumerator.Key);
                long StarEffectID;
                data.GetData((long)Protocol.DATA_CODE.STAREFFECT_NSTAREFFECTID, out StarEffectID);
                list.Add(StarEffectID);
            }

            return list;
        }

        // 부대에 꼽힌 스타 이펙트 ID 리스트 GET ( 주어진 Index - 진행되지 않는 스타 이펙트 ID는 포함하지 않도록 함 )
        public List<long> GetStarEffectListTIDBySquadID(long a_Squad_ID )
        {

            // Collects stored effect ids from entries with a positive key whose
            // STAREFFECT_NSTAREFFECTID differs from that key. Example: key 7 holding id 7 is left
            // out, while key 7 holding id 12 adds 12.
            List<long> list = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_StarEffectDataHT.GetEnumerator();

            while (enumerator.MoveNext())
            {
                long StarGID = (long)enumerator.Key;
                if (StarGID > 0)
                {
                    StarEffect data = GetStarEffectByGID(StarGID);
                    if (data != null)
                    {
                        long StarEffectTID;
                        data.GetData((long)Protocol.DATA_CODE.STAREFFECT_NSTAREFFECTID, out StarEffectTID);

                        if (StarGID != StarEffectTID)
                        {
                            list.Add(StarEffectTID);
                        }
                    }
                }    
            }

            return list;
        }

#endregion
        /// <summary>
        /// Any id of 0 or below returns null without touching the dictionary; every formation query
        /// in this class goes through this guard.
        /// </summary>
        public FormationPos GetFormationPosBySquad_ID(long a_SquadTID)
        {
            if (a_SquadTID > 0 && m_FormationPosDataHT.ContainsKey(a_SquadTID))
            {
                FormationPos fp = m_FormationPosDataHT[a_SquadTID];
                return fp;
            }
            return null;
        }

        // 부대 출전 배치정보 판단 
        public long GetCurrentSquadTID(long a_SquadGID )
        {
            // Probes the three squad ids a_SquadGID + 1 to a_SquadGID + 3 in order and returns the
            // FORMATION_SQUADTID_1 value of the first formation whose FORMATION_SQUAD_USE_1 is 1.
            // Example: with GID 100, formations 101 and 102 present and only 102 in use, the
            // result is 102's FORMATION_SQUADTID_1. Returns 0 when none is in use.
            long tempVal = 0;
            for (int i = 1; i <= 3; i++)
            {
                FormationPos fp = GetFormationPosBySquad_ID(a_SquadGID + i);

                if (fp != null)
                {
                    long isUse = fp.GetVarValue((long)(Protocol.DATA_CODE.FORMATION_SQUAD_USE_1));

                    if (isUse == 1)
                        return fp.GetVarValue((long)(Protocol.DATA_CODE.FORMATION_SQUADTID_1));
                }

            }
            return tempVal;
        }


        /// <summary>
        /// 사용자가 보유한 모든 진형TID 리스트
        /// 출전 배치할 수 없는 진형의 TID 도 포함함.
        /// </summary>
        /// <returns></returns>
        public List<long> GetAllSquadTIDList()
        {
            // Returns every formation key once; Dictionary keys are already distinct, so the list
            // has one id per stored formation.
            List<long> RefSquadTIDList = new List<long>();

            var itor = m_FormationPosDataHT.GetEnumerator();

            while (itor.MoveNext())
            {
                long SquadGID = itor.Current.Key;

                if (RefSquadTIDList.Contains(SquadGID) == false) RefSquadTIDList.Add(SquadGID);
            }

            return RefSquadTIDList;
        }

        
        /// <summary>
        /// Counts filled main slots from Protocol.Const.INDEX up to DEF_SQUAD_FORMATION_COUNT_MAX.
        /// A slot counts when its ValidPosition value for the troop type is above 1, in which case
        /// the table value stands in for the commander, or otherwise when the formation holds a
        /// positive commander value for that slot. The same commander in two slots is counted
        /// twice.
        /// </summary>
        public long GetResultFormationCount(long a_SquadTID, long a_TroopsTID) //출전부대 배치수
        {
            long validPositon = 0;
            FormationPos fp = GetFormationPosBySquad_ID(a_SquadTID);
            if (fp != null)
            {
                long beginCount = (long)Protocol.Const.INDEX;
                long endedCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;

                long TroopsType = 0;
                // Without a positive troops id the troop type stays 0, and every ValidPosition
                // read below is made with troop type 0.
                if (a_TroopsTID > 0)
                {
                    TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                }

                long commanderType = 0;
                long validPositionType = 0;
                string commandcode = "VP_MAIN_POS";

                for (int loof = (int)beginCount; loof < endedCount; ++loof)
                {
                    // Column names are one-based while the loop index is zero-based: index 0 reads
                    // VP_MAIN_POS1 and index 4 reads VP_MAIN_POS5.
                    validPositionType = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                    // Values 0 and 1 fall through to the formation's own slot value read via
                    // GetEnum_Fin_Pos_Cmd; only values above 1 replace it.
                    if (validPositionType > 1)
                    {
                        commanderType = validPositionType;
                    }
                    else
                    {
                        commanderType = fp.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(loof));
                    }

                    if (commanderType > 0)
                    {
                        ++validPositon;
                    }
                }
            }

            return validPositon;
        } 

        /// <summary>
        /// Same slot walk as GetResultFormationCount, but collects the commander values instead of
        /// counting them and skips repeats, so a commander seen in two slots appears once and the
        /// list can be shorter than that count.
        /// </summary>
        public List<long> GetResultFormationList(long a_SquadTID, long a_TroopsTID) //출전부대 배치 리스트
        {
            List<long> CMDListID = new List<long>();

            FormationPos fp = GetFormationPosBySquad_ID(a_SquadTID);
            if (fp != null)
            {
                long beginCount = (long)Protocol.Const.INDEX;
                // This range covers the main slots from INDEX up to DEF_SQUAD_FORMATION_COUNT_MAX.
                long endedCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;

                long TroopsType = 0;
                if (a_TroopsTID > 0)
                {
                    TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                }

                long commanderType = 0;
                long validPositionType = 0;
                string commandcode = "VP_MAIN_POS";

                for (int loof = (int)beginCount; loof < endedCount; ++loof)
                {
                    validPositionType = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                    if (validPositionType > 1)
                    {
                        commanderType = validPositionType;
                    }
                    else
                    {
                        commanderType = fp.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(loof));
                    }

                    // Order follows slot order, keeping the first occurrence of each value.
                    if (commanderType > 0 && CMDListID.Contains(commanderType) == false)
                    {
                        CMDListID.Add(commanderType);
                    }
                }
            }

            return CMDListID;
        }


        /// <summary>
        /// Same test as GetResultFormationCount over the reinforce slots, which start at
        /// DEF_SQUAD_FORMATION_COUNT_MAX and span DEF_SQUAD_REINFORCE_COUNT_MAX slots. Their column
        /// names continue the VP_MAIN_POS numbering, so if the main maximum were 5 the first
        /// reinforce slot would read VP_MAIN_POS6.
        /// </summary>
        public long GetResultReinforceCount(long a_SquadTID, long a_TroopsTID) //예비부대 배치 수
        {
            long validPositon = 0;
            FormationPos fp = GetFormationPosBySquad_ID(a_SquadTID);
            if (fp != null)
            {
                long beginCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
                long endedCount = beginCount + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;

                long TroopsType = 0;
                if (a_TroopsTID > 0)
                {
                    TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                }

                long commanderType = 0;
                long validPositionType = 0;
                string commandcode = "VP_MAIN_POS";

                for (int loof = (int)beginCount; loof < endedCount; ++loof)
                {
                    validPositionType = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                    if (validPositionType > 1)
                    {
                        commanderType = validPositionType;
                    }
                    else
                    {
                        commanderType = fp.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(loof));
                    }

                    if (commanderType > 0)
                    {
                        ++validPositon;
                    }
                }
            }

            return validPositon;
        }

        /// <summary>
        /// Reinforce-range counterpart of GetResultFormationList, with the same first-occurrence
        /// de-duplication.
        /// </summary>
        public List<long> GetResultReinforceList(long a_SquadTID, long a_TroopsTID) //예비부대 배치 리스트
        {
            List<long> CMDListID = new List<long>();

            FormationPos fp = GetFormationPosBySquad_ID(a_SquadTID);
            if (fp != null)
            {
                long beginCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
                long endedCount = beginCount + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;

                long TroopsType = 0;
                if (a_TroopsTID > 0)
                {
                    TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                }

                long commanderType = 0;
                long validPositionType = 0;
                string commandcode = "VP_MAIN_POS";

                for (int loof = (int)beginCount; loof < endedCount; ++loof)
                {
                    validPositionType = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                    if (validPositionType > 1)
                    {
                        commanderType = validPositionType;
                    }
                    else
                    {
                        commanderType = fp.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(loof));
                    }

                    if (commanderType > 0 && CMDListID.Contains(commanderType) == false)
                    {
                        CMDListID.Add(commanderType);
                    }
                }
            }

            return CMDListID;
        }


        /// <summary>
        /// Reads the player's own nation through CSPlayer rather than this instance, then reports
        /// true when the maximum squad size from GetMaxSquadCount exceeds the number of filled main
        /// slots. Example: a maximum of 5 with 3 filled slots gives true, and 5 filled gives false.
        /// Non-positive squad ids give false.
        /// </summary>
        public bool IsEmptyBattleFormation(long a_SquadTID)
        {
            bool IsEmpty = false;

            if (a_SquadTID > 0)
            {
                long ownCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetSquadCommanderCount_Formation(a_SquadTID); // 출전부대 배치 수
                long possibleCount = CSPlayer.Instance.GetMaxSquadCount();

                if (possibleCount > ownCount)
                {
                    IsEmpty = true;
                }
            }

            return IsEmpty;
        }

        /// <summary>
        /// Counts formation slots holding a positive commander value over the main and reinforce
        /// ranges together, from INDEX to INDEX plus both maxima.
        /// </summary>
        public long GetSquadCommanderCount_All(long a_SquadTID)
        {
            long BeginCount = (long)Protocol.Const.INDEX;
            long EndedCount = BeginCount + CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;

            long myCount = GetSquadCommanderCount(a_SquadTID, BeginCount, EndedCount);
            return myCount;
        }

        /// <summary>
        /// Main-slot count only; IsEmptyBattleFormation compares this against the squad size limit.
        /// </summary>
        public long GetSquadCommanderCount_Formation(long a_SquadTID)
        {
            long BeginCount = (long)Protocol.Const.INDEX;
            long EndedCount = BeginCount + CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;

            long myCount = GetSquadCommanderCount(a_SquadTID, BeginCount, EndedCount);
            return myCount;
        }

        /// <summary>
        /// Reinforce-slot count; its range starts at DEF_SQUAD_FORMATION_COUNT_MAX instead of
        /// INDEX.
        /// </summary>
        public long GetSquadCommanderCount_Reinforce(long a_SquadTID)
        {
            long BeginCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
            long EndedCount = BeginCount + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;

            long myCount = GetSquadCommanderCount(a_SquadTID, BeginCount, EndedCount);
            return myCount;
        }

        /// <summary>
        /// Shared counter: walks slot indices from a_BeginCount up to but not including
        /// a_EndedCount and counts positive values read through GetEnum_Fin_Pos_Cmd. It ignores the
        /// ValidPosition table, so slots the table fills are counted only if the formation also
        /// holds a value there. Non-positive or unknown squads give 0.
        /// </summary>
        private long GetSquadCommanderCount(long a_SquadTID, long a_BeginCount, long a_EndedCount)
        {
            long retValue = 0;

            if (a_SquadTID > 0)
            {
                FormationPos fp = GetFormationPosBySquad_ID(a_SquadTID);
                if (fp != null)
                {
                    // With a begin of 0 and an end of 5, slots 0 to 4 are read.
                    for (int loof = (int)a_BeginCount; loof < (int)a_EndedCount; ++loof)
                    {
                        long commanderTID = fp.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(loof));

                        if (commanderTID > 0)
                        {
                            ++retValue;
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Counts table-fixed slots over a range whose end is INDEX plus twice
        /// DEF_SQUAD_FORMATION_COUNT_MAX; for example, INDEX 0 and a maximum of 5 give slots 0 to
        /// 9.
        /// </summary>
        public long GetValidCommanderCount_All(long a_TroopsTID)
        {
            long BeginCount = (long)Protocol.Const.INDEX;
            long EndedCount = BeginCount + CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;

            long myCount = GetValidCommanderCount(a_TroopsTID, BeginCount, EndedCount);
            return myCount;
        }

        /// <summary>
        /// Counts main slots whose ValidPosition value for the troop type is above 1, that is, the
        /// slots the table fills by itself, whatever the formation holds.
        /// </summary>
        public long GetValidCommanderCount_Formation(long a_TroopsTID)
        {
            long BeginCount = (long)Protocol.Const.INDEX;
            long EndedCount = BeginCount + CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;

            long myCount = GetValidCommanderCount(a_TroopsTID, BeginCount, EndedCount);
            return myCount;
        }

        /// <summary>
        /// Same count over the reinforce range.
        /// </summary>
        public long GetValidCommanderCount_Reinforce(long a_TroopsTID)
        {
            long BeginCount = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
            long EndedCount = BeginCount + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX;

            long myCount = GetValidCommanderCount(a_TroopsTID, BeginCount, EndedCount);
            return myCount;
        }

        /// <summary>
        /// Needs a positive troops id and a positive TPOS_VALIDPOSITON troop type, otherwise it
        /// returns 0; each counted slot is one whose VP_MAIN_POS column value exceeds 1.
        /// </summary>
        private long GetValidCommanderCount(long a_TroopsTID, long a_BeginCount, long a_EndedCount)
        {
            long retValue = 0;

            if (a_TroopsTID > 0)
            {
                long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
                if (TroopsType > 0)
                {
                    long validPosition = 0;
                    string commandcode = "VP_MAIN_POS";

                    for (int loof = (int)a_BeginCount; loof < (int)a_EndedCount; ++loof)
                    {
                        validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                        if (validPosition > 1)
                        {
                            ++retValue;
                        }
                    }
                }
            }

            return retValue;
        }


        /// <summary>
        /// 출전 부대에서 쓸 수 있는 수호 지휘관이 존재하는 경우
        /// </summary>
        /// <param name="a_TroopsTID"></param>
        /// <returns></returns>
        public bool IsExistProtectCMDTID(long a_TroopsTID)
        {
            // True when GetValidProtectCount finds at least one main slot holding the troop type's
            // protect value; non-positive troops ids give false without any table read.
            bool bResult = false;

            if (a_TroopsTID > 0)
            {
                long valid = GetValidProtectCount(a_TroopsTID);
                
                if (valid > 0)
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// 출전 부대에서 수호 지휘관의 수
        /// </summary>
        /// <param name="a_TroopsTID"></param>
        /// <returns></returns>
        public long GetValidProtectCount(long a_TroopsTID)
        {
            // Counts main slots whose VP_MAIN_POS value equals the troop type's VP_CMD_PROTECT
            // value, starting at CSConstants.Indext.Main rather than Protocol.Const.INDEX. A
            // protect value of 0 or less returns 0. Example: protect value 9 with columns 9, 0, 9,
            // 1, 3 gives 2.
            long retValue = 0;

            if (a_TroopsTID > 0)
            {
                long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                if (TroopsType > 0)
                {
                    long validProtect = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType);

                    if (validProtect > 0)
                    {
                        long validPosition = 0;
                        string commandcode = "VP_MAIN_POS";

                        for (int loof = (int)CSConstants.Indext.Main; loof < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++loof)
                        {
                            validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                            if (validPosition == validProtect)
                            {
                                ++retValue;
                            }
                        }
                    }
                }
            }

            return retValue;
        }


        /// <summary>
        /// For a commander placed in the squad's formation, checks whether the table fixes a value
        /// above 1 for that commander's slot. The slot comes from GetIndexCMD and is offset to the
        /// one-based column suffix. Like IsEmptyBattleFormation, it reads the formation from the
        /// player's nation via CSPlayer rather than from this instance.
        /// </summary>
        public bool IsExistVPHelper_All(long a_SquadTID, long a_TroopsTID, long a_CMDUID)
        {
            bool result = false;

            if (a_TroopsTID > 0)
            {
                FormationPos fp = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
                if (fp != null)
                {
                    int index = fp.GetIndexCMD(a_CMDUID) + (int)CSConstants.Indext.One;// formation Main_cmd_pos 0base
                    // The offset position must be positive before any column is read; otherwise
                    // the result stays false.
                    if (index > 0)
                    {
                        long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                        if (TroopsType > 0)
                        {
                            long validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, TroopsType);
                            if (validPosition > 1)
                            {
                                result = true;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same slot test as IsExistVPHelper_All, but a slot whose value equals a positive
        /// VP_CMD_PROTECT is excluded, leaving only ordinary fixed slots. Example: protect value 9
        /// and slot value 9 give false, while slot value 4 gives true.
        /// </summary>
        public bool IsExistVPHelper_General(long a_SquadTID, long a_TroopsTID, long a_CMDUID)
        {
            bool result = false;

            if (a_TroopsTID > 0)
            {
                FormationPos fp = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
                if (fp != null)
                {
                    int index = fp.GetIndexCMD(a_CMDUID) + (int)CSConstants.Indext.One;// formation Main_cmd_pos 0base
                    if (index > 0)
                    {
                        long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                        if (TroopsType > 0)
                        {
                            long validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, TroopsType);
                            if (validPosition > 1)
                            {
                                result = true;

                                long validProtect = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType);

                                if (validProtect > 0 && validPosition == validProtect)
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// True only when the slot value is above 1 and equals a positive VP_CMD_PROTECT, so for
        /// the same inputs this and IsExistVPHelper_General never both return true.
        /// </summary>
        public bool IsExistVPHelper_Protect(long a_SquadTID, long a_TroopsTID, long a_CMDUID)
        {
            bool result = false;

            if (a_TroopsTID > 0)
            {
                FormationPos fp = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
                if (fp != null)
                {
                    int index = fp.GetIndexCMD(a_CMDUID) + (int)CSConstants.Indext.One;// formation Main_cmd_pos 0base
                    if (index > 0)
                    {
                        long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                        if (TroopsType > 0)
                        {
                            long validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, TroopsType);
                            if (validPosition > 1)
                            {
                                long validProtect = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType);

                                if (validProtect > 0 && validPosition == validProtect)
                                {
                                    result = true;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// True when the formation's slot at a_Index, read through GetEnum_Fin_Pos_Cmd, holds a
        /// positive value. The index is used as given, zero-based and with no offset; negative
        /// indices and non-positive squad ids give false.
        /// </summary>
        public bool IsExistSquadFormation(long a_SquadTID, long a_Index)
        {
            bool bExceptionResult = false;

            if (a_SquadTID > 0)
            {
                FormationPos fp = GetFormationPosBySquad_ID(a_SquadTID);
                if (fp != null)
                {
                    if (a_Index >= 0) // formation Main_cmd_pos 0base 서버는 1 base 라서 변경하지 않는다.
                    {
                        long Tid = fp.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)a_Index));
                        if (Tid > 0)
                        {
                            bExceptionResult = true;
                        }
                    }
                }
            }

            return bExceptionResult;
        }


        /// <summary>
        /// Index-based form of IsExistVPHelper_All that needs no formation: true when
        /// VP_MAIN_POS(a_Index + offset) for the troop type is above 1.
        /// </summary>
        public bool IsExistVP_HelperCommander(long a_TroopsTID, long a_Index)
        {
            bool bExceptionResult = false;

            if (a_TroopsTID > 0)
            {
                int index = (int)a_Index + (int)CSConstants.Indext.One;// formation Main_cmd_pos 0base

                if (index > 0)
                {
                    long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                    if (TroopsType > 0)
                    {
                        long validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, TroopsType);
                        if (validPosition > 1)
                        {
                            bExceptionResult = true;
                        }
                    }
                }
            }

            return bExceptionResult;
        }

        /// <summary>
        /// True for a fixed slot (value above 1) that is not the protect slot; when the troop type
        /// has no positive protect value, every fixed slot qualifies. Example: protect 0 and slot
        /// value 4 give true, while protect 9 and slot value 9 give false.
        /// </summary>
        public bool IsExistVP_GeneralCommander(long a_TroopsTID, long a_Index)
        {
            bool bExceptionResult = false;


            if (a_TroopsTID > 0)
            {
                int index = (int)a_Index + (int)CSConstants.Indext.One;// formation Main_cmd_pos 0base

                if (index > 0)
                {
                    long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                    if (TroopsType > 0)
                    {
                        long validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, TroopsType);

                        if (validPosition > 1)
                        {
                            long validPositionProtect = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType);

                            if (validPositionProtect > 0)
                            {
                                if (validPosition != validPositionProtect)
                                {
                                    bExceptionResult = true;
                                }
                            }
                            else
                            {
                                bExceptionResult = true;
                            }
                        }
                    }
                }
            }

            return bExceptionResult;
        }

        /// <summary>
        /// True only for a fixed slot whose value equals a positive protect value; together with
        /// IsExistVP_GeneralCommander it puts every fixed slot into exactly one of the two groups.
        /// </summary>
        public bool IsExistVP_ProtectCommander(long a_TroopsTID, long a_Index)
        {
            bool bExceptionResult = false;

            if (a_TroopsTID > 0)
            {
                int index = (int)a_Index + (int)CSConstants.Indext.One;// formation Main_cmd_pos 0base

                if (index > 0)
                {
                    long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                    if (TroopsType > 0)
                    {
                        long validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, TroopsType);

                        if (validPosition > 1)
                        {
                            long validPositionProtect = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType);
                            if (validPositionProtect > 0 && validPosition == validPositionProtect)
                            {
                                bExceptionResult = true;
                            }
                        }
                    }
                }
            }

            return bExceptionResult;
        }

        /// <summary>
        /// Returns the raw VP_MAIN_POS value for the offset column of a_Index, including the 0 and
        /// 1 values that the other checks do not treat as fixed; a non-positive troops id or troop
        /// type gives 0.
        /// </summary>
        public long GetVP_HelperCommanderTID(long a_TroopsTID, long a_Index)
        {
            long tempID = 0;

            if (a_TroopsTID > 0)
            {
                int index = (int)a_Index + (int)CSConstants.Indext.One;// formation Main_cmd_pos 0base

                if (index > 0)
                {
                    long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                    if (TroopsType > 0)
                    {
                        tempID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, TroopsType);
                    }
                }
            }

            return tempID;
        }

        /// <summary>
        /// Returns the troop type's VP_CMD_PROTECT value, or 0 when the troops id or its troop type
        /// is not positive.
        /// </summary>
        public long GetVP_ProtectCommanderTID(long a_TroopsTID)
        {
            long nResultID = 0;

            if (a_TroopsTID > 0)
            {
                long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                if (TroopsType > 0)
                {
                    nResultID = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType);
                }
            }

            return nResultID;
        }


        /// <summary>
        /// A slot counts as locked when its VP_MAIN_POS value is exactly 0; a missing troop type
        /// yields false rather than locked.
        /// </summary>
        public bool IsVP_LockSlotState(long a_TroopsTID, long a_Index) // 해당 슬롯이 잠기는 부대 지위 여부
        {
            bool IsExceptionResult = false;

            if (a_TroopsTID > 0)
            {
                int index = (int)a_Index + (int)CSConstants.Indext.One;// formation Main_cmd_pos 0base

                if (index > 0)
                {
                    long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                    if (TroopsType > 0)
                    {
                        long validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + index, TroopsType);

                        if (validPosition == 0)
                        {
                            IsExceptionResult = true;
                        }
                    }
                }
            }

            return IsExceptionResult;
        }

        /// <summary>
        /// Counts main slots with a value of 0, the same lock test as IsVP_LockSlotState applied
        /// across the range starting at CSConstants.Indext.Main.
        /// </summary>
        public long GetValidLockSlotCount(long a_TroopsTID)
        {
            long retValue = 0;

            if (a_TroopsTID > 0)
            {
                long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

                if (TroopsType > 0)
                {
                    long validPosition = 0;
                    string commandcode = "VP_MAIN_POS";

                    for (int loof = (int)CSConstants.Indext.Main; loof < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++loof)
                    {
                        validPosition = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                        if (validPosition == 0)
                        {
                            ++retValue;
                        }
                    }
                }
            }

            return retValue;
        }


        /// <summary>
        /// Counts main slots that the formation leaves empty but the table fills with a value above
        /// 1 after GetDicHelperNPC maps protect slots to 0, so only non-protect fixed slots are
        /// counted. Both maps come back empty for a non-positive or unknown id, and the result is
        /// then 0.
        /// </summary>
        public long GetSlotNotOverlapCMDCount(long a_SquadTID, long a_TroopTID)
        {
            long retValue = 0;

            Dictionary<long, long> DicFormation = GetDicFormation(a_SquadTID);
            Dictionary<long, long> DicHelper = GetDicHelperNPC(a_TroopTID);

            for (int loof = 0; loof < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; loof++)
            {
                // Both ContainsKey checks guard the case where either map came back empty.
                if (DicFormation.ContainsKey(loof) && DicHelper.ContainsKey(loof))
                {
                    if (DicFormation[loof] == 0 && DicHelper[loof] > 1)
                    {
                        retValue++;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Counts slots where the helper map entry equals the troop type's positive VP_CMD_PROTECT
        /// value, the formation slot is empty and the entry is above 1; a troops id or troop type
        /// of 0 or below returns 0.
        /// </summary>
        public long GetSlotOverlapProtectCMDCount(long a_SquadTID, long a_TroopTID)
        {
            long retValue = 0;

            Dictionary<long, long> DicFormation = GetDicFormation(a_SquadTID);
            Dictionary<long, long> DicHelper = GetDicHelperNPC(a_TroopTID);

            if (a_TroopTID > 0)
            {
                long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopTID);

                if (TroopsType > 0)
                {
                    long validPositionProtect = CSVDataParser.Instance.GetIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType);
                    if (validPositionProtect > 0)
                    {
                        for (int loof = 0; loof < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++loof)
                        {
                            if (DicFormation.ContainsKey(loof) && DicHelper.ContainsKey(loof))
                            {
                                if (validPositionProtect == DicHelper[loof] && DicFormation[loof] == 0 && DicHelper[loof] > 1)
                                {
                                    retValue++;
                                }
                            }
                        }
                    }
                }
            }

            return retValue; 
        }

        /// <summary>
        /// Counts slots where the formation holds a commander but the helper map holds 0; because
        /// GetDicHelperNPC maps protect slots to 0, this covers protect slots as well as locked
        /// ones.
        /// </summary>
        public long GetLockSlotOverlapCMDCount(long a_SquadTID, long a_TroopTID)
        {
            long retValue = 0;

            Dictionary<long, long> DicFormation = GetDicFormation(a_SquadTID);
            Dictionary<long, long> DicHelper = GetDicHelperNPC(a_TroopTID);

            for (int loof = 0; loof < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++loof)
            {
                if (DicFormation.ContainsKey(loof) && DicHelper.ContainsKey(loof))
                {
                    if (DicFormation[loof] > 0 && DicHelper[loof] == 0)
                    {
                        retValue++;
                    }
                }
            }

            return retValue;
        }


        /// <summary>
        /// Builds a map from zero-based slot index to the formation's commander value for the main
        /// slots starting at 0; an unknown or non-positive squad gives an empty map.
        /// </summary>
        private Dictionary<long, long> GetDicFormation(long a_SquadTID)
        {
            Dictionary<long, long> DicFormation = new Dictionary<long, long>();

            if (a_SquadTID > 0)
            {
                FormationPos fp = GetFormationPosBySquad_ID(a_SquadTID);
                if (fp != null)
                {
                    for (int loof = 0; loof < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; loof++)
                    {
                        long commanderTID = fp.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(loof));
                        DicFormation.Add(loof, commanderTID);
                    }
                }
            }

            return DicFormation;
        }

        /// <summary>
        /// Builds a map from zero-based slot index to the value of the matching one-based
        /// VP_MAIN_POS column, replacing any value equal to VP_CMD_PROTECT with 0. When the protect
        /// value is 0, only slots already at 0 match, so nothing changes. Example: protect 9 with
        /// columns 4, 9, 0 maps to 4, 0, 0.
        /// </summary>
        private Dictionary<long, long> GetDicHelperNPC(long a_TroopTID)
        {
            Dictionary<long, long> DicHelper = new Dictionary<long, long>();

            if (a_TroopTID > 0)
            {
                long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopTID);
                if (TroopsType > 0)
                {
                    long protect = CSVDataParser.Instance.GetIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType); // 수호장수
                    long position = 0;
                    string commandcode = "VP_MAIN_POS";

                    for (int loof = 0; loof < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++loof)
                    {
                        position = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                        if (position == protect)
                        {
                            position = 0;
                        }

                        DicHelper.Add(loof, position);
                    }
                }
            }

            return DicHelper;
        }

        /// <summary>
        /// Same map as GetDicHelperNPC, but protect slots keep their table value.
        /// </summary>
        private Dictionary<long, long> GetDicHelperAll(long a_TroopTID)
        {
            Dictionary<long, long> DicHelper = new Dictionary<long, long>();

            if (a_TroopTID > 0)
            {
                long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopTID);
                if (TroopsType > 0)
                {
                    long protect = CSVDataParser.Instance.GetIntData("ValidPosition", "VP_CMD_PROTECT", TroopsType); // 수호장수
                    long position = 0;
                    string commandcode = "VP_MAIN_POS";

                    for (int loof = 0; loof < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++loof)
                    {
                        position = CSVDataParser.Instance.GetCSVIntData("ValidPosition", commandcode + (loof + 1), TroopsType);

                        DicHelper.Add(loof, position);
                    }
                }
            }

            return DicHelper;
        }


        /// <summary>
        /// Counts inventory items with a non-zero ITEM_NITEMTID whose Item table ITEM_TYPE passes
        /// IsEquipType; only m_ItemComponentData is scanned, not items reached through commanders.
        /// </summary>
        public long GetEquipItemCount()
        {
            long retValue = 0;

            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ItemComponent IC = (ItemComponent)enumerator.Value;

                long itemTID;

                IC.GetData((long)Protocol.DATA_CODE.ITEM_NITEMTID, out itemTID);

                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);

                    if (CSItemBasicInfo.Instance.IsEquipType(itemType) == true)
                    {
                        ++retValue;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns the UIDs of inventory items whose type passes IsEquipable, a separate test from
        /// the IsEquipType used by GetListEquipItemUID; items with TID 0 are skipped.
        /// </summary>
        public List<long> GetListEquipableUID()
        {
            List<long> IDList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ItemComponent IC = (ItemComponent)enumerator.Value;

                long itemTID;

                IC.GetData((long)Protocol.DATA_CODE.ITEM_NITEMTID, out itemTID);

                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);

                    if (CSItemBasicInfo.Instance.IsEquipable(itemType) == true)
                    {
                        //장비 인벤토리 미장착 템만
                        IDList.Add(IC.GetItemUID());
                    }
                }
            }

            return IDList;
        }


        /// <summary>
        /// UIDs of inventory items whose type passes IsEquipType, the same set that
        /// GetEquipItemCount counts.
        /// </summary>
        public List<long> GetListEquipItemUID()
        {
            List<long> IDList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ItemComponent IC = (ItemComponent)enumerator.Value;

                long itemTID;

                IC.GetData((long)Protocol.DATA_CODE.ITEM_NITEMTID, out itemTID);

                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);

                    if (CSItemBasicInfo.Instance.IsEquipType(itemType) == true)
                    {
                        // 지휘관별 장비 인벤토리 모두 포함
                        IDList.Add(IC.GetItemUID());
                    }
                }
            }

            return IDList;
        }

        /// <summary>
        /// UIDs of inventory items whose type passes IsJewelItem.
        /// </summary>
        public List<long> GetListJewelUID()
        {
            List<long> IDList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ItemComponent IC = (ItemComponent)enumerator.Value;

                long itemTID;

                IC.GetData((long)Protocol.DATA_CODE.ITEM_NITEMTID, out itemTID);

                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);

                    if (CSItemBasicInfo.Instance.IsJewelItem(itemType) == true)
                    {
                        // 지휘관별 장비 인벤토리 모두 포함
                        IDList.Add(IC.GetItemUID());
                    }
                }
            }

            return IDList;
        }

        /// <summary>
        /// UIDs of inventory items whose type passes IsMaterialType, whatever their
        /// ITEM_POSSIBLE_USE value.
        /// </summary>
        public List<long> GetListMaterialItem()
        {
            List<long> IDList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ItemComponent IC = (ItemComponent)enumerator.Value;

                long itemTID;

                IC.GetData((long)Protocol.DATA_CODE.ITEM_NITEMTID, out itemTID);

                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);

                    if (CSItemBasicInfo.Instance.IsMaterialType(itemType) == true)
                    {
                        IDList.Add(IC.GetItemUID());
                    }

                }
            }

            return IDList;
        }


      

        /// <summary>
        /// Material items further filtered by the Item table's ITEM_POSSIBLE_USE being POSSIBLE;
        /// both table values are read for every item with a non-zero TID, even non-materials.
        /// </summary>
        public List<long> GetListUsabletMaterialItem()
        {
            List<long> IDList = new List<long>();  // 사용 가능한  재료만 보여준다... 

            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ItemComponent IC = (ItemComponent)enumerator.Value;

                long itemTID;

                IC.GetData((long)Protocol.DATA_CODE.ITEM_NITEMTID, out itemTID);

                if (itemTID != 0)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemTID);
                    long isPossibleType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_POSSIBLE_USE", itemTID);

                    if (CSItemBasicInfo.Instance.IsMaterialType(itemType) == true)
                    {
                        if (isPossibleType == (long)Protocol.ITEM_POSSIBLE_USE.POSSIBLE)
                        {
                            IDList.Add(IC.GetItemUID());
                        }
                    }
                }
            }

            return IDList;
        }


        /// <summary>
        /// Walks every commander's equipped UIDs and keeps those whose type passes IsEquipType.
        /// GetAllEquipedItemUIDList is called again for each loop test and element read, so it runs
        /// once per step rather than once per commander.
        /// </summary>
        public List<long> GetCMDAllEquipItemUIDList()
        {
            List<long> list = new List<long>();
            
            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;

                if (cmd != null)
                {
                    for (int loof = 0; loof < cmd.GetAllEquipedItemUIDList().Count; ++loof)
                    {
                        long ItemUID = cmd.GetAllEquipedItemUIDList()[loof];

                        long itemTypeValue = CSItemBasicInfo.Instance.GetItemType(ItemUID);

                        if (CSItemBasicInfo.Instance.IsEquipType(itemTypeValue))
                        {
                            list.Add(ItemUID); 
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Same walk as GetCMDAllEquipItemUIDList with IsJewelItem as the filter.
        /// </summary>
        public List<long> GetCMDAllEquipJewelUIDList()
        {
            List<long> list = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;

                if (cmd != null)
                {
                    for (int loof = 0; loof < cmd.GetAllEquipedItemUIDList().Count; ++loof)
                    {
                        long ItemUID = cmd.GetAllEquipedItemUIDList()[loof];

                        long itemTypeValue = CSItemBasicInfo.Instance.GetItemType(ItemUID);

                        if (CSItemBasicInfo.Instance.IsJewelItem(itemTypeValue))
                        {
                            list.Add(ItemUID);
                        }
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// 지휘관에 장착 중인 아이템UID인가? 
        /// </summary>
        /// <param name="a_ItemUID"></param>
        /// <returns></returns>
        public bool IsStorageItemChampion(long a_ItemUID)
        {
            // Linear search through every commander's equipped list that returns true at the first
            // commander holding the UID. The cost grows with commanders times equipped items, and
            // the slot queries below call it once per candidate item.
            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;

                if (cmd != null)
                {
                    for (int loof = 0; loof < cmd.GetAllEquipedItemUIDList().Count; ++loof)
                    {
                        if (cmd.GetAllEquipedItemUIDList()[loof] == a_ItemUID) return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// 장비 인벤토리에 보관 중인 아이템인가? 
        /// </summary>
        /// <param name="a_ItemUID"></param>
        /// <returns></returns>
        public bool IsStorageItemInventory(long a_ItemUID)
        {
            // Compares each inventory item's stored ITEM_DWITEMUID with the argument, not the
            // dictionary key; AddNewItem writes that value when it creates an entry.
            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ItemComponent IC = (ItemComponent)enumerator.Value;
                long itemEID;

                IC.GetData((long)Protocol.DATA_CODE.ITEM_DWITEMUID, out itemEID);

                if (itemEID == a_ItemUID)
                {
                    return true;
                }
            }
            return false;
        }

        //지휘관에 장착되어 있는 아이템
        public ItemComponent GetChampionItem(long a_ItemUID)
        {
            // Returns the item object from the first commander whose equipped list contains the
            // UID, via that commander's GetItemByUID; null when no commander lists it.
            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;

                if (cmd != null)
                {
                    for (int loof = 0; loof < cmd.GetAllEquipedItemUIDList().Count; ++loof)
                    {
                        if (cmd.GetAllEquipedItemUIDList()[loof] == a_ItemUID)
                        {
                            return cmd.GetItemByUID(a_ItemUID);
                        }
                    }
                }
            }

            return null;
        }
        //장비 인벤토리 아이템
        public ItemComponent GetItemComponent(long a_ItemUID)
        {
            // Commander-equipped items take precedence: the commander check runs first, and the
            // inventory is consulted only when no commander lists the UID. Non-positive UIDs
            // return null without any search.
            ItemComponent retValue = null;

            if (a_ItemUID > 0)
            {
                if (IsStorageItemChampion(a_ItemUID) == true)
                {
                    retValue = GetChampionItem(a_ItemUID);
                }
                else if (IsStorageItemInventory(a_ItemUID) == true)
                {
                    retValue = GetItemByUID(a_ItemUID);
                }
            }

            return retValue;
        }

        // 현재 지휘관에 장착중인 아이템이 어떤 지휘관에 장착중인지 
        public long GetEquipItemIDToChampion(long a_ItemUID)
        {
            // Returns the CMD_UID of the first commander listing the item as equipped, or 0 when
            // none does or the UID is not positive; GetCmdIDInCmdByEID answers a similar question
            // but reports -1 when nothing is found.
            if (a_ItemUID> 0)
            {
                System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    Commander cmd = (Commander)enumerator.Value;

                    if (cmd != null)
                    {
                        for (int loof = 0; loof < cmd.GetAllEquipedItemUIDList().Count; ++loof)
                        {
                            if (cmd.GetAllEquipedItemUIDList()[loof] == a_ItemUID)
                            {
                                return cmd.GetCMD_UID();
                            }
                        }
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// 지휘관에게 장착이 가능한 상태의 특정 타입(세부항목) 아이템이 있는가?
        /// </summary>
        /// <param name="a_CMDUID"></param>
        /// <param name="a_ItemType"></param>
        /// <returns></returns>
        public bool IsHaveEquipItem(long a_CMDUID, long a_ItemType)
        {
            // True when an equipable inventory item from GetListEquipableUID has exactly the
            // requested ITEM_TYPE and no commander lists it as equipped; it stops at the first
            // such item.
            List<long> EItemList = GetListEquipableUID();

            for (int loof = 0; loof < EItemList.Count; loof++)
            {
                ItemComponent itemInfo = GetItemByUID(EItemList[loof]);

                if (itemInfo != null)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemInfo.GetItemTID());

                    if (itemType == a_ItemType)
                    {
                        if (IsStorageItemChampion(EItemList[loof]) == false)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 지휘관에게 장착이 가능한 상태의 아이템 분류값이  (장착 부위 | 보석 | 재료) 아이템이 있는지 
        /// </summary>
        /// <param name="a_CMDUID"></param>
        /// <param name="a_ItemSlot"></param>
        /// <returns></returns>
        public bool IsHaveEquipableBySlot(long a_CMDUID, long a_ItemSlot)
        {
            //인벤토리 & 진급재료 포함
            List<long> EItemList = GetListEquipableUID();

            // Same as IsHaveEquipItem but matches any item type in the slot's list from
            // GetItemTypeListInSlot; that list is fetched again for each candidate item.
            for (int loof = 0; loof < EItemList.Count; loof++)
            {
                ItemComponent itemInfo = GetItemByUID(EItemList[loof]);

                if (itemInfo != null)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemInfo.GetItemTID());

                    List<long> itemtypelist = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int typelistCount = 0; typelistCount < itemtypelist.Count; typelistCount++)
                    {
                        if (itemType == itemtypelist[typelistCount])
                        {
                            if (IsStorageItemChampion(EItemList[loof]) == false)
                            {
                                return true;
                            }

                        }
                    }

                }
            }

            return false;
        }

        /// 지휘관에게 장착이 가능한 상태의 아이템 분류값이 장착 부위 아이템이 있는지 
        public bool IsHaveEquipItemBySlot(long a_CMDUID, long a_ItemSlot)
        {   //인벤토리 
            // Slot test over the IsEquipType list from GetListEquipItemUID instead of the
            // IsEquipable list.
            List<long> EItemList = GetListEquipItemUID();

            for (int loof = 0; loof < EItemList.Count; loof++)
            {
                ItemComponent itemInfo = GetItemByUID(EItemList[loof]);

                if (itemInfo != null)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemInfo.GetItemTID());

                    List<long> itemtypelist = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int typelistCount = 0; typelistCount < itemtypelist.Count; typelistCount++)
                    {
                        if (itemType == itemtypelist[typelistCount])
                        {
                            // 지휘관에게 장착이 가능한 상태의 아이템 분류값이  장착 부위 아이템이 있는지 

                            if (IsStorageItemChampion(EItemList[loof]) == false)
                            {
                                return true;
                            }

                        }
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// Slot test over jewel items only.
        /// </summary>
        public bool IsHaveJewelBySlot(long a_CMDUID, long a_ItemSlot)
        {
            List<long> EItemList = GetListJewelUID();

            for (int loof = 0; loof < EItemList.Count; loof++)
            {
                ItemComponent itemInfo = GetItemByUID(EItemList[loof]);

                if (itemInfo != null)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemInfo.GetItemTID());

                    List<long> itemtypelist = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int typelistCount = 0; typelistCount < itemtypelist.Count; typelistCount++)
                    {
                        if (itemType == itemtypelist[typelistCount])
                        {
                            // 지휘관에게 장착이 가능한 상태의 아이템 분류값이  장착 부위 아이템이 있는지 

                            if (IsStorageItemChampion(EItemList[loof]) == false)
                            {
                                return true;
                            }
                        }
                    }

                }
            }

            return false;
        }


        /// <summary>
        /// 지휘관에게 장착이 가능한 상태의 특정 타입(세부항목) 아이템이 있는지 목록을 반환한다.
        /// </summary>
        /// <param name="a_ItemType"></param>
        /// <returns></returns>
        public List<long> GetHaveEquipItemUIDList(long a_ItemType)
        {
            // Lists inventory equip-type items with exactly a_ItemType that no commander has
            // equipped, in the order GetListEquipItemUID returned them.
            List<long> IDList = new List<long>();

            List<long> EquipItemList = GetListEquipItemUID();

            for (int loof = 0; loof < EquipItemList.Count; loof++)
            {
                ItemComponent itemInfo = GetItemByUID(EquipItemList[loof]);

                if (itemInfo != null)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemInfo.GetItemTID());

                    if (itemType == a_ItemType)
                    {
                        if (IsStorageItemChampion(EquipItemList[loof]) == false)
                        {
                            IDList.Add(EquipItemList[loof]);
                        }
                    }
                }
            }

            return IDList;
        }

        /// <summary>
        /// 지휘관에게 장착이 가능한 상태의 아이템 분류값이   장착 부위 | 보석 | 재료중에서  특정 아이템 분류값이(장착 부위) 타입의 목록을 반환한다.
        /// </summary>
        /// <param name="a_ItemSlot"></param>
        /// <returns></returns>
        public List<long> GetHaveEquipableListBySlot(long a_ItemSlot) // 장착 아이템(장착 부위 | 보석 | 재료)
        {
            // List form of IsHaveEquipableBySlot: every unequipped equipable item whose type
            // appears in the slot's type list. The continue only moves on to the next type in the
            // inner loop.
            List<long> IDList = new List<long>();

            List<long> EquipItemList = GetListEquipableUID();

            for (int loof = 0; loof < EquipItemList.Count; loof++)
            {
                ItemComponent itemInfo = GetItemByUID(EquipItemList[loof]);

                if (itemInfo != null)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemInfo.GetItemTID());

                    List<long> itemtypelist = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int typelistCount = 0; typelistCount < itemtypelist.Count; typelistCount++)
                    {
                        if (itemType == itemtypelist[typelistCount])
                        {
                            if (IsStorageItemChampion(EquipItemList[loof]) == false)
                            {
                                IDList.Add(EquipItemList[loof]);
                            }
                            continue;
                        }
                    }
                }
            }

            return IDList;
        }

        /// 장착 부위 아이템
        public List<long> GetHaveEquipItemUIDListBySlot(long a_ItemSlot)
        {

            // Same collection over equip-type items from GetListEquipItemUID.
            List<long> IDList = new List<long>();

            List<long> EquipItemList = GetListEquipItemUID();

            for (int loof = 0; loof < EquipItemList.Count; loof++)
            {
                ItemComponent itemInfo = GetItemByUID(EquipItemList[loof]);

                if (itemInfo != null)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemInfo.GetItemTID());

                    List<long> itemtypelist = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int typelistCount = 0; typelistCount < itemtypelist.Count; typelistCount++)
                    {
                        if (itemType == itemtypelist[typelistCount])
                        {
                            if (IsStorageItemChampion(EquipItemList[loof]) == false)
                            {
                                IDList.Add(EquipItemList[loof]);
                            }
                            continue;
                        }
                    }
                }
            }


            return IDList;
        }

        ///  보석 아이템
        public List<long> GetHaveEquipJewelUIDListBySlot(long a_ItemSlot)
        {
            // Same collection over jewel items from GetListJewelUID.
            List<long> IDList = new List<long>();

            // 인벤토리 보석 (재료는 없음 )
            List<long> EquipItemList = GetListJewelUID();

            for (int loof = 0; loof < EquipItemList.Count; loof++)
            {
                ItemComponent itemInfo = GetItemByUID(EquipItemList[loof]);

                if (itemInfo != null)
                {
                    long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemInfo.GetItemTID());

                    List<long> itemtypelist = CSItemBasicInfo.Instance.GetItemTypeListInSlot(a_ItemSlot);
                    for (int typelistCount = 0; typelistCount < itemtypelist.Count; typelistCount++)
                    {
                        if (itemType == itemtypelist[typelistCount])
                        {
                            if (IsStorageItemChampion(EquipItemList[loof]) == false)
                            {
                                IDList.Add(EquipItemList[loof]);
                            }
                            continue;
                        }
                    }
                }
            }

            return IDList;
        }

        /// <summary>
        /// ItemTID가 같은 아이템 UID List 반환 - 장비 장착 중인 템 포함
        /// </summary>
        /// <param name="a_ItemTID"></param>
        /// <returns></returns>
        public List<long> GetSameItemUIDList(long a_ItemTID)
        {
            // Collects UIDs for one TID from two sources in turn: inventory items whose TID
            // matches and whose ITEM_DWITEMUID read succeeds, then commander-equipped items whose
            // TID, looked up through CSItemBasicInfo, matches. The two passes are appended without
            // a duplicate check.
            List<long> IDList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ItemComponent IC = (ItemComponent)enumerator.Value;

                if (IC != null)
                {
                    long itemTID;
                    IC.GetData((long)Protocol.DATA_CODE.ITEM_NITEMTID, out itemTID);

                    long itemEID;

                    if (itemTID == a_ItemTID && IC.GetData((long)Protocol.DATA_CODE.ITEM_DWITEMUID, out itemEID))
                    {
                        IDList.Add(itemEID);
                    }
                }
            }

            System.Collections.IDictionaryEnumerator CMDEnumerator = m_CommanderData.GetEnumerator();
            while (CMDEnumerator.MoveNext())
            {
                Commander CMD = (Commander)CMDEnumerator.Value;

                if (CMD != null)
                {
                    List<long> UIDList = CMD.GetAllEquipedItemUIDList();
                    for (int loof = 0; loof < UIDList.Count; loof++)
                    {
                        if (CSItemBasicInfo.Instance.GetItemTID(UIDList[loof]) == a_ItemTID)
                        {
                            IDList.Add(UIDList[loof]);
                        }
                    }
                }
            }

            return IDList;
        }


        /// <summary>
        /// Looks only at the inventory dictionary, not at items held by commanders.
        /// </summary>
        public bool IsHavingItem()
        {
            if (m_ItemComponentData.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Direct lookup by dictionary key; null when absent.
        /// </summary>
        public ItemComponent GetItemByUID(long ItemUID)
        {
            if (m_ItemComponentData.ContainsKey(ItemUID))
            {
                return m_ItemComponentData[ItemUID];
            }

            return null;
        }

        /// <summary>
        /// Returns the first inventory item, in enumeration order, whose ITEM_NITEMTID equals the
        /// argument, so with several copies of one TID any one of them may come back;
        /// UpdateSpiritCondition relies on it after deletions.
        /// </summary>
        public ItemComponent GetItemByID(long itemTID)
        {
            System.Collections.IDictionaryEnumerator enumerator = m_ItemComponentData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ItemComponent itemComponent = (ItemComponent)enumerator.Value;

                long tmpValue;

                itemComponent.GetData((long)Protocol.DATA_CODE.ITEM_NITEMTID, out tmpValue);
                if (tmpValue == itemTID)
                {
                    return itemComponent;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the TID before removing the entry because the spirit check afterwards needs it;
        /// returns false with no side effects when the UID is absent.
        /// </summary>
        public bool DeleteItem(long ItemUID)
        {
            if (m_ItemComponentData.ContainsKey(ItemUID))
            {
                long itemTID = m_ItemComponentData[ItemUID].GetItemTID();

                m_ItemComponentData.Remove(ItemUID);

                // Recomputes the spirit cache for that TID against whichever copy of it remains in
                // the inventory.
                UpdateSpiritCondition(itemTID);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears inventory items only; SpiritItemCountDic and IsSpiritCondition are not updated
        /// here.
        /// </summary>
        public void DeleteAllItem()
        {
            m_ItemComponentData.Clear();
        }

        /// <summary>
        /// Get-or-create keyed by itemEID. A new item gets its own ITEM_DWITEMUID set to itemEID,
        /// which IsStorageItemInventory and GetSameItemUIDList read back. The IsNew reported by
        /// Update is overwritten with true, so a caller always sees a creation on this path.
        /// </summary>
        public ItemComponent AddNewItem(long itemEID, List<VarDataPair> DataList, out bool IsNew)
        {
            ItemComponent existData = GetItemByUID(itemEID);

            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            ItemComponent newData = new ItemComponent();

            m_ItemComponentData[itemEID] = newData;
            newData.Update((long)Protocol.DATA_CODE.ITEM_DWITEMUID, itemEID, out IsNew);

            IsNew = true;
            return newData;
        }

        /// <summary>
        /// Plain auto-property, left unchanged by Reset.
        /// </summary>
        public long NationID { get; set; }
     

        /// <summary>
        /// Passes the list straight to InventoryBase with no extra handling.
        /// </summary>
        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }

        /// <summary>
        /// Keys of commanders whose IsUsable is true, in enumeration order; entries are assumed
        /// non-null here, since IsUsable is called without a check.
        /// </summary>
        public List<long> GetCommanderIDList()
        {
            List<long> IDList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;
                if (cmd.IsUsable())
                {
                    IDList.Add((long)enumerator.Key);
                }
            }
            return IDList;
        }

        /// <summary>
        /// Usable commanders whose CommanderTID row has both CMD_REQ_PLV and CMD_REQ_TRADE equal to
        /// Protocol.Const.ADD_ZERO; a commander with either requirement set is left out.
        /// </summary>
        public List<long> GetNoShadowCommanderIDList()
        {
            List<long> IDList = new List<long>();

            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;
                if (cmd.IsUsable())
                {
                    long cmdID = cmd.GetCMD_TID();

                    long reqLevel = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_PLV", cmdID);
                    
                    // 황금 전술서를 사용하는 지휘관이 아닐때 지휘관 수집 될 수 있도록 개선
                    long reqCMDID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_REQ_TRADE", cmdID);

                    if (reqLevel == (long)Protocol.Const.ADD_ZERO && reqCMDID == (long)Protocol.Const.ADD_ZERO)
                    {
                        IDList.Add((long)enumerator.Key);
                    }
                }
            }
            return IDList;
        }

        /// <summary>
        /// Usable commander keys ordered by StructSort with CMD_MTARY_EXP, CMD_PURE_EXP and
        /// CMD_LEVEL as the three sort values; the parameterless Sort overload decides the
        /// direction.
        /// </summary>
        public List<long> GetMasteryCommanderIDList()
        {
            StructSort StructSortBuilder = new StructSort();
            List<long> IDList = new List<long>();
            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;

                if (cmd.IsUsable())
                {
                    long cmdLv, pureExp;
                    long mtaryExp = cmd.GetVarValue((long)Protocol.CMD.CMD_MTARY_EXP);
                    cmd.GetData((long)Protocol.CMD.CMD_PURE_EXP, out pureExp);
                    cmd.GetData((long)Protocol.CMD.CMD_LEVEL, out cmdLv);
                    StructSortBuilder.AddData((long)enumerator.Key, mtaryExp, pureExp, cmdLv);

                }
            }
            StructSortBuilder.Sort();

            int loof;
            LongSortingData sortInfo = new LongSortingData();

            for (loof = 0; loof < StructSortBuilder.GetSize(); loof++)
            {
                StructSortBuilder.GetData(loof, ref sortInfo);
                long resultKey = sortInfo.KeyValue;
                IDList.Add(resultKey);
            }
            StructSortBuilder.Reset();

            return IDList;
        }

        /// <summary>
        /// Returns the UIDs of usable commanders whose TID appears in the argument list, with the
        /// list's last element excluded from matching. Example: for [101, 205, 3] only 101 and 205
        /// are compared. An empty list gives a bound of -1 and no matches.
        /// </summary>
        public List<long> GetGAResolutionMaterialList(List<long> gaResolutioReqCmdList)
        {
            List<long> retList = new List<long>();
            int listSize = gaResolutioReqCmdList.Count - 1;  // 지휘관 리스트 마지막 값은 검색할 대상의 타입
            
            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;

                if (cmd.IsUsable())
                {
                    long cmdID = cmd.GetCMD_TID(); // 지휘관 TID
                    
                    // 황금 전술사로 먹을 수 있는 대상인가는 지휘관
                    for (int loof = 0; loof < listSize; ++loof)
                    {
                        if (cmdID == gaResolutioReqCmdList[loof])
                        {
                            retList.Add(cmd.GetCMD_UID());

                            // The break keeps a commander from being added twice when its TID
                            // appears more than once in the list.
                            break;
                        }
                    }
                }
            }

            return retList;
        }
        // 지휘관에 장착 중인 아이템 리턴
        public ItemComponent GetItemInCMDByEID(long ItemUID)
        {
            // Asks each commander's own GetItemByUID and returns the first hit, so it searches the
            // commanders' stored items rather than their equipped UID lists.
            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;

                ItemComponent result = cmd.GetItemByUID(ItemUID);

                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the CMD_UID of the commander whose GetItemByUID finds the item, or -1 when none
        /// does, while GetEquipItemIDToChampion uses 0 for the same miss.
        /// </summary>
        public long GetCmdIDInCmdByEID(long ItemUID)
        {
            System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Commander cmd = (Commander)enumerator.Value;

                ItemComponent result = cmd.GetItemByUID(ItemUID);

                if (result != null)
                {
                    return cmd.GetCMD_UID();
                }
            }

            return -1;
        }

        /// <summary>
        /// Counts usable commanders by building GetCommanderIDList, so entries in m_CommanderData
        /// that fail IsUsable are excluded.
        /// </summary>
        public long GetCommanderCount()
        {
            List<long> IDList = GetCommanderIDList();

            if (IDList != null)
            {
                return IDList.Count;
            }

            return 0;
        }

        /// <summary>
        /// Keys of commanders whose GetUseState equals cmdUseState, sorted ascending; unlike
        /// GetCommanderIDList this does not check IsUsable.
        /// </summary>
        public List<long> GetStoreCommanderIDList(long cmdUseState)
        {
            List<long> commanderList = new List<long>();

            var enumerator = m_CommanderData.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var cmd = enumerator.Current.Value;

                if (cmd.GetUseState() == cmdUseState)
                {
                    commanderList.Add(enumerator.Current.Key);
                }
            }

            commanderList.Sort();

            return commanderList;
        }

        /// <summary>
        /// Clears commanders only; items equipped on them drop out of every commander-based query
        /// at the same moment.
        /// </summary>
        public void DeleteAllCommander()
        {
            m_CommanderData.Clear();
        }

        /// <summary>
        /// Returns false when the id is absent.
        /// </summary>
        public bool DeleteCommander(long commanderID)
        {
            if (m_CommanderData.ContainsKey(commanderID))
            {
                m_CommanderData.Remove(commanderID);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Picks a random index with Unity's Random.Range, whose int upper bound is exclusive, then
        /// walks to that position in enumeration order. Example: 4 commanders give an index from 0
        /// to 3, and index 2 returns the third entry enumerated. No IsUsable filter is applied, and
        /// an empty dictionary returns null.
        /// </summary>
        public Commander GetRandomCommander()
        {
            int comdCount = m_CommanderData.Count;
            if (comdCount > 0)
            {
                int rand = Random.Range(0, comdCount);

                int count = 0;
                System.Collections.IDictionaryEnumerator enumerator = m_CommanderData.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if(count >= rand)
                    {
                        return (Commander)enumerator.Value;
                    }
                    count++;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public Commander GetCommander(long commanderID)
        {
            if (m_CommanderData.ContainsKey(commanderID))
            {
                return m_CommanderData[commanderID];
            }
            
            return null;
        }

        /// <summary>
        /// Get-or-create for commanders keyed by commandID, returning the stored one with IsNew
        /// false when it exists.
        /// </summary>
        public Commander AddNewCommander(long commandID, out bool IsNew)
        {
            if (m_CommanderData.ContainsKey(commandID))
            {
                IsNew = false;
                return GetCommander(commandID);
            }


            Commander newData = new Commander();

            m_CommanderData.Add(commandID, newData);

            IsNew = true;
            return newData;
        }

        /// <summary>
        /// Get-or-create keyed by shop slot number; an existing slot is logged when
        /// CSUtils.IsDebug() is true and returned with IsNew false.
        /// </summary>
        public CSSpiritShopItem AddSpiritShopItem(long slotNumber, out bool IsNew)
        {
            if (m_SpiritShopDataHT.ContainsKey(slotNumber))
            {
                if (CSUtils.IsDebug()) Debug.Log("CSSpiritShopItem Already Exist" + slotNumber);
                IsNew = false;
                return m_SpiritShopDataHT[slotNumber];
            }

            CSSpiritShopItem newData = new CSSpiritShopItem();

            m_SpiritShopDataHT.Add(slotNumber, newData);

            IsNew = true;

            return newData;
        }

        /// <summary>
        /// Returns null for an unknown slot.
        /// </summary>
        public CSSpiritShopItem GetSpiritShopItem(long a_ShopSlotNumber)
        {
            if (m_SpiritShopDataHT.ContainsKey(a_ShopSlotNumber))
            {
                return m_SpiritShopDataHT[a_ShopSlotNumber];
            }

            return null;
        }

        /// <summary>
        /// Empties the spirit shop; the debug log after the clear reports the count, which is then
        /// 0.
        /// </summary>
        public void InitSpiritShop()
        {
            if (CSUtils.IsDebug()) Debug.Log("InitSpiritShop ");

            m_SpiritShopDataHT.Clear();

            if (CSUtils.IsDebug()) Debug.Log("after InitSpiritShop " + m_SpiritShopDataHT.Count);
        }

        /// <summary>
        /// Get-or-create keyed by uid, with the same debug log on repeats.
        /// </summary>
        public CSChance AddChance(long uid, out bool IsNew)
        {
            if (m_ChanceDataHT.ContainsKey(uid))
            {
                if (CSUtils.IsDebug()) Debug.Log("CSChance Already Exist" + uid);
                IsNew = false;
                return m_ChanceDataHT[uid];
            }

            CSChance newData = new CSChance();

            m_ChanceDataHT.Add(uid, newData);

            IsNew = true;

            return newData;
        }

        public CSChance GetChance(long uid)
        {
            if (m_ChanceDataHT.ContainsKey(uid))
            {
                return m_ChanceDataHT[uid];
            }

            return null;
        }

        /// <summary>
        /// Copies the current keys into a new list in dictionary order, so later changes to
        /// m_ChanceDataHT do not alter it; the Count check only skips the copy for an empty
        /// dictionary.
        /// </summary>
        public List<long> GetChanceList()
        {
            List<long> chanceIDList = new List<long>();

            if (m_ChanceDataHT.Count > 0)
            {
                chanceIDList.AddRange(m_ChanceDataHT.Keys);
            }

            return chanceIDList;
        }
        /// <summary>
        /// Returns false when the uid is absent.
        /// </summary>
        public bool DeleteChance(long uid)
        {
            if (m_ChanceDataHT.ContainsKey(uid))
            {
                m_ChanceDataHT.Remove(uid);
                return true;
            }

            return false;
        }

        public void InitChanceData()
        {
            if (CSUtils.IsDebug()) Debug.Log("Init Chance Data ");

            m_ChanceDataHT.Clear();

            if (CSUtils.IsDebug()) Debug.Log("After Chance Data " + m_ChanceDataHT.Count);
        }

        /// <summary>
        /// Empties all tactic slots.
        /// </summary>
        public void InitTactSlot()
        {
            if (CSUtils.IsDebug()) Debug.Log("Init TactSlot Data ");

            m_TactSlotDataHT.Clear();

            if (CSUtils.IsDebug()) Debug.Log("After TactSlot Data " + m_TactSlotDataHT.Count);
        }

        /// <summary>
        /// Get-or-create keyed by slot index, logging repeats when CSUtils.IsDebug() is true.
        /// </summary>
        public CSTactSlot AddTactSlot(long index, out bool IsNew)
        {
            if (m_TactSlotDataHT.ContainsKey(index))
            {
                if (CSUtils.IsDebug()) Debug.Log("CSTactSlot Already Exist" + index);
                IsNew = false;
                return m_TactSlotDataHT[index];
            }

            CSTactSlot newData = new CSTactSlot();

            m_TactSlotDataHT.Add(index, newData);

            IsNew = true;

            return newData;
        }

        public CSTactSlot GetTactSlot(long index)
        {
            if (m_TactSlotDataHT.ContainsKey(index))
            {
                return m_TactSlotDataHT[index];
            }

            return null;
        }

        /// <summary>
        /// New list holding the slot keys in dictionary order.
        /// </summary>
        public List<long> GetTactSlotList()
        {
            List<long> chanceIDList = new List<long>();

            if (m_TactSlotDataHT.Count > 0)
            {
                chanceIDList.AddRange(m_TactSlotDataHT.Keys);
            }

            return chanceIDList;
        }

        /// <summary>
        /// Returns the TACTSLOT_NINDEX of a slot whose TACTSLOT_NSTATE is USED_SLOT. Every slot is
        /// visited and a later match overwrites an earlier one, so with several used slots the last
        /// one enumerated wins; with none, CSConstants.Indext.WrongValue comes back.
        /// </summary>
        public long GetIndexUsedTactSlot()
        {
            long index = (long)CSConstants.Indext.WrongValue;

            foreach(CSTactSlot temp in m_TactSlotDataHT.Values)
            {
                var value = temp.GetVarValue((long)Protocol.DATA_CODE.TACTSLOT_NSTATE);

                if (value == (long)Protocol.TACT_SLOT_STATE.USED_SLOT)
                {
                    index = temp.GetVarValue((long)Protocol.DATA_CODE.TACTSLOT_NINDEX);
                }
            }

            return index;

        }

        /// <summary>
        /// Removes by key and returns false when the key is absent.
        /// </summary>
        public bool DeleteTactSlot(long uid)
        {
            if (m_TactSlotDataHT.ContainsKey(uid))
            {
                m_TactSlotDataHT.Remove(uid);
                return true;
            }

            return false;
        }

        public void InitReputation()
        {
            if (CSUtils.IsDebug()) Debug.Log("Init Reputation Data ");

            m_ReputationDataHT.Clear();

            if (CSUtils.IsDebug()) Debug.Log("After Reputation Data " + m_ReputationDataHT.Count);
        }

        /// <summary>
        /// Get-or-create keyed by reputation id.
        /// </summary>
        public CSReputation AddReputation(long id, out bool IsNew)
        {
            if (m_ReputationDataHT.ContainsKey(id))
            {
                if (CSUtils.IsDebug()) Debug.Log("CSReputation Already Exist" + id);
                IsNew = false;
                return m_ReputationDataHT[id];
            }

            CSReputation newData = new CSReputation();

            m_ReputationDataHT.Add(id, newData);

            IsNew = true;

            return newData;
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public CSReputation GetReputation(long id)
        {
            if (m_ReputationDataHT.ContainsKey(id))
            {
                return m_ReputationDataHT[id];
            }

            return null;
        }

        public bool DeleteReputation(long id)
        {
            if (m_ReputationDataHT.ContainsKey(id))
            {
                m_ReputationDataHT.Remove(id);
                return true;
            }

            return false;
        }

        
        /// <summary>
        /// Same get-or-create shape as AddSpiritShopItem, applied to m_NikeShopDataHT.
        /// </summary>
        public CSNikeShopItem AddNikeShopItem(long a_ShopSlotNumber, out bool IsNew)
        {
            if (m_NikeShopDataHT.ContainsKey(a_ShopSlotNumber))
            {
                if (CSUtils.IsDebug()) Debug.Log("CSNikeShopItem Already Exist" + a_ShopSlotNumber);
                IsNew = false;
                return m_NikeShopDataHT[a_ShopSlotNumber];
            }

            CSNikeShopItem newData = new CSNikeShopItem();

            m_NikeShopDataHT.Add(a_ShopSlotNumber, newData);

            IsNew = true;

            return newData;
        }

        public CSNikeShopItem GetNikeShopItem(long a_ShopSlotNumber)
        {
            if (m_NikeShopDataHT.ContainsKey(a_ShopSlotNumber))
            {
                return m_NikeShopDataHT[a_ShopSlotNumber];
            }

            return null;
        }

        /// <summary>
        /// Empties m_NikeShopDataHT.
        /// </summary>
        public void InitNikeShop()
        {
            if (CSUtils.IsDebug()) Debug.Log("InitNikeShop ");

            m_NikeShopDataHT.Clear();

            if (CSUtils.IsDebug()) Debug.Log("after InitNikeShop " + m_NikeShopDataHT.Count);
        }

        /// <summary>
        /// Get-or-create keyed by slot number for the lucky temple entries.
        /// </summary>
        public CSLuckyTempleItem AddLuckyTempleItem(long a_ShopSlotNumber, out bool IsNew)
        {
            if (m_LuckyTempleDataHT.ContainsKey(a_ShopSlotNumber))
            {
                if (CSUtils.IsDebug()) Debug.Log("CSLuckyTempleItem Already Exist" + a_ShopSlotNumber);
                IsNew = false;
                return m_LuckyTempleDataHT[a_ShopSlotNumber];
            }

            CSLuckyTempleItem newData = new CSLuckyTempleItem();

            m_LuckyTempleDataHT.Add(a_ShopSlotNumber, newData);

            IsNew = true;

            return newData;
        }

        public CSLuckyTempleItem GetLuckyTempleItem(long a_ShopSlotNumber)
        {
            if (m_LuckyTempleDataHT.ContainsKey(a_ShopSlotNumber))
            {
                return m_LuckyTempleDataHT[a_ShopSlotNumber];
            }

            return null;
        }

        /// <summary>
        /// Empties the lucky temple entries.
        /// </summary>
        public void InitLuckyTemple()
        {
            if (CSUtils.IsDebug()) Debug.Log("InitLuckyTemple ");

            m_LuckyTempleDataHT.Clear();

            if (CSUtils.IsDebug()) Debug.Log("after LuckyTemple " + m_LuckyTempleDataHT.Count);
        }

        /// <summary>
        /// Keyed by item TID; returns null when no log exists.
        /// </summary>
        public BItemLog GetBItemLog(long itemTID)
        {
            if (m_BItemLogHT.ContainsKey(itemTID))
            {
                BItemLog blLog = m_BItemLogHT[itemTID];
                return blLog;
            }
            return null;
        }

        /// <summary>
        /// Get-or-create for item logs keyed by TID.
        /// </summary>
        public BItemLog AddNewBItemLog(long itemTID, List<VarDataPair> DataList, out bool IsNew)
        {
            BItemLog existData = GetBItemLog(itemTID);

            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            BItemLog newData = new BItemLog();

            m_BItemLogHT.Add(itemTID, newData);

            IsNew = true;
            return newData;
        }

        /// <summary>
        /// Returns false when the TID has no log.
        /// </summary>
        public bool DeleteBItemLog(long itemTID)
        {
            if (m_BItemLogHT.ContainsKey(itemTID))
            {
                m_BItemLogHT.Remove(itemTID);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 특정 특수 임무 GID에 해당하는 특수 임무를 리턴
        /// </summary>
        /// <param name="sm_GID"></param>
        /// <returns></returns>
        public SMission GetSMission(long sm_GID)
        {
            if (m_SMissionHT.ContainsKey(sm_GID))
            {
                SMission smData = m_SMissionHT[sm_GID];
                return smData;
            }
            return null;
        }

        /// <summary>
        /// 특정 특수 미션 GID에 해당하는 특수 미션 갱신 / 신규 생성
        /// </summary>
        /// <param name="sm_GID"></param>
        /// <param name="DataList"></param>
        /// <param name="IsNew"></param>
        /// <returns></returns>
        public SMission AddNewSMission(long sm_GID, List<VarDataPair> DataList, out bool IsNew)
        {
            // Get-or-create keyed by GID; an existing mission is returned unchanged with IsNew
            // false.
            SMission existData = GetSMission(sm_GID);

            if (existData != null)
            {
                IsNew = false;
                return existData;
            }

            SMission newData = new SMission();

            m_SMissionHT.Add(sm_GID, newData);

            IsNew = true;
            return newData;
        }

        /// <summary>
        /// 특정 특수 미션 GID에 해당하는 정보 삭제
        /// </summary>
        /// <param name="sm_GID"></param>
        /// <returns></returns>
        public bool DeleteSMission(long sm_GID)
        {
            if (m_SMissionHT.ContainsKey(sm_GID))
            {
                m_SMissionHT.Remove(sm_GID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when any listed special mission has a finished TID above DEF_INIT_VALUE, as tested
        /// by IsRewardExistGainTID; it stops at the first one.
        /// </summary>
        public bool IsExistSpecialMission()
        {
            bool bResult = false;
            List<long> li_List = GetSpecialMissionGIDList();

            for (int loof = 0; loof < li_List.Count; ++loof)
            {
                if (IsRewardExistGainTID(li_List[loof]))
                {
                    bResult = true;
                    break;
                }
            }

            return bResult;
        }

        /// <summary>
        /// 현재 마을에 행정 중인 특수 미션 GID 리스트
        /// </summary>
        /// <returns></returns>
        public List<long> GetSpecialMissionGIDList()
        {
            // Returns only keys above Protocol.Const.INIT, in enumeration order.
            List<long> list = new List<long>();

            if (m_SMissionHT != null)
            {
                long key = 0;
                var itor = m_SMissionHT.GetEnumerator();

                while (itor.MoveNext())
                {
                    key = itor.Current.Key;

                    if (key > (long)Protocol.Const.INIT)
                    {
                        list.Add(key);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 특수 임무 보상 TID
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <returns></returns>
        public long GetSpecialMissionGainTID(long a_SMGID)
        {
            // Starts from DEF_INIT_VALUE, so an unknown GID reports that value instead of a
            // finished TID.
            long retValue = CSReadOnly.DEF_INIT_VALUE;

            SMission sm = GetSMission(a_SMGID);
            if (sm != null)
            {
                retValue = sm.GetFinishedTID();
            }

            return retValue;
        }

        /// <summary>
        /// Reads the SR_MISSION_ITEM_TYPE_n column for the given column number and passes only
        /// COMMANDER, ITEM and RESOURCE through; any other table value, or a non-positive TID or
        /// column, gives NONE. Example: column 2 reads SR_MISSION_ITEM_TYPE_2.
        /// </summary>
        public CSEnum.SPECIAL_MISSION.REWARD_TYPE GetRewardType(long a_SMTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index)
        {
            CSEnum.SPECIAL_MISSION.REWARD_TYPE retValue = CSEnum.SPECIAL_MISSION.REWARD_TYPE.NONE;

            if (a_SMTID > 0 && a_Index > 0)
            {
                string requestMissiontTID = "SR_MISSION_ITEM_TYPE_" + ((long)a_Index).ToString();

                long tmpType = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", requestMissiontTID, a_SMTID);

                switch ((CSEnum.SPECIAL_MISSION.REWARD_TYPE)tmpType)
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        {
                            retValue = CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER;
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        {
                            retValue = CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM;
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        {
                            retValue = CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE;
                        }
                        break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Reads SR_MISSION_ITEM_n for the reward TID; invalid inputs keep DEF_INIT_VALUE.
        /// </summary>
        public long GetRewardTID(long a_SMTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index)
        {
            long retValue = CSReadOnly.DEF_INIT_VALUE;

            if (a_SMTID > 0 && a_Index > 0)
            {
                string requestMissiontTID = "SR_MISSION_ITEM_" + ((long)a_Index).ToString();

                retValue = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", requestMissiontTID, a_SMTID);
            }

            return retValue;
        }

        /// <summary>
        /// Reads SR_MISSION_ITEM_COUNT_n the same way; the three reward methods share the column
        /// number, so the type, TID and amount of one reward line up by n.
        /// </summary>
        public long GetRewardAmount(long a_SMTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Index)
        {
            long retValue = CSReadOnly.DEF_INIT_VALUE;

            if (a_SMTID > 0 && a_Index > 0)
            {
                string requestMissiontTID = "SR_MISSION_ITEM_COUNT_" + ((long)a_Index).ToString();

                retValue = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", requestMissiontTID, a_SMTID);
            }

            return retValue;
        }

        /// <summary>
        /// True when the mission's SM_NBMISSIONMASTERCOMPLETEYN equals Protocol.Const.YES; unknown
        /// missions give false.
        /// </summary>
        public bool IsRewardActive(long a_SMGID)
        {
            bool bResult = false;

            SMission sm = GetSMission(a_SMGID);

            if (sm != null)
            {
                long iscomplete = sm.GetVarValue((long)Protocol.DATA_CODE.SM_NBMISSIONMASTERCOMPLETEYN);

                if (iscomplete == (long)Protocol.Const.YES)
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// 현재 획득 가능한 특수 보상의 TID를 리턴
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <returns></returns>
        public long GetRewardGainTID(long a_SMGID)
        {
            // Returns the mission's SM_NBMISSIONMASTERREWARDEND value, or 0 for an unknown GID, a
            // different default from the DEF_INIT_VALUE of GetSpecialMissionGainTID.
            long retValue = 0;

            SMission sm = GetSMission(a_SMGID);

            if (sm != null)
            {
                retValue = sm.GetVarValue((long)Protocol.DATA_CODE.SM_NBMISSIONMASTERREWARDEND);
            }

            return retValue;
        }

        /// <summary>
        /// True when the finished TID is above DEF_INIT_VALUE; unknown missions give false.
        /// </summary>
        public bool IsRewardExistGainTID(long a_SMGID)
        {
            bool bResult = false;

            SMission sm = GetSMission(a_SMGID);

            if (sm != null)
            {
                long ret = sm.GetFinishedTID();

                if (ret > CSReadOnly.DEF_INIT_VALUE)
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// 해당 특수 미션과 특수 보상에 해당하는 보상을 이미 획득한 경우 TRUE를 리턴
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <param name="a_SMTID"></param>
        /// <returns></returns>
        public bool IsRewardGainComplete(long a_SMGID, long a_SMTID)
        {
            // True when the reward-end value is at least a_SMTID, so reward TIDs are compared as
            // increasing numbers. Example: a reward end of 3 makes TIDs 1 to 3 complete and 4 not.
            bool bResult = false;

            SMission sm = GetSMission(a_SMGID);
            if (sm != null)
            {
                long retValue = sm.GetVarValue((long)Protocol.DATA_CODE.SM_NBMISSIONMASTERREWARDEND);

                if (retValue >= a_SMTID)
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// 해당 특수 미션과 특수 보상에 해당하는 보상을 획득할 수 있는 상황의 경우 TRUE를 획득
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <param name="a_SMTID"></param>
        /// <returns></returns>
        public bool IsRewardGainCondition(long a_SMGID, long a_SMTID)
        {
            // True when the reward is already gained (reward end at least a_SMTID), or when the
            // finished TID is ahead of the reward end and a_SMTID is exactly that finished TID.
            // Example: reward end 3 and finished 5 give true for 2 and 5 but false for 4.
            bool bResult = false;

            SMission sm = GetSMission(a_SMGID);
            if (sm != null)
            {
                long retGainValue = sm.GetVarValue((long)Protocol.DATA_CODE.SM_NBMISSIONMASTERREWARDEND);

                if (retGainValue >= a_SMTID)
                {
                    bResult = true;
                }
                else
                {
                    long retFinishedTID = sm.GetFinishedTID();

                    if (retFinishedTID > retGainValue)
                    {
                        if (a_SMTID == retFinishedTID)
                        {
                            bResult = true;
                        }
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// 해당 특수 미션과 특수 보상에 해당하는 보상을 획득했던 경우 TRUE를 리턴
        /// </summary>
        /// <param name="a_SMGID"></param>
        /// <param name="a_SMTID"></param>
        /// <returns></returns>
        public bool IsRewardCondition(long a_SMGID, long a_SMTID)
        {
            // Compares against GetLastFinishedTID rather than the reward end: true when that value
            // is at least a_SMTID.
            bool bResult = false;

            SMission sm = GetSMission(a_SMGID);
            if (sm != null)
            {
                long retState = sm.GetLastFinishedTID();

                if (retState >= a_SMTID)
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Keeps SpiritItemCountDic in step for item TIDs from 81000 up to but not including 90000;
        /// any other TID returns without touching the cache or the alarms.
        /// </summary>
        public void UpdateSpiritCondition(long itemTID)
        {
            const long spiritFirstTID = 81000;
            const long spiritLastTID = 90000;

            // Example: 81000 and 89999 are handled, while 90000 is not.
            if (spiritFirstTID <= itemTID && itemTID < spiritLastTID)
            {
                var item = GetItemByID(itemTID);
                if (item != null)
                {
                    var existcount = item.GetVarValue((long)Protocol.ITEM_DATA_CODE.ITEM_DATA_CODE_SPIRIT_COUNT);
                    // A negative stored count is treated as 0 before the comparison.
                    existcount = System.Math.Max(0L, existcount);
                    var needCount = CSVDataParser.Instance.GetCSVIntData("Item",
                        "ITEM_SIPRIT_AMOUNT", itemTID);
                    // Example: holding 3 against a need of 5 removes the TID, while holding 5
                    // keeps it with count 5.
                    if (existcount >= needCount)
                    {
                        SpiritItemCountDic[itemTID] = existcount;
                    }
                    else
                    {
                        SpiritItemCountDic.Remove(itemTID);
                    }
                }
                else
                {
                    // With no inventory item of this TID left, the TID is removed from the cache.
                    SpiritItemCountDic.Remove(itemTID);
                }

                if (SpiritItemCountDic.Count > 0)
                    IsSpiritCondition = true;
                else
                    IsSpiritCondition = false;

                 // Alarms refresh after every in-range update, even when the cache did not change.
                 TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
            }
        }

        /// <summary>
        /// Reflects whether SpiritItemCountDic has any entry, as of the last UpdateSpiritCondition
        /// call.
        /// </summary>
        public bool IsSpiritCondition = false;

        // 현재 만족 된 정령 조건이 얼마나 인가 
        public Dictionary<long, long> SpiritItemCountDic = new Dictionary<long, long>();
    }
}
