/*
 * Builds a list screen of mission, billing-product and miscellaneous entries and opens a matching
 * content window for whichever row is selected. UpdateGridControls fills the button-group grid
 * from GetSpecialMissionGIDList and stores that grid in m_GridBuilder. Each row keeps its id as
 * par1 and its ElementType as par2, so the special-control handlers, the alarm updaters and the
 * toggle handler all read a row back by index from the grid. Selecting a row records
 * m_SelectIndex, closes every content window and opens the one for that row. OnUpdateResultUI
 * later re-checks the recorded row. Everything except InitUI returns early or does nothing until
 * the grid has been captured, so UpdateGridControls must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSG40_1 : CSHUDController
{
    /// <summary>
    /// Stored as par2 of each grid row and cast back through int and long. It picks the CSV table
    /// that names a row, the window that opens for it and whether it can show an alarm or hot
    /// marker.
    /// </summary>
    private enum ElementType : int
    {
        None = 0,
        SMission = 1,
        Billing = 2,
        Etc = 3,
    }

    /// <summary>
    /// Pairs a row id with its type. GetSpecialMissionGIDList returns these in sorted order, and
    /// UpdateGridControls copies each one into the grid's sort data.
    /// </summary>
    private struct ItemData
    {
        public ElementType type;
        public long tid;
    }

    /// <summary>
    /// Set only in UpdateGridControls for the button group. Every handler and updater below checks
    /// it and returns early while it is null.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder = null;
    /// <summary>
    /// Zero-based index of the row last switched on: the row's KeyValue minus 1. OnUpdateResultUI
    /// and OnOpenContentsUI both read it to find the current row.
    /// </summary>
    private int m_SelectIndex = 0;

    public CSG40_1()
    {
    }
        
    protected override void OnDestroy()
    {
        Release();
    }    

    protected override void InitUIManager()
    {
        #region AddSpecialControls
        // Each handler is keyed by control name and receives the row's KeyValue. It returns a
        // string together with resultType, which tells the caller whether that string is text, an
        // image name or nothing.
        SpecialControlHandler.Add("g40_1_2_0_0_0_0_1_Label", Onxxx_g40_1_2_0_0_0_0_1_Label);
        SpecialControlHandler.Add("g40_1_2_0_0_0_0_2_Alarm", Onxxx_g40_1_2_0_0_0_0_2_Alarm);
        SpecialControlHandler.Add("g40_1_2_0_0_0_0_3_Hot", Onxxx_g40_1_2_0_0_0_0_3_Hot);
        SpecialControlHandler.Add("g40_1_2_0_0_0_0_3_0_Label", Onxxx_g40_1_2_0_0_0_0_3_0_Label);
        
        // g40_1_1_2_1의 [룸내 메일보기] 관련 Alarm 처리...
        SpecialControlHandler.Add("g40_1_1_2_1_MessageBtn", Onxxx_OnRegisterAlarm);
        #endregion
        
        // BtnHandler
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g40_1_1_0_BackBtn", "OnBackButton");

        // Left
        EventButtonAdder("g40_1_1_2_3_ChatBtn", "OnClickChatting");
        EventButtonAdder("g40_1_1_2_2_OptionBtn", "OnClickOption");

        // Right
        EventButtonAdder("g40_1_1_2_1_MessageBtn", "OnClickMail");
        // All three buttons share OnClickMoneyPlus and differ only by the trailing parameter
        // passed to it.
        EventButtonAdder("g40_1_1_2_0_0_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g40_1_1_2_0_1_3_Btn", "OnClickMoneyPlus", 20);
        EventButtonAdder("g40_1_1_2_0_2_3_Btn", "OnClickMoneyPlus", 40);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
        // Only the button-group grid is filled here. Any other grid is left to the base
        // implementation.
        if (a_GO.name == "g40_1_2_0_0_ButtonGroup" && a_GridBuilder != null)
        {
            m_GridBuilder = a_GridBuilder;
            // The data is initialised before rows are added, and AddMakeTable runs only after all
            // rows exist, so the order of these calls matters.
            a_GridBuilder.InitDataWithoutDelete(this);

            List<ItemData> itemList = GetSpecialMissionGIDList();
            for (int i = 0; i < itemList.Count; i++)
            {
                LanvoTra.SortingData2 sortData = new LanvoTra.SortingData2();
                // KeyValue is the row index plus 1, so handlers can treat 0 as no row. For
                // example, the third item gets data index 2 and KeyValue 3, and the handlers
                // subtract 1 to get index 2 back.
                sortData.KeyValue = i + 1;
                sortData.par1 = itemList[i].tid;
                sortData.par2 = (int)itemList[i].type;

                a_GridBuilder.AddData(i, sortData);
            }

            a_GridBuilder.AddMakeTable(this, false);
        }
    }

    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        // Only a toggle that becomes true reacts. Switching a toggle off changes nothing.
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null && toggle.value == true)
            {
                if(m_GridBuilder == null)
                {
                    return;
                }

                UIContents contents = a_GO.GetComponent<UIContents>();
                // Converts the row's KeyValue back into a data index and records it as the current
                // selection.
                m_SelectIndex = (int)contents.GetKeyValue() -1;
                long par1 = m_GridBuilder.GetSortData_Par1(m_SelectIndex);
                long par2 = m_GridBuilder.GetSortData_Par2(m_SelectIndex);

                // Every content window is closed before the new one opens, so switching rows does
                // not leave the previous row's window open.
                OnCloseContentsUI();
                OnOpenContentsUI((ElementType)par2, par1);
            }
        }
    }

    /// <summary>
    /// Refreshes alarms and deletes, rather than just closing, every content window before the base
    /// back handling runs.
    /// </summary>
    public override void OnBackButton()
    {
        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
        OnDeleteContentsUI();
        base.OnBackButton();
    }

    #region SpecialControl Handler

    /// <summary>
    /// Row label. SMission and Billing rows are named from the matching CSV table by id, for
    /// example par2 2 with par1 108 reads BILL_PRODUCT_NAME for 108. Etc rows with id 1 to 3 use
    /// fixed local strings. Returns null while the grid is missing, and an empty string for
    /// KeyValue 0, an id of 0 or less, or an unlisted type or id.
    /// </summary>
    private string Onxxx_g40_1_2_0_0_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string localName = string.Empty;

        if (m_GridBuilder == null)
        {
            return null;
        }

        if (keyValue > 0)
        {
            int index = (int)keyValue - 1;
            long par1 = m_GridBuilder.GetSortData_Par1(index);
            long par2 = m_GridBuilder.GetSortData_Par2(index);

            if(par1 > 0)
            {
                if(par2 == (long)ElementType.SMission)
                {
                    localName = CSVDataParser.Instance.GetKoreanName("SpecialMission", "S_MISSION_NAME", (long)par1);
                }
                else if(par2 == (long)ElementType.Billing)
                {
                    localName = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", (long)par1);
                }
                else if(par2 == (long)ElementType.Etc)
                {
                    if(par1 == 1)
                    {
                        localName = CSUtils.GetLocalString("CSG40_1__2");
                    }
                    else if(par1 == 2)
                    {
                        localName = CSUtils.GetLocalString("CSG40_1__3");
                    }
                    else if(par1 == 3)
                    {
                        localName = CSUtils.GetLocalString("CSG40_1__4");
                    }
                }
            }
        }
        return localName;
    }

    /// <summary>
    /// Refreshes the row's alarm badge through OnUpdateAlarm when the id is positive. Whenever the
    /// grid exists it returns the same image name, whatever the row holds.
    /// </summary>
    private string Onxxx_g40_1_2_0_0_0_0_2_Alarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string localName = string.Empty;
        if (m_GridBuilder == null)
        {
            return null;
        }

        if (keyValue > 0)
        {
            int index = (int)keyValue - 1;
            long par1 = m_GridBuilder.GetSortData_Par1(index);
            long par2 = m_GridBuilder.GetSortData_Par2(index);

            if(par1 > 0)
            {
                OnUpdateAlarm(cgo, index);
            }
        }
        return CSReadOnly.DEF_NAME_UI_1435;
    }

    /// <summary>
    /// The hot sprite is shown by setting its alpha to 1 when IsHotContents is true and hidden with
    /// alpha 0 otherwise. With ScriptNameType.None and an empty string, only the alpha changes.
    /// </summary>
    private string Onxxx_g40_1_2_0_0_0_0_3_Hot(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string localName = string.Empty;
        if (m_GridBuilder == null)
        {
            return null;
        }

        if (keyValue > 0)
        {
            int index = (int)keyValue - 1;
            long par1 = m_GridBuilder.GetSortData_Par1(index);
            long par2 = m_GridBuilder.GetSortData_Par2(index);

            bool isHot = false;
            isHot = IsHotContents(par1, par2);

            if(isHot)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0f);
            }
        }
        return localName;
    }

    /// <summary>
    /// The label text is the same local string for every row. Rows with a positive id also have
    /// their scale tween started or stopped by OnUpdateHot.
    /// </summary>
    private string Onxxx_g40_1_2_0_0_0_0_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string localName = string.Empty;
        if (m_GridBuilder == null)
        {
            return null;
        }

        if (keyValue > 0)
        {
            int index = (int)keyValue - 1;
            long par1 = m_GridBuilder.GetSortData_Par1(index);
            long par2 = m_GridBuilder.GetSortData_Par2(index);

            if(par1 > 0)
            {
                OnUpdateHot(cgo, index);
            }
        }

        localName = CSUtils.GetLocalString("CSG40_1__5");
        return localName;
    }
    #endregion

    /// <summary>
    /// Refreshes only the badge of one row by finding the alarm child under that row's object.
    /// OnOpenContentsUI uses this for the selected row.
    /// </summary>
    private void OnUpdateGridAlarm(long index)
    {
        if(m_GridBuilder != null)
        {
            GameObject goGrid = m_GridBuilder.GetChild_Par1(index);
            if(goGrid != null)
            {
                Transform trAlarm = goGrid.transform.Find("g40_1_2_0_0_0_0_2_Alarm");
                if(trAlarm != null)
                {
                    GameObject go = trAlarm.gameObject; 
                    if(go != null)
                    {
                        OnUpdateAlarm(go, (int)index);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes every row's badge. The loop index serves both as the child index and as the
    /// sort-data index, so children must follow the same order as the data.
    /// </summary>
    private void OnUpdateGridAlarm()
    {
        if(m_GridBuilder != null)
        {
            int gridCnt = m_GridBuilder.GetChildCount();
            for (int i = 0; i < gridCnt; i++)
            {
                GameObject goGrid = m_GridBuilder.GetChild_Par1(i);
                if(goGrid != null)
                {
                    Transform trAlarm = goGrid.transform.Find("g40_1_2_0_0_0_0_2_Alarm");
                    if(trAlarm != null)
                    {
                        GameObject go = trAlarm.gameObject;
                        if(go != null)
                        {
                            OnUpdateAlarm(go, i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A badge is shown only for SMission rows whose id reports a gainable reward through
    /// IsRewardExistGainTID. Billing and Etc rows always hide it. The sprite and its scale tween
    /// are switched together.
    /// </summary>
    private void OnUpdateAlarm(GameObject a_GO, int index)
    {
        if(m_GridBuilder == null)
        {
            return;
        }

        long par1 = m_GridBuilder.GetSortData_Par1(index);
        ElementType par2 = (ElementType)m_GridBuilder.GetSortData_Par2(index);
        TweenScale tween = a_GO.GetComponent<TweenScale>();
        UISprite alarm = a_GO.GetComponent<UISprite>();

        bool isShow = false;
        if(par2 == ElementType.SMission)
        {
            bool ret = CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(par1);
            if(ret == true)
            {
                isShow = true;
            }
        }

        if(isShow == true)
        {
            // 보상 획득 가능한 상태
            alarm.enabled = true;
            tween.enabled = true;
        }
        else
        {
            // 보상 획득 불가능한 상태
            alarm.enabled = false;
            tween.enabled = false;
            // Resetting to the tween's starting scale stops a halted pulse from leaving the badge
            // stuck at a middle size.
            tween.transform.localScale = tween.from;
        }
    }

    /// <summary>
    /// Same on/off handling as OnUpdateAlarm, but for the hot label's scale tween, with the result
    /// decided by IsHotContents.
    /// </summary>
    private void OnUpdateHot(GameObject a_GO, int index)
    {
        if(m_GridBuilder == null)
        {
            return;
        }

        long par1 = m_GridBuilder.GetSortData_Par1(index);
        ElementType par2 = (ElementType)m_GridBuilder.GetSortData_Par2(index);
        TweenScale tween = a_GO.GetComponent<TweenScale>();

        bool isHot = false;
        isHot = IsHotContents(par1, (int)par2);

        if(isHot)
        {
            tween.enabled = true;
        }
        else
        {
            tween.enabled = false;
            tween.transform.localScale = tween.from;
        }
    }

    /// <summary>
    /// Only an Etc row with id 3 is hot. Every other type and id, and any id of 0 or less, gives
    /// false.
    /// </summary>
    private bool IsHotContents(long tid, long type)
    {
        bool isHot = false;

        if(tid > 0)
        {
            if(type == (long)ElementType.SMission)
            {
                isHot = false;
            }
            else if(type == (long)ElementType.Billing)
            {
                isHot = false;
            }
            else if(type == (long)ElementType.Etc)
            {
                if(tid == 1)
                {
                    isHot = false;
                }
                else if(tid == 2)
                {
                    isHot = false;
                }
                else if(tid == 3)
                {
                    isHot = true;
                }
            }
        }
        return isHot;
    }

    /// <summary>
    /// Closes all ten content windows this screen can open, so a new selection starts with none of
    /// them showing.
    /// </summary>
    private void OnCloseContentsUI()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose("g29_2");
        TSingleton<UIPrefabManager>.Instance.UIClose("g29_3");
        TSingleton<UIPrefabManager>.Instance.UIClose("g29_4");
        TSingleton<UIPrefabManager>.Instance.UIClose("g29_5");
        TSingleton<UIPrefabManager>.Instance.UIClose("g29_6");
        TSingleton<UIPrefabManager>.Instance.UIClose("g29_7");
        TSingleton<UIPrefabManager>.Instance.UIClose("g29_8");
        TSingleton<UIPrefabManager>.Instance.UIClose("g40_2");
        TSingleton<UIPrefabManager>.Instance.UIClose("g40_3");
        TSingleton<UIPrefabManager>.Instance.UIClose("g40_4");
    }

    /// <summary>
    /// Same ten windows as OnCloseContentsUI, but removed with UIDelete instead of closed. The back
    /// button uses this.
    /// </summary>
    private void OnDeleteContentsUI()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_2");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_3");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_4");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_5");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_6");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_7");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g29_8");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g40_2");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g40_3");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g40_4");
    }

    /// <summary>
    /// Re-checks the selected row after its content has changed. A row with a gainable reward
    /// reopens its content and stays selected. Otherwise the row is kept if IsOpenable still allows
    /// it, or the selection falls back to row 0; the grid is then rebuilt and the row reselected.
    /// An Etc row with id 1 only refreshes g40_2 if that window is active. All badges are refreshed
    /// at the end.
    /// </summary>
    public void OnUpdateResultUI()
    {
        if(m_GridBuilder == null)
        {
            return;
        }

        long par1 = m_GridBuilder.GetSortData_Par1(m_SelectIndex);
        ElementType par2 = (ElementType)m_GridBuilder.GetSortData_Par2(m_SelectIndex);

        // The reward check is the same for Billing rows as for missions, so both go through
        // IsRewardExistGainTID with their own id.
        if(par2 == ElementType.SMission || par2 == ElementType.Billing)
        {
            // SMission상태가 보상 획득가능한 상태이면
            if(CSPlayer.Instance.GetPlayerNation().IsRewardExistGainTID(par1) == true)
            {
                OnOpenContentsUI(par2, par1);
                m_GridBuilder.SelectToggleByIndex(this, m_SelectIndex, true);
            }
            else
            {
                if(IsOpenable(par2, par1) == true)
                {
                    // 보상 획득 불가능인 상태이되 열수 있는 상태면
                    // 그냥 유지...
                }
                else
                {
                    // If the selected entry can no longer be opened, it may not appear in the
                    // rebuilt list, so the first row is selected instead.
                    m_SelectIndex = 0;
                }

                // The rebuild is requested before SelectToggleByIndex, so the index is applied
                // after the grid update.
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g40_1", "g40_1_2_0_0_ButtonGroup", 0);
                m_GridBuilder.SelectToggleByIndex(this, m_SelectIndex, true);
            }
        }
        else if(par2 == ElementType.Etc && par1 == 1)
        {
            if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g40_2") == true)
            {
                UIManager2 Ctl = TSingleton<UIPrefabManager>.Instance.GetUIManager("g40_2");
                ((CSG40_2)Ctl).RefreshUI();
            }
        }

        OnUpdateGridAlarm();
    }

    /// <summary>
    /// SMission rows choose their window from the S_MISSION_PREFAB column, and grid windows have
    /// their grid refreshed right after opening. Billing rows open g40_3 with the id. Etc rows with
    /// id 1 to 3 open g40_2, g29_8 or g40_4, and two of these are initialised at once. A prefab
    /// mode without a case, or an Etc id outside 1 to 3, opens nothing.
    /// </summary>
    private void OnOpenContentsUI(ElementType type, long tid)
    {
        UIManager2 openedUI = null;

        if(type == ElementType.SMission)
        {
            long mode = CSVDataParser.Instance.GetCSVIntData("SpecialMission", "S_MISSION_PREFAB", tid);

            switch((CSEnum.SPECIAL_MISSION.WINDOW_TYPE)mode)
            {
            case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_NONE_1:
                openedUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_5", 0, tid, false);
                break;

            case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_1:
                openedUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_3", 0, tid, false);
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_3", "g29_3_2_1_1_1_Grid", 0);
                break;

            case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_2:
                openedUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_4", 0, tid, false);
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_4", "g29_4_2_1_1_1_Grid", 0);
                break;

            case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_3:
                openedUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_2", 0, tid, false);
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_2", "g29_2_2_1_1_1_Grid", 0);
                break;

            case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_4:
                openedUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_6", 0, tid, false);
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_6", "g29_6_2_1_1_1_Grid", 0);
                break;

            case CSEnum.SPECIAL_MISSION.WINDOW_TYPE.GRID_USE_5:
                openedUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g29_7", 0, tid, false);
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g29_7", "g29_7_2_1_1_1_Grid", 0);
                break;
            }
        }
        else if(type == ElementType.Billing)
        {
            openedUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("g40_3", 0, tid, false);
        }
        else if(type == ElementType.Etc)
        {
            if(tid == 1)
            {
                openedUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g40_2", true, false);
                ((CSG40_2)openedUI).InitUI();
            }
            else if(tid == 2)
            {
                openedUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g29_8", true, false);
            }
            else if(tid == 3)
            {
                openedUI = TSingleton<UIPrefabManager>.Instance.UIOpen("g40_4", true, false);
                ((CSG40_4)openedUI).InitUI();
            }
        }

        if(openedUI != null)
        {
            // Runs only when a window was opened. That window is then taken off the UI stack by
            // its object name.
            TSingleton<UIPrefabManager>.Instance.RemoveUIStack(openedUI.name);
        }

        // Uses m_SelectIndex rather than looking up a row by type. When called from the toggle
        // handler, this is the row that was just opened.
        OnUpdateGridAlarm(m_SelectIndex);
    }

    /// <summary>
    /// Collects the entries that may appear, each added with the id first, an ordering value second
    /// and the type third. After sorting, the id and type are read back as KeyValue and Key2.
    /// Mission 300 and Etc 2 are always added. The others depend on player or CSV state, so with
    /// the season-pack option not 1, mission 700 absent, both products addable and mission 400
    /// inactive, the list has 4 rows.
    /// </summary>
    private List<ItemData> GetSpecialMissionGIDList()
    {
        LanvoTra.StructSort sortData = new LanvoTra.StructSort();
        List<ItemData> retList = new List<ItemData>();

        long missionGID = 0;

        long seasonPackTID = CSReadOnly.DEF_BILLING_TID_SEASON_PACK;
        long shopUse = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", seasonPackTID);
        if(shopUse == 1)
        {
            // Etc id 3, the only hot entry, is listed only when BILL_SHOW_OPTION for the
            // season-pack product equals 1.
            sortData.AddData(3, 0, (int)ElementType.Etc, 0);
        }

        missionGID = 300;
        sortData.AddData(missionGID, 1, (int)ElementType.SMission, 0);

        missionGID = 700;
		LanvoTra.PlayerData.SMission qb_mission = CSPlayer.Instance.GetPlayerNation().GetSMission(missionGID);
		// Mission 700 is listed only while the player has a record of it that is not both finished
		// and gained.
		if(qb_mission != null && qb_mission.IsFinishedAndGainedMission() == false)
		{
			sortData.AddData(missionGID, 2, (int)ElementType.SMission, 0);
		}

        // 루비상점 infinity 상품
        long mBillingTID = 108;
        if(IsAddableItem(mBillingTID) == true)
        {
			sortData.AddData(mBillingTID, 3, (int)ElementType.Billing, 0);
        }

        mBillingTID = 107;
        if(IsAddableItem(mBillingTID) == true)
        {
			sortData.AddData(mBillingTID, 4, (int)ElementType.Billing, 0);
        }

        sortData.AddData(2, 6, (int)ElementType.Etc, 0);

        // 레벨업 이벤트
		missionGID = 400;
        // Mission 400 is listed only while its reward is active and its gain id is still 0 or
        // less. IsOpenableMission applies the same rule.
        bool isOpenable = CSPlayer.Instance.GetPlayerNation().IsRewardActive(missionGID);
        if(isOpenable == true)
        {
            long gainTID = CSPlayer.Instance.GetPlayerNation().GetRewardGainTID(missionGID);
            if(gainTID <= 0)
            {
                sortData.AddData(missionGID, 7, (int)ElementType.SMission, 0);
            }
        }

        sortData.Sort(true, false, false);
        for (int i = 0; i < sortData.GetSize(); i ++)
        {
            LanvoTra.LongSortingData castedData = new LanvoTra.LongSortingData();
            sortData.GetData(i, ref castedData);

            long tid = castedData.KeyValue;
            ElementType type = (ElementType)castedData.Key2;

            ItemData item;
            item.tid = tid;
            item.type = type;

            retList.Add(item);
        }
        // Each entry is copied into retList before Reset empties the sorting helper.
        sortData.Reset();
        return retList;
    }

    /// <summary>
    /// Only restriction type 3 limits a product, by comparing the purchase count in the player's
    /// log with BILL_MAX_COUNT. With no log the count is 0. For example, a maximum of 1 with a
    /// logged count of 1 gives false. Any other restriction type gives true.
    /// </summary>
    private bool IsAddableItem(long a_BillingTID)
    {
        bool retVal = true;

        long restriction = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RESTRICT_TYPE", a_BillingTID);
        if(restriction == 3)
        {
            // 구매한 갯수 가지고 있는지 확인해서 여부 판단
            long maxBuyCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", a_BillingTID);
            long buyLog = 0;
            LanvoTra.PlayerData.BItemLog log = CSPlayer.Instance.GetPlayerNation().GetBItemLog(a_BillingTID);

            if(log != null)
            {
                buyLog = log.GetVarValue(10604);
            }

            if(buyLog >= maxBuyCount)
            {
                retVal = false;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Mission 400 follows the active-reward and no-gain rule. Any other mission id needs a player
    /// record that is not both finished and gained, which is the test used for mission 700 when the
    /// list is built.
    /// </summary>
    private bool IsOpenableMission(long missionGID)
    {
        bool isOpenable = false;
        if(missionGID == 400)
        {
            if(CSPlayer.Instance.GetPlayerNation().IsRewardActive(missionGID) == true)
            {
                long gainTID = CSPlayer.Instance.GetPlayerNation().GetRewardGainTID(missionGID);
                if(gainTID <= 0)
                {
                    isOpenable = true;
                }
            }
        }
        else
        {
            LanvoTra.PlayerData.SMission mission = CSPlayer.Instance.GetPlayerNation().GetSMission(missionGID);
            if(mission != null && mission.IsFinishedAndGainedMission() == false)
            {
                isOpenable = true;
            }
        }
        return isOpenable;
    }

    /// <summary>
    /// An Etc row is always openable, SMission and Billing rows defer to their own checks, and an
    /// unknown type gives false.
    /// </summary>
    private bool IsOpenable(ElementType type, long tid)
    {
        bool isOpenable = false;
        if(type == ElementType.SMission)
        {
            isOpenable = IsOpenableMission(tid);
        }
        else if(type == ElementType.Billing)
        {
            isOpenable = IsAddableItem(tid);
        }
        else if(type == ElementType.Etc)
        {
            isOpenable = true;
        }

        return isOpenable;
    }

    /// <summary>
    /// Asks for the button group grid to be built, selects its first row, sets the localised title
    /// and opens the default top HUD.
    /// </summary>
    public void InitUI()
    {
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g40_1", "g40_1_2_0_0_ButtonGroup", 0);

		GameObject goGridButtonGroup = GetGameObject("g40_1_2_0_0_ButtonGroup");
		// The Unity object's bool conversion is false when the lookup found nothing, so selection
		// is then skipped.
		if(goGridButtonGroup)
		{
			NGUIGridBuilder grid = goGridButtonGroup.GetComponent<NGUIGridBuilder>();
			grid.SelectToggleByIndex(this, 0, true);
		}

        string title = CSUtils.GetLocalString("CSG40_1__1");
        SetTitle(title);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }
}
