/*
 * Keeps the client's server list and the user's per-server characters in a lazily created
 * singleton. Callers fill the lists through AddGameServerData and AddUserCharacterData, which
 * reject null and duplicate server ids, and clear them with the Reset methods. GetGameServerList
 * builds a filtered, StructSort-ordered id list. The recommended, new, first, previous-login and
 * my-server queries start from that list and resolve each id back to its record with
 * GetGameServerData. Lookups scan the lists linearly by ServerID.
 */
using System;
using System.Collections.Generic;
using LanvoTra;

namespace LanvoTra
{
    public class CSGlobalGameServerInfo
    {
        /// <summary>
        /// Plain record for one server. The selection methods read ServerFlag, ServerFlag2,
        /// isLastPlayServer, playerLv and ServerType.
        /// </summary>
        public class GameServerData
        {
            public long ServerID = 0;
            public string ServerName;
            public bool useURL = false;
            public string ServerURL;
            public long ServerIP;
            public int ServerPort;
            public int ServerUserCount = 0;
            public int ServerFlag = 0;
            public int playerLv = 0;
            public byte isLastPlayServer = 0;
            public int ServerFlag2 = 0;
            public ServerRoleType ServerType;
            
         }

        /// <summary>
        /// One character entry. GetUserCharacterList sorts these by server id, Level and AID, and
        /// GetUserCharacterData finds one by ServerID.
        /// </summary>
        public class UserCharacterData
        {
            private long _serverID;
            private long _aID;
            private long _level;
            private string _name;

            public long ServerID { get{return _serverID;} set{_serverID = value;} }
            public long AID { get{return _aID;} set{_aID = value;} }
            public long Level { get{return _level;} set{_level = value;} }
            public string Name { get{return _name;} set{_name = value;} }
        }

        bool IsInit                  = false;
        static CSGlobalGameServerInfo  instance                         = null;

        /// <summary>
        /// Both lists are public, so other code can change them directly without the duplicate
        /// checks in the Add methods.
        /// </summary>
        public List<GameServerData> GameServerList = new List<GameServerData>();
        public List<UserCharacterData> UserCharacterList = new List<UserCharacterData>();

        public CSGlobalGameServerInfo()
        { 
        }

        public static CSGlobalGameServerInfo   Instance
        {
            get
            {
                if (instance==null)
                {
                    instance = new CSGlobalGameServerInfo();
                }

                return instance;
            }
        }

        public void ResetGameServerList()
        {
            GameServerList.Clear();
        }

        public List<long> GetGameServerList()
        {
            // Stays null when no server passes the filters, so callers must check for null rather
            // than an empty list.
            List<long> serverIDList = null;
            StructSort sortL = new StructSort();
            for (int i = 0, icount = GameServerList.Count; i < icount; ++i)
            {
                long ssid = GameServerList[i].ServerID;
                long isLast = GameServerList[i].isLastPlayServer;
                long playerLv = GameServerList[i].playerLv;
                // Non-GM players never get servers with ServerFlag 5 or 3. A GM gets them as long
                // as they are game-server type.
                if (!global::CSPlayer.Instance.IsGM())
                {
                    if (GameServerList[i].ServerFlag == 5)
                        continue;
                    if (GameServerList[i].ServerFlag == 3)
                        continue;
                }
                // Shared and other non-game server types are always left out here.
                if (GameServerList[i].ServerType != ServerRoleType.GameServerType)
                    continue;
                // The server id is passed as both the key and the first sort value, followed by
                // isLastPlayServer and playerLv. The returned order is whatever
                // StructSort.Sort(false, false, false) gives for those values.
                sortL.AddData(ssid, ssid, isLast, playerLv);

            }
            sortL.Sort(false, false, false);
            if (sortL.GetSize() > 0)
            {
                serverIDList = new List<long>();
                int i = 0;
                LongSortingData outData = new LongSortingData();
                for (i = 0; i < sortL.GetSize(); i++)
                {
                    sortL.GetData(i, ref outData);
                    serverIDList.Add(outData.KeyValue);
                }
                // Reset clears the sorter after its ids have been copied out.
                sortL.Reset();
            }
            return serverIDList;
        }

        public List<long> GetMyGameServerList()
        {
            List<long> gsList = GetGameServerList();
            List<long> myGSList = new List<long>();
            for (int i = 0; gsList != null && i < gsList.Count; i++)
            {
                GameServerData gsData = GetGameServerData(gsList[i]);
                // Keeps only servers whose playerLv is above 0, in the order GetGameServerList
                // returned. The result is never null.
                if (gsData.playerLv > 0)
                    myGSList.Add(gsList[i]);
            }
            return myGSList;
        }

        public long GetRecommendedServerID()
        {
            long ServerID = 0;
            List<long> serverList = GetGameServerList();
            List<long> recServerIDList = new List<long>();
            if (serverList != null && serverList.Count > 0)
            {
                for (int i = 0, icount = serverList.Count; i < icount; ++i)
                {
                    CSGlobalGameServerInfo.GameServerData data = CSGlobalGameServerInfo.Instance.GetGameServerData(serverList[i]);
                    if (data != null)
                    {
                        if(data.ServerType != ServerRoleType.GameServerType)
                            continue;
                        // Candidates are game servers with ServerFlag2 equal to 1. The ServerID
                        // set here is replaced by the random pick below.
                        if (data.ServerFlag2 == 1)
                        {
                            ServerID = data.ServerID;
                            recServerIDList.Add(ServerID);
                        }
                    }
                }
            }
            if (recServerIDList.Count > 0)
            {
                int icount = recServerIDList.Count;
                // The int overload of Range excludes its upper bound, so with 3 candidates index
                // is 0, 1 or 2. With no candidates, ServerID stays 0.
                int index = UnityEngine.Random.Range(0, icount);
                ServerID = recServerIDList[index];
            }
            return ServerID;
        }

        public long GetNewServerID()
        {
            long ServerID = 0;
            List<long> serverList = GetGameServerList();
            List<long> newServerIDList = new List<long>();
            if (serverList != null && serverList.Count > 0)
            {
                for (int i = 0, icount = serverList.Count; i < icount; ++i)
                {
                    CSGlobalGameServerInfo.GameServerData data = CSGlobalGameServerInfo.Instance.GetGameServerData(serverList[i]);
                    if (data != null)
                    {
                        if (data.ServerType != ServerRoleType.GameServerType)
                            continue;
                        // Same scheme as GetRecommendedServerID, but with ServerFlag2 equal to 2.
                        // Returns 0 when no server matches.
                        if (data.ServerFlag2 == 2)
                        {
                            ServerID = data.ServerID;
                            newServerIDList.Add(ServerID);
                        }
                    }
                }
            }
            if (newServerIDList.Count > 0)
            {
                int icount = newServerIDList.Count;
                int index = UnityEngine.Random.Range(0, icount);
                ServerID = newServerIDList[index];
            }
            return ServerID;
        }

        public long GetFirstServerID()
        {
            long ServerID = 0;
            List<long> serverList = GetGameServerList();
            if (serverList != null && serverList.Count > 0)
            {
                for (int i = 0, icount = serverList.Count; i < icount; ++i)
                {
                    CSGlobalGameServerInfo.GameServerData data = CSGlobalGameServerInfo.Instance.GetGameServerData(serverList[i]);
                    if (data != null)
                    {
                        if (data.ServerType != ServerRoleType.GameServerType)
                            continue;
                        // Each match overwrites ServerID, so the result is the last game server in
                        // the sorted order, or 0 when there is none.
                        ServerID = data.ServerID;
                    }
                }
            }
            return ServerID;
        }

        public long GetPreviousLoginServerID()
        {
            List<long> serverList = GetGameServerList();
            if (serverList != null && serverList.Count > 0)
            {
                for (int i = 0, icount = serverList.Count; i < icount; ++i)
                {
                    CSGlobalGameServerInfo.GameServerData data = CSGlobalGameServerInfo.Instance.GetGameServerData(serverList[i]);
                    if (data != null)
                    {
                        // Returns the first server in sorted order with isLastPlayServer 1, else
                        // 0. Because it reads the filtered list, a flagged server that
                        // GetGameServerList dropped is never returned.
                        if (data.isLastPlayServer == 1)
                            return data.ServerID;
                    }
                }
            }

            return 0;
        }

        public long GetShareGameServerID()
        {
            CSGlobalGameServerInfo.GameServerData shareGame = GetShareGameServerData();
            if (shareGame != null)
                return shareGame.ServerID;

            return 0;
        }

        public CSGlobalGameServerInfo.GameServerData GetShareGameServerData()
        {
            // Scans the raw list, not the filtered one, so GM status and flags do not matter. The
            // first ShareGameServerType entry wins, else null.
            for (int i = 0, icount = GameServerList.Count; i < icount; ++i)
            {
                if (GameServerList[i].ServerType == ServerRoleType.ShareGameServerType)
                    return GameServerList[i];
            }
            return null;
        }

        public CSGlobalGameServerInfo.GameServerData GetGameServerData(long ServerID)
        {
            for (int i = 0, icount = GameServerList.Count; i < icount; ++i)
            {
                // Returns the first match. Records added through AddGameServerData have unique
                // ids, so that match is the only one.
                if(ServerID == GameServerList[i].ServerID)
                    return GameServerList[i];
            }
            return null;
        }

        public bool AddGameServerData(CSGlobalGameServerInfo.GameServerData serverData)            
        {
            if (serverData == null)
                return false;
            // A duplicate id is refused and the existing record is left untouched; false tells the
            // caller nothing was added.
            if (GetGameServerData(serverData.ServerID) != null)
                return false;
            GameServerList.Add(serverData);
            return true;
        }

        public void ResetUserCharacterList()
        {
            UserCharacterList.Clear();
        }

        public List<long> GetUserCharacterList()
        {
            // Unlike GetGameServerList, this never returns null: an empty character list gives an
            // empty result.
            List<long> serverIDList = new List<long>();
            StructSort sortL = new StructSort();
            for (int i = 0, icount = UserCharacterList.Count; i < icount; ++i)
            {
                long ssid = UserCharacterList[i].ServerID;
                long lvL = UserCharacterList[i].Level;
                long aidL = UserCharacterList[i].AID;
                // The server id is both the key and the first sort value, followed by Level and
                // AID.
                sortL.AddData(ssid, ssid, lvL, aidL);
            }
            sortL.Sort(false, false, false);
            int index = 0;
            LongSortingData outData = new LongSortingData();
            for (index = 0; index < sortL.GetSize(); index++)
            {
                sortL.GetData(index, ref outData);
                serverIDList.Add(outData.KeyValue);
            }
            sortL.Reset();
            return serverIDList;
        }

        public CSGlobalGameServerInfo.UserCharacterData GetUserCharacterData(long ServerID)
        {
            for (int i = 0, icount = UserCharacterList.Count; i < icount; ++i)
            {
                if (ServerID == UserCharacterList[i].ServerID)
                    return UserCharacterList[i];
            }
            return null;
        }

        public bool AddUserCharacterData(CSGlobalGameServerInfo.UserCharacterData userCharacterData)
        {
            if (userCharacterData == null)
                return false;
            // Only one character per server id is kept; a later one for the same server returns
            // false.
            if (GetUserCharacterData(userCharacterData.ServerID) != null)
                return false;
            UserCharacterList.Add(userCharacterData);
            return true;
        }

        /// <summary>
        /// Builds a new list holding three fixed ids on each call.
        /// </summary>
        private List<long> GetExceptList()
        {
            List<long> ExceptList = new List<long>();
            ExceptList.Add(16001);
            ExceptList.Add(16002);
            ExceptList.Add(16003);
            
            return ExceptList;
        }
    }
}
