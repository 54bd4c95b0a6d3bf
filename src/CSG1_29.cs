/*
 * Runs a guild-search popup: the player types a name, and the search button sends it to
 * GuildManager with Request_Search_Guild. mIsAfterSearch, set from outside through IsAfterSearch,
 * switches the input placeholder and the search button text. It also makes the next search press
 * or input selection send a reset message to uimainroot instead of searching. The result area is
 * driven by keyValue: a positive value is a found guild ID whose flag, name and level are shown,
 * and zero or less hides the area. The result button joins or enters a guild depending on whether
 * the g1_1 UI exists.
 */
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;

public class CSG1_29 : UIManager2
{
    /// <summary>
    /// False while waiting for a search. This class only clears it, through input selection or a
    /// second search press; it is set to true only from outside.
    /// </summary>
    bool mIsAfterSearch;

    public bool IsAfterSearch
    {
        set { mIsAfterSearch = value; }
    }

    public CSG1_29()
    {
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g1_29_1_1_Title", Onxxx_TitleLabel);
        SpecialControlHandler.Add("g1_29_2_1_0_Label", Onxxx_InputLabel);
        SpecialControlHandler.Add("g1_29_2_2_Label", Onxxx_TipLabel);
        SpecialControlHandler.Add("g1_29_2_3_0_Label", Onxxx_SearchBtnLabel);
        SpecialControlHandler.Add("g1_29_2_4_0_Label", Onxxx_CancelBtnLabel);

        // The result group is shown only for a positive keyValue. Its child controls check
        // keyValue themselves, so they return empty or null when there is no result.
        SpecialControlHandler.Add("g1_29_2_5_Result", Onxxx_ResultUI);
        SpecialControlHandler.Add("g1_29_2_5_1_0_Label", Onxxx_EnterBtnLabel);
        SpecialControlHandler.Add("g1_29_2_5_2_0_BG", Onxxx_GuildFlagBG);
        SpecialControlHandler.Add("g1_29_2_5_2_1_Shape", Onxxx_GuildFlagShape);
        SpecialControlHandler.Add("g1_29_2_5_3_Name", Onxxx_GuildName);
        SpecialControlHandler.Add("g1_29_2_5_4_Level", Onxxx_GuildLevel);

        InitButtonHandler();
        InitEventHandler();
    }

    void InitButtonHandler()
    {
        EventButtonAdder("g1_29_2_3_SearchBtn", "OnClick_SearchBtn");
        EventButtonAdder("g1_29_2_4_CancelBtn", "OnClick_CloseBtn");

        // The handler is fixed here when the buttons are bound, while Onxxx_EnterBtnLabel checks
        // the same g1_1 condition on every refresh to choose its label.
        if ( TSingleton<UIPrefabManager>.Instance.IsUIManger(uiPrefName: "g1_1") == true)
        {
            EventButtonAdder_ParamGameObject("g1_29_2_5_1_Btn", "OnClick_GuildJoinBtn");
        }
        else
        {
            EventButtonAdder_ParamGameObject("g1_29_2_5_1_Btn", "OnClick_GuildEnterBtn");
        }
    }

    void InitEventHandler()
    {
        // Selecting the input box calls OnSelect_SearchInput, which is how a shown result gets
        // cleared when the player starts typing again.
        AddEvent(controlName: "g1_29_2_1_Input", callbackName: "OnSelect_SearchInput", eventType: CSEnum.INPUT.EVENT_TYPE.SELECT);
    }

    /// <summary>
    /// If no control with that name exists, no event is added. The callback is found by name on
    /// this component, passed as a_Target.
    /// </summary>
    void AddEvent(string controlName, string callbackName, CSEnum.INPUT.EVENT_TYPE eventType)
    {
        GameObject go = GetGameObject(a_Key: controlName);
        if (go != null)
        {
            TSingleton<CSInputHandler>.Instance.AddEvent(a_ID: 0, a_GO: go, a_FuncName: callbackName, a_Type: eventType, a_Target: this);
        }
    }

    /// <summary>
    /// Only after a search: it clears the flag and sends the same reset message as the search
    /// button's second press. Before a search, selecting the input does nothing.
    /// </summary>
    void OnSelect_SearchInput(GameObject go, long id)
    {
        
        // 이후엔 검색창 초기화
        if (mIsAfterSearch)
        {
            mIsAfterSearch = false;
            TSingleton<UIPrefabManager>.Instance.SendMsg(uiPrefName: "uimainroot", value: "g1_29", message: UIMessage.UI_UPDATE_PAR_GAMEOBJECT, par1: 0, par2: 0, option: "g1_29");
        }
    }

    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string val = string.Empty;

        val = CSUtils.GetLocalString(key_str: "CSG1_29__1");

        return val;
    }

    string Onxxx_InputLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string val = string.Empty;

        // There are three cases. Before a search, the text is CSG1_29__2. After a search with
        // keyValue 0, it is CSG1_29__3. After a search with any other keyValue, it is an empty
        // string.
        if (!mIsAfterSearch)
            val = CSUtils.GetLocalString(key_str: "CSG1_29__2");
        else if (mIsAfterSearch && keyValue == 0)
            val = CSUtils.GetLocalString(key_str: "CSG1_29__3");
        
        return val;
    }

    string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string val = string.Empty;

        val = CSUtils.GetLocalString(key_str: "CSG1_29__4");

        return val;
    }

    string Onxxx_SearchBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string val = string.Empty;
        // The same button reads CSG1_29__5 before a search and CSG1_29__6 after one, matching the
        // two branches of OnClick_SearchBtn.
        if (!mIsAfterSearch)
            val = CSUtils.GetLocalString(key_str: "CSG1_29__5");
        else
            val = CSUtils.GetLocalString(key_str: "CSG1_29__6");

        return val;
    }

    string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string val = string.Empty;

        val = CSUtils.GetLocalString(key_str: "CSG1_29__7");

        return val;
    }

    /// <summary>
    /// A keyValue of 101 activates the result object; a keyValue of 0 deactivates it. resultType is
    /// None because the callback toggles the object itself.
    /// </summary>
    string Onxxx_ResultUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            cgo.SetActive(true);
        }
        else
        {
            cgo.SetActive(false);
        }

        return null;
    }

    string Onxxx_EnterBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string val = string.Empty;

        // The label is CSG1_29__9 while g1_1 exists, matching the join handler, and CSG1_29__8
        // otherwise, matching the enter handler.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(uiPrefName: "g1_1") == true)
            val = CSUtils.GetLocalString(key_str: "CSG1_29__9");
        else
            val = CSUtils.GetLocalString(key_str: "CSG1_29__8");

        return val;
    }

    string Onxxx_GuildFlagBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string path = string.Empty;
        // With no result (keyValue zero or less), an empty path is returned without a guild
        // lookup.
        if (keyValue > 0)
        {
            Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
            if (guild != null)
            {
                long val = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_FLAG_BG_ID);

                path = GuildManager.Instance.GetPath_TempGuildFlag(flagShape: val);
            }
        }
        return path;
    }

    string Onxxx_GuildFlagShape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string path = string.Empty;
        if (keyValue > 0)
        {
            Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
            if (guild != null)
            {
                long val = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_FLAG_SHAPE_ID);

                path = GuildManager.Instance.GetPath_TempGuildFlag(flagShape: val);
            }
        }
        return path;
    }


    /// <summary>
    /// Returns null when there is no result or the ID matches no cached guild.
    /// </summary>
    string Onxxx_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        if (keyValue > 0)
        {
            Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
            if (guild != null)
            {
                long val = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_LEVEL);

                return guild.Name;
            }
        }
        return null;
    }

    /// <summary>
    /// A found guild at level 3 shows "Lv. 3".
    /// </summary>
    string Onxxx_GuildLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        if (keyValue > 0)
        {
            Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
            if (guild != null)
            {
                long val = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_LEVEL);

                return "Lv. " + val;
            }
        }

        return null;
    }

    void OnClick_CloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(strUIPrefabName: gameObject.name);
    }

    /// <summary>
    /// On the first press the text is captured, then the input value and its label are cleared
    /// before the request is sent, so even an empty string is sent. This method never sets
    /// mIsAfterSearch to true.
    /// </summary>
    void OnClick_SearchBtn()
    {
        UIInput input = GetGameObject(a_Key: "g1_29_2_1_Input").GetComponent<UIInput>();

        // 정상적인 검색이 끝나면,
        if(!mIsAfterSearch)
        {
            string search = input.value;

            // 검색창 초기화
            input.value = string.Empty;
            input.label.text = string.Empty;

            GuildManager.Instance.Request_Search_Guild(guildName: search);
        }
        else
        {
            mIsAfterSearch = false;
            TSingleton<UIPrefabManager>.Instance.SendMsg(uiPrefName: "uimainroot", value: "g1_29", message: UIMessage.UI_UPDATE_PAR_GAMEOBJECT, par1: 0, par2: 0, option: "g1_29");
        }
    }

    /// <summary>
    /// Sends the result's guild ID with type 0, the same request the list window's enter button
    /// makes.
    /// </summary>
    void OnClick_GuildEnterBtn(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();

        Debug.LogWarning(message: "<color=aqua> Clicked 입장. " + contents.GetKeyname() + " " + contents.GetKeyValue() + " </color>");

        long guild_id = contents.GetKeyValue();
        long keyVal = 0;
        GuildManager.Instance.Request_EnterGuildAgit(guildID: guild_id, type: keyVal);
    }

    /// <summary>
    /// If the guild ID is in GuildManager's cache, the GSYS_APPLICANT message is raised with that
    /// ID. Otherwise GSYS_NO_GUILD is raised with key 0.
    /// </summary>
    void OnClick_GuildJoinBtn(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();

        Debug.LogWarning(message: "<color=aqua> Clicked 가입 신청. " + contents.GetKeyname() + " " + contents.GetKeyValue() + " </color>");

        long guild_id = contents.GetKeyValue();
        Guild guild = GuildManager.Instance.Find_Guild(guildID: guild_id);
        if(guild != null)
        {
            MsgSystem2.Instance.OnMessage(MSG_ID: "GSYS_APPLICANT", KeyVar: 0, KeyValue: contents.GetKeyValue(), titlexxx: null, contentslist: null, controlxxx: null);
        }
        else
        {
            MsgSystem2.Instance.OnMessage(MSG_ID: "GSYS_NO_GUILD", KeyVar: 0, KeyValue: 0, titlexxx: null, contentslist: null, controlxxx: null);
        }
    }

    /// <summary>
    /// Unlike the list window, closing the popup only calls Release and leaves GuildManager's state
    /// as it is.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }
}
