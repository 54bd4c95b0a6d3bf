/*
 * Holds guild state: members and buildings in dictionaries keyed by account or building ID, plus a
 * board list kept in descending post-number order. Most member queries filter members on stored
 * values and pass the keys into a StructSort. They then read the sorted keys back as account IDs
 * or as a 1-based position. Several queries also read level, max power and player info from the
 * CSUsersInfo and CSPlayer singletons rather than from the member records. Data comes in through
 * UpdateDataPair, the Add/GetNew creators and the board methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    /// <summary>
    /// 길드관련 인벤토리 정보
    /// -길드원 
    /// -건물
    /// -게시판
    /// </summary>
    public class Guild : InventoryBase
    {

        // 길드원 HashTable
        private Dictionary<long, GuildMember> m_MemberH = new Dictionary<long, GuildMember> ( );
        // 길드예술품 HashTable
        private Dictionary<long, GuildBuilding> m_BuildingH = new Dictionary<long, GuildBuilding> ( );
        
        /// <summary>
        /// Orders board entries by their no field only, ascending; OnArrivedBoardData sorts with it
        /// and then reverses, so the stored list ends up with the highest number first.
        /// </summary>
        public class SortComparerClass : IComparer<GuildBoardInfo>
        {
            public int Compare(GuildBoardInfo a, GuildBoardInfo b)
            {
                // Uses < and > comparisons, so any pair of long values gives a correct sign; the
                // difference of two longs would not fit the int return.
                if (a.no > b.no) return 1;
                else if (a.no < b.no) return -1;
                else return 0;
            }
        }

        /// <summary>
        /// One comparer instance, reused by every board sort.
        /// </summary>
        private SortComparerClass boardCompare = new SortComparerClass();
        /// <summary>
        /// Board entries; IsContain keeps post numbers unique and each insert re-sorts the list.
        /// GetBoardList hands out this same instance.
        /// </summary>
        private List<GuildBoardInfo> m_boardList = new List<GuildBoardInfo>();      

        public Guild()
        {
        }

        /// <summary>
        /// 길드이름
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 길드공지사항
        /// </summary>
        public string Notice
        {
            get;
            set;
        }

        /// <summary>
        /// 길드 소개
        /// </summary>
        public string Intro
        {
            get;
            set;
        }

        public void Reset ( )
        {
        }


        /// <summary>
        /// 캐릭터 정보 변수, 값의 리스트를 갱신한다.
        /// 캐릭터 정보 갱신 요청에 대한 응답으로서, 현재 캐릭터 정보를 가지고 있는지 여부와
        /// 관련없이 무조건 호출되어야 한다.
        /// </summary>
        /// <param name="DataList">캐릭터 정보 변수, 값 리스트</param>
        public override void UpdateDataPair ( List<VarDataPair> DataList )
        {
            // Pairs are applied in list order through the overridable Update; the IsNew flag
            // reported for each pair is discarded, and an empty list changes nothing.
            foreach ( VarDataPair rData in DataList )
            {
                bool IsNew;
                Update ( rData.Var, rData.Value, out IsNew );
            }
        }

        /*
         * 길드원 관련 함수
         */

        /// <summary>
        /// 특정수의 AID를 가지는 길드원의 데이타를 찾는다.
        /// </summary>
        /// <param name="memberAID">찾고자 하는 길드원의 Account ID</param>
        /// <returns>찾은 길드원의 정보. 못찾으면 null</returns>
        public GuildMember Find_Member ( long memberAID )
        {
            // Non-positive IDs count as absent and return null, even if Add_GuildMember stored
            // such a key.
            if ( 0 < memberAID )
            {
                if ( m_MemberH.ContainsKey ( memberAID ) == true )
                    return m_MemberH [memberAID];
            }
            return null;
        }

        /// <summary>
        /// 길드원의 데이타를 추가하여, 그 데이타를 돌려준다. 이미 있는 경우는, 있는 데이타를 돌려준다.
        /// </summary>
        /// <param name="memberAID">추가하고자 하는 길드원의 Account ID</param>
        /// <returns>추가한(또는 이미 있는) 길드원의 정보</returns>
        public GuildMember Add_GuildMember ( long memberAID, out bool IsNew )
        {
            // Only positive IDs are looked up. For zero or negative IDs the lookup is skipped and
            // Dictionary.Add runs directly, which throws ArgumentException if that key is already
            // stored.
            if ( 0 < memberAID && m_MemberH.ContainsKey ( memberAID ) == true )
            {
                IsNew = false;
                return m_MemberH [memberAID];
            }
            // A new member starts empty; the caller fills it through the returned object, and
            // IsNew tells it that this happened.
            GuildMember member = new GuildMember ( );
            m_MemberH.Add ( memberAID, member );
            IsNew = true;
            return member;
        }



        /// <summary>
        /// 길드원의 데이타를 삭제한다.
        /// </summary>
        /// <param name="memberAID">삭제하고자 하는 길드원의 Account ID</param>
        /// <returns>삭제에 성공했는지 여부</returns>
        public bool Delete_Member ( long memberAID )
        {
            // Same positive-ID rule as Find_Member: a non-positive key is never removed, and the
            // method returns false.
            if ( 0 < memberAID )
            {
                if ( m_MemberH.ContainsKey ( memberAID ) == true )
                {
                    m_MemberH.Remove ( memberAID );
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 길드원들의 길드직위 순으로 소트한 내용을 돌려준다.
        /// 값이 같다면 level 순으로 소트한다.
        /// </summary>
        /// <returns>정렬된 길드원의 Account ID들을 담고 있는 List</returns>
        public List<long> GetList_Member ( )
        {
            // Builds (AID, duty, 18108 value, level) entries; StructSort decides the order from
            // the flags passed to Sort.
            StructSort sorter = new StructSort ( );
            IDictionaryEnumerator ra = m_MemberH.GetEnumerator ( );
            while ( ra.MoveNext ( ) )
            {
                long AID = ( long ) ra.Key;  // key(aid)
                GuildMember pMGI = ( GuildMember ) ra.Value;
                long a_guild_duty;
                pMGI.GetData ( 18103L, out a_guild_duty );
                // Members whose duty value is 8 or higher are left out of this list, and so also
                // out of GetMemberCount's pending tally.
                if ( a_guild_duty >= 8 )
                {
                    continue;
                }

                // Level comes from CSUsersInfo for each member, not from the member's own record.
                long AID_level = CSUsersInfo.Instance.GetPlayerLevel ( AID );
                long a_register_time;
                pMGI.GetData ( 18108L, out a_register_time );

                sorter.AddData ( AID, a_guild_duty, a_register_time, AID_level );
            }
            // Sorts with flags (true, false, false), then reads entries back by index.
            sorter.Sort ( true, false, false );

            List<long> r = new List<long> ( );
            // KeyValue is the AID passed to AddData, so the result is a list of account IDs in
            // sorted order.
            for ( int i = 0; i < sorter.GetSize ( ); i++ )
            {
                LongSortingData rStructSortData = new LongSortingData ( );
                sorter.GetData ( i, ref rStructSortData );
                r.Add ( rStructSortData.KeyValue );
            }
            // The sorter is cleared and dropped once the keys are copied; nothing keeps it between
            // calls.
            sorter.Reset ( ); sorter = null;
            return r;
        }

        /// <summary>
        /// 현재 길드원수를 가져온다.
        /// </summary>
        /// <returns></returns>
        public long GetMemberCount ( )
        {
            long r = 0;
            // Starts from this guild's own value under 18015 and subtracts pending applicants from
            // it.
            r = GetVarValue ( 18015 );

            //지원자도 카운트한다.
            long a_pending_count = 0;
            // Pending members are counted only among those GetList_Member returns, so pending
            // members with duty 8 or above are not subtracted. Example: 18015 holds 20 and three
            // listed members are pending, giving 17.
            List<long> a_member_list = GetList_Member ( );
            for ( int j = 0; j < a_member_list.Count; j++ )
            {
                GuildMember pGMI = this.Find_Member ( a_member_list [j] );
                // The null check covers Find_Member returning null for non-positive IDs.
                if ( null != pGMI && true == pGMI.IsPending ( ) )
                {
                    a_pending_count++;
                }
            }

            r -= a_pending_count;

            return r;
        }

        /// <summary>
        /// 신청대기중인 길드원의 리스트를 가져온다.
        /// </summary>
        /// <returns></returns>
        public List<long> GetList_Applicant ( )
        {
            // Unlike GetList_Member, there is no duty filter and no sort; the order is the
            // dictionary's enumeration order.
            List<long> r = new List<long> ( );
            IDictionaryEnumerator ra = m_MemberH.GetEnumerator ( );
            while ( ra.MoveNext ( ) )
            {
                long AID = ( long ) ra.Key;  // key(aid)
                GuildMember pMGI = ( GuildMember ) ra.Value;
                if ( pMGI.IsPending ( ) == true )
                    r.Add ( AID );
            }

            return r;
        }

        /// <summary>
        /// 특정 직책에 있는 인원의 수를 확인한다.
        /// </summary>
        /// <param name="duty">직책(길드장,부길드장, 고문... 등)</param>
        /// <returns>길드원 수</returns>
        public long GetCount_Duty ( long duty )
        {
            // Counts every member, pending or not, whose 18103 value equals duty; returns 0 if
            // none match.
            long r = 0;

            IDictionaryEnumerator ra = m_MemberH.GetEnumerator ( );
            while ( ra.MoveNext ( ) )
            {
                GuildMember pMGI = ( GuildMember ) ra.Value;
                if ( duty == pMGI.GetVarValue ( 18103 ) )
                    r++;
            }

            return r;
        }


        /// <summary>
        /// Matches members the same way as GetCount_Duty, but returns their IDs instead of a count.
        /// </summary>
        public List<long> GetMemberList_Duty ( long duty )
        {

            List<long> r = new List<long> ();

            IDictionaryEnumerator ra = m_MemberH.GetEnumerator ();
            while ( ra.MoveNext () )
            {
                GuildMember pMGI = ( GuildMember ) ra.Value;
                if ( duty == pMGI.GetVarValue ( 18103 ) )
                {
                    // Takes the ID from the member's own data rather than from the dictionary key.
                    long memberAID = pMGI.GetVarValue ( 18102 ); // AccountID
                    r.Add ( memberAID );
                }
            }

            return r;
        }

        /// <summary>
        /// 길드 관리모드에서 길드원의 공헌도 순위를 알기 위한 함수
        /// </summary>
        /// <returns>공헌도 순위</returns>
        public long GetInMemberContributeRank ( long usrAID )
        {
            // Stays 0 when usrAID is not among the ranked members, so 0 means unranked; a member
            // that is found gets a 1-based position.
            long r = 0;
            StructSort sorter = new StructSort ( );
            IDictionaryEnumerator ra = m_MemberH.GetEnumerator ( );
            while ( ra.MoveNext ( ) )
            {
                long AID = ( long ) ra.Key;  // key(aid)
                GuildMember pMGI = ( GuildMember ) ra.Value;
                long guildDuty;
                pMGI.GetData ( 18103, out guildDuty );
                // Same duty cut-off as GetList_Member: only members below 8 are ranked.
                if ( guildDuty < 8 )
                {
                    long contri_val;
                    pMGI.GetData ( 18108, out contri_val );
                    long AID_level = CSUsersInfo.Instance.GetPlayerLevel ( AID );
                    // Here the 18108 value is the first sort field and duty the second, the
                    // reverse of GetList_Member, and the flags are (false, true, false).
                    sorter.AddData ( AID, contri_val, guildDuty, AID_level );
                }
            }
            sorter.Sort ( false, true, false );

            for ( int i = 0; i < sorter.GetSize ( ); i++ )
            {
                LongSortingData rStructSortData = new LongSortingData ( );
                sorter.GetData ( i, ref rStructSortData );
                // The loop does not stop on a match; each AID is a dictionary key, so it matches
                // at most once. Example: usrAID at sorted index 2 gives rank 3.
                if ( rStructSortData.KeyValue == usrAID )
                {
                    r = i + 1;
                }
            }
            sorter.Reset ( );
            return r;
        }

        /*
         * 건물 관련 함수
         */

        /// <summary>
        /// 길드예술품의 리스트를 돌려준다.
        /// </summary>
        /// <returns>길드예술품들을 담고 있는 List</returns>
        public List<long> GetBuildingList ( )
        {
            List<long> r = new List<long> ( );
            IDictionaryEnumerator ra = m_BuildingH.GetEnumerator ( );
            while ( ra.MoveNext ( ) )
            {
                long BuildingID = ( long ) ra.Key; // key(buildingID)
                // Non-positive building IDs are skipped, and the rest are sorted ascending by
                // number, so the result does not depend on dictionary order.
                if ( BuildingID > 0 )
                    r.Add ( BuildingID );
            }
            r.Sort ( );
            return r;
        }

        /// <summary>
        /// 길드예술품의 데이타를 삭제한다.
        /// </summary>
        /// <param name="BuildingID">삭제하고자 하는 길드예술품의 ID</param>
        /// <returns>삭제에 성공했는지 여부</returns>
        public bool DeleteBuilding ( long BuildingID )
        {
            // Unlike Delete_Member, there is no positive-ID check: any stored key, including zero,
            // can be removed.
            if ( m_BuildingH.ContainsKey ( BuildingID ) == true )
            {
                m_BuildingH.Remove ( BuildingID );
                return true;
            }
            return false;
        }

        /// <summary>
        /// 특정ID의 길드예술품의 정보를 가져온다.
        /// </summary>
        /// <param name="buildingID">길드예술품의 Key값</param>
        /// <returns>길드예술품의 정보, 없으면 null</returns>
        public GuildBuilding FindBuilding ( long buildingID )
        {
            // Any ID, including zero or a negative one, is looked up; returns null when it is
            // absent.
            if ( m_BuildingH.ContainsKey ( buildingID ) == true )
                return m_BuildingH [buildingID];
            return null;
        }

        /// <summary>
        /// 특정ID의 길드예술품의 정보를 가져온다. 정보가 없을 때는 새로생성해준다.
        /// </summary>
        /// <param name="buildingID">길드예술품의 Key값</param>
        /// <returns>길드예술품의 정보</returns>
        public GuildBuilding GetNewBuilding ( long buildingID, out bool IsNew )
        {
            // Returns the stored building when present; otherwise it creates, stores and returns
            // an empty one with IsNew set to true. Unlike Add_GuildMember, ID values are not
            // checked.
            if ( m_BuildingH.ContainsKey ( buildingID ) == true )
            {
                IsNew = false;
                return m_BuildingH [buildingID];
            }
            GuildBuilding building = new GuildBuilding ( );
            m_BuildingH.Add ( buildingID, building );
            IsNew = true;
            return building;
        }


        /**
         * 유저 게시판
         */
        public void InitBoard()
        {            
            // Empties the list in place, so any reference obtained from GetBoardList also sees the
            // cleared list.
            m_boardList.Clear();
        }

        public void OnArrivedBoardData(long no, long AID, DateTime a_writeTime, string a_comments)
        {
            // Posts whose number is already stored are ignored, so re-delivered data neither
            // duplicates nor replaces the existing text.
            if (!IsContain(no))
            {
                GuildBoardInfo aBd = new GuildBoardInfo();
                aBd.no = no;
                aBd.AID = AID;
                aBd.writeTime = a_writeTime;
                aBd.comments = a_comments;

                m_boardList.Add(aBd);
                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log("Board Arrived: " + a_comments);
                }
                // Sorts ascending by no, then reverses, giving highest first. Example: stored
                // [7,3] and post 5 arrives: [7,3,5] becomes [3,5,7], then [7,5,3].
                m_boardList.Sort(boardCompare);
                m_boardList.Reverse();
            }
        }

        /// <summary>
        /// Linear scan by post number that returns true on the first match.
        /// </summary>
        bool IsContain(long a_Number)
        {
            bool a_bContain = false;

            if (m_boardList != null)
            {
                for (int i = 0; i < m_boardList.Count; i++)
                {
                    if (m_boardList[i].no == a_Number)
                    {
                        a_bContain = true;
                        break;
                    }
                }
            }
            return a_bContain;
        }

        public void DeleteBoardData(long a_no)
        {
            // Removes only the first entry with that number; an unknown number leaves the list
            // unchanged.
            int a_nSize = m_boardList.Count;
            for (int i = 0; i < a_nSize; i++)
            {
                if (m_boardList[i].no == a_no)
                {
                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("Delete Succeed: " + a_no);
                    }
                    m_boardList.RemoveAt(i);
                    // The break is needed: after RemoveAt the list is shorter but a_nSize is not,
                    // so continuing could index past the end.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, so callers that modify it change the guild's board.
        /// </summary>
        public List<GuildBoardInfo> GetBoardList()
        {
            return m_boardList;
        }


        /**
         * 길드전
         */

        /// <summary>
        /// 길드전 신청자 리스트, 자신이 있으면 맨 앞으로, 없으면 리스트 그대로.
        /// </summary>
        public List<long> GetGwarApplicantList()
        {
            // Set when the local player qualifies, so that the player can be moved to the front of
            // the result.
            bool _isMine = false;
            long my_usr_no = CSPlayer.Instance.GetMyAID();

            StructSort sorter = new StructSort();
            IDictionaryEnumerator iter = m_MemberH.GetEnumerator();
            while (iter.MoveNext())
            {
                long MemberAID = ( long ) iter.Key;  // key(aid)
                GuildMember pMGI = ( GuildMember ) iter.Value;

                // A member with loaded player info is kept only when its 10083 value is 1; a
                // member with no player info skips this check and can still be listed.
                PlayerInfoManager rGInfo = CSPlayer.Instance.GetPlayerInfo(MemberAID);
                if ( rGInfo != null )
                {
                    long __usrchk__;
                    rGInfo.GetPlayerNormalData(10083, out __usrchk__ );
                    if ( __usrchk__ != 1 )
                        continue;
                }

                if (!pMGI.IsPending())
                {
                    long a_Gwar_Req;
                    pMGI.GetData(18110, out a_Gwar_Req);
                    // Only non-pending members whose 18110 value is below 2 are collected.
                    // GetGWarParticipantList takes value 2, so a member appears in at most one of
                    // the two lists.
                    if (a_Gwar_Req < 2)
                    {                       
                        long a_Gwar_User_MaxPower = CSPlayer.Instance.GetLastMaxPower(MemberAID);
                        // The sort key is the last max power from CSPlayer, sorted with flag
                        // false.
                        sorter.AddData(MemberAID, a_Gwar_User_MaxPower);

                        if (my_usr_no == MemberAID)
                        {
                            _isMine = true;
                        }
                    }
                }
                
            }
            sorter.Sort(false);

                        
            List<long> r = new List<long>();
            if (_isMine)
            {
                // The local player is added first and skipped in the loop below, so it is not
                // listed twice. Example: sorted [A, me, B] becomes [me, A, B].
                r.Add(my_usr_no);
            }
            for (int i = 0; i < sorter.GetSize(); i++)
            {
                LongSortingData rStructSortData = new LongSortingData();
                sorter.GetData(i, ref rStructSortData);

                if (_isMine && rStructSortData.KeyValue == my_usr_no)
                    continue;

                r.Add(rStructSortData.KeyValue);
            }
            sorter.Reset();
            return r;
        }

        /// <summary>
        /// 길드전 진출자 리스트, 자신이 있으면 맨 앞으로, 없으면 리스트 그대로.
        /// </summary>
        public List<long> GetGWarParticipantList()
        {
            bool _isMine = false;
            long my_usr_no = CSPlayer.Instance.GetMyAID();

            StructSort sorter = new StructSort();
            IDictionaryEnumerator iter = m_MemberH.GetEnumerator();
            while (iter.MoveNext())
            {
                long MemberAID = (long)iter.Key;  // key(aid)
                GuildMember pMGI = (GuildMember)iter.Value;

                if (!pMGI.IsPending())
                {
                    long a_Gwar_Req;
                    pMGI.GetData(18110, out a_Gwar_Req);
                    if (a_Gwar_Req == 2)
                    {
                        // Here a member without player info is excluded, unlike the applicant
                        // list, where missing info lets the member through.
                        PlayerInfoManager rGInfo = CSPlayer.Instance.GetPlayerInfo(MemberAID);
                        if (rGInfo != null)
                        {                           
                            long a_Req_Order;
                            pMGI.GetData(18111, out a_Req_Order);

                            long a_Gwar_User_MaxPower = CSPlayer.Instance.GetLastMaxPower(MemberAID);
                            // Two sort fields: the 18111 value first, then last max power.
                            sorter.AddData(MemberAID, a_Req_Order, a_Gwar_User_MaxPower);

                            if (my_usr_no == MemberAID)
                            {
                                _isMine = true;
                            }
                        }
                    }
                }
            }
            sorter.Sort(false);


            List<long> r = new List<long>();
            if (_isMine)
            {
                r.Add(my_usr_no);
            }
            for (int i = 0; i < sorter.GetSize(); i++)
            {
                LongSortingData rStructSortData = new LongSortingData();
                sorter.GetData(i, ref rStructSortData);

                if (_isMine && rStructSortData.KeyValue == my_usr_no)
                    continue;

                r.Add(rStructSortData.KeyValue);
            }
            sorter.Reset();
            return r;
        }

        /// <summary>
        /// 길드전 전투결과 리스트
        /// </summary>
        /// <returns></returns>
        public List<long> GetMyGWarResultInfoList()
        {
            List<long> r = new List<long>();

            // 진행 전이거나, 날짜 오류 상태면...
            long server_status;
            GlobalInfo.Instance.GetData(12010/*EN_ClientData.EN_GUILDWAR_STATUS*/, out server_status);
            // Returns the empty list before reading any member when the war status is one of these
            // two values.
            if ( server_status == (long)GSGWARSTATUS.NOTYET/* 0 */ ||
                server_status == (long) GSGWARSTATUS.INCORRECT ) /* 6 */
            {
                // 없음.. 처리하고 빠진다.                
                return r;
            }
            StructSort sorter = new StructSort();
            IDictionaryEnumerator iter = m_MemberH.GetEnumerator();
            while (iter.MoveNext())
            {
                long MemberAID = (long)iter.Key;  // key(aid)
                GuildMember rGMI = (GuildMember)iter.Value;

                long guildDuty;
                rGMI.GetData(18103, out guildDuty);

                // Only non-pending members with a positive 18114 value take part; their 18115,
                // 18112 and 18113 values become the three sort fields.
                if (!rGMI.IsPending())                
                {
                    long a_Req_Did_Fight;
                    rGMI.GetData(18114, out a_Req_Did_Fight);                    
                    if (a_Req_Did_Fight > 0)
                    {
                        long a_Fight_Result;
                        rGMI.GetData(18115, out a_Fight_Result);

                        long a_Fight_No;
                        rGMI.GetData(18112, out a_Fight_No);

                        long a_Fight_Group_No;
                        rGMI.GetData(18113, out a_Fight_Group_No);

                        sorter.AddData(MemberAID, a_Fight_Result, a_Fight_No, a_Fight_Group_No);
                    }
                }
            }
            // Flags (false, false, true). GetGWarRank uses the same filter and flags, so a
            // member's rank there equals its index here plus one whenever this list is built.
            sorter.Sort(false, false, true);
            for (int i = 0; i < sorter.GetSize(); i++)
            {
                LongSortingData rStructSortData = new LongSortingData();
                sorter.GetData(i, ref rStructSortData);
                r.Add(rStructSortData.KeyValue);
            }
            sorter.Reset();
            return r;            
        }
        /// <summary>
        /// 길드전 전투결과 순위
        /// </summary>
        /// <returns></returns>
        public long GetGWarRank(long uaerAID)
        {
            // Stays -1 when the user is not in the sorted set; a user who is found gets a 1-based
            // position. Unlike GetMyGWarResultInfoList, the war status is not checked here.
            long r = -1;
            StructSort sorter = new StructSort();
            IDictionaryEnumerator iter = m_MemberH.GetEnumerator();
            while (iter.MoveNext())
            {
                long MemberAID = (long)iter.Key;  // key(aid)
                GuildMember rGMI = (GuildMember)iter.Value;

                long guildDuty;
                rGMI.GetData(18103, out guildDuty);
                
                if (!rGMI.IsPending())
                {                    
                    long a_Req_Did_Fight;
                    rGMI.GetData(18114, out a_Req_Did_Fight);
                    if (a_Req_Did_Fight > 0)
                    {
                        long a_Fight_Result;
                        rGMI.GetData(18115, out a_Fight_Result);

                        long a_Fight_No;
                        rGMI.GetData(18112, out a_Fight_No);

                        long a_Fight_Group_No;
                        rGMI.GetData(18113, out a_Fight_Group_No);

                        sorter.AddData(MemberAID, a_Fight_Result, a_Fight_No, a_Fight_Group_No);
                    }
                }
            }
            sorter.Sort(false, false, true);
            for (int i = 0; i < sorter.GetSize(); i++)
            {
                LongSortingData rStructSortData = new LongSortingData();
                sorter.GetData(i, ref rStructSortData);
                if (rStructSortData.KeyValue == uaerAID)
                {
                    r = i + 1;
                }
            }
            sorter.Reset();
            return r;
        }

        /// <summary>
        /// Collects non-pending members whose value under the caller's key is positive; zero and
        /// negative values are left out.
        /// </summary>
        public List<long> GetMemberValueListByAscending(long enumKey)
        {
            StructSort sorter = new StructSort();
            IDictionaryEnumerator iter = m_MemberH.GetEnumerator();
            while (iter.MoveNext())
            {
                long MemberAID = (long)iter.Key;  // key(aid)
                GuildMember rGMI = (GuildMember)iter.Value;

                long guildDuty;
                rGMI.GetData(18103, out guildDuty);
                
                if (!rGMI.IsPending())
                {
                    long desireValue;
                    rGMI.GetData(enumKey, out desireValue);

                    if(desireValue > 0)
                        sorter.AddData(MemberAID, desireValue, 0, 0);
                }
            }
            // All flags are false; the entries are read back as account IDs in sorted order.
            sorter.Sort(false, false, false);
            List<long> r = new List<long>();
            for (int i = 0; i < sorter.GetSize(); i++)
            {
                LongSortingData rStructSortData = new LongSortingData();
                sorter.GetData(i, ref rStructSortData);
                r.Add(rStructSortData.KeyValue);
            }
            sorter.Reset();
                       
            return r;
        }       
    }
    /// <summary>
    /// Holds one board post, filled field by field in OnArrivedBoardData; no is the field that
    /// deduplication, sorting and deletion go by.
    /// </summary>
    public class GuildBoardInfo
    {
        public long no;
        public long AID;                
        public DateTime writeTime;
        public string comments;        
    }
}
