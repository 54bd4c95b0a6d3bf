/*
 * Represents one troop on the dungeon map. Its server-sent variables live in the InventoryBase
 * data. Two move records hold the server's position, destination, speed and start time, and the
 * client's interpolated position. UpdateDataPair reacts to incoming variables by playing
 * animations, effects and camera moves on the character sprite found through SpriteKeyName.
 * Update_Position advances the client position by synced elapsed time, CheckPosition_Move adopts
 * the server destination when close and steers the sprite, and the range helpers measure from the
 * freshly advanced position.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


namespace LanvoTra.PlayerData
{
    // DunTroopsObject 클래스
    public class DunTroopsObject : InventoryBase
    {
        // 부모는 DunTeam
        private DunTeam _ownerDunTeam = null;
        public DunTeam OwnerDunTeam
        {
            get { return _ownerDunTeam; }
            set { _ownerDunTeam = value; }
        }

        /// <summary>
        /// Casting 12f to long gives 12; CheckPosition_Move reads it back as a float distance
        /// threshold.
        /// </summary>
        public static readonly long ConstAttackRange = (long)12f;

        //이동 관련 정보를 가지고 있는 부분
        public MoveInfo m_MoveInfo = new MoveInfo();   // 목적지 좌표.( 서버 )
        /// <summary>
        /// Update_Position moves only this client record, taking speed and StartTime from the
        /// server record; SyncPosition overwrites it with the server positions.
        /// </summary>
        public MoveInfo_Client m_MoveInfo_Clinet = new MoveInfo_Client();  // 현재 좌표 (클라)

        /// <summary>
        /// DunTeam.Update_TeamOjbect creates a sprite while this is null; every sprite lookup here
        /// goes through this key.
        /// </summary>
        public string SpriteKeyName { get; set; }

        //내 소속 팀이 뭔지 리턴한다.
        public DungeonTeamType GetMyTeamType()
        {
            // OwnerDunTeam must be set first; DunTeam.GetNewDunTroopObject does this on creation.
            return (DungeonTeamType)OwnerDunTeam.GetTeamID();
        }

        #region # Move Object

        public void Init()
        {
            m_MoveInfo_Clinet.Init();
        }

        public void SyncPosition()
        {
            // Snaps the client's current position and destination to the server's, discarding
            // interpolated progress.
            m_MoveInfo_Clinet.CurPos = m_MoveInfo.CurPos;
            m_MoveInfo_Clinet.DesPos = m_MoveInfo.DesPos;
        }

        #endregion

        //- 생성코드.
        DunTObjBattleState _preBatlleState;
        /// <summary>
        /// The last BattleState value received; a change also clears _isCreateObject.
        /// </summary>
        public DunTObjBattleState PreBatlleState
        {
            get { return _preBatlleState; }
        }

        public bool _isCreateObject = false;
        public bool IsCreateObject
        {
            get { return _isCreateObject; }
            set { _isCreateObject = value; }
        }

        // TroopObject를 업데이트 합니다.
        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            // The base call stores the new values first, so GetData in this method already sees
            // them. The sprite info is fetched once, may be null, and every branch checks it.
            base.UpdateDataPair(DataList);

            CSCharacterObjectInfo charObject = CSCharacterObjectInfoManager.Instance.FindObjectInfo(this.SpriteKeyName);

            for (int i = 0; i < DataList.Count; i++)
            {
                VarDataPair varPair = DataList[i];
                long Key, Value;
                Key = varPair.Var;
                Value = varPair.Value;

                switch (Key)
                {
                    case (long)DSVariableName.BattleState:
                        // Movement is stopped on every BattleState update, even when the value
                        // repeats; after this block _preBatlleState always equals Value.
                        if (_preBatlleState != (DunTObjBattleState)Value)
                        {
                            _preBatlleState = (DunTObjBattleState)Value;
                            _isCreateObject = false;
                        }
                        if(charObject != null)
                            charObject.StopMove();

                        switch (_preBatlleState)
                        {
                            case DunTObjBattleState.Charging:
                                {
                                    if (charObject != null)
                                        charObject.PlayAnim("Dead_01");
                                }
                                break;
                            case DunTObjBattleState.Move:
                                {
                                }
                                break;
                            // On reaching Stand, the sprite snaps to the client destination. A
                            // completion effect is parented to it and raised to half the sprite
                            // height; a sprite 64 high places it at y 32.
                            case DunTObjBattleState.Stand:
                                {   
                                    if (charObject != null)
                                    {
                                        charObject.PlayAnim("Stand_01");
                                        charObject.SetPosition(m_MoveInfo_Clinet.DesPos);

                                        GameObject obj = TSingleton<CSEffectManager>.Instance.OnPlay("External/Effect/Temple_EFF/eff_bld_move_complete", Vector3.zero, charObject.gameObject.transform);
                                        CSObjectSprite cSObject = (CSObjectSprite)charObject.gameObject.GetComponent(typeof(CSObjectSprite));
                                        if (cSObject != null)
                                        {
                                            PackedSprite Sprite = cSObject.Sprite;
                                            if (Sprite != null)
                                            {
                                                obj.transform.localPosition = new Vector3(0, Sprite.height / 2f, 0);
                                            }
                                        }

                                        // In GVG2, the camera move and sound play only for the
                                        // local player's own troop, while the g1_15 clone is bound
                                        // to this object for any troop.
                                        if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.GVG2)
                                        {
                                            if (GetAID() == CSPlayer.Instance.GetMyAID())
                                            {
                                                CSInputCamera local_camera = (CSInputCamera)TSingleton<CSCameraManager>.Instance._MainCamera.GetComponent<CSInputCamera>();
                                                if(local_camera != null)
                                                {
                                                    local_camera.UpdateMainCamearaPosition(m_MoveInfo_Clinet.DesPos);
                                                    TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI2/UI_Good_01", false);
                                                }
                                            }

                                            GameObject obj2 = TSingleton<CS2DAssetManager>.Instance.GetClone("g1_15", SpriteKeyName);

                                            if (obj2)
                                            {
                                                CSG1_15 g1_15 = obj2.GetComponent<CSG1_15>();

                                                if (g1_15 != null)
                                                {
                                                    g1_15.SetDunTroopsObj(this);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        break;

                    case (long)DSVariableName.SpawnTime:
                        {
                            long AID = 0L;
                            GetData((long)DSVariableName.AID, out AID);
                            // Only objects without a positive AID play the dead animation when a
                            // positive SpawnTime arrives; player troops don't.
                            if (!IsPlayer() && Value > 0 && charObject != null)
                            {
                                charObject.PlayAnim("Dead_01");
                            }
                        }
                        break;

                    case (long)DSVariableName._FIN_TROOPOBJ_HAVING_ITEM_UID:
                        if (CSUtils.IsDebug())
                        {
                            Debug.LogError("_FIN_TROOPOBJ_HAVING_ITEM_UID : " + Value);
                        }
                        break;

                    // The damage animation plays once, and only in MAZE dungeons.
                    case (long)DSVariableName.DmgTime_ByPlace:
                        {
                            if (charObject != null)
                            {
                                // 월드 미로
                                if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.MAZE)
                                    charObject.PlayAnimOnce("Damage_01");

                            }
                        }
                        break;
                }
            }
        }


        public bool CheckGWarTroops(long troopsID)
        {
            // Inclusive range 41001–41006. The supply check covers 41004–41006 and the attacker
            // check covers 41001–41003, so every ID in this range passes exactly one of them.
            if (troopsID >= 41001 && troopsID <= 41006)
            {
                return true;
            }
            return false;
        }

        public bool CheckGWarTroopsSupply(long troopsID)
        {
            if (troopsID >= 41004 && troopsID <= 41006)
            {
                return true;
            }
            return false;
        }

        public bool CheckGWarTroopsAttacker(long troopsID)
        {
            if (troopsID >= 41001 && troopsID <= 41003)
            {
                return true;
            }
            return false;
        }

        public bool CheckTypeOfGWarTroopsAttacker(long troopsID)
        {
            // The TroopsPosition table's TPOS_TYPE is read for any ID, then the ID must be in the
            // attacker range and that value must exceed 1.
            long tPosType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", troopsID);
            if (troopsID >= (long)41001 && troopsID <= (long)41003 && tPosType > (long)1)
            {
                return true;

            }
            return false;
        }

        public long GetID()
        {
            long tID = 0;
            GetData((long)DSVariableName.TroopsID, out tID);

            return tID;
        }

        public bool IsShield()
        {
            long troopsCode;
            GetData((long)DSVariableName.TroopsCode, out troopsCode);
            // A negative troop code marks a shield; the target searches skip the same condition.
            if (troopsCode < 0)
            {
                return true;
            }

            return false;
        }

        public bool IsPlayer()
        {
            long AID;
            GetData((long)DSVariableName.AID, out AID);
            // Player-owned means AID above 0; 0 or negative counts as not a player.
            if (AID > 0)
            {
                return true;
            }
            return false;
        }

        public long CalculateMyPoint()
        {
            long battleResultType;
            GetData((long)DSVariableName.BattleResultType, out battleResultType);

            long dmgTimeByPlace;
            GetData((long)DSVariableName.DmgTime_ByPlace, out dmgTimeByPlace);

            long stumpResult;
            GetData((long)DSVariableName.Stup_Result, out stumpResult);

            long acornResult;
            GetData((long)DSVariableName.Acorn_Result, out acornResult);

            // For example, Stup_Result 2, Acorn_Result 1, BattleResultType 3 and DmgTime_ByPlace
            // 10 give 2*1000 - 1*500 + 3 - 10 = 1493. The value is also cached in _myPoint.
            long myPoint = stumpResult * 1000 - acornResult * 500 + battleResultType - dmgTimeByPlace;
            _myPoint = myPoint;
            return myPoint;
        }

        public long GetAID()
        {
            long AID = 0;
            GetData((long)DSVariableName.AID, out AID);

            return AID;
        }
        private long _myPoint;

        public long GetGainStampUID()
        {
            long GainStampUID = 0;
            GetData((long)DSVariableName.Comp_HaveStampUID, out GainStampUID);

            return GainStampUID;
        }

        public long GetGainStampTime()
        {
            long GainStampTime = 0;
            GetData((long)DSVariableName.Comp_HaveStampTime, out GainStampTime);

            return GainStampTime;
        }

        // 도착했는가?
        public bool IsDestinationArrived()
        {
            // Compares only x and y; anything within 2 units counts as arrived.
            float distance = Vector2.Distance(m_MoveInfo_Clinet.CurPos, m_MoveInfo_Clinet.DesPos);
            if (distance < 2f)
            {
                return true;
            }

            return false;
        }

        private float CalculateDistance_Move(float speed, int spendTime)
        {
            // Speed is per second and time is in milliseconds, so speed 10 over 500 ms covers 5
            // units.
            float distance = speed * ((float)spendTime * 0.001f);
            return distance;
        }

        private float CalculateDistance(float C, float Dis, float M)
        {
            // Scales one axis of the direction vector from total length C to step length M; with C
            // 10, Dis 6 and M 5 this gives 3. A zero axis returns 0 directly.
            return (Dis == 0 ? 0 : ((Dis / C) * M));
        }

        public void Update_Position()
        {
            DateTime current = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

            #region 목적지 도착.

            // On arrival StartTime moves to now, so a later destination measures from this point
            // instead of counting idle time.
            if (IsDestinationArrived())
            {
                // 초기화 해준다.
                m_MoveInfo.StartTime = current;
                return;
            }
            #endregion


            #region 실제 거리에 비례해서 이동.

            //  목적지 벡터
            float des_x = m_MoveInfo_Clinet.DesPos.x - m_MoveInfo_Clinet.CurPos.x;
            float des_y = m_MoveInfo_Clinet.DesPos.y - m_MoveInfo_Clinet.CurPos.y;

            // 목적지 거리.
            float distance = Vector2.Distance(m_MoveInfo_Clinet.CurPos, m_MoveInfo_Clinet.DesPos);

            // 이동속도.
            float speed = m_MoveInfo.Speed;

            // 지나간 시간.( TimeSpan  2012.10.9)
            // start -> End  << passedTime
            TimeSpan span = current.Subtract(m_MoveInfo.StartTime);
            // Milliseconds since the previous call, because StartTime is reset at the end;
            // truncated to int.
            int passedTime = (int)span.TotalMilliseconds;

            float move_distance = this.CalculateDistance_Move(speed, passedTime);

            // A step that reaches or passes the destination snaps to it. Otherwise, going from
            // (0,0) toward (6,8), distance 10, at speed 10 for 500 ms gives a 5-unit step: plus
            // (3,4), new position (3,4).
            if (move_distance >= distance)
            {
                m_MoveInfo_Clinet.SetCurPos(m_MoveInfo_Clinet.DesPos);

                // Move End.
            }
            else
            {
                float plus_x = CalculateDistance(distance, des_x, move_distance);
                float plus_y = CalculateDistance(distance, des_y, move_distance);

                m_MoveInfo_Clinet.PlusCurPos(plus_x, plus_y);
            }

            // Each call moves only for the time since the last one, so calling more often doesn't
            // move faster.
            m_MoveInfo.StartTime = current;

            #endregion
        }

        private bool m_AttackRequesting = false;
        /// <summary>
        /// When true, being near the server destination makes CheckPosition_Move send the attack
        /// request through the character manager.
        /// </summary>
        public bool P_IsAttackRequesting
        {
            get { return m_AttackRequesting; }
            set { m_AttackRequesting = value; }
        }

        public void CheckPosition_Move()
        {
            // Nothing happens until the client record reports IsInit.
            if (m_MoveInfo_Clinet.IsInit == false)
                return;

            float m_AttackRange = ConstAttackRange;


            // 서버 _ 목적지.
            if ((Vector2.Distance(m_MoveInfo_Clinet.DesPos, m_MoveInfo.DesPos) < m_AttackRange))
            {
                m_MoveInfo_Clinet.DesPos = m_MoveInfo.DesPos;

                if (P_IsAttackRequesting)
                {
                    // 공격 메시지를 보냅니다.
                    CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
                }
                if (GetAID() == CSPlayer.Instance.GetMyAID() 
                    && CSCharacterObjectInfoManager.Instance.IsTouchBuildObject)
                {
                    CSCharacterObjectInfoManager.Instance.RequestTouchBuildObject();
                }
            }

            // 클라_ 위치
            CSCharacterObjectInfo charObject = CSCharacterObjectInfoManager.Instance.FindObjectInfo(this.SpriteKeyName);
            if (charObject != null)
            {
                float move_speed = m_MoveInfo.Speed;
                // A non-positive server speed skips sprite steering entirely.
                if (move_speed <= 0)
                    return;

                Vector3 pos = m_MoveInfo_Clinet.DesPos;

                float distance = Vector2.Distance(charObject.transform.position, pos);
                // Beyond 3 units the sprite walks to the destination at a fixed animation speed of
                // 10, over distance divided by server speed (30 units at speed 15 gives 2). Within
                // 3 units, MAZE troops face left on the red team and right on the blue team.
                if (distance > 3f)
                {
                    float passed_time = distance / move_speed;

                    // 10/24/2012 MoveSpeed : 16 => 10 으로 수정. 
                    float moveSpeed = 10.0f;
                    DateTime current = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                    // Used only for the debug log; positive when StartTime lies ahead of the
                    // synced clock.
                    TimeSpan span = m_MoveInfo.StartTime.Subtract(current);
                    double flag_time = span.TotalMilliseconds;
                    if (flag_time > 0 && CSUtils.IsDebug())
                    {
                        Debug.Log("passedTime : " + flag_time);
                    }

                    charObject.MoveToTagert("Move_01", moveSpeed, pos, "Stand_01", passed_time);
                }
                else
                {
                    if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.MAZE)
                    {
                        if (GetMyTeamType() == DungeonTeamType.TEAM_RED)
                        {
                            charObject.SetDirect(SGDirection.LEFT);
                        }
                        else if (GetMyTeamType() == DungeonTeamType.TEAM_BLUE)
                        {
                            charObject.SetDirect(SGDirection.RIGHT);
                        }
                    }
                }
            }
        }

        public Vector3 GetCurPos()
        {
            // Calling this advances the object and resets StartTime, so every position query also
            // moves it.
            Update_Position();

            return m_MoveInfo_Clinet.CurPos;
        }

        /// <summary>
        /// Uses full 3D distance. Returns 0 beyond range, so callers read 0 as out of range; an
        /// exact distance of 0 looks the same.
        /// </summary>
        public float GetDistanceInRange(Vector3 tPos, float range)
        {
            Vector3 myPos = GetCurPos();
            float distance = Vector3.Distance(myPos, tPos);
            if (distance <= range)
            {
                return distance;
            }

            return 0;
        }

        /// <summary>
        /// Uses 2D distance, unlike GetDistanceInRange.
        /// </summary>
        public bool IsRange(Vector3 tPos, float range)
        {
            Vector3 myPos = GetCurPos();
            float distance = Vector2.Distance(myPos, tPos);
            if (distance <= range)
            {
                return true;
            }

            return false;
        }

        public bool IsRange(float posX, float posY, out Vector3 myPos, float range)
        {
            // myPos is set whether or not the test passes; the target's z of 2 has no effect
            // because only x and y are compared.
            myPos = GetCurPos();
            Vector3 tPos = new Vector3(posX, posY, 2);

            float distance = Vector2.Distance(tPos, myPos);
            if (distance <= range)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 서버에서 재 사용 할 때 해당 Class를 쓰면 됨.
    /// </summary>
    public class DunReturnInfo
    {
        /// <summary>
        /// One reward slot in Dungeon's return list; Dungeon.UpdateDunReturnInfo fills it and
        /// derives AID from the matching troop object.
        /// </summary>
        public NikeShopItemType type;
        public long TO_ID;
        public long Par1;
        public long AID;
        public long ItemCount;
    }
}
