/*
 * Shows the result screen for a PVE dungeon battle and fills its controls from the battle result
 * held by the g6_1 UI. OnMsg2 copies that result into m_battleResultInfo, and the callbacks and
 * button handlers below read it. InitUIManager binds control names to callbacks that return an
 * image name or localized text. UpdateGridControls builds one grid row per dropped item, and the
 * per-row callbacks use the row's key value as an index into dropItemList. Pressing a reward icon
 * opens a detail popup above this panel and releasing it closes the popup, while the buttons
 * change scene to the lobby or back to the dungeon type just played.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG6_12 : CSBattleEndedManager
{
    // 전투 정보
    private BattleEnded_PVE m_battleResultInfo = null;

    protected override void OnDestroy()
    {
        Release();
    }

    #region - UIManager Init -
    /// <summary>
    /// The g6_12_2_3_1_0_* controls are repeated for each reward grid row, so their callbacks
    /// receive that row's key value as a_KeyValue; the button handlers are attached last.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g6_12_1_0_Title", Onxxx_ResultTitleImage);
        SpecialControlHandler.Add("g6_12_2_1_1_Point", Onxxx_g6_12_2_1_Title);
        SpecialControlHandler.Add("g6_12_2_3_1_0_1_RarityBG", Onxxx_g6_12_2_3_1_0_1_RarityBG);
        SpecialControlHandler.Add("g6_12_2_3_1_0_2_Icon", Onxxx_g6_12_2_3_1_0_2_Icon);
        SpecialControlHandler.Add("g6_12_2_3_1_0_3_Amount", Onxxx_g6_12_2_3_1_0_3_Amount);

        SpecialControlHandler.Add("g6_12_3_0_Label", Onxxx_g6_12_3_0_Label);
        SpecialControlHandler.Add("g6_12_3_1_BG", Onxxx_g6_12_3_1_BG);
        SpecialControlHandler.Add("g6_12_3_2_Label", Onxxx_g6_12_3_2_Label);

        SpecialControlHandler.Add("g6_12_4_1_2_Name", Onxxx_g6_12_4_1_2_Name);
        SpecialControlHandler.Add("g6_12_4_2_2_Name", Onxxx_g6_12_4_2_2_Name);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Reads the battle result before passing the message on to the base class; if g6_1 is not
        // loaded, the field keeps whatever value it already held.
        UIManager2 prev = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
        if (prev != null)
        {
            m_battleResultInfo = (BattleEnded_PVE)((CSG6_1)prev).GetBattleEnded();
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the reward grid is rebuilt here; other grids are left to the base call above.
        if (a_GO.name == "g6_12_2_3_Grid" && a_GridBuilder != null)
        {
            // Clearing first removes the rows from an earlier build before the list is added
            // again.
            a_GridBuilder.ClearAndDestroy(this);

            // A missing drop list is treated as empty, so the grid ends up with no rows.
            List<DropItemData> rewardList = (m_battleResultInfo.dropItemList != null) ? m_battleResultInfo.dropItemList : new List<DropItemData>();
            for (int i = 0; i < rewardList.Count; ++i)
            {
                SortingData2 tSortingData = new SortingData2();
                // The row key is the index into dropItemList. For example, three drops give keys
                // 0, 1 and 2, and the RarityBG, Icon and Amount callbacks read dropItemList[key]
                // for their row.
                tSortingData.KeyValue = i;

                a_GridBuilder.AddData(i, tSortingData);
            }

            a_GridBuilder.ReMakeTable(this, false);

            // Asks the NGUI grid to lay out the new rows again.
            a_GO.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    public override void OnOpenAct()
    {
        // time accumulates the start delays, so the top bar tweens from 0 to 0.3 seconds and the
        // center block from 0.3 to 0.6 seconds.
        float time = 0f;
        float d0 = 0.3f;
        float d1 = 0.3f;

        Transform _TopUI = GetUIGameObject("g6_12_1_TopUI");
        Transform _CenterUI = GetUIGameObject("g6_12_2_CenterUI");

        // A scale of (2, 0, 0) collapses the panel into a flat, double-wide line, and LeanTween
        // then grows it to normal size over d0 seconds.
        _TopUI.localScale = new Vector3(2.0f, 0f, 0f);
        LeanTween.scale(_TopUI.gameObject, Vector3.one, d0);
        time += d0;

        _CenterUI.localScale = new Vector3(2.0f, 0f, 0f);
        LeanTween.scale(_CenterUI.gameObject, Vector3.one, d1).setDelay(time);
        time += d1;
    }

    #endregion

    #region - Button Init -
    /// <summary>
    /// Handlers are given by method name as strings, so renaming an OnClick method means changing
    /// its string here too.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g6_12_4_1_Lobby", "OnClick_g6_12_4_1_Lobby");
        EventButtonAdder("g6_12_4_2_Prev", "OnClick_g6_12_4_2_Prev");
    }

    // 나레이션에서 닫기 시 동작하는 함수
    protected override void OnExitBattle()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }

    // 로비
    private void OnClick_g6_12_4_1_Lobby()
    {
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
    }

    // 돌아가기 (이전 장소)
    private void OnClick_g6_12_4_2_Prev()
    {
        // Only DailyDungeon and PowerDungeon have a return scene; for any other battle type the
        // button does nothing, and Onxxx_g6_12_4_2_2_Name gives it an empty label in the same
        // cases.
        if (m_battleResultInfo.battleType == BattleDetailType.DailyDungeon)
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_DAILYDUNGEON);
        }
        else if (m_battleResultInfo.battleType == BattleDetailType.PowerDungeon)
        {
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_PDUNGEON);
        }
    }
    #endregion

    #region - Callback 함수 -
    /// <summary>
    /// Returns a fixed image name; the out value tells the caller to treat the returned string as
    /// an image name rather than as text.
    /// </summary>
    private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string returnValue = string.Empty;

        // 결과에 따른 이미지 표시 (IDS_MSG_1005)
        returnValue = "LOCALIZE_BattleResult_1005";
        return returnValue;
    }

    private string Onxxx_g6_12_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_12__1");
    }

    /// <summary>
    /// Only equipment rows get a grade background, looked up by the item's tid; money and CMD rows,
    /// and keys past the end of the list, return an empty name.
    /// </summary>
    private string Onxxx_g6_12_2_3_1_0_1_RarityBG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;
        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > a_KeyValue)
        {
            DropItemData reward = m_battleResultInfo.dropItemList[(int)a_KeyValue];
            if (reward.type == (int)ItemType.Equip)
            {
                returnValue = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(reward.tid);
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Picks the icon by reward type. For money, EXP, CombatPoint and DailyDungeonMoney each get
    /// their own icon and any other currency gets an empty name. Equipment and CMD items use icons
    /// looked up by tid, and other types get an empty name.
    /// </summary>
    private string Onxxx_g6_12_2_3_1_0_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;
        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > a_KeyValue)
        {
            DropItemData reward = m_battleResultInfo.dropItemList[(int)a_KeyValue];
            switch ((ItemType)reward.type)
            {
                case ItemType.Money:
                    {
                        if (reward.tid == (int)MoneyType.EXP)
                        {
                            returnValue = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.EXP);
                        }
                        else if (reward.tid == (int)MoneyType.CombatPoint)
                        {
                            returnValue = CSReadOnly.DEF_NAME_UI_1411;
                        }
                        else if (reward.tid == (int)MoneyType.DailyDungeonMoney)
                        {
                            returnValue = CSReadOnly.DEF_NAME_UI_1437;
                        }

                        break;
                    }
                case ItemType.Equip:
                    {
                        returnValue = CSItemBasicInfo.Instance.GetItemIconName_TID(reward.tid);
                        break;
                    }
                case ItemType.CMD:
                    {
                        returnValue = CSCMDBasicInfo.Instance.GetCMDIconName_TID(reward.tid);
                        break;
                    }
                default:
                    break;
            }

            // Tooltip events already on the cell are removed first, then the press and release
            // handlers are added by method name, with the row index passed as the key that
            // OnPressSelectUI and OnReleaseSelectUI receive.
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(a_KeyValue, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }
        return returnValue;
    }

    private string Onxxx_g6_12_2_3_1_0_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string returnValue = string.Empty;
        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > a_KeyValue)
        {
            DropItemData reward = m_battleResultInfo.dropItemList[(int)a_KeyValue];
            // N0 prints the amount with group separators and no decimals; for example, 12500
            // becomes 12,500 under an English culture.
            returnValue = string.Format("{0:N0}", reward.amount);
        }

        return returnValue;
    }

    private string Onxxx_g6_12_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;
        // The label has text only for PowerDungeon and stays empty for other battle types.
        if (m_battleResultInfo.battleType == BattleDetailType.PowerDungeon)
        {
            long wincon_starCount = m_battleResultInfo.wincon_starCount;
            if (wincon_starCount > 0)
            {
                // wincon_starCount is read as milliseconds and added to a zero DateTime so the
                // localized format string can print it as a time; for example, 83500 becomes 1
                // minute 23.5 seconds. Zero or negative values leave the label empty.
                DateTime time = new DateTime();
                time = time.AddMilliseconds(wincon_starCount);
                returnValue = string.Format(CSUtils.GetLocalString("CSG6_12__5"), time);
            }
        }

        return returnValue;
    }

    private string Onxxx_g6_12_3_1_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string returnValue = string.Empty;

        // The background is fully visible for PowerDungeon and transparent for other types, where
        // the two labels beside it are also empty; the callback returns no content.
        if (m_battleResultInfo.battleType == BattleDetailType.PowerDungeon)
        {
            // BG
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0f);
        }

        return returnValue;
    }

    private string Onxxx_g6_12_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;
        if (m_battleResultInfo.battleType == BattleDetailType.PowerDungeon)
        {
            returnValue = CSUtils.GetLocalString("CSG6_12__6");
        }

        return returnValue;
    }

    private string Onxxx_g6_12_4_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG6_12__2");
    }

    private string Onxxx_g6_12_4_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;
        // Mirrors OnClick_g6_12_4_2_Prev: DailyDungeon and PowerDungeon get their own text, and
        // other types get an empty label.
        if (m_battleResultInfo.battleType == BattleDetailType.DailyDungeon)
        {
            returnValue = CSUtils.GetLocalString("CSG6_12__3");
        }
        else if (m_battleResultInfo.battleType == BattleDetailType.PowerDungeon)
        {
            returnValue = CSUtils.GetLocalString("CSG6_12__4");
        }
        return returnValue;
    }
    #endregion

    #region - 아이템 요약 창 -
    /// <summary>
    /// Opens a detail popup for the pressed reward row. Money opens s4_1 and sets its text per
    /// currency, equipment opens s4_6 and CMD opens s4_4, both with the item's tid.
    /// </summary>
    private void OnPressSelectUI(GameObject a_GO, long keyValue)
    {
        UIPanel selfPanel = gameObject.GetComponent<UIPanel>();
        UIPanel tPanel = null;

        UIManager2 tManager = null;
        if (m_battleResultInfo.dropItemList != null && m_battleResultInfo.dropItemList.Count > keyValue)
        {
            DropItemData reward = m_battleResultInfo.dropItemList[(int)keyValue];
            switch ((ItemType)reward.type)
            {
                case ItemType.Money:
                    {
                        // The popup is cast to CSS4_1 so that SetText can be called; a currency
                        // other than the three listed leaves the popup open with no text set.
                        tManager = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true);
                        if (tManager != null)
                        {
                            if (reward.tid == (int)MoneyType.EXP)
                            {
                                ((CSS4_1)tManager).SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.EXP));
                            }
                            else if (reward.tid == (int)MoneyType.CombatPoint)
                            {
                                string returnValue = CSUtils.GetLocalString("CSG10_5__41");
                                ((CSS4_1)tManager).SetText(returnValue);
                            }
                            else if (reward.tid == (int)MoneyType.DailyDungeonMoney)
                            {
                                string returnValue = CSUtils.GetLocalString("CSG10_5__42");
                                ((CSS4_1)tManager).SetText(returnValue);
                            }
                        }
                        break;
                    }
                case ItemType.Equip:
                    {
                        tManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, reward.tid);
                        break;
                    }
                case ItemType.CMD:
                    {
                        tManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, reward.tid);
                        break;
                    }
                default:
                    break;
            }
        }

        // The popup's sortingOrder is set one above this panel so it draws on top; nothing changes
        // if either side has no UIPanel.
        if (tManager != null)
        {
            tPanel = tManager.GetComponent<UIPanel>();
            if (selfPanel != null && tPanel != null)
            {
                tPanel.sortingOrder = (selfPanel.sortingOrder + 1);
            }
        }
    }

    /// <summary>
    /// Closes whichever of the three popups is open without checking which reward was pressed, so
    /// any release hides the popup that OnPressSelectUI opened.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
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
    #endregion
}
