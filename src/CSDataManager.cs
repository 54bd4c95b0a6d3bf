/*
 * Builds and serves two id-keyed caches of buff data. CSCMDSetBufInfo turns the CommanderSetInfo
 * table into a map from each commander id to the set ids that list it, and fills it during its
 * first Instance access. CSGMBuffReserve holds GMBuff objects by buff id and creates them only
 * when callers ask.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSCMDSetBufInfo
{
    /// <summary>
    /// Keys are commander ids as boxed longs; values are List&lt;long&gt; of set ids built by
    /// AddCMDBuf.
    /// </summary>
    private Hashtable m_CmdSetBuf = new Hashtable();

    private bool IsInit = false;
    private static CSCMDSetBufInfo instance = null;

    public CSCMDSetBufInfo() { }
    public static CSCMDSetBufInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSCMDSetBufInfo();
                // Init runs inside the getter, so the table is already loaded when any caller
                // first reads Instance.
                instance.Init();
            }
            return instance;
        }
    }
    public void Init()
    {
        // The IsInit guard turns later Init calls into no-ops, so rows are never added twice.
        if (!IsInit)
        {
            IsInit = true;
            LoadData();
        }
    }
    public List<long> GetCMDSetBufList(long OriginCMDID)
    {
        // The incoming id is first mapped through the CMD_FORM_ID column of CommanderTID, and that
        // result is the lookup key. The cached list object itself is returned, or null when no set
        // names that id.
        long CMDID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", OriginCMDID);
        if(m_CmdSetBuf.Contains(CMDID))
            return (List<long>)m_CmdSetBuf[CMDID];
        return null;
    }
    private void AddCMDBuf(long OriginCMDID, long BufSetID)
    {
        // A commander found in several rows, or twice in one row, gets one entry per occurrence,
        // appended in key-list order.
        if (m_CmdSetBuf.Contains(OriginCMDID))
            ((List<long>)m_CmdSetBuf[OriginCMDID]).Add(BufSetID);
        else
        {
            List<long> TmpList = new List<long>();
            TmpList.Add(BufSetID);
            m_CmdSetBuf[OriginCMDID] = TmpList;
        }
    }
    private void LoadData()
    {
        int BufNum = 6;
        string ColumnName = "CSI_CMD";
        CSVStream TmpCSI = CSVDataParser.Instance.GetCSVTable("CommanderSetInfo");
        List<string> KeyList = TmpCSI.GetKeyList();
        for (int i = 0, icount = KeyList.Count; i < icount; ++i)
        {
            string key = KeyList[i];
            long CSI_ID = CSVStream.GetInt(key);
            // Reads CSI_CMD1 through CSI_CMD6. A row whose key gives 301, with CSI_CMD1 = 1001 and
            // the rest 0, adds 301 to the list for 1001.
            for (int n = 1; n <= BufNum; n++)
            {
                long CmdID = TmpCSI.GetIntData(key, ColumnName + n.ToString());
                if (CmdID  > 0)
                    AddCMDBuf(CmdID, CSI_ID);
            }
        }
        KeyList = null;
        TmpCSI = null;
    }
}

public class CSGMBuffReserve
{
    private static CSGMBuffReserve instance = null;
    private Dictionary<long, GMBuff> m_GMBuffData = new Dictionary<long, GMBuff>();

    public CSGMBuffReserve()
    {
    }
    public static CSGMBuffReserve Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSGMBuffReserve();
            }
            return instance;
        }
    }
    public GMBuff GetNewGMBuff(long BuffID, out bool IsNew)
    {
        // A known id returns the stored object with IsNew false. Otherwise an empty GMBuff is
        // stored and IsNew is true, so the caller knows to fill it.
        if (m_GMBuffData.ContainsKey(BuffID))
        {
            IsNew = false;
            return m_GMBuffData[BuffID];
        }
        GMBuff NewGMBuff = new GMBuff();
        m_GMBuffData.Add(BuffID, NewGMBuff);
        IsNew = true;
        return NewGMBuff;
    }
    public GMBuff GetGMBuff(long BuffID)
    {
        if (m_GMBuffData.ContainsKey(BuffID))
            return m_GMBuffData[BuffID];
        return null;
    }
    public List<long> GetGMBuffIDList()
    {
        List<long> gmBuffIDList = new List<long>();
        Dictionary<long, GMBuff>.Enumerator enumerator = m_GMBuffData.GetEnumerator();
        // An id is returned only when its GMBuff is non-null, variable 12103 is above 0 and its
        // GMBUFF_SHOW column is 1. The order follows dictionary enumeration.
        while (enumerator.MoveNext())
        {
            GMBuff gmBuff = enumerator.Current.Value;
            if (gmBuff != null)
            {
                long buffTime = gmBuff.GetVarValue(12103); //buff时间
                if (buffTime > 0)
                {
                    long isShow = CSVDataParser.Instance.GetCSVIntData("GMBuff", "GMBUFF_SHOW", enumerator.Current.Key);
                    if(isShow == 1)
                        gmBuffIDList.Add(enumerator.Current.Key);
                }
            }
        }
        return gmBuffIDList;
    }
}
public class GMBuff : InventoryBase
{
    public GMBuff()
    { }

    public override void Update(long var, long Val, out bool IsNew)
    {
        base.Update(var, Val, out IsNew);
    }

    public override void UpdateDataPair(List<VarDataPair> DataList)
    {
        base.UpdateDataPair(DataList);
    }
}
