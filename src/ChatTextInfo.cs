/*
 * Keeps a rolling chat log in one StringBuilder and drops the oldest line once the line count
 * passes MaxLine.
 */
using System;
using System.Text;

public class ChatTextInfo
{
    private static int MaxLine = 30;

    /// <summary>
    /// Counts lines appended since the last clear, minus those trimmed. It drives both trimming and
    /// where newlines go.
    /// </summary>
    private int m_line = 0;

    private StringBuilder m_StrB;
    public ChatTextInfo() 
    {
        m_line = 0;
        // Maximum capacity is 8192 characters, and appends beyond it throw.
        m_StrB = new StringBuilder(1024, 8192);
    }

    public void Update_Text( string str01, string str02, string str03 )
    {
        if( m_line > MaxLine )
        {
            // Trimming happens before the append, so the log holds at most MaxLine + 1 lines: at
            // 31 the oldest is removed, and the new line brings the count back to 31.
            m_StrB.Remove(0, m_StrB.ToString().IndexOf(Environment.NewLine) + Environment.NewLine.Length);
            m_line--;
        }

        m_StrB.Append(str01);
        m_StrB.Append(str02);
        m_StrB.AppendLine(str03);
        m_line++;       
    }

    public void Update_Text( string chat )
    {
        if( m_line > MaxLine )
        {
            m_StrB.Remove(0, m_StrB.ToString().IndexOf(Environment.NewLine) + Environment.NewLine.Length);
            m_line--;
        }
        
        // Newlines go between entries rather than after them, so the text never ends with a line
        // break.
        if( m_line < 1 )
        {
            m_StrB.Append(chat);
        }
        else
        {
            m_StrB.AppendLine();
            m_StrB.Append(chat);
        }

        m_line++;
    }

    public void Clear_Text()
    {
        m_StrB.Length = 0;
        m_StrB.Capacity = 0;
        m_line = 0;
    }

    public string GetString()
    {   
        return m_StrB.ToString();
    }
}
