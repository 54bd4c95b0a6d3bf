/*
 * Builds the rich-text markup shown for chat lines: colored name links, system messages, and
 * inline commander or item links whose url payload is four numbers separated by '|'. Parsing_Chat
 * is the entry point. It dispatches to the private Add_ helpers, which all append into one shared
 * static StringBuilder, and then reads and empties that builder. Parsing_GetValue turns a link
 * payload back into its four numbers, while Parsing_UserInfo builds a name link with its own
 * builder. Message templates come from the MessageSystem table and are split on '|' around the
 * inserted link.
 */
using System;
using ScriptNameType = UIManager2.ScriptNameType;
using System.Text;

public static class ChatParser {
	public static readonly string UNITY_SPLITTER = "|";

	/// <summary>
	/// Every Split here uses this, so templates and link payloads share the same separator.
	/// </summary>
	public static readonly string[] delimiters = { UNITY_SPLITTER };

	private static readonly string m_color_01 = "[ffffff]";
	private static readonly string m_color_02 = "[4472dc]";
	private static readonly string m_color_03 = "[5b9bd5]";
	private static readonly string m_color_04 = "[70ad47]";

	private static readonly string m_Color_Normal = "[b3b3b3]";
	private static readonly string m_Color_Quality = "[5ea84f]";
	private static readonly string m_Color_High = "[80b3ff]";
	private static readonly string m_Color_Rare = "[ffff00]";
	private static readonly string m_Color_Legend = "[ff0000]";
	private static readonly string m_Color_Myth = "[ff00ff]";

	private static readonly string m_color_end = "[-]";

	/// <summary>
	/// Stored value that a grade 6 or 7 commander must have to be shown in the top color.
	/// </summary>
	private static readonly long _maxGrade = 6;

	/// <summary>
	/// Shared by Parsing_Chat and its Add_ helpers. It is emptied only at the end of Parsing_Chat,
	/// so the helpers must not be called on their own.
	/// </summary>
	private static StringBuilder m_strB = new StringBuilder();

	/// <summary>
	/// Rarity codes map by exact value: 20, 30, 40, 50 and 70 each pick a color, and any other
	/// value, such as 60, falls back to the normal color.
	/// </summary>
	public static string GetBBcode_Color_ItemRarity( long a_Rarity ) {
		switch( a_Rarity ) {
			case 20		: return m_Color_Normal;
			case 30		: return m_Color_High;
			case 40		: return m_Color_Rare;
			case 50		: return m_Color_Legend;
			case 70		: return m_Color_Myth;
			default		: return m_Color_Normal;
		}
	}

	public static string GetBBcode_Color_Cmdgrade( long a_UID, long a_TID, out bool awaken )
	{
		awaken = false;

		// The grade comes from the commander's template row, but the awakened check below needs
		// the owned instance looked up by UID.
		long grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_TID);
		
		switch(grade)
		{
			case 6:
			case 7:
			{
				LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_UID);
				if (cmd != null)
				{
					const int GRADE_INDEX = 115;

					// A grade 6 or 7 commander whose stored value equals 6 gets the top color and
					// sets awaken. A missing commander or any other value falls through to the
					// legend color.
					long m_LastGrade = cmd.GetVarValue(GRADE_INDEX);
					if (m_LastGrade == _maxGrade )
					{
						awaken = true;
						return m_Color_Myth;
					}
				}
			}
				return m_Color_Legend;
			
			case 5:
				return m_Color_Rare;
			
			case 4:
				return m_Color_High;
			
			case 3:
				return m_Color_Quality;

			default:
				return m_Color_Normal;
		}
	}

	public static string GetBBcode_Color_ItemGrade( long grade, long cmdType, long maxGrade ) {
		return null;
	}

    /// <summary>
    /// Appends a name link with the payload id|0|0|0, then the channel color and suffix, then the
    /// quit color code. In a whisper the player sent, the link points at the whisper partner
    /// instead of the sender. Channels other than normal, whisper and guild keep id 0 and an empty
    /// name.
    /// </summary>
    private static void Add_Parsing_UserInfo( long a_AID, CSEnum.CHAT.OUTPUT_TYPE channel, string a_Name )
    {
        long id = 0;
        string name = string.Empty;
        string append = string.Empty;

        if( channel == CSEnum.CHAT.OUTPUT_TYPE.NORMAL )
        {
            id = a_AID;
            name = a_Name;
        }
        else if( channel == CSEnum.CHAT.OUTPUT_TYPE.WHISPER )
        {
            if (a_AID == CSPlayer.Instance.GetMyAID())
            {
                id = CSChatManager.Instance.WhisperUserAID;
                name = CSChatManager.Instance.WhisperUserName;
                append = CSUtils.GetLocalString("ChatParser__1");
            }
            else
            {
                id = a_AID;
                name = a_Name;
                append = CSUtils.GetLocalString("ChatParser__2");
            }
        }

        if( channel == CSEnum.CHAT.OUTPUT_TYPE.GUILD )
        {
            id = a_AID;
            name = a_Name;
        }

        m_strB.Append("[url=");        
        m_strB.Append(id);
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append("0");
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append("0");
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append("0");
        // The name sits between corner brackets and is preceded by a vertical-tab control
        // character.
        m_strB.Append("]「\u000B");
        m_strB.Append(name);
        m_strB.Append("」[/url]");
        
        if( channel == CSEnum.CHAT.OUTPUT_TYPE.GUILD )
        {
            m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_BLUE);
        }
        else if( channel == CSEnum.CHAT.OUTPUT_TYPE.WHISPER )
        {
            m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_PURPLE);
            m_strB.Append(append);
        }

        m_strB.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
    }

    private static void Add_Parsing_SystemMsg(string a_Name, long a_BeforePar1, long a_AfterPar1, string a_ChatText) {
        m_strB.Append(m_color_03);

        // a_ChatText is used as the row key. When no row is found, the raw text is shown instead.
        string query = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", a_ChatText);
        if( query != null )
        {
            string[] SplitString = query.Split(delimiters, StringSplitOptions.None);
            int nSplitStringCount = SplitString.Length;
            
            ScriptNameType scriptNameType;
            if (nSplitStringCount > 0) {
                // Each template part takes one number: the first part gets a_BeforePar1 and the
                // second gets a_AfterPar1. Parts after the second are dropped.
                m_strB.Append(LanvoTra.StringManager.Instance.MakeString(SplitString[0], null, 0, a_BeforePar1, out scriptNameType));             // Text
            }
            if (nSplitStringCount > 1) {
                m_strB.Append(LanvoTra.StringManager.Instance.MakeString(SplitString[1], null, 0, a_AfterPar1, out scriptNameType));             // Text + Param
            }
        }
        else
        {
            m_strB.Append(a_ChatText);
        }

        m_strB.Append(m_color_end);

	}

    /// <summary>
    /// Commander
    /// </summary>
    private static void Add_Parsing_Cmd(long a_AID, long a_ParType, long a_ParValueTID, long a_ParValueUID)
    {
        // Set by the grade color lookup, and it decides which icon follows the name.
        bool awaken = false;

        m_strB.Append(GetBBcode_Color_Cmdgrade(a_ParValueUID, a_ParValueTID, out awaken));

        m_strB.Append("[url=");
        m_strB.Append(a_AID);
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append(a_ParType);
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append(a_ParValueTID);  // TID
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append(a_ParValueUID);  // UID
        m_strB.Append("]");
        m_strB.Append(CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_ParValueTID));
        // For a grade 5 commander that is not awakened, this yields for example 'Name
        // [img](s01)[/img]x5'.
        if( awaken )
            m_strB.Append(" [img](s02)[/img]x");
        else
            m_strB.Append(" [img](s01)[/img]x");
        m_strB.Append(CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_ParValueTID));
        m_strB.Append("[/url] ");

        m_strB.Append(m_color_end);
    }

    /// <summary>
    /// Item 대표 함수
    /// </summary>
    private static void Add_Parsing_Item(long a_AID, long a_ParType, long a_ParValueTID, long a_ParValueUID)
    {
        long item_grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", a_ParValueTID);
        long item_rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", a_ParValueTID);

        string csColor_GradeHex = string.Empty;
        long item_Type = CSItemBasicInfo.Instance.GetItemType_TID(a_ParValueTID);
        bool bJewelItem = CSItemBasicInfo.Instance.IsJewelItem(item_Type);
        // Jewel items are colored by rarity and all other items by grade.
        if (bJewelItem)
        {
            csColor_GradeHex = CSItemBasicInfo.Instance.GetItemRarityColorHEX(item_rarity);
        }
        else
        {
            csColor_GradeHex = CSItemBasicInfo.Instance.GetItemGradeColorHEX(item_grade);
        }


		m_strB.Append(csColor_GradeHex);

        m_strB.Append("[url=");
        m_strB.Append(a_AID);
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append(a_ParType);
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append(a_ParValueTID);  // TID
        m_strB.Append(UNITY_SPLITTER);
        m_strB.Append(a_ParValueUID);  // UID
        m_strB.Append("]");
        m_strB.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", a_ParValueTID));
        // Items with a grade of 0 or less get no grade suffix.
        if( item_grade > 0 )
        {
            m_strB.Append(" [img](s01)[/img]x");
            m_strB.Append(CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", a_ParValueTID));
        }
        m_strB.Append("[/url] ");

        m_strB.Append(m_color_end);
	}

	/// <summary>
	/// Returns the finished markup through chat. A sender with AID 0 is treated as the system, so
	/// only the template text is built and no name link is added. Otherwise the name link comes
	/// first, followed by the body chosen by a_ParType.
	/// </summary>
	public static void Parsing_Chat( long a_AID, long a_ChannelID, long a_ParType, long a_ParValueTID, long a_ParValueUID, long a_BeforePar1, long a_AfterPar1, string a_ChatText, string a_Name, CSEnum.CHAT.OUTPUT_TYPE channel, out string chat )
    {
        // 상대가 시스템 메시지인지
        if( a_AID == 0)
        {
            Add_Parsing_SystemMsg( a_Name, a_BeforePar1, a_AfterPar1, a_ChatText );
        }
        else
        {
            Add_Parsing_UserInfo(a_AID, channel, a_Name);

            switch( (LanvoTra.Chatting_ParType)a_ParType )
            {
                // Commander
                case LanvoTra.Chatting_ParType.UNIT:
                {
                    string query = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", a_ChatText);
                    if( query != null )
                    {
                        // A template 'A|B' becomes A, then the commander link, then B. A template
                        // with no '|' puts all its text before the link.
                        string[] SplitString = query.Split(delimiters, StringSplitOptions.None);
                        int nSplitStringCount = SplitString.Length;
                        
                        ScriptNameType scriptNameType;
                        if (nSplitStringCount > 0) {
                            m_strB.Append(LanvoTra.StringManager.Instance.MakeString(SplitString[0], null, 0, a_BeforePar1, out scriptNameType));             // Text
                        }

                        Add_Parsing_Cmd(a_AID, a_ParType, a_ParValueTID, a_ParValueUID);
                        
                        if (nSplitStringCount > 1) {
                            m_strB.Append(LanvoTra.StringManager.Instance.MakeString(SplitString[1], null, 0, a_AfterPar1, out scriptNameType));             // Text + Param
                        }
                    }
                    else
                    {
                        // Without a template, only the link is shown.
                        Add_Parsing_Cmd(a_AID, a_ParType, a_ParValueTID, a_ParValueUID);
                    }
                }
                break;

                // Item
                case LanvoTra.Chatting_ParType.ITEM:
                {
                    string query = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", a_ChatText);
                    if( query != null )
                    {
                        string[] SplitString = query.Split(delimiters, StringSplitOptions.None);
                        int nSplitStringCount = SplitString.Length;
                        
                        ScriptNameType scriptNameType;
                        if (nSplitStringCount > 0) {
                            m_strB.Append(LanvoTra.StringManager.Instance.MakeString(SplitString[0], null, 0, a_BeforePar1, out scriptNameType));             // Text
                        }

                        Add_Parsing_Item(a_AID, a_ParType, a_ParValueTID, a_ParValueUID);
                        
                        if (nSplitStringCount > 1) {
                            m_strB.Append(LanvoTra.StringManager.Instance.MakeString(SplitString[1], null, 0, a_AfterPar1, out scriptNameType));             // Text + Param
                        }

                    }
                    else
                    {
                        Add_Parsing_Item(a_AID, a_ParType, a_ParValueTID, a_ParValueUID);
                    }
                }
                break;

                default:

                    // Plain text is wrapped in the channel color. Other channel types get no color
                    // but still receive the quit code.
                    if( channel == CSEnum.CHAT.OUTPUT_TYPE.GUILD )
                    {
                        m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_BLUE);
                    }
                    else if(	channel == CSEnum.CHAT.OUTPUT_TYPE.WHISPER )
                    {
                        m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_PURPLE);
                    }
                    else if( channel == CSEnum.CHAT.OUTPUT_TYPE.NORMAL )
                    {
                        m_strB.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_WHITE);
                    }

                    m_strB.Append(a_ChatText);
                    m_strB.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                break;
            }
        }   

        chat = m_strB.ToString();
        // Clearing both length and capacity leaves the shared builder empty for the next message.
        m_strB.Length = 0;
        m_strB.Capacity = 0;
    }
    
    /// <summary>
    /// Builds a name link like the chat helper does, but returns it directly and leaves the shared
    /// builder alone. Guild names take one color, the player's own id another, and everyone else a
    /// third. The localized whisper suffix is added after the closing color tag.
    /// </summary>
    public static string Parsing_UserInfo( long a_AID, CSEnum.CHAT.OUTPUT_TYPE channel, string a_Name )
    {
        long id = 0;
        string name = string.Empty;
        string append = string.Empty;

        StringBuilder strB = new StringBuilder();

        if( channel == CSEnum.CHAT.OUTPUT_TYPE.NORMAL )
        {
            id = a_AID;
            name = a_Name;
        }
        else if( channel == CSEnum.CHAT.OUTPUT_TYPE.WHISPER )
        {
            if (a_AID == CSPlayer.Instance.GetMyAID())
            {
                id = CSChatManager.Instance.WhisperUserAID;
                name = CSChatManager.Instance.WhisperUserName;
                append = CSUtils.GetLocalString("ChatParser__3");
            }
            else
            {
                id = a_AID;
                name = a_Name;
                append = CSUtils.GetLocalString("ChatParser__4");
            }
        }

        if( channel == CSEnum.CHAT.OUTPUT_TYPE.GUILD )
        {
            strB.Append(m_color_04);
        }
        else if( id == CSPlayer.Instance.GetMyAID() )
        {
            strB.Append(m_color_02);
        }
        else
        {
            strB.Append(m_color_03);
        }

        strB.Append("[url=");
        strB.Append(id);
        strB.Append(UNITY_SPLITTER);
        strB.Append("0");
        strB.Append(UNITY_SPLITTER);
        strB.Append("0");
        strB.Append(UNITY_SPLITTER);
        strB.Append("0");
        strB.Append("]「\u000B");
        strB.Append(name);
        strB.Append("」[/url]");
        strB.Append(m_color_end);
        strB.Append(append);
        
        return strB.ToString();
    }

    /// <summary>
    /// Reads a link payload such as '1234|2|500|9001' into AID 1234, type 2, TID 500 and UID 9001.
    /// Fewer than four parts return false with every output set to 0; parts beyond the fourth are
    /// ignored.
    /// </summary>
    public static bool Parsing_GetValue( string keyString, out long a_AID, out long a_Type, out long a_ValueTID, out long a_ValueUID )
    {
        string[] SplitString = keyString.Split(delimiters, StringSplitOptions.None);
        if( SplitString.Length > 3 )
        {
            a_AID = LanvoTra.CSVStream.GetInt(SplitString[0]);
            a_Type = LanvoTra.CSVStream.GetInt(SplitString[1]);;
            a_ValueTID = LanvoTra.CSVStream.GetInt(SplitString[2]);
            a_ValueUID	= LanvoTra.CSVStream.GetInt(SplitString[3]);

            SplitString = null;
            return true;
        }
        else
        {
            a_AID = 0;
            a_Type = 0;
            a_ValueTID = 0;
            a_ValueUID = 0;
        }

        SplitString = null;
        return false;
    }
}
