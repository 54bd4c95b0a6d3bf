/*
 * Keeps the daily supply slots for two categories, rows of type 1 and type 2 in the StipendTech
 * CSV table. Init must run first: it clears all tables, seeds 30 slots per category with 0, and
 * then LoadData maps each row's buff id to its stipend id and fills the starting slot values.
 * UpdateStipendByBuffID and ResetStipendByBuffID later turn a buff id back into a stipend id and
 * rewrite the slot at that row's image position. The counts returned by the getters are cached
 * sums of each slot value's last decimal digit, so UpdateUsingStipendCount must be called after
 * slot changes to refresh them.
 */
using System.Collections;
using UnityEngine;

//-----------------------------------------------------
// 일일보급에 대한 데이터 >> DB 의 다운 패킷이랑 전혀 상관 없음
// 해당 일일보급을 UI에 보여줄지에 대한 내용이 없기 때문에 추가함
//-----------------------------------------------------

public class CSStipendInfo
{
    static private CSStipendInfo instance;

    // PlayerBuff 관계
    Hashtable m_AffairsBuf = new Hashtable();
    Hashtable m_BattleBuf = new Hashtable();

    // 버프 표시 순서
    Hashtable AffairStipendList = new Hashtable();
    Hashtable BattleStipendList = new Hashtable();

    /// <summary>
    /// Slot count per category; Init creates slot keys 0 through 29.
    /// </summary>
    readonly int MaxStipendCount = 30;

    // 일일보급 체크 횟수
    long ACCUsingAffairCount = 0;
    long ACCUsingBattleCount = 0;

    public CSStipendInfo()
    {
    }

    public static CSStipendInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSStipendInfo();
            }
            return instance;
        }
    }

    public void Init()
    {
        m_AffairsBuf.Clear();
        AffairStipendList.Clear();

        m_BattleBuf.Clear();
        BattleStipendList.Clear();

        for (int i = 0; i < MaxStipendCount; i++)
        {
            // Keys are boxed as long because the update methods look slots up with a long index,
            // and a boxed int key would never equal a boxed long.
            AffairStipendList.Add((long)i, 0L);
            BattleStipendList.Add((long)i, 0L);
        }

        LoadData();
    }

    public Hashtable GetAffairStipendList()
    {
        return AffairStipendList;
    }

    public Hashtable GetBattleStipendList()
    {
        return BattleStipendList;
    }

    void AddAffairBuf(long bufID, long AffairID)
    {
        // The first stipend id loaded for a buff id wins, and later rows with the same buff are
        // ignored.
        if (m_AffairsBuf.Contains(bufID))
        {
            return;
        }

        m_AffairsBuf.Add(bufID, AffairID);
    }

    void AddBattleBuf(long bufID, long BattleID)
    {
        if (m_BattleBuf.Contains(bufID))
        {
            return;
        }

        m_BattleBuf.Add(bufID, BattleID);
    }


    void PrintAffairStipend()
    {
        foreach (DictionaryEntry itemIter in AffairStipendList)
        {
            long ID = (long)itemIter.Value;
            // Only writes to the log in debug builds, so in a release build the loop has no
            // visible effect.
            if (CSUtils.IsDebug())
            {
                Debug.Log("UpdateAffairStipend " + itemIter.Key.ToString() +
                          "  : " + ID.ToString());
            }
        }
    }

    // 현재 일일보급 개수에 대한 내용
    public long GetACCUsingAffairCount()
    {
        return ACCUsingAffairCount;
    }

    public long GetACCUsingBattleCount()
    {
        return ACCUsingBattleCount;
    }

    public void UpdateUsingStipendCount()
    {
        UpdateUsingAffairBuff();
        UpdateUsingBattleBuff();
    }

    void UpdateUsingAffairBuff()
    {
        long Count = 0;

        foreach (DictionaryEntry itemIter in AffairStipendList)
        {
            long BuffID = (long)itemIter.Value;
            // Only the last decimal digit counts, e.g. slots holding 1013 and 2012 add 3 + 2 = 5
            // to the total, and empty slots holding 0 add nothing.
            long Value = BuffID % 10;

            Count += Value;
        }

        ACCUsingAffairCount = Count;
    }

    void UpdateUsingBattleBuff()
    {
        long Count = 0;

        foreach (DictionaryEntry itemIter in BattleStipendList)
        {
            long BuffID = (long)itemIter.Value;
            long Value = BuffID % 10;

            Count += Value;
        }

        ACCUsingBattleCount = Count;
    }

    void UpdateAffairStipend(long index, long AffairID)
    {
        // Indexes outside 0..29 match no key and are dropped without any change.
        if (AffairStipendList.Contains(index))
        {
            AffairStipendList[index] = AffairID;
        }
    }

    public void ResetStipendByBuffID(long BuffID)
    {
        UpdateStipendByBuffIDSub(BuffID, true);
    }

    void UpdateStipendByBuffIDSub(long BuffID, bool IsReset = false)
    {
        // Returns -1 when the buff is in neither table, and that value is still passed to the CSV
        // lookups below.
        long ID = GetStipendID(BuffID);

        long Type = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_TYPE", ID);
        long Pos = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_IMAGE_POS", ID);

        if (IsReset)
        {
            // Clears the last digit after the CSV lookups, so the lookups use the full id; e.g.
            // 2014 becomes 2010, which then counts as 0 in the slot totals.
            ID = ID - (ID % 10);
        }

        if (Type == 1)
        {
            // STPDT_IMAGE_POS is 1-based while slot keys start at 0, so position 1 writes slot 0.
            UpdateAffairStipend(Pos - 1, ID);
        }
        else if (Type == 2)
        {
            UpdateBattleStipend(Pos - 1, ID);
        }
    }

    public void UpdateStipendByBuffID(long BuffID)
    {
        UpdateStipendByBuffIDSub(BuffID);
    }

    void UpdateBattleStipend(long index, long BattleID)
    {
        if (BattleStipendList.Contains(index))
        {
            BattleStipendList[index] = BattleID;
        }
    }

    void LoadData()
    {
        // Walks every row of the StipendTech table once, filling both buff maps and seeding slots
        // from rows whose id ends in 1.
        LanvoTra.CSVStream table = CSVDataParser.Instance.GetCSVTable("StipendTech");
        var keyList = table.GetKeyList();
        for (int i = 0, cnt = keyList.Count; i < cnt; ++i)
        {
            var key = keyList[i];
            long id = LanvoTra.CSVStream.GetInt(key);
            long BUFF = table.GetIntData(key, "STPDT_PBUF");
            long type = table.GetIntData(key, "STPDT_TYPE");
            long pos = table.GetIntData(key, "STPDT_IMAGE_POS");

            if (type == 1)
            {
                AddAffairBuf(BUFF, id);

                // 최초 아이콘 개수 배치 시, Index 범위 초과 오류로 인해 추가함.
                if ((id % 10) == 1)
                {
                    // E.g. row id 1011 at position 3 puts 1010 in slot 2, so that slot adds 0 to
                    // the count until a real update arrives.
                    UpdateAffairStipend(pos - 1, id - 1);
                }
            }
            else if (type == 2)
            {
                AddBattleBuf(BUFF, id);

                // 최초 아이콘 개수 배치 시, Index 범위 초과 오류로 인해 추가함.
                if ((id % 10) == 1)
                {
                    UpdateBattleStipend(pos - 1, id - 1);
                }
            }
        }
        keyList = null;
        table = null;
    }

    public long GetStipendID(long BufID)
    {
        // Type 1 buffs are checked before type 2 buffs, so a buff id present in both maps resolves
        // to its type 1 stipend id.
        if (m_AffairsBuf.Contains(BufID))
        {
            return (long)m_AffairsBuf[BufID];
        }
        else if (m_BattleBuf.Contains(BufID))
        {
            return (long)m_BattleBuf[BufID];
        }
        return -1;
    }

};
