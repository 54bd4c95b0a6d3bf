/*
 * Drives a screen that lists dungeons in a grid and shows the selected one on two tabs. The info
 * tab shows the leader and subordinate troops, weekly records, reward slots and the enter button.
 * The rank tab shows the weekly ranking list, personal times, reward tiers and a countdown to the
 * ranking reset. Every label, image and object effect comes from an Onxxx handler that
 * InitUIManager registers under a control name. The screen redraws a subtree by sending UI_UPDATE
 * messages that name it, and the framework then calls that subtree's handlers with KeyVar and
 * keyValue. Turning on a dungeon toggle fills mSelectDunID, mSubList and mRankList, and UpdateTab
 * then redraws whichever tab mCurrTab names. When mSelectDunID is zero, most handlers return empty
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG22_1 : CSHUDController
{
    /// <summary>
    /// Root objects of the rank and info tabs, cached at the end of InitUIManager; UpdateTab
    /// switches between them, so it must not run before InitUIManager has set them.
    /// </summary>
    GameObject          mRankUI;
    GameObject          mInfoUI;

    long                mMyRank;
    long                mMyWeekRecord;
    long                mMyBestRecord;
    long                mWeekFirstRecord;

    /// <summary>
    /// 1 means the info tab and 2 means the rank tab, the same values InitToggleHandler passes to
    /// OnChangeTab; the screen starts on the info tab.
    /// </summary>
    long                mCurrTab                        = 1;
    /// <summary>
    /// Dungeon ID taken from the grid entry that was last turned on; zero means no selection, and
    /// then the handlers below return empty text and the enter paths do nothing.
    /// </summary>
    long                mSelectDunID;
    /// <summary>
    /// AID at index 0 of mRankList, stored when a dungeon is selected and its rank list is not
    /// empty; the info tab's first-record label reads it.
    /// </summary>
    long                mFirstAID;

    /// <summary>
    /// Troop-position IDs whose TPOS_NAT matches the selected dungeon's nation. The leader panel
    /// uses the last entry, BattleStart sends the first entry and uses the count as the phase
    /// total, and the subordinate slots take entries by slot index.
    /// </summary>
    List<long>          mSubList                        = new List<long>();
    /// <summary>
    /// Account IDs in weekly rank order, so index i is rank i + 1; rank rows carry their index as
    /// keyValue and read this list with it.
    /// </summary>
    List<long>          mRankList                       = new List<long>();

    /// <summary>
    /// Key of the commander frame clicked last, passed on as the value when the g22_2 popup opens.
    /// </summary>
    long                mSelectTroops;

    /// <summary>
    /// Filled by the remain-time handler each time it runs, then written every half second by the
    /// UpdateRemainTime coroutine.
    /// </summary>
    UIProgressBar       mRemainProgress;
    UILabel             mRemainLabel;

    // ====================================================================
    protected override void OnDestroy()
    {
        // Popups this screen may have opened (g22_2 from a commander frame, s4_x from reward slot
        // presses) are deleted after Release, and each one only if the prefab manager still holds
        // it.
        Release();

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g22_2"))
            TSingleton<UIPrefabManager>.Instance.UIDelete("g22_2");
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
            TSingleton<UIPrefabManager>.Instance.UIDelete("s4_4");
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
            TSingleton<UIPrefabManager>.Instance.UIDelete("s4_6");
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
            TSingleton<UIPrefabManager>.Instance.UIDelete("s4_1");
    }

    public override void OnBackButton()
    {
        base.OnBackButton();

        // Base back handling runs first, then the g24_1 screen is opened to replace this one.
        TSingleton<UIPrefabManager>.Instance.UIOpen("g24_1", true, false);
    }
    // ====================================================================
    protected override void InitUIManager()
    {
        // Base registration runs first; the handler registrations below add to
        // SpecialControlHandler under the exact control names the framework looks up when it
        // redraws.
        base.InitUIManager();

        //=========================================
        // Top UI
        //=========================================
        SpecialControlHandler.Add("g22_1_1_2_0_0_2_Label",      Onxxx_g22_1_1_2_0_0_2_Label);   // Gold
        SpecialControlHandler.Add("g22_1_1_2_0_1_2_Label",      Onxxx_g22_1_1_2_0_1_2_Label);   // Silver
        SpecialControlHandler.Add("g22_1_1_2_0_2_2_Label",      Onxxx_g22_1_1_2_0_2_2_Label);   // AllPower
        SpecialControlHandler.Add("g22_1_1_1_Title",            Onxxx_g22_1_1_1_Title);         // Title

        //=========================================
        // Tab Change
        //=========================================
        SpecialControlHandler.Add("g22_1_2_1_0_0_1_Label",      Onxxx_g22_1_2_1_0_0_1_Label);   // Info
        SpecialControlHandler.Add("g22_1_2_1_0_1_1_Label",      Onxxx_g22_1_2_1_0_1_1_Label);   // Rank
        SpecialControlHandler.Add("g22_1_2_1_0_2_Label",        Onxxx_g22_1_2_1_0_2_Label);     // Log
        SpecialControlHandler.Add("g22_1_2_1_0_3_Label",        Onxxx_g22_1_2_1_0_3_Label);     // MyRank

        //=========================================
        // Info
        //=========================================
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_0_0_FG",     Onxxx_g22_1_2_0_1_0_0_0_0_FG);      // DungeonIconBG
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_1_0_Portrait", Onxxx_g22_1_2_0_1_0_0_1_0_Portrait); // DungeonIcon
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_1_1_Lock",   Onxxx_g22_1_2_0_1_0_0_1_1_Lock);    // DungeonIconLock
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_2_DunName",  Onxxx_g22_1_2_0_1_0_0_2_DunName);   // DungeonIconName
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_3_Name",     Onxxx_g22_1_2_0_1_0_0_3_Name);      // DungeonIconCMDName
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_4_Level",    Onxxx_g22_1_2_0_1_0_0_4_Level);     // DungeonIconCMDLevel
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_5_LockTip",  Onxxx_g22_1_2_0_1_0_0_5_LockTip);   // DungeonIconTip
        SpecialControlHandler.Add("g22_1_2_0_1_0_0_6_LockCollider", Onxxx_g22_1_2_0_1_0_0_6_LockCollider); // DungeonIconCollider
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_1_Portrait", Onxxx_g22_1_2_1_1_0_0_1_Portrait);  // CommanderPortrait
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_2_DunName",  Onxxx_g22_1_2_1_1_0_0_2_DunName);   // TroopsDungeonName
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_3_Name",     Onxxx_g22_1_2_1_1_0_0_3_Name);      // CommanderName
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_4_Level",    Onxxx_g22_1_2_1_1_0_0_4_Level);     // TroopsLevel
        SpecialControlHandler.Add("g22_1_2_1_1_0_0_5_Dialogue", Onxxx_g22_1_2_1_1_0_0_5_Dialogue);  // Dialogue

        SpecialControlHandler.Add("g22_1_2_1_1_0_3_Label",      Onxxx_g22_1_2_1_1_0_3_Label);       // Subordinate
        // Subordinate slot controls have no fixed names here, so RegisterSubHandler walks the
        // built hierarchy and registers them by name pattern.
        RegisterSubHandler();
        
        // Record
        SpecialControlHandler.Add("g22_1_2_1_1_1_0_1_Label",    Onxxx_g22_1_2_1_1_1_0_1_Label);     // Record
        SpecialControlHandler.Add("g22_1_2_1_1_1_0_4_Label",    Onxxx_g22_1_2_1_1_1_0_4_Label);     // MyBest
        SpecialControlHandler.Add("g22_1_2_1_1_1_0_2_FirstRecord", Onxxx_g22_1_2_1_1_1_0_2_FirstRecord);// RecordFirst
        SpecialControlHandler.Add("g22_1_2_1_1_1_0_5_MyRecord", Onxxx_g22_1_2_1_1_1_0_5_MyRecord);  // Record
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_0_Label",    Onxxx_g22_1_2_1_1_1_2_0_Label);     // Reward
        SpecialControlHandler.Add("g22_1_2_1_1_1_1_0_Label",    Onxxx_g22_1_2_1_1_1_1_0_Label);     // Bouns
        SpecialControlHandler.Add("g22_1_2_1_1_1_1_1_Label",    Onxxx_g22_1_2_1_1_1_1_1_Label);     // BounsDesc
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_2_0_BG",     Onxxx_g22_1_2_1_1_1_2_2_0_BG);      // Bouns
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_2_1_Icon",   Onxxx_g22_1_2_1_1_1_2_2_1_Icon);    // Bouns
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_2_2_Count",  Onxxx_g22_1_2_1_1_1_2_2_2_Count);   // Bouns
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_3_0_BG",     Onxxx_g22_1_2_1_1_1_2_3_0_BG);      // first
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_3_1_Icon",   Onxxx_g22_1_2_1_1_1_2_3_1_Icon);    // first
        SpecialControlHandler.Add("g22_1_2_1_1_1_2_3_2_Count",  Onxxx_g22_1_2_1_1_1_2_3_2_Count);   // first
        // The drop-reward slots in the reward grid are registered the same way, by scanning the
        // grid's children.
        RegisterSubRewardHandler();

        //=========================================
        // Rank 
        //=========================================
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_0_Label",    Onxxx_g22_1_2_1_2_0_0_0_Label);             // Rank
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_1_Label",    Onxxx_g22_1_2_1_2_0_0_1_Label);             // MyPower
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_2_Label",    Onxxx_g22_1_2_1_2_0_0_2_Label);             // PlayerName
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_3_Label",    Onxxx_g22_1_2_1_2_0_0_3_Label);             // Level
        SpecialControlHandler.Add("g22_1_2_1_2_0_0_4_Label",    Onxxx_g22_1_2_1_2_0_0_4_Label);             // Record
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_0_BG",   Onxxx_g22_1_2_1_2_0_2_0_0_0_BG);            // BG
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_1_Rank", Onxxx_g22_1_2_1_2_0_2_0_0_1_Rank);          // Rank
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_2_Name", Onxxx_g22_1_2_1_2_0_2_0_0_2_Name);          // PlayerName
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_3_Level",Onxxx_g22_1_2_1_2_0_2_0_0_3_Level);         // Level
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_4_Point",Onxxx_g22_1_2_1_2_0_2_0_0_4_Point);         // Point
        SpecialControlHandler.Add("g22_1_2_1_2_0_2_0_0_5_InfoBtn", Onxxx_g22_1_2_1_2_0_2_0_0_5_InfoBtn);   // InfoBtn
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_3_Label",    Onxxx_g22_1_2_1_2_1_0_3_Label);             // BestRecord
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_4_Label",    Onxxx_g22_1_2_1_2_1_0_4_Label);             // FirstRecord
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_5_Label",    Onxxx_g22_1_2_1_2_1_0_5_Label);             // MyRecord
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_6_MyBestRecord", Onxxx_g22_1_2_1_2_1_0_6_MyBestRecord); // MyBestRecord
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_7_FirstRecord", Onxxx_g22_1_2_1_2_1_0_7_FirstRecord);   // FirstRecord
        SpecialControlHandler.Add("g22_1_2_1_2_1_0_8_MyRecord", Onxxx_g22_1_2_1_2_1_0_8_MyRecord);          // MyRecord
        SpecialControlHandler.Add("g22_1_2_1_2_1_1_0_Label",    Onxxx_g22_1_2_1_2_1_1_0_Label);             // Reward
        SpecialControlHandler.Add("g22_1_2_1_2_1_1_1_Label",    Onxxx_g22_1_2_1_2_1_1_1_Label);             // Level
        SpecialControlHandler.Add("g22_1_2_1_2_1_1_2_HighReward",Onxxx_g22_1_2_1_2_1_1_2_HighReward);       // HighReward
        SpecialControlHandler.Add("g22_1_2_1_2_1_1_3_MiddleReward", Onxxx_g22_1_2_1_2_1_1_3_MiddleReward);  // MiddleReward
        SpecialControlHandler.Add("g22_1_2_1_2_1_2_0_Label",    Onxxx_g22_1_2_1_2_1_2_0_Label);             // RemainTimeDesc
        SpecialControlHandler.Add("g22_1_2_1_2_1_2_1_1_Label",  Onxxx_g22_1_2_1_2_1_2_1_1_Label);           // RemainTime
        SpecialControlHandler.Add("g22_1_2_1_2_1_2_2_Label",    Onxxx_g22_1_2_1_2_1_2_2_Label);             // RemainTimeResetDesc

        //=========================================
        // Start Battle
        //=========================================
        SpecialControlHandler.Add("g22_1_2_2_0_0_Label",        Onxxx_g22_1_2_2_0_0_Label);         // Chap
        SpecialControlHandler.Add("g22_1_2_2_1_EnterBtn",       Onxxx_g22_1_2_2_1_EnterBtn);        // EnterBtn
        SpecialControlHandler.Add("g22_1_2_2_1_0_Label",        Onxxx_g22_1_2_2_1_0_Label);         // 전투하기
        SpecialControlHandler.Add("g22_1_2_2_1_1_Label",        Onxxx_g22_1_2_2_1_1_Label);         // Remain
        SpecialControlHandler.Add("g22_1_2_2_1_2_1_Label",      Onxxx_g22_1_2_2_1_2_1_Label);       // 100 silver

        // Button and toggle bindings are made after every label handler is registered.
        InitButtonHandler();
        InitToggleHandler();

        // Both tab roots must exist in the prefab; GetUIGameObject returns a Transform, and
        // .gameObject on a missing one throws here.
        mInfoUI = GetUIGameObject("g22_1_2_1_1_Info").gameObject;
        mRankUI = GetUIGameObject("g22_1_2_1_2_Rank").gameObject;
    }

    //=========================================
    // Button
    //=========================================
    protected void InitButtonHandler()
    {
        // EventButtonAdder binds a control to a method of this class by name; the optional integer
        // is passed to that method as its parameter.
        EventButtonAdder("g22_1_1_0_BackBtn", "OnBackButton");              // Back
        // The three currency plus buttons share OnClickMoneyPlus and differ only in the integer
        // passed.
        EventButtonAdder("g22_1_1_2_0_0_3_Btn", "OnClickMoneyPlus", 100);   // 골드
        EventButtonAdder("g22_1_1_2_0_1_3_Btn", "OnClickMoneyPlus", 20);    // 실버
        EventButtonAdder("g22_1_1_2_0_2_3_Btn", "OnClickMoneyPlus", 40);    // 전투력 + 버튼
        EventButtonAdder("g22_1_1_2_3_ChatBtn", "OnClickChatting");         // Chat
        EventButtonAdder("g22_1_1_2_2_OptionBtn", "OnClickOption");         // Option
        EventButtonAdder("g22_1_1_2_1_MessageBtn", "OnClickMail");          // Mail  
        // The leader frame and the five subordinate frames below all call OnClickCommanderFrame
        // with the clicked object, which reads that object's UIContents key.
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_0_0_Frame",         "OnClickCommanderFrame");   // Leader

        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_0_0_BG",          "OnClickCommanderFrame");   // Sub1
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_1_0_BG",          "OnClickCommanderFrame");
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_2_0_BG",          "OnClickCommanderFrame");
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_3_0_BG",          "OnClickCommanderFrame");
        EventButtonAdder_ParamGameObject("g22_1_2_1_1_0_1_4_0_BG",          "OnClickCommanderFrame");

        // Opens the squad editor; see OnClick_g22_1_2_2_0_ChangeBtn.
        EventButtonAdder("g22_1_2_2_0_ChangeBtn", "OnClick_g22_1_2_2_0_ChangeBtn");
        EventButtonAdder("g22_1_2_2_1_EnterBtn", "OnClickEnterDungeon");

        // Info
        EventButtonAdder_ParamGameObject("g22_1_2_1_2_0_2_0_0_5_InfoBtn", "OnClickUserInfo");
    }

    protected void InitToggleHandler()
    {
        //=========================================
        // Tab Change
        //=========================================
        EventToggleAdder("g22_1_2_1_0_0_InfoTab", "OnChangeTab", 1);    // Info
        EventToggleAdder("g22_1_2_1_0_1_RankTab", "OnChangeTab", 2);    // Rank
    }
    // ====================================================================

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // Two grids are handled, told apart by object name: the dungeon list and the rank list;
        // any other grid only gets its scroll reset.
        if (a_GO != null)
        {
            if (a_GO.name == "g22_1_2_0_1_0_Grid")
            {
                // The dungeon grid is rebuilt from scratch on every update, with one entry per
                // positive dungeon ID from DungeonManager's list.
                a_GridBuilder.ClearAndDestroy(this);

                // selectIndex ends on the last dungeon in list order that is unlocked and whose
                // level range contains the player's level, or stays 0. Example: list [A, B, C] at
                // player level 25, with B unlocked for 20–30 and C for 30–40, gives index 1.
                int selectIndex = 0;
                List<long> dunIDList = DungeonManager.Instance.GetPDungeonList();
                for (int i = 0; i < dunIDList.Count; i++)
                {
                    long dunID = dunIDList[i];
                    // Non-positive IDs are skipped, but the data index stays i, so the grid data
                    // keys can have gaps.
                    if (dunID > 0)
                    {
                        bool        lockState       = DungeonManager.Instance.CheckUnlockDungeon(dunID);
                        long        minReqLv        = CSVDataParser.Instance.GetIntData("Dungeon", "DG_MINREQ_LEVEL", dunID);
                        long        maxReqLv        = CSVDataParser.Instance.GetIntData("Dungeon", "DG_MAXREQ_LEVEL", dunID);
                        long        playerLv        = CSUsersInfo.Instance.GetPlayerLevel(0);
                        if (lockState && playerLv >= minReqLv && playerLv <= maxReqLv)
                        {
                            selectIndex = i;
                        }

                        SortingData2 sortingData2   = new SortingData2();
                        // The dungeon ID becomes the entry's key value, and the Info handlers
                        // later receive it as keyValue.
                        sortingData2.KeyValue       = dunID;

                        a_GridBuilder.AddData(i, sortingData2);
                    }
                }
                a_GridBuilder.ReMakeTable(this, false);

                // The chosen entry's toggle is switched on and the selection handler is called
                // directly, so mSelectDunID and the lists are loaded before the player touches
                // anything.
                if (dunIDList.Count > selectIndex)
                {
                    UIToggle toggle = a_GridBuilder.GetChild(selectIndex).GetComponentInChildren<UIToggle>();
                    toggle.value    = true;
                    ToggleEventHandlerOnlyGrid(0, toggle.gameObject);
                }
            }
            else if (a_GO.name == "g22_1_2_1_2_0_2_0_Grid")
            {
                // The rank grid gets one entry per ranked player, keyed by list index rather than
                // by AID.
                a_GridBuilder.ClearAndDestroy(this);

                int count = mRankList.Count;
                for (int i = 0; i < count; i++)
                {
                    SortingData2 sortingData2 = new SortingData2();
                    sortingData2.KeyValue = i;

                    a_GridBuilder.AddData(i, sortingData2);
                }
                a_GridBuilder.ReMakeTable(this, false);
            }

            // Scroll
            UIScrollView uiSV = a_GO.GetComponentInParent<UIScrollView>();
            if (uiSV != null)
                uiSV.ResetPosition();
        }
    }

    /// <summary>
    /// Rebuilds the reusable-cell rank list from mRankList, one item per rank keyed by its index;
    /// UpdateTab calls it each time the rank tab is shown.
    /// </summary>
    public void UpdateScrollList() 
    {
        // The method returns quietly if the grid object or its UIReuseGrid component is missing.
        GameObject gridTF = this.GetGameObject("g22_1_2_1_2_0_2_0_Grid");
        if (gridTF == null)
            return;

        UIReuseGrid uiReGrid = gridTF.GetComponent<UIReuseGrid>();
        if (uiReGrid == null)
            return;

        // The reuse grid is initialised once, the first time it is needed, before any items are
        // added.
        if (uiReGrid.IsInit() == false)
            uiReGrid.InitData(null);

        // The old items are cleared and all new ones are added first, and UpdateAllCellData then
        // refreshes every cell in one pass.
        uiReGrid.ClearItem(false);
        int count = mRankList.Count;
        for (int i = 0; i < count; i++)
        {
            UIReuseContentsData UIData = new UIReuseContentsData();
            UIData.SetKeyValue(i);
            uiReGrid.AddItem(UIData, false);
        }

        uiReGrid.UpdateAllCellData();

        // The scroll view returns to the top so a newly selected dungeon's list starts at rank 1.
        UIReuseScrollView uiSV = uiReGrid.GetComponentInParent<UIReuseScrollView>();
        if (uiSV)
            uiSV.ResetPosition();
    }

    // 반드시 Grid element들에게 아이템 데이타가 채워진 이후에 호출한다.
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        // The base handler runs first, then this screen reacts only to dungeon grid toggles.
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (a_go != null)
        {
            //Group2
            UIToggle toggle = a_go.GetComponent<UIToggle>();
            // Only a toggle in group 2 that has just turned on counts; the turn-off event of the
            // previously selected entry arrives too and is ignored.
            if (toggle != null &&
                toggle.value == true &&
                toggle.group == 2)
            {
                UIContents contents = GetUIContents(toggle.name);
                if (contents != null)
                {
                    // The UIContents named after the toggle holds the dungeon ID that
                    // UpdateGridControls stored as the entry's key value.
                    mSelectDunID = contents.GetKeyValue();
                    if (mSelectDunID > 0)
                    {
                        // The dungeon's nation ID selects every TroopsPosition row whose TPOS_NAT
                        // column equals it, and that list replaces mSubList for the leader,
                        // subordinate and battle code.
                        long natID  = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_NAT_ID", mSelectDunID);
                        mSubList    = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", natID.ToString());

                        // Rank
                        mRankList   = CSRankManager.Instance.GetPDunWeekRkList(mSelectDunID);
                        if (mRankList.Count > 0)
                        {
                            mFirstAID = mRankList[0];
                        }

                        // Redraws the "my rank" label from the new mRankList, then UpdateTab
                        // redraws the visible tab.
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g22_1_2_1_0_3_Label");
                        UpdateTab();
                    }
                }
            }
        }
    }

    //=========================================
    // Button
    //=========================================
    void OnClickCommanderFrame(GameObject go)
    {
        // The frame's UIContents key is passed as the value of the g22_2 popup, and that popup is
        // closed again when the rank tab opens or deleted when this screen is destroyed.
        UIContents contents = go.GetComponent<UIContents>();
        long aid            = contents.GetKeyValue();

        mSelectTroops       = aid;
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g22_2", 0, mSelectTroops, false);
    }

    void OnClick_g22_1_2_2_0_ChangeBtn()
    {
        // Opens g3_1, puts it in NONE mode, loads the dungeon squad and that squad's current
        // leader, then switches it to SQUAD mode; the squad and leader are loaded before the squad
        // window opens.
        UIManager2 mng = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);

        if (mng != null)
        {
            ((CSG3_1)mng).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);

            // 부대 수정
            long squadID        = (long)SquadFormationBasePage.TYPE.DUNGEON;
            // The leader TID comes from the player's current nation, for the dungeon squad type.
            long leaderTID      = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetCurrentSquadTID(squadID);
            ((CSG3_1)mng).OnUpdateUI(squadID, leaderTID);

            ((CSG3_1)mng).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
        }
    }

    void OnClickEnterDungeon()
    {
        // Nothing happens until a dungeon is selected.
        if (mSelectDunID > 0)
        {
            // DUNGEON_PLAY_CNT holds the remaining plays; at zero or below the count-over message
            // is shown and no checks run.
            long playCount = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)LanvoTra.PlayerData.MyInfoPlayer.Type.DUNGEON_PLAY_CNT);
            if (CSUtils.IsDebug())
            {
                Debug.LogError("Dungeon Remain Count : " + playCount);
            }
            if (playCount > 0)
            {
                // The squad check must pass before OnCheckSquadFormationStateConfirm tests the
                // level range and starts the battle.
                if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState((long)SquadFormationBasePage.TYPE.DUNGEON) == true)
                {
                    OnCheckSquadFormationStateConfirm();
                }
            }
            else
            {
                MsgSystem2.Instance.OnMessage("SYS_DUNGEON_COUNT_OVER", 0, 100);
            }
        }
    }

    void OnClickUserInfo(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        long keyValue       = contents.GetKeyValue();

        // keyValue is the row index, so rank row 0 looks up the AID of rank 1; the request for
        // that user's info is sent to the server connector.
        long aid            = mRankList[(int)keyValue];
        
        CSGameConnector.Instance.RequestScoutUserInfo(aid);
    }

    void OnChangeTab(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null)
            {
                // Only the toggle that turns on changes the tab; switching tabs also fires the
                // other toggle's turn-off, which is ignored.
                if (toggle.value == true)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log(a_Param + "tab");
                    }
                    mCurrTab = a_Param;
                    UpdateTab(); 
                }
            }
        }
    }

    //=========================================
    // Top UI
    //=========================================
    string Onxxx_g22_1_1_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        long            gold    = CSPlayer.Instance.GetMyGold();
        // N0 adds group separators and no decimals, for example 1234567 becomes "1,234,567" in a
        // culture that uses commas.
        return string.Format("{0:N0}", gold);
    }

    string Onxxx_g22_1_1_2_0_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        long            silver  = CSPlayer.Instance.GetMySilver();
        return string.Format("{0:N0}", silver);
    }

    string Onxxx_g22_1_1_2_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSPlayer.Instance.GetString_AllOrder();
    }

    string Onxxx_g22_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;      

        return CSUtils.GetLocalString("CSG22_1__1");
    }

    //=========================================
    // Tab Change
    //=========================================
    string Onxxx_g22_1_2_1_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__2");
    }

    string Onxxx_g22_1_2_1_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__3");
    }

    string Onxxx_g22_1_2_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__4");
    }

    string Onxxx_g22_1_2_1_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Shows the player's rank for the selected dungeon, or nothing when no dungeon is
        // selected.
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (mSelectDunID > 0)
        {
            // Linear search for the player's AID; a match at index 2 gives "3" followed by the
            // localized suffix, and no match gives the out-of-rank string.
            for (int i = 0; i < mRankList.Count; i++)
            {
                if (mRankList[i] == CSPlayer.Instance.GetMyAID())
                {
                    result = (i + 1) + CSUtils.GetLocalString("CSG22_1__5");
                    return result;
                }
            }
            result = CSUtils.GetLocalString("CSG22_1__6");          // 순위 밖
        }
        return result;
    }

    //=========================================
    // Info
    //=========================================
    string Onxxx_g22_1_2_0_1_0_0_0_0_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Dungeon grid entry handlers below receive the entry's dungeon ID as keyValue.
        resultType      = ScriptNameType.None;

        string result   = string.Empty;

        // The sprite is set on the control's parent, chosen by whether the dungeon is unlocked;
        // when keyValue is zero the sprite is left as it is.
        GameObject fgGO = cgo.transform.parent.gameObject;
        if (keyValue > 0)
        {
            bool lockState          = DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (lockState == true)
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(fgGO, "PrivateDun_1064");                
            } 
            else
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(fgGO, "PrivateDun_1088");
            }
        }
        return result;
    }

    string Onxxx_g22_1_2_0_1_0_0_1_0_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.ImageName;

        string result   = string.Empty;
        if (keyValue > 0)
        {
            // The portrait is found through dungeon to required troop position to general
            // commander, and unlike the name and level it is shown for locked dungeons too.
            long leaderTroopsTID    = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", keyValue);
            long leaderTID          = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", leaderTroopsTID);
            if (leaderTID > 0)
            {
                result              = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", leaderTID);
            }
        }

        return result;
    }

    string Onxxx_g22_1_2_0_1_0_0_1_1_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.ImageName;

        string result   = string.Empty;
        if (keyValue > 0)
        {
            bool lockState          = DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (lockState == false)
            {
                // The lock overlay image is returned only for a locked dungeon, and unlocked ones
                // get an empty name.
                result              = CSReadOnly.DEF_NAME_UI_1272;
            }
        }

        return result;
    }

    string Onxxx_g22_1_2_0_1_0_0_2_DunName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        // Locked dungeons show no name; they show the lock tip instead.
        if (keyValue > 0 && DungeonManager.Instance.CheckUnlockDungeon(keyValue))
        {
            result      = CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", keyValue);
        }

        return result;
    }

    string Onxxx_g22_1_2_0_1_0_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        if (keyValue > 0 && DungeonManager.Instance.CheckUnlockDungeon(keyValue))
        {
            // 지휘관 이름
            long troopTID       = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", keyValue);
            long commanderTID   = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", troopTID);
            if (commanderTID > 0)
            {
                result          = CSCMDBasicInfo.Instance.GetCMDName_BYTID(commanderTID);
            }
        }

        return result;
    }

    string Onxxx_g22_1_2_0_1_0_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        if (keyValue > 0 && DungeonManager.Instance.CheckUnlockDungeon(keyValue))
        {
            long minReqLv   = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MINREQ_LEVEL", keyValue);
            long maxReqLV   = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MAXREQ_LEVEL", keyValue);
            // Example output: "Lv. 20~30" for a dungeon whose required levels are 20 and 30.
            result          = "Lv. " + minReqLv + "~" + maxReqLV;
        }

        return result;
    }

    string Onxxx_g22_1_2_0_1_0_0_5_LockTip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        // Only locked dungeons get a tip: the nation of the required troop position and its mode
        // name fill slots {0} and {1} of the localized format.
        if (keyValue > 0 && !DungeonManager.Instance.CheckUnlockDungeon(keyValue))
        {
            long troopTID   = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", keyValue);
            long natTID     = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", troopTID);
            string natName  = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", natTID);
            string modeName = TSingleton<CSUtilManager>.Instance.GetNationMode(natTID);
            result          = CSUtils.GetLocalString("CSG22_1__7");
            result          = string.Format(result, natName, modeName);
        }

        return result;
    }

    /// <summary>
    /// The collider object is made opaque for a locked dungeon and fully transparent for an
    /// unlocked one, by sprite alpha only.
    /// </summary>
    string Onxxx_g22_1_2_0_1_0_0_6_LockCollider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.None;

        string result   = string.Empty;
        if (keyValue > 0)
        {
            bool lockState          = DungeonManager.Instance.CheckUnlockDungeon(keyValue);
            if (lockState == false)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);
            }
        }

        return result;
    }

    //=========================================
    // Info - Leader
    //=========================================
    string Onxxx_g22_1_2_1_1_0_0_1_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // The leader panel ignores keyValue and takes the last entry of mSubList as the leader's
        // troop position, or stays empty when the list is empty.
        resultType      = ScriptNameType.ImageName;

        string result   = string.Empty;

        int listCount   = mSubList.Count;
        if (listCount > 0)
        {
            long troopTID       = mSubList[listCount - 1];          // 지휘관
            long commanderTID   = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", troopTID);
            if (commanderTID > 0)
            {
                result          = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", commanderTID);
            }
        }

        return result;
    }

    string Onxxx_g22_1_2_1_1_0_0_2_DunName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        // KeyVar here is mSelectDunID, sent by UpdateLeaderTroopsInfo to the leader subtree.
        if (KeyVar > 0)
        {
            result      = CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", KeyVar);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_1_0_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        int listCount   = mSubList.Count;
        if (listCount > 0)
        {
            long troopTID   = mSubList[listCount - 1];                     // 지휘관
            long commanderTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", troopTID);
            if (commanderTID > 0)
            {
                result = CSCMDBasicInfo.Instance.GetCMDName_BYTID(commanderTID);
            }
        }

        return result;
    }

    string Onxxx_g22_1_2_1_1_0_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        int listCount   = mSubList.Count;
        if (listCount > 0)
        {
            long troopTID   = mSubList[listCount - 1];
            // The level is the TPOS_LV text of the leader's troop position, prefixed with "Lv. ".
            result          = "Lv. " + CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_LV", troopTID);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_1_0_0_5_Dialogue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        // The dialogue follows the dungeon's required troop position to its commander, then that
        // commander's CMD_INTRO ID to the intro text.
        if (KeyVar > 0)
        {
            long troopTID       = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", KeyVar);
            long commanderTID   = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", troopTID);
            if (commanderTID > 0)
            {
                long intro      = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_INTRO", commanderTID);
                result          = CSVDataParser.Instance.GetKoreanName("CommanderIntro", "CMD_INTRO_DIALOGUE_TXT", intro);
            }
        }

        return result;
    }

    /// <summary>
    /// Sends the dungeon ID as KeyVar and the leader troop ID as keyValue to every handler under
    /// the leader panel; an empty mSubList sends 0, which blanks the portrait-free handlers.
    /// </summary>
    void UpdateLeaderTroopsInfo()
    {
        long subKeyValue    = 0;
        int listCount       = mSubList.Count;
        if (listCount > 0)
        {
            subKeyValue     = mSubList[listCount - 1];
        }
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, mSelectDunID, subKeyValue, "g22_1_2_1_1_0_0_Leader");
    }

    //=========================================
    // Info - Subordinate
    //=========================================
    string Onxxx_g22_1_2_1_1_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__10");           // 임무 부대원
    }

    /// <summary>
    /// Registers handlers for each child named with "Sub" under the subordinate container, binding
    /// grandchildren by name; the tests run in order, so a name with both "Portrait" and "Name"
    /// gets the portrait handler.
    /// </summary>
    void RegisterSubHandler()
    {
        Transform subsTF = GetUIGameObject("g22_1_2_1_1_0_1_SubCommanders");
        if (subsTF == null)
            return;

        int count = subsTF.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform subTF         = subsTF.GetChild(i);
            if (subTF.name.Contains("Sub"))
            {
                int scount          = subTF.childCount;
                for (int j = 0; j < scount; j++)
                {
                    Transform zetomTF   = subTF.GetChild(j);
                    if (zetomTF.name.Contains("Portrait"))
                        SpecialControlHandler.Add(zetomTF.name, Onxxx_SubPortrait);
                    else if (zetomTF.name.Contains("Name"))
                        SpecialControlHandler.Add(zetomTF.name, Onxxx_SubName);
                    else if (zetomTF.name.Contains("Level"))
                        SpecialControlHandler.Add(zetomTF.name, Onxxx_SubLevel);
                }
            }
        }
    }

    /// <summary>
    /// Sends each subordinate slot a troop ID from mSubList by slot index, or 0 to blank it.
    /// </summary>
    void UpdateSubTroopsInfo()
    {
        Transform subsTF = GetUIGameObject("g22_1_2_1_1_0_1_SubCommanders");
        if (subsTF == null)
            return;

        int subCount    = mSubList.Count;
        int count       = subsTF.childCount;
        // Traces: 5 slots and 3 troops give min 3, which drops to 2, so slots 0–2 are filled and
        // slots 3–4 get 0; 5 slots and 7 troops give 5, which stays 5, so every slot is filled; 0
        // troops give -1, so no slot is filled.
        int ucount      = Mathf.Min(subCount, count);
        if (ucount < count)
            ucount--;
        for (int i = 0; i < count; i++)
        {
            long subKeyValue    = 0;
            Transform subTF     = subsTF.GetChild(i);
            if (i <= ucount)
            {
                subKeyValue     = mSubList[i];
            }
            // The slot's own object name is the target of the message, and the troop ID arrives as
            // keyValue in Onxxx_SubPortrait, Onxxx_SubName and Onxxx_SubLevel.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, subKeyValue, subTF.name);
        }
    }

    //=========================================
    // Record
    //=========================================
    string Onxxx_g22_1_2_1_1_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__11");           // 기록
    }

    string Onxxx_g22_1_2_1_1_1_0_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__12");           // 주간기록
    }

    string Onxxx_g22_1_2_1_1_1_0_2_FirstRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        // A new DateTime is tick zero, so adding the seconds and formatting mm:ss.ff shows
        // minutes, seconds and hundredths; 83450 ms gives "01:23.45", and any hours are dropped.
        double time     = 0;
        DateTime cTime  = new DateTime();
        // The time of the weekly first-place player, read through mFirstAID; with no entry it
        // shows "00:00.00".
        if (mFirstAID > 0)
        {
            // 주간1위 user의 time을 획득
            CSRankManager.PDunWeekRank_INFO weekInfo = CSRankManager.Instance.GetPDunWeekRank(mFirstAID, mSelectDunID);
            if (weekInfo != null)
                time = weekInfo.Time / 1000.0f;
        }

        cTime = cTime.AddSeconds(time);
        result = String.Format("{0:mm:ss.ff}", cTime);

        return result;
    }

    string Onxxx_g22_1_2_1_1_1_0_5_MyRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        double time = 0;
        DateTime cTime = new DateTime();
        // The player's weekly best for the dungeon, WeekBest in milliseconds, formatted the same
        // way as the first-place time.
        if (mSelectDunID > 0)
        {
            // Dungeon의 최고 기록
            CSRankManager.PDunRank_INFO pDunInfo = CSRankManager.Instance.GetPDunRank(mSelectDunID);
            if (pDunInfo != null)
                time = pDunInfo.WeekBest / 1000.0f;
        }

        cTime = cTime.AddSeconds(time);
        result = String.Format("{0:mm:ss.ff}", cTime);

        return result;
    }

    void UpdateRecordUI()
    {
        // Redraws every handler in the record block of the info tab.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_2_1_1_1_0_Record");
    }

    string Onxxx_g22_1_2_1_1_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__13");           // 보상획득조건
    }

    string Onxxx_g22_1_2_1_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__14");           // 본인보다 주간기록 1위 사용자보다 빠른 경우
    }

    string Onxxx_g22_1_2_1_1_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__15");           // 보상
    }

    //=========================================
    // Sub Reward
    //=========================================
    void RegisterSubRewardHandler()
    {
        // Registers the drop-reward slot handlers for every child of the reward grid, whatever its
        // name, binding grandchildren by "Icon", "Count" and "BG" in that order.
        Transform rewardTF = GetUIGameObject("g22_1_2_1_1_1_1_2_Grid");
        if (rewardTF == null)
            return;

        int count = rewardTF.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform subTF         = rewardTF.GetChild(i);
            int scount              = subTF.childCount;
            for (int j = 0; j < scount; j++)
            {
                Transform zetomTF   = subTF.GetChild(j);
                if (zetomTF.name.Contains("Icon"))
                    SpecialControlHandler.Add(zetomTF.name, Onxxx_SubRewardIcon);
                else if (zetomTF.name.Contains("Count"))
                    SpecialControlHandler.Add(zetomTF.name, Onxxx_SubRewardCount);
                else if (zetomTF.name.Contains("BG"))
                    SpecialControlHandler.Add(zetomTF.name, Onxxx_SubRewardBG);
            }
        }
    }

    /// <summary>
    /// Each reward slot receives its child index as keyValue: slot 0 is the silver drop, and slot n
    /// above 0 reads the DG_DROPITEM_n columns.
    /// </summary>
    void UpdateSubRewardUI()
    {
        Transform rewardTF      = GetUIGameObject("g22_1_2_1_1_1_1_2_Grid");
        if (rewardTF == null)
            return;

        int count               = rewardTF.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform subTF     = rewardTF.GetChild(i);
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, i, subTF.name);
        }
    }

    /// <summary>
    /// Fixed silver reward background: when a dungeon is selected, any earlier tooltip events on
    /// the object are removed and a press/release pair with key 0 is added.
    /// </summary>
    string Onxxx_g22_1_2_1_1_1_2_2_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.ImageName;

        string result   = string.Empty;
        if (mSelectDunID > 0)
        {
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
            // Key 0 makes OnPressSelectUI open nothing for silver, while the release still closes
            // any open item popup.
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(0, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }

        // The background sprite is returned whether or not a dungeon is selected.
        result          = CSReadOnly.DEF_NAME_UI_1061;

        return result;
    }

    string Onxxx_g22_1_2_1_1_1_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (mSelectDunID > 0)
        {
            result = "UI_1011";         // Silver 아이콘
        }

        return result;
    }

    string Onxxx_g22_1_2_1_1_1_2_2_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (mSelectDunID > 0)
        {
            string dropSilver           = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_RETURN_SILVER", mSelectDunID);
            result                      = dropSilver;
        }

        return result;
    }

    string Onxxx_g22_1_2_1_1_1_2_3_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.ImageName;

        string result   = string.Empty;
        if (mSelectDunID > 0)
        {
            // The first-clear item ID becomes the tooltip key, so pressing this slot opens the
            // s4_6 popup for that item.
            long firstKey = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", mSelectDunID);

            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(firstKey, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(firstKey, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }

        result          = CSReadOnly.DEF_NAME_UI_1061;

        return result;
    }

    string Onxxx_g22_1_2_1_1_1_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (mSelectDunID > 0)
        {
            long firstKey   = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", mSelectDunID);
            // The first-clear icon is the ITEM_ICON of the DG_RETURN_ITEM entry.
            result          = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", firstKey);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_1_1_2_3_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (mSelectDunID > 0)
        {
            string firstCount   = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_RETURN_ITEM_COUNT", mSelectDunID);
            result              = firstCount;
        }

        return result;
    }

    void UpdateFixedRewardUI()
    {
        // Redraws the fixed reward block (silver and first-clear item) of the info tab.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_2_1_1_1_2_Reward");
    }

    //=========================================
    // Grid - Rank
    //=========================================
    string Onxxx_g22_1_2_1_2_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__17");           // 순위
    }

    string Onxxx_g22_1_2_1_2_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__18");           // 전투력
    }

    string Onxxx_g22_1_2_1_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__19");           // 사용자명
    }

    string Onxxx_g22_1_2_1_2_0_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__20");           // 레벨
    }

    string Onxxx_g22_1_2_1_2_0_0_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__21");           // 주간 최고기록
    }

    /// <summary>
    /// Rank row handlers below receive the row index as keyValue, the same index used for
    /// mRankList.
    /// </summary>
    string Onxxx_g22_1_2_1_2_0_2_0_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.ImageName;

        string result = string.Empty;
        // The index is shifted to a 1-based rank so even ranks get the alternate background: index
        // 1 becomes 2 and gets the sprite, index 0 becomes 1 and gets none.
        keyValue++;
        if (keyValue > 0 && (keyValue % 2) == 0)
        {
            result = "PrivateDun_1063";
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_0_2_0_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (mSelectDunID > 0 && mRankList.Count > 0)
        {
            // Rank text is index + 1 with the localized suffix, wrapped in the colour tag for the
            // row's player, and the label's outline is set the same way.
            result      = (keyValue + 1) + CSUtils.GetLocalString("CSG22_1__22");       // 위
            result      = SetLabelColor(mRankList[(int)keyValue], result);
            SetLabelEffect(cgo, mRankList[(int)keyValue]);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_0_2_0_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (mSelectDunID > 0 && mRankList.Count > 0)
        {
            long aid                            = mRankList[(int)keyValue];
            CSRankManager.PDunWeekRank_INFO pDunInfo  = CSRankManager.Instance.GetPDunWeekRank(aid, mSelectDunID);

            // The name comes from CSUsersInfo by AID and gets the same colour and outline rules as
            // the rank.
            result                              = CSUsersInfo.Instance.GetPlayerName(aid);
            result                              = SetLabelColor(aid, result);
            SetLabelEffect(cgo, aid);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_0_2_0_0_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (mSelectDunID > 0 && mRankList.Count > 0)
        {
            long aid                            = mRankList[(int)keyValue];
            CSRankManager.PDunWeekRank_INFO pDunInfo  = CSRankManager.Instance.GetPDunWeekRank(aid, mSelectDunID);

            // The level comes from the player's weekly rank record for this dungeon.
            result                              += pDunInfo.Level;
            result                              = SetLabelColor(aid, result);
            SetLabelEffect(cgo, aid);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_0_2_0_0_4_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        double time     = 0;
        DateTime cTime  = new DateTime();
        if (mSelectDunID > 0 && mRankList.Count > 0)
        {
            long aid                            = mRankList[(int)keyValue];
            CSRankManager.PDunWeekRank_INFO pDunInfo  = CSRankManager.Instance.GetPDunWeekRank(aid, mSelectDunID);
            // The weekly clear time is converted from milliseconds and formatted as mm:ss.ff, like
            // the record labels.
            if (pDunInfo != null)
                time                            = pDunInfo.Time / 1000.0f;

            cTime                               = cTime.AddSeconds(time);
            result                              = String.Format("{0:mm:ss.ff}", cTime);

            result                              = SetLabelColor(aid, result);
            SetLabelEffect(cgo, aid);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_0_2_0_0_5_InfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.None;

        string result   = string.Empty;
        if (mSelectDunID > 0 && mRankList.Count > 0)
        {
            long aid = mRankList[(int)keyValue];
            if (aid > 0)
            {
                // The info button is made invisible on the player's own row, by widget alpha only,
                // and shown on all other rows.
                if (aid == CSPlayer.Instance.GetMyAID())
                {
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
                }
            }
        }
        return result;
    }

    //=========================================
    // Grid - My Rank Info
    //=========================================
    string Onxxx_g22_1_2_1_2_1_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__23");       // 나의 주간 최고기록
    }

    string Onxxx_g22_1_2_1_2_1_0_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__24");       // 주간 기록 1위
    }

    string Onxxx_g22_1_2_1_2_1_0_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__25");       // 전용던전 최고기록
    }

    string Onxxx_g22_1_2_1_2_1_0_6_MyBestRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        double time     = 0;
        DateTime cTime  = new DateTime();
        // All-time best (Best) for the dungeon, while the MyRecord label below shows the weekly
        // best (WeekBest).
        if (mSelectDunID > 0)
        {
            CSRankManager.PDunRank_INFO pDunInfo = CSRankManager.Instance.GetPDunRank(mSelectDunID);
            if (pDunInfo != null)
                time = pDunInfo.Best / 1000.0f;
        }
        cTime = cTime.AddSeconds(time);
        result = String.Format("{0:mm:ss.ff}", cTime);

        return result;
    }

    string Onxxx_g22_1_2_1_2_1_0_7_FirstRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        double time     = 0;
        DateTime cTime  = new DateTime();
        if (mSelectDunID > 0 && mRankList.Count > 0)
        {
            // The first-place time here reads index 0 of mRankList directly rather than mFirstAID.
            long aid = mRankList[0];
            CSRankManager.PDunWeekRank_INFO weekInfo = CSRankManager.Instance.GetPDunWeekRank(aid, mSelectDunID);
            if (weekInfo != null)
                time = weekInfo.Time / 1000.0f;
        }
        cTime = cTime.AddSeconds(time);
        result = String.Format("{0:mm:ss.ff}", cTime);

        return result;
    }

    string Onxxx_g22_1_2_1_2_1_0_8_MyRecord(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        double time = 0;
        DateTime cTime = new DateTime();
        if (mSelectDunID > 0)
        {
            CSRankManager.PDunRank_INFO pDunInfo = CSRankManager.Instance.GetPDunRank(mSelectDunID);
            if (pDunInfo != null)
                time = pDunInfo.WeekBest / 1000.0f;
        }
        cTime = cTime.AddSeconds(time);
        result = String.Format("{0:mm:ss.ff}", cTime);

        return result;
    }

    string Onxxx_g22_1_2_1_2_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__26");       // 보상
    }

    string Onxxx_g22_1_2_1_2_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result = string.Empty;
        if (mSelectDunID > 0)
        {
            // The boss level shown is the dungeon's maximum required level appended to the
            // localized prefix.
            long maxLv = CSVDataParser.Instance.GetIntData("Dungeon", "DG_MAXREQ_LEVEL", mSelectDunID);
            result = CSUtils.GetLocalString("CSG22_1__27") + maxLv;                     // 보스레벨
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_1_1_2_HighReward(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (mSelectDunID > 0)
        {
            // High and middle tier amounts are the DG_RETURN_IRON_1 and _2 values followed by the
            // iron currency name.
            long t1 = CSVDataParser.Instance.GetIntData("Dungeon", "DG_RETURN_IRON_1", mSelectDunID);
            result = CSUtils.GetLocalString("CSG22_1__28") + t1 + TSingleton<CSUIManagerUtils>.Instance.GetMoneyName(MoneyType.IRON);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_1_1_3_MiddleReward(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (mSelectDunID > 0)
        {
            long t2 = CSVDataParser.Instance.GetIntData("Dungeon", "DG_RETURN_IRON_2", mSelectDunID);
            result = CSUtils.GetLocalString("CSG22_1__29") + t2 + TSingleton<CSUIManagerUtils>.Instance.GetMoneyName(MoneyType.IRON);
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__30");       // 남은시간
    }

    string Onxxx_g22_1_2_1_2_1_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Records the remain-time label and its parent progress bar, then restarts the countdown
        // coroutine; it returns no text because the coroutine writes the label.
        resultType      = ScriptNameType.None;

        string result = string.Empty;
        UIProgressBar uiPB = cgo.GetComponentInParent<UIProgressBar>();
        if (uiPB != null)
        {
            mRemainProgress = uiPB;
        }
        UILabel uiL = cgo.GetComponent<UILabel>();
        if (uiL != null)
        {
            mRemainLabel = uiL;
        }
        if (uiPB && uiL)
        {
            // Stopping by name before starting keeps a single countdown running each time the rank
            // tab redraws; the string form of StopCoroutine stops only coroutines started with the
            // string form, which is how it is started here.
            StopCoroutine("UpdateRemainTime");
            StartCoroutine("UpdateRemainTime");
        }

        return result;
    }

    string Onxxx_g22_1_2_1_2_1_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__31");       // 초기화
    }

    /// <summary>
    /// Counts down to the ranking reset: while time remains it writes the remaining-time text and
    /// the fraction of DEF_RANKING_RESET_TIME to the cached label and bar, every half second.
    /// </summary>
    IEnumerator UpdateRemainTime()
    {
        long time = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)MyInfoPlayer.Type.RANKING_RESET_TIME);
        while (TSingleton<CSTimeManager>.Instance.IsRestTime(time))
        {
            mRemainLabel.text = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(time);

            float fValue = TSingleton<CSTimeManager>.Instance.GetRestTimeRate(time, CSReadOnly.DEF_RANKING_RESET_TIME);
            mRemainProgress.value = fValue;
            
            // The reset time is read again on each pass, so a new value from player data takes
            // effect on the next tick.
            time = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)MyInfoPlayer.Type.RANKING_RESET_TIME);

            yield return new WaitForSeconds(0.5f);
        }
    }

    //=========================================
    // Start Battle
    //=========================================
    string Onxxx_g22_1_2_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__32");           // 난이도
    }

    string Onxxx_g22_1_2_2_1_EnterBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.None;

        // The gold cost object is shown only when no plays remain (count zero or below); it
        // returns null because the handler changes the object directly.
        if (mSelectDunID > 0)
        {
            GameObject goldGO   = GetGameObject("g22_1_2_2_1_2_Gold");

            long playCount      = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)LanvoTra.PlayerData.MyInfoPlayer.Type.DUNGEON_PLAY_CNT);
            if (playCount <= 0)
            {
                goldGO.SetActive(true);
            } 
            else
            {
                goldGO.SetActive(false);
            }
        }

        return null;
    }

    string Onxxx_g22_1_2_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG22_1__33");           // 전투하기
    }

    string Onxxx_g22_1_2_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        System.Text.StringBuilder info = new System.Text.StringBuilder();
        if (mSelectDunID > 0)
        {
            // Shows remaining plays against a fixed 3, for example "2/3" wrapped in the default
            // colour codes; at zero plays it shows nothing.
            long curPlayCnt     = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(0, (long)LanvoTra.PlayerData.MyInfoPlayer.Type.DUNGEON_PLAY_CNT);
            long playCnt        = 3;
            if (curPlayCnt > 0)
            {
                info.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                info.Append(string.Format("{0}/{1}", curPlayCnt, playCnt));
                info.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
        }

        return info.ToString();
    }

    string Onxxx_g22_1_2_2_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;

        result          = "100";                // 소모 은화 100 고정
        return result;
    }

    //=========================================
    // main slot
    //=========================================
    string Onxxx_SubPortrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.ImageName;

        string result   = string.Empty;
        // Slot handlers get 0 for empty slots and then return empty text, which clears the slot.
        if (keyValue > 0)
        {
            // keyValue는 Troops의 ID이다.
            long commanderTID   = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);
            if (commanderTID > 0)
            {
                result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", commanderTID);
            }
        }

        return result;
    }

    string Onxxx_SubName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (keyValue > 0)
        {
            // keyValue는 Troops의 ID이다.
            long commanderTID   = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);
            if (commanderTID > 0)
            {
                result = CSCMDBasicInfo.Instance.GetCMDName_BYTID(commanderTID);
            }
        }

        return result;
    }

    string Onxxx_SubLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (keyValue > 0)
        {
            result     = "Lv. " + CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_LV", keyValue);
        }

        return result;
    }

    //=========================================
    // reward slot
    //=========================================
    string Onxxx_SubRewardBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.ImageName;

        string result   = string.Empty;
        // keyValue is the slot index from UpdateSubRewardUI; the item ID is read from column
        // DG_DROPITEM_{index}, and negative IDs become 0 so a press opens no popup.
        if (mSelectDunID > 0 && keyValue >= 0)
        {
            string strKey   = "DG_DROPITEM_" + keyValue;
            long offerID    = CSVDataParser.Instance.GetCSVIntData("Dungeon", strKey, mSelectDunID);
            offerID         = (offerID < 0) ? 0 : offerID;

            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(offerID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(offerID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }

        result          = CSReadOnly.DEF_NAME_UI_1061;

        return result;
    }

    string Onxxx_SubRewardIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.ImageName;

        string result   = string.Empty;
        if (mSelectDunID > 0)
        {
            // Slot 0 always shows the silver icon; slots above 0 show the icon of their drop item.
            if (keyValue == 0)          // silver
            {
                result      = "UI_1011";
            }
            else if (keyValue > 0)     // Item
            {
                string strKey   = "DG_DROPITEM_" + keyValue;
                long offerID    = CSVDataParser.Instance.GetCSVIntData("Dungeon", strKey, mSelectDunID);
                result          = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", offerID);
            }
        }

        return result;
    }

    string Onxxx_SubRewardCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType      = ScriptNameType.StringName;

        string result   = string.Empty;
        if (mSelectDunID > 0)
        {
            if (keyValue == 0)          // silver
            {
                string dropSilverCount  = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_DROP_SILVER", mSelectDunID);
                result                  = dropSilverCount;
                // The whole slot (the control's parent) is hidden when the count text is exactly
                // "0" and shown for any other text, so slots without a drop disappear.
                if (dropSilverCount == "0")
                {
                    cgo.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    cgo.transform.parent.gameObject.SetActive(true);
                }
            }
            else if (keyValue > 0)     // Item
            {
                string strKey           = "DG_DROPITEM_COUNT_" + keyValue;
                string dropItemCount    = CSVDataParser.Instance.GetCSVData("Dungeon", strKey, mSelectDunID);
                result                  = dropItemCount;
                if (dropItemCount == "0")
                {
                    cgo.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    cgo.transform.parent.gameObject.SetActive(true);
                }
            }
        }

        return result;
    }

    //=========================================
    // Etc
    //=========================================
    void UpdateTab()
    {
        // Tab 1 shows the info root and redraws the leader, subordinates, records, drop rewards,
        // fixed rewards and the enter button; any value other than 1 or 2 changes nothing.
        if (mCurrTab == 1)
        {
            mRankUI.SetActive(false);
            mInfoUI.SetActive(true);

            UpdateLeaderTroopsInfo();
            UpdateSubTroopsInfo();
            UpdateRecordUI();
            UpdateSubRewardUI();
            UpdateFixedRewardUI();

            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_2_2_1_EnterBtn");
        }
        else if (mCurrTab == 2)
        {
            // Switching to the rank tab closes the commander popup first if it is open.
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g22_2"))
                TSingleton<UIPrefabManager>.Instance.UIClose("g22_2");

            mInfoUI.SetActive(false);
            mRankUI.SetActive(true);

            // Redraws the whole rank subtree, which also restarts the countdown, then rebuilds the
            // list.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g22_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g22_1_2_1_2_Rank");

            UpdateScrollList();
        }
    }

    /// <summary>
    /// Wraps text in an NGUI colour tag chosen by relation to the player: the own-row tag for the
    /// player; the black tag for everyone else when the player has no guild; the same-guild tag for
    /// guildmates; and no opening tag for other players when the player is in a guild.
    /// </summary>
    string SetLabelColor(long keyValue, string text)
    {
        string color = string.Empty;
        if (CSPlayer.Instance.GetMyAID() == keyValue)
        {
            color += "[14DD22FF]";
        }
        else
        {
            long myGuild        = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
            long otherGuild     = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);
            if (myGuild == 0)
            {
                color           = color + "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
            }
            else
            {
                if (myGuild == otherGuild)
                {
                    color += "[4BDBD9FF]";
                }
            }
        }
        // The closing "[-]" is added in every case, including when no opening tag was added.
        color += text;
            color += "[-]";

        return color;
    }

    /// <summary>
    /// Outlines the label for the player's own row and for guildmates, with guild ID 0 counting as
    /// no guild; every other row is reset to no effect, since rows are reused.
    /// </summary>
    void SetLabelEffect(GameObject labelObj, long keyValue)
    {
        bool bEffect    = false;
        if (CSPlayer.Instance.GetMyAID() == keyValue)
        {
            bEffect = true;
        }
        else
        {
            long myGuild        = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
            long otherGuild     = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);
            if (myGuild != 0 && myGuild == otherGuild)
            {
                bEffect = true;
            }
        }

        UILabel nameLabel = labelObj.GetComponent<UILabel>();
        if (nameLabel)
        {
            if (bEffect)
            {
                nameLabel.effectStyle = UILabel.Effect.Outline;
            }
            else
            {
                nameLabel.effectStyle = UILabel.Effect.None;
            }
        }
    }

    /// <summary>
    /// Tooltip press: a positive key is an item ID and opens the s4_6 popup for it; key 0 (silver)
    /// opens nothing.
    /// </summary>
    void OnPressSelectUI(GameObject a_GO, long keyValue)
    {
        if (mSelectDunID > 0)
        {
            if (keyValue > 0)
            {
                // item
                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, keyValue);
            }
        }
    }

    /// <summary>
    /// Tooltip release closes any of the three popups that is open, whichever one the press opened.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4"))
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1"))
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
    }

    /// <summary>
    /// Public entry into battle: it needs a selected dungeon and at least one troop position, then
    /// runs the same squad check as the enter button but does not check the remaining play count.
    /// </summary>
    public void EnterBattle()
    {
        if (mSelectDunID <= 0 ||
            mSubList.Count <= 0)
            return;

        if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState((long)SquadFormationBasePage.TYPE.DUNGEON) == true)
        {
            OnCheckSquadFormationStateConfirm();
        }
    }

    public void OnCheckSquadFormationStateConfirm()
    {
        // 입장 레벨체크
        long minReqLv   = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MINREQ_LEVEL", mSelectDunID);
        long maxReqLV   = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MAXREQ_LEVEL", mSelectDunID);
        long playerLv   = CSUsersInfo.Instance.GetPlayerLevel(0);
        // Clamping to the level range leaves the level unchanged only inside it; with a range of
        // 20–30, level 35 clamps to 30, so the notice is shown with [20, 30].
        long checkLv    = Mathf.Clamp((int)playerLv, (int)minReqLv, (int)maxReqLV);
        if (playerLv == checkLv)
        {
            // 입장가능
            BattleStart();
        }
        else
        {
            // 입장불가
            List<long> list = new List<long>();
            list.Add(minReqLv);
            list.Add(maxReqLV);

            MsgSystem2.Instance.OnMessage("SYS_PDUN_AVAILABLE_NOTICE", 0, mSelectDunID, null, list);
        }
    }

    /// <summary>
    /// Sets up a continuous run with one phase per entry in mSubList, starting at phase 0, and
    /// sends the first troop position into the dungeon's nation scenario.
    /// </summary>
    public void BattleStart()
    {
        // 배틀 데이터 저장
        CSBattleObjectMgr.Instance.MaxPhase = mSubList.Count;       // 부대 Max 수
        CSBattleObjectMgr.Instance.CurrentPhase = 0;                // 부대 위상
        CSBattleObjectMgr.Instance.IsContinuous = true;             // 연속 배틀 체크
        CSBattleObjectMgr.Instance.DungeonTID = mSelectDunID;       // 전용 던전 작전 번호 저장
                                                                    // 출진
        long natTID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_NAT_ID", mSelectDunID);
        CSBattleObjectMgr.Instance.GoToWarOnScenario(natTID, mSubList[0]);
    }

    /// <summary>
    /// Redraws the dungeon grid, which selects a default dungeon through UpdateGridControls, then
    /// scrolls the grid toward the selected entry and sets the title and top HUD.
    /// </summary>
    public void InitUI()
    {
        /* 포탈 지도 스크롤 Update */
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g22_1", "g22_1_2_0_1_0_Grid");

        GameObject portalMapGO      = GetGameObject("g22_1_2_0_1_0_Grid");

        NGUIGridBuilder girdBuilder = portalMapGO.GetComponent<NGUIGridBuilder>();
        int index                   = 0;
        List<long> indexList        = girdBuilder.GetKeyList();

        int count                   = girdBuilder.GetChildCount();
        for (int i = 0; i < count; i++)
        {
            // Grid keys are walked in key-list order until the entry's dungeon ID matches
            // mSelectDunID; with no match, index stays 0.
            long keyValue   = girdBuilder.GetSortData_KeyValue((int)indexList[i]);
            if (keyValue == mSelectDunID)
            {
                index = (int)indexList[i];
                break;
            }
        }

        int indexRow, indexCol;
        girdBuilder.IndexToPoint(index, out indexRow, out indexCol);

        UIScrollView uiSV = girdBuilder.GetComponentInParent<UIScrollView>();
        if (uiSV != null)
        {
            // y
            int row             = count / girdBuilder.ColumnLimit;
            float amountY       = 0.0f;
            if (row > 1)
            {
                if (row > 3)
                {
                    amountY = (float)indexRow / (float)(row - 1);
                }
                else
                {
                    amountY = 0.0f;
                }
            }

            // 드래그한 위치로 이동
            uiSV.SetDragAmount(0, amountY, false);
        }

        // The title is set here, after the scroll, and the top HUD opens last with the default
        // layout.
        string title = CSUtils.GetLocalString("CSG22_1__1");            // 전용던전
        SetTitle(title);

        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }
}
