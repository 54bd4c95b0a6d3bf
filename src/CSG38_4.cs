/*
 * Drives a castle detail panel built on UIManager2, filling its controls from a castle key value
 * through handlers that are looked up by control name. InitUIManager maps each named control to an
 * Onxxx handler. Each handler gets the control's key value, reads the "Castle" CSV table or the
 * shared CSGuildBattleCastleManager singleton, and either returns a text or image name or changes
 * the control directly. Button clicks read the key value from the clicked object's UIContents,
 * then send a packet request, request guild details, or open the g38_10 panel. Closing the panel
 * deletes g38_10 and resets the selection on g38_1.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using LanvoTra.PlayerData;


public partial class CSG38_4 : UIManager2
{
    public CSG38_4()
    {
    }

    protected override void OnDestroy()
    {
        // The g38_10 panel is opened from the drop-info button, so it is deleted here before
        // Release; otherwise it would outlive this panel.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g38_10");

        Release();
    }

    public override void OnBackButton()
    {
        // When g38_1 is not open, the reset is skipped and the base back handling still runs. The
        // cast assumes that whatever is registered as g38_1 is a CSG38_1.
        UIManager2 a_manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_1");
        if (a_manager != null)
        {
            ((CSG38_1)a_manager).OnResetSelectUI();
        }

        base.OnBackButton();
    }

    protected override void InitUIManager()
    {
        // Each control name is bound to the handler that supplies its content. A handler returns
        // the value to show and reports its kind through its out ScriptNameType: StringName for
        // text, ImageName for a sprite path, or None when it changes the control itself.
        SpecialControlHandler.Add("g38_4_1_1_1_Title", Onxxx_g38_4_1_1_1_Title);
        SpecialControlHandler.Add("g38_4_2_Center", Onxxx_g38_4_2_Center);
        SpecialControlHandler.Add("g38_4_2_1_Desc", Onxxx_g38_4_2_1_Desc);
        SpecialControlHandler.Add("g38_4_2_3_Resource", Onxxx_g38_4_2_3_Resource);
        SpecialControlHandler.Add("g38_4_2_6_Label", Onxxx_g38_4_2_6_Label);

        SpecialControlHandler.Add("g38_4_2_2_Btns", Onxxx_g38_4_2_2_Btns);

        SpecialControlHandler.Add("g38_4_2_2_0_Btn", Onxxx_g38_4_2_2_0_Btn);
        SpecialControlHandler.Add("g38_4_2_2_0_0_Label", Onxxx_g38_4_2_2_0_0_Label);

        SpecialControlHandler.Add("g38_4_2_2_1_Btn", Onxxx_g38_4_2_2_1_Btn);
        SpecialControlHandler.Add("g38_4_2_2_1_0_Label", Onxxx_g38_4_2_2_1_0_Label);

        SpecialControlHandler.Add("g38_4_2_2_2_Btn", Onxxx_g38_4_2_2_2_Btn);
        SpecialControlHandler.Add("g38_4_2_2_2_0_Label", Onxxx_g38_4_2_2_2_0_Label);

        SpecialControlHandler.Add("g38_4_2_4_1_Guild", Onxxx_g38_4_2_4_1_Guild);
        SpecialControlHandler.Add("g38_4_2_4_1_0_1_Icon", Onxxx_g38_4_2_4_1_0_1_Icon);
        SpecialControlHandler.Add("g38_4_2_4_1_0_2_Shape", Onxxx_g38_4_2_4_1_0_2_Shape);
        SpecialControlHandler.Add("g38_4_2_4_1_1_GuildName", Onxxx_g38_4_2_4_1_1_GuildName);
        SpecialControlHandler.Add("g38_4_2_4_2_InfoBtn", Onxxx_g38_4_2_4_2_InfoBtn);
        SpecialControlHandler.Add("g38_4_2_4_2_0_Name", Onxxx_g38_4_2_4_2_0_Name);
        SpecialControlHandler.Add("g38_4_2_4_3_Desc", Onxxx_g38_4_2_4_3_Desc);

        // Click handlers are registered only after all content handlers are in place.
        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // No messages are handled here; everything goes to the base class.
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
}



public partial class CSG38_4 : UIManager2
{
    protected void InitButtonHandler()
    {
        // Buttons registered with the _ParamGameObject variant receive the clicked GameObject,
        // because they read its UIContents key value. The close and drop-info buttons take no
        // argument.
        EventButtonAdder("g38_4_1_1_3_CloseBtn", "OnClick_g38_4_1_1_3_CloseBtn");
        EventButtonAdder_ParamGameObject("g38_4_2_2_0_Btn", "OnClick_g38_4_2_2_0_Btn");
        EventButtonAdder_ParamGameObject("g38_4_2_2_1_Btn", "OnClick_g38_4_2_2_1_Btn");
        EventButtonAdder_ParamGameObject("g38_4_2_2_2_Btn", "OnClick_g38_4_2_2_2_Btn");
        EventButtonAdder_ParamGameObject("g38_4_2_4_2_InfoBtn", "OnClick_g38_4_2_4_2_InfoBtn");
        EventButtonAdder("g38_4_2_5_DropInfoBtn", "OnClick_g38_4_2_5_DropInfoBtn");
    }

    void OnClick_g38_4_1_1_3_CloseBtn()
    {
        OnBackButton();
    }

    void OnClick_g38_4_2_2_0_Btn(UnityEngine.GameObject a_GO)
    {
        // If the clicked object has no UIContents, or its key value is zero or less, the click
        // does nothing.
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyValue = contents.GetKeyValue();
            if (keyValue > (long)0)
            {
                // The silver-list request is the same for all three resource buttons. Only the
                // SelectResourceType written to the shared castle manager differs: 1 here, 3 for
                // the second button and 2 for the third. It is set before the request goes out.
                TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType = (long)1;
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MYGUILD_SILVERLIST_VAR1(keyValue);
            }
        }
    }

    void OnClick_g38_4_2_2_1_Btn(UnityEngine.GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyValue = contents.GetKeyValue();
            if (keyValue > (long)0)
            {
                TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType = (long)3;
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MYGUILD_SILVERLIST_VAR1(keyValue);
            }
        }
    }

    void OnClick_g38_4_2_2_2_Btn(UnityEngine.GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyValue = contents.GetKeyValue();
            if (keyValue > (long)0)
            {
                TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType = (long)2;
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MYGUILD_SILVERLIST_VAR1(keyValue);
            }
        }
    }

    void OnClick_g38_4_2_4_2_InfoBtn(UnityEngine.GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyValue = contents.GetKeyValue();
            if (keyValue > (long)0)
            {
                // The key value is the castle key, and the owner guild uid is looked up from it. A
                // value of zero or less means the castle has no owner, so no detail request is
                // made.
                long guildUid = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(keyValue);
                //Guild 디테일 정보를 요청한다.
                if (guildUid > (long)0)
                {
                    GuildManager.Instance.Request_Guild_Detail(guildUid);
                }
            }
        }
    }

    void OnClick_g38_4_2_5_DropInfoBtn()
    {
        // The castle passed to g38_10 comes from the manager's SelectCastleTID, not from this
        // button, so it depends on whatever selection the manager holds at click time. The grid is
        // refreshed right after opening, with key value 0.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_10", 0, TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID, false);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g38_10", "g38_10_2_2_1_1_Grid", 0);
    }

    string Onxxx_g38_4_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _strValue = string.Empty;

        // Both the title and the description return an empty string when the key value is zero or
        // less. Otherwise they return the localized CT_NAME or CT_DESC entry of the Castle row for
        // that key.
        if (a_KeyValue > (long)0)
        {
            _strValue = CSVDataParser.Instance.GetKoreanName("Castle", "CT_NAME", a_KeyValue);
        }

        return _strValue;
    }

    string Onxxx_g38_4_2_Center(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > (long)0)
        {
            // Castle keys 1, 2, 5 and 8 shift the panel to x = 300 and every other positive key
            // puts it at the origin. A key of zero or less leaves the current position untouched.
            if (a_KeyValue == (long)1 || a_KeyValue == (long)2 || a_KeyValue == (long)5 || a_KeyValue == (long)8)
            {
                a_GO.transform.localPosition = new Vector3(300, 0, 0);
            }
            else
            {
                a_GO.transform.localPosition = Vector3.zero;
            }


        }

        return string.Empty;
    }

	

    string Onxxx_g38_4_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string _strValue = string.Empty;

        if (a_KeyValue > (long)0)
        {
            _strValue = CSVDataParser.Instance.GetKoreanName("Castle", "CT_DESC", a_KeyValue);
        }

        return _strValue;
    }

    string Onxxx_g38_4_2_6_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder strBuilder = new StringBuilder();

        // The localized text is wrapped in the yellow colour tag and the closing colour tag, so
        // the label shows it in colour. A key of zero or less yields an empty string.
        if (a_KeyValue > (long)0)
        {
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
            strBuilder.Append(CSUtils.GetLocalString("CSG38_4__7"));
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
        }

        return strBuilder.ToString();
    }

    string Onxxx_g38_4_2_3_Resource(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder strBuilder = new StringBuilder();

        if (a_KeyValue > (long)0)
        {
            // One line is built for each resource whose ACTIVE column is positive: the resource
            // label, the CSG38_4__14 separator, then CT_MAX_* formatted as currency. For example,
            // with silver and gold active and iron inactive, the output is the silver line with a
            // newline, then the gold line with none.
            long silver_active = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_SILVER_ACTIVE", a_KeyValue);
            long iron_active = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_IRON_ACTIVE", a_KeyValue);
            long gold_active = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_GOLD_ACTIVE", a_KeyValue);

            if (silver_active > (long)0)
            {
                string strValue;
                long max_silver = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_SILVER", a_KeyValue);
                strBuilder.Append(CSUtils.GetLocalString("CSG38_4__8"));  // 은 : 
                strBuilder.Append(CSUtils.GetLocalString("CSG38_4__14"));
                strValue = CSUtils.Instance.GetString_Currency(max_silver);
                strBuilder.Append(strValue);
                // Silver and iron lines end with a newline and the gold line does not. If gold is
                // inactive, the text therefore ends with a trailing newline.
                strBuilder.AppendLine();
            }

            if (iron_active > (long)0)
            {
                string strValue;
                long max_iron = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_IRON", a_KeyValue);
                strBuilder.Append(CSUtils.GetLocalString("CSG38_4__13"));  // 동 : 
                strBuilder.Append(CSUtils.GetLocalString("CSG38_4__14"));
                strValue = CSUtils.Instance.GetString_Currency(max_iron);
                strBuilder.Append(strValue);
                strBuilder.AppendLine();
            }

            if (gold_active > (long)0)
            {
                string strValue;
                long max_gold = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_MAX_GOLD", a_KeyValue);
                strBuilder.Append(CSUtils.GetLocalString("CSG38_4__9")); // 금 :
                strBuilder.Append(CSUtils.GetLocalString("CSG38_4__14"));
                strValue = CSUtils.Instance.GetString_Currency(max_gold);
                strBuilder.Append(strValue);
            }
        }

        return strBuilder.ToString();
    }

    string Onxxx_g38_4_2_2_Btns(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > (long)0)
        {
            // A button is hidden when its resource's ACTIVE column is exactly 0. This method never
            // reactivates a button, so one hidden earlier stays hidden if the panel is refreshed
            // for another castle.
            long silver_active = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_SILVER_ACTIVE", a_KeyValue);
            if (silver_active == (long)0)
            {
                GameObject go = GetGameObject("g38_4_2_2_0_Btn");
                go.SetActive(false);
            }

            long iron_active = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_IRON_ACTIVE", a_KeyValue);
            if (iron_active == (long)0)
            {
                GameObject go = GetGameObject("g38_4_2_2_1_Btn");
                go.SetActive(false);
            }

            long gold_active = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_GOLD_ACTIVE", a_KeyValue);
            if (gold_active == (long)0)
            {
                GameObject go = GetGameObject("g38_4_2_2_2_Btn");
                go.SetActive(false);
            }

            // The reposition runs after the buttons are hidden, so the grid lays out the remaining
            // buttons. If the control has no UIGrid, the buttons are hidden but not rearranged.
            UIGrid grid = a_GO.GetComponent<UIGrid>();
            if (grid)
            {//카테고리 정렬될 수 있도록 Grid의 Reposition
                grid.Reposition();
            }
        }

        return string.Empty;
    }

    string Onxxx_g38_4_2_2_0_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // The button is enabled under the DEF_NAME_UI_1588 style while the manager reports the
        // active silver state, and disabled under DEF_NAME_UI_1569 otherwise. This ignores the key
        // value.
        if (TSingleton<CSGuildBattleCastleManager>.Instance.IsActiveSilverState() == true)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1588, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1569, false);
        }

        return string.Empty;
    }

    string Onxxx_g38_4_2_2_0_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG38_4__1");    //은
    }

	

    string Onxxx_g38_4_2_2_1_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // This uses the same state check and the same two styles as the first resource button.
        if (TSingleton<CSGuildBattleCastleManager>.Instance.IsActiveSilverState() == true)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1588, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1569, false);
        }

        return string.Empty;
    }

    string Onxxx_g38_4_2_2_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG38_4__13");   //동
    }

    string Onxxx_g38_4_2_2_2_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // This uses the same state check and the same two styles as the other two resource
        // buttons.
        if (TSingleton<CSGuildBattleCastleManager>.Instance.IsActiveSilverState() == true)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1588, true);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1569, false);
        }

        return string.Empty;
    }

    string Onxxx_g38_4_2_2_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The gold label uses the same CSG38_4__9 key as the gold line in the resource text. The
        // silver label uses CSG38_4__1, not the CSG38_4__8 key used there.
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG38_4__9");    //금
    }

    string Onxxx_g38_4_2_4_1_Guild(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string strValue = string.Empty;

        if (a_KeyValue > (long)0)
        {
            // The flag is found by name, not through a_GO. If the flag object or its UIWidget is
            // missing, nothing changes. Otherwise the flag is fully visible when the castle has an
            // owner guild (uid > 0) and fully transparent when it does not. The method returns an
            // empty string with None.
            GameObject flaggo = GetGameObject("g38_4_2_4_1_0_Flag");
            UIWidget widget = null;

            if (flaggo)
            {
                widget = flaggo.GetComponent<UIWidget>();
            }

            if (widget)
            { 
                long guildUid = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(a_KeyValue);
                if (guildUid > (long)0)
                {
                    widget.alpha = 1.0f;
                }
                else
                {
                    widget.alpha = 0.0f;
                }
            }
        }

        return strValue;
    }

    string Onxxx_g38_4_2_4_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strValue = string.Empty;

        if (keyValue > (long)0)
        {
            // The owner's flag image path is built from guild variable 18010 of the cached Guild.
            // The result is empty when the key is zero or less, when the castle has no owner, or
            // when Find_Guild has no entry for that uid.
            long guildUid = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(keyValue);
            if (guildUid > (long)0)
            {
                Guild myGuild = GuildManager.Instance.Find_Guild(guildUid);
                if (myGuild != null)
                {
                    //GuildFlagICON 
                    long flagIdxGocha = myGuild.GetVarValue(18010);
                    strValue = GuildManager.Instance.GetPath_TempGuildFlag(flagIdxGocha);
                }
            }
        }

        return strValue;
    }

    string Onxxx_g38_4_2_4_1_0_2_Shape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strValue = string.Empty;

        if (keyValue > (long)0)
        {
            // This takes the same path as the flag icon but reads guild variable 18011, and it
            // falls back to an empty string in the same cases.
            long guildUid = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(keyValue);
            if (guildUid > (long)0)
            {
                Guild myGuild = GuildManager.Instance.Find_Guild(guildUid);
                if (myGuild != null)
                {
                    //GuildShapeICON 
                    long flagIdxGocha = myGuild.GetVarValue(18011);
                    strValue = GuildManager.Instance.GetPath_TempGuildFlag(flagIdxGocha);
                }
            }
        }

        return strValue;
    }

    string Onxxx_g38_4_2_4_1_1_GuildName(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > (long)0)
        {
            long guildUid = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(a_KeyValue);
            if (guildUid > (long)0)
            {
                // Appending to the empty string amounts to assigning it. An owned castle shows the
                // owner guild's name, and an unowned one shows the CSG38_4__2 text.
                strValue += GuildManager.Instance.GetGuildName(guildUid);
            }
            else
            {
                strValue += CSUtils.GetLocalString("CSG38_4__2");
            }
        }

        return strValue;
    }

    string Onxxx_g38_4_2_4_2_InfoBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > (long)0)
        {
            // The guild info button is enabled with the DEF_NAME_UI_1534 style only when the
            // castle has an owner. Otherwise it is disabled with DEF_NAME_UI_1569, which matches
            // the click handler's own owner check. A key of zero or less leaves the button
            // unchanged.
            long guildUid = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(a_KeyValue);
            if (guildUid > (long)0)
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1534, true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1569, false);
            }
        }

        return string.Empty;
    }

    string Onxxx_g38_4_2_4_2_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG38_4__4");    //버튼
    }

    string Onxxx_g38_4_2_4_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > (long)0)
        {
            // One of two localized descriptions is chosen by ownership: CSG38_4__5 when an owner
            // guild exists and CSG38_4__3 when none does. The result is empty when the key is zero
            // or less.
            long guildUid = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(a_KeyValue);
            if (guildUid > (long)0)
            {
                strValue = CSUtils.GetLocalString("CSG38_4__5");
            }
            else
            {
                strValue = CSUtils.GetLocalString("CSG38_4__3");
            }
        }

        return strValue;
    }
};
