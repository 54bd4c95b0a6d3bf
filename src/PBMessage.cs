/*
 * Decodes server result messages from varint-encoded byte buffers into plain fields. SweepResult
 * reads a key and a count, then as many three-field drop items as the given length allows, and
 * stores them per key. Each BattleEnded type reads a fixed sequence of varints in
 * IBattleEnded.Init; PVE also reads a counted list of four-field drop items. The read order in
 * every Init is the wire order, so moving one read shifts every later field.
 */
using System.Collections.Generic;

using LanvoTra;


public class SweepResult
{
    public long maxCount;
    /// <summary>
    /// Results are kept per key. SetData replaces only the list for the key it reads, and Reset
    /// drops all of them.
    /// </summary>
    public Dictionary<long, List<DropItemData>> resultDic = new Dictionary<long, List<DropItemData>>();

    public void Reset()
    {
        maxCount = 0;
        resultDic.Clear();
    }

    /// <summary>
    /// maxCount is overwritten on every call, while lists stored under other keys are kept from
    /// earlier calls.
    /// </summary>
    public void SetData(byte[] a_Buffer, int a_Length)
    {
        int leftLen = a_Length;
        int begin = 0;
        DralaTec.CInputBuffer inputData;
        inputData = new DralaTec.CInputBuffer(a_Buffer, begin);
        long key = inputData.ReadVarint64();
        maxCount = inputData.ReadVarint64();

        List<DropItemData> list = null;
        // An existing list is cleared in place, so code holding a reference to it sees the new
        // items.
        if(!resultDic.ContainsKey(key))
        {
            resultDic[key] = new List<DropItemData>();
        }
        else
        {
            resultDic[key].Clear();
        }
        list = resultDic[key];
        
        // begin and leftLen always move by the same amount, so begin + leftLen stays equal to
        // a_Length.
        begin = begin + inputData.Length();
        leftLen = leftLen - inputData.Length();
        
        // Example: with a_Length 12 and a header Length() of 3, begin becomes 3 and leftLen 9, and
        // three items that each report 3 bring leftLen to 0. The loop keeps reading while leftLen
        // is positive, so a_Length must match the bytes actually filled.
        while (leftLen > 0)
        {
            // A new reader starts at begin for each item, so each step advances by that item's
            // reader alone.
            inputData = new DralaTec.CInputBuffer(a_Buffer, begin);
            DropItemData proto;
            proto = new DropItemData();
            // Sweep items carry three fields, but PVE items also carry uid, so the two item
            // layouts differ.
            proto.type = inputData.ReadVarint64();
            proto.tid  = inputData.ReadVarint64();
            proto.amount = inputData.ReadVarint64();
            
            list.Add(proto);
            
            begin = begin + inputData.Length();
            leftLen = leftLen - inputData.Length();
        }
    }
}


public class BattleEnded_PVE : IBattleEnded
{
    public BattleDetailType battleType;
    public BattleWinType winType;
    public BattleEndConditionType endType;
    public long playerExp;
    public long cmdExp;
    public long silver;
    public long silver2;
    public long wincon_starCount;

    public long dropItemCount;
    public List<DropItemData> dropItemList;

    /// <summary>
    /// Reads the header and then dropItemCount items of four varints each. a_Length is not
    /// consulted, so the count alone decides how far reading goes.
    /// </summary>
    void IBattleEnded.Init(byte[] a_Buffer, int a_Length)
    {
        DralaTec.CInputBuffer inputData;
        inputData = new DralaTec.CInputBuffer(a_Buffer, 0);

        battleType = (BattleDetailType)inputData.ReadVarint64();
        winType = (BattleWinType)inputData.ReadVarint64();
        endType = (BattleEndConditionType)inputData.ReadVarint64();
        playerExp = inputData.ReadVarint64();
        cmdExp = inputData.ReadVarint64();
        wincon_starCount = inputData.ReadVarint64();

        dropItemCount = inputData.ReadVarint64();
        // The list is reused across Init calls.
        if(dropItemList == null)
            dropItemList = new List<DropItemData>();
        dropItemList.Clear();
        
        // The count is cast to int, and zero or a negative value reads no items.
        for (int i = 0; i < (int)dropItemCount; ++i)
        {
            DropItemData proto;
            proto = new DropItemData();
            proto.type = inputData.ReadVarint64();
            proto.tid = inputData.ReadVarint64();
            proto.amount = inputData.ReadVarint64();
            proto.uid = inputData.ReadVarint64();
            dropItemList.Add(proto);
        }
    }
}

/// <summary>
/// Because this is a struct, Init called through an IBattleEnded reference fills the boxed copy
/// behind that reference, not any struct variable it was copied from.
/// </summary>
public struct BattleEnded_CHAOS : IBattleEnded
{
    public BattleDetailType battleType;
    public BattleWinType winType;
    public long targetAID;
    public long gainPopular;
    public long personalOrder;
    public long GuildOrder;

    void IBattleEnded.Init(byte[] a_Buffer, int a_Length)
    {
        DralaTec.CInputBuffer inputData;
        inputData = new DralaTec.CInputBuffer(a_Buffer, 0);

        battleType = (BattleDetailType)inputData.ReadVarint64();
        winType = (BattleWinType)inputData.ReadVarint64();
        targetAID = inputData.ReadVarint64();
        gainPopular = inputData.ReadVarint64();
        personalOrder = inputData.ReadVarint64();
        GuildOrder = inputData.ReadVarint64();
    }
}

/// <summary>
/// Two enums followed by four longs, like the CHAOS result. Being a class, its Init updates the one
/// instance that every reference shares.
/// </summary>
public class BattleEnded_FREEWAR : IBattleEnded
{
    public BattleDetailType battleType;
    public BattleWinType winType;
    public long targetAID;
    public long gainPoint;
    public long curPoint;
    public long curOrder;

    void IBattleEnded.Init(byte[] a_Buffer, int a_Length)
    {
        DralaTec.CInputBuffer inputData;
        inputData = new DralaTec.CInputBuffer(a_Buffer, 0);

        battleType = (BattleDetailType)inputData.ReadVarint64();
        winType = (BattleWinType)inputData.ReadVarint64();
        targetAID = inputData.ReadVarint64();
        gainPoint = inputData.ReadVarint64();
        curPoint = inputData.ReadVarint64();
        curOrder = inputData.ReadVarint64();
    }
}

/// <summary>
/// Reads only the two enum fields.
/// </summary>
public struct BattleEnded_DUEL : IBattleEnded
{
    public BattleDetailType battleType;
    public BattleWinType winType;

    void IBattleEnded.Init(byte[] a_Buffer, int a_Length)
    {
        DralaTec.CInputBuffer inputData;
        inputData = new DralaTec.CInputBuffer(a_Buffer, 0);

        battleType = (BattleDetailType)inputData.ReadVarint64();
        winType = (BattleWinType)inputData.ReadVarint64();
    }
}

public struct BattleEnded_COMPETE : IBattleEnded
{
    public BattleDetailType battleType;
    public BattleWinType winType;
    public long targetAID;
    public long gainPoint;
    public long curPoint;

    /// <summary>
    /// COMPETE and MANTOMAN read the same five-field layout in the same order.
    /// </summary>
    void IBattleEnded.Init(byte[] a_Buffer, int a_Length)
    {
        DralaTec.CInputBuffer inputData;
        inputData = new DralaTec.CInputBuffer(a_Buffer, 0);

        battleType = (BattleDetailType)inputData.ReadVarint64();
        winType = (BattleWinType)inputData.ReadVarint64();
        targetAID = inputData.ReadVarint64();
        gainPoint = inputData.ReadVarint64();
        curPoint = inputData.ReadVarint64();
    }
}

public struct BattleEnded_MANTOMAN : IBattleEnded
{
    public BattleDetailType battleType;
    public BattleWinType winType;
    public long targetAID;
    public long gainPoint;
    public long curPoint;

    void IBattleEnded.Init(byte[] a_Buffer, int a_Length)
    {
        DralaTec.CInputBuffer inputData;
        inputData = new DralaTec.CInputBuffer(a_Buffer, 0);

        battleType = (BattleDetailType)inputData.ReadVarint64();
        winType = (BattleWinType)inputData.ReadVarint64();
        targetAID = inputData.ReadVarint64();
        gainPoint = inputData.ReadVarint64();
        curPoint = inputData.ReadVarint64();
    }
}

public struct BattleEnded_RAID : IBattleEnded
{
    public BattleDetailType battleType;
    public BattleWinType winType;
    public long TroopPosTID;
    public long thisdealPoint;
    public long leftHPPer;
    public long tryCount;
    public long weekPriDealPoint;
    public long weekPriOrder;
    public long weekGuildDealPoint;
    public long weekGuildOrder;

    /// <summary>
    /// Reads ten varints in a fixed order: two enums, then eight longs.
    /// </summary>
    void IBattleEnded.Init(byte[] a_Buffer, int a_Length)
    {
        DralaTec.CInputBuffer inputData;
        inputData = new DralaTec.CInputBuffer(a_Buffer, 0);
        
        battleType = (BattleDetailType)inputData.ReadVarint64();
        winType = (BattleWinType)inputData.ReadVarint64();
        TroopPosTID = inputData.ReadVarint64();
        thisdealPoint = inputData.ReadVarint64();
        leftHPPer = inputData.ReadVarint64();
        tryCount = inputData.ReadVarint64();
        weekPriDealPoint = inputData.ReadVarint64();
        weekPriOrder = inputData.ReadVarint64();
        weekGuildDealPoint = inputData.ReadVarint64();
        weekGuildOrder = inputData.ReadVarint64();
    }
}
