/*
 * Keeps the client-side state of one battle sent by the battle server: a battle-wide variable
 * store, a table of per-commander CSBattleObject entries keyed by commander ID, and per-side maps
 * and supporter records. AddNewBattleObject fills the table and records each new ID in a HIMSELF
 * or ANOTHER list chosen by GetTarget. MakeSupportorData scans objects at positions above 9 into
 * the left or right supporter record, and Set_Buff_BattleObject reads those records to attach
 * supporter and side buffs. Query methods walk the table and filter by BOType, by side from
 * IsLeftCommander, or by position, splitting positions below 10 from those at 10 and up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

//전투서버에서 받은 배틀 데이터
public class CSBattleData
{
    /// <summary>
    /// Battle-wide variables, written by UpdateVarValue and UpdateDataPair and read by GetVarValue,
    /// PopVarValue and InitTroopsBanSkillIDList.
    /// </summary>
    private InventoryBase m_MemberData = new InventoryBase();
    /// <summary>
    /// Every lookup in this class uses the commander ID passed to AddNewBattleObject as the key
    /// here.
    /// </summary>
    public Dictionary<long, CSBattleObject> m_BattleObjectTable = new Dictionary<long, CSBattleObject>(); //실제전장으로 나올 개체들. 아군 적군 전부(진영UID, CBattleObject)
    //좌우 지휘관정보
    public Dictionary<SGDirection_Battle, CSBattleMap> _dic_BattleMap = new Dictionary<SGDirection_Battle, CSBattleMap>();

    //좌우 서포터 정보
    Dictionary<SGDirection_Battle, CSBattleSupportor> _dic_battleSupportor = new Dictionary<SGDirection_Battle, CSBattleSupportor>();

    //대상이 누구냐에 따른 카테고리 CSBattleObject의 m_MemberData에 Var : 14203 가
    //자신에게 적용시 - HIMSELF, 상대방 ANOTHER
    Dictionary<SGTarget, List<long>> _dic_BattleObect_Origin = new Dictionary<SGTarget, List<long>>();

    /// <summary>
    /// Replaced as a whole by UpdateActionList, and left untouched by InitBattleData.
    /// </summary>
    public List<long> m_ActionList = new List<long>();     //이 전투에 참가한 washer list
    public List<long> m_CampList = new List<long>();       //참가한 장수 UID list

    /// <summary>
    /// Filled by InitTroopsBanSkillIDList with skill IDs already divided by 10, and checked by
    /// IsSkillUsableOnThisTroopPos.
    /// </summary>
    private List<long> _troopsBanSkillIDList = new List<long>();                // 특정 병종 금지 스킬 리스트

    // 변경되기전 값.
    private Dictionary<long, Dictionary<ENUMLIST, object>> m_DicMYOldValue = new Dictionary<long, Dictionary<ENUMLIST, object>>();

    /// <summary>
    /// Both sides and both target lists are created up front, so the plain indexers used elsewhere
    /// always find their keys; no other keys are added to these dictionaries later.
    /// </summary>
    public CSBattleData()
    {
        //지휘관 정보(On/Off)
        _dic_BattleMap.Add(SGDirection_Battle.SGB_Left, new CSBattleMap());
        _dic_BattleMap.Add(SGDirection_Battle.SBG_Right, new CSBattleMap());

        _dic_battleSupportor.Add(SGDirection_Battle.SGB_Left, new CSBattleSupportor());
        _dic_battleSupportor.Add(SGDirection_Battle.SBG_Right, new CSBattleSupportor());

        _dic_BattleObect_Origin.Add(SGTarget.HIMSELF, new List<long>());
        _dic_BattleObect_Origin.Add(SGTarget.ANOTHER, new List<long>());
    }

    /// <summary>
    /// 서포터 정보 가져오는 함수
    /// </summary>
    /// <param name="direction">좌우 구분</param>
    public CSBattleSupportor Get_Supportor(SGDirection_Battle direction)
    {
        // Throws KeyNotFoundException for any direction other than the two added in the
        // constructor.
        return _dic_battleSupportor[direction];
    }

    /// <summary>
    /// Resets per-battle state in place, calling Init on the existing side objects rather than
    /// replacing them, so references handed out by Get_Supportor and GetBattleMap remain the live
    /// ones.
    /// </summary>
    public void InitBattleData()
    {
        _dic_BattleMap[SGDirection_Battle.SGB_Left].Init();
        _dic_BattleMap[SGDirection_Battle.SBG_Right].Init();

        _dic_battleSupportor[SGDirection_Battle.SGB_Left].Init();
        _dic_battleSupportor[SGDirection_Battle.SBG_Right].Init();

        m_MemberData.Clear();
        m_BattleObjectTable.Clear();
        m_CampList.Clear();
        _troopsBanSkillIDList.Clear();

        Clear_BattleObect_Origin(SGTarget.HIMSELF);
        Clear_BattleObect_Origin(SGTarget.ANOTHER);

        ClearOldValue();
    }

    public CSBattleMap GetBattleMap(SGDirection_Battle a_dir)
    {
        // Any value other than SGB_Left, not only SBG_Right, yields the right-hand map.
        if (a_dir == SGDirection_Battle.SGB_Left)
        {
            return _dic_BattleMap[SGDirection_Battle.SGB_Left];
        }
        return _dic_BattleMap[SGDirection_Battle.SBG_Right];
    }

    /// <summary>
    /// 서포터 정보의 데이터 만들기.
    /// m_BattleObjectTable를 순회하면서 서포터 커맨더의 정보를 모두 입수
    /// 좌,우 서포터 정보 구하기
    /// </summary>
    public void MakeSupportorData()
    {
        // Both records are reset first, so each call starts from the table's current contents.
        _dic_battleSupportor[SGDirection_Battle.SGB_Left].Init();
        _dic_battleSupportor[SGDirection_Battle.SBG_Right].Init();

        foreach (KeyValuePair<long, CSBattleObject> iterBO in m_BattleObjectTable)
        {
            CSBattleObject battleObj = iterBO.Value;
            long IsSupportor;
            battleObj.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out IsSupportor);

            // Positions 10 and up mark supporters; the reinforcement lists below use the same
            // split with position >= 10 and position < 10.
            if (IsSupportor > 9)
            {
                long serverIndex;
                // The commander ID is read back from var 14203, which
                // CSBattleObject.UpdateDataPair overwrites with the object's own ID, and it
                // decides which side's record gets the entry.
                battleObj.GetVarValue(14203, out serverIndex);

                SGDirection_Battle direction = GetDirection_Commander(serverIndex);
                _dic_battleSupportor[direction].AddCMD(serverIndex, IsSupportor);
            }
        }
    }

    public bool UpdateVarValue(long var, long value)
    {
        bool result = false;
        // The success flag from InventoryBase.Update is returned as is.
        m_MemberData.Update(var, value, out result);

        return result;
    }

    public bool GetVarValue(long var, out long value)
    {
        return m_MemberData.GetData(var, out value);
    }

    public bool PopVarValue(long var, out long value)
    {
        return m_MemberData.PopData(var, out value);
    }

    public void UpdateActionList(List<VarDataPair> DataList)
    {
        // The list is replaced, not merged: each pair's Value becomes one entry in order, and its
        // Var is ignored.
        m_ActionList.Clear();
        for (int i = 0, max = DataList.Count; i < max; i++)
        {
            VarDataPair data = (VarDataPair)DataList[i];

            long CMD_UID = data.Value;
            m_ActionList.Add(CMD_UID);

        }
    }

    public void UpdateDataPair(List<VarDataPair> DataList)
    {
        // All pairs are stored whether or not the battle has started; only the weather reaction
        // below waits for IsBattleStarted.
        m_MemberData.UpdateDataPair(DataList);

        if (CSBattleObjectMgr.Instance.IsBattleStarted)
        {
            for (int i = 0; i < DataList.Count; i++)
            {
                VarDataPair data = (VarDataPair)DataList[i];
                if (data.Var == (long)ENUMLIST.BATTLE_WEATHER_SYSTEM)
                {
                    // Both branches pass the received value, 0 included, so every weather update
                    // in a started battle reaches ShowWeatherEffectOnBattle.
                    if (data.Value == 0)
                        CSBattleObjectMgr.Instance.ShowWeatherEffectOnBattle(0);
                    else
                        CSBattleObjectMgr.Instance.ShowWeatherEffectOnBattle(data.Value);
                }
            }

        }
   
    }

    /// <summary>
    /// 좌우 한줄의 BO를 리턴하는 함수
    /// </summary>
    public List<long> GetSameRowBOList(long position, SGTarget otype)
    {
        // A range of 3 keeps every column of the row, so this returns all objects of that type on
        // the same row.
        return GetSameRowBOList(position, otype, 3);
    }

    /// <summary>
    /// The row comes from CSBattleMap.GetRowNumber on both the given position and each object's
    /// COMMANDER_POSITION; InRangeColumnNumber then keeps only some columns through position % 3.
    /// </summary>
    public List<long> GetSameRowBOList(long position, SGTarget otype, long InRangeColumnNumber)
    {
        long xIndex = CSBattleMap.GetRowNumber(position);
        List<long> resultList = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long keyvar = (long)Enumerator.Key;
            CSBattleObject BO = (CSBattleObject)Enumerator.Value;

            if (otype != BO.BOType)
                continue;

            long serverIndex;
            BO.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out serverIndex);

            long xIndex_Checker = CSBattleMap.GetRowNumber(serverIndex);
            // 대상 BO row와 일치시 추가
            if (xIndex_Checker == xIndex)
            {
                // The three remainder tests exclude one another, so each object is added at most
                // once. A range of 1 keeps positions with remainder 0 such as 3, 6, 9; a range of
                // 2 also keeps remainder 2 such as 2, 5, 8; 3 or more adds remainder 1 such as 1,
                // 4, 7. A range below 1 adds nothing.
                if (serverIndex % 3 == 1 && InRangeColumnNumber >= 3)
                    resultList.Add(keyvar);

                if (serverIndex % 3 == 2 && InRangeColumnNumber >= 2)
                    resultList.Add(keyvar);

                if (serverIndex % 3 == 0 && InRangeColumnNumber >= 1)
                    resultList.Add(keyvar);
            }
        }

        return resultList;
    }
    /// <summary>
    /// Applies the same column filter as GetSameRowBOList to every ANOTHER object, whatever its
    /// row.
    /// </summary>
    public List<long> GetOtherBOList(long InRangeColumnNumber)
    {
        List<long> resultList = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            CSBattleObject BO = (CSBattleObject)Enumerator.Value;

            if (SGTarget.ANOTHER != BO.BOType)
                continue; 
            long keyvar = (long)Enumerator.Key;
            long serverIndex;
    
            BO.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out serverIndex);

            if (serverIndex % 3 == 1 && InRangeColumnNumber >= 3)
                resultList.Add(keyvar);

            if (serverIndex % 3 == 2 && InRangeColumnNumber >= 2)
                resultList.Add(keyvar);

            if (serverIndex % 3 == 0 && InRangeColumnNumber >= 1)
                resultList.Add(keyvar);
             
        }

        return resultList;
    }

    /// <summary>
    /// 모든 BO중 
    /// </summary>
    public List<long> GetSameColumnBOList(long position, SGTarget otype)
    {

        // Unlike the row queries there is no column-range filter: every object of type otype whose
        // column number equals that of position is returned.
        long yIndex = CSBattleMap.GetColumnNumber(position);
        List<long> resultList = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long keyvar = (long)Enumerator.Key;
            CSBattleObject BO = (CSBattleObject)Enumerator.Value;

            if (otype != BO.BOType)
                continue;

            long serverIndex;
            BO.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out serverIndex);

            long yIndex_Checker = CSBattleMap.GetColumnNumber(serverIndex);

            // 대상 BO column과 일치시 추가
            if (yIndex_Checker == yIndex)
            {
                resultList.Add(keyvar);
            }
        }

        return resultList;
    }

    /// <summary>
    /// True only for the five listed SGAPPLYTARGET values; any other target kind counts as not
    /// targeting the own team.
    /// </summary>
    public bool IsMyTeamTargetType(long ASK_TARGET)
    {
        //대상구분에서
        if (ASK_TARGET == (long)SGAPPLYTARGET.TEAM_PLAYER
            || ASK_TARGET == (long)SGAPPLYTARGET.RANGE_ONE_COLUMN_ONLY_PLAYER
            || ASK_TARGET == (long)SGAPPLYTARGET.RANGE_ONE_ROW_ONLY_PLAYER
            || ASK_TARGET == (long)SGAPPLYTARGET.RANGE_TWO_ROW_ONLY_PLAYER
            || ASK_TARGET == (long)SGAPPLYTARGET.RANGE_THREE_ROW_ONLY_PLAYER)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Left only when the commander's owner AID equals the manager's left AID and that owner's
    /// player info reports the commander as its own nation's; every other case counts as right.
    /// </summary>
    public bool IsLeftCommander(long CMDID)
    {
        long AID = 0;
        CSPlayer.Instance.GetCommander(CMDID, out AID);

        if (CSBattleObjectMgr.Instance.GetLeftAID() == AID
            && CSPlayer.Instance.GetPlayerInfo(AID).IsMyNationCommander(CMDID))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the same test as IsLeftCommander but returns the side, so the two agree for the same
    /// ID.
    /// </summary>
    public SGDirection_Battle GetDirection_Commander(long CMDID)
    {
        long AID = 0;
        CSPlayer.Instance.GetCommander(CMDID, out AID);

        if (CSBattleObjectMgr.Instance.GetLeftAID() == AID
            && CSPlayer.Instance.GetPlayerInfo(AID).IsMyNationCommander(CMDID))
        {
            return SGDirection_Battle.SGB_Left;
        }
        return SGDirection_Battle.SBG_Right;

    }

    /// <summary>
    /// The commander must be found, be owned by the local AID, and carry a COMMANDER_NATIONID equal
    /// to the nation ID from GetPlayerInfo(0); GetTarget applies the same three checks.
    /// </summary>
    public bool IsMyCMD(long CMDID)
    {
        long AID;
        Commander cmd = CSPlayer.Instance.GetCommander(CMDID, out AID);
        bool isOther = true;

        if (AID == CSPlayer.Instance.GetMyAID())
        {
            isOther = false;
        }

        if (cmd != null && isOther == false)
        {
            long player_commander_nid = cmd.GetVarValue((long)ENUMLIST.COMMANDER_NATIONID);
            if (player_commander_nid == CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNationID())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Chooses the origin list used by AddNewBattleObject: HIMSELF when all three checks pass,
    /// ANOTHER otherwise, including when the commander cannot be found.
    /// </summary>
    public SGTarget GetTarget(long cmdID)
    {
        long AID;
        Commander cmd = CSPlayer.Instance.GetCommander(cmdID, out AID);
        bool isOther = true;

        if (AID == CSPlayer.Instance.GetMyAID())
        {
            isOther = false;
        }

        if (cmd != null && isOther == false)
        {
            long player_commander_nid = cmd.GetVarValue((long)ENUMLIST.COMMANDER_NATIONID);
            if (player_commander_nid == CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNationID())
            {
                return SGTarget.HIMSELF;
            }
        }

        return SGTarget.ANOTHER;
    }

    //POSITION에서 인덱스로 구하기
    public static void IndexToPoint(int index, out int row, out int column)
    {
        // Splits a zero-based cell index by the map width: the quotient is the row and the
        // remainder the column, so with a width of 3, index 7 gives row 2, column 1.
        row = index / CSBattleMap.MAX_CELL_W;
        column = index % CSBattleMap.MAX_CELL_W;
    }

    private static int PointToIndex(int row, int column)
    {
        // Inverse of IndexToPoint for columns from 0 to MAX_CELL_W - 1.
        return row * CSBattleMap.MAX_CELL_W + column;
    }

    public static void GetMapIndex(int position, out int xIndex, out int yIndex)
    {
        // Positions are one-based while cell indexes are zero-based; with a width of 3, position 5
        // becomes index 4, which is row 1, column 1.
        position -= 1;
        IndexToPoint(position, out xIndex, out yIndex);
    }

    public static int GetMapPosition(int xIndex, int yIndex)
    {
        // One is added once here. With MAX_CELL_W of 3, row 0 and column 0 give 1, so this
        // undoes GetMapIndex.
        int result = PointToIndex(xIndex, yIndex) + 1;
        return result;
    }

    // 초기화
    private void Clear_BattleObect_Origin(SGTarget target)
    {
        _dic_BattleObect_Origin[target].Clear();
    }

    // 추가
    private void Add_BattleObect_Origin(SGTarget target, long cmdID)
    {
        // Called only from AddNewBattleObject when a new table entry is created, so each list
        // keeps creation order.
        _dic_BattleObect_Origin[target].Add(cmdID);
    }

    //리스트 가져오기
    public List<long> GetList_BattleObect_Origin(SGTarget target)
    {
        // Returns the live list, not a copy, so changes by callers show up in
        // Set_Buff_BattleObject.
        return _dic_BattleObect_Origin[target];
    }

    /// <summary>
    /// 서포터의 CMDID 구하기
    /// </summary>
    /// <param name="tartgetCmdID">전투시 타겟 커맨더의 CMD_UID - SPI_REG_BT_INIT 문에서 이것을 타겟으로 구분함</param>
    /// <param name="cmdID1">CMD구분 1번</param>
    /// <param name="cmdID2">CMD구분 2번</param>
    /// <param name="cmdID3">CMD구분 3번</param>
    /// <returns>좌우포구분</returns>
    private SGDirection_Battle GetSupportors(long tartgetCmdID, out long cmdID1, out long cmdID2, out long cmdID3)
    {
        // All three outputs start at 0 so they are set on every path. They then take three
        // consecutive supporter slots, starting at SUB_CMD_INDEX, from the target commander's
        // side.
        cmdID1 = 0;
        cmdID2 = 0;
        cmdID3 = 0;

        SGDirection_Battle direction = GetDirection_Commander(tartgetCmdID);

        cmdID1 = _dic_battleSupportor[direction].GetCMD((long)ENUMLIST.SUB_CMD_INDEX);
		cmdID2 = _dic_battleSupportor[direction].GetCMD((long)ENUMLIST.SUB_CMD_INDEX + 1);
		cmdID3 = _dic_battleSupportor[direction].GetCMD((long)ENUMLIST.SUB_CMD_INDEX + 2);

        return direction;

      }
    /// <summary>
    /// 버프 고어기 업감기
    /// </summary>
    /// <param name="target">버프타입(자기, 적)</param>
    public void Set_Buff_BattleObject(SGTarget target)
    {
        // Walks the commander IDs recorded for target in creation order. IDs removed from the
        // table by DeleteBattleObjectData stay in this list until InitBattleData, and the null
        // check below skips them. The supporter IDs come from the records that MakeSupportorData
        // fills from the table.
        for (int i = 0, max = _dic_BattleObect_Origin[target].Count; i < max; i++)
        {
            //BO 반복
            long btl_cmd_id = _dic_BattleObect_Origin[target][i];
            CSBattleObject btl_obj = GetBattleObject(btl_cmd_id);
            if (btl_obj != null)
            {
                long cmdID1, cmdID2, cmdID3;
                SGDirection_Battle direction = GetSupportors(btl_cmd_id, out cmdID1, out cmdID2, out cmdID3);

                SGDirection direction_gwar = SGDirection.LEFT;
                // Maps the battle side onto SGDirection so the manager's side buff list can be
                // fetched.
                if (direction == SGDirection_Battle.SBG_Right)
                {
                    direction_gwar = SGDirection.RIGHT;
                }


                // Supporter and side buffs are added before Update_BattleBuffInfo, which runs last
                // for each commander.
                btl_obj.Add_Buff_Support(cmdID1, cmdID2, cmdID3);
                btl_obj.Add_Buff_Player(CSBattleObjectMgr.Instance.GetList_GWarBuffID(direction_gwar));

                btl_obj.Update_BattleBuffInfo(btl_cmd_id);
                

           }
        }
    }

    /// <summary>
    /// A known ID returns its existing object without touching the origin lists, so repeated calls
    /// create and register only one object. A new object is made only while the manager's battle
    /// GameObject exists; otherwise nothing is stored and null is returned.
    /// </summary>
    public CSBattleObject AddNewBattleObject(long CMDID)
    {
        //이미 있으면 패스
        if (m_BattleObjectTable.ContainsKey(CMDID))
        {
            return GetBattleObject(CMDID);
        }

        GameObject gameObj = CSBattleObjectMgr.Instance.GetBattleMgrGameObject();
        if (gameObj != null)
        {
            SGTarget target = GetTarget(CMDID);
            CSBattleObject BO = new CSBattleObject();

            // The manager is passed in as owner, which the object's UpdateDataPair uses to reach
            // the manager's battle data for OnDead, OnNormal and OnWithDraw.
            BO.Init(CSBattleObjectMgr.Instance, CMDID);
            Add_BattleObect_Origin(target, CMDID);

            m_BattleObjectTable.Add(CMDID, BO);
            return BO;
        }

        if (CSUtils.IsDebug())
        {
            Debug.LogError("AddNewBattleObject : gameobject error, " + CMDID);
        }

        return null;
    }

    public CSBattleObject GetBattleObject(long CMDID)
    {
        // Unknown IDs give null rather than throwing.
        if (m_BattleObjectTable.ContainsKey(CMDID))
        {
            return m_BattleObjectTable[CMDID];
        }

        return null;
    }

    /// <summary>
    /// Unknown IDs are ignored. This and the next two handlers are called from the COMMANDER_DEADF
    /// handling in CSBattleObject.UpdateDataPair.
    /// </summary>
    public void OnDead(long cmd_id)
    {

        CSBattleObject BO = GetBattleObject(cmd_id);
        if (BO != null)
        {
            BO.IsDead = true;
        }
    }

    public void OnNormal(long cmd_id)
    {
        CSBattleObject BO = GetBattleObject(cmd_id);
        if (BO != null)
        {
            // A return to normal clears both the dead and the withdrawn flag.
            BO.IsDead = false;
            BO.IsWithDraw = false;
        }
    }


    public void OnWithDraw(long cmd_id)
    {
        CSBattleObject BO = GetBattleObject(cmd_id);
        if (BO != null)
        {
            BO.IsWithDraw = true;
        }
    }

    /// <summary>
    /// 아군 지휘관들 병종에 대한 금지스킬 리스트 만들기
    /// </summary>
    public List<long> InitTroopsBanSkillIDList()
    {
        // The list is rebuilt on each call and the field itself is returned, so callers holding it
        // see later rebuilds.
        _troopsBanSkillIDList.Clear();
        int banSKillCount = 12;

        long cmdPosition;
        // Var 14003 is read from this battle's own variable store into cmdPosition, which selects
        // the TroopsPosition row.
        this.GetVarValue(14003, out cmdPosition);

        long banSkillTable = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BATTLE_BANSKILL", cmdPosition);
        // A table value of 0 or less leaves the list empty, and IsSkillUsableOnThisTroopPos then
        // allows every skill.
        if (banSkillTable > 0)
        {
            // i counts the 12 reads, and j names the columns BS_1 through BS_12.
            for (int i = 0, j = 1; i < banSKillCount; i++, j++)
            {
                long skillID = CSVDataParser.Instance.GetCSVIntData("BanSkill", "BS_" + j, banSkillTable);
                if (skillID > 0)
                {
                    // Positive entries are kept after integer division by 10, so 12345 is stored
                    // as 1234; entries of 0 or less are skipped.
                    _troopsBanSkillIDList.Add(skillID / 10);
                }
            }

        }

        return _troopsBanSkillIDList;
    }

    /// <summary>
    /// 전장에 배치된 아군 병종에 스킬 사용 가능 여부를 CMD UID로 처리함.
    /// </summary>
    public bool IsSkillUsableOnThisTroopPos(long skillID)
    {
        // Bans apply only when the right-side AID is 0 or less and the list has entries. The skill
        // ID is divided by 10 as when the list was built, so 1234 and 1239 both become 123 and are
        // judged alike.
        long ownerAID = CSBattleObjectMgr.Instance.GetRightAID();

        if (ownerAID <= 0 && _troopsBanSkillIDList.Count > 0)
        {
            return !_troopsBanSkillIDList.Contains(skillID / 10);
        }
        else
        {
            return true;
        }
    }
    public void DeleteBattleObjectData(long CMDID)
    {
        // Removes only the table entry; the ID stays in its origin list and supporter record until
        // those are rebuilt or reset.
        m_BattleObjectTable.Remove(CMDID);
    }

    /// <summary>
    /// Filters by BOType HIMSELF, while GetPlayerBOList uses IsLeftCommander instead.
    /// </summary>
    public List<long> GetPlayerBOListExceptCMDID(long ExceptCMDID)
    {
        List<long> result = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long key = (long)Enumerator.Key;
            CSBattleObject BO = (CSBattleObject)Enumerator.Value;
            if (key != ExceptCMDID)
            {
                if (BO.BOType == SGTarget.HIMSELF)
                    result.Add(key);
            }
        }
        return result;
    }

    public List<long> GetPlayerBOList()
    {
        List<long> result = new List<long>();
        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long key = (long)Enumerator.Key;
            if (IsLeftCommander(key))
            {
                result.Add(key);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns 0 for an ID not in the table.
    /// </summary>
    public long GetPositionIndexOfBattleObject(long cmdid)
    {
        CSBattleObject brObj = GetBattleObject(cmdid);
        if (brObj != null)
        {
            long position;
            brObj.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out position);
            return position;
        }

        return 0;
    }

    public List<long> GetBattleObjectListAll()
    {
        List<long> result = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            // Each key goes through its string form into CSVStream.GetInt before being returned.
            long CMDID = CSVStream.GetInt(Enumerator.Key.ToString());
            result.Add(CMDID);
        }
        return result;
    }

    /// <summary>
    /// Side is decided per ID by IsLeftCommander, so passing false returns every object not judged
    /// left.
    /// </summary>
    public List<long> GetBattleObjectList(bool isLeft)
    {
        List<long> result = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long CMDID = CSVStream.GetInt(Enumerator.Key.ToString());
            if (IsLeftCommander(CMDID) == isLeft)
            {
                result.Add(CMDID);
            }
        }
        return result;
    }


    //증원 태그된 지휘관을 제외한 모든 장수 리스트를 구한다. 
    public List<long> GetCommander_ExceptBOReinforcementsList(bool isLeft, long exceptUID)
    {
        List<long> result = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long CMDID = CSVStream.GetInt(Enumerator.Key.ToString());
            if (IsLeftCommander(CMDID) == isLeft)
            {
                CSBattleObject BO = GetBattleObject(CMDID);
                if (BO != null)
                {
                    long position;
                    BO.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out position);
                    // Positions below 10 only, and exceptUID is left out.
                    if (position < 10 && CMDID != exceptUID)
                    {
                        result.Add(CMDID);

                    }
                }
            }
        }
        return result;
    }

    public List<long> GetCommander_ExceptBOReinforcementsList()
    {
        List<long> result = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long CMDID = CSVStream.GetInt(Enumerator.Key.ToString());
            CSBattleObject BO = GetBattleObject(CMDID);
            if (BO != null)
            {
                long position;
                BO.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out position);
                // Both sides are included; only the position below 10 is checked.
                if (position < 10)
                {
                    result.Add(CMDID);

                }
            }
        }
        return result;
    }


    //증원 태그된 지휘관을 제외한 모든 장수 리스트를 구한다. 
    public List<long> GetCommander_ExceptBOReinforcementsList(bool isLeft)
    {
        // Same as the two-argument overload, without an excluded ID.
        List<long> result = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long CMDID = CSVStream.GetInt(Enumerator.Key.ToString());
            if (IsLeftCommander(CMDID) == isLeft)
            {
                CSBattleObject BO = GetBattleObject(CMDID);
                if (BO != null)
                {
                    long position;
                    BO.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out position);
                    if (position < 10)
                    {
                        result.Add(CMDID);

                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Keeps positions 10 and up, the same range MakeSupportorData records as supporters.
    /// </summary>
    public List<long> GetCommanderBOReinforcementsList(bool isLeft)
    {
        List<long> result = new List<long>();

        IDictionaryEnumerator Enumerator = (IDictionaryEnumerator)m_BattleObjectTable.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            long CMDID = CSVStream.GetInt(Enumerator.Key.ToString());
            if (IsLeftCommander(CMDID) == isLeft)
            {
                CSBattleObject BO = GetBattleObject(CMDID);
                if (BO != null)
                {
                    long position;
                    BO.GetVarValue((long)ENUMLIST.COMMANDER_POSITION, out position);
                    if (position >= 10)
                    {
                        result.Add(CMDID);
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// An existing object returns whatever its GetVarValue writes, even when the var is absent;
    /// only a missing object gives -1, so that result looks the same as a stored -1.
    /// </summary>
    public long GetBattleObjectValue(long cmdid, long VarName)
    {
        long value = 0;
        CSBattleObject BO = GetBattleObject(cmdid);
        if (BO != null)
        {
            BO.GetVarValue(VarName, out value);
            return value;
        }
        else if (CSUtils.IsDebug())
        {
            Debug.LogError("GetBattleObjectValue error : " + cmdid + " varname: " + VarName);
        }

        return -1;
    }

    public string GetBattleObjectMOSPath(long CMDID)
    {
        long value = 0;
        // Looks up the commander through CSPlayer, not the battle table. The format pads to at
        // least three digits: 7 gives "007", while 1234 stays "1234".
        Commander cmd = CSPlayer.Instance.GetCommander(CMDID);
        if (cmd != null)
        {
            value = cmd.GetVarValue((long)ENUMLIST.COMMANDER_MOSID);
            return string.Format("{0:000}", value);
        }

        return string.Empty;
    }

    public bool IsSameTeam(CSBattleObject a_bobject1, CSBattleObject a_bobject2)
    {
        // Null on either side is never the same team. Otherwise the side comes from
        // IsLeftCommander, so two commanders both judged right also count as one team.
        if (a_bobject1 == null || a_bobject2 == null)
            return false;

        long cmdUID1 = a_bobject1.GetCMD_UID();
        long cmdUID2 = a_bobject2.GetCMD_UID();

        if (IsLeftCommander(cmdUID1) == IsLeftCommander(cmdUID2))
        {
            return true;
        }
        return false;
    }

    public void UpdateBattleIconPosition(long CMDID, long oldPosition, long newPosition, long a_SkillID)
    {
        // The controller is told of the move first; var 54202 is then set to the new position on
        // the object the manager returns for CMDID.
        CSBattleObjectMgr.Instance.GetBattleController().CommanderChangePosition(CMDID, oldPosition, newPosition, a_SkillID);
        CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(CMDID);
        if (bo != null)
            bo.SetVarValue(54202, newPosition);

    }


    public void SetCMDOldValue(long a_CMDUID, ENUMLIST a_EnumList, object a_Value)
    {
        // Keeps one value per commander and per ENUMLIST key. A later call for the same pair
        // overwrites the earlier value, and the inner dictionary is created on the first call for
        // a commander.
        Dictionary<ENUMLIST, object> objectDic = null;

        if (m_DicMYOldValue.ContainsKey(a_CMDUID))
        {
            if (m_DicMYOldValue[a_CMDUID] == null)
            {
                objectDic = new Dictionary<ENUMLIST, object>();
                objectDic.Add(a_EnumList, a_Value);
            }
            else
            {
                objectDic = m_DicMYOldValue[a_CMDUID];
                if (objectDic.ContainsKey(a_EnumList))
                    objectDic[a_EnumList] = a_Value;
                else
                    m_DicMYOldValue[a_CMDUID].Add(a_EnumList, a_Value);
            }
        }
        else
        {
            objectDic = new Dictionary<ENUMLIST, object>();
            objectDic.Add(a_EnumList, a_Value);
            m_DicMYOldValue.Add(a_CMDUID, objectDic);
        }

    }

    public object GetOldValue(long a_CMDUID, ENUMLIST a_EnumList)
    {
        // Returns null when no value is stored for the commander or key, so a stored null and a
        // missing value look the same.
        if (m_DicMYOldValue.ContainsKey(a_CMDUID))
        {
            if (m_DicMYOldValue[a_CMDUID] != null)
            {
                if (m_DicMYOldValue[a_CMDUID].ContainsKey(a_EnumList))
                    return m_DicMYOldValue[a_CMDUID][a_EnumList];
            }
        }

        return null;
    }


    public void ClearOldValue()
    {
        // Called from InitBattleData, so old values are dropped whenever battle data is reset.
        m_DicMYOldValue.Clear();
    }

}
