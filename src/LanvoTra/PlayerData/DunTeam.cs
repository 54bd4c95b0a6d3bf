/*
 * Holds one dungeon team's troop objects in a dictionary keyed by troop-object ID, and drives
 * their sprites and movement. Objects enter through GetNewDunTroopObject, which links each one
 * back to this team so it can read the team ID later. Update_TeamOjbect then spawns sprites,
 * advances positions and toggles battle decorations for each object. The lookup helpers read AID,
 * guild and battle state through GetData. The two target searches filter candidates by alive flag,
 * guild, battle state and troop code before comparing distances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    // 팀 상자에 수비대 객체들이 들어 있습니다.
    public class DunTeam : InventoryBase
    {
        // 부모는 Dungeon
        private Dungeon _ownerDungeon = null;
        public Dungeon OwnerDungeon
        {
            get { return _ownerDungeon; }
            set { _ownerDungeon = value; }
        }

        //실드 객체
        private DunTroopsObject _shieldTroopObject = null;
        public DunTroopsObject ShieldTroopObject
        {
            get { return _shieldTroopObject; }
            set { _shieldTroopObject = value; }
        }

        // TroopObject 관리 Dic (inventoryUID, DunTroopsObject)
        private Dictionary<long, DunTroopsObject> m_troopObjectDic = new Dictionary<long, DunTroopsObject>();
        /// <summary>
        /// The setter replaces the whole dictionary, so objects created earlier through
        /// GetNewDunTroopObject are no longer reachable from this team.
        /// </summary>
        public Dictionary<long, DunTroopsObject> M_troopObjectH
        {
            get { return this.m_troopObjectDic; }
            set { this.m_troopObjectDic = value; }
        }

        /// <summary>
        /// Clears each object's IsCreateObject flag and asks the character manager to build its
        /// sprite for the given dungeon type; no existing sprite is checked here.
        /// </summary>
        public void MakeDungeonTeamObject(DUNGEON_TYPE dunType)
        {
            IDictionaryEnumerator member_enum = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
            while (member_enum.MoveNext())
            {
                DunTroopsObject troopObject = (DunTroopsObject)member_enum.Value;
                troopObject.IsCreateObject = false;
                CSCharacterObjectInfoManager.Instance.Make_CharacterObject(troopObject, dunType);
            }
        }

        /// <summary>
        /// Get-or-create keyed by TOID, so the same TOID never produces two objects. An existing
        /// entry comes back with IsNew false. Otherwise a fresh object has its client move info
        /// initialized, is linked to this team and is stored, with IsNew true.
        /// </summary>
        public DunTroopsObject GetNewDunTroopObject(long TOID, out bool IsNew)
        {
            if (m_troopObjectDic.ContainsKey(TOID))
            {
                IsNew = false;
                return m_troopObjectDic[TOID];
            }

            DunTroopsObject newObj = new DunTroopsObject();
            newObj.Init();
            newObj.OwnerDunTeam = this;
            m_troopObjectDic.Add(TOID, newObj);

            IsNew = true;
            return newObj;
        }

        // 1번째 TroopObject의 길드 ID를 가져옵니다.
        public long GetGuildIDOfFirstTroopObejct()
        {
            // Walks the objects in dictionary enumeration order and returns the guild of the first
            // one with a positive AID. Objects without an account are skipped, and -1 means none
            // qualified, including an empty team.
            foreach (DunTroopsObject troopObject in m_troopObjectDic.Values)
            {
                long AID = 0L;
                troopObject.GetData((long)DSVariableName.AID, out AID);
                if (AID > 0)
                {
                    return CSPlayer.Instance.Get_GuildID(AID);
                }
            }

            return -1;
        }

        /// <summary>
        /// True only when the local player's guild ID is above 0, OtherAID belongs to one of this
        /// team's objects, and that account's guild equals the player's.
        /// </summary>
        public bool CheckSameGuildUser(long OtherAID)
        {
            long MyGuilID = CSPlayer.Instance.Get_GuildID_Me();
            if (MyGuilID > 0)
            {
                foreach (DunTroopsObject troopObject in m_troopObjectDic.Values)
                {
                    long AID = troopObject.GetAID();
                    if (AID == OtherAID)
                    {
                        long OtherGuildID = CSPlayer.Instance.Get_GuildID(OtherAID);
                        if (OtherGuildID == MyGuilID)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// An unknown TOID gives 0, the same value an object without an account gives.
        /// </summary>
        public long GetDunTroopObjectAID(long TOID)
        {
            if (m_troopObjectDic.ContainsKey(TOID))
            {
                return m_troopObjectDic[TOID].GetAID();
            }

            return 0;
        }

        /// <summary>
        /// Linear scan; an AID of 0 never matches, so objects with no account can't be fetched this
        /// way.
        /// </summary>
        public DunTroopsObject GetDunTroopObjectByAID(long AID)
        {
            foreach(DunTroopsObject dungeonTroop in m_troopObjectDic.Values)
            {
                long dunAID = 0L;
                dungeonTroop.GetData((long)DSVariableName.AID, out dunAID);
                if ((dunAID == AID) && (AID != 0L))
                    return dungeonTroop;
            }

            return null;
        }
        
        public DunTroopsObject GetDunTroopObject(long TOID)
        {
            if (m_troopObjectDic.ContainsKey(TOID))
                return m_troopObjectDic[TOID];

            return null;
        }

        /// <summary>
        /// Returns a new list, so callers can add or remove entries without touching this team's
        /// dictionary; the objects themselves are shared.
        /// </summary>
        public List<DunTroopsObject> GetListDunTroopObject()
        {
            return new List<DunTroopsObject>(m_troopObjectDic.Values);
        }

        /// <summary>
        /// Deletes the object's sprite by its SpriteKeyName before dropping the entry. Returns
        /// false and changes nothing when TOID is absent.
        /// </summary>
        public bool DeleteDunTroopObject(long TOID)
        {
            if (m_troopObjectDic.ContainsKey(TOID))
            {
                DunTroopsObject dunTroop = m_troopObjectDic[TOID];
                if (dunTroop != null)
                {
                    CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(dunTroop.SpriteKeyName, 0f);
                    dunTroop = null;
                }

                m_troopObjectDic.Remove(TOID);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Only empties the dictionary; unlike DeleteDunTroopObject it requests no sprite deletion.
        /// </summary>
        public void Reset()
        {
            m_troopObjectDic.Clear();
        }

        /// <summary>
        /// Read from this team's own data, not from its key in Dungeon's team dictionary;
        /// DunTroopsObject.GetMyTeamType casts this value to DungeonTeamType.
        /// </summary>
        public long GetTeamID()
        {
            long teamID;
            GetData((long)DSVariableName.TeamID, out teamID);
            return teamID;
        }

        public DunTroopsObject GetShieldTObject()
        {
            return ShieldTroopObject;
        }

        // DunTroopObject를 업데이트 합니다
        public void Update_TeamOjbect(DUNGEON_TYPE dunType)
        {
            // Movement runs only once SpawnTime is 0 or below. On the first such pass, with
            // SpriteKeyName still null, the sprite is created. The client position is then
            // advanced by elapsed time and the sprite is steered. The battle decoration below is
            // evaluated for every object, spawned or not.
            IDictionaryEnumerator member_enum = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
            while (member_enum.MoveNext())
            {
                DunTroopsObject troopObject = (DunTroopsObject)member_enum.Value;
                if (troopObject != null)
                {
                    long SpawnTime = 0L;
                    troopObject.GetData((long)DSVariableName.SpawnTime, out SpawnTime);
                    if (SpawnTime <= 0)
                    {
                        // Spawn Time이 0일때까지 기다렸다가 아래 루틴 진행
                        if (troopObject.SpriteKeyName == null)
                        {
                            CSCharacterObjectInfoManager.Instance.Make_CharacterObject(troopObject, dunType);
                        }

						// 위치를 업데이트 합니다
                        troopObject.Update_Position();
                        troopObject.CheckPosition_Move();
                    }


                    // Battle Object 부착 및 제거

                    // 일단 포지션을 얻어 옵니다.
                    GameObject obj = CSCharacterObjectInfoManager.Instance.FindSpriteObject(troopObject.SpriteKeyName);

                    // The battle sprite is attached while BattleState is Battle, and the "Battle"
                    // attachment is removed in any other state, so the decoration tracks the state
                    // on each update.
                    long battleState = 0L;
                    troopObject.GetData((long)DSVariableName.BattleState, out battleState);

                    if (battleState == (long)DunTObjBattleState.Battle)
                    {
                        CSCharacterObjectInfoManager.Instance.AttachBattleSprite(obj, troopObject);
                    }
                    else
                    {
                        CSCharacterObjectInfoManager.Instance.DeleteAttachSprite(obj, "Battle");
                    }

                    if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.GUILDBATTLE)
                    {
                        // Aurora Effect 구현 부분
                        CSCharacterObjectInfoManager.Instance.OnUpdateGuildBattleAurora(troopObject);
                        // Symbol Effect 구현 부분
                        CSCharacterObjectInfoManager.Instance.OnUpdateGuildBattleSymbol(troopObject);
                    }
                }
            }
        }

        /// <summary>
        /// Skips candidates whose IsAlive is neither 0 nor 1, the exceptTOID object, the player's
        /// guild members, negative troop codes, and objects in Battle or Charging. The radius
        /// starts at 500 and shrinks to each closer hit, so the last kept object is the closest;
        /// ties keep the earlier one. For example, hits at 300, 120, then 200 keep the 120 one.
        /// Measuring calls GetCurPos, which advances each candidate's client position.
        /// </summary>
        public DunTroopsObject GetNearestTroopsObject(long myTo_ID, Vector3 a_pos, long exceptTOID)
        {
            DunTroopsObject nearestTroopsObject = null;
			// 교전 대상 찾는 범위(반지름)
			// 유저사이의 거리가 들어옴.
			float near_distace = 500f;
			
            IDictionaryEnumerator member_enum = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();

            while (member_enum.MoveNext())
            {
                DunTroopsObject troopObject = (DunTroopsObject)member_enum.Value;
                long battleState = 0L; 
                troopObject.GetData((long)DSVariableName.BattleState, out battleState);

                long troopsCode = 0L;
                troopObject.GetData((long)DSVariableName.TroopsCode, out troopsCode);
                
                long AID = 0L;
                troopObject.GetData((long)DSVariableName.AID, out AID);

                long isAlive = 0L;
                troopObject.GetData((long)DSVariableName.IsAlive, out isAlive);

                if((isAlive != 0L) && (isAlive != 1L))
                    continue;

                if ( exceptTOID == troopObject.GetID() )
                    continue;

                if( CSPlayer.Instance.IsMyGuildMember(AID) )
                    continue;

                // 자기 길드거나 죽은 경우
                if (battleState == (long)DunTObjBattleState.Battle
                    || troopsCode < 0)
                    continue;

                if (battleState == (long)DunTObjBattleState.Charging)
                    continue;

                float distance = troopObject.GetDistanceInRange(a_pos, near_distace);
                // GetDistanceInRange returns 0 when out of range, so only positive distances
                // count; an object exactly at a_pos is skipped as well.
                if (distance > 0f && distance < near_distace)
                {
                    near_distace = distance;
                    nearestTroopsObject = troopObject;
                }
            }

            return nearestTroopsObject;
        }

		// 교전을 위해 자신의 부대와 가장 가까운 적을 찾아주는 함수.
        public long GetNearestTroopsPos(long myTo_ID, int posX, int posY, out Vector3 targetPos)
        {
            // The search runs only when myTo_ID is not in this team, so calling it on the asker's
            // own team yields 0.
            bool MyTObjectCheck = GetDunTroopObject(myTo_ID) == null ? false : true;

            if(MyTObjectCheck == false)
            {
                IDictionaryEnumerator member_enum = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();

                while (member_enum.MoveNext())
                {
                    DunTroopsObject troopObject = (DunTroopsObject)member_enum.Value;
                    long battleState = 0L;
                    troopObject.GetData((long)DSVariableName.BattleState, out battleState);

                    long troopsCode = 0L;
                    troopObject.GetData((long)DSVariableName.TroopsCode, out troopsCode);

                    // 자기 길드거나 죽은 경우
                    if ((battleState == (long)DunTObjBattleState.Battle) || (troopsCode < 0))
                        continue;

                    // 내캐릭이 거리에 포함되는지 확인 함 70정도 볼륨
                    if(troopObject.IsRange( posX,posY,out targetPos, 70) == false)
                        continue;

                    // 타겟 발견!!!!
                    return troopObject.GetID();
                }
            }

            // 0 with Vector3.zero means no target.
            targetPos = Vector3.zero;
            return 0;
        }
    }
}
