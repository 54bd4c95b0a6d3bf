/*
 * Keeps client-side copies of many leaderboards in one lazily created singleton: overall and
 * weekly fame and justice, PVP, personal and guild dungeon records, activity points, one-on-one
 * duels, free wars and chaos war points. Server packets arrive as byte buffers in the OnArrived
 * and OnRecive methods. These parse fixed-width or varint records and either merge them into
 * dictionaries or append them to lists, some after clearing old data and some without. Getters
 * then look up one entry, or build a list of ids, often by feeding an order, score or time into a
 * LanvoTra.StructSort. Several parsers depend on a reset or another packet coming first: dungeon
 * lists append, duel history overwrites by position, and free-war user records need their war's
 * basic info already cached.
 */
using System.Linq;

public class CSRankManager
{
    private static CSRankManager instance;

	public bool IsOpenChaosUI;
	public bool IsOpenLobbyChaosUI;
	public bool IsFromChaosLogUI;
	public bool IsDirectPlunder;

    /// <summary>
    /// Created on first read; every later read returns that same object, so all callers share these
    /// caches and flags.
    /// </summary>
    public static CSRankManager Instance {
        get { 
            if (instance == null) {
                instance = new CSRankManager();
            }
            return instance; 
        }
    }

    /// <summary>
    /// Keyed by AID. OnArrivedFameRank clears and refills it, and the stored objects carry only AID
    /// and ACC_Fame because that parser leaves Order at 0.
    /// </summary>
    private System.Collections.Generic.Dictionary<long, FameRank_INFO> _fameRankList = new System.Collections.Generic.Dictionary<long, FameRank_INFO>();

    private System.Collections.Generic.Dictionary<long, JusticeRank_INFO> _justiceRankList = new System.Collections.Generic.Dictionary<long, JusticeRank_INFO>();

    /// <summary>
    /// Keyed by AID; OnArrivedPVPRank clears it on each packet and numbers entries 1, 2, 3 and so
    /// on by their position in the buffer.
    /// </summary>
    private System.Collections.Generic.Dictionary<long, PVPRank_INFO> _pvpRankList = new System.Collections.Generic.Dictionary<long, PVPRank_INFO>();

    /// <summary>
    /// Keyed by dungeon origin id (DunOID), not by player; each value holds that dungeon's week
    /// best and overall best.
    /// </summary>
    private System.Collections.Generic.Dictionary<long, PDunRank_INFO> _pDunRankList = new System.Collections.Generic.Dictionary<long, PDunRank_INFO>();

    /// <summary>
    /// Plain list, not keyed: OnArrivedPDunWeekRank appends every record, so the same player and
    /// dungeon pair can appear more than once unless ResetDunRank runs between packets.
    /// </summary>
    private System.Collections.Generic.List<PDunWeekRank_INFO> _pDunWeekRankList = new System.Collections.Generic.List<PDunWeekRank_INFO>();

    /// <summary>
    /// Appended in arrival order by OnArrivedGDungeonRankList; apart from OnReset, only
    /// ResetGDungeonList empties it.
    /// </summary>
    private System.Collections.Generic.List<GDungeonRank_INFO> _gDungeonRankList = new System.Collections.Generic.List<GDungeonRank_INFO>();

	private System.Collections.Generic.Dictionary<long,WeekFameRank_INFO> _weekFameRankList = new System.Collections.Generic.Dictionary<long,WeekFameRank_INFO>();

	private System.Collections.Generic.Dictionary<long,WeekJusticeRank_INFO> _weekJusticeRankList = new System.Collections.Generic.Dictionary<long,WeekJusticeRank_INFO>();

	/// <summary>
	/// The three activity dictionaries are chosen by GetActivityRankDic from an ActionPointType;
	/// every activity method goes through that switch rather than naming a field.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, ActivityRank_INFO> _advantureRankDic = new System.Collections.Generic.Dictionary<long, ActivityRank_INFO>();
	
	private System.Collections.Generic.Dictionary<long, ActivityRank_INFO> _pkRankDic = new System.Collections.Generic.Dictionary<long, ActivityRank_INFO>();
	
	private System.Collections.Generic.Dictionary<long, ActivityRank_INFO> _growthRankDic = new System.Collections.Generic.Dictionary<long, ActivityRank_INFO>();

	/// <summary>
	/// Free-war summaries keyed by war number; each FreeWarBasicInfo owns the per-player results
	/// for that war.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, FreeWarBasicInfo> m_freeWarBasicInfoDic = new System.Collections.Generic.Dictionary<long, FreeWarBasicInfo>();
	/// <summary>
	/// Same shape as the dictionary above but for shared wars; only OnArrivedSharedFreeWarUserInfo
	/// fills it and only ClearShareFreeWarInfo empties it, so OnReset leaves it alone.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, FreeWarBasicInfo> m_shareFreeWarBasicInfoDic = new System.Collections.Generic.Dictionary<long, FreeWarBasicInfo>();

	private System.Collections.Generic.Dictionary<long,ManToManRank_INFO> _mantomanRankDic = new System.Collections.Generic.Dictionary<long,ManToManRank_INFO>();

	/// <summary>
	/// Attack and defense histories are keyed by the record's position in the last packet (0, 1, 2,
	/// ...), not by player.
	/// </summary>
	private System.Collections.Generic.Dictionary<long,ManToManHistory_INFO> _mantomanAttackDic = new System.Collections.Generic.Dictionary<long,ManToManHistory_INFO>();

	private System.Collections.Generic.Dictionary<long,ManToManHistory_INFO> _mantomanDefenseDic = new System.Collections.Generic.Dictionary<long,ManToManHistory_INFO>();

	/// <summary>
	/// Chaos war points: player AID to points here, guild id to points in the next field.
	/// RequestChaosRankList empties both when it sends its request.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, long> m_chaosPlayerRankList = new System.Collections.Generic.Dictionary<long, long>();
	private System.Collections.Generic.Dictionary<long, long> m_chaosGuildRankList = new System.Collections.Generic.Dictionary<long, long>();

    /// <summary>
    /// The weekly accumulated scores have public accessors and are zeroed by ResetRank; no parser
    /// in this class sets them.
    /// </summary>
    private long _weekFameAccScore = 0;
    private long _weekJusticeAccScore = 0;

    /// <summary>
    /// Written only by ResetRank and the public setter.
    /// </summary>
    private long _rankUpdateIndex = 0;
    public System.Collections.Generic.Dictionary<long, FameRank_INFO> FameRankList {
        get { return _fameRankList; }
        set { _fameRankList = value; }
    } 

    public System.Collections.Generic.Dictionary<long, JusticeRank_INFO> JusticeRankList {
        get { return _justiceRankList; }
        set { _justiceRankList = value; }
    } 

    public System.Collections.Generic.Dictionary<long, PVPRank_INFO> PVPRankList {
        get { return _pvpRankList; }
        set { _pvpRankList = value; }
    }

    public System.Collections.Generic.Dictionary<long, PDunRank_INFO> PDunRankList {
        get { return _pDunRankList; }
        set { _pDunRankList = value; }
    }

    public System.Collections.Generic.List<PDunWeekRank_INFO> PDunWeekRankList {
        get { return _pDunWeekRankList; }
        set { _pDunWeekRankList = value; }
    }

    public System.Collections.Generic.List<GDungeonRank_INFO> GDungeonRankList {
        get { return _gDungeonRankList; }
        set { _gDungeonRankList = value; }
    }

    public System.Collections.Generic.Dictionary<long,WeekFameRank_INFO> WeekFameRankList {
        get { return _weekFameRankList; }
        set { _weekFameRankList = value; }
    }

    public System.Collections.Generic.Dictionary<long,WeekJusticeRank_INFO> WeekJusticeRankList {
        get { return _weekJusticeRankList; }
        set { _weekJusticeRankList = value; }
    }

    public long WeekFameAccScore {
        get { return _weekFameAccScore; }
        set { _weekFameAccScore = value; }
    }
    public long WeekJusticeAccScore { 
        get { return _weekJusticeAccScore; }
        set { _weekJusticeAccScore = value; }
    } 

    public long RankUpdateIndex { 
        get { return _rankUpdateIndex; }
        set { _rankUpdateIndex = value; }
    }

    /// <summary>
    /// Clears the overall and weekly fame, justice, PVP, dungeon, free-war and chaos caches. The
    /// activity, duel and shared free-war collections, the two weekly scores and RankUpdateIndex
    /// keep their values; ResetActivityRank, ResetManToMan and ClearShareFreeWarInfo handle the
    /// collections.
    /// </summary>
    public void OnReset()
    {
        _fameRankList.Clear();
        _justiceRankList.Clear();
        _pvpRankList.Clear();
        _pDunRankList.Clear();
        _pDunWeekRankList.Clear();
        _gDungeonRankList.Clear();
        _weekFameRankList.Clear();
        _weekJusticeRankList.Clear();
		m_freeWarBasicInfoDic.Clear();
        m_chaosPlayerRankList.Clear();
        m_chaosGuildRankList.Clear();

		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.LogError("Reset : CSRankManager");
		}
    }

    //全部資料重置
    public void ResetRank(long rankUpdateIndex)
    {
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("Reset Rank");
		}
        // Stores the caller's update index first. It then empties the five fame, justice and PVP
        // dictionaries and zeroes both weekly scores; dungeon, activity, duel, free-war and chaos
        // data are untouched.
        RankUpdateIndex = rankUpdateIndex;

        // Keys are copied into a list first so the null assignments don't write to the dictionary
        // while its own key collection is being enumerated; each entry is nulled before Clear
        // removes it.
        System.Collections.Generic.List<long> AIDs = new System.Collections.Generic.List<long>(FameRankList.Keys);
        foreach(long key in AIDs){
            FameRankList[key] = null;
        }
        AIDs.Clear();
        AIDs = null;
        FameRankList.Clear();

        AIDs = new System.Collections.Generic.List<long>(JusticeRankList.Keys);
        foreach(long key in AIDs){
            JusticeRankList[key] = null;
        }
        AIDs.Clear();
        AIDs = null;
        JusticeRankList.Clear();

        AIDs = new System.Collections.Generic.List<long>(PVPRankList.Keys);
        foreach(long key in AIDs){
            PVPRankList[key] = null;
        }
        AIDs.Clear();
        AIDs = null;
        PVPRankList.Clear();

		AIDs = new System.Collections.Generic.List<long>(WeekFameRankList.Keys);
		foreach(long key in AIDs){
			WeekFameRankList[key] = null;
		}
		AIDs.Clear();
		AIDs = null;
		WeekFameRankList.Clear();

		AIDs = new System.Collections.Generic.List<long>(WeekJusticeRankList.Keys);
		foreach(long key in AIDs){
			WeekJusticeRankList[key] = null;
		}
		AIDs.Clear();
		AIDs = null;
		WeekJusticeRankList.Clear();

		WeekFameAccScore = 0;
		WeekJusticeAccScore = 0;
    }
    //dungeon rank資料重置
    public void ResetDunRank()
    {
        // Uses the same null-then-clear pattern as ResetRank, keyed by dungeon id, and then
        // empties the week list too. Run it before a fresh batch of dungeon data, since
        // OnArrivedPDunWeekRank only appends.
        System.Collections.Generic.List<long> AIDs = new System.Collections.Generic.List<long>(PDunRankList.Keys);
        foreach (long key in AIDs)
        {
            PDunRankList[key] = null;
        }
        AIDs.Clear();
        AIDs = null;
        PDunRankList.Clear();

        PDunWeekRankList.Clear();
    }

    public void ResetGDungeonList()
    {
        GDungeonRankList.Clear();
    }

    
    /// <summary>
    /// Ranks by ACC_Fame rather than Order, because OnArrivedFameRank never fills Order. Each entry
    /// goes into StructSort as (AID, score), and the keys are read back by sorted position into a
    /// new list. The sorter is reset after reading.
    /// </summary>
    public System.Collections.Generic.List<long> GetFameRKList()
    {
        LanvoTra.StructSort sort = new LanvoTra.StructSort();

        foreach (FameRank_INFO info in FameRankList.Values)
        {
            sort.AddData(info.AID, info.ACC_Fame, 0, 0);
        }
        sort.Sort(false, false, false);

        System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();

        for (int i = 0; i < sort.GetSize(); i++)
        {
            LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
            sort.GetData(i, ref info);
            list.Add(info.KeyValue);
        }
        sort.Reset();
        return list;
    }

	/// <summary>
	/// Unlike GetFameRKList, this sorts on the server-supplied Order field, and it passes different
	/// Sort flags from the two justice lists.
	/// </summary>
	public System.Collections.Generic.List<long> GetWeekFameRKList()
	{
		LanvoTra.StructSort sort = new LanvoTra.StructSort();
		
		foreach (WeekFameRank_INFO info in WeekFameRankList.Values)
		{
			sort.AddData(info.AID, info.Order, 0, 0);
		}
		sort.Sort(true, true, true);
		
		System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
		
		for (int i = 0; i < sort.GetSize(); i++)
		{
			LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
			sort.GetData(i, ref info);
			list.Add(info.KeyValue);
		}
		sort.Reset();
		return list;
	}


    /// <summary>
    /// Sorted on the Order value read from the packet; an empty dictionary yields an empty list.
    /// </summary>
    public System.Collections.Generic.List<long> GetJusticeRKList()
    {
        LanvoTra.StructSort sort = new LanvoTra.StructSort();

        foreach (JusticeRank_INFO info in JusticeRankList.Values)
        {
            sort.AddData(info.AID, info.Order, 0, 0);
        }
        sort.Sort(true, false, false);

        System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();

        for (int i = 0; i < sort.GetSize(); i++)
        {
            LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
            sort.GetData(i, ref info);
            list.Add(info.KeyValue);
        }
        sort.Reset();
        return list;
    }

	public System.Collections.Generic.List<long> GetWeekJusticeRKList()
	{
		LanvoTra.StructSort sort = new LanvoTra.StructSort();
		
		foreach (WeekJusticeRank_INFO info in WeekJusticeRankList.Values)
		{
			sort.AddData(info.AID, info.Order, 0, 0);
		}
		sort.Sort(true, false, false);
		
		System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
		
		for (int i = 0; i < sort.GetSize(); i++)
		{
			LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
			sort.GetData(i, ref info);
			list.Add(info.KeyValue);
		}
		sort.Reset();
		return list;
	}

    /// <summary>
    /// Order here is the 1-based arrival position set by OnArrivedPVPRank, not a value sent by the
    /// server.
    /// </summary>
    public System.Collections.Generic.List<long> GetPVPRKList()
    {
        LanvoTra.StructSort sort = new LanvoTra.StructSort();

        foreach (PVPRank_INFO info in PVPRankList.Values)
        {
            sort.AddData(info.AID, info.Order, 0, 0);
        }
        sort.Sort(true, true, true);

        System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();

        for (int i = 0; i < sort.GetSize(); i++)
        {
            LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
            sort.GetData(i, ref info);
            list.Add(info.KeyValue);
        }
        sort.Reset();
        return list;
    }

    /// <summary>
    /// Holds the result of the most recent GetPDunWeekRkList call. The same list object is returned
    /// and overwritten in place, so a caller that keeps a reference sees it change on the next
    /// call.
    /// </summary>
    private System.Collections.Generic.List<long> _curPDunWeekRankList = new System.Collections.Generic.List<long>();
    public System.Collections.Generic.List<long> CurPDunWeekRankList
    {
        get { return _curPDunWeekRankList; }
    }

    /// <summary>
    /// Returns AID's 1-based position in that list, or 0 when it is absent; for a list [A, B, C], B
    /// gives 2. It is meaningful only after GetPDunWeekRkList has run for the dungeon in question.
    /// </summary>
    public long CurPDunWeekRank(long AID)
    {
        long rank = 0;
        if (_curPDunWeekRankList.Contains(AID))
        {
            rank = _curPDunWeekRankList.IndexOf(AID) + 1;
        }
        return rank;
    }

    //指定關卡way本排行榜資料
    public System.Collections.Generic.List<long> GetPDunWeekRkList(long DunOriginID)
    {
        // Filters the unkeyed week list to one dungeon, then sorts on Time with Level as the
        // second value. Example: with records for dungeons 5 and 8, passing 5 ranks only dungeon
        // 5's players.
        LanvoTra.StructSort sort = new LanvoTra.StructSort();

        for (int i = 0, imax = PDunWeekRankList.Count; i < imax; i++)
        {
            PDunWeekRank_INFO info = PDunWeekRankList[i];
            if (info.DunOID == DunOriginID)
            {
                sort.AddData(info.AID, info.Time, info.Level, 0);
            }
        }
        sort.Sort(true, true, true);

        // Cleared after sorting and refilled from it, so a dungeon with no records leaves an empty
        // list rather than the previous dungeon's ranking.
        _curPDunWeekRankList.Clear();
        for (int i = 0; i < sort.GetSize(); i++)
        {
            LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
            sort.GetData(i, ref info);
            _curPDunWeekRankList.Add(info.KeyValue);
        }
        sort.Reset();
        return _curPDunWeekRankList;
    }

    public System.Collections.Generic.List<long> GetGDungeonRankList()
    {
        // No sort: the order is exactly the packet arrival order, which GetIndexOfGDungeonRank
        // also relies on.
        System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();

        for (int i = 0, imax = GDungeonRankList.Count; i < imax; i++)
        {
            GDungeonRank_INFO info = GDungeonRankList[i];
            list.Add(info.AID);
        }

        return list;
    }

	public System.Collections.Generic.List<long> GetFreeWarNumberList()
	{
		// Keys come out in dictionary enumeration order, not sorted by number;
		// GetLatestFreeWarBasicNumber is the method that picks the largest.
		System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();

		System.Collections.Generic.Dictionary<long,FreeWarBasicInfo>.Enumerator _Enumerator = m_freeWarBasicInfoDic.GetEnumerator();
		while(_Enumerator.MoveNext())
		{
			list.Add(_Enumerator.Current.Key);
		}
		
		return list;
	}



    /// <summary>
    /// Returns null when the player is not in the cached list, so callers must check before reading
    /// fields.
    /// </summary>
    public FameRank_INFO GetFameRank(long AID)
    {
        if (FameRankList.ContainsKey(AID)) {
        	FameRank_INFO info = FameRankList[AID];
            return info;
        }
        return null;
    }

	public WeekFameRank_INFO GetWeekFameRank(long AID)
	{
		if (WeekFameRankList.ContainsKey(AID)) {
			WeekFameRank_INFO info = WeekFameRankList[AID];
			return info;
		}
		return null;
	}



    public JusticeRank_INFO GetJusticeRank(long AID) 
    {
        if (JusticeRankList.ContainsKey(AID))
        {
            JusticeRank_INFO info = JusticeRankList[AID];
            return info;
        }
        return null;
    }

	public WeekJusticeRank_INFO GetWeekJusticeRank(long AID) 
	{
		if (WeekJusticeRankList.ContainsKey(AID))
		{
			WeekJusticeRank_INFO info = WeekJusticeRankList[AID];
			return info;
		}
		return null;
	}


    public PVPRank_INFO GetPVPRank(long AID) 
    {
        if (PVPRankList.ContainsKey(AID))
        {
            PVPRank_INFO info = PVPRankList[AID];
            return info;
        }
        return null;
    }


    /// <summary>
    /// Looks up by dungeon origin id, matching how AddPDunRank keys the dictionary.
    /// </summary>
    public PDunRank_INFO GetPDunRank(long dungeonID)
    {
        if (PDunRankList.ContainsKey(dungeonID))
        {
            PDunRank_INFO info = PDunRankList[dungeonID];
            return info;
        }
        return null;
    }

    // dungeonOriginID has week all user rank list
    public PDunWeekRank_INFO GetPDunWeekRank(long AID, long DunOID)
    {
        // Linear scan that returns the first record matching both AID and dungeon; if duplicates
        // were appended, later ones are never returned.
        for (int i = 0, imax = PDunWeekRankList.Count; i < imax; i++)
        {
            PDunWeekRank_INFO info = PDunWeekRankList[i];
            if (info.AID == AID && info.DunOID == DunOID)
            {
                return info;
            }
        }
        return null;
    }

    public GDungeonRank_INFO GetGDungeonRank(long userAID)
    {
        for (int i = 0, imax = GDungeonRankList.Count; i < imax; i++)
        {
            GDungeonRank_INFO info = GDungeonRankList[i];
            if (info.AID == userAID)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the 0-based position in arrival order, so the first record gives 0, or -1 when the
    /// player is absent.
    /// </summary>
    public int GetIndexOfGDungeonRank(long userAID)
    {
        for (int i = 0, imax = GDungeonRankList.Count; i < imax; i++)
        {
            GDungeonRank_INFO info = GDungeonRankList[i];
            if (info.AID == userAID)
            {
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// When the AID is already cached, keeps the existing object and copies the two values into it,
    /// so references held elsewhere stay current; a new AID stores the passed object itself.
    /// </summary>
    private void AddFameRank(FameRank_INFO info)
    {
        if (FameRankList.ContainsKey(info.AID)) {
        	FameRank_INFO rank = FameRankList[info.AID];
            rank.ACC_Fame = info.ACC_Fame;
            rank.Order = info.Order;
        }
        else {
            FameRankList[info.AID] = info;
        }
    }

	private void AddWeekFameRank(WeekFameRank_INFO info)
	{
		if (WeekFameRankList.ContainsKey(info.AID)) {
			WeekFameRank_INFO rank = WeekFameRankList[info.AID];
			rank.ACC_Fame = info.ACC_Fame;
			rank.Order = info.Order;
		}
		else {
			WeekFameRankList[info.AID] = info;
		}
	}

    private void AddJusticeRank(JusticeRank_INFO info) 
    {
        if (JusticeRankList.ContainsKey(info.AID))
        {
            JusticeRank_INFO rank = JusticeRankList[info.AID];
            rank.ACC_Justice = info.ACC_Justice;
            rank.Order = info.Order;
        }
        else
        {
            JusticeRankList[info.AID] = info;
        }
    }

	private void AddWeekJusticeRank(WeekJusticeRank_INFO info) 
	{
		if (WeekJusticeRankList.ContainsKey(info.AID))
		{
			WeekJusticeRank_INFO rank = WeekJusticeRankList[info.AID];
			rank.ACC_Justice = info.ACC_Justice;
			rank.Order = info.Order;
		}
		else
		{
			WeekJusticeRankList[info.AID] = info;
		}
	}


    private void AddPVPRank(PVPRank_INFO info)
    {
        if (PVPRankList.ContainsKey(info.AID))
        {
            PVPRank_INFO rank = PVPRankList[info.AID];
            rank.ACC_RP = info.ACC_RP;
            rank.Order = info.Order;
        }
        else
        {
            PVPRankList[info.AID] = info;
        }
    }
    /// <summary>
    /// Keyed by DunOID; on update only WeekBest and Best are copied, since the key already matches.
    /// </summary>
    private void AddPDunRank(PDunRank_INFO info)
    {
        if (PDunRankList.ContainsKey(info.DunOID))
        {
            PDunRank_INFO rank = PDunRankList[info.DunOID];
            rank.WeekBest = info.WeekBest;
            rank.Best = info.Best;
        }
        else
        {
            PDunRankList[info.DunOID] = info;
        }
    }

    /// <summary>
    /// Appends without checking for an existing AID and dungeon pair.
    /// </summary>
    private void AddPDunWeekRank(PDunWeekRank_INFO info)
    {
        PDunWeekRankList.Add(info);
    }

    private void AddGDungeonRank_INFO(GDungeonRank_INFO info)
    {
        GDungeonRankList.Add(info);
    }

    /// <summary>
    /// Returns true when the dungeon has no cached record or NewRecordTime is strictly below Best.
    /// Example: with Best 120, a time of 119 gives true, while 120 or 121 gives false. A stored
    /// Best of 0 makes every non-negative time false.
    /// </summary>
    public bool CheckNewRecordDunWeekBestRank(long dunOID, long NewRecordTime)
    {
        if (PDunRankList.ContainsKey(dunOID))
        {
            PDunRank_INFO info = PDunRankList[dunOID];
            if (NewRecordTime >= info.Best) {
                return false;
            }
        }
        return true; 
    }

    public void OnArrivedFameRank(int a_Length, byte[] a_Buffer)
    {
        // Cleared first, so this packet replaces the whole overall fame list.
        _fameRankList.Clear();

        DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(a_Buffer, 0);

        // Reads varint pairs (AID, fame) from one buffer; the loop is bounded by 60 pairs and by
        // the first AID of 0 or less, whichever comes first.
        for (int i = 0; i < 60; i++)
        {
            long AID = ibuffer.ReadVarint64();

            if (AID <= 0)
            {
                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log("End Of AccFame");
                }
                break;
            }
            long accFame = ibuffer.ReadVarint64();

            FameRank_INFO info = new FameRank_INFO();
            info.AID = AID;
            info.ACC_Fame = accFame;
            AddFameRank(info);
                        
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("OnArrivedFameRank AID: " + AID + " Fame: " + accFame);
            }
        }
    }

	public void OnArrivedWeekFameRank(int length, params byte[] inputBuf)
	{
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("OnArrivedWeekFameRank " + length);
		}

		// Each record is 16 bytes: an 8-byte AID, a 4-byte weekly fame and a 4-byte rank, read
		// with BitConverter in the platform byte order. ii takes startIdx after each record, so
		// length 32 gives records at offsets 0 and 16. Nothing is cleared, so AIDs from an earlier
		// packet remain.
		int startIdx = 0;
		for(int ii=0;ii<length;ii=startIdx)
		{		
		    long AID = System.BitConverter.ToInt64(inputBuf, startIdx);
		    startIdx += 8;
		    
		    long week_fame = System.BitConverter.ToInt32(inputBuf, startIdx);
		    startIdx += 4;
		    
		    long rank = System.BitConverter.ToInt32(inputBuf, startIdx);
		    startIdx += 4;

		    WeekFameRank_INFO info = new WeekFameRank_INFO();
		    info.AID = AID;
		    info.ACC_Fame = week_fame;
		    info.Order = rank;
		    AddWeekFameRank(info);
		}
	}

    public void OnArrivedJusticeRank(int length, params byte[] inputBuf)
    {
        // Same 16-byte layout and merge-without-clear behavior as OnArrivedWeekFameRank: known
        // AIDs are updated in place, new ones added.
        int startIdx = 0;
        for (int ii = 0; ii < length; ii = startIdx)
        {
            long AID = System.BitConverter.ToInt64(inputBuf, startIdx);
            startIdx += 8;

            long accJustice = System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            long rank = System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            JusticeRank_INFO info = new JusticeRank_INFO();
            info.AID = AID;
            info.ACC_Justice = accJustice;
            info.Order = rank;
            AddJusticeRank(info);
        }
    }

	public void OnArrivedWeekJusticeRank(int length, params byte[] inputBuf)
	{
		// Same 16-byte record layout as the other justice and fame parsers; earlier weekly entries
		// stay unless ResetRank ran first.
		int startIdx = 0;
		for(int ii=0;ii<length;ii=startIdx)
		{
		    long AID = System.BitConverter.ToInt64(inputBuf, startIdx);
		    startIdx += 8;
		    
		    long week_justice = System.BitConverter.ToInt32(inputBuf, startIdx);
		    startIdx += 4;
		    
		    long rank = System.BitConverter.ToInt32(inputBuf, startIdx);
		    startIdx += 4;

		    WeekJusticeRank_INFO info = new WeekJusticeRank_INFO();
		    info.AID = AID;
		    info.ACC_Justice = week_justice;
		    info.Order = rank;
		    AddWeekJusticeRank(info);
		}
	}

    public void OnArrivedPVPRank(int length, params byte[] buffer)
    {
        PVPRankList.Clear();

        // Order starts at 1 and counts records in buffer order; the packet carries no rank field.
        int order = 1;
        int offsetIndex = 0;

        while (length > 0)
        {
            // A fresh reader is opened at offsetIndex for each record. Its Length() is taken as
            // the bytes that record used, moving the offset forward and shrinking length until
            // nothing remains.
            DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(buffer, offsetIndex);

            long AID = ibuffer.ReadVarint64();
            int RP = ibuffer.ReadVarint32();

            PVPRank_INFO info = new PVPRank_INFO();

            info.AID = AID;
            info.ACC_RP = RP;
            info.Order = order;

            AddPVPRank(info);

            order++;
            offsetIndex += ibuffer.Length();
            length -= ibuffer.Length();
        }
    }

    public void OnArrivedPDunRank(int length, params byte[] inputBuf)
    {
        int startIdx = 0;
        if (CSUtils.IsDebug())
        {
            UnityEngine.Debug.Log(length);
        }
        // Each record is 12 bytes: dungeon id, week best and best, each a 4-byte int widened to
        // long. Known dungeons are updated in place.
        for (int ii = 0; ii < length; ii = startIdx)
        {
            long dunOID = System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            long weekBest = System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            long best = System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            PDunRank_INFO info = new PDunRank_INFO();
            info.DunOID = dunOID;
            info.WeekBest = weekBest;
            info.Best = best;

            AddPDunRank(info);

            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("dunOID " + dunOID + " weekBest " + weekBest + " best : " + best);
            }
        }
    }

    public void OnArrivedPDunWeekRank(int length, params byte[] inputBuf)
    {
        if (CSUtils.IsDebug())
        {
            UnityEngine.Debug.Log("OnArrivedPDunWeekRank");
        }

        int startIdx = 0;
        // Each record is 20 bytes: an 8-byte AID, then 4-byte ints for time, dungeon id and level.
        // Every record is appended, even a repeat.
        for (int ii = 0; ii < length; ii = startIdx)
        {
            long AID = System.BitConverter.ToInt64(inputBuf, startIdx);
            startIdx += 8;

            long weekTime= System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            long dunOID = System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            long level = System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            PDunWeekRank_INFO info = new PDunWeekRank_INFO();
            info.AID = AID;
            info.Time = weekTime;
            info.DunOID = dunOID;
            info.Level = level;
            AddPDunWeekRank(info);
            
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("AID " + AID + " DunOID " + dunOID + " Time : " + weekTime);
            }
        }
    }

    public void OnArrivedGDungeonRankList(int length, params byte[] inputBuf)
    {
        int startIdx = 0;
        // Each record is 20 bytes: an 8-byte AID, a 4-byte max floor and an 8-byte exp. Records
        // are appended, so call ResetGDungeonList before a full refresh.
        for (int ii = 0; ii < length; ii = startIdx)
        {
            long AID = System.BitConverter.ToInt64(inputBuf, startIdx);
            startIdx += 8;

            long maxFloor = System.BitConverter.ToInt32(inputBuf, startIdx);
            startIdx += 4;

            long exp = System.BitConverter.ToInt64(inputBuf, startIdx);
            startIdx += 8;

            GDungeonRank_INFO info = new GDungeonRank_INFO();
            info.AID = AID;
            info.MaxFloor = maxFloor;
            info.Exp = exp;

            this.AddGDungeonRank_INFO(info);
        }
    }

	public void OnArrivedFreeWarBasicInfo(int length, byte[] buffer)
	{
		// Each record is a varint war number and start time. Known numbers are updated and keep
		// their per-player data; new numbers are added. This must run before
		// OnArrivedFreeWarUserInfo for the same war, because user records for an unknown war are
		// dropped.
		int offsetIndex = 0;
		while (length > 0)
		{
			DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(buffer, offsetIndex);
			
			long freeWarID = ibuffer.ReadVarint64();
			long startTime = ibuffer.ReadVarint64();
			
			if (!m_freeWarBasicInfoDic.ContainsKey(freeWarID))
			{
				m_freeWarBasicInfoDic.Add(freeWarID, new CSRankManager.FreeWarBasicInfo(freeWarID,startTime));
			}else{
				m_freeWarBasicInfoDic[freeWarID].UpdateValiable(freeWarID,startTime);
			}
			
			offsetIndex += ibuffer.Length();
			length -= ibuffer.Length();
			
		}
		// length has been counted down by this point, so the logged value is what remains after
		// parsing, 0 when the records fill the buffer exactly.
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("ParseFreeWarBasicInfo buffer length: " + length);
		}
	}

	public void OnArrivedFreeWarUserInfo(int length, byte[] buffer)
	{
		int offsetIndex = 0;
		while (length > 0)
		{
			DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(buffer, offsetIndex);

			// Each record is nine varints in this order: war number, AID, points, wins, losses,
			// rank, level, guild id, country id. All but the first two are cast to int, which
			// drops any high bits.
			CSRankManager.FreeWarOneUserInfo userinfo = new CSRankManager.FreeWarOneUserInfo();
			userinfo.number = ibuffer.ReadVarint64();
			userinfo.aid = ibuffer.ReadVarint64();
			userinfo.gainpoint = (int)ibuffer.ReadVarint64();
			userinfo.wincount = (int)ibuffer.ReadVarint64();
			userinfo.losecount = (int)ibuffer.ReadVarint64();
			userinfo.order = (int)ibuffer.ReadVarint64();
			userinfo.level = (int)ibuffer.ReadVarint64();
			userinfo.guildEID = (int)ibuffer.ReadVarint64();
			userinfo.countryid = (int)ibuffer.ReadVarint64();
		
			// A user record is attached only when its war's basic info is already cached;
			// otherwise it is parsed and discarded, but the offset still advances.
			CSRankManager.FreeWarBasicInfo _basicinfo = GetFreeWarBasicInfo(userinfo.number);
			if(_basicinfo != null)
			{
				_basicinfo.AddFreeWarOneUserInfo(userinfo);
			}

			offsetIndex += ibuffer.Length();
			length -= ibuffer.Length();
		}
	}


	//分享的战争

	public void OnArrivedSharedFreeWarUserInfo(int length, byte[] buffer)
	{		
		int offsetIndex = 0;
		while (length > 0)
		{
			DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(buffer, offsetIndex);
			
			CSRankManager.FreeWarOneUserInfo userinfo = new CSRankManager.FreeWarOneUserInfo();
			// Shared records use a different field order and add server id, start time and a name:
			// rank, AID, server id, wins, losses, points, war number, start time, then a Unicode
			// string.
			userinfo.order = (int)ibuffer.ReadVarint64();
			userinfo.aid = ibuffer.ReadVarint64();
			userinfo.serverID = ibuffer.ReadVarint64();
			userinfo.wincount = (int)ibuffer.ReadVarint64();
			userinfo.losecount = (int)ibuffer.ReadVarint64();
			userinfo.gainpoint = (int)ibuffer.ReadVarint64();
			userinfo.number = ibuffer.ReadVarint64();
			long key = userinfo.number;
			long _startTime = ibuffer.ReadVarint64();
			userinfo.name = ibuffer.ReadUnicodeString();

			// Creates or refreshes the war entry from each user record, so a shared war needs no
			// separate basic-info packet.
			if (!m_shareFreeWarBasicInfoDic.ContainsKey(key))
			{
				m_shareFreeWarBasicInfoDic.Add(key, new CSRankManager.FreeWarBasicInfo(key,_startTime));
			}else{
				m_shareFreeWarBasicInfoDic[key].UpdateValiable(key,_startTime);
			}

			// This lookup always finds the entry created or updated just above.
			CSRankManager.FreeWarBasicInfo _basicinfo = GetShareFreeWarBasicInfo(key);
			if(_basicinfo != null)
			{
				_basicinfo.AddFreeWarOneUserInfo(userinfo);
			}
			
			offsetIndex += ibuffer.Length();
			length -= ibuffer.Length();
		}
	}

	/// <summary>
	/// Returns null when no basic-info record for that war number has arrived.
	/// </summary>
	public FreeWarBasicInfo GetFreeWarBasicInfo(long number)
	{
		if(m_freeWarBasicInfoDic.ContainsKey(number))
		{
			return m_freeWarBasicInfoDic[number];
		}else{
			return null;
		}
	}

	/// <summary>
	/// Copies the keys, sorts them ascending and reverses, so index 0 holds the largest number;
	/// keys {3, 7, 5} give 7. Returns 0 when no war is cached.
	/// </summary>
	public long GetLatestFreeWarBasicNumber()
	{
		if(m_freeWarBasicInfoDic.Count > 0)
		{
			System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>(m_freeWarBasicInfoDic.Keys);
			list.Sort();
			list.Reverse();
			return list[0];
		}else{
			return 0;
		}
	}

	/// <summary>
	/// Goes through the singleton's cached war and returns null if either the war or the player is
	/// unknown.
	/// </summary>
	public CSRankManager.FreeWarOneUserInfo GetFreeWarOneUserInfo(long a_FreeWarID, long a_UserAID)
	{
		CSRankManager.FreeWarOneUserInfo _userinfo = null;
		CSRankManager.FreeWarBasicInfo _basicinfo = CSRankManager.Instance.GetFreeWarBasicInfo(a_FreeWarID);
		if(_basicinfo != null)
		{
			_userinfo = _basicinfo.GetFreeWarOneUserInfo(a_UserAID);
		}
		return _userinfo;
	}

	//分享的战争

	public void ClearShareFreeWarInfo()
	{
		// Each war's user dictionary and flag are cleared before the outer dictionary drops them,
		// so a FreeWarBasicInfo still referenced elsewhere is left empty too.
		foreach(CSRankManager.FreeWarBasicInfo a in m_shareFreeWarBasicInfoDic.Values)
		{
			a.Clear();
		}
		m_shareFreeWarBasicInfoDic.Clear();
	}
	
	public CSRankManager.FreeWarBasicInfo GetShareFreeWarBasicInfo(long number)
	{
		// Looks only in the shared-war dictionary; the regular free-war cache is separate.
		if(m_shareFreeWarBasicInfoDic.ContainsKey(number))
		{
			return m_shareFreeWarBasicInfoDic[number];
		}else{
			return null;
		}
	}
	
	public long GetLatestShareFreeWarBasicNumber()
	{
		if(m_shareFreeWarBasicInfoDic.Count > 0)
		{
			// Same largest-key selection as GetLatestFreeWarBasicNumber, applied to shared wars.
			System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>(m_shareFreeWarBasicInfoDic.Keys);
			list.Sort();
			list.Reverse();
			return list[0];
		}else{
			return 0;
		}
	}

	public CSRankManager.FreeWarOneUserInfo GetShareFreeWarOneUserInfo(long a_FreeWarID, long a_UserAID)
	{
		CSRankManager.FreeWarOneUserInfo _userinfo = null;
		CSRankManager.FreeWarBasicInfo _basicinfo = CSRankManager.Instance.GetShareFreeWarBasicInfo(a_FreeWarID);
		if(_basicinfo != null)
		{
			_userinfo = _basicinfo.GetFreeWarOneUserInfo(a_UserAID);
		}
		return _userinfo;
	}

    //混沌戰爭玩家排行榜更新
    public void OnReciveChaosPlayerRankList(int length, byte[] buffer)
    {
        // Merges varint pairs (AID, points) into the player dictionary. RequestChaosRankList
        // clears it before asking, so a reply normally starts from empty; a repeated AID keeps the
        // later points.
        UnityEngine.Debug.Log("OnReciveChaosPlayerRankList");
        int offsetIndex = 0;
        while (length > 0)
        {
            DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(buffer, offsetIndex);

            long aid = ibuffer.ReadVarint64();
            int point = ibuffer.ReadVarint32();

            if (m_chaosPlayerRankList.ContainsKey(aid))
            {
                m_chaosPlayerRankList[aid] = point;
            }
            else
            {
                m_chaosPlayerRankList.Add(aid, point);
            }
            offsetIndex += ibuffer.Length();
            length -= ibuffer.Length();
        }
    }

    //混沌戰爭公會排行榜更新
    public void OnReciveChaosGuildRankList(int length, byte[] buffer)
    {
        // Same pair layout and merge rule as the player list, keyed by guild id.
        UnityEngine.Debug.Log("OnReciveChaosGuildRankList");
        int offsetIndex = 0;
        while (length > 0)
        {
            DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(buffer, offsetIndex);

            long guildID = ibuffer.ReadVarint64();
            int point = ibuffer.ReadVarint32();

            if (m_chaosGuildRankList.ContainsKey(guildID))
            {
                m_chaosGuildRankList[guildID] = point;
            }
            else
            {
                m_chaosGuildRankList.Add(guildID, point);
            }
            offsetIndex += ibuffer.Length();
            length -= ibuffer.Length();
        }
    }

    public void RequestACCRankList()
    {
        // Sends the fame request command with zero length and no buffer.
        CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.REQUESTACCFAMERK, 0, null);
    }
    //發送訊息索取混沌戰爭排行榜資料
    public void RequestChaosRankList()
    {
        UnityEngine.Debug.Log("RequestChaosRankList");
        // Both chaos dictionaries are emptied before sending, so until the replies arrive the
        // getters return empty lists and ErrorValue.
        m_chaosPlayerRankList.Clear();
        m_chaosGuildRankList.Clear();

        // A PACKETSIZE_64 buffer is wrapped in an output buffer, and that output buffer's Length()
        // is sent as the payload length; nothing is written to it here.
        byte[] content = new byte[LanvoTra.VarParser.PACKETSIZE_64];
        DralaTec.COutputBuffer obuffer = new DralaTec.COutputBuffer(content);

        CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.REQUESTCHAOSRANKLIST,
         obuffer.Length(), content);
    }
    //取得混沌戰爭個人排行榜
    public System.Collections.Generic.List<long> GetChaosPlayerRankList()
    {
        // Returns keys in dictionary enumeration order; this method does not sort by points.
        return new System.Collections.Generic.List<long>(m_chaosPlayerRankList.Keys);
    }
    //取得混沌戰爭公會排行榜
    public System.Collections.Generic.List<long> GetChaosGuildRankList()
    {
        return new System.Collections.Generic.List<long>(m_chaosGuildRankList.Keys);
    }

    //取得混沌戰爭活動點數
    public long GetChaosPlayerPoint(long userAID)
    {
        if (m_chaosPlayerRankList.ContainsKey(userAID))
        {
            return m_chaosPlayerRankList[userAID];
        }
        // GlobalVar.ErrorValue marks an id absent from the cached list.
        return GlobalVar.ErrorValue;
    }
    
    //取得混沌戰爭軍團點數
    public long GetChaosGuildPoint(long guildID)
    {
        if (m_chaosGuildRankList.ContainsKey(guildID))
        {
            return m_chaosGuildRankList[guildID];
        }
        return GlobalVar.ErrorValue;
    }

    //混沌戰爭個人排行榜(aid)
    public long GetUserIDByChaosRank(int index)
    {
        // index is 0-based into the same key order that GetChaosPlayerRankList returns; an index
        // at or past Count gives ErrorValue. The key list is rebuilt on every call.
        if (m_chaosPlayerRankList.Count > index)
        {
            return new System.Collections.Generic.List<long>(m_chaosPlayerRankList.Keys)[index];
        }
        return GlobalVar.ErrorValue;
    }
    //混沌戰爭軍團排行榜(guildID)
    public long GetGuildIDByChaosRank(int index)
    {
        // Same positional lookup as GetUserIDByChaosRank, over guild ids.
        if (m_chaosGuildRankList.Count > index)
        {
            return new System.Collections.Generic.List<long>(m_chaosGuildRankList.Keys)[index];
        }
        return GlobalVar.ErrorValue;
    }

    public void ResetActivityRank()
    {
        // Clears all three activity dictionaries through the same type switch used everywhere
        // else.
        System.Collections.Generic.Dictionary<long, ActivityRank_INFO> dic = GetActivityRankDic(LanvoTra.ActionPointType.AdventureAP);
        dic.Clear();
        dic = GetActivityRankDic(LanvoTra.ActionPointType.PVPAP);
        dic.Clear();
        dic = GetActivityRankDic(LanvoTra.ActionPointType.GrowthAP);
        dic.Clear();
    }
    public void ResetActivityRank(LanvoTra.ActionPointType type)
    {
        System.Collections.Generic.Dictionary<long, ActivityRank_INFO> dic = GetActivityRankDic(type);
        // Unknown types map to null and are ignored.
        if (dic != null) dic.Clear();
    }


    // rank is update from 1.
    public void OnArrivedActivityRankInfo(int a_Length, byte[] a_Buffer, LanvoTra.ActionPointType type)
    {
        // Unknown types return before any of the buffer is read.
        System.Collections.Generic.Dictionary<long, ActivityRank_INFO> dic = GetActivityRankDic(type);
        if (dic == null) return;

        int startIdx = 0;
        DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(a_Buffer, startIdx);
        // The header holds an update index and a record count, and the count, not the byte length,
        // ends the loop below. The whole buffer is read through this single reader.
        long rankUpdateIndex = ibuffer.ReadVarint64();
        long count = ibuffer.ReadVarint64();

        for (int ii = 0; ii < count; ii++)
        {
            // Each record is AID, server id, points and order, then a Unicode name. A repeat AID
            // replaces the whole object, unlike the fame and justice merges that update in place.
            ActivityRank_INFO info = new ActivityRank_INFO();
            info.AID = ibuffer.ReadVarint64();
            info.ServerID = ibuffer.ReadVarint64();
            info.Point = ibuffer.ReadVarint64();
            info.Order = ibuffer.ReadVarint64();

            info.UserName = ibuffer.ReadUnicodeString();

            if (dic.ContainsKey(info.AID))
            {
                dic[info.AID] = info;
            }
            else
            {
                dic.Add(info.AID, info);
            }
        }
    }

    /// <summary>
    /// type must be one of the three activity types; returns null when the player has no entry.
    /// </summary>
    public ActivityRank_INFO GetActivityRankInfo(long userAID, LanvoTra.ActionPointType type)
    {
        ActivityRank_INFO info = null;
        System.Collections.Generic.Dictionary<long, ActivityRank_INFO> dic = GetActivityRankDic(type);
        if (dic.ContainsKey(userAID))
        {
            info = dic[userAID];
        }
        return info;
    }

    /// <summary>
    /// Maps AdventureAP, PVPAP and GrowthAP to their dictionaries and any other value to null;
    /// callers that skip the null check need one of those three.
    /// </summary>
    public System.Collections.Generic.Dictionary<long, ActivityRank_INFO> GetActivityRankDic(LanvoTra.ActionPointType type)
    {
        if (type == LanvoTra.ActionPointType.AdventureAP)
        {
            return _advantureRankDic;
        }
        else if (type == LanvoTra.ActionPointType.PVPAP)
        {
            return _pkRankDic;
        }
        else if (type == LanvoTra.ActionPointType.GrowthAP)
        {
            return _growthRankDic;
        }
        return null;
    }

    /// <summary>
    /// Looks up the local player's AID and returns that player's server Order, or -1 when the
    /// player is not in the list.
    /// </summary>
    public long GetActMyRank(LanvoTra.ActionPointType type)
    {
        long rank = -1;
        long userAID = CSPlayer.Instance.GetMyAID();
        System.Collections.Generic.Dictionary<long, ActivityRank_INFO> dic = GetActivityRankDic(type);
        if (dic.ContainsKey(userAID))
        {
            rank = dic[userAID].Order;
        }
        return rank;
    }

    /// <summary>
    /// Sorted on Order with the same Sort flags as the PVP list; returns AIDs.
    /// </summary>
    public System.Collections.Generic.List<long> GetActivityRankList(LanvoTra.ActionPointType type)
    {
        System.Collections.Generic.List<long> userAIDs = new System.Collections.Generic.List<long>();
        System.Collections.Generic.Dictionary<long, ActivityRank_INFO> dic = GetActivityRankDic(type);
        LanvoTra.StructSort sort = new LanvoTra.StructSort();

        foreach (ActivityRank_INFO info in dic.Values)
        {
            sort.AddData(info.AID, info.Order, 0, 0);
        }
        sort.Sort(true, true, true);

        for (int i = 0; i < sort.GetSize(); i++)
        {
            LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
            sort.GetData(i, ref info);
            userAIDs.Add(info.KeyValue);
        }
        sort.Reset();
        return userAIDs;
    }


	public void ResetManToMan()
	{
		// Clears the duel ranking and both histories together, which resets the positional history
		// keys before the next packets.
		_mantomanRankDic.Clear();
		_mantomanAttackDic.Clear();
		_mantomanDefenseDic.Clear();
	}



	/// <summary>
	/// Sorts on the server Order and returns AIDs.
	/// </summary>
	public System.Collections.Generic.List<long> GetManToManRankList()
	{
		LanvoTra.StructSort sort = new LanvoTra.StructSort();
		
		foreach (ManToManRank_INFO info in _mantomanRankDic.Values)
		{
			sort.AddData(info.AID, info.Order, 0, 0);
		}
		sort.Sort(true, false, false);
		
		System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
		
		for (int i = 0; i < sort.GetSize(); i++)
		{
			LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
			sort.GetData(i, ref info);
			list.Add(info.KeyValue);
		}
		sort.Reset();
		return list;
	}

	public ManToManRank_INFO GetManToManRankInfo(long AID) 
	{
		if (_mantomanRankDic.ContainsKey(AID))
		{
			ManToManRank_INFO info = _mantomanRankDic[AID];
			return info;
		}
		return null;
	}

	public System.Collections.Generic.List<long> GetManToManAttackList()
	{
		LanvoTra.StructSort sort = new LanvoTra.StructSort();


		// Sort keys are history indexes, not AIDs, ordered by Time; pass each returned value to
		// GetManToManAttackInfo.
		foreach (System.Collections.Generic.KeyValuePair<long, ManToManHistory_INFO> pair in _mantomanAttackDic)
		{
			long index = pair.Key;
			ManToManHistory_INFO info = pair.Value;
			sort.AddData(index, info.Time, 0, 0);
		}
		sort.Sort(false, false, false);

		System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
		
		for (int i = 0; i < sort.GetSize(); i++)
		{
			LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
			sort.GetData(i, ref info);
			list.Add(info.KeyValue);
		}
		sort.Reset();
		return list;
	}
	
	/// <summary>
	/// index is the positional key from the last attack packet, not an AID.
	/// </summary>
	public ManToManHistory_INFO GetManToManAttackInfo(long index) 
	{
		if (_mantomanAttackDic.ContainsKey(index))
		{
			ManToManHistory_INFO info = _mantomanAttackDic[index];
			return info;
		}
		return null;
	}


	
	public System.Collections.Generic.List<long> GetManToManDefenseList()
	{
		LanvoTra.StructSort sort = new LanvoTra.StructSort();
		
		
		foreach (System.Collections.Generic.KeyValuePair<long, ManToManHistory_INFO> pair in _mantomanDefenseDic)
		{
			long index = pair.Key;
			ManToManHistory_INFO info = pair.Value;
			sort.AddData(index, info.Time, 0, 0);
		}
		sort.Sort(false, false, false);
		
		System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
		
		for (int i = 0; i < sort.GetSize(); i++)
		{
			LanvoTra.LongSortingData info = new LanvoTra.LongSortingData();
			sort.GetData(i, ref info);
			list.Add(info.KeyValue);
		}
		sort.Reset();
		return list;
	}
	
	public ManToManHistory_INFO GetManToManDefenseInfo(long index) 
	{
		if (_mantomanDefenseDic.ContainsKey(index))
		{
			ManToManHistory_INFO info = _mantomanDefenseDic[index];
			return info;
		}
		return null;
	}



	public void OnArrivedManToManRankList(int a_Length, byte[] a_Buffer)
	{
		int startIdx = 0;
		int length = a_Length;
		DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(a_Buffer, startIdx);

		while(length > 0)
		{
			// Opens a new reader per record at startIdx, and its Length() advances startIdx and
			// reduces length. Each record is three varints: AID, order, points. A repeat AID
			// replaces the object.
			ibuffer = new DralaTec.CInputBuffer(a_Buffer, startIdx);

			CSRankManager.ManToManRank_INFO info = new CSRankManager.ManToManRank_INFO();
			info.AID = ibuffer.ReadVarint64();
			info.Order = ibuffer.ReadVarint64();
			info.Point = ibuffer.ReadVarint64();
			if (_mantomanRankDic.ContainsKey(info.AID))
			{
				_mantomanRankDic[info.AID] = info;
			}
			else
			{
				_mantomanRankDic.Add(info.AID, info);
			}
			startIdx += ibuffer.Length();
			length -= ibuffer.Length();
		}

	}

	public void OnArrivedManToManAttackList(int a_Length, byte[] a_Buffer)
	{
		int startIdx = 0;
		int length = a_Length;
		DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(a_Buffer, startIdx);
		
		// index restarts at 0 on every packet and overwrites entries by position. If an earlier
		// packet held 5 records and this one holds 3, keys 3 and 4 keep the old records unless
		// ResetManToMan ran first.
		long index = 0;
		while(length > 0)
		{
			ibuffer = new DralaTec.CInputBuffer(a_Buffer, startIdx);
			
			CSRankManager.ManToManHistory_INFO info = new CSRankManager.ManToManHistory_INFO();
			// Each record is four varints: AID, win value, gained points, time.
			info.AID = ibuffer.ReadVarint64();
			info.Win = ibuffer.ReadVarint64();
			info.GainPoint = ibuffer.ReadVarint64();
			info.Time = ibuffer.ReadVarint64();
			if (_mantomanAttackDic.ContainsKey(index))
			{
				_mantomanAttackDic[index] = info;
			}
			else
			{
				_mantomanAttackDic.Add(index, info);
			}
			index ++;
			startIdx += ibuffer.Length();
			length -= ibuffer.Length();
		}
		
	}

	public void OnArrivedManToManDefenseList(int a_Length, byte[] a_Buffer)
	{
		int startIdx = 0;
		int length = a_Length;
		DralaTec.CInputBuffer ibuffer = new DralaTec.CInputBuffer(a_Buffer, startIdx);
		
		// Defense history uses the same positional keys and record layout as the attack list.
		long index = 0;
		while(length > 0)
		{
			ibuffer = new DralaTec.CInputBuffer(a_Buffer, startIdx);
			
			CSRankManager.ManToManHistory_INFO info = new CSRankManager.ManToManHistory_INFO();
			info.AID = ibuffer.ReadVarint64();
			info.Win = ibuffer.ReadVarint64();
			info.GainPoint = ibuffer.ReadVarint64();
			info.Time = ibuffer.ReadVarint64();
			if (_mantomanDefenseDic.ContainsKey(index))
			{
				_mantomanDefenseDic[index] = info;
			}
			else
			{
				_mantomanDefenseDic.Add(index, info);
			}
			index ++;
			startIdx += ibuffer.Length();
			length -= ibuffer.Length();
		}
		
	}


    /// <summary>
    /// Mutable record stored by AID in FameRankList; AddFameRank copies ACC_Fame and Order into an
    /// existing instance.
    /// </summary>
    public class FameRank_INFO
    {
        private long _aid;
        private long _acc_fame;
        private long _order;

        public FameRank_INFO()
        {
            AID = 0;
            ACC_Fame = 0;
            Order = 0;
        }

        public long AID {
            set { _aid = value; }
            get { return _aid; }
        }
        public long ACC_Fame {
            set { _acc_fame = value; }
            get { return _acc_fame; }
        }
		public long Order {
			set { _order = value; }
			get { return _order; }
		}
    }

    public class JusticeRank_INFO
    {
        private long _aid;
        private long _acc_justice;
        private long _order;

		public JusticeRank_INFO()
		{
			AID = 0;
			ACC_Justice = 0;
			Order = 0;
		}

        public long AID {
            set { _aid = value; }
            get { return _aid; }
        }
        public long ACC_Justice {
            set { _acc_justice = value; }
            get { return _acc_justice; }
        }
		public long Order {
			set { _order = value; }
			get { return _order; }
		}
    }

    public class PVPRank_INFO
    {
        private long _aid;
        private long _acc_rp;
        private long _order;

        public PVPRank_INFO()
        {
            AID = 0;
            ACC_RP = 0;
            Order = 0;
        }

        public long AID {
            set { _aid = value; }
            get { return _aid; }
        }
        public long ACC_RP {
            set { _acc_rp = value; }
            get { return _acc_rp; }
        }
		public long Order {
			set { _order = value; }
			get { return _order; }
		}
    }

    /// <summary>
    /// Holds one dungeon's records, keyed in PDunRankList by DunOID; CheckNewRecordDunWeekBestRank
    /// compares against Best.
    /// </summary>
    public class PDunRank_INFO
    {
        private long _dunOID;
        private long _weekBest;
        private long _best;

        public PDunRank_INFO()
        {
            DunOID = 0;
            WeekBest = 0;
            Best = 0;
        }
        public long DunOID {
            set { _dunOID = value; }
            get { return _dunOID; }
        }
        public long WeekBest {
            set { _weekBest = value; }
            get { return _weekBest; }
        }
        public long Best {
            set { _best = value; }
            get { return _best; }
        }
    }

    /// <summary>
    /// Holds one player's weekly time on one dungeon; a player can have several across dungeons.
    /// </summary>
    public class PDunWeekRank_INFO
    {
        private long _aid;
        private long _time;
        private long _dunOID;
        private long _level;

        public PDunWeekRank_INFO()
        {
            AID = 0;
            Time = 0;
            DunOID = 0;
            Level = 0;
        }

        public long AID {
            set { _aid = value; }
            get { return _aid; }
        }
        public long Time {
            set { _time = value; }
            get { return _time; }
        }
        public long DunOID {
            set { _dunOID = value; }
            get { return _dunOID; }
        }
        public long Level {
            set { _level = value; }
            get { return _level; }
        }
    }

    public class GDungeonRank_INFO
    {
        private long _aID;
        private long _maxFloor;
        private long _exp;
        public GDungeonRank_INFO()
        {
            AID = 0;
            MaxFloor = 0;
            Exp = 0;
        }

        public long AID {
            set { _aID = value; }
            get { return _aID; }
        }
        public long MaxFloor {
            set { _maxFloor = value; }
            get { return _maxFloor; }
        }
        public long Exp {
            set { _exp = value; }
            get { return _exp; }
        }

    }

	public class WeekFameRank_INFO
	{
		private long _aid;
		private long _acc_fame;
		private long _order;
		
		public WeekFameRank_INFO()
		{
			AID = 0;
			ACC_Fame = 0;
			Order = 0;
		}
		
		public long AID {
			set { _aid = value; }
			get { return _aid; }
		}
		public long ACC_Fame {
			set { _acc_fame = value; }
			get { return _acc_fame; }
		}
		public long Order {
			set { _order = value; }
			get { return _order; }
		}
	}

	public class WeekJusticeRank_INFO
	{
		private long _aid;
		private long _acc_justice;
		private long _order;
		
		public WeekJusticeRank_INFO()
		{
			AID = 0;
			ACC_Justice = 0;
			Order = 0;
		}
		
		public long AID {
			set { _aid = value; }
			get { return _aid; }
		}
		public long ACC_Justice {
			set { _acc_justice = value; }
			get { return _acc_justice; }
		}
		public long Order {
			set { _order = value; }
			get { return _order; }
		}
	}


    /// <summary>
    /// UserName starts null and is set from the packet's Unicode string.
    /// </summary>
    public class ActivityRank_INFO
    {
        private long _aid;
        private long _serverID;
        private string _userName;
        private long _order;
        private long _point;

        public ActivityRank_INFO()
        {
            AID = 0;
            ServerID = 0;
            Point = 0;
            Order = 0;
            UserName = null;
        }

        public long AID
        {
            set { _aid = value; }
            get { return _aid; }
        }
        public long ServerID
        {
            set { _serverID = value; }
            get { return _serverID; }
        }

        public string UserName
        {
            set { _userName = value; }
            get { return _userName; }
        }
        public long Order
        {
            set { _order = value; }
            get { return _order; }
        }
        public long Point
        {
            set { _point = value; }
            get { return _point; }
        }

    }


	public class ManToManRank_INFO
	{
		private long _aid;
		private long _order;
		private long _point;

		public ManToManRank_INFO()
		{
			AID = 0;
			Order = 0;
			Point = 0;
		}
		
		public long AID {
			set { _aid = value; }
			get { return _aid; }
		}
		public long Order {
			set { _order = value; }
			get { return _order; }
		}
		public long Point {
			set { _point = value; }
			get { return _point; }
		}
	}

	/// <summary>
	/// Win is stored as read from a varint; the code does not restrict it to 0 or 1.
	/// </summary>
	public class ManToManHistory_INFO
	{
		private long _aid;
		private long _win;
		private long _gainPoint;
		private long _time;

		public ManToManHistory_INFO()
		{
			AID = 0;
			Win = 0;
			GainPoint = 0;
			Time = 0;
		}
		
		public long AID {
			set { _aid = value; }
			get { return _aid; }
		}
		public long Win {
			set { _win = value; }
			get { return _win; }
		}
		public long GainPoint {
			set { _gainPoint = value; }
			get { return _gainPoint; }
		}
		public long Time {
			set { _time = value; }
			get { return _time; }
		}
	}

	/// <summary>
	/// Summarizes one free war and holds its per-player results. IsfreeWarOneUserInfo becomes true
	/// after the first AddFreeWarOneUserInfo and false again after Clear; UpdateValiable changes
	/// number and start time without touching the players.
	/// </summary>
	public class FreeWarBasicInfo{
		
		public long number;
		public long startTime;
		private bool _isfreeWarOneUserInfo;
		
		public FreeWarBasicInfo(long num,long time)
		{
			this.number = num;
			this.startTime = time;
		}
		
		public bool IsfreeWarOneUserInfo
		{
			get{ return _isfreeWarOneUserInfo ;}
		}
		
		public void UpdateValiable(long num,long time)
		{
			this.number = num;
			this.startTime = time;
		}
		public void Clear()
		{
			_isfreeWarOneUserInfo = false;
			m_freeWarOneUserInfoDic.Clear();
		}
		public void AddFreeWarOneUserInfo(CSRankManager.FreeWarOneUserInfo oneuserinfo)
		{
			
			// A repeat AID copies the new values into the stored object, so callers holding the
			// earlier instance see the update.
			if (!m_freeWarOneUserInfoDic.ContainsKey(oneuserinfo.aid))
			{
				m_freeWarOneUserInfoDic.Add(oneuserinfo.aid, oneuserinfo);
			}
			else
			{
				m_freeWarOneUserInfoDic[oneuserinfo.aid].UpdateFreeWarOneUserInfo(oneuserinfo);
			}
			_isfreeWarOneUserInfo = true;
		}
		
		private System.Collections.Generic.Dictionary<long,FreeWarOneUserInfo> m_freeWarOneUserInfoDic = new System.Collections.Generic.Dictionary<long, FreeWarOneUserInfo>();
		
		public CSRankManager.FreeWarOneUserInfo GetFreeWarOneUserInfo(long aid)
		{ 
			if (m_freeWarOneUserInfoDic.ContainsKey(aid))
			{
				return m_freeWarOneUserInfoDic[aid];
			}else{
				return null;
			}
		}

		public System.Collections.Generic.List<long> GetFreeWarOneUserAIDList(int limtCout)
		{
			System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
			
			int count = 0;
			// LINQ orderby sorts ascending on order and keeps ties in dictionary order, and the
			// loop takes at most limtCout AIDs. Orders 3, 1, 2 with limtCout 2 give the AIDs with
			// order 1 then 2; limtCout of 0 or less gives an empty list.
			var keys = from pair in m_freeWarOneUserInfoDic orderby pair.Value.order select pair;
			foreach(var pair in keys)
			{
				if(count >= limtCout)
				{
					break;
				}

				list.Add(pair.Key);
				count++;
			}
			
			return list;
		}

	}


	/// <summary>
	/// Both free-war parsers fill this type. serverID and name come only from shared records;
	/// level, guild id and country id come only from regular ones, so the others stay at their
	/// defaults.
	/// </summary>
	public class FreeWarOneUserInfo{
		
		public long number;
		public long aid;
		public long serverID;
		public int gainpoint;
		public int wincount;
		public int losecount;
		
		public int order;
		public int level;
		public long guildEID;
		public int countryid;
		public string name;
		
		public FreeWarOneUserInfo()
		{
			
		}
		/// <summary>
		/// Copies every field, including number and aid, from info into this instance.
		/// </summary>
		public void UpdateFreeWarOneUserInfo(CSRankManager.FreeWarOneUserInfo info)
		{
			this.number = info.number;
			this.aid = info.aid;
			
			this.serverID = info.serverID;
			this.gainpoint = info.gainpoint;
			this.wincount = info.wincount;
			this.losecount = info.losecount;
			
			this.order = info.order;
			this.level = info.level;
			this.guildEID = info.guildEID;
			this.countryid = info.countryid;
			this.name = info.name;
		}
		
	}

}
