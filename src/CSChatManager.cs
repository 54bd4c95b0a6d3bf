/*
 * Keeps chat history for each output tab and routes chat between the UI panels, the server
 * connector and player data. The first access to Instance creates the object and calls
 * OnInitialize, which creates one ChatTextInfo for each OUTPUT_TYPE and creates the request
 * limiter; OnReset, OnAdd and Release depend on those entries existing. Outgoing text goes through
 * Request_Chat, which runs slash commands or sends filtered text on m_ChannelNumber. Incoming
 * messages arrive in OnReceiveChat, are mapped to an output type, copied into several histories by
 * OnAdd and shown through the _ui_SetActive and _ui_UpdateText delegates. Set_ChatController
 * connects those delegates to the s1_1 panel. The input type chosen through OnUpdateInputUI sets
 * the channel that later sends and links use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LanvoTra;

public class CSChatManager
{
    private static CSChatManager _instance;

    /// <summary>
    /// One text buffer per output tab. Every OUTPUT_TYPE from DEFAULT to ALL is added as a key in
    /// OnInitialize, and OnAdd and OnReset index the dictionary directly without checking for the
    /// key.
    /// </summary>
    Dictionary<CSEnum.CHAT.OUTPUT_TYPE, ChatTextInfo> m_DicOutput = new Dictionary<CSEnum.CHAT.OUTPUT_TYPE, ChatTextInfo>();

    /// <summary>
    /// Created in OnInitialize with its limits, refreshed by OnReset and set to null by Release.
    /// IsSendableChatting calls it without a null check.
    /// </summary>
    private CSRequestTimeout _reqTimeout;

    /// <summary>
    /// Channel used by plain sends and by item and commander links. It starts as NORMAL and changes
    /// only through SetChattingChannelNumber, which OnUpdateInputUI calls. When it is GUILD, each
    /// sender replaces it with the player's own guild ID.
    /// </summary>
    private ChannelNumber m_ChannelNumber = ChannelNumber.NORMAL;
    /// <summary>
    /// Last input type passed to OnUpdateChattingInputTypeUI.
    /// </summary>
    public CSEnum.CHAT.INPUT_TYPE m_InputType;
    /// <summary>
    /// Tab whose history OnUpdateOutputUI shows after a refresh. It is set by
    /// OnUpdateChattingOutputTypeUI.
    /// </summary>
    public CSEnum.CHAT.OUTPUT_TYPE m_OutputType;

    public static CSChatManager Instance
    {
        // 인스턴스
        get
        {
            // On first access the instance is built and OnInitialize runs right away. This
            // guarantees the dictionary keys and the limiter exist before any other member is
            // reached through Instance.
            if (_instance == null)
            {
                _instance = new CSChatManager();
                _instance.OnInitialize();
            }

            return _instance;
        }
    }

    public bool IsContinuousChat { get; set; }
    /// <summary>
    /// Set by incoming whispers from other players, by SetChannelWhisper and by the whisper slash
    /// commands.
    /// </summary>
    public string WhisperUserName { get; set; }
    public long WhisperUserAID { get; set; }

    /// <summary>
    /// Runs only when no s1_1 manager is registered and the assist root exists. It opens s1_1 as an
    /// assist panel, connects the panel's Set_Active and Update_Text to the delegates, shows the
    /// current tab's history and then hides the panel. Finally it closes s1_1 in the prefab manager
    /// and opens s1_7. The css1_1 field keeps its reference after the UIClose call.
    /// </summary>
    public void Set_ChatController()
    {
        if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("s1_1"))
        {
            GameObject AssistRootObj = TSingleton<CS2DAssetManager>.Instance.AssistRoot;
            if (AssistRootObj != null)
            {
                css1_1 = (CSS1_1)TSingleton<UIPrefabManager>.Instance.AssistOpen("s1_1", 0, 0);
                if ((bool)css1_1)
                {
                    // The handlers are added with +=, so each pass that reaches this line adds one
                    // more handler. The IsUIManger check at the top is what stops a second pass
                    // while s1_1 is registered.
                    _ui_SetActive += css1_1.Set_Active;
                    _ui_UpdateText += css1_1.Update_Text;
                    css1_1.OnInitialize();
                }
                // Fills the new panel with the stored history for the current tab, then hides it,
                // so messages received earlier show up when the panel is opened.
                OnUpdateOutputUI(m_OutputType);
                OnActiveOutputUI(false);

                TSingleton<UIPrefabManager>.Instance.UIClose("s1_1");
                css1_7 = (CSS1_7)TSingleton<UIPrefabManager>.Instance.AssistOpen("s1_7", 0, 0);
            }
        }
    }

    /// <summary>
    /// Opens or closes the s1_1 prefab, then toggles the panel through the delegate. Last, it
    /// refreshes the text so an opened panel shows the current tab's buffer.
    /// </summary>
    public void Set_Active_ChatUI(bool flag)
    {
        OnCreateOutputUI(flag);
        OnActiveOutputUI(flag);
        OnUpdateOutputUI(m_OutputType);
    }

    public void OnCreateOutputUI( bool a_IsCreate)
    {
        if (!a_IsCreate)
            TSingleton<UIPrefabManager>.Instance.UIClose("s1_1");
        else
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen("s1_1", true, false);
        }
    }

    /// <summary>
    /// Does nothing until Set_ChatController has connected a handler.
    /// </summary>
    public void OnActiveOutputUI( bool a_IsActive)
    {
        if(_ui_SetActive != null)
        {
            _ui_SetActive(a_IsActive);
        }
    }

    /// <summary>
    /// OnReset runs first because it needs the dictionary and the limiter. The limiter and the
    /// singleton are then set to null, so the next call to Instance builds and initializes a new
    /// manager.
    /// </summary>
    public void Release()
    {
        OnReset();
        if (_reqTimeout != null)
        {
            _reqTimeout.Refresh();
            _reqTimeout = null;
        }
        _instance = null;
    }

    public void OnReset()
    {
        // Assumes every enum value from DEFAULT to ALL is a key. If a value in that range had no
        // entry, the indexer would throw KeyNotFoundException.
        for (CSEnum.CHAT.OUTPUT_TYPE i = CSEnum.CHAT.OUTPUT_TYPE.DEFAULT; i <= CSEnum.CHAT.OUTPUT_TYPE.ALL; i++)
        {
            m_DicOutput[i].Clear_Text();
        }
        if (_reqTimeout != null)
            _reqTimeout.Refresh();
        // Clears only the whisper name. WhisperUserAID and m_ChannelNumber are not changed.
        WhisperUserName = null;
    }

    public void ClearText(CSEnum.CHAT.OUTPUT_TYPE type)
    {
        // A type with no entry is ignored instead of throwing.
        if(m_DicOutput.ContainsKey(type) == true)
        {
            m_DicOutput[type].Clear_Text();
        }
    }

    public string GetChatOutputString(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        string l_RtnStr = string.Empty;
        // Returns an empty string for a type with no buffer.
        if (m_DicOutput.ContainsKey(a_Type) )
        {
            l_RtnStr = m_DicOutput[a_Type].GetString();
        }
        return l_RtnStr;
    }

    /// <summary>
    /// 채팅을 보낼수 있는지 없는지 여부
    /// </summary>
    public bool IsSendableChatting(string chat)
    {
        // The mute flag is checked first, so a muted player gets false without Check_ReqTime being
        // called.
        var isMute = CSPlayer.Instance.GetPlayerData(0, (long)uTools.PlayerDataType.IS_MUTE);
        if (isMute == 1) {
            return false;
        }

        // Check_ReqTime returns false once the limit set in OnInitialize is reached. The message
        // is logged only when CSUtils.IsDebug is true.
        if (_reqTimeout.Check_ReqTime() == false)
        {
            if(CSUtils.IsDebug() == true)
            {
                Debug.Log("6번 횟수 초과.");
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// 채팅을 수신했을 경우
    /// </summary>
    public void OnReceiveChat(long a_AID, long a_ChannelID, long a_ParType, long a_parValueTID, long a_parValueUID, long a_BeforePar1, long a_AfterPar1, string a_ChatText, string a_Name)
    {
        // A message on the player's own guild ID is moved to the fixed channel value 1000000
        // before the output tab is chosen. ChatParser.Parsing_Chat below still receives the
        // original a_ChannelID.
        long l_ChannelID = a_ChannelID;

        if (l_ChannelID == CSPlayer.Instance.Get_GuildID_Me())
        {
            l_ChannelID = 1000000;
        }

        CSEnum.CHAT.OUTPUT_TYPE l_ChattingOutput = GetChattingOutputType(l_ChannelID);
        string l_PlayerName = ChatParser.Parsing_UserInfo(a_AID, l_ChattingOutput, a_Name);
        string l_ChatText;
        // Builds the display text for the chosen tab into l_ChatText. That parsed text is what
        // gets stored and shown; the speech bubble below uses the raw a_ChatText instead.
        ChatParser.Parsing_Chat(a_AID, a_ChannelID, a_ParType, a_parValueTID, a_parValueUID, a_BeforePar1, a_AfterPar1, a_ChatText, a_Name, l_ChattingOutput, out l_ChatText);

        bool l_IsBold = IsBoldText((Chatting_ParType)a_ParType);
        bool l_IsSingleLine = IsSingleLineText((Chatting_ParType)a_ParType, a_parValueTID);

        // This replaces the ParType result, so every received message also goes to the s1_7 label
        // in OnUpdateChat.
        l_IsBold = true;

        if (l_ChattingOutput == CSEnum.CHAT.OUTPUT_TYPE.GUILD)
        {
            OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.GUILD, l_ChatText, AccountUserGrade.USER, l_IsBold, l_IsSingleLine);
        }
        else if (l_ChattingOutput == CSEnum.CHAT.OUTPUT_TYPE.WHISPER)
        {
            // A whisper from another player stores that player's name when CSUsersInfo knows it.
            // After this, WhisperUserName holds the most recent other sender with a known name.
            if (a_AID != CSPlayer.Instance.GetMyAID())
            {
                string uName = CSUsersInfo.Instance.GetPlayerName(a_AID);
                if (!string.IsNullOrEmpty(uName))
                {
                    WhisperUserName = uName;
                }
            }
            OnUpdateChat(CSEnum.CHAT.OUTPUT_TYPE.WHISPER, l_ChatText, AccountUserGrade.USER, l_IsBold, l_IsSingleLine);
        }
        else
        {
            OnUpdateChat(l_ChattingOutput, l_ChatText, AccountUserGrade.USER, l_IsBold, l_IsSingleLine);
        }

        // 지역 말풍선
        if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.GUILDAREA)
        {
            // A speech bubble appears only in the GUILDAREA scene and only for messages with
            // ParType 0. It shows the unparsed text over the sender's character.
            if (a_ParType == 0)
            {
                CSCharacterObjectInfoManager.Instance.OnUpdateSpeechBubbleUI(a_AID, a_ChatText, l_ChattingOutput);
            }
        }
    }

    #region 채팅링크

    /// <summary>
    /// 채팅 링크 : 지휘관
    /// </summary>
    public void Request_ChatLink_Commander(long a_CmdUID)
    {
        // Returns with no UI change and no request if the commander UID does not belong to the
        // player.
        LanvoTra.PlayerData.Commander l_Cmd = CSPlayer.Instance.GetCommander(a_CmdUID);
        if (l_Cmd == null)
            return;

        // 채팅창 열기
        Instance.Set_Active_ChatUI(true);

        // The GUILD channel is replaced with the player's guild ID. Any other channel number is
        // sent as it is, and the link kind argument is 0 for commanders.
        long l_ChannelID = (long)m_ChannelNumber;
        if (l_ChannelID == (long)ChannelNumber.GUILD)
        {
            l_ChannelID = CSPlayer.Instance.Get_GuildID_Me();
        }

        // 서버 전송
        CSGameConnector.Instance.SendChattingLinkNew(l_ChannelID, 0, a_CmdUID);
    }


    /// <summary>
    /// 채팅 링크 : 아이템
    /// </summary>
    public void Request_ChatLink_Item(long a_ItemUID)
    {
        // Same flow as the commander link, but the item must be found by UID and the link kind
        // argument is 1.
        LanvoTra.PlayerData.ItemComponent l_Item = CSPlayer.Instance.GetItemByUID(a_ItemUID);
        if (l_Item == null)
            return;

        // 채팅창 열기
        Instance.Set_Active_ChatUI(true);

        long l_ChannelID = (long)m_ChannelNumber;
        if (l_ChannelID == (long)ChannelNumber.GUILD)
        {
            l_ChannelID = CSPlayer.Instance.Get_GuildID_Me();
        }

        // 서버 전송
        CSGameConnector.Instance.SendChattingLinkNew(l_ChannelID, 1, a_ItemUID);
    }
    #endregion




    /// <summary>
    /// 채팅 보내기
    /// </summary>
    public void Request_Chat(string chat)
    {
        // Null or empty text returns before any command parsing or limit check.
        if (string.IsNullOrEmpty(chat))
            return;

        if (chat.Length > 0)
        {
            // Command Parsing!!
            if (chat.Substring(0, 1) == "/")
            {
                // The text is split on single spaces, so two spaces in a row leave an empty token.
                // For example, "/lua foo 3 7" gives the tokens "/lua", "foo", "3" and "7".
                string[] l_SplitCommand = chat.Split(' ');

                string l_Command = l_SplitCommand[0];
                if (l_Command.Equals("/lua"))
                {
                    int l_Idx = 1;
                    // The second token is the script name; the remaining tokens become parameters.
                    // In the example above the name is "foo" and the parameters are 3 and 7.
                    string l_luaName = l_Idx < l_SplitCommand.Length ? l_SplitCommand[l_Idx] : string.Empty;
                    List<long> l_Params = new List<long>();
                    ++l_Idx;
                    for (; l_Idx < l_SplitCommand.Length; ++l_Idx)
                    {
                        l_Params.Add(LanvoTra.CSVStream.GetInt(l_SplitCommand[l_Idx]));
                    }

                    // No request is sent when "/lua" has no name after it.
                    if (l_luaName.Length > 0)
                    {
                        CSGameConnector.Instance.RequestCallLS(l_luaName, l_Params);
                    }
                }
                else
                {
                    // GM 명령
                    if (CSPlayer.Instance.IsGM())
                    {
                        // Each user-action command needs a target name as the second token.
                        // Without one, nothing is sent; the name is passed to RequestGMUserAction
                        // together with the action code.
                        if (l_Command == "/useronline")
                        {
                            if (l_SplitCommand.Length > 1)
                            {
                                long l_GMvalue = (long)CS_GMACTION.GETUSERONLINE;
                                string l_gmUserName = l_SplitCommand[1];
                                CSGameConnector.Instance.RequestGMUserAction(l_gmUserName, l_GMvalue);
                            }
                        }
                        else if (l_Command == "/setsummon")
                        {
                            if (l_SplitCommand.Length > 1)
                            {
                                long l_GMvalue = (long)CS_GMACTION.SUMMON;
                                string l_gmUserName = l_SplitCommand[1];
                                CSGameConnector.Instance.RequestGMUserAction(l_gmUserName, l_GMvalue);
                            }
                        }
                        else if (l_Command == "/kickoffuser")
                        {
                            if (l_SplitCommand.Length > 1)
                            {
                                long l_GMvalue = (long)CS_GMACTION.KICKOFF;
                                string l_gmUserName = l_SplitCommand[1];
                                CSGameConnector.Instance.RequestGMUserAction(l_gmUserName, l_GMvalue);
                            }
                        }
                        else if (l_Command == "/unkickoffuser")
                        {
                            if (l_SplitCommand.Length > 1)
                            {
                                long l_GMvalue = (long)CS_GMACTION.UNKICKOFF;
                                string l_gmUserName = l_SplitCommand[1];
                                CSGameConnector.Instance.RequestGMUserAction(l_gmUserName, l_GMvalue);
                            }
                        }
                        else if (l_Command == "/banchat")
                        {
                            if (l_SplitCommand.Length > 1)
                            {
                                long l_GMvalue = (long)CS_GMACTION.CHATBAN;
                                string l_gmUserName = l_SplitCommand[1];
                                CSGameConnector.Instance.RequestGMUserAction(l_gmUserName, l_GMvalue);
                            }
                        }
                        else if (l_Command == "/unbanchat")
                        {
                            if (l_SplitCommand.Length > 1)
                            {
                                long l_GMvalue = (long)CS_GMACTION.UNCHATBAN;
                                string l_gmUserName = l_SplitCommand[1];
                                CSGameConnector.Instance.RequestGMUserAction(l_gmUserName, l_GMvalue);
                            }
                        }
                        else if (l_Command == "/gm")
                        {
                            // Removes only the "/gm" prefix and keeps the space after it, so "/gm
                            // hello" sends " hello". It is sent on the raw channel number, without
                            // replacing GUILD with the guild ID.
                            chat = chat.Substring("/gm".Length);
                            CSGameConnector.Instance.SendChattingNew(chat.Replace("\n", string.Empty), (int)m_ChannelNumber);
                        }
                        else if (l_Command == "/name")
                        {
                            CSG11_4 l_G11_4 = (CSG11_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g11_4", true, false);
                            l_G11_4.InitUI(0);
                        }
                        else if (l_Command == "/utest")
                        {
                            if (l_SplitCommand.Length > 1)
                            {
                                string l_ParamStr = l_SplitCommand[1];
                                // Only a positive quest ID goes to the dialog queue. The queue is
                                // then processed, and the chat panel is closed through its exit
                                // button.
                                long l_QuestID = LanvoTra.CSVStream.GetInt(l_ParamStr);

                                if (l_QuestID > 0)
                                {
                                    double l_Scenario = 0;
                                    long l_Param1 = 0;
                                    TSingleton<QuestDialogManager>.Instance.EnqueMsg(l_QuestID, l_Scenario, 0, l_Param1, 0);
                                    TSingleton<QuestDialogManager>.Instance.CheckQuestDialogSystemQueue();
                                    CloseChatUI();
                                }
                            }

                        }
                        else if (l_Command == "/guide")
                        {
                            TSingleton<CSUIManagerUtils>.Instance.UpdateQuestGuideUI();
                        }
                    }


                    // These whisper commands are not limited to GMs. They need a target and at
                    // least one word. A slash command that matches nothing here, or lacks its
                    // arguments, sends nothing.
                    if ((l_Command == "/ㄱ") || (l_Command == "/귓말") || (l_Command == "/귓속말"))
                    {
                        if (l_SplitCommand.Length > 2)
                        {
                            string l_strTargetName = l_SplitCommand[1];
                            StringBuilder l_stringMsg = new StringBuilder();
                            // Joins tokens 2 onward with single spaces. For example, "/ㄱ abc hi
                            // there" sends "hi there" to target abc.
                            for (int i = 2; i < l_SplitCommand.Length; i++)
                            {
                                l_stringMsg.Append(l_SplitCommand[i]);
                                if (i != (l_SplitCommand.Length - 1))
                                {
                                    l_stringMsg.Append(" ");
                                }
                            }

                            // The target is stored on the manager before sending on the WHISPER
                            // channel. No other target argument is passed to SendChattingNew.
                            Instance.WhisperUserName = l_strTargetName;
                            CSGameConnector.Instance.SendChattingNew(l_stringMsg.Replace("\n", string.Empty).ToString(), (int)ChannelNumber.WHISPER);
                        }
                    }
                }
            }
            else
            {
                // Plain text that contains both "/" and "lua" anywhere is dropped. For example,
                // "try /lua" is never sent.
                if (chat.Contains("/") && chat.Contains("lua"))
                {
                    return;
                }

                if (IsSendableChatting(chat))
                {
                    // The text is passed through the ban-word filter and newlines are removed. A
                    // GUILD channel is replaced with the player's guild ID before sending.
                    chat = CSBanString.Instance.GetFiltedContainingBanChatField(chat);
                    long l_ChannelID = (long)m_ChannelNumber;
                    if (m_ChannelNumber == ChannelNumber.GUILD)
                    {
                        l_ChannelID = CSPlayer.Instance.Get_GuildID_Me();
                    }
                    CSGameConnector.Instance.SendChattingNew(chat.Replace("\n", string.Empty), l_ChannelID);
                }
            }
        }
    }

    private void CloseChatUI()
    {
        // Closes the panel through its own exit-button handler instead of UIClose. Does nothing
        // when s1_1 or its CSS1_1 component is missing.
        UIManager2 l_UiManger = TSingleton<UIPrefabManager>.Instance.GetUIManager("s1_1");
        if(l_UiManger != null)
        {
            CSS1_1 l_s1_1 = l_UiManger.gameObject.GetComponent<CSS1_1>();
            if (l_s1_1 != null)
            {
                l_s1_1.OnClick_s1_1_4_0_ExitBtn();
            }
        }
    }

    public void OnClicked_ChatLInk(string a_StrkeyData)
    {
        long l_GUID, l_Type, l_TID, l_UID;
        // Nothing happens if the key string does not parse. Otherwise the parsed type decides the
        // request: MEMBER asks for champion info and ITEM asks for item info, using GUID and UID.
        if(ChatParser.Parsing_GetValue(a_StrkeyData,out l_GUID,out l_Type,out l_TID,out l_UID))
        {
            Chatting_ParType l_parType = (Chatting_ParType)l_Type;

            switch (l_parType)
            {
                // 멤버
                case Chatting_ParType.MEMBER:
                    // 지휘관
                    CSGameConnector.Instance.Request_ChatLInkInfo_Champion(l_GUID, l_UID);
                    break;
                // 아아템
                case Chatting_ParType.ITEM:
                    // 아이템
                    CSGameConnector.Instance.Request_ChatLInkInfo_Item(l_GUID, l_UID);
                    break;
                // Any other type is treated as a user link. IsRequestUserInfo is set before the
                // request, and clicking your own AID sends nothing.
                default:
                    // 유저
                    if (CSPlayer.Instance.GetMyAID() != l_GUID)
                    {
                        IsRequestUserInfo = true;
                        CSGameConnector.Instance.Request_ChatLInkInfo_User(l_GUID);
                    }
                    break;
            }
        }

    }

    public void SetChannelWhisper(long aid, string targetName = null)
    {
        // A positive AID selects whisper input. It uses targetName, or looks the name up when
        // targetName is empty. Zero or a negative AID clears the target and switches back to
        // NORMAL input.
        if (aid > 0)
        {
            string uName = targetName;
            if (string.IsNullOrEmpty(uName))
            {
                uName = CSUsersInfo.Instance.GetPlayerName(aid);
            }

            WhisperUserName = uName;
            WhisperUserAID = aid;
            // The input change still goes through IsUpdateChattingInputUI. WHISPER is always
            // allowed there, so the channel becomes WHISPER.
            OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.WHISPER);
        }
        else
        {
            WhisperUserName = string.Empty;
            WhisperUserAID = 0;
            OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
        }
    }

    private delegate void UI_SetActive(bool flag);
    private delegate void UI_UpdateText(string text);
    /// <summary>
    /// Both delegates stay null until Set_ChatController connects the s1_1 panel. Callers check for
    /// null before invoking them.
    /// </summary>
    private UI_SetActive _ui_SetActive;
    private UI_UpdateText _ui_UpdateText;

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so a second call on the same instance would fail.
    /// Instance calls this once, right after construction.
    /// </summary>
    public void OnInitialize()
    {
        for (CSEnum.CHAT.OUTPUT_TYPE i = CSEnum.CHAT.OUTPUT_TYPE.DEFAULT; i <= CSEnum.CHAT.OUTPUT_TYPE.ALL; i++)
        {
            m_DicOutput.Add(i, new ChatTextInfo());
        }
        
        _reqTimeout = new CSRequestTimeout(6, 5);       // 5초에 6번 이상 요청 불가..
        WhisperUserName = null;
    }

    public void OnUpdateChat( CSEnum.CHAT.OUTPUT_TYPE a_Type, string a_ChatData, AccountUserGrade userGrade, bool a_IsBold, bool a_IsSingleLine)
    {
        // History is recorded only while css1_1 is set. Messages that arrive before
        // Set_ChatController finds the panel are not stored in any buffer.
        if(css1_1 != null)
        {
            OnAdd(a_Type, a_ChatData);
            OnUpdateOutputUI(m_OutputType);
        }

        // 굵은 글씨 텍스트
        if (a_IsBold)
        {
            // Activates s1_7 if it is hidden before writing the line, so the label shows even when
            // the main chat panel is closed.
            if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate("s1_7"))
            {
                TSingleton<UIPrefabManager>.Instance.UIActivate("s1_7");
            }

            var s1_7 = (CSS1_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("s1_7");
            if (s1_7 != null)
            {
                s1_7.UpdateChatLabel(a_ChatData);
            }
        }
    }

    public void OnUpdateInputUI( CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        // The input type is applied only when IsUpdateChattingInputUI allows it. For example,
        // GUILD without a guild leaves both the channel and the UI unchanged.
        if (IsUpdateChattingInputUI(a_Type))
        {
            // The channel number is updated before the UI, so the panel's handler already sees the
            // new channel.
            long l_ChannelID = Instance.GetChattingInputChannel(a_Type);
            SetChattingChannelNumber(l_ChannelID);
            OnUpdateChattingInputTypeUI(a_Type);
        }
    }

    public void OnUpdateOutputUI( CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        if (_ui_UpdateText != null)
        {
            // Sends the whole stored buffer for the tab, not just the newest line.
            _ui_UpdateText(GetChatOutputString(a_Type) );
        }
    }

    public void OnUpdateChattingChannel(ChannelNumber a_ChannelNumber)
    {
        switch (GetChattingChannelType(a_ChannelNumber))
        {
            case CSEnum.CHAT.CHANNEL_TYPE.DEFAULT:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.NORMAL:
                break;

            case CSEnum.CHAT.CHANNEL_TYPE.GUILD:
                break;

            case CSEnum.CHAT.CHANNEL_TYPE.WHISPER:
                break;

            case CSEnum.CHAT.CHANNEL_TYPE.SYSTEM:
                break;

            case CSEnum.CHAT.CHANNEL_TYPE.WORLD:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.AREA:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.DUNGEON:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.NATION:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.GM:
                break;
            case CSEnum.CHAT.CHANNEL_TYPE.ALL:
                break;
            default:
                break;
        }
    }

    public long GetChattingInputChannel(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        // SYSTEM input sends on NORMAL. DEFAULT, GM, ALL and unlisted types read the saved
        // SELECT_CHAT_CHANNEL value from player data.
        long l_Rtn = 0;
        switch (a_Type)
        {
            case CSEnum.CHAT.INPUT_TYPE.NORMAL:
                l_Rtn = (long)ChannelNumber.NORMAL;
                break;
            case CSEnum.CHAT.INPUT_TYPE.GUILD:
                l_Rtn = (long)ChannelNumber.GUILD;
                break;
            case CSEnum.CHAT.INPUT_TYPE.WHISPER:
                l_Rtn = (long)ChannelNumber.WHISPER;
                break;
            case CSEnum.CHAT.INPUT_TYPE.SYSTEM:
                l_Rtn = (long)ChannelNumber.NORMAL;
                break;
            default:
                l_Rtn = CSPlayer.Instance.GetPlayerData(0, (long)uTools.PlayerDataType.SELECT_CHAT_CHANNEL);
                break;
        }
        return l_Rtn;
    }

    public void OnUpdateChattingInputTypeUI(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        m_InputType = a_Type;

        if (css1_1 != null)
        {
            css1_1.OnUpdateChattingInputTypeUI(a_Type);
        }
    }

    public void OnUpdateChattingOutputTypeUI( CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // The tab is stored even when the panel is missing, so later refreshes show it. The text
        // is refreshed for the new tab.
        m_OutputType = a_Type;
        if (css1_1 != null)
        {
            css1_1.OnUpdateChattingOutputTypeUI(a_Type);
        }
        OnUpdateOutputUI(a_Type);
    }

    /// <summary>
    /// 채팅 입력 UI 갱신 가능한지 여부
    /// </summary>
    public bool IsUpdateChattingInputUI(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        // GUILD is allowed only when the player's guild ID is positive. Every other listed type is
        // allowed, and unlisted values return false.
        bool l_Rtn = false;
        switch (a_Type)
        {
            case CSEnum.CHAT.INPUT_TYPE.DEFAULT:
                l_Rtn = true;
                break;
            case CSEnum.CHAT.INPUT_TYPE.NORMAL:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.INPUT_TYPE.GUILD:
                long l_GuildID = CSPlayer.Instance.Get_GuildID_Me();
                if(l_GuildID > 0 )
                {
                    l_Rtn = true;
                }
                break;

            case CSEnum.CHAT.INPUT_TYPE.WHISPER:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.INPUT_TYPE.SYSTEM:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.INPUT_TYPE.GM:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.INPUT_TYPE.ALL:
                l_Rtn = true;
                break;

            default:
                break;
        }

        return l_Rtn;
    }

    public bool IsUpdateChattingOutputUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // Same rule as the input check: GUILD needs a positive guild ID, listed tabs pass, and
        // unlisted values return false.
        bool l_Rtn = false;
        switch (a_Type)
        {
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                l_Rtn = true;
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                long l_GuildID = CSPlayer.Instance.Get_GuildID_Me();
                if (l_GuildID > 0)
                {
                    l_Rtn = true;
                }
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.GM:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.BATTLE:
                l_Rtn = true;
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                l_Rtn = true;
                break;

            default:
                break;
        }

        return l_Rtn;
    }

    public void OnUpdateInputByOutputUI( CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // Only the GUILD and WHISPER tabs keep the matching input type; the other listed tabs fall
        // back to NORMAL. BATTLE and unlisted tabs leave the input unchanged.
        switch (a_Type)
        {
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.GUILD);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.WHISPER);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.GM:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE.NORMAL);
                break;

            default:
                break;
        }
    }

    public void OnUpdateOutputByInputUI( CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        // Falls back to ALL unless the current tab matches the new input. For example, WHISPER
        // input with the GUILD tab open keeps GUILD, but with the SYSTEM tab open it switches to
        // ALL. Without a panel it is always ALL.
        CSEnum.CHAT.OUTPUT_TYPE l_OutputType = CSEnum.CHAT.OUTPUT_TYPE.ALL;;
        if (css1_1 != null)
        {
            switch (a_Type)
            {
                case CSEnum.CHAT.INPUT_TYPE.NORMAL:
                    switch ( css1_1.GetCurrentOutputType())
                    {
                        case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                            l_OutputType = CSEnum.CHAT.OUTPUT_TYPE.NORMAL;
                            break;
                        default:
                            break;
                    }
                    break;

                case CSEnum.CHAT.INPUT_TYPE.GUILD:
                    switch ( css1_1.GetCurrentOutputType())
                    {
                        case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                            l_OutputType = CSEnum.CHAT.OUTPUT_TYPE.GUILD;
                            break;
                        default:
                            break;
                    }
                    break;

                case CSEnum.CHAT.INPUT_TYPE.WHISPER:
                    switch (css1_1.GetCurrentOutputType())
                    {
                        case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                            l_OutputType = CSEnum.CHAT.OUTPUT_TYPE.NORMAL;
                            break;
                        case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                            l_OutputType = CSEnum.CHAT.OUTPUT_TYPE.GUILD;
                            break;
                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
        }

        OnUpdateChattingOutputTypeUI(l_OutputType);
    }

    private CSEnum.CHAT.CHANNEL_TYPE GetChattingChannelType(ChannelNumber a_ChannelNumber)
    {
        // Only GUILD, WHISPER and NORMAL have their own channel type. Every other channel number
        // returns DEFAULT.
        CSEnum.CHAT.CHANNEL_TYPE l_Rtn = CSEnum.CHAT.CHANNEL_TYPE.DEFAULT;

        switch (a_ChannelNumber)
        {
            case ChannelNumber.NATION:
                // 국가
                break;

            case ChannelNumber.AREA:
                // 구역
                break;

            case ChannelNumber.DUNGEON:
                // 던전
                break;

            case ChannelNumber.GM:
                // GM
                break;

            case ChannelNumber.GUILD:
                // 길드
                l_Rtn = CSEnum.CHAT.CHANNEL_TYPE.GUILD;
                break;

            case ChannelNumber.WORLD:
                // 월드
                break;

            case ChannelNumber.WHISPER:
                // 귓속말
                l_Rtn = CSEnum.CHAT.CHANNEL_TYPE.WHISPER;
                break;

            case ChannelNumber.SYSTEM:
                // 시스템
                break;

            case ChannelNumber.NORMAL:
                // 일반
                l_Rtn = CSEnum.CHAT.CHANNEL_TYPE.NORMAL;
                break;

            case ChannelNumber.ALL:
                // 전체
                break;

            default:
                 break;
        }

        return l_Rtn;
    }

    private void SetChattingChannelNumber(long a_ChannelID)
    {
        // Any long value is cast to the enum without a range check.
        m_ChannelNumber = (ChannelNumber)a_ChannelID;
    }

    private bool IsBoldText(Chatting_ParType a_ParType)
    {
        bool l_IsBold = false;

        // Member and item links count as bold; every other ParType does not.
        if(a_ParType == Chatting_ParType.MEMBER )
        {
            l_IsBold = true;
        }
        else if (a_ParType == Chatting_ParType.ITEM)
        {
            l_IsBold = true;
        }

        return l_IsBold;
    }

    private bool IsSingleLineText(Chatting_ParType a_ParType, long a_ParTID)
    {
        bool l_IsSingleLine = false;

        // Reads CMD_GRADE from the Commander table for member links and ITEM_RARITY from the Item
        // table for item links, both keyed by the link's TID.
        if (a_ParType == Chatting_ParType.MEMBER)
        {
            long l_CmdGrade = CSVDataParser.Instance.GetIntData("Commander", "CMD_GRADE", a_ParTID);
            if (l_CmdGrade < 5)
            {
                l_IsSingleLine = false;
            }
        }
        else if (a_ParType == Chatting_ParType.ITEM)
        {
            long l_ItemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", a_ParTID);
            if (l_ItemRarity < 40 )
            {
                l_IsSingleLine = false;
            }
        }

        return l_IsSingleLine;
    }

    private void OnAdd(CSEnum.CHAT.OUTPUT_TYPE a_Type, string chat)
    {
        // Copies one line into several buffers. A GUILD message goes into GUILD, WHISPER and ALL;
        // a SYSTEM line goes only into SYSTEM; a GM line goes only into ALL. DEFAULT is handled
        // the same as NORMAL.
        switch (a_Type)
        {
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.NORMAL].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.NORMAL].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.GUILD].Update_Text(chat);

                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                break;

            // A whisper is copied into every player-chat tab, so it shows whichever of NORMAL,
            // GUILD, WHISPER or ALL is open.
            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.NORMAL].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.GUILD].Update_Text(chat);

                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.SYSTEM].Update_Text(chat);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.GM:
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.BATTLE:
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.BATTLE].Update_Text(chat);
                break;

            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.NORMAL].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.GUILD].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.WHISPER].Update_Text(chat);
                m_DicOutput[CSEnum.CHAT.OUTPUT_TYPE.ALL].Update_Text(chat);
                break;

            default:
                break;
        }
    }

    private CSEnum.CHAT.OUTPUT_TYPE GetChattingOutputType(long a_ChannelID)
    {
        // Only GM, GUILD, WHISPER and NORMAL have their own tab. Any other channel ID, including
        // an unknown number, goes to ALL.
        CSEnum.CHAT.OUTPUT_TYPE l_Rtn = CSEnum.CHAT.OUTPUT_TYPE.DEFAULT;
        switch ((LanvoTra.ChannelNumber)a_ChannelID)
        {
            case ChannelNumber.GM:
                l_Rtn = CSEnum.CHAT.OUTPUT_TYPE.GM;
                break;

            case ChannelNumber.GUILD:   // 길드
                l_Rtn = CSEnum.CHAT.OUTPUT_TYPE.GUILD;
                break;

            case ChannelNumber.WHISPER:   // 귓속말
                l_Rtn = CSEnum.CHAT.OUTPUT_TYPE.WHISPER;
                break;

            case ChannelNumber.NORMAL:   // 일반말
                l_Rtn = CSEnum.CHAT.OUTPUT_TYPE.NORMAL;
                break;

            default:
                l_Rtn = CSEnum.CHAT.OUTPUT_TYPE.ALL;
                break;
        }

        return l_Rtn;
    }

    private bool _IsContinuousChat = false;
    /// <summary>
    /// Set in Set_ChatController. A non-null value is what lets OnUpdateChat store history and lets
    /// the UI-update methods forward to the panel.
    /// </summary>
    private CSS1_1 css1_1 = null;
    private CSS1_7 css1_7 = null;
    /// <summary>
    /// Set to true by OnClicked_ChatLInk just before a user-info request is sent.
    /// </summary>
    public bool IsRequestUserInfo = false;
}
