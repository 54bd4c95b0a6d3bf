/*
 * Stores raid ranking data read from varint-encoded byte buffers, in dictionaries keyed by account
 * ID, guild ID or raid event ID. It returns ID lists ordered by StructSort. Each Parse method
 * reads records one after another with a fresh CInputBuffer per record, updating existing entries
 * or adding new ones until the given length is used up. Per-event user deal points are attached
 * only to events that ParseMyGuildRaidInfoList has already created. InitMyGuildRaidUserList then
 * merges them across events into per-account totals. RequestRankList clears all of this state
 * before sending a new request, and the lazily created Instance shares it.
 */
using System;
using System.Collections.Generic;

using LanvoTra;
using DralaTec;

public class CSRaidInfo 
{
    /// <summary>
    /// One account's entry in the personal ranking, filled by ParseRaidPersonalRankList.
    /// </summary>
    public class  RaidPersonalGlobalInfo
    {
        public long AID; 
        public long dealPoint;
    };
    /// <summary>
    /// One guild's entry in the guild ranking, filled by ParseRaidGuildRankList together with its
    /// troop position and step.
    /// </summary>
    public class  RaidGuildGlobalInfo
    {
        public long GEID; 
        public long dealPoint;
        public int TroopPosID = 0; 
        public int curStep = 0; 
    };
    /// <summary>
    /// One user's result within a single raid event. The same type also holds the per-account
    /// totals merged across events in _myGuildRaidUserDic.
    /// </summary>
    public class  MyGuildRaidUserDealPoint
    {
        public long AID;
        public long dealPoint;
        public long firstDealPoint;
        public int attackCount;
    };

    /// <summary>
    /// One raid event of the player's guild. Its fields come from ParseMyGuildRaidInfoList, and its
    /// user list comes from ParseMyGuildRaidInfoUserDealPointList.
    /// </summary>
    public class MyGuildRaidInfo
    {
        public long REID; //Raid Event ID
        public int TroopPosID = 0;
        public long CallerAID = 0;
        public long LastAID = 0;
        public int curStep = 0;
        public int finishingType = 0;
        public long spawnTime = 0;  //ConvertDateTimeToLong
        public List<MyGuildRaidUserDealPoint> m_myGuildraidInfoUserDealPoint = new List<MyGuildRaidUserDealPoint>();

        /// <summary>
        /// Returns this event's account IDs in the order StructSort.Sort(false, false, false)
        /// gives, with dealPoint and attackCount passed as the sort keys.
        /// </summary>
        public List<long> GetMyGuildraidInfoUserDealPoint()
        {
            StructSort sort = new StructSort();

            foreach (MyGuildRaidUserDealPoint  info in m_myGuildraidInfoUserDealPoint)
            {
                sort.AddData(info.AID, info.dealPoint,
                              info.attackCount);
            }

            sort.Sort(false, false, false);
            List<long> ret = new List<long>();

            LongSortingData data = new LongSortingData();
            for (int i = 0; i < sort.GetSize(); i++)
            {
                sort.GetData(i, ref data);
                ret.Add(data.KeyValue);
            }

            // The sorter is reset only after every ID has been copied into ret.
            sort.Reset();

            return ret;
        }

        public void Clear()
        {
            m_myGuildraidInfoUserDealPoint.Clear();
        }
    };

    public  bool IsOpenRaidUI { get; set; }
    public bool IsOpenJewelRaidUI { get; set; }
     

    /// <summary>
    /// Created on the first read of Instance and shared after that.
    /// </summary>
    static CSRaidInfo instance = null;

    Dictionary<long, RaidPersonalGlobalInfo> m_raidPersonalInfo = new Dictionary<long, RaidPersonalGlobalInfo>();
    Dictionary<long, RaidGuildGlobalInfo> m_raidGuildInfo = new Dictionary<long, RaidGuildGlobalInfo>();
    Dictionary<long, MyGuildRaidInfo> m_myGuildraidInfo = new Dictionary<long, MyGuildRaidInfo>();
    Dictionary<long, MyGuildRaidUserDealPoint> _myGuildRaidUserDic = new Dictionary<long, MyGuildRaidUserDealPoint>();//key:AID
    /// <summary>
    /// Maps an account ID to the rank value read by ParseRaidFirstDPPerSonalOrderList.
    /// </summary>
    Dictionary<long, long> _raidFirstDPPersonalOrderDic = new Dictionary<long, long>();

    public CSRaidInfo()
    {

    }

    public static CSRaidInfo Instance
    {
        get
        {
            if (instance == null)
                instance = new CSRaidInfo();
            return instance;
        }
    }

    /// <summary>
    /// Each record is an AID and a dealPoint, both varint64. After each record, the bytes that
    /// record's CInputBuffer consumed are added to the offset and taken off length. For example, a
    /// 10-byte buffer whose first record takes 4 bytes has 6 bytes left. The loop ends once length
    /// is 0 or below.
    /// </summary>
    public void ParseRaidPersonalRankList(int length, byte[] buffer )
    {
        int readOffset = 0;

        while(length > 0)
        {
            CInputBuffer inputStream = new CInputBuffer( buffer, readOffset);

            long aid  = inputStream.ReadVarint64();

            // An existing entry is overwritten in place, so repeated parses keep the same objects
            // and never duplicate an account.
            if(m_raidPersonalInfo.ContainsKey(aid))
            {
                RaidPersonalGlobalInfo info = m_raidPersonalInfo[aid];
                info.AID = aid;
                info.dealPoint = inputStream.ReadVarint64(); 
            }
            else
            {
                RaidPersonalGlobalInfo info = new RaidPersonalGlobalInfo();
                info.AID = aid;
                info.dealPoint = inputStream.ReadVarint64();

                m_raidPersonalInfo.Add( aid, info);
            }

            readOffset += inputStream.Length();
            length = length - inputStream.Length();
        }

        // Logs the leftover length, which is 0 when the records exactly fill the buffer.
        if( CSUtils.IsDebug() )
          UnityEngine.Debug.Log("ParseRaidPersonalRankList buffer length: " + length);
    }

       

    /// <summary>
    /// Returns account IDs in the order StructSort gives, using dealPoint as the sort key.
    /// </summary>
    public List<long> GetRaidPersonalInfoList() 
    {
        StructSort sort = new StructSort();

        foreach( RaidPersonalGlobalInfo info in m_raidPersonalInfo.Values )
        {
            sort.AddData(info.AID, info.dealPoint );
        }

        sort.Sort(false, false, false);
        List<long> ret = new List<long>(); 

        LongSortingData data = new LongSortingData();
        for (int i = 0; i < sort.GetSize(); i++)
        {
            sort.GetData(i, ref data);
            ret.Add(data.KeyValue);
        }
  
        sort.Reset();

        return ret;
    }

    /// <summary>
    /// Searches the values one by one instead of by key. Because each entry's AID equals its key,
    /// the result matches a key lookup, and it is null when the account is absent.
    /// </summary>
    public RaidPersonalGlobalInfo GetRaidPersonalInfo(long aID)
    {
        foreach (RaidPersonalGlobalInfo info in m_raidPersonalInfo.Values)
        {
            if (info.AID == aID)
               return info;
        }

        return null;
    }

    /// <summary>
    /// Each record is a GEID and a dealPoint as varint64, followed by TroopPosID and curStep as
    /// varint32, read in that order.
    /// </summary>
    public void ParseRaidGuildRankList(int length, byte[] buffer )
    {
        int readOffset = 0;

        while(length > 0)
        {
            CInputBuffer inputStream = new CInputBuffer( buffer, readOffset);

            long guildID  = inputStream.ReadVarint64();

            if(m_raidGuildInfo.ContainsKey(guildID))
            {
                RaidGuildGlobalInfo info = m_raidGuildInfo[guildID];
                info.GEID = guildID;
                info.dealPoint = inputStream.ReadVarint64();
                info.TroopPosID = inputStream.ReadVarint32();
                info.curStep = inputStream.ReadVarint32();
            }
            else
            {
                RaidGuildGlobalInfo info = new RaidGuildGlobalInfo();
                info.GEID = guildID;
                info.dealPoint = inputStream.ReadVarint64();
                info.TroopPosID = inputStream.ReadVarint32();
                info.curStep = inputStream.ReadVarint32();

                m_raidGuildInfo.Add( guildID, info);
            }

            readOffset += inputStream.Length();
            length = length - inputStream.Length();

            if( CSUtils.IsDebug() )
               UnityEngine.Debug.Log(" ParseRaidGuildRankList GEID:" + m_raidGuildInfo[guildID].GEID + " dealPoint: " + m_raidGuildInfo[guildID].dealPoint );
        }

        if( CSUtils.IsDebug() )
          UnityEngine.Debug.Log("ParseRaidGuildRankList buffer length: " + length);
    }

    /// <summary>
    /// Returns guild IDs in the order StructSort gives, with dealPoint and curStep passed as the
    /// sort keys.
    /// </summary>
    public List<long> GetRaidGuildInfoList() 
    {
        StructSort sort = new StructSort();

        foreach( RaidGuildGlobalInfo info in m_raidGuildInfo.Values )
        {
            sort.AddData(info.GEID, info.dealPoint, info.curStep );
        }

        sort.Sort(false, false, false);
        List<long> ret = new List<long>(); 

        LongSortingData data = new LongSortingData();
        for (int i = 0; i < sort.GetSize(); i++)
        {
            sort.GetData(i, ref data);
            ret.Add(data.KeyValue);
        }
		
        sort.Reset();
		
        return ret;
    }


    /// <summary>
    /// Returns null when the guild was not in any parsed ranking.
    /// </summary>
    public RaidGuildGlobalInfo GetGetRaidGuildInfo(long guildID)
    {
        foreach (RaidGuildGlobalInfo info in m_raidGuildInfo.Values)
        {
            if (info.GEID == guildID)
               return info;
        }

        return null;
    }


    /// <summary>
    /// Returns null for an event that ParseMyGuildRaidInfoList has not stored.
    /// </summary>
    public MyGuildRaidInfo GetGuildRaidInfo(long REID)
    {
        if(m_myGuildraidInfo.ContainsKey(REID))
        {
            return m_myGuildraidInfo[REID];
        }

        return null;
    }

    /// <summary>
    /// Maps each event's TroopPosID through the TroopsPosition table (TPOS_NAT) and then the Nation
    /// table (NAT_INDEX), and keeps the events whose result matches the given nation. It returns
    /// the matching event with the largest spawnTime. A nation ID of 0 or below returns null at
    /// once.
    /// </summary>
    public MyGuildRaidInfo GetLastRaidInfoByNationGID(long a_NationGID)
    {
        MyGuildRaidInfo infoResult = null;
        if(a_NationGID <= 0)
            return infoResult;

        List<long> checkReidList = new List<long>();
        foreach( MyGuildRaidInfo info in m_myGuildraidInfo.Values )
        {
            long troopPoint = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", info.TroopPosID);
            long myTroopsNation = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", troopPoint);
            if(a_NationGID == myTroopsNation)
            {
                checkReidList.Add(info.REID);
            }
        }

        // maxSpawnTime starts at 0, so an event whose spawnTime is 0 or less is never chosen, and
        // on equal times the first one found is kept. For example, matches with spawn times 100
        // and 250 return the 250 event.
        long maxSpawnTime = 0;
        for (int i = 0; i < checkReidList.Count; i++)
        {
            long key = checkReidList[i];
            long spawnTime = m_myGuildraidInfo[key].spawnTime;
            if(spawnTime > maxSpawnTime)
            {
                infoResult = m_myGuildraidInfo[key];
                maxSpawnTime = spawnTime;
            }
        }
        return infoResult;
    }

    /// <summary>
    /// Returns null when either the event or the account within it is missing.
    /// </summary>
    public MyGuildRaidUserDealPoint GetMyGuildRaidUserDealPoint(long raidEID, long aID)
    {
        MyGuildRaidInfo myGuildRaidInfo = GetGuildRaidInfo(raidEID);
        if(myGuildRaidInfo != null)
        {
            for(int i=0,max=myGuildRaidInfo.m_myGuildraidInfoUserDealPoint.Count; i<max; ++i)
            {
                if (myGuildRaidInfo.m_myGuildraidInfoUserDealPoint[i].AID == aID)
                    return myGuildRaidInfo.m_myGuildraidInfoUserDealPoint[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Each record is an REID and an AID as varint64, then dealPoint, attackCount and
    /// firstDealPoint as varint32. Every record adds a new user entry, so parsing the same data
    /// twice lists each user twice for that event.
    /// </summary>
    public void ParseMyGuildRaidInfoUserDealPointList(int length, byte[] buffer )
    {
        int readOffset = 0;

        while(length > 0)
        {
            CInputBuffer inputStream = new CInputBuffer( buffer, readOffset);

            long reID  = inputStream.ReadVarint64();
            MyGuildRaidInfo raidInfo = GetGuildRaidInfo(reID);
            // An REID that has not been stored ends the whole parse, and the records after it are
            // not read.
            if (raidInfo == null)
            {
                if( CSUtils.IsDebug() )
                  UnityEngine.Debug.LogError("ParseMyGuildRaidInfoUserDealPointList reid not exist " + reID.ToString());
                break;
            }

            MyGuildRaidUserDealPoint  info = new MyGuildRaidUserDealPoint();
            {

                info.AID  = inputStream.ReadVarint64();
                info.dealPoint = inputStream.ReadVarint32();
                info.attackCount = inputStream.ReadVarint32();
                info.firstDealPoint = inputStream.ReadVarint32();

                readOffset += inputStream.Length();
                length = length - inputStream.Length();

                raidInfo.m_myGuildraidInfoUserDealPoint.Add( info );
                if( CSUtils.IsDebug() )
                  UnityEngine.Debug.Log(" MyGuildUserDealPoint REID" + reID +  " aid:" + info.AID + " dealPoint: " + info.dealPoint + " attackCount:" + info.attackCount );

            } 
        }
        if( CSUtils.IsDebug()) 
          UnityEngine.Debug.Log("ParseMyGuildUserDealPoint buffer length: " + length);
    }

    /// <summary>
    /// Each record is an AID (varint64) and a rank (varint32). All records are collected and sorted
    /// first, then written into the dictionary in sorted order, with the rank kept as the value.
    /// Accounts already present only have their value replaced.
    /// </summary>
    public void ParseRaidFirstDPPerSonalOrderList(int length, byte[] buffer)
    {
        StructSort sort = new StructSort();

        int readOffset = 0;
        while (length > 0)
        {
            CInputBuffer inputStream = new CInputBuffer(buffer, readOffset);

            long aid = inputStream.ReadVarint64();
            int attackRank = inputStream.ReadVarint32();
            sort.AddData(aid, attackRank);

            // Next element.
            readOffset += inputStream.Length();
            length -= inputStream.Length();
        }
        sort.Sort(false, false, false);

        LongSortingData data = new LongSortingData();
        for (int i = 0; i < sort.GetSize(); i++)
        {
            sort.GetData(i, ref data);
            if (_raidFirstDPPersonalOrderDic.ContainsKey(data.KeyValue))
            {
                _raidFirstDPPersonalOrderDic[data.KeyValue] = data.Key1;
            }
            else
            {
                _raidFirstDPPersonalOrderDic.Add(data.KeyValue, data.Key1);
            }
        }
        sort.Reset();

        if (CSUtils.IsDebug())
            UnityEngine.Debug.Log("ParseRaidFirstDPPerSonalOrderList buffer length: " + length);
    }


    /// <summary>
    /// Each record is an REID (varint64), TroopPosID (varint32), CallerAID and LastAID (varint64),
    /// curStep and finishingType (varint32), then spawnTime (varint64). Events must be stored this
    /// way before their user deal points can be parsed. Updating an existing event leaves its user
    /// list untouched.
    /// </summary>
    public void ParseMyGuildRaidInfoList(int length, byte[] buffer )
    {
        int readOffset = 0;

        while(length > 0)
        {
            CInputBuffer inputStream = new CInputBuffer( buffer, readOffset);
            long reID  = inputStream.ReadVarint64();

            if(m_myGuildraidInfo.ContainsKey(reID))
            {
                MyGuildRaidInfo info = m_myGuildraidInfo[reID];
                info.REID = reID;
                info.TroopPosID  = inputStream.ReadVarint32();
                info.CallerAID  = inputStream.ReadVarint64();
                info.LastAID  = inputStream.ReadVarint64();
                info.curStep = inputStream.ReadVarint32();
                info.finishingType = inputStream.ReadVarint32();
                info.spawnTime = inputStream.ReadVarint64();
            }
            else
            {
                MyGuildRaidInfo info = new MyGuildRaidInfo();
                info.REID = reID;
                info.TroopPosID  = inputStream.ReadVarint32();
                info.CallerAID  = inputStream.ReadVarint64();
                info.LastAID  = inputStream.ReadVarint64();
                info.curStep = inputStream.ReadVarint32();
                info.finishingType = inputStream.ReadVarint32();
                info.spawnTime = inputStream.ReadVarint64();

                m_myGuildraidInfo.Add( reID, info);
            }

            readOffset += inputStream.Length();
            length = length - inputStream.Length();

            MyGuildRaidInfo getInfo = m_myGuildraidInfo[reID];

            if( CSUtils.IsDebug() )
              UnityEngine.Debug.Log(" ParseMyGuildRaidInfoList GEID:" + getInfo.REID + " TroopPosID: " + getInfo.TroopPosID );
            if( CSUtils.IsDebug() )
              UnityEngine.Debug.Log(" CallerAID:" + getInfo.CallerAID + " LastAID: " + getInfo.LastAID );
            if( CSUtils.IsDebug() )
              UnityEngine.Debug.Log(" curStep :" + getInfo.curStep + " finishingType: " + getInfo.finishingType );

            // The converted time is used only by the debug log below.
            DateTime time = CSUtils.GetConvertedDateTimeFromLong( getInfo.spawnTime );
            if( CSUtils.IsDebug() )
              UnityEngine.Debug.Log(" spawnTime :" + time.ToString());
        }
        if( CSUtils.IsDebug() )
          UnityEngine.Debug.Log("ParseMyGuildRaidInfoList buffer length: " + length);
    }

    /// <summary>
    /// Returns event IDs in the order StructSort gives, using spawnTime as the sort key.
    /// </summary>
    public List<long> GetMyGuildRaidInfoList() 
    {
        StructSort sort = new StructSort();

        foreach( MyGuildRaidInfo info in m_myGuildraidInfo.Values )
        {
            sort.AddData(info.REID, info.spawnTime);
        }

        sort.Sort(false, false, false);
        List<long> ret = new List<long>(); 

        LongSortingData data = new LongSortingData();
        for (int i = 0; i < sort.GetSize(); i++)
        {
            sort.GetData(i, ref data);
            ret.Add(data.KeyValue);
        }
		
        sort.Reset();
		
        return ret;
    }

    /// <summary>
    /// Merges every event's users by account. dealPoint and attackCount are summed, and
    /// firstDealPoint takes the larger value. For example, (100, 2 attacks, first 30) and (50, 1
    /// attack, first 40) merge to (150, 3, 40). The dictionary is not emptied first, so this is
    /// meant to run once after ClearRaidInfo and the parses. A second call would add every event
    /// onto the totals again.
    /// </summary>
    public void InitMyGuildRaidUserList()
    {
        StructSort sort = new StructSort();

        foreach (MyGuildRaidInfo info in m_myGuildraidInfo.Values)
        {
            foreach(MyGuildRaidUserDealPoint pInfo in info.m_myGuildraidInfoUserDealPoint)
            {
                if (_myGuildRaidUserDic.ContainsKey(pInfo.AID))
                {
                    _myGuildRaidUserDic[pInfo.AID].dealPoint += pInfo.dealPoint;
                    _myGuildRaidUserDic[pInfo.AID].attackCount += pInfo.attackCount;
                    _myGuildRaidUserDic[pInfo.AID].firstDealPoint = Math.Max(_myGuildRaidUserDic[pInfo.AID].firstDealPoint, pInfo.firstDealPoint);
                }
                else
                {
                    MyGuildRaidUserDealPoint raidInfo = new MyGuildRaidUserDealPoint();
                    raidInfo.AID = pInfo.AID;
                    raidInfo.dealPoint = pInfo.dealPoint;
                    raidInfo.attackCount = pInfo.attackCount;
                    raidInfo.firstDealPoint = pInfo.firstDealPoint;

                    _myGuildRaidUserDic.Add(pInfo.AID, raidInfo);
                }
            }
        }

        foreach( MyGuildRaidUserDealPoint info in _myGuildRaidUserDic.Values )
        {
            sort.AddData(info.AID, info.dealPoint,info.firstDealPoint, info.attackCount);
        }
        // After sorting, the dictionary is emptied and rebuilt with new objects, added in the
        // sorted order.
        sort.Sort(false, false, false);
        _myGuildRaidUserDic.Clear();

        LongSortingData data = new LongSortingData();
        for (int i = 0; i < sort.GetSize(); i++)
        {
            sort.GetData(i, ref data);
            MyGuildRaidUserDealPoint info = new MyGuildRaidUserDealPoint();
            info.AID = data.KeyValue;
            info.dealPoint = data.Key1;
            info.firstDealPoint = data.Key2;
            // Key3 holds attackCount as a long and is cast back to int.
            info.attackCount = (int)data.Key3;

            _myGuildRaidUserDic.Add(info.AID, info);
        }

        sort.Reset();
    }

    /// <summary>
    /// Sums the merged dealPoints, so it returns 0 until InitMyGuildRaidUserList has run or after
    /// ClearRaidInfo.
    /// </summary>
    public long GetTotalMyGuildDealCount()
    {
        long result = 0;
        foreach (CSRaidInfo.MyGuildRaidUserDealPoint dataInfo in _myGuildRaidUserDic.Values)
        {
            result += dataInfo.dealPoint;
        }
        return result;
    }

    /// <summary>
    /// Each event's user list is cleared before the events themselves are dropped.
    /// </summary>
    public void ClearRaidInfo()
    {
        _raidFirstDPPersonalOrderDic.Clear();
        m_raidPersonalInfo.Clear();
        m_raidGuildInfo.Clear();
        foreach( MyGuildRaidInfo info in m_myGuildraidInfo.Values )
        {
            info.Clear();
        }
        m_myGuildraidInfo.Clear();

        _myGuildRaidUserDic.Clear();
    }

    /// <summary>
    /// Keeps the merged accounts whose guild ID from CSPlayer equals the player's own guild ID, in
    /// dictionary enumeration order.
    /// </summary>
    public List<long> GetMyGuildRaidInfoByAIDList()
    {
        List<long> result = new List<long>();

        foreach (long key in _myGuildRaidUserDic.Keys)
        {
            long aid = CSPlayer.Instance.Get_GuildID(key);
            long meAid = CSPlayer.Instance.Get_GuildID_Me();
            if (aid == meAid)
                result.Add(key);
        }
        return result;
    }

    public MyGuildRaidUserDealPoint GetmyGuildRaidInfoByAID(long aID)
    {
        if (_myGuildRaidUserDic.ContainsKey(aID))
        {
            return _myGuildRaidUserDic[aID];
        }
        return null;
    }

    /// <summary>
    /// Returns the account IDs in the dictionary's enumeration order.
    /// </summary>
    public List<long> GetRaidFirstDPPersonalOrderList()
    {
        List<long> result = new List<long>();
        foreach (long key in _raidFirstDPPersonalOrderDic.Keys)
        {
            result.Add(key);
        }
        return result;
    }

    /// <summary>
    /// Returns 0 for an account with no stored rank value.
    /// </summary>
    public long GetRaidFirstPoint(long aID)
    {
        if (_raidFirstDPPersonalOrderDic.ContainsKey(aID))
        {
            return _raidFirstDPPersonalOrderDic[aID];
        }
        return 0;
    }
    /// <summary>
    /// Uses the player's own rank value when one is stored. Otherwise it falls back to the merged
    /// firstDealPoint, and returns 0 when neither exists.
    /// </summary>
    public long GetMyRaidFirstPoint()
    {
        long aid = CSPlayer.Instance.GetMyAID();
        if (_raidFirstDPPersonalOrderDic.ContainsKey(aid))
        {
            return _raidFirstDPPersonalOrderDic[aid];
        }
        else
        {
            CSRaidInfo.MyGuildRaidUserDealPoint userInfo =  GetmyGuildRaidInfoByAID(aid);
            if (userInfo != null)
            {
                return userInfo.firstDealPoint;
            }
        }
        return 0;
    }

    /// <summary>
    /// All stored raid data is cleared before the guild raid info request goes out, so the
    /// responses fill empty collections.
    /// </summary>
    public void RequestRankList()
    {
        if( CSUtils.IsDebug() ) 
            UnityEngine.Debug.Log("RequestRaidRankList");

        Instance.ClearRaidInfo();
        TSingleton<CSGamePacket>.Instance.RequestRaidInfo((long)CSConstantValue.E_RAID_INFO_TYPE.GUILD_RAID_INFO);
    }
}
