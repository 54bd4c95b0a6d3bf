/*
 * Runs the daily-dungeon screen: seven day toggles, a list of stages for the chosen day filtered
 * by difficulty, each stage's troop list and troop details, fixed and random reward grids, and a
 * start button that may charge gold before a battle starts. A selection flows through chained
 * callbacks. OnChangeDaily sets the day and rebuilds the stage grid, and UpdateGridControls then
 * selects a stage toggle. ToggleEventHandlerOnlyGrid stores that stage and rebuilds the reward and
 * troop grids, and picking a troop refreshes its info panel. Every label and icon is filled on
 * demand by the Onxxx_* handlers registered in InitUIManager, which read the shared selection
 * fields and CSV tables. InitDailyDungeon must run after InitUIManager, because it indexes the day
 * toggles collected there.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Text;

using LanvoTra.PlayerData;

public class CSG27_1 : CSHUDController
{
    public CSG27_1() { }

    /// <summary>
    /// Hands teardown to the base class's Release when Unity destroys this component.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Runs the base back-button handling first, then opens the "g24_1" screen, so backing out of
    /// this screen always lands on that one.
    /// </summary>
    public override void OnBackButton()
    {
        base.OnBackButton();
        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1", true, false);
    }

    /// <summary>
    /// Day number of the server's current day, from 1 (Monday) to 7 (Sunday), because
    /// InitDailySelect and OnReceiveTime map Sunday's DayOfWeek value 0 to 7. It is compared with
    /// mSelectDungeon to decide whether entry is free or priced.
    /// </summary>
    long mToday;
    /// <summary>
    /// Day number of the selected day toggle, on the same 1..7 scale as mToday. It is the toggle's
    /// position plus one and is used as the key into mSubListMap; 0 means no day is selected yet.
    /// </summary>
    long mSelectDungeon;
    /// <summary>
    /// Nation TID of the selected stage. It is set when a group-2 toggle turns on and is the key
    /// into mTroopsListMap.
    /// </summary>
    long mSelectNation;
    /// <summary>
    /// Troop position flagged as the stage's last one (TPOS_IS_LAST_POS == 1). It is set while the
    /// fixed-drop grid is built and read by the fixed- and random-drop handlers. GetLastTroopID
    /// gives -1 for an empty list and 0 when no troop is flagged.
    /// </summary>
    long mSelectLastTroop;
    /// <summary>
    /// The stage's first troop position and the stage's troop count. Both are captured in
    /// OnClickStartBtn and passed to the battle manager in OnCheckSquadFormationStateConfirm.
    /// </summary>
    long mSelectTroop;
    long mSelectTroopsCount;
    /// <summary>
    /// Difficulty compared with each stage's NAT_MODE_CLASS to filter the stage list. It is loaded
    /// per day from PlayerPrefsInfo and changed through ChangeMode; the mode label names the values
    /// 0, 1 and 2.
    /// </summary>
    long mDifficulty;
    /// <summary>
    /// TPOS_DROPITEM value of the stage's last troop, used as a row key into the "ItemDrop" table
    /// by the ingredient icon and count handlers. InitDropItemInfoID only overwrites it when a last
    /// troop is found.
    /// </summary>
    long mDropItemInfoID;
    /// <summary>
    /// Day keys of the daily dungeons. mSubListMap maps a day to its stage nation TIDs, and
    /// mTroopsListMap maps a nation TID to its troop position TIDs. InitDailyDungeon replaces all
    /// three with the collections returned by CSDicDataManager.
    /// </summary>
    List<long> mDailyDungeonList = new List<long>();    
    Dictionary<long, List<long>> mSubListMap = new Dictionary<long, List<long>>();
    Dictionary<long, List<long>> mTroopsListMap = new Dictionary<long, List<long>>();
    /// <summary>
    /// Day toggles in hierarchy order, so index day-1 holds the toggle for day number day.
    /// </summary>
    List<UIToggle> mDailyToggleList = new List<UIToggle>();
    /// <summary>
    /// Random drop entries of the stage's last troop. Grid cells and tooltip callbacks refer to an
    /// entry by its index in this list, so the list must not change between building the grid and
    /// handling a click.
    /// </summary>
    List<CSItemBasicInfo.DropItem> mDropItemList = new List<CSItemBasicInfo.DropItem>();

    /// <summary>
    /// Binds UI control names to the functions that produce their text, image name or state. The
    /// base initialisation runs first, and the button and toggle bindings come last, after every
    /// handler is registered.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g27_1_1_2_0_0_2_Label", Onxxx_g27_1_1_2_0_0_2_Label);        
        SpecialControlHandler.Add("g27_1_1_2_0_1_2_Label", Onxxx_g27_1_1_2_0_1_2_Label);        
        SpecialControlHandler.Add("g27_1_1_2_0_2_2_Label", Onxxx_g27_1_1_2_0_2_2_Label);        
        SpecialControlHandler.Add("g27_1_1_1_Title", Onxxx_g27_1_1_1_Title);
        SpecialControlHandler.Add("g27_1_2_1_1_0_1_HelpText", Onxxx_g27_1_2_1_1_0_1_HelpText);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_Label", Onxxx_g27_1_2_1_1_0_2_0_Label);

        // Binds the children of each day row by name pattern; these controls have no fixed names
        // here.
        RegisterDailyHandler();

        SpecialControlHandler.Add("g27_1_2_1_0_1_1_Label", Onxxx_g27_1_2_1_0_1_1_Label);
        SpecialControlHandler.Add("g27_1_2_1_0_1_2_Label", Onxxx_g27_1_2_1_0_1_2_Label);
        SpecialControlHandler.Add("g27_1_2_1_0_1_3_Label", Onxxx_g27_1_2_1_0_1_3_Label);
        SpecialControlHandler.Add("g27_1_2_1_0_1_4_Label", Onxxx_g27_1_2_1_0_1_4_Label);
        SpecialControlHandler.Add("g27_1_2_1_0_1_5_Label", Onxxx_g27_1_2_1_0_1_5_Label);

        SpecialControlHandler.Add("g27_1_2_1_0_2_Label", Onxxx_g27_1_2_1_0_2_Label);
        SpecialControlHandler.Add("g27_1_2_1_0_3_1_Mode", Onxxx_g27_1_2_1_0_3_1_Mode);
        SpecialControlHandler.Add("g27_1_2_1_2_1_0_0_1_Label", Onxxx_g27_1_2_1_2_1_0_0_1_Label);

        SpecialControlHandler.Add("g27_1_2_1_2_1_0_0_2_Lock", Onxxx_g27_1_2_1_2_1_0_0_2_Lock);
        SpecialControlHandler.Add("g27_1_2_1_2_1_0_0_2_2_Label", Onxxx_g27_1_2_1_2_1_0_0_2_2_Label);

        SpecialControlHandler.Add("g27_1_2_1_1_0_0_SubName", Onxxx_g27_1_2_1_1_0_0_SubName);

        SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_0_Label", Onxxx_g27_1_2_1_1_0_2_0_0_Label);

        SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_0_BG", Onxxx_g27_1_2_1_1_0_2_0_1_0_0_BG);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_1_Rarity", Onxxx_g27_1_2_1_1_0_2_0_1_0_1_Rarity);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_2_Icon", Onxxx_g27_1_2_1_1_0_2_0_1_0_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_3_Grade", Onxxx_g27_1_2_1_1_0_2_0_1_0_3_Grade);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_0_1_0_4_Count", Onxxx_g27_1_2_1_1_0_2_0_1_0_4_Count);

        SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_0_Label", Onxxx_g27_1_2_1_1_0_2_1_0_Label);

        SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_0_BG", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_0_BG);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_1_Rarity", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_1_Rarity);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_2_Icon", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_3_Grade", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_3_Grade);
        SpecialControlHandler.Add("g27_1_2_1_1_0_2_1_2_0_0_4_Count", Onxxx_g27_1_2_1_1_0_2_1_2_0_0_4_Count);

        SpecialControlHandler.Add("g27_1_2_1_1_1_1_0_0_1_Label", Onxxx_g27_1_2_1_1_1_1_0_0_1_Label);
        
        SpecialControlHandler.Add("g27_1_2_1_1_2_0_1_Portrait", Onxxx_g27_1_2_1_1_2_0_1_Portrait);
        SpecialControlHandler.Add("g27_1_2_1_1_2_0_2_Level", Onxxx_g27_1_2_1_1_2_0_2_Level);
        SpecialControlHandler.Add("g27_1_2_1_1_2_0_3_Name", Onxxx_g27_1_2_1_1_2_0_3_Name);

        // The troop info panel's four captions and ten icon slots are served by the Onxxx_g22_*
        // handlers further down.
        SpecialControlHandler.Add("g27_1_2_1_1_2_1_Label", Onxxx_g22_2_2_Label);
        SpecialControlHandler.Add("g27_1_2_1_1_2_2_Label", Onxxx_g22_2_3_Label);
        SpecialControlHandler.Add("g27_1_2_1_1_2_3_Label", Onxxx_g22_2_4_Label);
        SpecialControlHandler.Add("g27_1_2_1_1_2_4_Label", Onxxx_g22_2_5_Label);

        SpecialControlHandler.Add("g27_1_2_1_1_2_5_0_2_Icon", Onxxx_g22_2_6_0_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_5_1_2_Icon", Onxxx_g22_2_6_1_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_5_2_2_Icon", Onxxx_g22_2_6_2_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_5_3_2_Icon", Onxxx_g22_2_6_3_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_5_4_2_Icon", Onxxx_g22_2_6_4_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_5_5_2_Icon", Onxxx_g22_2_6_5_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_5_6_2_Icon", Onxxx_g22_2_6_6_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_5_7_2_Icon", Onxxx_g22_2_6_7_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_5_8_2_Icon", Onxxx_g22_2_6_8_2_Icon);
        SpecialControlHandler.Add("g27_1_2_1_1_2_6_0_2_Icon", Onxxx_g22_2_7_0_2_Icon);

        // The start button is also registered as a special control, so each refresh re-evaluates
        // whether it is enabled, apart from its click binding in InitButtonHandler.
        SpecialControlHandler.Add("g27_1_2_1_1_3_1_StartBtn", Onxxx_g27_1_2_1_1_3_1_StartBtn);
        SpecialControlHandler.Add("g27_1_2_1_1_3_0_0_Label", Onxxx_g27_1_2_1_2_3_0_0_Label);
        SpecialControlHandler.Add("g27_1_2_1_1_3_1_0_Label", Onxxx_g27_1_2_1_2_3_1_0_Label);
        SpecialControlHandler.Add("g27_1_2_1_1_3_1_1_Label", Onxxx_g27_1_2_1_1_3_1_1_Label);
        SpecialControlHandler.Add("g27_1_2_1_1_3_1_1_0_Label", Onxxx_g27_1_2_1_1_3_1_1_0_Label);

        InitButtonHandler();
        InitToggleHandler();
    }

    /// <summary>
    /// Binds clicks to the mode, squad-setup and start handlers. The handlers are referred to only
    /// by these method-name strings, so renaming OnClickModeBtn, OnClickSetBtn or OnClickStartBtn
    /// also requires updating the strings.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g27_1_2_1_0_3_0_BG", "OnClickModeBtn");
        EventButtonAdder("g27_1_2_1_1_3_0_SetBtn", "OnClickSetBtn");
        EventButtonAdder("g27_1_2_1_1_3_1_StartBtn", "OnClickStartBtn");
    }

    /// <summary>
    /// Collects the day toggles under the day grid and binds each to OnChangeDaily with its
    /// position plus one as the parameter. For example, the third toggle found gets parameter 3 and
    /// sits at mDailyToggleList[2]. Nothing is bound when the grid object is missing.
    /// </summary>
    protected void InitToggleHandler()
    {        
        Transform trans = GetUIGameObject("g27_1_2_0_0_Grid");
        if (trans == null)
        {
            return;
        }

        UIToggle[] list = trans.GetComponentsInChildren<UIToggle>();
        if (list != null)
        {            
            for (int i = 0; i < list.Length; ++i)
            {
                mDailyToggleList.Add(list[i]);
                EventToggleAdder(list[i].name, "OnChangeDaily", i+1);
            }            
        }        
    }    

    /// <summary>
    /// Rebuilds one of four grids, chosen by the grid object's name, then resets the enclosing
    /// scroll view. The stage grid and the troop grid each turn on a toggle after rebuilding and
    /// call ToggleEventHandlerOnlyGrid directly, which is what carries a selection down to the next
    /// level.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        if (a_GO != null)
        {
            if (a_GO.name == "g27_1_2_1_2_1_0_SubList")
            {
                // The grid is cleared before the day check, so with no day selected
                // (mSelectDungeon <= 0) the stage list is left empty.
                a_GridBuilder.ClearAndDestroy(this);

                if (mSelectDungeon <= 0)
                {
                    return;
                }

                // The indexer requires mSubListMap to have an entry for the selected day. An empty
                // list for that day only clears the troop grid by rebuilding it with key 0.
                List<long> subList = mSubListMap[mSelectDungeon];
                if (subList == null || subList.Count == 0)
                {
                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1",
                                                                "g27_1_2_1_1_1_1_0_TroopsList", 0);
                    return;
                }

                List<long> showList = new List<long>();
                // Picks which filtered stage starts selected. If a stage was saved for this day,
                // that stage is chosen when it is still in the filtered list. Otherwise the last
                // openable stage wins. Example: filtered [A, B, C] with A and B openable and
                // nothing saved gives selectIndex 1. If neither rule matches, index 0 is used.
                long lastID = PlayerPrefsInfo.Instance.GetDDunLastNation(mSelectDungeon);
                int selectIndex = 0;
                int showIndex = 0;
                for (int i = 0; i < subList.Count; ++i)
                {
                    // Keeps only stages whose NAT_MODE_CLASS equals the current difficulty.
                    // showIndex counts kept stages, so selectIndex is a position in showList and
                    // not in subList.
                    long mode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", subList[i]);
                    if (mode == mDifficulty)
                    {
                        showList.Add(subList[i]);

                        if (lastID > 0)
                        {
                            if (lastID == subList[i])
                            {
                                selectIndex = showIndex;
                            }
                        }
                        else
                        {                           
                            if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(subList[i]))
                            {
                                selectIndex = showIndex;
                            } 
                        }
                        showIndex++;
                    }
                }

                // When no stage matches the difficulty, the troop grid is rebuilt empty and no
                // stage toggle is selected.
                if (showList.Count == 0)
                {
                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1",
                                                        "g27_1_2_1_1_1_1_0_TroopsList", 0);
                    return;
                }

                for (int i = 0; i < showList.Count; ++i)
                {
                    long tID = showList[i];
                    if (tID > 0)
                    {
                        LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                        data.KeyValue = tID;
                        a_GridBuilder.AddData(i, data);
                    }
                }

                a_GridBuilder.ReMakeTable(this, false);

                // Turning the chosen cell's toggle on and then calling ToggleEventHandlerOnlyGrid
                // with it runs the group-2 path. That path stores the stage and rebuilds the
                // rewards and the troop list.
                GameObject go = a_GridBuilder.GetChild(selectIndex);
                UIToggle curToggle = go.GetComponentInChildren<UIToggle>();
                curToggle.value = true;
                ToggleEventHandlerOnlyGrid(0, curToggle.gameObject);
            }
            else if (a_GO.name == "g27_1_2_1_1_1_1_0_TroopsList")
            {
                // Troop grid for the stage whose nation TID arrives as a_KeyValue. The info panel
                // is cleared by sending key 0 in three cases: the TID is not positive, the stage
                // has no troops, or the stage cannot be opened. Each case returns with the grid
                // left empty.
                a_GridBuilder.ClearAndDestroy(this);

                long nationTID = a_KeyValue;
                if (nationTID <= 0)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                                "g27_1",
                                                UIMessage.UI_UPDATE_IN_CHILDRENS,
                                                0,
                                                0,
                                                "g27_1_2_1_1_2_TroopsInfo");
                    return;
                }

                // The indexer requires an entry in mTroopsListMap for any positive nation TID that
                // reaches this point.
                List<long> troopsList = mTroopsListMap[nationTID];
                if (troopsList == null || troopsList.Count == 0)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                                "g27_1",
                                                UIMessage.UI_UPDATE_IN_CHILDRENS,
                                                0,
                                                0,
                                                "g27_1_2_1_1_2_TroopsInfo");
                    return;
                }

                if (!TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nationTID))
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                                "g27_1",
                                                UIMessage.UI_UPDATE_IN_CHILDRENS,
                                                0,
                                                0,
                                                "g27_1_2_1_1_2_TroopsInfo");
                    return;
                }

                for (int i = 0; i < troopsList.Count; ++i)
                {
                    long tID = troopsList[i];
                    if (tID > 0)
                    {
                        LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                        data.KeyValue = tID;
                        a_GridBuilder.AddData(i, data);
                    }
                }

                a_GridBuilder.ReMakeTable(this, false);

                // Selects the first toggle found under the rebuilt grid and runs the group-3 path,
                // so the info panel shows that troop.
                UIToggle curToggle = a_GridBuilder.GetComponentInChildren<UIToggle>();
                curToggle.value = true;
                ToggleEventHandlerOnlyGrid(0, curToggle.gameObject);
            }
            else if (a_GO.name == "g27_1_2_1_1_0_2_0_1_Grid")
            {
                // Fixed-reward grid. It is rebuilt without deleting existing cells, from three
                // entries keyed 1, 2 and 3, which the cell handlers append to "TPOS_DROPITEM_" and
                // "TPOS_DROPITEM_COUNT_". It also sets mSelectLastTroop, which the random-drop
                // grid built right after depends on.
                a_GridBuilder.InitDataWithoutDelete(this);

                long troopsID = GetLastTroopID(mSelectNation);
                mSelectLastTroop = troopsID;

                for (int i = 0; i < 3; ++i)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    data.KeyValue = i + 1;
                    a_GridBuilder.AddData(i, data);
                }

                a_GridBuilder.AddMakeTable(this, false);
            }
            else if (a_GO.name == "g27_1_2_1_1_0_2_1_2_0_Grid")
            {
                // Random-drop grid. Each cell is keyed by its index in the newly fetched
                // mDropItemList, so the cell handlers look entries up by position.
                a_GridBuilder.ClearAndDestroy(this);

                mDropItemList.Clear();
                mDropItemList = GetDropItemList();
                for (int i = 0; i < mDropItemList.Count; ++i)
                {
                    LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                    data.KeyValue = i;
                    a_GridBuilder.AddData(i, data);
                }

                a_GridBuilder.ReMakeTable(this, false);
            }

            // Runs for any grid handled above, so the scroll view returns to its start after a
            // rebuild.
            UIScrollView sv = a_GO.GetComponentInParent<UIScrollView>();
            if (sv != null)
            {
                sv.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Looks up the TPOS_DROPITEM table ID of mSelectLastTroop and returns that table's drop
    /// entries as a new list. When mSelectLastTroop is 0 or -1 (no last troop or no troops), the
    /// list is empty.
    /// </summary>
    List<CSItemBasicInfo.DropItem> GetDropItemList()
    {
        List<CSItemBasicInfo.DropItem> result = new List<CSItemBasicInfo.DropItem>();
        long troopsID = mSelectLastTroop;
        if (troopsID > 0)
        {
            long dropItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                                   "TPOS_DROPITEM",
                                                                   troopsID);

            result.AddRange(CSItemBasicInfo.Instance.GetDropItemList(dropItemID));
        }

        return result;
    }

    /// <summary>
    /// After the base handling, reacts only when a toggle turns on. Group 2 is a stage selection
    /// and group 3 is a troop selection; other groups only get the base behaviour.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (a_go != null)
        {
            UIToggle tg = a_go.GetComponent<UIToggle>();
            if (tg != null && tg.value == true)
            {
                if (tg.group == 2) // nation
                {
                    UIContents tgContents = tg.GetComponent<UIContents>();
                    long nationTID = tgContents.GetKeyValue();
                    // The stage is saved per day through PlayerPrefsInfo, so reopening the day
                    // preselects it in the stage grid.
                    mSelectNation = nationTID;
                    PlayerPrefsInfo.Instance.SetDDunLastNation(mSelectDungeon, mSelectNation);

                    // The refreshes below run in a set order. The fixed-drop grid must be rebuilt
                    // before the random-drop grid, because building it sets mSelectLastTroop,
                    // which GetDropItemList reads. The troop grid is passed the nation TID as its
                    // key.
                    InitDropItemInfoID();

                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                                "g27_1",
                                                UIMessage.UI_UPDATE_IN_CHILDRENS,
                                                0,
                                                nationTID,
                                                "g27_1_2_1_0_Top");

                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                                        "g27_1",
                                                        UIMessage.UI_UPDATE_IN_CHILDRENS,
                                                        0,
                                                        nationTID,
                                                        "g27_1_2_1_1_0_Info");

                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                                        "g27_1",
                                                        UIMessage.UI_UPDATE_PAR_GAMEOBJECT,
                                                        0,
                                                        nationTID,
                                                        "g27_1_2_1_1_3_1_StartBtn");

                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1",
                                                        "g27_1_2_1_1_0_2_0_1_Grid", 0);

                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1",
                                                        "g27_1_2_1_1_0_2_1_2_0_Grid", 0);

                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1",
                                                        "g27_1_2_1_1_1_1_0_TroopsList", nationTID);
                }
                else if (tg.group == 3) // trops
                {
                    // The troop toggle's key value is its troop position TID, which drives every
                    // handler in the info panel.
                    UIContents tgContents = tg.GetComponent<UIContents>();
                    long trooopsTID = tgContents.GetKeyValue();

                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                                        "g27_1",
                                                        UIMessage.UI_UPDATE_IN_CHILDRENS,
                                                        0,
                                                        trooopsTID,
                                                        "g27_1_2_1_1_2_TroopsInfo");
                }
            }
        }
    }
        
    /// <summary>
    /// Runs when a day toggle changes. Only the toggle turning on acts: its parameter (position
    /// plus one) becomes mSelectDungeon, and that day's saved difficulty is loaded before the stage
    /// grid is rebuilt, because the rebuild filters by mDifficulty.
    /// </summary>
    void OnChangeDaily(int param, GameObject go)
    {
        if (go != null)
        {
            UIToggle tg = go.GetComponent<UIToggle>();
            if (tg != null && tg.value == true)
            {
                mSelectDungeon = param;
                mDifficulty = PlayerPrefsInfo.Instance.GetDDunLastMode(mSelectDungeon);

                TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1",
                                                    "g27_1_2_1_2_1_0_SubList", 0);

                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                                    "g27_1",
                                                    UIMessage.UI_UPDATE_IN_CHILDRENS,
                                                    0,
                                                    0,
                                                    "g27_1_2_1_0_Top");
            }
        }
    }  

    /// <summary>
    /// Opens the "g3_1" screen in window type NONE, loads it with the fixed mos TID 30 and the
    /// player's current squad for that TID, then switches it to the SQUAD window. Nothing happens
    /// if the opened script is null.
    /// </summary>
    void OnClickSetBtn()
    {      
        CSG3_1 uiScript = (CSG3_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);
        if (uiScript != null)
        {
            uiScript.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);

            long mosTID = 30;
            long squadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(mosTID);

            uiScript.OnUpdateUI(mosTID, squadTID);
            uiScript.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
        }        
    }

    /// <summary>
    /// Starts the selected stage or asks for payment. A day other than today costs
    /// TPOS_BYFORCE_PRICE. Today with no entries left costs TPOS_EXCESS_PRICE. Today with entries
    /// left is free and enters battle at once. If the price is more than the player's gold, nothing
    /// happens.
    /// </summary>
    void OnClickStartBtn()
    {
        if (mTroopsListMap.ContainsKey(mSelectNation))
        {
            List<long> troopsList = mTroopsListMap[mSelectNation];
            if (troopsList == null || troopsList.Count == 0)
            {
                return;
            }

            // The stage's first troop position is the one passed to battle, and the troop count
            // becomes the number of battle phases.
            long troopsID = troopsList[0];
            mSelectTroop = troopsID;            
            mSelectTroopsCount = troopsList.Count;
                        
            long remainCount = GetRemainEnterCount(mToday);
            bool isToday = true;
            long payGold = 0;

            // Example: with Wednesday as today (3) and Monday selected (1), isToday is false and
            // payGold is Monday's first troop's TPOS_BYFORCE_PRICE, whatever the remaining count.
            if (mToday != mSelectDungeon)
            {
                isToday = false;
                payGold += CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                                "TPOS_BYFORCE_PRICE",
                                                                troopsID);            
            }
            else if (remainCount <= 0)
            {
                payGold += CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                               "TPOS_EXCESS_PRICE",
                                                               troopsID);
            }

            long myGold = CSPlayer.Instance.GetMyGold();
            if (payGold <= myGold)
            {
                // Paid cases do not enter battle here. They raise a system message carrying
                // payGold, and anything further is left to that message.
                if (!isToday)
                {
                    MsgSystem2.Instance.OnMessage("SYS_DUNGEON_NOT_TODAY",
                                                0,
                                                payGold,
                                                null, null, null);
                }
                else if (remainCount <= 0)
                {
                    MsgSystem2.Instance.OnMessage("SYS_DUNGEON_COUNT_OVER",
                                                0,
                                                payGold,
                                                null, null, null);
                }
                else
                {
                    EnterBattle();
                }
            }
        }
        
    }

    /// <summary>
    /// Opens the "g27_2" screen, which can report a new difficulty back through ChangeMode.
    /// </summary>
    void OnClickModeBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g27_2", true);
    }
        
    /// <summary>
    /// Shows the player's gold with group separators from format N0. For example, 1234567 becomes
    /// "1,234,567" under a culture that uses commas.
    /// </summary>
    string Onxxx_g27_1_1_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        long mGold = CSPlayer.Instance.GetMyGold();                
        return string.Format("{0:N0}", mGold);
    }

    string Onxxx_g27_1_1_2_0_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        long mSilver = CSPlayer.Instance.GetMySilver();
        return string.Format("{0:N0}", mSilver);
    }

    string Onxxx_g27_1_1_2_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;        
        return CSPlayer.Instance.GetString_AllOrder();
    }

    string Onxxx_g27_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__1");
    }

    string Onxxx_g27_1_2_1_1_0_1_HelpText(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__2");        
    }    

    string Onxxx_g27_1_2_1_1_0_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__3");        
    }
    
    /// <summary>
    /// Day name of the selected day in brackets, such as "[" + the name for day 1 + "]". It is
    /// empty while no day is selected.
    /// </summary>
    string Onxxx_g27_1_2_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (mSelectDungeon > 0)
        {
            result = "[" + GetDayName(mSelectDungeon) + "]";
        }

        return result;
    }

    /// <summary>
    /// Advice text (TPOS_ADVICE) of the selected stage's first troop. It is empty when the stage
    /// has no troops or when the first troop TID is not positive.
    /// </summary>
    string Onxxx_g27_1_2_1_0_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (mTroopsListMap.ContainsKey(mSelectNation) && mTroopsListMap[mSelectNation].Count > 0)
        {
            long troopsID = mTroopsListMap[mSelectNation][0];
            if (troopsID > 0)
            {
                result = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_ADVICE", troopsID);
            }
        }
        return result;
    }

    /// <summary>
    /// The four sub-advice labels map to column suffixes out of order: _2 uses 1, _3 uses 3, _4
    /// uses 2 and _5 uses 4.
    /// </summary>
    string Onxxx_g27_1_2_1_0_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g27_1_2_1_0_1_Group_Label(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g27_1_2_1_0_1_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g27_1_2_1_0_1_Group_Label(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g27_1_2_1_0_1_4_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g27_1_2_1_0_1_Group_Label(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g27_1_2_1_0_1_5_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g27_1_2_1_0_1_Group_Label(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Returns "TPOS_ADVICE_SUB" + a_Index of the stage's first troop, or empty when that column
    /// has no data. For indexes 1 and 2 it also moves the label vertically: y is 12 when SUB3 has
    /// text and 0 when it is empty, so those labels shift with the third line's presence.
    /// </summary>
    string Onxxx_g27_1_2_1_0_1_Group_Label(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;        
        string result = string.Empty;
        if (mTroopsListMap.ContainsKey(mSelectNation) && mTroopsListMap[mSelectNation].Count > 0)
        {
            long troopsID = mTroopsListMap[mSelectNation][0];
            if (troopsID > 0)
            {                
                if (a_Index == 1 || a_Index == 2)
                {
                    string name3 = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_ADVICE_SUB3", troopsID);
                    if (CSVDataParser.Instance.IsEmptyData(name3))
                    {
                        a_GO.transform.localPosition = new Vector3(a_GO.transform.localPosition.x,
                                                    0, a_GO.transform.localPosition.z);                        
                    }
                    else
                    {
                        a_GO.transform.localPosition = new Vector3(a_GO.transform.localPosition.x,
                                                       12.0f, a_GO.transform.localPosition.z);
                    }
                }

                string key = "TPOS_ADVICE_SUB" + a_Index;
                string name = CSVDataParser.Instance.GetKoreanName("TroopsPosition", key, troopsID);
                if (!CSVDataParser.Instance.IsEmptyData(name))
                {
                    result = name;
                }
            }
        }
        return result;
    }

    string Onxxx_g27_1_2_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__4");        
    }

    /// <summary>
    /// Names the current difficulty with a local string for 0, 1 or 2. Any other value, or no
    /// selected day, gives an empty string.
    /// </summary>
    string Onxxx_g27_1_2_1_0_3_1_Mode(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (mSelectDungeon > 0)
        {
            long dif = mDifficulty;
            if (dif == 0)
            {
                result = CSUtils.GetLocalString("CSG27_1__5");
            }
            else if (dif == 1)
            {
                result = CSUtils.GetLocalString("CSG27_1__6");
            }
            else if (dif == 2)
            {
                result = CSUtils.GetLocalString("CSG27_1__7");
            }
        }
        return result; ;
    }

    string Onxxx_g27_1_2_1_2_3_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__8");        
    }

    /// <summary>
    /// Sets no text. It only enables the start button when the selected stage can be opened, and is
    /// re-evaluated each time the button's parent is refreshed.
    /// </summary>
    string Onxxx_g27_1_2_1_1_3_1_StartBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        UIButton btn = cgo.GetComponent<UIButton>();
        if (btn != null)
        {
            bool isTrue = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(mSelectNation);
            btn.isEnabled = isTrue;
        }
        return string.Empty;
    }

    /// <summary>
    /// Shows its label only when the selected day is today and entries remain. Example: three
    /// allowed, one clear counted, so 2 remain; the label is visible on today's tab and hidden on
    /// any other day.
    /// </summary>
    string Onxxx_g27_1_2_1_2_3_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;
        name = CSUtils.GetLocalString("CSG27_1__9");
        long currCount = GetRemainEnterCount(mToday);
        if (currCount > 0 && mToday == mSelectDungeon)
        {
            cgo.SetActive(true);
        }
        else
        {
            cgo.SetActive(false);
        }

        return name;
    }

    /// <summary>
    /// Shown when a price applies: on any day other than today, or today when the remaining count
    /// is exactly 0.
    /// </summary>
    string Onxxx_g27_1_2_1_1_3_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;        
        name = CSUtils.GetLocalString("CSG27_1__10");

        if (mToday == mSelectDungeon)
        {
            long currCount = GetRemainEnterCount(mToday);
            if (currCount == 0)
            {
                cgo.SetActive(true);
            }
            else
            {
                cgo.SetActive(false);
            }
        }
        else
        {
            cgo.SetActive(true);
        }

        return name;
    }

    /// <summary>
    /// Shows the entry price of the selected stage's first troop, using the same day and
    /// remaining-count rules as OnClickStartBtn. The price is 0 when today is selected and entries
    /// remain.
    /// </summary>
    string Onxxx_g27_1_2_1_1_3_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (mTroopsListMap.ContainsKey(mSelectNation) && mTroopsListMap[mSelectNation].Count > 0)
        {
            long troopsID = mTroopsListMap[mSelectNation][0];
            if (troopsID > 0)
            {
                long remainCount = GetRemainEnterCount(mSelectDungeon);
                long price = 0;
                if (mToday != mSelectDungeon)
                {                    
                    price += CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                                    "TPOS_BYFORCE_PRICE",
                                                                    troopsID);
                }
                else if (remainCount <= 0)
                {
                    price += CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                                   "TPOS_EXCESS_PRICE",
                                                                   troopsID);                    
                }

                result = CSUtils.Instance.GetString_Currency(price);
            }
        }

        return result;
    }

    /// <summary>
    /// Registers handlers for each day row's children by substring of the child's name, checking
    /// "Name", "Day", "Time", "Count" and "TodayDeco" in that order and taking the first match.
    /// Contains is case-sensitive, so "TodayDeco" does not match "Day". Children that match nothing
    /// get no handler.
    /// </summary>
    void RegisterDailyHandler()
    {
        Transform list = GetUIGameObject("g27_1_2_0_0_Grid");
        if (list == null)
        {
            return;
        }

        int childCount = list.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            Transform go = list.GetChild(i);
            int childCount2 = go.childCount;
            for (int j = 0; j < childCount2; ++j)
            {
                Transform go2 = go.GetChild(j);
                if (go2.name.Contains("Name"))
                {
                    SpecialControlHandler.Add(go2.name, Onxxx_g27_DailyName);
                }
                else if (go2.name.Contains("Day"))
                {
                    SpecialControlHandler.Add(go2.name, Onxxx_g27_DailyDay);
                }
                else if (go2.name.Contains("Time"))
                {
                    SpecialControlHandler.Add(go2.name, Onxxx_g27_DailyTime);
                }
                else if (go2.name.Contains("Count"))
                {
                    SpecialControlHandler.Add(go2.name, Onxxx_g27_DailyCount);
                }
                else if (go2.name.Contains("TodayDeco"))
                {
                    SpecialControlHandler.Add(go2.name, Onxxx_g27_DailyTodayDeco);
                }
            }
        }
    }

    /// <summary>
    /// Sends a refresh to each day row with its position plus one as the key value, which the
    /// Daily* handlers read as the row's day number.
    /// </summary>
    void UpdateDailyUI()
    {
        Transform list = GetUIGameObject("g27_1_2_0_0_Grid");
        if (list == null)
        {
            return;
        }

        int childCount = list.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            Transform go = list.GetChild(i);
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot",
                                            "g27_1",
                                            UIMessage.UI_UPDATE_IN_CHILDRENS,
                                            0,
                                            i + 1,
                                            go.name);
        }// end for
    }

    string Onxxx_g27_DailyBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        return string.Empty;
    }    

    /// <summary>
    /// Name of a day's first stage (NAT_STRING). It is empty when the day key is not positive, has
    /// no entry, or has no stages.
    /// </summary>
    string Onxxx_g27_DailyName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0 && mSubListMap.ContainsKey(keyValue) && mSubListMap[keyValue].Count > 0)
        {
            long nationID = mSubListMap[keyValue][0];
            name = CSVDataParser.Instance.GetKoreanName("Nation",
                                                     "NAT_STRING",
                                                     nationID);
        }

        return name;
    }
    
    string Onxxx_g27_DailyDay(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;        
        name = GetDayName(keyValue);
        
        return name;
    }

    /// <summary>
    /// Returns the same fixed time-range text for every day.
    /// </summary>
    string Onxxx_g27_DailyTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;        
        return "00:00~24:00";
    }

    /// <summary>
    /// Shows text only on today's row while today is also the selected day. It gives
    /// "(remaining/3)" in a bright-green color tag with a local string when entries remain, or a
    /// bright-red tag when none remain. "[-]" closes the color tag. Example: 2 remaining gives
    /// green "(2/3)".
    /// </summary>
    string Onxxx_g27_DailyCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder result = new StringBuilder();
        if (keyValue > 0 && keyValue == mToday)
        {                        
            long maxCount = 3;
            long currCount = GetRemainEnterCount(mSelectDungeon);

            if (mToday == mSelectDungeon)
            {
                if (currCount > 0)
                {
                    result.Append("[");
                    result.Append(CSReadOnly.COLOR_HEX_GREEN_BRIGHT);
                    result.Append("]");
                    result.Append(CSUtils.GetLocalString("CSG27_1__11"));
                }
                else
                {
                    result.Append("[");
                    result.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
                    result.Append("]");                    
                }

                result.Append("(");
                result.Append(currCount.ToString());
                result.Append("/");
                result.Append(maxCount);
                result.Append(")[-]");                
            }            
        }
        return result.ToString();
    }

    /// <summary>
    /// Returns the decoration image name for today's row only; every other row gets an empty image
    /// name.
    /// </summary>
    string Onxxx_g27_DailyTodayDeco(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (keyValue > 0 && keyValue == mToday)
        {
            result = "UI_1071";
        }

        return result;
    }

    /// <summary>
    /// For an openable stage, returns its parts name. When the player's NATION_ADMIN_LEVEL value
    /// for that stage is not 1, it adds a second line in a color tag closed by LBL_COLOR_HEX_QUIT.
    /// Stages that cannot be opened get an empty string.
    /// </summary>
    string Onxxx_g27_1_2_1_2_1_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder result = new StringBuilder();
        if (keyValue > 0)
        {            
            bool isTrue = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(keyValue);
            
            if (isTrue)
            {                
                result.Append(CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", keyValue));

                LanvoTra.PlayerData.Nation player_nation = CSPlayer.Instance.myPlayerInfoManager.GetNation(keyValue);
                if (player_nation != null)
                {
                    long openType = player_nation.GetVarValue((int)CSEnum.SERVER.PLAYERINFO_VARTYPE.NATION_ADMIN_LEVEL);
                    if (1 != openType)
                    {
                        result.Append("\n");
                        result.Append("[9E9E9EFF]");
                        result.Append(CSUtils.GetLocalString("CSG27_1__27"));
                        result.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                    }
                }
            }            
        }

        return result.ToString();
    }

    /// <summary>
    /// The lock overlay starts active and is hidden only for a positive nation TID that can be
    /// opened.
    /// </summary>
    string Onxxx_g27_1_2_1_2_1_0_0_2_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string result = string.Empty;
        cgo.SetActive(true);
        if (keyValue > 0)
        {
            bool isTrue = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(keyValue);
            if (isTrue)
            {
                cgo.SetActive(false);
            }            
        }

        return result;
    }

    /// <summary>
    /// For a stage with a required nation (NAT_REQ_SPAWN &gt; 0) that cannot be opened, returns the
    /// required nation's parts name, then on a new line that nation's mode in red followed by a
    /// local suffix. Otherwise it returns empty.
    /// </summary>
    string Onxxx_g27_1_2_1_2_1_0_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder result = new StringBuilder();
        if (keyValue > 0)
        {
            long specNationTID = CSVDataParser.Instance.GetCSVIntData("Nation",
                                                                      "NAT_REQ_SPAWN",
                                                                      keyValue);
            if (specNationTID > 0)
            {
                bool specNationIsOpen = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(keyValue);
                if (!specNationIsOpen)
                {
                    result.Append(CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", specNationTID));
                    result.Append("\n");
                    result.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);

                    result.Append(TSingleton<CSUtilManager>.Instance.GetNationMode(specNationTID));                                        
                    result.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);                    
                    result.Append(CSUtils.GetLocalString("CSG27_1__12"));                    
                }
            }
        }

        return result.ToString();
    }

    string Onxxx_g27_1_2_1_1_0_0_SubName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string name = string.Empty;
        if (keyValue > 0)
        {
            name = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", keyValue);
        }

        return name;
    }
    
    /// <summary>
    /// Ingredient slots read item TIDs and counts from the "ItemDrop" row given by mDropItemInfoID,
    /// columns _1 and _2. They stay empty while that ID is not positive.
    /// </summary>
    string Onxxx_g27_1_2_1_1_0_2_1_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (mDropItemInfoID > 0)
        {
            long itemID = CSVDataParser.Instance.GetCSVIntData("ItemDrop",
                                                               "ITEM_DROP_INGREDIENT_1",
                                                               mDropItemInfoID);
            result = CSVDataParser.Instance.GetCSVData("Item",
                                                    "ITEM_ICON",
                                                    itemID);
        }

        return result;
    }

    string Onxxx_g27_1_2_1_1_0_2_1_0_0_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (mDropItemInfoID > 0)
        {
            result = CSVDataParser.Instance.GetCSVIntData("ItemDrop",
                                                    "ITEM_DROP_INGREDIENT_COUNT_1",
                                                    mDropItemInfoID).ToString();
        }

        return result;
    }

    string Onxxx_g27_1_2_1_1_0_2_1_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (mDropItemInfoID > 0)
        {
            long itemID = CSVDataParser.Instance.GetCSVIntData("ItemDrop",
                                                               "ITEM_DROP_INGREDIENT_2",
                                                               mDropItemInfoID);
            result = CSVDataParser.Instance.GetCSVData("Item",
                                                    "ITEM_ICON",
                                                    itemID);
        }

        return result;
    }

    string Onxxx_g27_1_2_1_1_0_2_1_0_1_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (mDropItemInfoID > 0)
        {
            result = CSVDataParser.Instance.GetCSVIntData("ItemDrop",
                                                     "ITEM_DROP_INGREDIENT_COUNT_2",
                                                     mDropItemInfoID).ToString();
        }

        return result;
    }
        
    string Onxxx_g27_1_2_1_1_0_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG27_1__13");
        return result;
    }

    /// <summary>
    /// Fixed-reward cell click. keyValue 1..3 selects column "TPOS_DROPITEM_" + keyValue of the
    /// last troop. Any existing tooltip event on the cell is removed first, so a rebuilt cell only
    /// opens the current item through OnClickFixedItem.
    /// </summary>
    string Onxxx_g27_1_2_1_1_0_2_0_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string result = string.Empty;

        long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                            "TPOS_DROPITEM_" + keyValue,
                                                            mSelectLastTroop);
        if (itemTID > 0)
        {
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID,
                                                             cgo,
                                                             "OnClickFixedItem",
                                                             CSEnum.INPUT.EVENT_TYPE.CLICK,
                                                             this);
        }

        return result;
    }

    /// <summary>
    /// Grade background image of the fixed reward in this cell, or empty when the column has no
    /// positive TID.
    /// </summary>
    string Onxxx_g27_1_2_1_1_0_2_0_1_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                            "TPOS_DROPITEM_" + keyValue,
                                                            mSelectLastTroop);
        if (itemTID > 0)
        {
            result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemTID);
        }
        return result;
    }

    string Onxxx_g27_1_2_1_1_0_2_0_1_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                            "TPOS_DROPITEM_" + keyValue,
                                                            mSelectLastTroop);
        if (itemTID > 0)
        {
            result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemTID);
        }
        return result;
    }

    /// <summary>
    /// Lays out grade sprites for the fixed reward: 12-unit cells with 16x16 sprites, then a
    /// reposition request. When there is no item, the grade sprites are removed so a reused cell
    /// does not show a stale grade.
    /// </summary>
    string Onxxx_g27_1_2_1_1_0_2_0_1_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string result = string.Empty;

        long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                            "TPOS_DROPITEM_" + keyValue,
                                                            mSelectLastTroop);
        if (itemTID > 0)
        {
            UIGrid grid = cgo.GetComponent<UIGrid>();
            if(grid != null)
            {
                long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);
                grid.cellWidth = 12.0f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, itemGrade, itemGrade, 0,
                                                      new Vector2(16.0f, 16.0f));
                
                
                grid.repositionNow = true;
            }
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
        }

        return result;
    }

    /// <summary>
    /// Fixed reward amount from "TPOS_DROPITEM_COUNT_" + keyValue, formatted as currency. It is
    /// empty when there is no item or the count is not positive.
    /// </summary>
    string Onxxx_g27_1_2_1_1_0_2_0_1_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        long itemTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                            "TPOS_DROPITEM_" + keyValue,
                                                            mSelectLastTroop);
        if (itemTID > 0)
        {
            long count = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                               "TPOS_DROPITEM_COUNT_" + keyValue,
                                                               mSelectLastTroop);
            if (count > 0)
            {
                result = CSUtils.Instance.GetString_Currency(count);
            }
        }
        return result;
    }

    string Onxxx_g27_1_2_1_1_0_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG27_1__14");
        return result;
    }

    /// <summary>
    /// Registers a click on a random-drop cell with the cell's list index as the event value;
    /// OnClickSelectUI receives that value as a_Index. keyValue is checked against
    /// mDropItemList.Count before use.
    /// </summary>
    string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string result = string.Empty;

        if (mDropItemList.Count > keyValue)
        {
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue,
                                                             cgo,
                                                             "OnClickSelectUI",
                                                             CSEnum.INPUT.EVENT_TYPE.CLICK,
                                                             this);
        }

        return result;
    }

    /// <summary>
    /// Grade background only for entries of money type ITEM; currency entries return an empty image
    /// name.
    /// </summary>
    string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (mDropItemList.Count > keyValue)
        {
            CSItemBasicInfo.DropItem info = mDropItemList[(int)keyValue];
            if (info.m_MoneyType == LanvoTra.MoneyType.ITEM)
            {
                result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(info.TID);
            }
        }
        return result;
    }

    string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (mDropItemList.Count > keyValue)
        {
            CSItemBasicInfo.DropItem info = mDropItemList[(int)keyValue];
            result = CSItemBasicInfo.Instance.GetDropElementIconName(info);
        }
        return result;
    }

    /// <summary>
    /// Takes the grade from the Item table when the entry has a TID, and from the entry's own grade
    /// field otherwise. It then lays out sprites the same way as the fixed-reward grade.
    /// </summary>
    string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string result = string.Empty;

        if (mDropItemList.Count > keyValue)
        {
            CSItemBasicInfo.DropItem info = mDropItemList[(int)keyValue];
            long itemGrade = 0;
            long itemTID = info.TID;
            if (itemTID > 0)
            {
                itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);
            }
            else
            {
                itemGrade = (long)info.grade;
            }

            UIGrid grid = cgo.GetComponent<UIGrid>();
            if (grid != null)
            {
                grid.cellWidth = 12.0f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, itemGrade, itemGrade, 0,
                                                      new Vector2(16.0f, 16.0f));
                grid.repositionNow = true;
            }
        }

        return result;
    }

    string Onxxx_g27_1_2_1_1_0_2_1_2_0_0_4_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (mDropItemList.Count > keyValue)
        {
            CSItemBasicInfo.DropItem info = mDropItemList[(int)keyValue];
            long count = info.count;
            if (count > 0)
            {
                result = CSUtils.Instance.GetString_Currency(count);
            }
        }
        return result;
    }

    /// <summary>
    /// Shows the troop's TPOS_NUM followed by a local suffix; for example, 3 gives "3" plus that
    /// suffix.
    /// </summary>
    string Onxxx_g27_1_2_1_1_1_1_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (keyValue > 0)
        {
            long reqStage = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NUM", keyValue);
            result = reqStage + CSUtils.GetLocalString("CSG27_1__15");
        }
        return result;
    }

    /// <summary>
    /// The portrait comes from the troop's TPOS_GENERAL_CMD commander through the CMD_PORTRAIT_FR
    /// column; it is empty when the commander TID is not positive.
    /// </summary>
    string Onxxx_g27_1_2_1_1_2_0_1_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (keyValue > 0)
        {
            long cmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);
            if (cmdTID > 0)
            {
                result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", cmdTID);
            }
        }
        return result;
    }

    /// <summary>
    /// Although registered for the level control, this returns the commander's name through
    /// GetCMDName_BYTID, while the name control's handler below returns "Lv. " plus TPOS_LV.
    /// </summary>
    string Onxxx_g27_1_2_1_1_2_0_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (keyValue > 0)
        {
            long cmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);
            if (cmdTID > 0)
            {
                result = CSCMDBasicInfo.Instance.GetCMDName_BYTID(cmdTID);
            }
        }
        return result;
    }
    string Onxxx_g27_1_2_1_1_2_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;
        if (keyValue > 0)
        {
            result = "Lv. " + CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", keyValue);
        }
        return result;
    }

    string Onxxx_g22_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__16");
    }

    string Onxxx_g22_2_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__17");
    }

    string Onxxx_g22_2_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__18");
    }

    string Onxxx_g22_2_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG27_1__19");
    }

    /// <summary>
    /// The ten icon slots pass indexes 1 to 10 to Onxxx_TroopsIcon, so the first slot reads
    /// "TPOS_CORD_1" and the last reads "TPOS_CORD_10".
    /// </summary>
    string Onxxx_g22_2_6_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_6_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_6_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_6_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_6_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_6_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 6, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_6_6_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 7, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_6_7_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 8, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_6_8_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 9, KeyVar, keyValue, out resultType, xxxPar);
    }
    string Onxxx_g22_2_7_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_TroopsIcon(cgo, 10, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Finds the icon for one troop slot. It reads the position's TID from column "TPOS_CORD_" +
    /// index through GetIntData, gets that commander's CMD_CUR_TMOS, and returns that entry's
    /// MOS_ICON. It is empty when the troop or slot TID is not positive.
    /// </summary>
    string Onxxx_TroopsIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;
        if (keyValue > 0)
        {
            string key = "TPOS_CORD_" + index;
            long posTID = CSVDataParser.Instance.GetIntData("TroopsPosition", key, keyValue);
            if (posTID > 0)
            {
                long mosTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", posTID);
                result = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTID);
            }
        }
        return result;
    }

    /// <summary>
    /// Entry point after the screen opens. It loads the day, stage and troop maps first, because
    /// selecting today's toggle at once rebuilds grids that read them. It then refreshes the day
    /// rows, sets the title and opens the top HUD.
    /// </summary>
    public void InitDailyDungeon()
    {        
        mDailyDungeonList = TSingleton<CSDicDataManager>.Instance.GetDailyDungeonList();
        mSubListMap = TSingleton<CSDicDataManager>.Instance.GetDailyDungeonSubList();
        mTroopsListMap = TSingleton<CSDicDataManager>.Instance.GetDailyDungeonTroopsList();
        InitDailySelect();        
        UpdateDailyUI();

        string title = CSUtils.GetLocalString("CSG27_1__1");
        SetTitle(title);

        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }

    /// <summary>
    /// Rebuilds the day-to-stage and stage-to-troop maps from the CSV tables. Each day in
    /// mDailyDungeonList gets an emptied or new list. Every Nation row with NAT_TYPE 4 is added
    /// under its NAT_INIT_TYPE day, and its troops are all TroopsPosition rows whose TPOS_NAT
    /// equals the nation key. The indexer requires each such day to be in mDailyDungeonList.
    /// </summary>
    void InitSubList()
    {        
        for (int i = 0; i < mDailyDungeonList.Count; ++i)
        {
            long dayType = mDailyDungeonList[i];
            if (mSubListMap.ContainsKey(dayType))
            {
                mSubListMap[dayType].Clear();
            }
            else
            {
                mSubListMap[dayType] = new List<long>();
            }
        }

        List<string> natList = CSVDataParser.Instance.GetCSVTable("Nation").GetKeyList();
        for (int i = 0; i < natList.Count; ++i)
        {
            long nationID = Convert.ToInt64(natList[i]);
            long dayType = CSVDataParser.Instance.GetCSVIntData("Nation",
                                                "NAT_INIT_TYPE",
                                                nationID);            

            long natType = CSVDataParser.Instance.GetCSVIntData("Nation",
                                                                "NAT_TYPE",
                                                                nationID);
            if (natType == 4)
            {                
                mSubListMap[dayType].Add(nationID);

                List<long> troopsIDList = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", natList[i]);
                mTroopsListMap[nationID] = troopsIDList;                              
            }
        }
        natList = null;       
    }

    /// <summary>
    /// Maps server time to a day number from 1 (Monday) to 7 (Sunday), stores it as today and
    /// selects that toggle. Example: Wednesday gives DayOfWeek 3, so the toggle at index 2 is
    /// selected. At least seven toggles are needed for Sunday.
    /// </summary>
    void InitDailySelect()
    {
        DateTime time = TSingleton<CSTimeManager>.Instance.ServerTime;
        int day = (int)time.DayOfWeek;
        if (day == (int)DayOfWeek.Sunday)
        {
            day = 7;
        }

        mToday = day;

        mDailyToggleList[day - 1].value = true;
        OnChangeDaily(day, mDailyToggleList[day - 1].gameObject);
    }


    /// <summary>
    /// Local name of day numbers 1 to 7; any other value gives an empty string.
    /// </summary>
    string GetDayName(long index)
    {
        string result = string.Empty;
        if (index == 1)
        {
            result = CSUtils.GetLocalString("CSG27_1__20");
        }
        else if (index == 2)
        {
            result = CSUtils.GetLocalString("CSG27_1__21");
        }
        else if (index == 3)
        {
            result = CSUtils.GetLocalString("CSG27_1__22");
        }
        else if (index == 4)
        {
            result = CSUtils.GetLocalString("CSG27_1__23");
        }
        else if (index == 5)
        {
            result = CSUtils.GetLocalString("CSG27_1__24");
        }
        else if (index == 6)
        {
            result = CSUtils.GetLocalString("CSG27_1__25");
        }
        else if (index == 7)
        {
            result = CSUtils.GetLocalString("CSG27_1__26");
        }

        return result;
    }

    /// <summary>
    /// Stores TPOS_DROPITEM of the first troop flagged TPOS_IS_LAST_POS == 1 in mDropItemInfoID.
    /// With no stage, no troops or no flagged troop, the earlier value is kept.
    /// </summary>
    void InitDropItemInfoID()
    {
        if (mSelectNation == 0)
        {
            return;
        }

        if (mTroopsListMap.ContainsKey(mSelectNation))
        {
            List<long> troopsList = mTroopsListMap[mSelectNation];
            if (troopsList == null || troopsList.Count == 0)
            {
                return;
            }

            long troopsID = 0;
            for (int i = 0; i < troopsList.Count; ++i)
            {
                long isLast = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                    "TPOS_IS_LAST_POS",
                                                    troopsList[i]);
                if (isLast == 1)
                {
                    troopsID = troopsList[i];
                    break;
                }                
            }

            if (troopsID > 0)
            {
                mDropItemInfoID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                                                                               "TPOS_DROPITEM",
                                                                               troopsID);
            }
        }
    }

    /// <summary>
    /// Returns the three fixed reward TIDs of a troop from columns TPOS_DROPITEM_1 to _3 in order,
    /// keeping zeros. For example, if only column 2 holds 500, the result is [0, 500, 0].
    /// </summary>
    List<long> GetFixedDropItemList(long troopsID)
    {
        List<long> result = new List<long>();
        for (int i = 0; i < 3; ++i)
        {
            long tID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition",
                    "TPOS_DROPITEM_" + (i+1),
                    troopsID);

            result.Add(tID);
        }

        return result;
    }

    /// <summary>
    /// Returns the first troop of the stage flagged as last, 0 when none is flagged, and -1 when
    /// the list is null or empty. The indexer requires the nation to have an entry in
    /// mTroopsListMap.
    /// </summary>
    long GetLastTroopID(long nationID)
    {
        List<long> troopsList = mTroopsListMap[nationID];
        if (troopsList == null || troopsList.Count <= 0)
        {
            return -1;
        }

        long result = 0;
        for (int i = 0; i < troopsList.Count; ++i)
        {
            long isLast = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_IS_LAST_POS", troopsList[i]);
            if (isLast == 1)
            {
                result = troopsList[i];
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Adds the remaining counts of every daily-dungeon day and subtracts the sum from 3, never
    /// going below 0. Example: remaining counts 1 and 1 give 3 - 2 = 1.
    /// </summary>
    long GetRemainAllEnterCount()
    {
        long maxCount = 3;
        long totalCount = 0;
        for (int i = 0; i < mDailyDungeonList.Count; ++i)
        {
            long day = mDailyDungeonList[i];
            totalCount += GetRemainEnterCount(day);
        }

        long result = Math.Max(maxCount - totalCount, 0);
        
        return result;
    }

    /// <summary>
    /// Remaining entries for a day: 3 minus the sum of NATION_DAY_CLEAR_COUNT over that day's
    /// stages the player has data for, floored at 0. Example: clear counts 1 and 1 give 1; counts 2
    /// and 2 give 0. Days outside 1..8 return -1. mSubListMap must have an entry for the day.
    /// </summary>
    long GetRemainEnterCount(long day)
    {
        if (day < 1 || day > 8)
        {
            return -1;
        }

        
        long maxCount = 3;
        long totalCount = 0;
        List<long> list = mSubListMap[day];
        for (int i = 0; i < list.Count; ++i)
        {
            Nation data = CSPlayer.Instance.myPlayerInfoManager.GetNation(list[i]);
            if (data != null)
            {
                totalCount += data.GetVarValue((int)CSEnum.SERVER.PLAYERINFO_VARTYPE.NATION_DAY_CLEAR_COUNT);
            }
        }

        long result = Math.Max(maxCount - totalCount, 0);
        return result;
    }

    /// <summary>
    /// Walks the selected day's stages in order and keeps the NAT_MODE_CLASS of each openable one,
    /// stopping at the first that cannot be opened. Example: A (open, mode 0), B (open, mode 1), C
    /// (closed) gives 1. It returns -1 with no day selected or no openable first stage.
    /// </summary>
    public long GetCurrentDungeonMode()
    {
        if (mSelectDungeon <= 0)
        {
            return -1;
        }

        long mode = -1;

        if (mSubListMap.ContainsKey(mSelectDungeon))
        {
            List<long> subList = mSubListMap[mSelectDungeon];
            for (int i = 0; i < subList.Count; ++i)
            {
                long nationID = subList[i];
                if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nationID))
                {
                    mode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", nationID);
                }
                else
                {
                    break;
                }
            }
        }

        return mode;
    }

    /// <summary>
    /// Sets and saves the difficulty for the selected day, then refreshes the top panel and
    /// rebuilds the stage grid, which filters by the new value.
    /// </summary>
    public void ChangeMode(long mode)
    {        
        mDifficulty = mode;
        PlayerPrefsInfo.Instance.SetDDunLastMode(mSelectDungeon, mode);

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_1",
                                        UIMessage.UI_UPDATE_IN_CHILDRENS,
                                        0, 0, "g27_1_2_1_0_Top");

        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g27_1",
                                            "g27_1_2_1_2_1_0_SubList", 0);
    }

    /// <summary>
    /// Recomputes today from server time on the same 1..7 scale. If the selected day is today, that
    /// toggle is selected again to refresh the screen; otherwise only mToday changes.
    /// </summary>
    public void OnReceiveTime()
    {
        DateTime time = TSingleton<CSTimeManager>.Instance.ServerTime;
        int selectDay = (int)mSelectDungeon;
        int day = (int)time.DayOfWeek;
        if (day == (int)DayOfWeek.Sunday)
        {
            day = 7;
        }

        mToday = day;
                
        if (selectDay == day)
        {
            mDailyToggleList[day-1].value = true;
            OnChangeDaily(day, mDailyToggleList[day - 1].gameObject);
        }
        else
        {
            UIToggle tgToday = mDailyToggleList[selectDay - 1];
            UIToggle tgDayExist = mDailyToggleList[day - 1];
        }
    }

    /// <summary>
    /// Does nothing unless a stage, its first troop and a non-zero troop count were captured by
    /// OnClickStartBtn. Battle starts only when the squad formation check with 30 and 0 passes.
    /// </summary>
    public void EnterBattle()
    {
        if (mSelectTroopsCount == 0 || mSelectTroop == 0 || mSelectNation == 0)
        {
            return;
        }

        if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(30, 0))
        {
            OnCheckSquadFormationStateConfirm();
        }
    }

    /// <summary>
    /// Sets up a continuous run with one phase per troop position in the stage, starting at phase
    /// 0, then starts the scenario with the selected stage and its first troop.
    /// </summary>
    public void OnCheckSquadFormationStateConfirm()
    {
        CSBattleObjectMgr.Instance.MaxPhase = (long)mSelectTroopsCount;
        CSBattleObjectMgr.Instance.CurrentPhase = 0;
        CSBattleObjectMgr.Instance.IsContinuous = true;
        CSBattleObjectMgr.Instance.GoToWarOnScenario(mSelectNation, mSelectTroop, 0);
    }

    /// <summary>
    /// Opens the "s4_6" item screen for a positive item TID; other TIDs are ignored.
    /// </summary>
    public void OnClickFixedItem(GameObject go, long itemTID)
    {
        if (itemTID > 0)
        {            
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemTID, false);
        }
    }

    /// <summary>
    /// Handles a click on a random-drop cell. An entry with a TID opens the "s4_6" screen, with the
    /// same call for both item sub types. An entry without a TID opens "s4_1" with text for its
    /// money type: a random-drop tooltip built from grade and sub type for ITEM, or the resource
    /// description for GOLD, SILVER or NATIONSTONE. Other money types do nothing.
    /// </summary>
    public void OnClickSelectUI(GameObject a_GO, long a_Index)
    {
        if (a_Index >= 0)
        {            
            CSItemBasicInfo.DropItem info = mDropItemList[(int)a_Index];
            long itemTID = info.TID;
            LanvoTra.ItemType subType = info.m_ItemSubType;
            long dropGrade = (long)info.grade;

            if (itemTID > 0)
            {
                if (subType == LanvoTra.ItemType.COMM_EQUIP)
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemTID, false);
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, itemTID, false);
                }
            }
            else
            {
                switch (info.m_MoneyType)
                {
                    case LanvoTra.MoneyType.ITEM:
                        string itemDes = CSItemBasicInfo.Instance.GetRandomDropToolTip(dropGrade, (int)subType);
                        CSS4_1 itemScript = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                        if (itemScript != null)
                        {
                            itemScript.SetText(itemDes);
                        }
                        break;
                    case LanvoTra.MoneyType.GOLD:
                        CSS4_1 goldScript = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                        if (goldScript != null)
                        {
                            goldScript.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.GOLD));
                        }
                        break;
                    case LanvoTra.MoneyType.SILVER:
                        CSS4_1 silverScript = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                        if (silverScript != null)
                        {
                            silverScript.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.SILVER));
                        }
                        break;
                    case LanvoTra.MoneyType.NATIONSTONE:
                        CSS4_1 stoneScript = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
                        if (stoneScript != null)
                        {
                            stoneScript.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(LanvoTra.MoneyType.NATIONSTONE));
                        }
                        break;
                    default:                    
                        break;
                }
            }
        }
    }
}
