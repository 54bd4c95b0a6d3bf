/*
 * Shows one selected mission group and lists its sub-missions in a grid, with up to four reward
 * slots per row. InitUIManager binds each named control to a handler that returns an image name, a
 * text, or nothing while changing the control directly. OnMsg2 stores each message's key value in
 * m_SelectGID, and UpdateGridControls fills the grid builder with one row per sub-mission TID. The
 * row handlers map their row index back to that TID through m_GridBuilder. Icon handlers register
 * press and release events, and OnPressSelectUI and OnReleaseSelectUI use them to open and close
 * detail popups.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// Every handler below sets a_ResultType to say how its returned string is used. ImageName and
/// StringName mean a sprite name or a text, and None means the handler acts on a_GO itself and
/// returns an empty string.
/// </summary>
public class CSG29_6 : UIManager2
{
    /// <summary>
    /// Builder for the sub-mission grid, adopted in UpdateGridControls and cleared in OnMsg2 on
    /// MSG_CREATE_GRID. Every row handler reads its sub-mission TID from here and returns an empty
    /// result while it is null.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder;
    /// <summary>
    /// Mission group id, overwritten by every OnMsg2 call. It drives the sub-mission list, the gain
    /// TID lookup, the completion mask and the progress counter.
    /// </summary>
    private long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;

    //////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Inits the user interface manager.
    /// </summary>
    protected override void InitUIManager()
    {
        // Header handlers use a_KeyValue directly as the SpecialMission row id, and most of them
        // return an empty result when it is 0 or less.
        SpecialControlHandler.Add("g29_6_1_1_0_BG", Onxxx_g29_6_1_1_0_BG);
        SpecialControlHandler.Add("g29_6_1_1_1_Title", Onxxx_g29_6_1_1_1_Title);
        SpecialControlHandler.Add("g29_6_1_1_2_GainBtn", Onxxx_g29_6_1_1_2_GainBtn);
        SpecialControlHandler.Add("g29_6_1_1_2_1_Name", Onxxx_g29_6_1_1_2_1_Name);
        SpecialControlHandler.Add("g29_6_1_1_3_Desc", Onxxx_g29_6_1_1_3_Desc);
        SpecialControlHandler.Add("g29_6_1_1_4_Date", Onxxx_g29_6_1_1_4_Date);
        SpecialControlHandler.Add("g29_6_1_1_5_1_Name", Onxxx_g29_6_1_1_5_1_Name);

        // Row handlers receive the grid row index as a_KeyValue, which GetSortData_Par1 turns back
        // into the sub-mission TID stored in UpdateGridControls.
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_2_Mask", Onxxx_g29_6_2_1_1_1_1_2_Mask);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_2_2_Label", Onxxx_g29_6_2_1_1_1_1_2_2_Label);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_3_Name", Onxxx_g29_6_2_1_1_1_1_3_Name);

        // Four blocks of five controls, one block per reward column 1 to 4. Each wrapper passes
        // its column number to a shared Group_ method, so adding a column needs five registrations
        // and five wrappers.
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_0_BG", Onxxx_g29_6_2_1_1_1_1_4_1_0_BG);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_1_RarityBG", Onxxx_g29_6_2_1_1_1_1_4_1_1_RarityBG);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_2_Icon", Onxxx_g29_6_2_1_1_1_1_4_1_2_Icon);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_3_Amount", Onxxx_g29_6_2_1_1_1_1_4_1_3_Amount);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_1_4_Grade", Onxxx_g29_6_2_1_1_1_1_4_1_4_Grade);
    
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_0_BG", Onxxx_g29_6_2_1_1_1_1_4_2_0_BG);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_1_RarityBG", Onxxx_g29_6_2_1_1_1_1_4_2_1_RarityBG);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_2_Icon", Onxxx_g29_6_2_1_1_1_1_4_2_2_Icon);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_3_Amount", Onxxx_g29_6_2_1_1_1_1_4_2_3_Amount);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_2_4_Grade", Onxxx_g29_6_2_1_1_1_1_4_2_4_Grade);
    
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_0_BG", Onxxx_g29_6_2_1_1_1_1_4_3_0_BG);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_1_RarityBG", Onxxx_g29_6_2_1_1_1_1_4_3_1_RarityBG);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_2_Icon", Onxxx_g29_6_2_1_1_1_1_4_3_2_Icon);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_3_Amount", Onxxx_g29_6_2_1_1_1_1_4_3_3_Amount);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_3_4_Grade", Onxxx_g29_6_2_1_1_1_1_4_3_4_Grade);
       
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_0_BG", Onxxx_g29_6_2_1_1_1_1_4_4_0_BG);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_1_RarityBG", Onxxx_g29_6_2_1_1_1_1_4_4_1_RarityBG);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_2_Icon", Onxxx_g29_6_2_1_1_1_1_4_4_2_Icon);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_3_Amount", Onxxx_g29_6_2_1_1_1_1_4_4_3_Amount);
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_4_4_4_Grade", Onxxx_g29_6_2_1_1_1_1_4_4_4_Grade);
        
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_5_Prog", Onxxx_g29_6_2_1_1_1_1_5_Prog); 
        SpecialControlHandler.Add("g29_6_2_1_1_1_1_5_1_Value", Onxxx_g29_6_2_1_1_1_1_5_1_Value);

        // Click handlers are bound separately from the display handlers registered above.
        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // On grid creation the held builder is reset and the reference dropped, so the next
        // UpdateGridControls adopts the builder it is given instead of reusing the old one.
        if (a_MessageID == UIMessage.MSG_CREATE_GRID)
        {
            if (m_GridBuilder != null)
            {
                m_GridBuilder.InitDataWithoutDelete(this);
                m_GridBuilder = null;
            }            
        }

        // Every message, not only grid creation, overwrites the selected group before the base
        // class runs. This way the base handling and anything it triggers already see the new id.
        m_SelectGID = a_KeyValue;
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // Base handling runs first; only the sub-mission grid gets extra work here.
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g29_6_2_1_1_1_Grid")
        {
            if (a_GridBuilder != null)
            {
                // While a builder is already held, it is reset and refilled, and a_GridBuilder is
                // not used. Only the first builder after a reset is stored.
                if (m_GridBuilder != null)
                {
                    m_GridBuilder.InitDataWithoutDelete(this);
                }
                else
                {
                    m_GridBuilder = a_GridBuilder;
                }

                // The order of this list fixes the row order and therefore the row indexes the
                // handlers receive.
                List<long> missionList = GetSpecialMissionTIDList(m_SelectGID);

                for (int i = 0; i < missionList.Count; i++)
                {                   
                    // Each row stores its index as KeyValue and its sub-mission TID in par1. For
                    // example, the list [501, 502] gives row 0 with par1 501 and row 1 with par1
                    // 502.
                    SortingData2 tmpData = new SortingData2();
                    tmpData.KeyValue = i;
                    tmpData.par1 = missionList[i];
                    m_GridBuilder.AddData(i, tmpData);
                }

                // The table is built only after all rows are added; an empty list gives an empty
                // table.
                m_GridBuilder.AddMakeTable(this, false);
            }
        }
    }

    /// <summary>
    /// Raises the back button event.
    /// </summary>
    public override void OnBackButton()
    {
        // The g29_1 UI is deleted before the base back handling runs.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");

        base.OnBackButton();
    }

    /// <summary>
    /// Inits the user interface handler.
    /// </summary>
    protected void InitButtonHandler()
    {
        // Handlers are bound by method name strings, so renaming either OnClick method requires
        // changing the matching string here.
        EventButtonAdder_ParamGameObject("g29_6_1_1_2_GainBtn", "OnClick_g29_6_1_1_2_GainBtn");
        EventButtonAdder_ParamGameObject("g29_6_1_1_5_Charge", "OnClick_g29_6_1_1_5_Charge");
    }

    private void OnClick_g29_6_1_1_2_GainBtn(GameObject a_GO)
    {
        // The gain TID is looked up for the currently selected group.
        long gainTID = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);

        // A request is sent only when a TID above DEF_INIT_VALUE is found; otherwise the click
        // does nothing.
        if (gainTID > CSReadOnly.DEF_INIT_VALUE)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(gainTID);
        }
    }

    private void OnClick_g29_6_1_1_5_Charge(GameObject a_GO)
    {
        // Opens the cash store with its default list.
        TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT, false);
    }

    private string Onxxx_g29_6_1_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string ret = string.Empty;

        // A key value of 0 or less leaves the image name empty.
        if (a_KeyValue > 0)
            ret = CSVDataParser.Instance.GetCSVData("SpecialMission", "S_MISSION_BANNER_BG", a_KeyValue);

        return ret;
    }

    private string Onxxx_g29_6_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ret = string.Empty;

        // The title text comes from the S_MISSION_INTRO column of the same SpecialMission row.
        if (a_KeyValue > 0)
            ret = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_INTRO", a_KeyValue);

        return ret;
    }

    private string Onxxx_g29_6_1_1_2_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Works only by side effect: the button gets state 1 with true when IsRewardExistGainTID
        // reports a reward for this id, and state 0 with false otherwise. A key value of 0 or less
        // leaves the button untouched.
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(a_KeyValue))
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1, true);
            else
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0, false);
        }

        return string.Empty;
    }

    private string Onxxx_g29_6_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG29_6__1");
    }

    private string Onxxx_g29_6_1_1_3_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (a_KeyValue > 0)
        {
            // The notice text is shown only when S_MISSION_AUTOGAIN is exactly 1; any other value
            // leaves the description blank.
            long autoGain = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_AUTOGAIN", a_KeyValue);

            if (autoGain == 1)
                ret = CSUtils.GetLocalString("CSG29_6__2");
        }

        return ret;
    }

    private string Onxxx_g29_6_1_1_4_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder builder = new StringBuilder();

        if (a_KeyValue > 0)
        {
            // The period is shown only when S_MISSION_ACTIVETYPE is exactly 1; otherwise an empty
            // string is returned.
            long showDate = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_ACTIVETYPE", a_KeyValue);

            if (showDate == 1)
            {
                // The start and end values are read from GlobalInfo by these ids and only passed
                // on to the time manager's formatters.
                long missionPeriod = GlobalInfo.Instance.GetVarValue(12209);
                long missionPeriodEnd = GlobalInfo.Instance.GetVarValue(12211);

                // Builds five lines: start date, start time, " ~ ", end date and end time. The
                // last part uses Append, so the text ends without a trailing line break.
                builder.AppendLine(TSingleton<CSTimeManager>.Instance.GetTimeSTR_M_dd(missionPeriod));
                builder.AppendLine(TSingleton<CSTimeManager>.Instance.GetTimeSTR_HH_mm(missionPeriod));
                builder.AppendLine(" ~ ");
                builder.AppendLine(TSingleton<CSTimeManager>.Instance.GetTimeSTR_M_dd(missionPeriodEnd));
                builder.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_HH_mm(missionPeriodEnd));
            }
        }

        return builder.ToString();
    }

    private string Onxxx_g29_6_1_1_5_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG29_6__4");
    }

    private string Onxxx_g29_6_2_1_1_1_1_2_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // With no builder or no valid sub-mission TID, a_GO is left exactly as it was.
        if (m_GridBuilder != null)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
            {
                // Alpha 1 shows the mask when the reward for this sub-mission has already been
                // gained in the selected group; alpha 0 hides it.
                if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, missionTID_Sub))
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
                else
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
            }
        }

        return string.Empty;
    }

    private string Onxxx_g29_6_2_1_1_1_1_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName; 
        return CSUtils.GetLocalString("CSG29_6__3");
    }

    private string Onxxx_g29_6_2_1_1_1_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
                ret = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", missionTID_Sub);
        }

        return ret;
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_BG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_BG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_BG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_BG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
     
    /// <summary>
    /// a_Index is the reward column 1 to 4, cast to COLUMN_NUMBER. All three reward types give
    /// DEF_NAME_UI_1079, and any other type leaves the image name empty.
    /// </summary>
    private string Onxxx_g29_6_2_1_1_1_1_4_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {        
        a_ResultType = ScriptNameType.ImageName;
        string ret = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
            {
                CSEnum.SPECIAL_MISSION.REWARD_TYPE rewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                switch (rewardType)
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER: ret = CSReadOnly.DEF_NAME_UI_1079; break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM: ret = CSReadOnly.DEF_NAME_UI_1079; break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE: ret = CSReadOnly.DEF_NAME_UI_1079; break;
                }
            }
        }       

        return ret;
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_1_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_2_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_3_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_4_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
     
    /// <summary>
    /// Only item rewards differ here: the background comes from the item's grade via its reward
    /// TID. Commander and resource rewards use DEF_NAME_UI_1079, and other types return empty.
    /// </summary>
    private string Onxxx_g29_6_2_1_1_1_1_4_Group_RarityBG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {        
        a_ResultType = ScriptNameType.ImageName;
        string ret = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
            {
                CSEnum.SPECIAL_MISSION.REWARD_TYPE rewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                switch (rewardType)
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER: ret = CSReadOnly.DEF_NAME_UI_1079; break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        // The item TID is fetched for the same column as the reward type above.
                        long ItemTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);
                        ret = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(ItemTID);
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE: ret = CSReadOnly.DEF_NAME_UI_1079; break;
                }
            }
        }       

        return ret;
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_4_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
     
    /// <summary>
    /// Both a valid sub-mission TID and a reward TID above DEF_INIT_VALUE in this column are
    /// required. An empty slot returns an empty image name and registers no press or release
    /// events.
    /// </summary>
    private string Onxxx_g29_6_2_1_1_1_1_4_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {        
        a_ResultType = ScriptNameType.ImageName;
        string ret = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
            {
                long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
                {
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE rewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                    switch (rewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER: 
                            // Press and release events carry the column index, which is how
                            // OnPressSelectUI and OnReleaseSelectUI learn which reward column was
                            // touched. They are registered each time this handler runs for the
                            // slot.
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                            // The image source depends on the type. A commander uses its
                            // CMD_PORTRAIT_MR portrait, an item uses ITEM_ICON, and a resource
                            // uses the money icon for the reward TID cast to MoneyType.
                            ret = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", rewardTID);
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                            ret = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", rewardTID);
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE: 
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                            ret = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)rewardTID);
                            break;
                    }
                }
            }
        }       

        return ret;
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_1_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_2_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_3_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_4_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
     
    private string Onxxx_g29_6_2_1_1_1_1_4_Group_Amount(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {        
        a_ResultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
            {
                long amount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                // An amount is shown only above 1, so a single reward shows no number. For
                // example, 12500 is formatted by N0 as "12,500" under a culture that uses commas.
                if (amount > 1)
                {
                    string amountStr = string.Format("{0:N0}", amount);
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE rewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                    // All three known types show the same text; any other type leaves it empty.
                    switch (rewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER: ret = amountStr; break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM: ret = amountStr; break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE: ret = amountStr; break;
                    }
                }
            }
        }       

        return ret;
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_1_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_2_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_3_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    private string Onxxx_g29_6_2_1_1_1_1_4_4_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
     
    /// <summary>
    /// Works only by side effect on a_GO's child sprites and always returns an empty string.
    /// </summary>
    private string Onxxx_g29_6_2_1_1_1_1_4_Group_Grade(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {        
        a_ResultType = ScriptNameType.None;

        // If the slot is inactive in the hierarchy, nothing is touched and the markers keep their
        // previous state.
        if (a_GO.activeInHierarchy)
        {
            // Passing true includes inactive children, so markers hidden by an earlier call are
            // found and can be shown again.
            UISprite[] gradeArray = a_GO.GetComponentsInChildren<UISprite>(true);

            if (gradeArray != null)
            {
                // All markers are hidden first, so a refreshed row shows no markers left over from
                // an earlier call.
                for (int i = 0; i < gradeArray.Length; i++)
                {
                    gradeArray[i].gameObject.SetActive(false);
                }

                if (m_GridBuilder != null)
                {
                    long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

                    if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
                    {
                        // Both counts stay 0 unless the reward is a commander, so item and
                        // resource slots show no markers.
                        long gradeCount = 0;
                        long currGrade = 0;
                        long rewardTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                        if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
                        {
                            CSEnum.SPECIAL_MISSION.REWARD_TYPE rewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                            switch (rewardType)
                            {
                                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER: 
                                    // The number of markers is the commander's grade, and the
                                    // filled count is its current awaken value.
                                    gradeCount = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(rewardTID);
                                    currGrade = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(rewardTID);
                                    break;
                                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM: break;
                                case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE: break;
                            }
                        }

                        // Markers are shown only when a_GO itself has a UIGrid; without one, every
                        // marker stays hidden.
                        UIGrid grid = a_GO.GetComponent<UIGrid>();

                        if (grid != null)
                        {
                            // gradeArray must hold at least gradeCount sprites, or indexing fails.
                            // For example, gradeCount 5 and currGrade 2 make sprites 0 and 1 use
                            // DEF_NAME_UI_1309, sprites 2 to 4 use DEF_NAME_UI_1308, and the rest
                            // stay hidden.
                            for (int i = 0; i < gradeCount; ++i)
                            {
                                gradeArray[i].gameObject.SetActive(true);

                                if (currGrade > i)
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(gradeArray[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                                else
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(gradeArray[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                            }

                            // Requests a re-layout so the visible markers are arranged after the
                            // activation changes.
                            grid.repositionNow = true;
                        }
                    }
                }
            }
        }

        return string.Empty;
    }

    private string Onxxx_g29_6_2_1_1_1_1_5_Prog(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (m_GridBuilder != null)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
            {
                // The counter is VAR1 of the selected group's SMission, so every row compares the
                // same count against its own SR_MISSION_AMOUNT.
                SMission smission = CSPlayer.Instance.GetPlayerNation().GetSMission(m_SelectGID);                
                long currCount;

                if (smission != null && smission.GetData((long)CSEnum.SPECIALMISSION_VAR.VAR1, out currCount))
                {
                    long missionCount = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", missionTID_Sub);

                    // A target of 0 or less skips the division and leaves the bar unchanged.
                    if (missionCount > 0)
                    {
                        // Float casts avoid integer division. For example, 3 of 10 gives 0.3,
                        // where integer division would give 0.
                        float prog = (float)currCount / (float)missionCount;
                        UIProgressBar progressBar = a_GO.GetComponent<UIProgressBar>();

                        if (progressBar != null)
                        {
                            progressBar.value = prog;
                            // Applies the new value to the bar immediately.
                            progressBar.ForceUpdate();
                        }
                    }
                }
            }
        }

        return string.Empty;
    }


    private string Onxxx_g29_6_2_1_1_1_1_5_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (m_GridBuilder != null)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
            {
                SMission smission = CSPlayer.Instance.GetPlayerNation().GetSMission(m_SelectGID);                
                long currCount;

                if (smission != null && smission.GetData((long)CSEnum.SPECIALMISSION_VAR.VAR1, out currCount))
                {
                    long missionCount = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", missionTID_Sub);

                    if (missionCount > 0)
                    {
                        // Both numbers use N0 grouping, for example "1,500/2,000".
                        ret = string.Format("{0:N0}/{1:N0}", currCount, missionCount);
                    }
                }
            }
        }

        return ret;
    }

    private List<long> GetSpecialMissionTIDList(long a_GID)
    {
        // The list comes from the dictionary data manager for the given group id; its order
        // becomes the grid row order.
        return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
    }

    /// <summary>
    /// Registered by name as the press event in the icon handler, with a_Index being the reward
    /// column. m_GridBuilder must already be set, because it is used here without a null check.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_Index)
    {
        UIContents content = a_GO.GetComponent<UIContents>();

        // The row index is read from the UIContents component on the pressed object.
        long keyValue = content.GetKeyValue();

        // Only key values above DEF_BASE_VALUE are handled; others do nothing.
        if (keyValue > CSReadOnly.DEF_BASE_VALUE)
        {
            long missionTID_Sub = m_GridBuilder.GetSortData_Par1((int)keyValue);

            if (missionTID_Sub > CSReadOnly.DEF_INIT_VALUE)
            {               
                // The column name is built from the index, for example 3 gives
                // "SR_MISSION_ITEM_3". The reward TID is read straight from SpecialMissionReturn
                // rather than through GetRewardTID.
                string fieldName_ItemTID = "SR_MISSION_ITEM_" + a_Index;
                long rewardTID = CSVDataParser.Instance.GetCSVIntData("SpecialMissionReturn", fieldName_ItemTID, missionTID_Sub);                

                if (rewardTID > CSReadOnly.DEF_INIT_VALUE)
                {
                    CSEnum.SPECIAL_MISSION.REWARD_TYPE rewardType = CSPlayer.Instance.GetPlayerNation().GetRewardType(missionTID_Sub, (CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

                    switch (rewardType)
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER: 
                            // A commander opens s4_4 and an item opens s4_6, each given the reward
                            // TID.
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, rewardTID, false);
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, rewardTID, false);
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE: 
                            // A resource opens s4_1. Its text is set only if UIOpen returned an
                            // instance, using the description for the reward TID cast to
                            // MoneyType.
                            CSS4_1 ui_s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);

                            if (ui_s4_1 != null)
                                ui_s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)rewardTID));
                            break;
                    }
                }                
            }
        }
    }

    /// <summary>
    /// Registered by name as the release event. It checks each of the four popups and closes
    /// whichever are open, regardless of which column was released.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
        }
    }

    //////////////////////////////////////////////////////////////////////
}
