/*
 * Holds a dungeon's teams keyed by team ID, its reward-return slots, and its guild-war order and
 * battle state. Teams are created through GetNewDunTeam, and troop objects are found by probing
 * every team's dictionary in turn. The target methods take the asking troop's current position and
 * leave filtering to DunTeam or to the list overload here. Reset empties the teams but leaves the
 * reward list for InitDunReturnType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra.PlayerData
{
    public class Dungeon : InventoryBase
    {
        GWarDun_Order _m_gwarDun_Order = 0;
        public GWarDun_Order M_GWarDun_Order
        {
            get { return this._m_gwarDun_Order; }
            set { this._m_gwarDun_Order = value; }
        }

        GWarDun_BattleState _m_gwardun_battlestate;
        public GWarDun_BattleState M_GWarDun_BattleState
        {
            get { return _m_gwardun_battlestate; }
            set { _m_gwardun_battlestate = value; }
        }

        long mDunReturnCount;
        bool _isAlreadySelect = false;

        /// <summary>
        /// 길드전 2부 대기 중인가? (길드전 1부가 끝나고 2부가 시작하기 직전까지)
        /// </summary>
        /// <returns></returns>
        public bool IsWaitingSecondGWar()
        {
            // True only in guild-war part one with battle state DunState_After.
            if (M_GWarDun_Order == GWarDun_Order.GWarDun_Order_One && M_GWarDun_BattleState == GWarDun_BattleState.DunState_After)
                return true;
            return false;
        }

        #region # 팀 관리

        // 던전의 팀들을 관리 해 놓는다.
        Dictionary<long, DunTeam> m_teamDic = new Dictionary<long, DunTeam>();

        /// <summary>
        /// Get-or-create keyed by teamID; a new team gets OwnerDungeon set to this dungeon and
        /// IsNew true.
        /// </summary>
        public DunTeam GetNewDunTeam(long teamID, out bool IsNew)
        {
            if (m_teamDic.ContainsKey(teamID))
            {
                IsNew = false;
                return m_teamDic[teamID];
            }
            else
            {
                DunTeam newDunTeam = new DunTeam();
                newDunTeam.OwnerDungeon = this;

                m_teamDic.Add(teamID, newDunTeam);

                IsNew = true;
                return newDunTeam;
            }
        }

        public DunTeam GetDunTeam(DungeonTeamType teamType)
        {
            // The enum value is the dictionary key, so a team is found only if it was created with
            // the matching numeric ID.
            long teamID = (int)teamType;
            if (m_teamDic.ContainsKey(teamID))
            {
                return m_teamDic[teamID];
            }

            return null;
        }

        #endregion

        #region  #  유저정보인가?

        public long GetDunID()
        {
            return GetVarValue((long)DSVariableName.Dungeon_ID);
        }

        public long GetDunOID()
        {
            return GetVarValue((long)DSVariableName.Dungeon_OID);
        }

        public DUNGEON_TYPE GetMode()
        {
           // The mode comes from the Dungeon table's DG_MODE column keyed by Dungeon_OID, not from
           // this object's own data.
           return (DUNGEON_TYPE)CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MODE", GetDunOID());
        }

        // TO_ID에 해당하는 상대방의 TroopObject를 가져옵니다.
        // 치유 상황에 있는 타인까지도 리턴하니 주의 바람
        public DunTeam GetOtherDunTeamByTO_ID(long TO_ID)
        {
            // 관리하는 팀의 수 만큼
            foreach (DunTeam team in m_teamDic.Values)
            {
                // TO_ID가 상대방이 아니면
                DunTroopsObject dunCar = team.GetDunTroopObject(TO_ID);
                // Returns the first team in enumeration order that lacks TO_ID. With several other
                // teams the choice depends on that order, and an unknown TO_ID returns the first
                // team of all. It returns null only when there are no teams or every team contains
                // TO_ID.
                if (dunCar == null)
                {
                    if (CSUtils.IsDebug()) Debug.Log("GetOtherDunTeamByTO_ID AID: " + TO_ID);
                    return team;
                }
            }

            return null;
        }


        /// <summary>
        /// Collects every team lacking TO_ID; an unknown TO_ID yields all teams.
        /// </summary>
        public List<DunTeam> GetOtherDunTeamListByTO_ID(long TO_ID)
        {
            List<DunTeam> result = new List<DunTeam>();
                
            foreach (DunTeam team in m_teamDic.Values)
            {
                DunTroopsObject dunCar = team.GetDunTroopObject(TO_ID);
                if (dunCar == null)
                {
                    result.Add(team);
                }
            }

            return result;
        }

        // TO_ID에 해당하는 본인의 소속을 알려줍니다.
        public DunTeam GetDunTeamByTO_ID(long TO_ID)
        {
            foreach (DunTeam team in m_teamDic.Values)
            {
                DunTroopsObject dunCar = team.GetDunTroopObject(TO_ID);
                if (dunCar != null)
                {
                    return team;
                }
            }

            return null;
        }

        public DunTroopsObject GetDunTroopsObject(long TO_ID)
        {
            foreach (DunTeam team in m_teamDic.Values)
            {
                DunTroopsObject dunCar = team.GetDunTroopObject(TO_ID);
                if (dunCar != null)
                {
                    return dunCar;
                }
            }
            return null;
        }

        public List<DunTroopsObject> GetListDunTroopsObject()
        {
            List<DunTroopsObject> list = new List<DunTroopsObject>();
            foreach (DunTeam team in m_teamDic.Values)
            {
                list.AddRange(team.GetListDunTroopObject());
            }

            return list;
        }

        // 계정 접속 로그아웃
        public void Reset()
        {
            // The selection flag is cleared, then each team's dictionary is emptied before the
            // team dictionary itself; the reward list and DunReturnCount are kept.
            IsAlreadySelect = false;
            IDictionaryEnumerator member_enum = (IDictionaryEnumerator)m_teamDic.GetEnumerator();
            while (member_enum.MoveNext())
            {
                DunTeam dunTeam = (DunTeam)member_enum.Value;
                dunTeam.Reset();
            }

            m_teamDic.Clear();
        }

        #endregion


        #region  # 점령정보  

        // 던젼 귀속 보상 타입 리스트 관리
        List<DunReturnInfo> m_dunReturnList = new List<DunReturnInfo>();

        public long DunReturnCount
        {
            set { mDunReturnCount = value; }
            get { return mDunReturnCount; }
        }


        /// <summary>
        /// dun_Return Cnt Type : int
        /// dun_Return Type Type : string
        /// dun_Return Point Type : string
        /// </summary>
        public void InitDunReturnType()
        {
            // The first call builds five blank slots. Later calls blank existing slots in place,
            // so DunReturnInfo references held elsewhere stay valid. The count returns to 0 either
            // way.
            if (m_dunReturnList.Count <= 0)
            {
                // 기본 5개 설정
                for (int i = 0; i < 5; i++)
                {
                    DunReturnInfo info = new DunReturnInfo();

					info.type = NikeShopItemType.None;
                    info.TO_ID = 0;
                    info.Par1 = 0;
                    info.AID = 0;
                    info.ItemCount = 0;

                    m_dunReturnList.Add(info);
                }
            }
            else
            {
                for (int i = 0, count = m_dunReturnList.Count; i < count; i++)
                {
					m_dunReturnList[i].type = NikeShopItemType.None;
                    m_dunReturnList[i].TO_ID = 0;
                    m_dunReturnList[i].Par1 = 0;
                    m_dunReturnList[i].AID = 0;
                    m_dunReturnList[i].ItemCount = 0;
                }
            }

            mDunReturnCount = 0;
        }

        public List<DunReturnInfo> GetDunReturnList()
        {
            // Returns the live list, not a copy.
            return m_dunReturnList;
        }

        public DunReturnInfo GetDunReturnInfo(int index)
        {
            if (index >= 0 && index < m_dunReturnList.Count)
            {
                return m_dunReturnList[index];
            }

            return null;
        }

        public void UpdateDunReturnInfo(int index, NikeShopItemType type, long TO_ID, long Par1, long ItemCount)
        {
            if (CSUtils.IsDebug()) Debug.Log("UpdateDunReturnInfo " + index + "  type: " + type + "  TO_ID: " + TO_ID + "  Par1: " + Par1 + "  ItemCount: " + ItemCount);
            // An out-of-range index is ignored and not counted. The count rises on every valid
            // call, so updating the same slot twice counts twice.
            if (index >= 0 && index < m_dunReturnList.Count)
            {
                // 반환 타입 및 내용을 갱신합니다.
                m_dunReturnList[index].type = type;
                m_dunReturnList[index].TO_ID = TO_ID;
                m_dunReturnList[index].Par1 = Par1;
                m_dunReturnList[index].ItemCount = ItemCount;

                long AID = 0;
                if (CSUtils.IsDebug()) Debug.Log("UpdateDunReturnInfo " + index + "   type: " + type + "  "+ Par1);
                // AID stays 0 when TO_ID matches no troop object in any team.
                DunTroopsObject dunTroop = GetDunTroopsObject(TO_ID);
                if(dunTroop != null)
                    dunTroop.GetData((long)DSVariableName.AID, out AID);


                m_dunReturnList[index].AID = AID;

                // Sets the flag on DungeonManager's default dungeon, which need not be this
                // instance.
                if (AID == CSPlayer.Instance.GetMyAID())
                {
                    DungeonManager.Instance.GetDefaultDungeon().IsAlreadySelect = true;
                }

                DunReturnCount++;
            }
        }

        #endregion
        public bool IsAlreadySelect
        {
            get { return _isAlreadySelect; }
            set { _isAlreadySelect = value; }
        }

        // 주어진 TroopsObject의 가장 가까이 적위치에 있는 애를 찾는다.
        public DunTroopsObject GetNearestTroopsObject(long myTO_ID, long exceptTOID)
        {
            // Returns null if myTO_ID isn't found; the asker's position is read through GetCurPos,
            // which advances it first.
            DunTroopsObject dungeonObject = GetDunTroopsObject(myTO_ID);

            if (dungeonObject == null)
                return null;

            Vector3 pos = dungeonObject.GetCurPos();

            // Teams are tried in enumeration order, the asker's own team included, and the first
            // team yielding a candidate wins. The result is therefore nearest within that team,
            // not across all teams.
            IDictionaryEnumerator member_enum = (IDictionaryEnumerator)m_teamDic.GetEnumerator();
            while (member_enum.MoveNext())
            {
                DunTeam team = (DunTeam)member_enum.Value;
                DunTroopsObject targetObject = team.GetNearestTroopsObject(myTO_ID, pos, exceptTOID);
                if (targetObject != null)
                {
                    return targetObject;
                }
            }

            return null;
        }

        //  길드전에서 가까운 적을 찾을 때 
        public DunTroopsObject GetNearestEnemyTroopsObject(long myTO_ID, long exceptTOID)
        {
            DunTroopsObject myObject = GetDunTroopsObject(myTO_ID);

            if (myObject == null)
                return null;

            Vector3 myPos = myObject.GetCurPos();

            DunTroopsObject nearestObject = null;
            
            // Only teams without myTO_ID are searched, each giving its nearest candidate. The list
            // overload then picks the closest, so 120 from one team beats 300 from another.
            List<DunTeam> otherDunTeam = GetOtherDunTeamListByTO_ID(myTO_ID);
            List<DunTroopsObject> dunTroopsList = new List<DunTroopsObject>();
            for (int index = 0; index < otherDunTeam.Count; index++)
            {
                DunTroopsObject dunEnemy = otherDunTeam[index].GetNearestTroopsObject(myTO_ID, myPos, exceptTOID);
                if(dunEnemy != null)
                {
                    dunTroopsList.Add(dunEnemy);
                }
            }
            nearestObject = GetNearestTroopsObject(dunTroopsList, myTO_ID, myPos, exceptTOID);

            return nearestObject;
        }

        /// <summary>
        /// Reapplies the filters and 500-unit radius of DunTeam.GetNearestTroopsObject to the
        /// per-team winners, re-measuring each through GetCurPos.
        /// </summary>
        public DunTroopsObject GetNearestTroopsObject(List<DunTroopsObject> dunTroopsList, long myTo_ID, Vector3 a_pos, long exceptTOID)
        {
            DunTroopsObject nearestTroopsObject = null;
            float near_distace = 500f;

            for (int index = 0; index < dunTroopsList.Count; index++)
            {
                DunTroopsObject troopObject = dunTroopsList[index];
                long battleState = 0L;
                troopObject.GetData((long)DSVariableName.BattleState, out battleState);

                long troopsCode = 0L;
                troopObject.GetData((long)DSVariableName.TroopsCode, out troopsCode);

                long AID = 0L;
                troopObject.GetData((long)DSVariableName.AID, out AID);

                long isAlive = 0L;
                troopObject.GetData((long)DSVariableName.IsAlive, out isAlive);

                if ((isAlive != 0L) && (isAlive != 1L))
                    continue;

                if (exceptTOID == troopObject.GetID())
                    continue;

                if (CSPlayer.Instance.IsMyGuildMember(AID))
                    continue;

                if (battleState == (long)DunTObjBattleState.Battle
                    || troopsCode < 0)
                    continue;

                if (battleState == (long)DunTObjBattleState.Charging)
                    continue;

                float distance = troopObject.GetDistanceInRange(a_pos, near_distace);
                // A distance of 0 from GetDistanceInRange means out of range and is skipped.
                if (distance > 0f && distance < near_distace)
                {
                    near_distace = distance;
                    nearestTroopsObject = troopObject;
                }
            }

            return nearestTroopsObject;
        }
    }
}
