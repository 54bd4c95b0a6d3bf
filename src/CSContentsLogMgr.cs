/*
 * Keeps the latest chaos logs, one list for guild entries and one for user entries, behind a
 * singleton created on first access to Instance. OnReceive_Parsing_ChaosLog replaces the list
 * named by the log type with records decoded from a server byte buffer. The count properties and
 * index getters then read those records back in arrival order.
 */
using System.Collections.Generic;

/// <summary>
/// One decoded log record; the parser fills its fields in the same order it reads them from the
/// buffer.
/// </summary>
public class ChaosLog
{
    public int LogType;
    public long AtkAID;
    public long DefAID;
    public long TargetID;
    public int GainPoint;
    public int StealPoint;
    public long ActionTime;
}


public class CSContentsLogManager
{
    private static CSContentsLogManager _instance = null;

    private List<ChaosLog> mGuildChaosLog = new List<ChaosLog>();
    private List<ChaosLog> mUserChaosLog = new List<ChaosLog>();

    public CSContentsLogManager()
    {
    }

    public static CSContentsLogManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CSContentsLogManager();
            }
            return _instance;
        }
    }

    public int GLogCount
    {
        get
        {
            return mGuildChaosLog.Count;
        }
    }

    public int PLogCount
    {
        get
        {
            return mUserChaosLog.Count;
        }
    }

    public bool RecentAttacked
    {
        get;
        set;
    }

    /// <summary>
    /// Returns null when the index is at or past the end of the guild list; GetUserChaosLog does
    /// the same for the user list.
    /// </summary>
    public ChaosLog GetGuildChaosLog(int index)
    {
        if (mGuildChaosLog.Count > index)
            return mGuildChaosLog[index];
        else
            return null;
    }

    public ChaosLog GetUserChaosLog(int index)
    {
        if (mUserChaosLog.Count > index)
            return mUserChaosLog[index];
        else
            return null;
    }

    public void OnReceive_Parsing_ChaosLog(ContentsLogType type, int length, byte[] buffer)
    {
        // Only the list for this type is cleared, so a guild packet leaves the user log intact and
        // the other way round.
        if(type == ContentsLogType.CHAOS_GUILD)
        {
            mGuildChaosLog.Clear();
        }
        else if (type == ContentsLogType.CHAOS_USER)
        {
            mUserChaosLog.Clear();
        }

        int From = 0;
        while (length > 0)
        {
            // Each record gets a fresh reader starting at the current offset, and the seven fields
            // must be read in exactly this order.
            DralaTec.CInputBuffer reader = new DralaTec.CInputBuffer(buffer, From);

            int LogType = reader.ReadVarint32();
            long AtkAID = reader.ReadVarint64();
            long DefAID = reader.ReadVarint64();
            long TargetID = reader.ReadVarint64();
            int GainPoint = reader.ReadVarint32();
            int StealPoint = reader.ReadVarint32();
            long ActionTime = reader.ReadVarint64();

            ChaosLog data = new ChaosLog();
            {
                data.LogType = LogType;
                data.AtkAID = AtkAID;
                data.DefAID = DefAID;
                data.TargetID = TargetID;
                data.GainPoint = GainPoint;
                data.StealPoint = StealPoint;
                data.ActionTime = ActionTime;

                // A type that is neither guild nor user is still decoded, but its record is
                // dropped.
                if (type == ContentsLogType.CHAOS_GUILD)
                {
                    mGuildChaosLog.Add(data);
                }
                else if (type == ContentsLogType.CHAOS_USER)
                {
                    mUserChaosLog.Add(data);
                }
            }

            // The bytes this record used move the offset forward and shrink the remaining length,
            // so the loop ends once the declared length is used up.
            From += reader.Length();
            length -= reader.Length();
        }
    }
}
