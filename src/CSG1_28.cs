/*
 * Shows a paged list of guilds, one grid row per guild ID. InitUIManager registers per-control
 * callbacks that return each control's text or image path, and binds the buttons by method name.
 * UpdateGridControls fills the grid from GuildManager's guild ID list, so each row's callbacks
 * receive that guild's ID as keyValue and look the guild up with Find_Guild. The paging buttons
 * move GuildManager's page, clear its list and request a new one. Closing the window also removes
 * the g1_29 search window and resets GuildManager's list state.
 */
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;

public class CSG1_28 : UIManager2
{
    public CSG1_28()
    {
    }
    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each key is a control name mapped to a callback that returns the control's content;
        // resultType tells the caller whether that content is a localized string, an image path,
        // or nothing (None) because the callback changed the control itself.
        SpecialControlHandler.Add("g1_28_2_1_0_0_1_0_Label", Onxxx_g1_28_2_1_1_1_1_1_Label);
        SpecialControlHandler.Add("g1_28_2_1_0_0_8_0_Label", Onxxx_g1_28_2_1_0_0_8_0_Label);
        SpecialControlHandler.Add("g1_28_2_1_0_0_2_0_BG", Onxxx_GuildFlagBG);
        SpecialControlHandler.Add("g1_28_2_1_0_0_2_1_Shape", Onxxx_GuildFlagShape);
        SpecialControlHandler.Add("g1_28_2_1_0_0_3_Name", Onxxx_GuildName);
        SpecialControlHandler.Add("g1_28_2_1_0_0_4_Level", Onxxx_GuildLevel);
        SpecialControlHandler.Add("g1_28_2_1_0_0_5_Point", Onxxx_GuildMemberCount);
        // The enter and info buttons share Onxxx_MoveBtn, so both are disabled together on the row
        // of the player's own guild.
        SpecialControlHandler.Add("g1_28_2_1_0_0_1_Btn", Onxxx_MoveBtn);
        SpecialControlHandler.Add("g1_28_2_1_0_0_8_InfoBtn", Onxxx_MoveBtn);
        SpecialControlHandler.Add("g1_28_3_2_PageLabel", Onxxx_PageLabel);
        SpecialControlHandler.Add("g1_28_1_2_Title", Onxxx_TitleLabel);
        SpecialControlHandler.Add("g1_28_3_3_0_Label", Onxxx_SearchBtnLabel);

        // The button handlers are given as method-name strings, so renaming an OnClick_ method
        // means changing the matching string in InitButtonHandler as well.
        InitButtonHandler();
    }

    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long a_keyValue)
    {
        base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

        if (gridBuilder != null)
        {
            // The order matters: InitDataWithoutDelete prepares the grid, AddData fills each row
            // by index, and AddMakeTable builds the rows from that data.
            gridBuilder.InitDataWithoutDelete(uimanager: this);

            // Each entry is a guild ID; it becomes the row's KeyValue and later reaches the
            // callbacks as keyValue. For example, the list [101, 205] gives row 0 the key 101 and
            // row 1 the key 205.
            List<long> m_list = GuildManager.Instance.GetList_Guild();
            for (int i = 0, cnt = m_list.Count; i < cnt; i++)
            {
                LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                data.KeyValue = m_list[i];

                gridBuilder.AddData(index: i, sdata: data);
            }

            gridBuilder.AddMakeTable(uimanager: this);
        }
    }

    void InitButtonHandler()
    {
        EventButtonAdder("g1_28_1_1_Close", "OnClick_CloseBtn");

        EventButtonAdder_ParamGameObject("g1_28_2_1_0_0_1_Btn", "OnClick_GuildEnterBtn");
        EventButtonAdder_ParamGameObject("g1_28_2_1_0_0_8_InfoBtn", "OnClick_GuildInfoBtn");


        EventButtonAdder("g1_28_3_0_PrevBtn", "OnClick_PrevBtn");
        EventButtonAdder("g1_28_3_1_NextBtn", "OnClick_NextBtn");
        EventButtonAdder("g1_28_3_3_SearchBtn", "OnClick_SearchBtn");
    }

    string Onxxx_g1_28_2_1_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString(key_str: "CSG1_28__1");
    }

    string Onxxx_g1_28_2_1_0_0_8_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString(key_str: "CSG1_28__5");
    }

    /// <summary>
    /// Returns an empty path when keyValue matches no guild in GuildManager, and a flag image path
    /// from the guild's background ID otherwise.
    /// </summary>
    string Onxxx_GuildFlagBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string path = string.Empty;
        Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
        if (guild != null)
        {
            long val = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_FLAG_BG_ID);

            path = GuildManager.Instance.GetPath_TempGuildFlag(flagShape: val);
        }
        return path;
    }

    string Onxxx_GuildFlagShape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string path = string.Empty;
        Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
        if (guild != null)
        {
            long val = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_FLAG_SHAPE_ID);

            path = GuildManager.Instance.GetPath_TempGuildFlag(flagShape: val);
        }
        return path;
    }

    /// <summary>
    /// Returns the guild's name, or null when keyValue matches no guild.
    /// </summary>
    string Onxxx_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
        if (guild != null)
        {
            long val = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_LEVEL);

            return guild.Name;
        }
        return null;
    }

    /// <summary>
    /// A guild at level 7 shows "Lv. 7"; an unknown guild gives null.
    /// </summary>
    string Onxxx_GuildLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
        if (guild != null)
        {
            long val = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_LEVEL);

            return "Lv. " + val;
        }

        return null;
    }

    /// <summary>
    /// Rows with a positive key first get an enabled button, which is then disabled if the row is
    /// the player's own guild. With the player in guild 205, row 205 is disabled and row 101 stays
    /// enabled. Rows with a key of zero or less are left untouched.
    /// </summary>
    string Onxxx_MoveBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            UIButton button = cgo.GetComponent<UIButton>();
            button.isEnabled = true;

            long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
            if (myGuildID == keyValue)
            {
                button.isEnabled = false;
            }
        }

        return null;
    }

    /// <summary>
    /// The text is the localized prefix followed by count/max. With 12 members and a maximum of 30
    /// it shows the prefix and then "12/30". An unknown guild shows "0/0" without the prefix.
    /// </summary>
    string Onxxx_GuildMemberCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        Guild guild = GuildManager.Instance.Find_Guild(guildID: keyValue);
        if (guild != null)
        {
            long memberCnt = guild.GetVarValue(key: (int)eGUILD_VAR_TYPE.GUILD_VAR_MEMBER_CNT);

            return CSUtils.GetLocalString(key_str: "CSG1_28__2") + memberCnt + "/" + GuildManager.Instance.GetMaxMemberCount(guildID: keyValue);
        }

        return "0/0";
    }

    /// <summary>
    /// Page 2 of 5 shows "2/5"; both numbers come from GuildManager unchanged.
    /// </summary>
    string Onxxx_PageLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long current = GuildManager.Instance.CurGuildPage;
        long total = GuildManager.Instance.TotalGuildPage;

        return current + "/" + total;
    }

    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string val = string.Empty;

        val = CSUtils.GetLocalString(key_str: "CSG1_28__3");

        return val;
    }

    string Onxxx_SearchBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string val = string.Empty;

        val = CSUtils.GetLocalString(key_str: "CSG1_28__4");

        return val;
    }

    /// <summary>
    /// The window is removed by its own GameObject name.
    /// </summary>
    void OnClick_CloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(strUIPrefabName: gameObject.name);
    }

    /// <summary>
    /// The clicked button's UIContents carries the row's guild ID, which is sent with type 0. A
    /// button without UIContents does nothing.
    /// </summary>
    void OnClick_GuildEnterBtn(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyvalue = contents.GetKeyValue();
            GuildManager.Instance.Request_EnterGuildAgit(guildID: keyvalue, type: 0);
        }
    }

    void OnClick_GuildInfoBtn(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyvalue = contents.GetKeyValue();
            GuildManager.Instance.Request_Guild_Detail(guildID: keyvalue);
        }
    }

    /// <summary>
    /// Only when MovePrevPage returns true is input blocked, then the cached list cleared before
    /// the new page is requested.
    /// </summary>
    void OnClick_PrevBtn()
    {
        bool ret = GuildManager.Instance.MovePrevPage();
        if (ret)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(prevent: true);

            GuildManager.Instance.ResetGuildList();
            GuildManager.Instance.Request_GuildList();
        }
    }

    /// <summary>
    /// Same sequence as OnClick_PrevBtn, gated on MoveNextPage returning true.
    /// </summary>
    void OnClick_NextBtn()
    {
        bool ret = GuildManager.Instance.MoveNextPage();
        if (ret)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(prevent: true);

            GuildManager.Instance.ResetGuildList();
            GuildManager.Instance.Request_GuildList();
        }
    }

    /// <summary>
    /// Opens the g1_29 guild search window over this list.
    /// </summary>
    void OnClick_SearchBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen(uiPrefName: "g1_29", open_DestroyPrefab: true);
    }

    /// <summary>
    /// Besides its own Release, closing the list also deletes the g1_29 window and clears
    /// GuildManager's IsRequest_GuildAgit flag and guild list, so the search window does not
    /// outlive the list.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();

        TSingleton<UIPrefabManager>.Instance.UIDelete(strUIPrefabName: "g1_29");

        GuildManager.Instance.IsRequest_GuildAgit = false;
        GuildManager.Instance.ResetList_Guild();
    }
}
