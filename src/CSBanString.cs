/*
 * Checks text against ban lists read from CSV tables. A name is tested for any banned substring
 * from the BanID table, and chat is rewritten with banned words replaced by "???" using the
 * BanChat table. The chat filters split the text on spaces into a fixed array of reusable
 * builders, compare each lowercased word with every ban entry, then empty the builders so the next
 * call starts clean. All callers share one Instance and its buffers, and Init must run before the
 * first chat filter call. A separate check reports whether text holds a character in a fixed code
 * range.
 */
using System.Collections.Generic;
using System.Text;


public class CSBanString
{
    private static CSBanString instance = null;
    /// <summary>
    /// Holds the text being returned; each chat filter clears it first, so its content only lasts
    /// until the next call.
    /// </summary>
    private StringBuilder m_strB = new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH, GlobalVar.CONST_CHATBUILDER_MAXLENGTH);
    private StringBuilder m_strfilterB = new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH, GlobalVar.CONST_CHATBUILDER_MAXLENGTH);
    /// <summary>
    /// One builder per word slot. The array length caps how many space-separated words are checked,
    /// and later words are never filtered. Entries stay null until InitStringBuilder runs.
    /// </summary>
    private StringBuilder[] m_strBList = new StringBuilder[GlobalVar.CONST_CHATBUILDER_MINLENGTH];

    /// <summary>
    /// Creates the instance lazily but does not call Init, so callers must call Init before either
    /// chat filter or the null slots in m_strBList throw.
    /// </summary>
    public static CSBanString Instance
    {
        get
        {
            if (instance == null)
                instance = new CSBanString();
            return instance;
        }
    }

    public void Init()
    {
        InitStringBuilder();
    }

    bool IsVaildCharNameStr(string strText)
    {
        return true;
    }

    public bool IsVaildCharNameStrAlphabet(string strText)
    {
        return true;
    }

    public bool IsContainingBanName( string contents )
    {
        if (contents == null)
        {
            if (CSUtils.IsDebug())
                UnityEngine.Debug.Log("contents is null ");

            return false;
        }
        //pureString = 실제텍스트(짤린 스트링이 아닌상태)
        string pureString = contents.ToLower();

        //filterTable = TBL_BanID로부터 읽은값
        LanvoTra.CSVStream filterTable = CSVDataParser.Instance.GetCSVTable("BanID");
        List<string> filterList = filterTable.GetKeyList();

        for (int i = 0, max = filterList.Count; i < max; i++)
        {
            m_strfilterB.Length = 0;
            m_strfilterB.Append( filterTable.GetStringData(filterList[i], "BANID_NAME").ToLower() );
            
            // Empty entries and a lone space are skipped, since an empty entry would be contained
            // in every name.
            if (!(string.IsNullOrEmpty(m_strfilterB.ToString())) && m_strfilterB.ToString() != " ")
            {
                if (pureString.Contains(m_strfilterB.ToString()))
                {
                    // Shows the failure message before returning, and the scan stops at the first
                    // matching entry.
                    MsgSystem2.Instance.OnMessage("GSYS_CREATE_FAIL_CHAR_AVAILABLE", 0, 0, null, null, null);
                    return true;
                }
            }
        }

        filterList = null;
        filterTable = null;
        
        return false;
    }

    void InitStringBuilder()
    {
        for (int i = 0; i < m_strBList.Length; i++)
        {
            m_strBList[i] = new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH, GlobalVar.CONST_CHATBUILDER_MAXLENGTH);
        }
    }

    
    void ReleseStringBuilder()
    {
        for (int i = 0; i < m_strBList.Length; i++)
        {
            // Clearing keeps the builders for reuse; without this the next call would append its
            // words onto the previous call's words.
            m_strBList[i].Length = 0;
        }
    }
    public string GetFiltedContainingBanChat(string contents)
    {
		m_strB.Length = 0;
		m_strB.Append(contents);
        string[] srrSplitedStr = contents.Split(' ');
        if (srrSplitedStr != null)
		{

            for (int i = 0; i < srrSplitedStr.Length && i < m_strBList.Length; i++)
            {
                // Only these copies are lowercased; the BanChat entry is compared as stored and
                // the original words are kept for the replacement.
                m_strBList[i].Append(srrSplitedStr[i].ToLower());
            }
            LanvoTra.CSVStream filterTable
                = CSVDataParser.Instance.GetCSVTable("BanChat");
            List<string> filterList
                = filterTable.GetKeyList();

			for( int i=0, max=filterList.Count; i<max; ++i )
			{
                m_strfilterB.Length = 0;
                m_strfilterB.Append(filterTable.GetStringData(filterList[i], "BANCHAT_NAME"));

                if (!(string.IsNullOrEmpty(m_strfilterB.ToString())) && m_strfilterB.ToString() != " ")
				{
                    // Starts at slot 2, so the first two words are never censored here. An empty
                    // slot never contains a non-empty entry, so srrSplitedStr[j] is only read for
                    // slots that were filled.
                    for (int j = 2; j < m_strBList.Length; j++)
                    {
                        if ((m_strBList[j].ToString()).Contains(m_strfilterB.ToString()))
                        {
                            m_strB.Append(' ');
                            m_strB.Replace(srrSplitedStr[j], "???");
                        }
                    }
				}
			}
            filterList = null;
            filterTable = null;

		}
        ReleseStringBuilder();

		return m_strB.ToString();
    }

    public string GetFiltedContainingBanChatField(string contents)
    {
        m_strB.Length = 0;
		
        m_strB.Append(contents);

        string[] srrSplitedStr = contents.Split(' ');

        if (srrSplitedStr != null)
		{

            for (int i = 0; i < srrSplitedStr.Length && i < m_strBList.Length; i++)
            {
                m_strBList[i].Append(srrSplitedStr[i].ToLower());
            }
            LanvoTra.CSVStream filterTable
				= CSVDataParser.Instance.GetCSVTable("BanChat");
            List<string> filterList
				= filterTable.GetKeyList();
			
			for( int i=0, max=filterList.Count; i<max; ++i )
			{
                m_strfilterB.Length = 0;

                m_strfilterB.Append(filterTable.GetStringData(filterList[i], "BANCHAT_NAME"));
				if( !(string.IsNullOrEmpty(m_strfilterB.ToString()) ) && m_strfilterB.ToString() != " " )
				{
                    // Checks every slot from 0, so unlike GetFiltedContainingBanChat the first two
                    // words are censored as well.
                    for (int j = 0; j < m_strBList.Length; j++)
                    {
                        if ((m_strBList[j].ToString()).Contains(m_strfilterB.ToString()))
                        {
                            m_strB.Append(' ');
                            m_strB.Replace(srrSplitedStr[j], "???");
                        }
                    }
				}
			}
            filterList = null;
            filterTable = null;
			
		}
        ReleseStringBuilder();
		return m_strB.ToString();
    }

    public bool IsContainingJamo(string contents)
    {
        bool bCheck = false;

        foreach (char ch in contents)
        {
            // Any one character in the inclusive range 12593 to 12686 sets the result, though the
            // loop still scans the rest. A null argument throws.
            if (ch >= 12593 && ch <= 12686)
            {
                bCheck = true;
            }

        }

        return bCheck;
    }

}
