/*
 * Client-side store for the player's state: a general var store, nations keyed by id, a courtier
 * list, and the owner, master and notice values. GetPlayerData is the central read path: it sorts
 * a var id into a data range with IsVarRange, then asks the holder for that range, which may be
 * one of this class's nations or a singleton such as GlobalInfo, CSPlayer or CSBattleObjectMgr.
 * The player's own nation is always looked up under id 1. Reset empties everything, while
 * ResetNation only resets and drops the nations.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class PlayerInfoManager
    {
        // Player var ids.
        public enum VAR_TYPE { GUILD_ID = 10018, LEVEL = 10030, LEADER_ID = 10073 }

        // Data Range
        public enum PlayerDataRange
        {
            /// <summary>
            /// Members take consecutive values from zero and serve only as labels in IsVarRange2;
            /// the six Global sub-ranges after GlobalDR never match any id there.
            /// </summary>
            GlobalDR = 0,
            GlobalProviDR,
            GlobalProviAssetDR,
            GlobalSilverMineDR,
            GlobalCastleDR,
            GlobalFarmDR,
            GlobalIronDR,

            PlayerDR,

            NationDR,           // 세력

            CommanderDR,        // 장수
            TroopsPosDR,        // 수성진
            ItemDR,
            FormationDR,        // 진법
            BuildingDR,         // 건물
            UserCommandDR,      // 명령

            BattleDR,
            BattleObjectDR,

            /// <summary>
            /// Its range has no upper bound, so any id at or above UPD_LOGIN_FLAG counts as
            /// client-only.
            /// </summary>
            ClientOnlyVar,      // 서버에는 없는 오직 클라용

            UserQuestIng,          // 퀘스트
            UserChampHistory,      // 우승 히스토리
        }

        // 기본Class
        public InventoryBase m_NormalData = new InventoryBase();                // 일반 변수들
        public Dictionary<long, Nation> m_NationDataList = new Dictionary<long, Nation>();      // 세력 데이터 변수

        string _noticestr;
        public string NoticeStr
        {
            get { return _noticestr; }
            set { _noticestr = value; }
        }



        long _masterAID;
        public long MasterAID
        {
            get { return _masterAID; }
            set { _masterAID = value; }
        }

        /// <summary>
        /// Returns null, not an empty list, when the nation is not loaded.
        /// </summary>
        public List<long> GetTrooposList(long nationID)
        {
            Nation pNation = GetNation(nationID);
            if (null != pNation)
            {
                return pNation.GetTroopsPosList();
            }

            return null;
        }

        /// <summary>
        /// Whether the var was new is discarded.
        /// </summary>
        public void UpdateNormalData(long var, long value)
        {
            bool isNew;
            m_NormalData.Update(var, value, out isNew);
        }

        /// <summary>
        /// One courtier entry, holding its AID and the tax it has gained; AddCourtier keeps at most
        /// one entry per AID.
        /// </summary>
        public class CourtierInfo
        {
            public long CourtierAID = 0;
            public long GainedTax = 0;
        }

        List<CourtierInfo> _courtierList = new List<CourtierInfo>();
        public List<CourtierInfo> CourtierList
        {
            get { return _courtierList; }
        }

        public void ResetCourtier()
        {
            CourtierList.Clear();
        }

        /// <summary>
        /// Removes the first entry with that AID. The break is needed because RemoveAt shifts the
        /// later items while the loop bound stays cached. An unknown AID changes nothing.
        /// </summary>
        public void DeleteCourtier(long Courtier)
        {
            for (int i = 0, icnt = CourtierList.Count; i < icnt; ++i)
            {
                if (CourtierList[i].CourtierAID == Courtier)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("신하 지워라. " + Courtier);
                    }
                    CourtierList.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Works as an upsert: an existing AID only has its tax overwritten, otherwise a new entry
        /// is appended, so repeated calls never create duplicates.
        /// </summary>
        public void AddCourtier(long Courtier, long gainedTax)
        {
            for (int i = 0, icnt = CourtierList.Count; i < icnt; ++i)
            {
                if (CourtierList[i].CourtierAID == Courtier)
                {
                    CourtierList[i].GainedTax = gainedTax;
                    return;
                }
            }
            if (CSUtils.IsDebug())
            {
                Debug.Log("신하 추가.  " + Courtier);
            }

            var info =  new CourtierInfo();
            info.CourtierAID = Courtier;
            info.GainedTax = gainedTax;
            CourtierList.Add(info);
        }
        /// <summary>
        /// Each nation's own Reset runs before the dictionary is cleared; Reset below repeats the
        /// same steps.
        /// </summary>
        public void ResetNation()
        {
            foreach (KeyValuePair<long, Nation> entry in m_NationDataList)
            {
                ((Nation)entry.Value).Reset();
            }
            m_NationDataList.Clear();
        }

        /// <summary>
        /// Returns the manager to an empty state: master id 0, courtiers and notice cleared, the
        /// normal var store cleared, and every nation reset and removed. OwnerAID is left
        /// unchanged.
        /// </summary>
        public void Reset()
        {
            MasterAID = 0;
            ResetCourtier();
            NoticeStr = null;

            m_NormalData.Clear();

            foreach (KeyValuePair<long, Nation> entry in m_NationDataList)
            {
                ((Nation)entry.Value).Reset();
            }
            m_NationDataList.Clear();

            if (CSUtils.IsDebug())
            {
                Debug.Log("PlayerInfoManager Reset()");
            }
        }

        /// <summary>
        /// The list is created with the manager and has no setter, so this is simply its size.
        /// </summary>
        public long GetCountOfCourtier()
        {
            if (CourtierList != null)
            {
                return (long)(CourtierList.Count);
            }

            return 0;
        }

        /// <summary>
        /// Builds a new list of courtier AIDs, so changing it does not alter the courtier list.
        /// </summary>
        public List<long> GetMyCourtierList()
        {
            List<long> pList = new List<long>();
            for (int i = 0, icnt = CourtierList.Count; i < icnt; ++i)
            {
                pList.Add(CourtierList[i].CourtierAID);
            }

            return pList;
        }


        public bool IsMyCourtier(long Courtier)
        {

            for (int i = 0, icnt = CourtierList.Count; i < icnt; ++i)
            {
                if (CourtierList[i].CourtierAID == Courtier)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 0 for an AID that is not a courtier, which looks the same as a courtier with no
        /// tax; IsMyCourtier tells the two apart.
        /// </summary>
        public long GetGainedTax(long Courtier)
        {
            for (int i = 0, icnt = CourtierList.Count; i < icnt; ++i)
            {
                if (CourtierList[i].CourtierAID == Courtier)
                {
                    return CourtierList[i].GainedTax;
                }
            }
            return 0;
        }

        long _ownerAID;
        public long OwnerAID
        {
            get { return _ownerAID; }
            set { _ownerAID = value; }
        }
        //////////////////////////////////////////////////////////////////////////

        public long GetPlayerCommanderData(long commanderID, long varName)
        {
            // The commander id is passed as the key, so commander vars go through the same range
            // routing as every other var.
            return GetPlayerData(commanderID, varName);
        }
        /// <summary>
        /// Tries the id as given and, failing that, the id minus InventoryBase._OLD_VAR_DIFF, so an
        /// in-range id shifted up by that offset is accepted too; for example, UBL_ID plus the
        /// offset is matched to BuildingDR through the second check.
        /// </summary>
        bool IsVarRange(PlayerDataRange type, long varName)
        {
            if( IsVarRange2( type, varName ) )
            {
                return true;
            }
            else
            {
                return IsVarRange2( type, varName - InventoryBase._OLD_VAR_DIFF );
            }
        }

        // 클라이언트 전용 큰 값으로 IsVarRange RangeCheck 같은 것때문에 아래와 같이 구별합니다.
        bool IsVarRange2(PlayerDataRange type, long varName)
        {
            // Bounds are inclusive at both ends except for NationDR, whose upper bound is
            // exclusive, and ClientOnlyVar, which has no upper bound; GlobalDR accepts two
            // separate intervals.
            switch (type)
            {
                case PlayerDataRange.ClientOnlyVar:
                    {
                        if (varName >= (long)eVAR.UPD_LOGIN_FLAG)
                            return true;
                    }
                    break;
                case PlayerDataRange.GlobalDR:
                    {
                        if ((varName >= (long)eVAR.UPD_CHATSTATE && varName <= (long)eVAR.GVE_TAG_NUM_BASICTITLE) ||
                        (varName >= (long)eVAR.UPD_SCENARIO_SEQ && varName <= (long)eVAR.UPD_DETAIL_HISTORY))
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.PlayerDR:
                    {
                        if (varName >= (long)eVAR.UBF_TAX_PERSONAL && varName <= (long)eVAR.UBF_ET_COUNT)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.NationDR:
                    {
                        if (varName >= (long)eVAR.UPD_NAT_WCH_POSSIBILITY && varName < (long)eVAR.UPD_NAT_BUFACCCHK)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.CommanderDR:
                    {
                        if (varName >= (long)eVAR.CST_EXPR && varName <= (long)eVAR.UPD_COM_ITEM_EFFECTDATA)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.TroopsPosDR:
                    {
                        if (varName >= (long)eVAR.UPD_NAT_TPOS_ID && varName <= (long)eVAR.UPD_TPOS_TIME)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.ItemDR:
                    {
                        if (varName >= (long)eVAR.UPD_ITM_ID && varName <= (long)eVAR.UPD_ITM_ERASE)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.FormationDR:
                    {
                        if (varName >= (long)eVAR.UPD_NAT_SQD_SQID && varName <= (long)eVAR.UPD_SQD_CMD_E_ARM)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.BuildingDR:
                    {
                        if (varName >= (long)eVAR.UBL_ID && varName <= (long)eVAR.UBL_INS_TIME)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.UserCommandDR:
                    {
                        if (varName >= (long)eVAR.USC_ID && varName <= (long)eVAR.USC_CT_TYPE)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.BattleDR:
                    {
                        if (varName >= (long)eVAR.UPD_BATTLE_AID && varName <= (long)eVAR.CST_BG_EXP)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.BattleObjectDR:
                    {
                        if (varName >= (long)eVAR.CST_MO_UID && varName <= (long)eVAR.UPD_BTO_GST_USETIME)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.UserQuestIng:
                    {
                        if (varName >= (long)eVAR.QST_ID && varName <= (long)eVAR.QST_IS_FAVORITE)
                        {
                            return true;
                        }
                    }
                    break;
                case PlayerDataRange.UserChampHistory:
                    {
                        if (varName >= (long)eVAR.CHH_ID && varName <= (long)eVAR.CHH_REWARD_ENDTIME)
                        {
                            return true;
                        }
                    }
                    break;
                // These sub-ranges and any unknown type report false.
                case PlayerDataRange.GlobalProviDR:
                case PlayerDataRange.GlobalProviAssetDR:
                case PlayerDataRange.GlobalSilverMineDR:
                case PlayerDataRange.GlobalCastleDR:
                case PlayerDataRange.GlobalFarmDR:
                case PlayerDataRange.GlobalIronDR:
                default:
                    {
                        return false;
                    }
            }

            return false;
        }

        /// <summary>
        /// Handles only ECV_USER_CASH_PRODUCT_ID, read from the commander found by searching all
        /// nations; any other id, or a missing commander, yields GlobalVar.ErrorValue.
        /// </summary>
        public long GetClientOnlyVar(long keyvalue, long varName)
        {
            if (varName == (long)eVAR.ECV_USER_CASH_PRODUCT_ID)     // 클라이언트 PRODUCT ID
            {
                Commander com = GetCommander(keyvalue);
                if (null != com)
                {
                    long val;
                    com.GetData((long)eVAR.ECV_USER_CASH_PRODUCT_ID, out val); return val;
                }
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Checks ranges in a fixed order and returns from the first matching holder that has the
        /// value. Global and battle vars return the out value without checking whether the lookup
        /// found anything, and player vars return ErrorValue on a miss. The other holders fall
        /// through on a miss and end in GlobalVar.ErrorValue; the formation, building, command,
        /// champion and quest holders also need the player's nation to be loaded.
        /// </summary>
        public long GetPlayerData(long keyvalue, long varName)
        {
            if (IsVarRange(PlayerDataRange.ClientOnlyVar, varName))
            {
                return GetClientOnlyVar(keyvalue, varName);
            }

            // 전역번수 데이터일때
            if (IsVarRange(PlayerDataRange.GlobalDR, varName))
            {
                long val;
                GlobalInfo.Instance.GetData(varName, out val);
                return val;
            }
            // 유저 데이터일때

            if (IsVarRange(PlayerDataRange.PlayerDR, varName))
            {
                long val;
                return GetPlayerNormalData(varName, out val);
            }

            // 세력데이터 데이터일때
            if (IsVarRange(PlayerDataRange.NationDR, varName))
            {
                // A key of 0 means the player's own nation, which is id 1.
                if( keyvalue == 0 )
                {
                    keyvalue = GetPlayerNationID();
                }
                Nation pNation = GetNation(keyvalue);
                if ((null != pNation))
                {
                    long val;
                    if (pNation.GetData(varName, out val))
                        return val;
                }
            }
            // 장수 데이터일때
            else if (IsVarRange(PlayerDataRange.CommanderDR, varName))
            {
                // Commanders are fetched through CSPlayer.Instance, not through this class's
                // GetCommander.
                Commander pData = CSPlayer.Instance.GetCommander(keyvalue);

                if (null != pData)
                {
                    long val;
                    if (pData.GetData(varName, out val))
                        return val;
                }

            }
            // 아이템 데이터일때
            else if (IsVarRange(PlayerDataRange.ItemDR, varName))
            {
            }
            // 진 데이터일때
            if (IsVarRange(PlayerDataRange.FormationDR, varName) && null != GetMyNation())
            {
                // From here the range tests are separate ifs, not part of the nation, commander
                // and item chain, so a miss above still reaches them and finally the error value.
                FormationPos FPos = GetMyNation().GetFormationPosBySquad_ID(keyvalue);

                if (null != FPos)
                {
                    long val;
                    if (FPos.GetData(varName, out val))
                        return val;
                }
            }
            // 수성진 데이터일때
            if (IsVarRange(PlayerDataRange.TroopsPosDR, varName))
            {
                // The owning nation comes from the TPOS_NAT column of the TroopsPosition table,
                // looked up by the key, not from the key itself.
                long NationID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", keyvalue);

                Nation nation = GetNation(NationID);
                if (null != nation)
                {
                    TroopsPos pos = nation.GetTroopsPos(keyvalue);

                    if (null != pos)
                    {
                        long val;
                        if (pos.GetData(varName, out val))
                            return val;
                    }
                }
            }

            // 건물
            if (IsVarRange(PlayerDataRange.BuildingDR, varName) && null != GetMyNation())
            {
                UserBuilding userBuilding = GetMyNation().GetUserBuilding(keyvalue);

                if (null != userBuilding)
                {
                    long val;
                    if (userBuilding.GetData(varName, out val))
                        return val;
                }
            }

            // 유저 명령
            if (IsVarRange(PlayerDataRange.UserCommandDR, varName) && null != GetMyNation())
            {
                UserCommand userCommand = GetMyNation().GetUserCommand(keyvalue);

                if (null != userCommand)
                {
                    long val;
                    if (userCommand.GetData(varName, out val))
                        return val;
                }
            }

            // 전쟁
            if (IsVarRange(PlayerDataRange.BattleDR, varName))
            {
                long val;

                CSBattleObjectMgr.Instance.GetVarValue(varName, out val);
                return val;
            }
            // 전쟁 오브젝트
            if (IsVarRange(PlayerDataRange.BattleObjectDR, varName))
            {
                // Battle objects are found by key in CSBattleObjectMgr; a missing object falls
                // through to the later checks.
                CSBattleObject ado = CSBattleObjectMgr.Instance.GetBattleObject(keyvalue);

                if (null != ado)
                {
                    long val;

                    ado.GetVarValue(varName, out val);
                    return val;
                }
            }

            // 우승
            if (IsVarRange(PlayerDataRange.UserChampHistory, varName) && null != GetMyNation())
            {
                ChampHistory chH = GetMyNation().GetChampHistory(keyvalue);

                if (null != chH)
                {
                    long val;

                    if (chH.GetData(varName, out val))
                        return val;
                }
            }

            // 퀘스트
            if (IsVarRange(PlayerDataRange.UserQuestIng, varName) && null != GetMyNation())
            {
                QuestIng questIng = GetMyNation().GetQuestIng(keyvalue);

                if (null != questIng)
                {
                    long val;
                    if (questIng.GetData(varName, out val))
                        return val;
                }
            }


            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Returns the stored value, or GlobalVar.ErrorValue on a miss; on a miss, val holds
        /// whatever InventoryBase.GetData wrote to it.
        /// </summary>
        public long GetPlayerNormalData(long varName, out long val)
        {
            if (m_NormalData.GetData(varName, out val))
                return val;

            return GlobalVar.ErrorValue;
        }


        /// <summary>
        /// Parses the string to a long; any conversion failure is logged with the input and
        /// rethrown as InvalidOperationException.
        /// </summary>
        protected long GetInt(string str)
        {
            try
            {
                long temp = System.Convert.ToInt64(str);
                return temp;
            }
            catch
            {
                SMTrace.printCriticalError("GetInt Error CSGrid : " + str);
                throw new System.InvalidOperationException("Logfile cannot be read-only");
            }
        }



        /********************************************************************
         * 세력 찾는부분
         ********************************************************************/

        public Nation GetMyNation()
        {
            // The player's nation is always the one stored under id 1, matching GetPlayerNationID;
            // the result is null when that nation is not loaded.
            long commanderID = 1;
            return GetNation(commanderID);
        }

        public long GetPlayerNationID()
        {
            long commanderID = 1;
            return commanderID;
        }

        /// <summary>
        /// Compares the id against the fixed player nation id of 1.
        /// </summary>
        public bool IsMyNation(long nationID)
        {
            if (nationID == GetPlayerNationID())
                return true;

            return false;
        }

        public Nation GetNation(long nationID)
        {
            if (m_NationDataList.ContainsKey(nationID))
            {
                return m_NationDataList[nationID];
            }

            return null;
        }

        /// <summary>
        /// Logs before checking whether the nation exists. Unlike ResetNation, it removes the
        /// nation without calling its Reset. Returns false if the id was absent.
        /// </summary>
        public bool DeleteNation(long nationID)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("세력 지웠음. " + nationID);
            }
            if (m_NationDataList.ContainsKey(nationID))
            {
                m_NationDataList.Remove(nationID);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the existing nation for a known id, so repeated calls never replace loaded data;
        /// a new nation has its NationID set before it is stored.
        /// </summary>
        public Nation AddNewNation(long nationID)
        {
            if (m_NationDataList.ContainsKey(nationID))
            {
                return GetNation(nationID);
            }
            else
            {
                Nation newNation = new Nation();
                newNation.NationID = nationID;
                m_NationDataList.Add(nationID, newNation);

                return newNation;
            }
        }

        /// <summary>
        /// True only when the troops position exists and its UPD_TPOS_TAKING var equals 1.
        /// </summary>
        public bool IsClearTroopsPos( long nationID, long TroopsID )
        {
            TroopsPos val = GetTroopsPos( nationID, TroopsID );
            if( ( val != null) && ( val.GetVarValue( (long)eVAR.UPD_TPOS_TAKING ) == 1 ) )
                return true;

            return false;
        }

        // 수성진 checkbox 웹에서 기능 추가
        public TroopsPos GetTroopsPos( long nationID, long troopsID )
        {
            Nation pNation = GetNation(nationID);
            if (null != pNation)
            {
                return pNation.GetTroopsPos(troopsID);
            }

            return null;
        }

        /********************************************************************
		  * 장수 찾는부분
		  ********************************************************************/

        public Nation GetNationOfCommander(long commanderID)
        {
            // Returns the first nation, in dictionary enumeration order, that holds the commander,
            // or null if none does.
            foreach (KeyValuePair<long, Nation> entry in m_NationDataList)
            {
                Nation defaultNation = (Nation)entry.Value;

                Commander pCommander = defaultNation.GetCommander(commanderID);
                if (null != pCommander)
                    return defaultNation;
            }

            return null;
        }

        #region quest management
        /// <summary>
        /// Requires the player's nation to be loaded before it is called.
        /// </summary>
        public bool IsHavingQuestIng(long QuestID)
        {
            if (GetMyNation().GetQuestIng(QuestID) != null)
                return true;

            return false;
        }

        /// <summary>
        /// A quest counts as completed when the player's nation has a champion history entry under
        /// the quest id; like the method above, this requires that nation to be loaded.
        /// </summary>
        public bool IsHavingQuestCom(long QuestID)
        {
            if (GetMyNation().GetChampHistory(QuestID) != null)
                return true;

            return false;
        }
        #endregion

        #region item management
        /// <summary>
        /// Also requires the player's nation to be loaded.
        /// </summary>
        public bool IsHavingItem()
        {
            Nation pNation = GetMyNation();
            return pNation.IsHavingItem();
        }

        /// <summary>
        /// Searches every nation and returns the first item with that UID, or null.
        /// </summary>
        public ItemComponent GetItemByUID(long ItemUID)
        {
            foreach (KeyValuePair<long, Nation> entry in m_NationDataList)
            {
                ItemComponent item = ((Nation)entry.Value).GetItemByUID(ItemUID);
                if (item != null)
                    return item;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Same search over all nations as GetItemByUID, but for commanders; GetClientOnlyVar
        /// relies on it.
        /// </summary>
        public Commander GetCommander(long commanderID)
        {
            foreach (KeyValuePair<long, Nation> entry in m_NationDataList)
            {
                Commander pCommander = ((Nation)entry.Value).GetCommander(commanderID);
                if (null != pCommander)
                    return pCommander;
            }

            return null;
        }

        /// <summary>
        /// The nation must exist. Returns false if the nation reports that the commander was not
        /// removed, and logs only after a successful delete.
        /// </summary>
        public bool DeleteCommander(long NationID, long CommanderID)
        {
            Nation pNation = GetNation(NationID);
            if (false == pNation.DeleteCommander(CommanderID))
                return false;

            if (CSUtils.IsDebug())
            {
                Debug.Log("세력 : " + NationID + " 에서 장수를 지웠음. " + CommanderID);
            }
            return true;
        }

        /// <summary>
        /// A result of -1 from GetNationIDByCommander means the commander is in no loaded nation.
        /// </summary>
        public bool IsMyNationCommander(long commanderID)
        {
            long nationID = GetNationIDByCommander(commanderID);
            if (-1 == nationID)
                return false;

            if (nationID == GetPlayerNationID())
                return true;

            return false;
        }

        /// <summary>
        /// Returns the dictionary key of the first nation holding the commander, or -1 when none
        /// does.
        /// </summary>
        public long GetNationIDByCommander(long commanderID)
        {
            foreach (KeyValuePair<long, Nation> entry in m_NationDataList)
            {
                Commander pCommander = ((Nation)entry.Value).GetCommander(commanderID);
                if (null != pCommander)
                    return (long)entry.Key;
            }

            return (long)-1;
        }


    }
}
