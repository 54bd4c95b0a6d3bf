/*
 * Drives a special-mission reward screen: a header showing one mission's banner, title, gain
 * button, auto-gain note and active period, and a grid listing that mission's rewards. OnMsg2
 * records the selected mission key, and UpdateGridControls fills the grid with one row per reward
 * TID for that key. Every control is filled by a handler registered under its control name. Each
 * handler returns a string, plus a ScriptNameType saying whether it is an image name, a text
 * string or nothing. Row handlers turn their key value back into a reward TID through the stored
 * grid builder. Pressing a reward icon opens a detail popup, and releasing it closes any open
 * popup.
 */
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using UnityEngine;

public class CSG29_3 : UIManager2
{
    /// <summary>
    /// Holds the most recent builder for the reward grid. Every row handler returns an empty string
    /// while this is null, because it is their only way to map a row index to a reward TID.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder;

    /// <summary>
    /// Selected mission key, starting at DEF_INIT_VALUE until OnMsg2 sets it. The grid contents,
    /// the gain request and the "gain complete" checks all read it.
    /// </summary>
    private long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Handlers are keyed by exact control name, so renaming a control in the prefab without
    /// updating its key here leaves that control unfilled. The first group fills the header
    /// controls and the second group fills the controls inside each grid row.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g29_3_1_1_0_BG", Onxxx_g29_3_1_1_0_BG);
        SpecialControlHandler.Add("g29_3_1_1_1_Title", Onxxx_g29_3_1_1_1_Title);
        SpecialControlHandler.Add("g29_3_1_1_2_GainBtn", Onxxx_g29_3_1_1_2_GainBtn);
        SpecialControlHandler.Add("g29_3_1_1_2_1_Name", Onxxx_g29_3_1_1_2_1_Name);
        SpecialControlHandler.Add("g29_3_1_1_3_Desc", Onxxx_g29_3_1_1_3_Desc);
        SpecialControlHandler.Add("g29_3_1_1_4_Date", Onxxx_g29_3_1_1_4_Date);

        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_0_RarityBG", Onxxx_g29_3_2_1_1_1_1_0_0_RarityBG);
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_1_Icon", Onxxx_g29_3_2_1_1_1_1_0_1_Icon);
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_2_Amount", Onxxx_g29_3_2_1_1_1_1_0_2_Amount);
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_3_Date", Onxxx_g29_3_2_1_1_1_1_0_3_Date);
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_4_1_Icon", Onxxx_g29_3_2_1_1_1_1_0_4_1_Icon);
        SpecialControlHandler.Add("g29_3_2_1_1_1_1_0_4_2_Label", Onxxx_g29_3_2_1_1_1_1_0_4_2_Label);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Stored before the base call, so anything the base handling leads to, such as grid
        // rebuilds or handler calls, already sees the new selection.
        m_SelectGID = a_KeyValue;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the reward grid is rebuilt here. Other grids, or a call with a null builder, keep
        // the base behaviour only.
        if (a_GO.name == "g29_3_2_1_1_1_Grid" && a_GridBuilder != null)
        {
            // The previous builder is reset with InitDataWithoutDelete before being replaced, so
            // its old rows are not left behind alongside the new selection.
            if (m_GridBuilder != null)
            {
                m_GridBuilder.InitDataWithoutDelete(this);
            }

            m_GridBuilder = a_GridBuilder;

            // Each row's KeyValue is its index and par1 is its reward TID. For example, a list of
            // [501, 502] gives row 0 → 501 and row 1 → 502, and row handlers later recover these
            // TIDs with GetSortData_Par1(row index).
            List<long> __specialMissionTIDList = GetSpecialMissionTIDList(m_SelectGID);
            for (int i = 0; i < __specialMissionTIDList.Count; ++i)
            {
                SortingData2 __sortData = new SortingData2();
                __sortData.KeyValue = i;
                __sortData.par1 = __specialMissionTIDList[i];

                m_GridBuilder.AddData(i, __sortData);
            }

            // Builds the table only after all rows are added, so the row handlers run against
            // complete data.
            m_GridBuilder.AddMakeTable(this, false);
        }
    }

    public override void OnBackButton()
    {
        // Deletes the "g29_1" UI before the base back handling runs.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");

        base.OnBackButton();
    }

    protected void InitButtonHandler()
    {
        // Binds the click by method name string, so renaming OnClick_g29_3_1_1_2_GainBtn would
        // silently break the button.
        EventButtonAdder_ParamGameObject("g29_3_1_1_2_GainBtn", "OnClick_g29_3_1_1_2_GainBtn");
    }

    private void OnClick_g29_3_1_1_2_GainBtn(GameObject a_GO)
    {
        // Asks the player's nation for the gain TID tied to the selected mission. A request is
        // only sent when that TID is above DEF_INIT_VALUE, so a missing or unset TID makes the
        // click a no-op.
        long __tid = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);
        if (__tid > CSReadOnly.DEF_INIT_VALUE)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(__tid);
        }
    }

    private string Onxxx_g29_3_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string __result = string.Empty;
        // A key of 0 or below returns an empty image name, so no banner lookup is made in the
        // SpecialMission table.
        if (a_KeyValue > 0)
        {
            __result = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);
        }

        return __result;
    }

    private string Onxxx_g29_3_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string __result = string.Empty;
        if (a_KeyValue > 0)
        {
            __result = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);
        }

        return __result;
    }

    /// <summary>
    /// Sets no text and returns empty; its only effect is the button state. The button is fully
    /// visible and active when a reward exists for the key, and hidden and inactive otherwise. With
    /// a key of 0 or below, the state is left as it was.
    /// </summary>
    private string Onxxx_g29_3_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue) == true)
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1f, true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0f, false);
            }
        }

        return string.Empty;
    }

    private string Onxxx_g29_3_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // Returns the same localized label whatever the key.
        return CSUtils.GetLocalString("CSG29_3__1");
    }

    private string Onxxx_g29_3_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string __result = string.Empty;
        if (a_KeyValue > 0)
        {
            // The note appears only when the S_MISSION_AUTOGAIN column equals exactly 1. Any other
            // value, or a key of 0 or below, yields an empty string.
            long __autoGain = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);
            if (__autoGain == 1)
            {
                __result = CSUtils.GetLocalString("CSG29_3__2");
            }
        }

        return __result;
    }

    private string Onxxx_g29_3_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder __result = new StringBuilder();
        if (a_KeyValue > 0)
        {
            // A period is shown only when S_MISSION_ACTIVETYPE is 1. The start and end times then
            // come from two global variables rather than from the mission row, and are formatted
            // as "start ~ end" in MM dd HH mm form. Otherwise the label is empty.
            long __type = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);
            if (__type == 1)
            {
                long __start = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12209L);
                long __end = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12211L);

                __result.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(__start));
                __result.Append(" ~ ");
                __result.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(__end));
            }
        }

        return __result.ToString();
    }

    private string Onxxx_g29_3_2_1_1_1_1_0_0_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string __result = string.Empty;
        if (m_GridBuilder != null)
        {
            // Row index → reward TID via the grid's par1. All reward lookups in this class read
            // only column NUMBER_1 of the reward.
            long __rewardTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (__rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(__rewardTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1))
                {
                    // Commander and resource rewards share one fixed background, while items use
                    // their grade background. A reward type outside these three cases gives an
                    // empty name.
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        __result = CSReadOnly.DEF_NAME_UI_1079;
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        long __itemTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(__rewardTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);

                        __result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(__itemTID);
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        __result = CSReadOnly.DEF_NAME_UI_1079;
                        break;
                }
            }
        }

        return __result;
    }

    private string Onxxx_g29_3_2_1_1_1_1_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string __result = string.Empty;
        if (m_GridBuilder != null)
        {
            long __rewardTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (__rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long __tid = CSPlayer.Instance.GetPlayerNation().GetRewardTID(__rewardTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                // A reward whose column-1 TID is not above DEF_INIT_VALUE gets no icon and no
                // tooltip events.
                if (__tid > CSReadOnly.DEF_INIT_VALUE)
                {
                    switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(__rewardTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1))
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            // Each branch registers press and release events that call
                            // OnPressSelectUI and OnReleaseSelectUI by name, passing the reward's
                            // TID. The icon source differs per type: commander portrait, item
                            // icon, or money icon for a resource, with the TID cast to MoneyType.
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(__tid, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(__tid, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                            __result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", __tid);
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(__tid, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(__tid, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                            __result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", __tid);
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(__tid, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(__tid, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                            __result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)__tid);
                            break;
                    }
                }
            }
        }

        return __result;
    }

    private string Onxxx_g29_3_2_1_1_1_1_0_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string __result = string.Empty;
        if (m_GridBuilder != null)
        {
            long __rewardTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (__rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long __amount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(__rewardTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1);
                // Amounts of 1 or less show nothing, so only stacks of 2 or more get a number. N0
                // adds group separators and no decimals, so 12500 shows as "12,500" under a
                // culture using commas. Every listed reward type uses the same text, and an
                // unlisted type stays empty.
                if (__amount > 1)
                {
                    string __amountText = string.Format("{0:N0}", __amount);

                    switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(__rewardTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1))
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            __result = __amountText;
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            __result = __amountText;
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            __result = __amountText;
                            break;
                    }
                }
            }
        }

        return __result;
    }

    private string Onxxx_g29_3_2_1_1_1_1_0_3_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string __result = string.Empty;
        if (m_GridBuilder != null)
        {
            long __rewardTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (__rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // The row's condition text comes from the SpecialMissionReturn table, keyed by the
                // reward TID rather than by the mission key.
                __result = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", __rewardTID);
            }
        }

        return __result;
    }

    /// <summary>
    /// Only toggles visibility and returns no string. The sprite's alpha is 1 when the reward for
    /// the selected mission has been gained and 0 otherwise. Rows with no valid reward TID are left
    /// unchanged.
    /// </summary>
    private string Onxxx_g29_3_2_1_1_1_1_0_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string __result = string.Empty;
        if (m_GridBuilder != null)
        {
            long __rewardTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (__rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, __rewardTID) == true)
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0f);
                }
            }
        }

        return __result;
    }

    private string Onxxx_g29_3_2_1_1_1_1_0_4_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string __result = string.Empty;
        if (m_GridBuilder != null)
        {
            long __rewardTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (__rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // The completed label uses the same check as the icon above, so the two stay in
                // sync. Uncompleted rows get an empty string.
                if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, __rewardTID) == true)
                {
                    __result = CSUtils.GetLocalString("CSG29_3__3");
                }
            }
        }

        return __result;
    }

    /// <summary>
    /// Returns the reward TIDs for a mission key from the dictionary data manager. Their order
    /// becomes the row order in the grid.
    /// </summary>
    private List<long> GetSpecialMissionTIDList(long a_GID)
    {
        return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
    }

    /// <summary>
    /// Reached from the tooltip press events registered in the icon handler. a_TID is the TID
    /// captured at registration, while the row's reward TID is re-read through the row index stored
    /// on the pressed object's UIContents.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_TID)
    {
        UIContents __contents = a_GO.GetComponent<UIContents>();

        long __rank = __contents.GetKeyValue();
        // Row indices not above DEF_BASE_VALUE open nothing.
        if (__rank > CSReadOnly.DEF_BASE_VALUE)
        {
            long __rewardTID = m_GridBuilder.GetSortData_Par1((int)__rank);
            if (__rewardTID > CSReadOnly.DEF_INIT_VALUE)
            {
                long __tid = a_TID;
                if (__tid > CSReadOnly.DEF_INIT_VALUE)
                {
                    // Commander and item rewards open a value popup seeded with the TID. A
                    // resource opens "s4_1" and fills it with the resource description, but only
                    // when the opened UI is returned as a CSS4_1.
                    switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(__rewardTID, CSEnum.SPECIAL_MISSION.COLUMN_NUMBER.NUMBER_1))
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, __tid, false);
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, __tid, false);
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            CSS4_1 __ui4 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                            if (__ui4 != null)
                            {
                                __ui4.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)__tid));
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes each popup in the list that is currently open, checking each one on its own, so
    /// whichever popup the press opened is closed. a_Index plays no part in this.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        }
    }
}
