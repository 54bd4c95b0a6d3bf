/*
 * Drives a reward screen for a special-mission event whose mission is fixed to the new-user event
 * GID when the UI is initialised. The screen is split two ways: the grid shows every mission TID
 * from the shared dictionary except the last, and a separate fixed panel shows the last TID. Named
 * controls are bound to handler methods that the base manager calls with a column number (key
 * name) and a mission TID (key value). Each handler asks the player's nation data for the reward
 * type, TID and amount and turns them into text, an image name or a direct change to the object.
 * InitUI stores the reward flag and runs RefreshUI, which updates the grid, then the last-day
 * panel, then the gain button.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG41_2 : UIManager2
{
    #region Base Methods

    /// <summary>
    /// Release is called when Unity destroys this object.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Fixes the selected GID before mapping handlers, so every handler that reads m_SelectGID sees
    /// the event's GID from the first refresh on.
    /// </summary>
    protected override void InitUIManager()
    {
        // 선택한 특수임무 GID 초기화
        m_SelectGID = CSReadOnly.DEF_RWD_GID_NEW_USER_EVENT;

        // 특수제어 핸들러 맵핑
        SpecialControlHandler.Add("g41_2_1_1_0_Title", Onxxx_g41_2_1_1_0_Title);
        // The same reward handlers serve two layouts: the g41_2_2_1_0_0 controls belong to a grid
        // row template, and the g41_2_2_2 controls belong to the fixed last-day panel.
        SpecialControlHandler.Add("g41_2_2_1_0_0_1_1_Label", Onxxx_RewardDayLabel);
        SpecialControlHandler.Add("g41_2_2_1_0_0_2_1_Rarity", Onxxx_RewardRarity);
        SpecialControlHandler.Add("g41_2_2_1_0_0_2_2_Icon", Onxxx_RewardIcon);
        SpecialControlHandler.Add("g41_2_2_1_0_0_2_3_Amount", Onxxx_RewardAmount);
        SpecialControlHandler.Add("g41_2_2_1_0_0_2_4_Grade", Onxxx_RewardGrade);
        SpecialControlHandler.Add("g41_2_2_1_0_0_3_1_Label", Onxxx_RewardNameLabel);
        SpecialControlHandler.Add("g41_2_2_1_0_0_4_Check", Onxxx_RewardCheck);
        SpecialControlHandler.Add("g41_2_2_1_0_0_4_0_Label", Onxxx_RewardMaskLabel);
        // The last-day panel has four reward slots (controls numbered 4 to 7), which RefreshLast
        // addresses with columns 1 to 4.
        SpecialControlHandler.Add("g41_2_2_2_2_1_Label", Onxxx_RewardDayLabel);
        SpecialControlHandler.Add("g41_2_2_2_0_Check", Onxxx_RewardCheck);
        SpecialControlHandler.Add("g41_2_2_2_0_0_Label", Onxxx_RewardMaskLabel);
        SpecialControlHandler.Add("g41_2_2_2_4_0_1_Rarity", Onxxx_RewardRarity);
        SpecialControlHandler.Add("g41_2_2_2_4_0_2_Icon", Onxxx_RewardIcon);
        SpecialControlHandler.Add("g41_2_2_2_4_0_3_Amount", Onxxx_RewardAmount);
        SpecialControlHandler.Add("g41_2_2_2_4_0_4_Grade", Onxxx_RewardGrade);
        SpecialControlHandler.Add("g41_2_2_2_4_1_1_Label", Onxxx_RewardNameLabel);
        SpecialControlHandler.Add("g41_2_2_2_5_0_1_Rarity", Onxxx_RewardRarity);
        SpecialControlHandler.Add("g41_2_2_2_5_0_2_Icon", Onxxx_RewardIcon);
        SpecialControlHandler.Add("g41_2_2_2_5_0_3_Amount", Onxxx_RewardAmount);
        SpecialControlHandler.Add("g41_2_2_2_5_0_4_Grade", Onxxx_RewardGrade);
        SpecialControlHandler.Add("g41_2_2_2_5_1_1_Label", Onxxx_RewardNameLabel);

        SpecialControlHandler.Add("g41_2_2_2_6_0_1_Rarity", Onxxx_RewardRarity);
        SpecialControlHandler.Add("g41_2_2_2_6_0_2_Icon", Onxxx_RewardIcon);
        SpecialControlHandler.Add("g41_2_2_2_6_0_3_Amount", Onxxx_RewardAmount);
        SpecialControlHandler.Add("g41_2_2_2_6_0_4_Grade", Onxxx_RewardGrade);
        SpecialControlHandler.Add("g41_2_2_2_6_1_1_Label", Onxxx_RewardNameLabel);

        SpecialControlHandler.Add("g41_2_2_2_7_0_1_Rarity", Onxxx_RewardRarity);
        SpecialControlHandler.Add("g41_2_2_2_7_0_2_Icon", Onxxx_RewardIcon);
        SpecialControlHandler.Add("g41_2_2_2_7_0_3_Amount", Onxxx_RewardAmount);
        SpecialControlHandler.Add("g41_2_2_2_7_0_4_Grade", Onxxx_RewardGrade);
        SpecialControlHandler.Add("g41_2_2_2_7_1_1_Label", Onxxx_RewardNameLabel);
        // Bindings for the gain button, its caption, and the message shown when nothing can be
        // gained.
        SpecialControlHandler.Add("g41_2_2_3_0_GainBtn", Onxxx_g41_2_2_3_0_GainBtn);
        SpecialControlHandler.Add("g41_2_2_3_0_0_Label", Onxxx_g41_2_2_3_0_0_Label);
        SpecialControlHandler.Add("g41_2_2_3_1_Label", Onxxx_g41_2_2_3_1_Label);

        // Button click routing is registered after the display handlers.
        InitButtonHandler();
    }

    /// <summary>
    /// Rebuilds the grid only when the update targets g41_2_2_1_0_Grid; for any other object only
    /// the base update runs.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g41_2_2_1_0_Grid")
        {
            if (a_GridBuilder != null)
            {
                // A builder kept from an earlier update is reset with InitDataWithoutDelete before
                // the new one replaces it.
                if (m_GridBuilder != null)
                    m_GridBuilder.InitDataWithoutDelete(this);

                // The builder is kept so the next grid update can reset it first.
                m_GridBuilder = a_GridBuilder;

                List<long> a_SpecialMissionTIDList = GetSpecialMissionTIDList(m_SelectGID);
                // The loop stops one short of the end because the last TID belongs to the separate
                // panel filled by RefreshLast. For seven TIDs, rows 0 to 5 hold the first six and
                // the seventh is left out.
                for (int i = 0; i < a_SpecialMissionTIDList.Count - 1; ++i)
                {
                    LanvoTra.SortingData2 a_SortingData = new LanvoTra.SortingData2();
                    a_SortingData.KeyValue = a_SpecialMissionTIDList[i];
                    // Each row carries its mission TID as its key value, and every row gets the
                    // same VarName of 1.
                    a_SortingData.VarName = 1;

                    m_GridBuilder.AddData(i, a_SortingData);
                }

                // The table is built only after all rows have been added.
                m_GridBuilder.AddMakeTable(this);
            }
        }
    }

    /// <summary>
    /// After the base back handling, reopens g41_1 if it is not already active and hands back the
    /// reward flag stored by InitUI.
    /// </summary>
    public override void OnBackButton()
    {
        base.OnBackButton();

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g41_1") == false)
        {
            CSG41_1 a_CSG41_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("g41_1", true) as CSG41_1;
            a_CSG41_1.InitUI(m_CheckReward);
        }
    }

    // 버튼 핸들러 초기화
    protected void InitButtonHandler()
    {
        // Both buttons are routed by method name, so renaming OnBackButton or OnClick_GainBtn
        // would break the link.
        EventButtonAdder("g41_2_1_0_BackBtn",
                "OnBackButton");
        EventButtonAdder("g41_2_2_3_0_GainBtn",
                "OnClick_GainBtn");
    }

    /// <summary>
    /// Asks the nation data which TID can be gained for the selected GID and sends the gain request
    /// only when that TID is above DEF_INIT_VALUE. The screen is not refreshed here.
    /// </summary>
    private void OnClick_GainBtn()
    {
        long a_Reward = CSPlayer.Instance.GetPlayerNation().GetSpecialMissionGainTID(m_SelectGID);
        if (a_Reward > CSReadOnly.DEF_INIT_VALUE)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(a_Reward);
        }
    }

    // 특수임무 [타이틀] 라벨 처리
    private string Onxxx_g41_2_1_1_0_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        // Returns the mission name from the SpecialMission table. When the GID is not positive,
        // the title is empty.
        a_ResultType = ScriptNameType.StringName;

        string a_TitleString = string.Empty;
        if (m_SelectGID > 0)
        {
            a_TitleString = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_NAME", m_SelectGID);
        }

        return a_TitleString;
    }

    // 특수임무 수령 버튼 처리
    private string Onxxx_g41_2_2_3_0_GainBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        // None is used because this handler changes the button itself and returns an empty string.
        a_ResultType = ScriptNameType.None;

        if (m_SelectGID > 0)
        {
            // The button is enabled with alpha 1 only while a gainable reward exists; otherwise it
            // is disabled with alpha 0. With a non-positive GID the button is left as it was.
            if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(m_SelectGID))
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 1.0f, true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, 0.0f, false);
            }
        }

        return string.Empty;
    }

    // 특수임무 수령 버튼 처리
    private string Onxxx_g41_2_2_3_0_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        // Fixed caption that does not depend on the key values.
        return CSUtils.GetLocalString("CSG41_2__1");
    }

    // 특수임무 받을 보상이 존재 하지 않을때
    private string Onxxx_g41_2_2_3_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_Strting = string.Empty;
        if (m_SelectGID > 0)
        {
            // This text appears only when no reward is gainable, so it is the opposite of the gain
            // button's enabled state.
            if (CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(m_SelectGID) == false)
                a_Strting = CSUtils.GetLocalString("CSG41_2__2");
        }

        return a_Strting;
    }

    // 특수임무 출석 보상 - Day
    private string Onxxx_RewardDayLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_Day = string.Empty;

        // The day text comes from the SpecialMissionReturn table, keyed by the mission TID.
        if (a_KeyValue > CSReadOnly.DEF_INIT_VALUE)
        {
            a_Day = CSVDataParser.Instance.GetKoreanName("SpecialMissionReturn", "SR_MISSION_STR", a_KeyValue);
        }

        return a_Day;
    }

    // 특수임무 출석 보상 - 등급 배경
    private string Onxxx_RewardRarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string a_BgImage = string.Empty;

        // Both the mission TID and the column must be above DEF_INIT_VALUE, so a column of 0 gives
        // no image.
        if (a_KeyValue > CSReadOnly.DEF_INIT_VALUE && a_KeyName > CSReadOnly.DEF_INIT_VALUE)
        {
            CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Col = ((CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_KeyName);

            CSEnum.SPECIAL_MISSION.REWARD_TYPE a_RWDType = CSPlayer.Instance.GetPlayerNation().GetRewardType(a_KeyValue, a_Col);

            // Only item rewards get a grade background; commander and resource rewards return an
            // empty image name.
            if (a_RWDType == CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM)
            {
                long a_RWDTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(a_KeyValue, a_Col);

                a_BgImage = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(a_RWDTID);
            }
        }
        return a_BgImage;
    }

    // 특수임무 출석 보상 - 아이콘
    private string Onxxx_RewardIcon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string a_Icon = string.Empty;

        // Picks the icon by reward type. Commanders use their portrait column, items use their
        // icon column, and resources use the money icon for the TID read as a money type. Any
        // other type, or a TID not above DEF_INIT_VALUE, returns an empty image name.
        if (a_KeyValue > CSReadOnly.DEF_INIT_VALUE && a_KeyName > CSReadOnly.DEF_INIT_VALUE)
        {
            CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Col = ((CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_KeyName);

            long a_RWDTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(a_KeyValue, a_Col);

            if (a_RWDTID > CSReadOnly.DEF_INIT_VALUE)
            {
                // Existing tooltip events on the object are removed before new ones are added, so
                // refreshing the same object does not keep earlier registrations.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);

                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(a_KeyValue, a_Col))
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        {
                            // The column number is registered together with the press and release
                            // handlers, which are named below and looked up on this instance.
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyName, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyName, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                            a_Icon = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", a_RWDTID);
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        {
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyName, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyName, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                            a_Icon = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", a_RWDTID);
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        {
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyName, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyName, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                            a_Icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyBigIconString((LanvoTra.MoneyType)a_RWDTID);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        return a_Icon;
    }

    // 특수임무 출석 보상 - 수량
    private string Onxxx_RewardAmount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_AmountString = string.Empty;

        if (a_KeyValue > CSReadOnly.DEF_INIT_VALUE && a_KeyName > CSReadOnly.DEF_INIT_VALUE)
        {
            CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Col = ((CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_KeyName);

            long a_RWDAmount = CSPlayer.Instance.GetPlayerNation().GetRewardAmount(a_KeyValue, a_Col);

            // An amount of 1 or less shows no number. For example, an amount of 1500 is formatted
            // with N0 and, under a culture that groups by thousands, shows "1,500". For an amount
            // of 1 the label is empty.
            if (a_RWDAmount > 1)
            {
                string a_Amount = string.Format("{0:N0}", a_RWDAmount);

                // All three known types show the same formatted number. Any other reward type
                // leaves the label empty.
                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(a_KeyValue, a_Col))
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        {
                            a_AmountString = a_Amount;
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        {
                            a_AmountString = a_Amount;
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        {
                            a_AmountString = a_Amount;
                        }
                        break;
                }
            }
        }
        return a_AmountString;
    }

    // 특수임무 출석 보상 - 등급
    private string Onxxx_RewardGrade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        // None is used because this handler switches the grade sprites directly and returns an
        // empty string.
        a_ResultType = ScriptNameType.None;

        // An object that is inactive in the hierarchy is left untouched.
        if (a_GO.activeInHierarchy == false)
            return string.Empty;

        // Passing true also collects inactive sprites, so sprites hidden by an earlier refresh are
        // found again.
        UISprite[] a_allSprites = a_GO.GetComponentsInChildren<UISprite>(true);
        if (a_allSprites != null)
        {
            // Every sprite is hidden first, so slots left over from a higher grade shown earlier
            // do not stay visible.
            for (int a_Loop = 0; a_Loop < a_allSprites.Length; ++a_Loop)
            {
                a_allSprites[a_Loop].gameObject.SetActive(false);
            }

            if (a_KeyValue > CSReadOnly.DEF_INIT_VALUE && a_KeyName > CSReadOnly.DEF_INIT_VALUE)
            {
                CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Col = ((CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_KeyName);

                // Both counts stay 0 for resources, for items that are not equipment, and for a
                // TID not above DEF_INIT_VALUE, so in those cases no sprite is shown.
                long a_GradeCount = 0;
                long a_AwakeCount = 0;

                long a_RWDTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(a_KeyValue, a_Col);
                if (a_RWDTID > CSReadOnly.DEF_INIT_VALUE)
                {
                    switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(a_KeyValue, a_Col))
                    {
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                            {
                                a_GradeCount = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(a_RWDTID);
                                a_AwakeCount = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(a_RWDTID);
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                            {
                                long a_SubType = CSItemBasicInfo.Instance.GetItemType_TID(a_RWDTID);

                                if (CSItemBasicInfo.Instance.IsEquipType(a_SubType) == true)
                                {
                                    a_GradeCount = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(a_RWDTID);
                                    a_AwakeCount = CSItemBasicInfo.Instance.GetItemAwakening_TID(a_RWDTID);
                                }
                            }
                            break;
                        case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                            {
                            }
                            break;
                    }
                }

                UIGrid a_Grid = a_GO.GetComponent<UIGrid>();
                if (a_Grid != null)
                {
                    // The first a_GradeCount sprites are shown, and the first a_AwakeCount of them
                    // use sprite 1309 while the rest use 1308. For grade 5 with awakening 2,
                    // sprites 0 and 1 get 1309 and sprites 2 to 4 get 1308.
                    for (int a_Loop = 0; a_Loop < a_GradeCount; ++a_Loop)
                    {
                        a_allSprites[a_Loop].gameObject.SetActive(true);

                        if (a_AwakeCount > a_Loop)
                            TSingleton<CSUtilManager>.Instance.SetUISprite(a_allSprites[a_Loop].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                        else
                            TSingleton<CSUtilManager>.Instance.SetUISprite(a_allSprites[a_Loop].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                    }

                    // repositionNow makes the NGUI grid lay out the newly shown sprites again.
                    a_Grid.repositionNow = true;
                }
            }
        }

        return string.Empty;
    }

    // 특수임무 출석 보상 - 이름
    private string Onxxx_RewardNameLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        // Returns the commander name, the item name, or the money name, depending on the reward
        // type. It returns empty when the TID or column is not above DEF_INIT_VALUE.
        a_ResultType = ScriptNameType.StringName;

        string a_RewardName = string.Empty;

        if (a_KeyValue > CSReadOnly.DEF_INIT_VALUE && a_KeyName > CSReadOnly.DEF_INIT_VALUE)
        {
            CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Col = ((CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_KeyName);

            long a_RWDTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(a_KeyValue, a_Col);

            if (a_RWDTID > CSReadOnly.DEF_INIT_VALUE)
            {
                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(a_KeyValue, a_Col))
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        {
                            a_RewardName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_RWDTID);
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        {
                            a_RewardName = CSItemBasicInfo.Instance.GetItemName_TID(a_RWDTID);
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        {
                            a_RewardName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((LanvoTra.MoneyType)a_RWDTID);
                        }
                        break;
                }
            }
        }
        return a_RewardName;
    }

    // 특수임무 출석 보상 - 수령 표시
    private string Onxxx_RewardCheck(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        // None is used because this handler only sets the sprite's alpha.
        a_ResultType = ScriptNameType.None;

        string a_returnString = string.Empty;

        if (a_KeyValue > CSReadOnly.DEF_INIT_VALUE)
        {
            // The mark is fully visible when this mission TID's reward has been gained under the
            // selected GID, and invisible otherwise. With a key value not above DEF_INIT_VALUE,
            // the alpha is left unchanged.
            if (CSPlayer.Instance.GetPlayerNation().IsRewardGainComplete(m_SelectGID, a_KeyValue) == true)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1.0f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0.0f);
            }
        }

        return a_returnString;
    }

    // 특수임무 출석 보상 - 미수령 표시
    private string Onxxx_RewardMaskLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_RetString = string.Empty;

        // Always returns the same local string, which is shared with the CSG41_1 screen's text
        // key.
        a_RetString = CSUtils.GetLocalString("CSG41_1__2");

        return a_RetString;
    }
    #endregion

    /// <summary>
    /// Press handler registered by Onxxx_RewardIcon. It reads the mission TID from the object's
    /// UIContents and treats a_Index as the column. It then opens the popup that matches the reward
    /// type: s4_4 for commanders and s4_6 for items, each given the reward TID, or s4_1 with the
    /// resource description for resources.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_Index)
    {
        UIContents a_Content = a_GO.GetComponent<UIContents>();

        long a_KeyValue = a_Content.GetKeyValue();
        if (a_KeyValue > CSReadOnly.DEF_INIT_VALUE)
        {
            CSEnum.SPECIAL_MISSION.COLUMN_NUMBER a_Col = ((CSEnum.SPECIAL_MISSION.COLUMN_NUMBER)a_Index);

            long a_RWDTID = CSPlayer.Instance.GetPlayerNation().GetRewardTID(a_KeyValue, a_Col);

            if (a_RWDTID > CSReadOnly.DEF_INIT_VALUE)
            {
                switch (CSPlayer.Instance.GetPlayerNation().GetRewardType(a_KeyValue, a_Col))
                {
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.COMMANDER:
                        {
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, a_RWDTID);
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.ITEM:
                        {
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_RWDTID);
                        }
                        break;
                    case CSEnum.SPECIAL_MISSION.REWARD_TYPE.RESOURCE:
                        {
                            // Only the resource popup gets its text set here, and only if the
                            // opened UI casts to CSS4_1.
                            CSS4_1 a_CSS4_1 = TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true) as CSS4_1;
                            if (a_CSS4_1 != null)
                            {
                                a_CSS4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((LanvoTra.MoneyType)a_RWDTID));
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Release handler paired with OnPressSelectUI. It closes whichever of the four popups s4_4,
    /// s4_5, s4_6 and s4_1 is open, without checking which one the press opened.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4") == true)
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_5") == true)
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_5");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1") == true)
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
    }

    // 그리드 사용 UI 배치 호출 함수
    void RefreshGrid()
    {
        // Asks the prefab manager to update the grid, which leads back into UpdateGridControls for
        // g41_2_2_1_0_Grid.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g41_2", "g41_2_2_1_0_Grid");
    }

    // 마지막 UI 갱신
    void RefreshLast()
    {
        // The last TID of the same list the grid uses, so these two must keep the same order to
        // split the entries between them without overlap.
        List<long> a_SpecialMissionTIDList = GetSpecialMissionTIDList(m_SelectGID);
        int a_Count = a_SpecialMissionTIDList.Count;

        // The day label and the check mark are sent with column 0, because their handlers read
        // only the mission TID. The four item slots get columns 1 to 4, which the reward handlers
        // use to pick which reward of the TID to show.
        long a_TID = a_SpecialMissionTIDList[a_Count - 1];

        // 출석 일
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_TID, "g41_2_2_2_2_1_Label");
        // 미수령 표시
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_TID, "g41_2_2_2_0_Check");

        // 아이템1
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 1, a_TID, "g41_2_2_2_4_Item1");
        // 아이템2
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 2, a_TID, "g41_2_2_2_5_Item2");
        // 아이템3
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 3, a_TID, "g41_2_2_2_6_Item3");
        // 아이템4
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 4, a_TID, "g41_2_2_2_7_Item4");
    }

    // 버튼 갱신
    void RefreshButton()
    {
        // 특수임무 수령 버튼 처리
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g41_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g41_2_2_3_Gain");
    }

    /// <summary>
    /// Grid first, then the last-day panel, then the button, so that every part reflects the same
    /// nation data at one refresh.
    /// </summary>
    public void RefreshUI()
    {
        RefreshGrid();
        RefreshLast();
        RefreshButton();
    }

    /// <summary>
    /// The flag must be stored before the refresh, because OnBackButton later passes it back to
    /// g41_1.
    /// </summary>
    public void InitUI(bool checkReward)
    {
        m_CheckReward = checkReward;

        RefreshUI();
    }
    #region private methods.
    /// <summary>
    /// The single source of mission TIDs for both the grid and the last-day panel.
    /// </summary>
    private List<long> GetSpecialMissionTIDList(long a_GID)
    {
        return TSingleton<CSDicDataManager>.Instance.GetSpecialMission(a_GID);
    }
    #endregion
    #region private variables.
    /// <summary>
    /// Received through InitUI and handed back to g41_1 when this screen goes back.
    /// </summary>
    private bool                m_CheckReward = false;
    /// <summary>
    /// The grid builder from the last grid update. It is null until the first update.
    /// </summary>
    private NGUIGridBuilder     m_GridBuilder;
    /// <summary>
    /// Set only in InitUIManager. The title, gain button and check handlers all read it.
    /// </summary>
    private long m_SelectGID;
    #endregion
}
