// CSG22_4 : 보상화면 UI.

using System;
using System.Collections;
using System.Collections.Generic;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

/// <summary>
/// Drives the end-of-dungeon reward screen: a list of selectable return rewards for the default
/// dungeon, a countdown to the auto-select time, a fixed reward block and an exit button.
/// InitUIManager registers per-control text, image and visibility handlers, wires the buttons,
/// caches the group objects and starts the countdown coroutine. That coroutine pushes the remaining
/// milliseconds to the countdown label through the UI message system. UpdateGridControls fills the
/// list with one row per return entry, and the row handlers look that entry up again by index.
/// OnReceiveRewardInfo stops the countdown, rearranges the groups and refreshes the list and the
/// reward block.
/// </summary>
public class CSG22_4 : UIManager2
{
    /// <summary>
    /// Region holding the return-reward list; OnReceiveRewardInfo moves it to y = 90 once the
    /// result is known.
    /// </summary>
    private GameObject mOptionGroup;
    /// <summary>
    /// Countdown area shown before a choice is made; OnReceiveRewardInfo hides it.
    /// </summary>
    private GameObject mHelperGroup;
    private GameObject mMainGroup;
    /// <summary>
    /// Exit button area, made active by OnReceiveRewardInfo.
    /// </summary>
    private GameObject mButtonGroup;

    /// <summary>
    /// Stops the countdown when the screen is destroyed so it no longer sends updates for this
    /// screen.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        // Stopping by string only reaches coroutines that were started by string, which matches
        // the StartCoroutine call in InitUIManager.
        StopCoroutine("UpdateRemainTime");
    }

    /// <summary>
    /// Passes the message to the base handling, then removes this object's name from the UI stack
    /// after every message, whatever its ID.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(gameObject.name);
    }

    /// <summary>
    /// Setup order is handlers, then buttons, then cached groups, and only then the countdown,
    /// because the coroutine's first message goes out before its first wait and OnReceiveRewardInfo
    /// relies on the group fields.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each key is a control name in the prefab; the handler registered under it supplies that
        // control's text, image name or visibility.
        SpecialControlHandler.Add("g22_4_1_3_1_Label", Onxxx_g22_4_1_3_1_Label);
        SpecialControlHandler.Add("g22_4_1_3_0_RemainTime", Onxxx_g22_4_1_3_0_RemainTime);

        SpecialControlHandler.Add("g22_4_1_2_0_1_Open", Onxxx_g22_4_1_2_0_1_Open);
        SpecialControlHandler.Add("g22_4_1_2_0_1_2_Icon", Onxxx_g22_4_1_2_0_1_2_Icon);
        SpecialControlHandler.Add("g22_4_1_2_0_1_3_Count", Onxxx_g22_4_1_2_0_1_3_Count);
        SpecialControlHandler.Add("g22_4_1_2_0_1_4_Name", Onxxx_g22_4_1_2_0_1_4_Name);
        SpecialControlHandler.Add("g22_4_1_2_0_1_5_Check", Onxxx_g22_4_1_2_0_1_5_Check);

        SpecialControlHandler.Add("g22_4_1_2_0_2_1_Label", Onxxx_g22_4_1_2_0_2_1_Label);

        SpecialControlHandler.Add("g22_4_1_2_0_2_SelectBtn", Onxxx_g22_4_1_2_0_2_SelectBtn);

        SpecialControlHandler.Add("g22_4_2_0_Label", Onxxx_g22_4_2_0_Label);

        SpecialControlHandler.Add("g22_4_2_3_0_1_Icon", Onxxx_g22_4_2_3_0_1_Icon);
        SpecialControlHandler.Add("g22_4_2_3_0_2_Count", Onxxx_g22_4_2_3_0_2_Count);
        SpecialControlHandler.Add("g22_4_2_3_0_3_Name", Onxxx_g22_4_2_3_0_3_Name);
	    
        SpecialControlHandler.Add("g22_4_2_3_1_1_Icon", Onxxx_g22_4_2_3_1_1_Icon);
        SpecialControlHandler.Add("g22_4_2_3_1_2_Count", Onxxx_g22_4_2_3_1_2_Count);
        SpecialControlHandler.Add("g22_4_2_3_1_3_Name", Onxxx_g22_4_2_3_1_3_Name);

        SpecialControlHandler.Add("g22_4_3_0_1_Label", Onxxx_g22_4_3_0_1_Label);

        SpecialControlHandler.Add("g22_4_3_1_1_Label", Onxxx_g22_4_3_1_1_Label);

        InitButtonHandler();

        // The four group objects are cached here for OnReceiveRewardInfo, which uses them without
        // null checks.
        mOptionGroup = GetUIGameObject("g22_4_1_OptionReward").gameObject;
        mHelperGroup = GetUIGameObject("g22_4_1_3_BeforeSelect").gameObject;
        mMainGroup = GetUIGameObject("g22_4_2_Reward").gameObject;
        mButtonGroup = GetUIGameObject("g22_4_3_ButtonGroup").gameObject;

        // The coroutine runs up to its first yield inside this call, so the label gets its first
        // value right away.
        StartCoroutine("UpdateRemainTime");
    }

    protected void InitButtonHandler()
    {
        // The ParamGameObject variant hands the clicked button object to OnClickSelectBtn, which
        // reads the row's key from it.
        EventButtonAdder_ParamGameObject("g22_4_1_2_0_2_SelectBtn", "OnClickSelectBtn");
        EventButtonAdder("g22_4_3_1_ExitBtn", "OnClickExitBtn");
    }

    /// <summary>
    /// Handles only the return-reward list and ignores other grids; the list is rebuilt from
    /// scratch each time from the default dungeon's return entries.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (null != a_GO && a_GO.name == "g22_4_1_2_List")
        {
            a_GridBuilder.ClearAndDestroy(this);

            Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

            List<DunReturnInfo> retInfoList = dun.GetDunReturnList();

            for ( int i = 0; i < retInfoList.Count; ++i )
            {
                SortingData2 sortingData = new SortingData2();
                // The row key is the entry's position in the return list, and the row handlers
                // look entries up with (int)keyValue, so the order here must match that list.
                sortingData.KeyValue = i;
                // Par1 is kept as the sort name; for item entries it is the item ID used by the
                // icon and name handlers.
                sortingData.VarName = retInfoList[i].Par1;

                a_GridBuilder.AddData(i, sortingData);
            }

            a_GridBuilder.ReMakeTable(this, false);

            // Flags the grid to reposition so the newly built rows get laid out.
            a_GO.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    // release, submit, enhance등등은 핸들러를 다르게 잡는다.
    #region GRID_PROTOCOL CS2G23_R_C__DUN_SELECT_RETURN_ITEM
    void OnClickSelectBtn(GameObject go)
    {
        // Takes the key value from the clicked button's UIContents and sends it as the selection.
        UIContents pContents = go.GetComponent<UIContents>();
        Int64 dunID = pContents.GetKeyValue();

        // The value is written as a variant into a buffer of VarParser.PACKETSIZE_64 bytes, and
        // only the written length is sent.
        byte[] data = new byte[VarParser.PACKETSIZE_64];

        COutputBuffer buffer = new COutputBuffer(data);

        buffer.WriteVariant64(dunID);

        CSGameConnector.Instance.SendSerialPacket
            (PacketCommandID.CS2G23_R_C__DUN_SELECT_RETURN_ITEM, buffer.Length(), data);
    }
    #endregion

    void OnClickExitBtn()
    {
        if (CSUtils.IsDebug())
            Debug.Log("EXITDUNGEON");

        // reward list는 이미 받았음. try exit.
        DungeonManager.Instance.RequestExitDungeon();
    }

    /// <summary>
    /// Restarts the default dungeon as a private run only when its OID is positive and the player's
    /// MOVE_COUNT value is above zero; with a positive OID and no count left it shows
    /// SYS_LACK_MILITARY_2, and with OID 0 or less it does nothing.
    /// </summary>
    void OnClickRetryBtn()
    {
        Int64 defDunID = DungeonManager.Instance.GetDefaultDungeonOID();

        if (defDunID > 0)
        {
            Int64 remainCount = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (int)PlayerVariant.MOVE_COUNT);

            if (remainCount > 0)
            {
                GuildManager.Instance.RequestPrivateDunStart(defDunID);
            }
            else // 실패 메시지 출력.
            {
                MsgSystem2.Instance.OnMessage("SYS_LACK_MILITARY_2", 0, 0, null, null, null);
            }
        }
    }

#region SPECIAL_HANDLER
    /// <summary>
    /// This and the other plain _Label handlers ignore their inputs and return localized text for a
    /// fixed CSG22_4 key.
    /// </summary>
    string Onxxx_g22_4_1_3_1_Label
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_4__1");
    }

    /// <summary>
    /// Formats the remaining milliseconds passed in keyValue as a localized prefix followed by
    /// seconds and milliseconds.
    /// </summary>
    string Onxxx_g22_4_1_3_0_RemainTime
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strRemainTime = string.Empty;

        // Example: keyValue 2500 gives 2.5 s, so Seconds 2 and Milliseconds 500 format as
        // "02.500"; whole minutes are not shown, so 75000 appears as "15.00".
        double sec = keyValue / 1000.0f;

        TimeSpan timeSpan = TimeSpan.FromSeconds(sec);

        strRemainTime = CSUtils.GetLocalString("CSG22_4__2") 
            + string.Format("{0:00}.{1:00}", timeSpan.Seconds, timeSpan.Milliseconds);

        return strRemainTime;
    }

    // 0.01s 간격마다 update.
    IEnumerator UpdateRemainTime()
    {
        // Remaining time is measured with the local clock up to GuildManager's auto-select time;
        // if that time has already passed, the loop is skipped and only the final zero update is
        // sent.
        TimeSpan remainTime = GuildManager.Instance.PDunAutoSelectTime.Subtract(DateTime.Now);

        long totalMilli = (long)remainTime.TotalMilliseconds;

        if (CSUtils.IsDebug())
            Debug.Log("remainTime : " + totalMilli);

        // Each pass recomputes the remainder before sending it, so the last value sent inside the
        // loop can be zero or negative; the update after the loop then sets the label to 0.
        while (totalMilli > 0)
        {
            remainTime = GuildManager.Instance.PDunAutoSelectTime.Subtract(DateTime.Now);

            totalMilli = (long)remainTime.TotalMilliseconds;

            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_4", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
                0, totalMilli, "g22_4_1_3_0_RemainTime");

            // WaitForSeconds(0.01f) resumes no sooner than the next frame, so at normal frame
            // rates this updates about once per frame.
            yield return new WaitForSeconds(0.01f);
        }

        // 종료 시 0으로 호출.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_4", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
            0, 0, "g22_4_1_3_0_RemainTime");
    }

    /// <summary>
    /// Visibility handler: the control gets alpha 1 when KeyVar is positive and alpha 0 otherwise,
    /// and it returns an empty string with result type None.
    /// </summary>
    string Onxxx_g22_4_1_2_0_1_Open
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string str = string.Empty;

        UIWidget widget = cgo.GetComponent<UIWidget>();

        if (null != widget)
        {
            if (KeyVar > 0)
                widget.alpha = 1.0f;
            else
                widget.alpha = 0.0f;
        }

        return str;
    }

    /// <summary>
    /// Image for a return row: experience entries use the fixed UI sprite name, item entries look
    /// up ITEM_ICON in the Item table by Par1, and any other type leaves the name empty.
    /// </summary>
    string Onxxx_g22_4_1_2_0_1_2_Icon
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            DunReturnInfo retInfo = dun.GetDunReturnInfo((int)keyValue);

            if (NikeShopItemType.NIKE_SHOP_TYPE_EXP == retInfo.type)
            {
                str = CSReadOnly.DEF_NAME_UI_1011;
            }
            else if (NikeShopItemType.NIKE_SHOP_TYPE_ITEM == retInfo.type)
            {
                long itemID = retInfo.Par1;

                str = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
            }
        }

        return str;
    }

    /// <summary>
    /// Par1 is an amount for experience entries but an item ID for item entries, which is why items
    /// show ItemCount instead; other types give an empty string.
    /// </summary>
    string Onxxx_g22_4_1_2_0_1_3_Count
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            DunReturnInfo retInfo = dun.GetDunReturnInfo((int)keyValue);

            if (NikeShopItemType.NIKE_SHOP_TYPE_EXP == retInfo.type)
            {
                str += retInfo.Par1;
            }
            else if (NikeShopItemType.NIKE_SHOP_TYPE_ITEM == retInfo.type)
            {
                long count = retInfo.ItemCount;

                str += count;
            }
        }

        return str;
    }

    /// <summary>
    /// Experience rows get a fixed localized name, item rows get ITEM_STRING for the item ID in
    /// Par1, and other types stay empty.
    /// </summary>
    string Onxxx_g22_4_1_2_0_1_4_Name
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            DunReturnInfo retInfo = dun.GetDunReturnInfo((int)keyValue);

            if (NikeShopItemType.NIKE_SHOP_TYPE_EXP == retInfo.type)
            {
                str = CSUtils.GetLocalString("CSG22_4__3");
            }
            else if (NikeShopItemType.NIKE_SHOP_TYPE_ITEM == retInfo.type)
            {
                long itemID = retInfo.Par1;

                str = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", itemID);
            }
        }

        return str;
    }

    // 선택행위진영인지.
    string Onxxx_g22_4_1_2_0_1_5_Check
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Shows the check sprite only on the row whose entry AID equals the player's own AID;
        // nothing changes when the control has no UISprite or there is no default dungeon.
        resultType = ScriptNameType.None;

        string str = string.Empty;

        UISprite sprite = cgo.GetComponent<UISprite>();

        if (null != sprite)
        {
            Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

            if (null != dun)
            {
                DunReturnInfo retInfo = dun.GetDunReturnInfo((int)keyValue);

                if (retInfo.AID == CSPlayer.Instance.GetMyAID())
                {
                    sprite.alpha = 1.0f;
                }
                else
                {
                    sprite.alpha = 0.0f;
                }
            }
        }

        return str;
    }

    string Onxxx_g22_4_1_2_0_2_1_Label
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_4__4");
    }

    string Onxxx_g22_4_1_2_0_2_SelectBtn
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // A positive KeyVar disables the select button; this handler never re-enables it.
        if (KeyVar > 0)
        {
            cgo.GetComponent<UIButton>().isEnabled = false;
        }

        return string.Empty;
    }

    string Onxxx_g22_4_2_0_Label
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_4__5");
    }

    /// <summary>
    /// The fixed reward block reads from the Dungeon table by the default dungeon's OID, and the
    /// dungeon object only decides whether anything is filled; this icon is the same sprite used
    /// for experience rows.
    /// </summary>
    string Onxxx_g22_4_2_3_0_1_Icon
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            str = CSReadOnly.DEF_NAME_UI_1011;
        }

        return str;
    }

    string Onxxx_g22_4_2_3_0_2_Count
       (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            long defDunOID = DungeonManager.Instance.GetDefaultDungeonOID();

            // The amount shown is DG_RETURN_SILVER for the default dungeon OID, turned into text
            // by concatenation.
            long silver = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_SILVER", defDunOID);

            str += silver;
        }

        return str;
    }

    string Onxxx_g22_4_2_3_0_3_Name
       (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            str = CSUtils.GetLocalString("CSG22_4__6");
        }

        return str;
    }

    string Onxxx_g22_4_2_3_1_1_Icon
       (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            long defDunOID = DungeonManager.Instance.GetDefaultDungeonOID();

            // The item ID comes from DG_RETURN_ITEM and its icon from the Item table; the name
            // handler below repeats the same two lookups for ITEM_STRING.
            long itemID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", defDunOID);

            str = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
        }

        return str;
    }

    string Onxxx_g22_4_2_3_1_2_Count
      (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            long defDunOID = DungeonManager.Instance.GetDefaultDungeonOID();

            // The count comes straight from DG_RETURN_ITEM_COUNT for the same OID.
            long itemCount = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM_COUNT", defDunOID);

            str += itemCount;
        }

        return str;
    }

    string Onxxx_g22_4_2_3_1_3_Name
      (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string str = string.Empty;

        Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();

        if (null != dun)
        {
            long defDunOID = DungeonManager.Instance.GetDefaultDungeonOID();

            long itemID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", defDunOID);

            str = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", itemID);
        }

        return str;
    }

    string Onxxx_g22_4_3_0_1_Label
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_4__7");
    }

    string Onxxx_g22_4_3_1_1_Label
        (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_4__8");
    }
#endregion

    /// <summary>
    /// Called once the reward result arrives; InitUIManager must have run first, since the cached
    /// groups are used without null checks.
    /// </summary>
    public void OnReceiveRewardInfo()
    {
        // update remain time stop.
        StopCoroutine("UpdateRemainTime");

        // Hides the countdown area, moves the list up to y = 90 and shows the exit buttons,
        // replacing the pre-selection layout.
        mHelperGroup.SetActive(false);

        mOptionGroup.transform.localPosition = new Vector3(0.0f, 90.0f, 0.0f);

        mButtonGroup.SetActive(true);

        // Asks for the g22_4_1_2_List grid to be refreshed, which UpdateGridControls handles by
        // rebuilding it from the current return entries.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g22_4", "g22_4_1_2_List", 0);

        // Sends an update addressed to the g22_4_2_Reward group so its fixed reward controls are
        // filled.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_4", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
                0, 0, "g22_4_2_Reward");
    }
}
