/*
 * Lets the player pick a guild flag background and pattern from the "GuildFlag" CSV table, preview
 * them, and apply the choice. InitUI runs first: it stores the guild ID, loads the current
 * background and pattern keys from the guild or from the g1_1 screen, and refreshes the icon,
 * preview and grid controls. Toggling a grid entry stores its key as the background or pattern,
 * depending on the entry's GFG_TYPE, and updates the previews. The change button checks each key's
 * level requirement. It then sends a change request for an existing guild, or hands the keys back
 * to g1_1 when there is no guild.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG1_18 : UIManager2
{
    /// <summary>
    /// A value of 0 means there is no guild, and then only flags whose required level is 1 or less
    /// count as available.
    /// </summary>
    long mGuildID = 0;
    /// <summary>
    /// Key of the selected background row in GuildFlag; 0 means nothing is selected yet, so the
    /// grid falls back to its first entry.
    /// </summary>
    long mBackgroundID = 0;
    /// <summary>
    /// Key of the selected pattern row in GuildFlag, with the same 0 rule as mBackgroundID.
    /// </summary>
    long mPatternID = 0;

    public CSG1_18()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // Each control name is bound to a callback that returns either localized label text or an
        // image name for that control.
        SpecialControlHandler.Add("g1_18_1_0_Label", Onxxx_TitleLabel);

        SpecialControlHandler.Add("g1_18_2_0_0_Label", Onxxx_BGLabel);
        SpecialControlHandler.Add("g1_18_2_1_0_Label", Onxxx_ColorLabel);
        SpecialControlHandler.Add("g1_18_2_2_0_Label", Onxxx_PatternLabel);
        SpecialControlHandler.Add("g1_18_8_Label", Onxxx_PreviewLabel);
        SpecialControlHandler.Add("g1_18_6_0_Label", Onxxx_ChangeBtnLabel);
        SpecialControlHandler.Add("g1_18_7_0_Label", Onxxx_CancelBtnLabel);

        // Both preview controls and both small icons use Onxxx_PreviewBG, so they get the image
        // file name with its folder part removed.
        SpecialControlHandler.Add("g1_18_5_0_BG", Onxxx_PreviewBG);
        SpecialControlHandler.Add("g1_18_5_1_Pattern", Onxxx_PreviewBG);

        // Grid item icons get the full GFG_IMG_PATH, not the trimmed name the previews use.
        SpecialControlHandler.Add("g1_18_4_0_0_1_Icon", Onxxx_FlagItemIcon);
        SpecialControlHandler.Add("g1_18_4_0_0_3_ReqLevel", Onxxx_FlagItemLevel);

        SpecialControlHandler.Add("g1_18_2_0_2_Icon", Onxxx_PreviewBG);
        SpecialControlHandler.Add("g1_18_2_2_2_Icon", Onxxx_PreviewBG);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // Close and cancel share one handler that deletes the screen without applying the
        // selection.
        EventButtonAdder("g1_18_1_1_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder("g1_18_2_0_1_Sprite", "OnClickBGBtn");
        EventButtonAdder("g1_18_2_2_1_Sprite", "OnClickPatternBtn");
        EventButtonAdder("g1_18_6_ChangeBtn", "OnClickChangeBtn");
        EventButtonAdder("g1_18_7_CancelBtn", "OnClickCloseBtn");
    }

    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (a_go == null)
            return;

        UIToggle btn = a_go.GetComponent<UIToggle>();
        if (btn == null)
            return;

        // After the base handling, only toggles in group 11 that have just turned on change the
        // selection; all other toggles are ignored.
        if (btn.group == 11 && btn.value == true)
        {
            UIContents uc = btn.GetComponent<UIContents>();
            long keyValue = uc.GetKeyValue();
            // GFG_TYPE 1 marks a background row and 2 a pattern row; any other type changes
            // neither key but still reaches the change-button refresh below.
            long type = CSVDataParser.Instance.GetCSVIntData("GuildFlag", "GFG_TYPE", keyValue);

            if (type == 1)
            {
                mBackgroundID = keyValue;
                TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, keyValue, "g1_18_5_0_BG");
                TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, keyValue, "g1_18_2_0_2_Icon");
            }
            else if (type == 2)
            {
                mPatternID = keyValue;
                TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, keyValue, "g1_18_5_1_Pattern");
                TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, keyValue, "g1_18_2_2_2_Icon");
            }

            // Sends the key just selected to the change button's children.
            TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, keyValue, "g1_18_6_ChangeBtn");
        }
    }

    /// <summary>
    /// Rebuilds the icon grid, using a_keyValue as the GFG_TYPE filter (1 for backgrounds, 2 for
    /// patterns).
    /// </summary>
    public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long a_keyValue)
    {
        base.UpdateGridControls(uigo, gridBuilder, a_keyValue);

        if (gridBuilder != null)
        {
            // The old entries are cleared first, so switching between the background and pattern
            // lists never mixes the two.
            gridBuilder.ClearAndDestroy(this);

            if (uigo.name == "g1_18_4_0_IconGrid")
            {
                List<long> imageList = new List<long>();

                // Collects every GuildFlag key whose GFG_TYPE equals a_keyValue; for example,
                // a_keyValue 2 yields all pattern rows.
                imageList = CSVDataParser.Instance.GetColumnSameList("GuildFlag", "GFG_TYPE", a_keyValue.ToString());

                for (int i = 0; i < imageList.Count; ++i)
                {
                    SortingData2 sd = new SortingData2();
                    sd.KeyValue = imageList[i];
                    gridBuilder.AddData(i, sd);
                }

                gridBuilder.ReMakeTable(this, false);

                UIGrid grid = uigo.GetComponent<UIGrid>();
                grid.repositionNow = true;

                if (imageList.Count > 0)
                {
                    // The first entry is the default selection; a stored positive key replaces it,
                    // and if that key is not in the grid, child becomes null and nothing is
                    // selected.
                    GameObject child = gridBuilder.GetChild(0);

                    if (a_keyValue == 1)
                    {
                        if (mBackgroundID > 0)
                        {
                            child = gridBuilder.GetChildByKeyValue(mBackgroundID);
                        }
                    }
                    else if (a_keyValue == 2)
                    {
                        if (mPatternID > 0)
                        {
                            child = gridBuilder.GetChildByKeyValue(mPatternID);
                        }
                    }

                    if (child != null)
                    {    
                        UIToggle toggle = child.GetComponentInChildren<UIToggle>();

                        // The handler is also called directly after setting the toggle, so the
                        // stored key, previews and change button follow the preselected entry.
                        toggle.value = true;
                        ToggleEventHandlerOnlyGrid(0, toggle.gameObject);
                    }
                }

            }
        }
    }

    void OnClickCloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    void OnClickBGBtn()
    {
        // Type 1 lists the background entries.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_18", "g1_18_4_0_IconGrid", 1);

    }

    void OnClickPatternBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_18", "g1_18_4_0_IconGrid", 2);
    }

    void OnClickChangeBtn()
    {
        bool ableBG = false;
        bool ablePT = false;

        // Both keys must pass; for example, a background that requires level 3 in a guild at level
        // 2 fails, and the error message is shown.
        ableBG = IsAvailableFlag(mBackgroundID);
        ablePT = IsAvailableFlag(mPatternID);

        if (ableBG == true && ablePT == true)
        {
            // With a guild, the change goes to GuildManager; without one, the keys are written
            // back into g1_1, the same screen InitUI reads them from when no guild is found.
            if (mGuildID > 0)
            {
                LanvoTra.PlayerData.GuildManager.Instance.Request_ChangeFlag(mBackgroundID, mPatternID);
            }
            else
            {
                CSG1_1 g1_1 = (CSG1_1)TSingleton< UIPrefabManager >.Instance.GetUIManager("g1_1");
                if (g1_1 != null)
                {
                    g1_1.SetFlagInfo(mBackgroundID, mPatternID);
                }
            }

            // The screen closes in both branches, even when g1_1 is not found and the keys go
            // nowhere.
            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
            return;
        }

        // Reached only when at least one of the two keys fails its level requirement.
        MsgSystem2.Instance.OnMessage("GSYS_SYMBOL_ERROR_LEVEL", 0, 0, null, null, null);

    }

    string Onxxx_FlagItemIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string iconImagePath = string.Empty;

        if (keyValue > 0)
        {
            iconImagePath = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", keyValue);
        }

        return iconImagePath;
    }

    /// <summary>
    /// Builds the required-level text and wraps it in colour tags when the requirement is not met.
    /// For example, required level 5 with guild level 3 gives "[" + red hex + "]Lv. 5[-]", and
    /// required level 2 with guild level 4 gives plain "Lv. 2". It applies the same rule as
    /// IsAvailableFlag, so the two must be changed together.
    /// </summary>
    string Onxxx_FlagItemLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string info = string.Empty;

        if (keyValue > 0)
        {
            bool isHigh = false;
            long reqLevel = CSVDataParser.Instance.GetIntData("GuildFlag", "GFG_GLEVLE", keyValue);

            if (mGuildID > 0)
            {
                Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
                // The value read under 18003 is the one compared against GFG_GLEVLE as the guild's
                // level.
                long level = guild.GetVarValue(18003);

                if (reqLevel > level)
                {
                    info = "[";
                    info += CSReadOnly.COLOR_HEX_RED_BRIGHT;
                    info += "]";
    
                    isHigh = true;
                }
            }
            else
            {
                // Without a guild, any requirement above 1 is marked as too high.
                if (reqLevel > 1)
                {
                    info = "[";
                    info += CSReadOnly.COLOR_HEX_RED_BRIGHT;
                    info += "]";
    
                    isHigh = true;
                }
            }

            info += "Lv. " + reqLevel;

            if (isHigh == true)
            {
                // "[-]" closes the colour tag opened above, so it is added only when one was
                // opened.
                info += "[-]";
            }
        }


        return info;
    }

    string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_18__1");
    }

    string Onxxx_BGLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_18__2");
    }

    string Onxxx_ColorLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_18__3");
    }

    string Onxxx_PatternLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_18__4");
    }

    string Onxxx_PreviewLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_18__5");
    }

    string Onxxx_ChangeBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_18__6");
    }

    string Onxxx_CancelBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_18__7");
    }



    /// <summary>
    /// Trims the path to the part after its last '/', so "a/b/c" becomes "c"; a path without '/' is
    /// kept whole, and keys of 0 or less give an empty string.
    /// </summary>
    string Onxxx_PreviewBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string iconImagePath = string.Empty;

        if (keyValue > 0)
        {
            iconImagePath = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", keyValue);

            int startIndex = iconImagePath.LastIndexOf('/');
            if (startIndex >= 0)
            {
                iconImagePath = iconImagePath.Substring(startIndex + 1);
            }
        }

        return iconImagePath;
    }

    /// <summary>
    /// Same lookup as the preview callback but returns the full path untrimmed.
    /// </summary>
    string Onxxx_PreviewPattern(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string iconImagePath = string.Empty;

        if (keyValue > 0)
        {
            iconImagePath = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", keyValue);
        }

        return iconImagePath;
    }

    /// <summary>
    /// Its only effect is to enable the button when IsAvailableFlag passes for the given key; the
    /// returned text is always empty.
    /// </summary>
    string Onxxx_ChangeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        string textVAR = string.Empty;

        if (keyValue > 0)
        {
            UIButton btn = cgo.GetComponent<UIButton>();
            btn.isEnabled = IsAvailableFlag(keyValue);
        }

        return textVAR;
    }

    /// <summary>
    /// A flag is available when its GFG_GLEVLE does not exceed the guild's level, or does not
    /// exceed 1 when mGuildID is 0.
    /// </summary>
    bool IsAvailableFlag(long flagID)
    {
        bool available = true;
        long reqLevel = CSVDataParser.Instance.GetIntData("GuildFlag", "GFG_GLEVLE", flagID);

        if (mGuildID > 0)
        {
            Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);
            long level = guild.GetVarValue(18003);

            if (reqLevel > level)
            {
                available = false;
            }
        }
        else
        {
            if (reqLevel > 1)
            {
                available = false;
            }
        }

        return available;
    }

    /// <summary>
    /// Entry point that must run before the screen is used; guildID defaults to 0, meaning no
    /// guild.
    /// </summary>
    public void InitUI(long guildID = 0)
    {
        mGuildID = guildID;

        // The lookup runs even for ID 0; when no guild is returned, the current keys come from
        // g1_1's stored flag info instead.
        Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(mGuildID);

        if (guild != null)
        {
            mBackgroundID = guild.GetVarValue(18010);
            mPatternID = guild.GetVarValue(18011);
        }
        else
        {
            CSG1_1 g1_1 = (CSG1_1)TSingleton< UIPrefabManager >.Instance.GetUIManager("g1_1");
            g1_1.GetFlagInfo(out mBackgroundID, out mPatternID);
        }

        // The current keys are pushed to the icons and previews before the grid is built, so they
        // show even if no grid entry ends up selected.
        TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, mBackgroundID, "g1_18_2_0_2_Icon");
        TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, mPatternID, "g1_18_2_2_2_Icon");

        TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, mBackgroundID, "g1_18_5_0_BG");
        TSingleton< UIPrefabManager >.Instance.SendMsg("uimainroot", "g1_18", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, mPatternID, "g1_18_5_1_Pattern");


        // Both lists are built in turn, pattern first, so that each stored key is preselected; the
        // type 1 call comes last, leaving the background list on screen.
        TSingleton< UIPrefabManager >.Instance.UpdateGrid("g1_18", "g1_18_4_0_IconGrid", 2);
        TSingleton< UIPrefabManager >.Instance.UpdateGrid("g1_18", "g1_18_4_0_IconGrid", 1);
    }
}
