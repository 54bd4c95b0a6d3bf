/*
 * Drives a tabbed ranking and battle-log screen with six tables: own guild members, guild ranking,
 * player ranking, guild log, player log and a paged guild list. InitUIManager binds named controls
 * to renderer methods (each returns a string plus a ScriptNameType) and binds buttons and toggles
 * to click handlers. A tab toggle sets mCurrentTab and calls RefreshGrid, which shows that table's
 * column and list children and asks UIPrefabManager to rebuild the grid. UpdateGridControls then
 * fills the grid with one ID per row from the rank, guild and log managers. The renderers then
 * turn each row's keyValue and KeyVar back into labels, icons and button states. Plunder, revenge
 * and enter buttons block input and send a guild request through GuildManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// Screen controller built on CSHUDController; every renderer and click handler below is reached
/// through names registered in InitUIManager, InitButtonHandler and InitToggleHandler rather than
/// called directly.
/// </summary>
public class CSG1_34 : CSHUDController
{
    /// <summary>
    /// Each value is also the tab toggle's parameter in InitToggleHandler and the child index
    /// RefreshGrid uses under the column and list containers, so the order here must match the
    /// order of those children and of the g1_34_2_0_N_Tab toggles.
    /// </summary>
    public enum TableType
    {
        MyGuild = 0,
        GRank = 1,
        PRank = 2,
        GLog = 3,
        PLog = 4,
        GuildList = 5,
    };

    /// <summary>
    /// One guild member's sort key in GetMyGuildRankList: the member's AID with the two values read
    /// from that member's variables, ordered by Point first and Duty second.
    /// </summary>
    struct MemberRankInfo
    {
        public long UserID;
        public long Point;
        public long Duty;
    }

    /// <summary>
    /// Starts on PRank, which matches InitUI turning on tab toggle 2; TipLabel, the filter toggle,
    /// the filter caption and the reward-info button all read this field, so it must be set before
    /// any of them is refreshed.
    /// </summary>
    TableType mCurrentTab = TableType.PRank;
    /// <summary>
    /// When true the player ranking grid leaves out players whose guild ID equals the viewer's;
    /// kept separately from the log filter so switching tabs does not lose either setting.
    /// </summary>
    bool mPRankFilter = false;
    /// <summary>
    /// When true the player log grid keeps only entries whose LogType is 3 or 4; Onxxx_FilterToggle
    /// writes this back into the toggle when the PLog tab is shown.
    /// </summary>
    bool mPLogFilter = false;
    /// <summary>
    /// Calls Release first, then clears GuildManager's guild list, so the paged list fetched for
    /// the GuildList tab does not outlive this screen.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();

        LanvoTra.PlayerData.GuildManager.Instance.ResetList_Guild();
    }


    /// <summary>
    /// Registers one renderer per control name after the base setup; the same renderer can be bound
    /// to several names, so a change to a shared one such as Onxxx_RankColumnLabel alters every
    /// table that uses it. Button and toggle handlers are bound last.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();

        //! Special Data
        SpecialControlHandler.Add("g1_34_1_2_1_MessageBtn", Onxxx_OnRegisterAlarm);
        // Top bar: the screen title and three icon/label pairs for the player's resources; the
        // icon and label of each pair come from separate renderers that are only linked by their
        // index suffix.
        SpecialControlHandler.Add("g1_34_1_1_Title", Onxxx_TitleLabel);
        SpecialControlHandler.Add("g1_34_1_2_0_2_1_Icon", Onxxx_ResourceIcon0);
        SpecialControlHandler.Add("g1_34_1_2_0_2_2_Label", Onxxx_ResourceLabel0);
        SpecialControlHandler.Add("g1_34_1_2_0_1_1_Icon", Onxxx_ResourceIcon1);
        SpecialControlHandler.Add("g1_34_1_2_0_1_2_Label", Onxxx_ResourceLabel1);
        SpecialControlHandler.Add("g1_34_1_2_0_0_1_Icon", Onxxx_ResourceIcon2);
        SpecialControlHandler.Add("g1_34_1_2_0_0_2_Label", Onxxx_ResourceLabel2);

        //! Tab
        // Normal
        SpecialControlHandler.Add("g1_34_2_0_0_1_Name", Onxxx_TabLabel0);
        // Each tab has a normal and an active label object, and both are bound to the same
        // renderer so the text stays the same whichever state the toggle shows.
        SpecialControlHandler.Add("g1_34_2_0_1_1_Name", Onxxx_TabLabel1);
        SpecialControlHandler.Add("g1_34_2_0_2_1_Name", Onxxx_TabLabel2);
        SpecialControlHandler.Add("g1_34_2_0_3_1_Name", Onxxx_TabLabel3);
        SpecialControlHandler.Add("g1_34_2_0_4_1_Name", Onxxx_TabLabel4);
        SpecialControlHandler.Add("g1_34_2_0_5_1_Name", Onxxx_TabLabel5);

        // Active
        SpecialControlHandler.Add("g1_34_2_0_0_2_Name", Onxxx_TabLabel0);
        SpecialControlHandler.Add("g1_34_2_0_1_2_Name", Onxxx_TabLabel1);
        SpecialControlHandler.Add("g1_34_2_0_2_2_Name", Onxxx_TabLabel2);
        SpecialControlHandler.Add("g1_34_2_0_3_2_Name", Onxxx_TabLabel3);
        SpecialControlHandler.Add("g1_34_2_0_4_2_Name", Onxxx_TabLabel4);
        SpecialControlHandler.Add("g1_34_2_0_5_2_Name", Onxxx_TabLabel5);

        //! Table
        // MyGuild
        SpecialControlHandler.Add("g1_34_2_1_0_0_0_0_Name", Onxxx_RankColumnLabel);
        // Column headers for the member table; the same header renderers are reused by the rank
        // and list tables further down, with the fourth and fifth slots changing per table.
        SpecialControlHandler.Add("g1_34_2_1_0_0_0_1_Name", Onxxx_NameColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_0_0_2_Name", Onxxx_LevelColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_0_0_3_Name", Onxxx_DutyColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_0_0_4_Name", Onxxx_PointColumnLabel);
        // Row controls carry the table index in their name, the sixth token (0 here, 1 for guild
        // rank and so on), which matches the TableType value and the list child that holds the
        // grid.
        SpecialControlHandler.Add("g1_34_2_1_1_0_0_1_Rank", Onxxx_MyGuildGridRank);
        SpecialControlHandler.Add("g1_34_2_1_1_0_0_2_Name", Onxxx_MyGuildPlayerName);
        SpecialControlHandler.Add("g1_34_2_1_1_0_0_3_Level", Onxxx_MyGuildPlayerLevel);
        SpecialControlHandler.Add("g1_34_2_1_1_0_0_4_Duty", Onxxx_MyGuildPlayerDuty);
        SpecialControlHandler.Add("g1_34_2_1_1_0_0_5_Point", Onxxx_MyGuildPlayerPoint);
        SpecialControlHandler.Add("g1_34_2_1_1_0_0_6_BG", Onxxx_g1_34_2_1_1_0_0_6_BG);

        // GuildRank
        SpecialControlHandler.Add("g1_34_2_1_0_1_0_0_Name", Onxxx_RankColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_1_0_1_Name", Onxxx_GNameColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_1_0_2_Name", Onxxx_LevelColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_1_0_3_Name", Onxxx_MasterNameColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_1_0_4_Name", Onxxx_TotalPointColumnLabel);
        // Guild rank and guild list rows share Onxxx_GuildRank, Onxxx_GuildName, Onxxx_GuildLevel
        // and Onxxx_MasterName, since both grids pass a guild ID as keyValue; only the point and
        // button label renderers differ.
        SpecialControlHandler.Add("g1_34_2_1_1_1_0_1_Rank", Onxxx_GuildRank);
        SpecialControlHandler.Add("g1_34_2_1_1_1_0_2_GuildName", Onxxx_GuildName);
        SpecialControlHandler.Add("g1_34_2_1_1_1_0_3_Level", Onxxx_GuildLevel);
        SpecialControlHandler.Add("g1_34_2_1_1_1_0_4_MasterName", Onxxx_MasterName);
        SpecialControlHandler.Add("g1_34_2_1_1_1_0_5_Point", Onxxx_RankedGuildPoint);
        SpecialControlHandler.Add("g1_34_2_1_1_1_0_6_0_Label", Onxxx_GuildPlunderBtnLabel);
        SpecialControlHandler.Add("g1_34_2_1_1_1_0_7_BG", Onxxx_g1_34_2_1_1_1_0_7_BG);
        // The _8_Btn control gets both a renderer here, which sets its reward icon, and a click
        // handler in InitButtonHandler, which opens the reward popup.
        SpecialControlHandler.Add("g1_34_2_1_1_1_0_8_Btn", Onxxx_g1_34_2_1_1_1_0_8_Btn);

        // PlayerRank
        SpecialControlHandler.Add("g1_34_2_1_0_2_0_0_Name", Onxxx_RankColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_2_0_1_Name", Onxxx_NameColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_2_0_2_Name", Onxxx_LevelColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_2_0_3_Name", Onxxx_GNameColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_2_0_4_Name", Onxxx_PointColumnLabel);
        // Player rows pass a player AID as keyValue, so every renderer in this block looks things
        // up by AID; the rank number is recomputed from the full ranking list rather than from the
        // row's order.
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_1_Rank", Onxxx_PlayerRank);
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_2_Name", Onxxx_PlayerName);
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_3_Level", Onxxx_PlayerLevel);
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_4_GuildName", Onxxx_PlayerGuildName);
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_5_Point", Onxxx_RankedPlayerPoint);
        // The plunder button's renderer only toggles isEnabled from the target's protection time;
        // the click itself goes through OnClickUserPlunderBtn.
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_6_Btn", Onxxx_PRankPlunderBtn);
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_6_0_Label", Onxxx_UserPlunderBtnLabel);
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_8_0_Label", Onxxx_UserEnterBtnLabel);
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_9_BG", Onxxx_g1_34_2_1_1_2_0_9_BG);
        SpecialControlHandler.Add("g1_34_2_1_1_2_0_10_Btn", Onxxx_g1_34_2_1_1_2_0_10_Btn);

        // GuildLog
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_1_Sprite", Onxxx_GLogResult);
        // Guild log rows pass a 1-based log index as keyValue; each renderer subtracts one before
        // asking CSContentsLogManager for the entry.
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_3_Opponent", Onxxx_GLogOpponent);
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_4_OpponentGuild", Onxxx_GLogOpponentGuild);
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_5_Desc", Onxxx_GLogDesc);
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_6_Time", Onxxx_GLogTime);
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_7_Point", Onxxx_GLogPoint);
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_8_Btn", Onxxx_GLogRevengeBtn);
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_8_0_Label", Onxxx_RevengeBtnLabel);
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_9_Type", Onxxx_GLogAttackType);
        SpecialControlHandler.Add("g1_34_2_1_1_3_0_10_BG", Onxxx_g1_34_2_1_1_3_0_10_BG);

        // PlayerLog
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_1_Sprite", Onxxx_PLogResult);
        // Same layout as the guild log block, but every renderer reads from the user log list
        // instead of the guild log list; Onxxx_RevengeBtnLabel is shared by both blocks.
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_3_Opponent", Onxxx_PLogOpponent);
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_4_OpponentGuild", Onxxx_PLogOpponentGuild);
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_5_Desc", Onxxx_PLogDesc);
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_6_Time", Onxxx_PLogTime);
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_7_Point", Onxxx_PLogPoint);
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_8_Btn", Onxxx_PLogRevengeBtn);
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_8_0_Label", Onxxx_RevengeBtnLabel);
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_9_Type", Onxxx_PLogAttackType);
        SpecialControlHandler.Add("g1_34_2_1_1_4_0_10_BG", Onxxx_g1_34_2_1_1_4_0_10_BG);

        // GuildList
        SpecialControlHandler.Add("g1_34_2_1_0_5_0_0_Name", Onxxx_RankColumnLabel);
        // The guild list grid passes guild IDs like the guild rank grid, but its point column
        // reads the guild's own variable through Onxxx_GuildPoint instead of CSRankManager.
        SpecialControlHandler.Add("g1_34_2_1_0_5_1_0_Name", Onxxx_GNameColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_5_2_0_Name", Onxxx_LevelColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_5_3_0_Name", Onxxx_MasterNameColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_0_5_4_0_Name", Onxxx_TotalPointColumnLabel);
        SpecialControlHandler.Add("g1_34_2_1_1_5_0_1_Rank", Onxxx_GuildRank);
        SpecialControlHandler.Add("g1_34_2_1_1_5_0_2_GuildName", Onxxx_GuildName);
        SpecialControlHandler.Add("g1_34_2_1_1_5_0_3_Level", Onxxx_GuildLevel);
        SpecialControlHandler.Add("g1_34_2_1_1_5_0_4_MasterName", Onxxx_MasterName);
        SpecialControlHandler.Add("g1_34_2_1_1_5_0_5_Point", Onxxx_GuildPoint);
        SpecialControlHandler.Add("g1_34_2_1_1_5_0_6_0_Label", Onxxx_PlunderBtnLabel);
        SpecialControlHandler.Add("g1_34_2_1_1_5_0_7_BG", Onxxx_g1_34_2_1_1_5_0_7_BG);

        //! Reward Info
        SpecialControlHandler.Add("g1_34_2_2_0_0_Label", Onxxx_InfoTitleLabel);
        // Side panel: titles, the viewer's own guild and player points and ranks, and the top
        // three guilds with a button for each.
        SpecialControlHandler.Add("g1_34_2_2_1_1_Name", Onxxx_PointTitleLabel);
        SpecialControlHandler.Add("g1_34_2_2_1_2_0_Name", Onxxx_MyGuildPointLabel);
        SpecialControlHandler.Add("g1_34_2_2_1_3_0_Name", Onxxx_MyPointLabel);
        SpecialControlHandler.Add("g1_34_2_2_1_2_1_Value", Onxxx_MyGuildPoint);
        SpecialControlHandler.Add("g1_34_2_2_1_3_1_Value", Onxxx_MyPoint);
        SpecialControlHandler.Add("g1_34_2_2_2_1_Name", Onxxx_RankTitleLabel);
        SpecialControlHandler.Add("g1_34_2_2_2_2_0_Name", Onxxx_MyGuildRankLabel);
        SpecialControlHandler.Add("g1_34_2_2_2_3_0_Name", Onxxx_MyRankLabel);
        SpecialControlHandler.Add("g1_34_2_2_2_2_1_Value", Onxxx_MyGuildRank);
        SpecialControlHandler.Add("g1_34_2_2_2_3_1_Value", Onxxx_MyRank);
        SpecialControlHandler.Add("g1_34_2_2_3_1_Name", Onxxx_HighRankLabel);
        // The three ranker labels and buttons each query CSRankManager with a zero-based rank (0,
        // 1, 2); all three button captions share Onxxx_PlunderBtnLabel2.
        SpecialControlHandler.Add("g1_34_2_2_3_2_0_Name", Onxxx_FirstRanker);
        SpecialControlHandler.Add("g1_34_2_2_3_3_0_Name", Onxxx_SecondRanker);
        SpecialControlHandler.Add("g1_34_2_2_3_4_0_Name", Onxxx_ThirdRanker);
        SpecialControlHandler.Add("g1_34_2_2_3_2_1_Btn", Onxxx_FirstBtn);
        SpecialControlHandler.Add("g1_34_2_2_3_3_1_Btn", Onxxx_SecondBtn);
        SpecialControlHandler.Add("g1_34_2_2_3_4_1_Btn", Onxxx_ThirdBtn);
        SpecialControlHandler.Add("g1_34_2_2_3_2_1_0_Label", Onxxx_PlunderBtnLabel2);
        SpecialControlHandler.Add("g1_34_2_2_3_3_1_0_Label", Onxxx_PlunderBtnLabel2);
        SpecialControlHandler.Add("g1_34_2_2_3_4_1_0_Label", Onxxx_PlunderBtnLabel2);

        //! Common
        SpecialControlHandler.Add("g1_34_2_1_4_TipLabel", Onxxx_TipLabel);
        // Controls outside the tables whose content depends on mCurrentTab or on GuildManager's
        // page counters; they are refreshed by SendMsg calls from OnChangeTab and RefreshGrid.
        SpecialControlHandler.Add("g1_34_2_1_3_2_PageLabel", Onxxx_PageLabel);
        SpecialControlHandler.Add("g1_34_2_1_5_FilterToggle", Onxxx_FilterToggle);
        SpecialControlHandler.Add("g1_34_2_1_5_1_Label", Onxxx_g1_34_2_1_5_1_Label);

        //! EventHandler
        InitButtonHandler();
        // Buttons are bound before toggles; the toggle handlers call RefreshGrid, which relies on
        // the grid controls registered above.
        InitToggleHandler();
    }

    /// <summary>
    /// Binds button names to handler method names given as strings, so renaming a handler without
    /// updating its string here leaves the button unbound. The _ParamGameObject variants pass the
    /// clicked object so the handler can read the row's UIContents key.
    /// </summary>
    private void InitButtonHandler()
    {
        // Top
        EventButtonAdder("g1_34_1_0_BackBtn", "OnClickBackBtn");
        // The trailing number is an argument passed to the shared OnClickMoneyPlus handler, which
        // is what lets one handler serve both plus buttons.
        EventButtonAdder("g1_34_1_2_0_0_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g1_34_1_2_0_1_3_Btn", "OnClickMoneyPlus", 20);
        EventButtonAdder("g1_34_1_2_3_ChatBtn", "OnClickChatting");
        EventButtonAdder("g1_34_1_2_2_OptionBtn", "OnClickOption");
        EventButtonAdder("g1_34_1_2_1_MessageBtn", "OnClickMail");

        // GuildList
        EventButtonAdder("g1_34_2_1_3_0_PrevBtn", "OnClickPrevBtn");
        // Page buttons only matter on the GuildList tab; RefreshGrid hides their container on
        // every other tab.
        EventButtonAdder("g1_34_2_1_3_1_NextBtn", "OnClickNextBtn");

        // Guildlog
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_3_0_8_Btn", "OnClickGLogRevengeBtn");

        // Playerlog
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_4_0_8_Btn", "OnClickPLogRevengeBtn");

        // GuildRank
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_1_0_6_Btn", "OnClickGuildPlunderBtn");
        // Row buttons inside grids are bound by their template name and receive the clicked
        // GameObject, whose UIContents key identifies the row.
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_1_0_8_Btn", "OnClickGRewardBtn");

        // PlayerRank
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_2_0_6_Btn", "OnClickUserPlunderBtn");
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_2_0_7_Btn", "OnClickUserInfoBtn");
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_2_0_8_Btn", "OnClickUserEnterBtn");
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_2_0_10_Btn", "OnClickRewardBtn");

        // GuildList
        EventButtonAdder_ParamGameObject("g1_34_2_1_1_5_0_6_PlunderBtn", "OnClickPlunderBtn");

        // Reward Info
        EventButtonAdder("g1_34_2_2_2_4_RewardBtn", "OnClickRewardInfoBtn");
        // These top-ranker buttons take no parameter because each handler hard-codes its
        // zero-based rank.
        EventButtonAdder("g1_34_2_2_3_2_1_Btn", "OnClickFirstBtn");
        EventButtonAdder("g1_34_2_2_3_3_1_Btn", "OnClickSecondBtn");
        EventButtonAdder("g1_34_2_2_3_4_1_Btn", "OnClickThirdBtn");
    }

    /// <summary>
    /// Tab toggles pass their index, which OnChangeTab casts straight to TableType; the filter
    /// toggle passes 0 and OnChangeFilter decides which filter to change from mCurrentTab.
    /// </summary>
    protected void InitToggleHandler()
    {
        EventToggleAdder("g1_34_2_0_0_Tab", "OnChangeTab", 0);
        EventToggleAdder("g1_34_2_0_1_Tab", "OnChangeTab", 1);
        EventToggleAdder("g1_34_2_0_2_Tab", "OnChangeTab", 2);
        EventToggleAdder("g1_34_2_0_3_Tab", "OnChangeTab", 3);
        EventToggleAdder("g1_34_2_0_4_Tab", "OnChangeTab", 4);
        EventToggleAdder("g1_34_2_0_5_Tab", "OnChangeTab", 5);
        // One filter toggle serves both PRank and PLog; OnChangeTab hides it on the other tabs.
        EventToggleAdder("g1_34_2_1_5_FilterToggle", "OnChangeFilter", 0);
    }

    /// <summary>
    /// Fills whichever grid is being rebuilt, matched by the grid object's name. Each branch resets
    /// the builder's data without deleting rows, adds one SortingData2 per row with
    /// AddData(rowIndex, data), then calls AddMakeTable. KeyValue becomes the row's keyValue in the
    /// renderers (an AID, guild ID or 1-based log index) and VarName is used as the row's order
    /// number, read as KeyVar by the rank and background renderers.
    /// </summary>
    override public void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g1_34_2_1_1_0_MyGuildGrid")
        {
            // Clears the previous data before the new rows are added; without it rows from the
            // previous refresh could remain alongside the new ones.
            a_GridBuilder.InitDataWithoutDelete(this);

            List<long> list = GetMyGuildRankList();

            for (int i = 0; i < list.Count; ++i)
            {
                // aid, rank
                SortingData2 data = new SortingData2();
                // Each entry is a member AID already sorted by GetMyGuildRankList, so the row
                // index doubles as the member's place in the guild.
                data.KeyValue = list[i];
                // Order numbers start at 1, which keeps the renderers' KeyVar > 0 checks true for
                // every filled row; for three members the rows get 1, 2 and 3.
                data.VarName = (i+1);

                a_GridBuilder.AddData(i, data);
            }

            // Builds the table from the data added above; rows are not shown until this runs.
            a_GridBuilder.AddMakeTable(this);
        }
        else if (a_GO.name == "g1_34_2_1_1_1_GRankGrid")
        {
            // Guild ranking rows hold guild IDs in the manager's ranking order, numbered from 1.
            a_GridBuilder.InitDataWithoutDelete(this);

            // CSRankManager에서 받아온다. AID 리스트만 전달
            List<long> list = CSRankManager.Instance.GetChaosGuildRankList();

            for (int i = 0; i < list.Count; ++i)
            {
                // aid, rank
                SortingData2 data = new SortingData2();
                data.KeyValue = list[i];
                data.VarName = (i + 1);

                a_GridBuilder.AddData(i, data);
            }

            a_GridBuilder.AddMakeTable(this);
        }
        else if (a_GO.name == "g1_34_2_1_1_2_PRankGrid")
        {
            // Player ranking rows; with the filter on, rows are skipped and the remaining ones
            // renumbered, so the row index and order number can differ from the player's real
            // rank.
            a_GridBuilder.InitDataWithoutDelete(this);

            // CSRankManager에서 받아온다. AID 리스트만 전달
            List<long> list = CSRankManager.Instance.GetChaosPlayerRankList();

            // Read once before the loop; every candidate row's guild ID is compared against this
            // value when the filter is on.
            long myGuildID = CSPlayer.Instance.Get_GuildID_Me();

            int count = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                // Example with the filter on and ranking [A, B, C, D] where A and C share the
                // viewer's guild: B is added as row 0 with order 1 and D as row 1 with order 2.
                // The rank label still shows 2 and 4, because Onxxx_PlayerRank searches the full
                // list.
                if (mPRankFilter)
                {
                    long guildid = CSPlayer.Instance.Get_GuildID(list[i]);
                    if (guildid != myGuildID)
                    {
                        // aid, rank
                        SortingData2 data = new SortingData2();
                        data.KeyValue = list[i];
                        // count, not i, supplies both the row index and the order number, so rows
                        // stay contiguous when entries are skipped.
                        data.VarName = (count + 1);

                        a_GridBuilder.AddData(count, data);
                        count++;
                    }
                }
                else
                {
                    // aid, rank
                    SortingData2 data = new SortingData2();
                    data.KeyValue = list[i];
                    data.VarName = (count + 1);

                    a_GridBuilder.AddData(count, data);
                    count++;
                }
            }

            a_GridBuilder.AddMakeTable(this);
        }
        else if (a_GO.name == "g1_34_2_1_1_3_GLogGrid")
        {
            // Guild log rows keep the manager's order; only a 1-based index is stored, so entry 0
            // is reached with KeyValue 1 and a keyValue of 0 can mean an empty row. No VarName is
            // set in this branch.
            a_GridBuilder.InitDataWithoutDelete(this);

            int count = CSContentsLogManager.Instance.GLogCount;

            for (int i = 0; i < count; ++i)
            {
                SortingData2 data = new SortingData2();
                // The +1 keeps every real row above zero, matching the keyValue > 0 guard and the
                // keyValue - 1 lookup in each guild log renderer.
                data.KeyValue = i + 1;

                a_GridBuilder.AddData(i, data);
            }

            a_GridBuilder.AddMakeTable(this);
        }
        else if (a_GO.name == "g1_34_2_1_1_4_PLogGrid")
        {
            // Player log rows are reordered by action time through StructSort before being added;
            // the sorted indexes are collected first, then filtered and added in a second pass.
            a_GridBuilder.InitDataWithoutDelete(this);

            LanvoTra.StructSort sortStruct = new LanvoTra.StructSort();
            List<long> sortedKeyList = new List<long>();

            int count = CSContentsLogManager.Instance.PLogCount;
            for (int i = 0; i < count; ++i)
            {
                // Each entry's ActionTime is converted to a DateTime; only its Ticks value is used
                // as the sort value, paired with the log's index as the key.
                ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog(i);
                DateTime time = CSUtils.GetConvertedDateTimeFromLong(log.ActionTime);
                DateTime curTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                TimeSpan temp = curTime - time;
                // The key is the index into the user log list, so after sorting it still points at
                // the original entry.
                sortStruct.AddData((long)i, time.Ticks, 0, 0);
            }

            // Ordering follows StructSort's rule for the ticks value; the loop below only reads
            // the result back in that order.
            sortStruct.Sort();

            for (int i = 0; i < sortStruct.GetSize(); ++i)
            {
                LongSortingData data = new LongSortingData();
                // GetData fills data by ref with the i-th sorted entry; its KeyValue is the
                // original log index stored by AddData above.
                sortStruct.GetData(i, ref data);
                long key = data.KeyValue;
                sortedKeyList.Add(key);
            }

            // Resets the sorter after its keys have been copied out into sortedKeyList.
            sortStruct.Reset();

            int gIndex = 0;
            for (int i = 0; i < sortedKeyList.Count; i++)
            {
                // gNum is the log's index in CSContentsLogManager; gIndex counts only the rows
                // actually added, the same way count does in the PRank branch.
                int gNum = (int)sortedKeyList[i];

                if (mPLogFilter)
                {
                    ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog(gNum);
                    // Example with the filter on and sorted indexes [2, 0, 1] where the types are
                    // 3, 1 and 4: index 2 becomes row 0 with KeyValue 3 and order 1, index 0 is
                    // skipped, and index 1 becomes row 1 with KeyValue 2 and order 2.
                    if (log.LogType == 3 || log.LogType == 4)
                    {
                        SortingData2 data = new SortingData2();
                        // Stored 1-based for the same reason as the guild log rows; the renderers
                        // subtract one to get gNum back.
                        data.KeyValue = gNum + 1;
                        data.VarName = gIndex+1;

                        a_GridBuilder.AddData(gIndex, data);
                        gIndex++;
                    }
                }
                else
                {
                    SortingData2 data = new SortingData2();
                    data.KeyValue = gNum + 1;
                    data.VarName = gIndex + 1;

                    a_GridBuilder.AddData(gIndex, data);
                    gIndex++;
                }
            }

            a_GridBuilder.AddMakeTable(this);
        }
        else if (a_GO.name == "g1_34_2_1_1_5_GuildListGrid")
        {
            // Guild list rows hold guild IDs for the current page as returned by GuildManager,
            // numbered from 1 within the page.
            a_GridBuilder.InitDataWithoutDelete(this);

            // The list comes from the latest page request; OnClickPrevBtn and OnClickNextBtn reset
            // it and request a new page when the page index changes.
            List<long> list = LanvoTra.PlayerData.GuildManager.Instance.GetList_Guild();

            for (int i = 0; i < list.Count; ++i)
            {
                SortingData2 data = new SortingData2();
                data.KeyValue = list[i];
                data.VarName = (i + 1);

                a_GridBuilder.AddData(i, data);
            }

            a_GridBuilder.AddMakeTable(this);
        }
    }

    #region Button Event
    /// <summary>
    /// Delegates to the base back-button handling with no extra cleanup; the guild list is cleared
    /// later in OnDestroy.
    /// </summary>
    private void OnClickBackBtn()
    {
        OnBackButton();
    }

    /// <summary>
    /// MovePrevPage reports whether the page index changed; only then is input blocked, the cached
    /// guild list cleared and the new page requested. On the first page nothing happens.
    /// </summary>
    private void OnClickPrevBtn()
    {
        bool refresh = LanvoTra.PlayerData.GuildManager.Instance.MovePrevPage();
        if (refresh == true)
        {
            // Input stays blocked from here; this method does not unblock it, so that is left to
            // whatever handles the guild list response.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

            LanvoTra.PlayerData.GuildManager.Instance.ResetGuildList();
            LanvoTra.PlayerData.GuildManager.Instance.Request_GuildList();
        }
    }

    /// <summary>
    /// Mirror of OnClickPrevBtn using MoveNextPage; on the last page the refresh flag is false and
    /// the list is left as it is.
    /// </summary>
    private void OnClickNextBtn()
    {
        bool refresh = LanvoTra.PlayerData.GuildManager.Instance.MoveNextPage();
        if (refresh == true)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            LanvoTra.PlayerData.GuildManager.Instance.ResetGuildList();
            LanvoTra.PlayerData.GuildManager.Instance.Request_GuildList();
        }
    }

    /// <summary>
    /// Blocks input, recovers the log entry from the button's UIContents key, picks the other party
    /// the same way Onxxx_GLogOpponent does, and requests a guild chaos for that player's guild
    /// with ChaosUserID set to the player.
    /// </summary>
    private void OnClickGLogRevengeBtn(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents contents = go.GetComponent<UIContents>();
        if (contents == null)
        {
            return;
        }

        // The grid stores log indexes 1-based, so one is subtracted to get the position in the
        // guild log list.
        long keyValue = contents.GetKeyValue() - 1;
        ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue);
        if (log == null)
        {
            return;
        }

        // Types below 3 take DefAID and the rest take AtkAID, the same choice Onxxx_GLogOpponent
        // makes, so the button targets the player named on its row.
        long targetAID = log.AtkAID;
        if (log.LogType < 3)
        {
            targetAID = log.DefAID;
        }

        // Input is unblocked when no guild ID above zero is found, but the request below is still
        // sent with that guild ID.
        long guildID = CSPlayer.Instance.Get_GuildID(targetAID);
        if (guildID <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }

        // ChaosUserID is set before the request so GuildManager has the target player when it
        // handles the guild request.
        GuildManager.Instance.ChaosUserID = targetAID;
        GuildManager.Instance.Request_GuildChaos(guildID);
    }

    /// <summary>
    /// Same flow as OnClickGLogRevengeBtn but reads the entry from the user log list, matching the
    /// player log grid's 1-based keys.
    /// </summary>
    private void OnClickPLogRevengeBtn(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents contents = go.GetComponent<UIContents>();
        if (contents == null)
        {
            return;
        }

        long keyValue = contents.GetKeyValue() - 1;
        ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue);
        if (log == null)
        {
            return;
        }

        long targetAID = log.AtkAID;
        if (log.LogType < 3)
        {
            targetAID = log.DefAID;
        }

        long guildID = CSPlayer.Instance.Get_GuildID(targetAID);
        if (guildID <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }

        GuildManager.Instance.ChaosUserID = targetAID;
        GuildManager.Instance.Request_GuildChaos(guildID);
    }

    /// <summary>
    /// Guild rank rows store guild IDs, so the row key is sent straight to Request_GuildChaos; a
    /// key of zero or below unblocks input and stops.
    /// </summary>
    private void OnClickGuildPlunderBtn(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents contents = go.GetComponent<UIContents>();
        if (contents == null)
        {
            return;
        }

        // A zero key is what an empty row carries, since every filled guild row holds a real ID
        // from the ranking list.
        long keyValue = contents.GetKeyValue();
        if (keyValue <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        GuildManager.Instance.Request_GuildChaos(keyValue);
    }

    /// <summary>
    /// Player rank rows store AIDs; the player's guild is looked up and requested, with ChaosUserID
    /// set to that player so the request is tied to the player as well as the guild.
    /// </summary>
    private void OnClickUserPlunderBtn(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents contents = go.GetComponent<UIContents>();
        if (contents == null)
        {
            return;
        }

        long keyValue = contents.GetKeyValue();
        if (keyValue <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        // Input is released when the player has no guild above zero, yet the request still goes
        // out with that guild ID.
        long guildID = CSPlayer.Instance.Get_GuildID(keyValue);
        if (guildID <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }

        // The player revenge handlers and this one set ChaosUserID; OnClickUserEnterBtn does not,
        // which is the only difference in the request they send.
        GuildManager.Instance.ChaosUserID = keyValue;
        GuildManager.Instance.Request_GuildChaos(guildID);
    }

    /// <summary>
    /// Sends a scout-info request for the row's AID with input blocked; nothing in this class
    /// unblocks it afterwards, so the response path has to.
    /// </summary>
    private void OnClickUserInfoBtn(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents contents = go.GetComponent<UIContents>();
        if (contents == null)
        {
            return;
        }

        long keyValue = contents.GetKeyValue();
        if (keyValue <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        CSGameConnector.Instance.RequestScoutUserInfo(keyValue);
    }

    /// <summary>
    /// Requests the row player's guild like OnClickUserPlunderBtn but leaves ChaosUserID as it was.
    /// </summary>
    private void OnClickUserEnterBtn(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents contents = go.GetComponent<UIContents>();
        if (contents == null)
        {
            return;
        }

        long keyValue = contents.GetKeyValue();
        if (keyValue <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        long guildID = CSPlayer.Instance.Get_GuildID(keyValue);
        if (guildID <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }

        // With no player set here, GuildManager works from whatever ChaosUserID already holds.
        GuildManager.Instance.Request_GuildChaos(guildID);
    }

    /// <summary>
    /// Opens the reward popup for a player row. The rank comes from the player's position in the
    /// full ranking list, so a filtered row still gets the real rank; a player missing from the
    /// list gives 0, and GetChaosRewardID then returns 0 unless some row's range covers 0.
    /// </summary>
    private void OnClickRewardBtn(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        // The order is the player's rank in the full ranking list. Type 0 selects the
        // player-ranking reward table.
        long rankOrder = CSRankManager.Instance.GetChaosPlayerRankList().IndexOf(contents.GetKeyValue()) + 1;
        // Type 0 selects the player reward rows of the ChaosReward table.
        long rewardID = GetChaosRewardID(0, rankOrder);

        // The popup opened here is closed again by Update as soon as anything else is selected.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_40", 0, rewardID);
    }

    /// <summary>
    /// Guild rank rows take the rank from the cell's GetKeyname value instead of searching the
    /// guild ranking list, then look up the guild reward rows with type 1.
    /// </summary>
    private void OnClickGRewardBtn(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        // The grid sets each guild row's VarName to its 1-based place in the ranking list, and
        // this handler treats the cell's key name as that rank.
        long rankOrder = contents.GetKeyname();
        long rewardID = GetChaosRewardID(1, rankOrder);

        TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_40", 0, rewardID);
    }

    /// <summary>
    /// Guild list rows hold guild IDs, so the row key is requested directly, with the same input
    /// blocking and zero-key check as OnClickGuildPlunderBtn.
    /// </summary>
    private void OnClickPlunderBtn(GameObject go)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents contents = go.GetComponent<UIContents>();
        if (contents == null)
        {
            return;
        }

        long keyValue = contents.GetKeyValue();
        if (keyValue <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        GuildManager.Instance.Request_GuildChaos(keyValue);
    }

    /// <summary>
    /// Opens the reward table screen and picks its mode from the current tab: 0 on the two player
    /// tabs and 1 on all others, the same numbering GetChaosRewardID uses for player and guild
    /// rewards.
    /// </summary>
    private void OnClickRewardInfoBtn()
    {
        CSG1_41 ui = (CSG1_41)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_41", true);

        // PLog is grouped with PRank here, so from the player log tab the player reward table is
        // shown.
        if (mCurrentTab == TableType.PRank || mCurrentTab == TableType.PLog)
        {
            ui.InitUI(0);
        }
        else
        {
            ui.InitUI(1);
        }
    }

    /// <summary>
    /// Requests the guild at zero-based rank 0 from CSRankManager; if none is there the ID is zero
    /// or less, input is released and no request is sent.
    /// </summary>
    private void OnClickFirstBtn()
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        // Onxxx_FirstBtn already disables this button when no guild holds the rank, so the check
        // here covers a ranking that changed after the button was drawn.
        long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(0);
        if (guildID <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        GuildManager.Instance.Request_GuildChaos(guildID);
    }

    /// <summary>
    /// Same as OnClickFirstBtn with zero-based rank 1.
    /// </summary>
    private void OnClickSecondBtn()
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(1);
        if (guildID <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        GuildManager.Instance.Request_GuildChaos(guildID);
    }

    /// <summary>
    /// Same as OnClickFirstBtn with zero-based rank 2.
    /// </summary>
    private void OnClickThirdBtn()
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(2);
        if (guildID <= 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        GuildManager.Instance.Request_GuildChaos(guildID);
    }

    #endregion

    #region Toggle Event
    /*
     * int a_Param = < 0. MyGuild 1. GRank 2. PRank 3. GLog 4. PLog 5. GuildList >
     */
    private void OnChangeTab(int a_Param, GameObject a_GO)
    {
        // Toggle groups fire for the toggle being switched off as well as the one switched on, so
        // work is only done when the toggle's value is true; otherwise each tab change would
        // rebuild the grid twice.
        if (a_GO == null)
            return;

        UIToggle toggle = a_GO.GetComponent<UIToggle>();
        if (toggle != null)
        {
            // 상태가 활성화되었을 때
            if (true == toggle.value)
            {
                if (CSUtils.IsDebug())
                    Debug.Log(a_Param + "tab");
                // The parameter is cast straight to TableType, which is why the toggle parameters
                // in InitToggleHandler must follow the enum values.
                mCurrentTab = (TableType)a_Param;

                // RefreshGrid reads mCurrentTab, so the assignment above has to come first.
                RefreshGrid();

                // Asks the screen to re-render the tip label, whose text depends on mCurrentTab
                // through Onxxx_TipLabel.
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_34", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_34_2_1_4_TipLabel");

                // The filter toggle is only shown on the two player tabs; showing it also runs
                // Onxxx_FilterToggle, which sets the toggle to that tab's stored filter value.
                if (mCurrentTab == TableType.PRank || mCurrentTab == TableType.PLog)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_34", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g1_34_2_1_5_FilterToggle");
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_34", UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, 0, "g1_34_2_1_5_FilterToggle");
                }
            }
        }
    }

    /*
     * int a_Param = < 0. DenyMe(PRank) >
     */
    private void OnChangeFilter(int a_Param, GameObject a_GO)
    {
        // Copies the filter toggle's current value into the filter of whichever player tab is
        // active and rebuilds the grid; on other tabs the change is ignored, though OnChangeTab
        // hides the toggle there.
        if (a_GO == null)
            return;

        UIToggle toggle = a_GO.GetComponent<UIToggle>();
        if (toggle != null)
        {
            // The two filters are kept apart, so turning on the PRank filter leaves the PLog
            // filter as it was.
            if (mCurrentTab == TableType.PRank)
            {
                mPRankFilter = toggle.value;
                RefreshGrid();
            }
            else if (mCurrentTab == TableType.PLog)
            {
                mPLogFilter = toggle.value;
                RefreshGrid();
            }
        }
    }
    #endregion

    #region Special Event
    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_1_1_Title
    {
        // Static renderers like this one return a localized string by key and set resultType to
        // StringName so the framework writes the result as label text.
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__1");

        return chaos;
    }

    private string Onxxx_ResourceIcon0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // ImageName tells the framework to treat the returned string as a sprite name rather than
        // text; the sprite comes from a CSReadOnly constant.
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        retColor = CSReadOnly.DEF_NAME_UI_1381;
        return retColor;
    }
    private string Onxxx_ResourceLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Shows the player's value in the form current/max, with max fixed at 10 in this method; a
        // value of 3 yields "3/10".
        resultType = ScriptNameType.StringName;
        StringBuilder sbTempString = new StringBuilder();
        // Reads player data entry 10117 from player info 0; the number is used as given.
        long cur = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10117);
        long max = 10;
        sbTempString.Append(cur);
        sbTempString.Append("/");
        sbTempString.Append(max);

        return sbTempString.ToString();
    }

    private string Onxxx_ResourceIcon1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        retColor = CSReadOnly.DEF_NAME_UI_1011;
        return retColor;
    }
    private string Onxxx_ResourceLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Formats the silver amount with the N0 format, which adds group separators for the
        // current culture and drops decimals, so 1234567 becomes "1,234,567" under an English
        // culture.
        resultType = ScriptNameType.StringName;
        string strCount = string.Empty;
        long mySilver = CSPlayer.Instance.GetMySilver();
        // A negative amount leaves the label empty rather than showing a negative number.
        if (mySilver >= 0)
            strCount = string.Format("{0:N0}", mySilver);

        return strCount;
    }

    private string Onxxx_ResourceIcon2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        retColor = CSReadOnly.DEF_NAME_UI_1012;
        return retColor;
    }
    private string Onxxx_ResourceLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strCount = string.Empty;
        // Same formatting as the silver label; a negative gold amount also gives an empty label.
        long myGold = CSPlayer.Instance.GetMyGold();
        if (myGold >= 0)
            strCount = string.Format("{0:N0}", myGold);

        return strCount;
    }

    // Normal Tab
    private string Onxxx_TabLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_0_
    {
        // Each tab label renderer returns one fixed localized string; the key suffix runs in tab
        // order from 2 to 7.
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__2");

        return chaos;
    }

    private string Onxxx_TabLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_0_
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__3");

        return chaos;
    }

    private string Onxxx_TabLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_0_
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__4");

        return chaos;
    }

    private string Onxxx_TabLabel3(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_0_
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__5");

        return chaos;
    }

    private string Onxxx_TabLabel4(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_0_
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__6");

        return chaos;
    }

    private string Onxxx_TabLabel5(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_0_
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__7");

        return chaos;
    }

    // Column Title
    private string Onxxx_RankColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1.._0_X_0_Name
    {
        // Column header renderers are shared across tables, so changing one changes that column's
        // title in every table bound to it in InitUIManager.
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__8");

        return chaos;
    }

    private string Onxxx_NameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1.._0_X_0_Name
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__9");

        return chaos;
    }

    private string Onxxx_LevelColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1.._0_X_0_Name
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__10");

        return chaos;
    }

    private string Onxxx_PointColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1.._0_X_0_Name
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__11");

        return chaos;
    }

    private string Onxxx_DutyColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1.._0_X_0_Name
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__12");

        return chaos;
    }

    private string Onxxx_GNameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1.._0_X_0_Name
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__13");

        return chaos;
    }

    private string Onxxx_MasterNameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1.._0_X_0_Name
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__14");

        return chaos;
    }

    private string Onxxx_TotalPointColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1.._0_X_0_Name
    {
        resultType = ScriptNameType.StringName;

        string chaos = string.Empty;

        chaos = CSUtils.GetLocalString("CSG1_34__15");

        return chaos;
    }

    // MyGuild 테이블
    private string Onxxx_MyGuildGridRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_0_X_0_1_Rank
    {
        // Shows the row's place in the guild from KeyVar plus a localized suffix, so order 3 gives
        // "3" followed by the suffix string. Empty rows have no text but still get the colour tags
        // from SetLabelColorMine.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        // Both values must be positive; a row without a member AID or without an order number
        // shows no rank.
        if (keyValue > 0 && KeyVar > 0)
        {
            long rank = KeyVar;
            sbTempString.Append(rank);
            sbTempString.Append(CSUtils.GetLocalString("CSG1_34__16"));
        }

        // Colours the viewer's own row green and all others black; unlike the ranking tables,
        // guildmates get no separate colour here because every row is already in the viewer's
        // guild.
        return SetLabelColorMine(keyValue, sbTempString.ToString());
    }

    private string Onxxx_MyGuildPlayerName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_0_X_0_2_Name
    {
        // Looks up the member's name by AID and wraps it in the same colour tags as the rank;
        // empty rows get no tags at all.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            result = CSUsersInfo.Instance.GetPlayerName(keyValue);
            result = SetLabelColorMine(keyValue, result);
        }
        return result;
    }

    private string Onxxx_MyGuildPlayerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_0_X_0_3_Level
    {
        // The level is appended to an empty string, which converts the returned value to its text
        // form before colouring.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            // The += on an empty string only performs that conversion; no earlier text is kept.
            result += CSUsersInfo.Instance.GetPlayerLevel(keyValue);
            result = SetLabelColorMine(keyValue, result);
        }
        return result;
    }

    private string Onxxx_MyGuildPlayerDuty(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_0_X_0_4_Duty
    {
        // Resolves the member through the guild the AID belongs to, then maps the member's duty
        // value to a display name through the GuildMGrade CSV table.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            // The guild is found from the row's AID rather than the viewer's guild; in this table
            // both are the same guild.
            long guildAID = CSPlayer.Instance.Get_GuildID(keyValue);
            GuildMember member = GuildManager.Instance.Find_GuildMember(guildAID, keyValue);
            if (member != null)
            {
                // Variable 18103 is the same duty value GetMyGuildRankList uses as its second sort
                // key.
                long dutyID = member.GetVarValue(18103);
                result = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", dutyID);
                result = SetLabelColorMine(keyValue, result);
            }
        }
        return result;
    }

    private string Onxxx_MyGuildPlayerPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_0_X_0_5_Point
    {
        // Reads the member's total from variable 18123, the same value GetMyGuildRankList sorts
        // on, so the point column runs in descending order down the table.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            long guildAID = CSPlayer.Instance.Get_GuildID(keyValue);
            GuildMember member = GuildManager.Instance.Find_GuildMember(guildAID, keyValue);
            if (member != null)
            {
                // GetString_Currency turns the raw number into its display form; its exact format
                // is left to CSUtils.
                long totalPoint = member.GetVarValue(18123);
                result = CSUtils.Instance.GetString_Currency(totalPoint);
                result = SetLabelColorMine(keyValue, result);
            }
        }
        return result;
    }

    private string Onxxx_g1_34_2_1_1_0_0_6_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_0_X_0_6_BG
    {
        // Striped row background: rows with an even order number get the sprite name "Chaos_1013"
        // and odd rows get an empty name, so with orders 1 to 4 the second and fourth rows are
        // shaded.
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        // Rows without an order number (KeyVar of 0) are not shaded, although 0 % 2 is 0.
        if (KeyVar > 0 && KeyVar % 2 == 0)
        {
            retColor = "Chaos_1013";
        }
        else
        {
        }
        return retColor;
    }

    // 각 길드 정보
    private string Onxxx_GuildRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_1_X_0_1_Rank, 2_1_1_5_X_0_1_Rank
    {
        // Finds the guild's position in the current guild ranking and shows it 1-based, or "-"
        // when the guild is not in the list, as can happen for guilds on the guild list page.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        result = "-";
        // 쉽지만 굳이 랭킹 배열을 도는 복잡한 알고리즘을 사용한 이유
        // spec이 수시로 변경됨
        List<long> list = CSRankManager.Instance.GetChaosGuildRankList();
        int index = list.IndexOf(keyValue);
        if (index >= 0)
        {
            result = (index + 1).ToString();
        }
        // Coloured by guild: the viewer's own guild is green, every other guild black, and all
        // guilds black when the viewer has none.
        result = SetLabelColorByGuild(keyValue, result);
        return result;
    }

    private string Onxxx_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_1_X_0_2_Name, 2_1_1_5_X_0_2_Name
    {
        // Shows the guild's name when GuildManager has the guild cached; otherwise the label holds
        // only colour tags.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            Guild guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                result = guild.Name;
            }
        }
        result = SetLabelColorByGuild(keyValue, result);
        return result;
    }

    private string Onxxx_GuildLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_1_X_0_3_Level, 2_1_1_5_X_0_3_Level
    {
        // Reads the guild's level through GetData with key 18003 and shows it as plain digits.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            Guild guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                long level;
                // GetData returns the value through an out parameter; level is only used when the
                // guild was found.
                guild.GetData(18003, out level);

                result = level.ToString();
            }
        }
        result = SetLabelColorByGuild(keyValue, result);
        return result;
    }

    private string Onxxx_MasterName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_1_X_0_4_MasterName, 2_1_1_5_X_0_4_MasterName
    {
        // Shows the guild master's name, found by AID through GuildManager; a guild with no master
        // above zero shows an empty coloured label.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            // A master AID of zero or below skips the name lookup.
            long masterAID = GuildManager.Instance.GetGuildMasterAID(keyValue);
            if (masterAID > 0)
            {
                result = CSUsersInfo.Instance.GetPlayerName(masterAID);
            }
        }
        result = SetLabelColorByGuild(keyValue, result);
        return result;
    }

    private string Onxxx_RankedGuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_1_X_0_5_Point
    {
        // Points in the guild ranking come from CSRankManager, not from the guild's own variable,
        // so this column matches the ranking order; the guild list uses Onxxx_GuildPoint instead.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            long totalPoint = CSRankManager.Instance.GetChaosGuildPoint(keyValue);
            result = CSUtils.Instance.GetString_Currency(totalPoint);
            result = SetLabelColorByGuild(keyValue, result);
        }
        return result;
    }

    private string Onxxx_GuildPlunderBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_1_X_0_6_0_Label
    {
        // Button caption on guild rank rows: one localized string for the viewer's own guild and
        // another for every other guild; empty rows get no caption.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            long guildAID = CSPlayer.Instance.Get_GuildID_Me();
            // The row key is a guild ID, so it is compared directly with the viewer's guild ID.
            if (keyValue == guildAID)
            {
                result = CSUtils.GetLocalString("CSG1_34__17");
            }
            else
            {
                result = CSUtils.GetLocalString("CSG1_34__18");
            }
        }
        return result;
    }

    private string Onxxx_g1_34_2_1_1_1_0_7_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_1_X_0_7_BG
    {
        // Same even/odd striping as the member table, keyed on the row's order number.
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        if (KeyVar > 0 && KeyVar % 2 == 0)
        {
            retColor = "Chaos_1013";
        }
        else
        {
        }
        return retColor;
    }

    private string Onxxx_g1_34_2_1_1_1_0_8_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_1_X_0_8_Btn
    {
        // Sets the reward-icon button's look from the guild's rank; resultType None marks the
        // returned string as neither text nor an image name, and SetButtonState does the actual
        // work.
        resultType = ScriptNameType.None;

        string result = string.Empty;

        // The rank is recomputed from the guild ranking list rather than read from KeyVar.
        List<long> list = CSRankManager.Instance.GetChaosGuildRankList();
        int index = list.IndexOf(keyValue);
        if (index >= 0)
        {
            // Type 1 picks the guild reward rows; rank 1 maps to whichever row has FROM ≤ 1 ≤ TO.
            long rewardID = GetChaosRewardID(1, index + 1);
            result = CSVDataParser.Instance.GetCSVData("ChaosReward", "CHAOSREWARD_RANK_ICON", rewardID);
            // Passes the icon name from the ChaosReward row to SetButtonState for this button;
            // guilds missing from the ranking are left unchanged.
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, result);
        }
        return result;
    }

    // 플레이어 정보
    private string Onxxx_PlayerRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_1_Rank
    {
        // Finds the player's 1-based position in the full ranking list, so filtered rows still
        // show their real rank; players not in the list get a bare "-" without colour tags.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = "-";

        List<long> list = CSRankManager.Instance.GetChaosPlayerRankList();
        // Searching the list instead of using KeyVar is what keeps this correct when mPRankFilter
        // has removed rows and renumbered the rest.
        int index = list.IndexOf(keyValue);
        if (index >= 0)
        {
            result = (index + 1).ToString();
            result = SetLabelColor(keyValue, result);
        }
        return result;
    }

    private string Onxxx_PlayerName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_2_Name
    {
        // Player name coloured by SetLabelColor: green for the viewer, a fixed highlight colour
        // for guildmates, black otherwise.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            result = CSUsersInfo.Instance.GetPlayerName(keyValue);
            result = SetLabelColor(keyValue, result);
        }
        return result;
    }

    private string Onxxx_PlayerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_3_Level
    {
        // Same string conversion as Onxxx_MyGuildPlayerLevel, but coloured with the three-way
        // SetLabelColor.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            result += CSUsersInfo.Instance.GetPlayerLevel(keyValue);
            result = SetLabelColor(keyValue, result);
        }
        return result;
    }

    private string Onxxx_PlayerGuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_4_GuildName
    {
        // Looks up the player's guild by AID and shows its name; players with no cached guild show
        // an empty label.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            long guildAID = CSPlayer.Instance.Get_GuildID(keyValue);
            Guild guild = GuildManager.Instance.Find_Guild(guildAID);
            if (guild != null)
            {
                result = guild.Name;
                result = SetLabelColor(keyValue, result);
            }
        }
        return result;
    }

    private string Onxxx_PRankPlunderBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_6_Btn
    {
        // Enables or disables the player row's plunder button from the player's protection end
        // time. It also returns the player's guild name as StringName text, built the same way as
        // Onxxx_PlayerGuildName.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            // Without a UIButton on the control the method returns null and neither the text nor
            // the button state is set.
            UIButton btn = cgo.GetComponent<UIButton>();
            if (btn == null)
                return null;

            // This lookup only produces the returned text; it does not affect whether the button
            // is enabled.
            long guildAID = CSPlayer.Instance.Get_GuildID(keyValue);
            Guild guild = GuildManager.Instance.Find_Guild(guildAID);
            if (guild != null)
            {
                result = guild.Name;
                result = SetLabelColor(keyValue, result);
            }

            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            // Player data entry 10082 is treated as an end time: it is converted to a DateTime and
            // compared with the synced server time.
            long endTimeData = playerInfo.GetPlayerData(0, 10082);
            DateTime protectTime = CSUtils.GetConvertedDateTimeFromLong(endTimeData);
            TimeSpan leftTime = protectTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

            bool protectState = false;
            // Any positive remaining time disables the button; for example, an end time ten
            // minutes after the synced time gives a positive span and a disabled button, while an
            // end time already passed leaves it enabled.
            if (leftTime.CompareTo(TimeSpan.Zero) > 0)
            {
                protectState = true;
            }

            // The button is set explicitly in both branches because grid rows are reused, and a
            // row that was disabled for one player must be enabled again for the next.
            if (protectState)
            {
                btn.isEnabled = false;
            }
            else
            {
                btn.isEnabled = true;
            }
        }
        return result;
    }

    private string Onxxx_RankedPlayerPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_5_Point
    {
        // Player points come from CSRankManager for the chaos ranking and are coloured with
        // SetLabelColor like the rest of the row.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            long totalPoint = CSRankManager.Instance.GetChaosPlayerPoint(keyValue);
            result = CSUtils.Instance.GetString_Currency(totalPoint);
            result = SetLabelColor(keyValue, result);
        }
        return result;
    }

    private string Onxxx_UserPlunderBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_6_0_Label
    {
        // Caption for the plunder button on player rows: one string when the player's guild ID
        // equals the viewer's, another otherwise. Two players without a guild both give the same
        // ID and therefore get the first string.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            long guildAID = CSPlayer.Instance.Get_GuildID(keyValue);
            long myGAID = CSPlayer.Instance.Get_GuildID_Me();

            if (guildAID == myGAID)
            {
                result = CSUtils.GetLocalString("CSG1_34__17");
            }
            else
            {
                result = CSUtils.GetLocalString("CSG1_34__18");
            }
        }
        return result;
    }
    private string Onxxx_UserInfoBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_7_0_Label
    {
        // Builds the same own-guild/other-guild caption as Onxxx_UserPlunderBtnLabel;
        // InitUIManager does not register it for any control.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            long guildAID = CSPlayer.Instance.Get_GuildID(keyValue);
            long myGAID = CSPlayer.Instance.Get_GuildID_Me();

            if (guildAID == myGAID)
            {
                result = CSUtils.GetLocalString("CSG1_34__17");
            }
            else
            {
                result = CSUtils.GetLocalString("CSG1_34__18");
            }
        }
        return result;
    }

    private string Onxxx_UserEnterBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_8_0_Label
    {
        // The enter button's caption is the same localized string for every filled row, whatever
        // the player's guild.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            result = CSUtils.GetLocalString("CSG1_34__17");
        }
        return result;
    }

    private string Onxxx_g1_34_2_1_1_2_0_9_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_9_BG
    {
        // Even/odd striping for player rows; with the filter on, KeyVar is the renumbered order,
        // so the stripes stay alternating over the visible rows.
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        if (KeyVar > 0 && KeyVar % 2 == 0)
        {
            retColor = "Chaos_1013";
        }
        else
        {
        }
        return retColor;
    }

    private string Onxxx_g1_34_2_1_1_2_0_10_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_2_X_0_10_Btn
    {
        // Reward icon for player rows, using type 0 and the player's position in the full ranking
        // list, then applied through SetButtonState like the guild version.
        resultType = ScriptNameType.None;

        string result = string.Empty;

        List<long> list = CSRankManager.Instance.GetChaosPlayerRankList();
        int index = list.IndexOf(keyValue);
        if (index >= 0)
        {
            long rewardID = GetChaosRewardID(0, index + 1);
            result = CSVDataParser.Instance.GetCSVData("ChaosReward", "CHAOSREWARD_RANK_ICON", rewardID);
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, result);
        }
        return result;
    }

    // KeyValue = Log Count index
    private string Onxxx_GLogResult(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_1_Sprite
    {
        // Result icon for a guild log entry: odd LogType values get one sprite and even values
        // another.
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue - 1);
            if (log != null)
            {
                // Odd/even here lines up with the revenge button: the odd types that get the first
                // icon are also the ones whose revenge button is disabled.
                if (log.LogType % 2 == 1)
                {
                    result = "Chaos_1054";
                }
                else
                {
                    result = "Chaos_1055";
                }
            }
        }
        return result;
    }

    private string Onxxx_GLogOpponent(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_3_Opponent
    {
        // Shows the name of the other party in the entry: DefAID for types below 3 and AtkAID for
        // the rest; an AID of zero leaves the label empty.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue - 1);
            if (log != null)
            {
                long targetAID = 0;
                // OnClickGLogRevengeBtn makes the same choice, so the name shown here is the
                // player the revenge button targets.
                if (log.LogType < 3)
                {
                    targetAID = log.DefAID;
                }
                else
                {
                    targetAID = log.AtkAID;
                }

                if (targetAID > 0)
                {
                    string nickName = CSUsersInfo.Instance.GetPlayerName(targetAID);
                    sbTempString.Append(nickName);
                }

            }
        }
        return sbTempString.ToString();
    }

    private string Onxxx_GLogOpponentGuild(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_4_OpponentGuild
    {
        // Shows the name of the guild stored in TargetID inside parentheses, for example "(Name)";
        // the parentheses are added even when the name lookup returns nothing.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue - 1);
            if (log != null)
            {
                // TargetID is passed to GetGuildName as a guild ID, independent of which AID the
                // opponent label chose.
                long targetGID = log.TargetID;
                sbTempString.Append("(");
                sbTempString.Append(GuildManager.Instance.GetGuildName(targetGID));
                sbTempString.Append(")");
            }
        }
        return sbTempString.ToString();
    }

    private string Onxxx_GLogDesc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_5_Desc
    {
        // Builds a sentence from localized pieces: name, separator, action word, separator, result
        // word, closing text. Types below 3 swap the action word and take AtkAID; odd types swap
        // the result word.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue - 1);
            if (log != null)
            {
                long targetAID = 0;
                string action = CSUtils.GetLocalString("CSG1_34__19");
                string result = CSUtils.GetLocalString("CSG1_34__20");
                // The name here comes from the AID opposite to the one the opponent column shows:
                // AtkAID for types below 3, DefAID otherwise.
                if (log.LogType < 3)
                {
                    targetAID = log.AtkAID;
                    action = CSUtils.GetLocalString("CSG1_34__21");
                }
                else
                {
                    targetAID = log.DefAID;
                }

                // The result word follows the same odd/even split as the result icon and the
                // revenge button.
                if (log.LogType % 2 == 1)
                {
                    result = CSUtils.GetLocalString("CSG1_34__22");
                }

                // The name lookup runs even when the chosen AID is zero; the separators and words
                // are appended either way.
                string nickName = CSUsersInfo.Instance.GetPlayerName(targetAID);
                sbTempString.Append(nickName);
                sbTempString.Append(CSUtils.GetLocalString("CSG1_34__23"));
                sbTempString.Append(action);
                sbTempString.Append(CSUtils.GetLocalString("CSG1_34__24"));
                sbTempString.Append(result);
                sbTempString.Append(CSUtils.GetLocalString("CSG1_34__25"));
            }
        }
        return sbTempString.ToString();
    }

    private string Onxxx_GLogTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_6_Time
    {
        // Formats the entry's time as month-day and hour:minute with no year or seconds, using the
        // DateTime returned by GetConvertedDateTimeFromLong.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue - 1);
            if (log != null)
            {
                long actionTime = log.ActionTime;
                DateTime time = CSUtils.GetConvertedDateTimeFromLong(actionTime);
                // Custom format letters: MM month, dd day, HH 24-hour hour, mm minutes.
                sbTempString.Append(string.Format("{0:MM-dd HH:mm}", time));
            }
        }
        return sbTempString.ToString();
    }

    private string Onxxx_GLogPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_7_Point
    {
        // Point change for the entry, shown only for two types: type 1 as a green plus of
        // GainPoint + StealPoint, type 4 as a red minus of StealPoint. Every other type, or a
        // total of zero, leaves the label empty.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue - 1);
            if (log != null)
            {
                string xxxPrefix = "+";
                long xxxPoint = 0;
                string xxxColor = string.Empty;

                // Example: type 1 with GainPoint 100 and StealPoint 50 gives the green colour tag,
                // "+", the formatted 150 and the closing "[-]".
                if (log.LogType == 1)
                {
                    xxxPoint = log.GainPoint + log.StealPoint;
                    xxxColor = CSReadOnly.COLOR_HEX_GREEN_BRIGHT;
                }
                else if (log.LogType == 4)
                {
                    // Only the stolen part is shown for type 4; any GainPoint on that entry is
                    // ignored.
                    xxxPrefix = "-";
                    xxxPoint = log.StealPoint;
                    xxxColor = CSReadOnly.COLOR_HEX_RED_BRIGHT;
                }

                // The square-bracket hex tag and the closing [-] are NGUI colour markup, so the
                // number appears in colour and the rest of the label is unchanged.
                if (xxxPoint > 0)
                {
                    sbTempString.Append("[");
                    sbTempString.Append(xxxColor);
                    sbTempString.Append("]");
                    sbTempString.Append(xxxPrefix);
                    sbTempString.Append(CSUtils.Instance.GetString_Currency(xxxPoint));
                    sbTempString.Append("[-]");
                }
            }
        }

        return sbTempString.ToString();
    }

    private string Onxxx_GLogRevengeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_8_Btn
    {
        // Enables the revenge button on even LogType entries and disables it on odd ones; the
        // returned null and the None type mean nothing is written to the control.
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue - 1);
            if (log != null)
            {
                UIButton btn = cgo.GetComponent<UIButton>();
                // Setting isEnabled in both branches keeps a reused row from keeping the previous
                // entry's state.
                if (log.LogType % 2 == 1)
                {
                    btn.isEnabled = false;
                }
                else
                {
                    btn.isEnabled = true;
                }
            }
        }

        return null;
    }

    private string Onxxx_GLogAttackType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_9_Type
    {
        // Attack-type icon: one sprite for types below 3 and another for the rest, the same split
        // used to choose the opponent.
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetGuildChaosLog((int)keyValue - 1);
            if (log != null)
            {
                if (log.LogType < 3)
                {
                    result = "Chaos_1057";
                }
                else
                {
                    result = "Chaos_1058";
                }
            }
        }
        return result;
    }

    private string Onxxx_RevengeBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_8_0_Label
    {
        // Caption shared by both log tables' revenge buttons; it stays the same when the button is
        // disabled.
        resultType = ScriptNameType.StringName;

        string revenge = string.Empty;
        revenge = CSUtils.GetLocalString("CSG1_34__26");

        return revenge;
    }

    private string Onxxx_g1_34_2_1_1_3_0_10_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_3_X_0_10_BG
    {
        // Striping for guild log rows; the grid sets no VarName for them, and the positivity check
        // here is on keyValue while the even test is on KeyVar.
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        if (keyValue > 0 && KeyVar % 2 == 0)
        {
            retColor = "Chaos_1013";
        }
        else
        {
        }
        return retColor;
    }

    private string Onxxx_GuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_5_X_0_5_Point
    {
        // Guild list points come from the guild's own variable 18024, the same value
        // Onxxx_MyGuildPoint shows, not from the chaos ranking.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            Guild guild = GuildManager.Instance.Find_Guild(keyValue);
            long totalPoint = guild.GetVarValue(18024);        // O 길드 총 기여도
            result = CSUtils.Instance.GetString_Currency(totalPoint);
        }
        result = SetLabelColorByGuild(keyValue, result);
        return result;
    }

    private string Onxxx_PlunderBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_5_X_0_6_0_Label
    {
        // Caption for guild list rows: one string for the viewer's own guild and another
        // otherwise, with no check for an empty row.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        // A row whose key equals the viewer's guild ID gets the own-guild caption; a viewer
        // without a guild is compared using whatever ID Get_GuildID_Me returns.
        if (keyValue == CSPlayer.Instance.Get_GuildID_Me())
        {
            result = CSUtils.GetLocalString("CSG1_34__27");
        }
        else
        {
            result = CSUtils.GetLocalString("CSG1_34__28");
        }
        return result; 
    }

    private string Onxxx_g1_34_2_1_1_5_0_7_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_5_X_0_7_BG
    {
        // Same even/odd striping as the guild rank table, using the order number within the
        // current page.
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        if (KeyVar > 0 && KeyVar % 2 == 0)
        {
            retColor = "Chaos_1013";
        }
        else
        {
        }
        return retColor;
    }

    private string Onxxx_PLogResult(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_1_Sprite
    {
        // Player log version of Onxxx_GLogResult, reading the user log list with the 1-based key
        // minus one.
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue - 1);
            if (log != null)
            {
                if (log.LogType % 2 == 1)
                {
                    result = "Chaos_1054";
                }
                else
                {
                    result = "Chaos_1055";
                }
            }
        }
        return result;
    }

    private string Onxxx_PLogOpponent(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_3_Opponent
    {
        // Same opponent choice as the guild log (DefAID below type 3, AtkAID otherwise), which
        // OnClickPLogRevengeBtn also uses.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue - 1);
            if (log != null)
            {
                long targetAID = 0;
                if (log.LogType < 3)
                {
                    targetAID = log.DefAID;
                }
                else
                {
                    targetAID = log.AtkAID;
                }

                if (targetAID > 0)
                {
                    string nickName = CSUsersInfo.Instance.GetPlayerName(targetAID);
                    sbTempString.Append(nickName);
                }

            }
        }
        return sbTempString.ToString();
    }

    private string Onxxx_PLogOpponentGuild(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_4_OpponentGuild
    {
        // Shows the TargetID guild's name in parentheses, as in the guild log.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue - 1);
            if (log != null)
            {
                long targetGID = log.TargetID;
                sbTempString.Append("(");
                sbTempString.Append(GuildManager.Instance.GetGuildName(targetGID));
                sbTempString.Append(")");
            }
        }
        return sbTempString.ToString();
    }

    private string Onxxx_PLogDesc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_5_Desc
    {
        // Builds a shorter sentence than the guild log version: a subject word, separator, result
        // word and closing text, with no player name.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue - 1);
            if (log != null)
            {
                string guildName = CSUtils.GetLocalString("CSG1_34__29");
                string result = CSUtils.GetLocalString("CSG1_34__30");
                // Types below 3 switch the subject word; odd types switch the result word, so the
                // four combinations give four sentences.
                if (log.LogType < 3)
                {
                    guildName = CSUtils.GetLocalString("CSG1_34__31");
                }

                // The odd/even split matches the result icon and the revenge button on the same
                // row.
                if (log.LogType % 2 == 1)
                {
                    result = CSUtils.GetLocalString("CSG1_34__32");
                }

                sbTempString.Append(guildName);
                sbTempString.Append(CSUtils.GetLocalString("CSG1_34__33"));
                sbTempString.Append(result);
                sbTempString.Append(CSUtils.GetLocalString("CSG1_34__34"));
            }
        }
        return sbTempString.ToString();
    }

    private string Onxxx_PLogTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_6_Time
    {
        // Same month-day hour:minute format as the guild log; the sort in UpdateGridControls uses
        // the same converted time.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue - 1);
            if (log != null)
            {
                long actionTime = log.ActionTime;
                DateTime time = CSUtils.GetConvertedDateTimeFromLong(actionTime);
                sbTempString.Append(string.Format("{0:MM-dd HH:mm}", time));
            }
        }
        return sbTempString.ToString();
    }

    private string Onxxx_PLogPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_7_Point
    {
        // Same point rules as Onxxx_GLogPoint; with mPLogFilter on, only types 3 and 4 remain, so
        // type 1 gains no longer appear.
        resultType = ScriptNameType.StringName;

        StringBuilder sbTempString = new StringBuilder();
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue - 1);
            if (log != null)
            {
                string xxxPrefix = "+";
                long xxxPoint = 0;
                string xxxColor = string.Empty;

                if (log.LogType == 1)
                {
                    xxxPoint = log.GainPoint + log.StealPoint;
                    xxxColor = CSReadOnly.COLOR_HEX_GREEN_BRIGHT;
                }
                else if (log.LogType == 4)
                {
                    xxxPrefix = "-";
                    xxxPoint = log.StealPoint;
                    xxxColor = CSReadOnly.COLOR_HEX_RED_BRIGHT;
                }

                if (xxxPoint > 0)
                {
                    sbTempString.Append("[");
                    sbTempString.Append(xxxColor);
                    sbTempString.Append("]");
                    sbTempString.Append(xxxPrefix);
                    sbTempString.Append(CSUtils.Instance.GetString_Currency(xxxPoint));
                    sbTempString.Append("[-]");
                }
            }
        }

        return sbTempString.ToString();
    }

    private string Onxxx_PLogRevengeBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_8_Btn
    {
        // Same even-enabled, odd-disabled rule as the guild log revenge button.
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue - 1);
            if (log != null)
            {
                UIButton btn = cgo.GetComponent<UIButton>();
                if (log.LogType % 2 == 1)
                {
                    btn.isEnabled = false;
                }
                else
                {
                    btn.isEnabled = true;
                }
            }
        }

        return null;
    }

    private string Onxxx_PLogAttackType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_9_Type
    {
        // Same two-way icon split as Onxxx_GLogAttackType.
        resultType = ScriptNameType.ImageName;

        string result = string.Empty;
        if (keyValue > 0)
        {
            ChaosLog log = CSContentsLogManager.Instance.GetUserChaosLog((int)keyValue - 1);
            if (log != null)
            {
                if (log.LogType < 3)
                {
                    result = "Chaos_1057";
                }
                else
                {
                    result = "Chaos_1058";
                }
            }
        }
        return result;
    }

    private string Onxxx_g1_34_2_1_1_4_0_10_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_1_4_X_0_10_BG
    {
        // Striping for player log rows; KeyVar is the order after sorting and filtering, so
        // stripes alternate over the visible rows.
        resultType = ScriptNameType.ImageName;

        string retColor = string.Empty;
        if (KeyVar > 0 && KeyVar % 2 == 0)
        {
            retColor = "Chaos_1013";
        }
        else
        {
        }
        return retColor;
    }

    // 보상 정보
    private string Onxxx_InfoTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_0_0_Label
    {
        // Fixed localized title for the reward panel; it does not change with the tab.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__35");

        return result;
    }

    private string Onxxx_PointTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_1_1_Name
    {
        // Static captions for the points section; the values next to them come from
        // Onxxx_MyGuildPoint and Onxxx_MyPoint.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__36");

        return result;
    }
    private string Onxxx_MyGuildPointLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_1_2_0_Name
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__37");

        return result;
    }
    private string Onxxx_MyPointLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_1_3_0_Name
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__38");

        return result;
    }

    private string Onxxx_MyGuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_1_2_1_Value
    {
        // Shows the viewer's guild total from variable 18024, or an empty label when the viewer's
        // guild is not cached.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        // Reads the viewer's guild rather than the row key, since this label is outside any grid.
        long myGuildAID = CSPlayer.Instance.Get_GuildID_Me();
        Guild guild = GuildManager.Instance.Find_Guild(myGuildAID);
        if (guild != null)
        {
            long guildPoint = guild.GetVarValue(18024);
            result = CSUtils.Instance.GetString_Currency(guildPoint);
        }

        return result;
    }
    private string Onxxx_MyPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_1_3_1_Value
    {
        // Shows the viewer's own points from their guild member entry, the same variable 18123 the
        // member table sorts on; empty when no member entry is found.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        long guildID = CSPlayer.Instance.Get_GuildID_Me();
        // The member is looked up inside the viewer's guild by the viewer's own AID.
        GuildMember aMember = GuildManager.Instance.Find_GuildMember(guildID, CSPlayer.Instance.GetMyAID());
        if (aMember != null)
        {
            long point = aMember.GetVarValue(18123);
            result = CSUtils.Instance.GetString_Currency(point);
        }

        return result;
    }

    private string Onxxx_RankTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//2_2_2_1_Name
    {
        // Static captions for the rank section; the values come from Onxxx_MyGuildRank and
        // Onxxx_MyRank.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__39");

        return result;
    }
    private string Onxxx_MyGuildRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//2_2_2_2_0_Name
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__40");

        return result;
    }
    private string Onxxx_MyRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_2_3_0_Name
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__41");

        return result;
    }

    private string Onxxx_MyGuildRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_2_2_1_Value
    {
        // Shows the viewer's guild's 1-based position in the guild ranking followed by a localized
        // suffix, or "-" when the viewer has no guild or the guild is unranked.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = "-";

        // A guild ID of zero or below skips the search and keeps "-".
        long myGID = CSPlayer.Instance.Get_GuildID_Me();
        if (myGID > 0)
        {
            List<long> list = CSRankManager.Instance.GetChaosGuildRankList();
            int index = list.IndexOf(myGID);
            if (index >= 0)
            {
                // For a guild third in the list, index 2 gives "3" followed by the suffix.
                result = (index + 1).ToString() + CSUtils.GetLocalString("CSG1_34__42");
            }
        }

        return result;
    }
    private string Onxxx_MyRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_2_3_1_Value
    {
        // Same as Onxxx_MyGuildRank but searches the player ranking for the viewer's AID; the
        // filter does not affect it.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = "-";

        long myAID = CSPlayer.Instance.GetMyAID();
        if (myAID > 0)
        {
            List<long> list = CSRankManager.Instance.GetChaosPlayerRankList();
            int index = list.IndexOf(myAID);
            if (index >= 0)
            {
                result = (index + 1).ToString() + CSUtils.GetLocalString("CSG1_34__43");
            }
        }

        return result;
    }

    private string Onxxx_HighRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_3_1_Name
    {
        // Static caption for the top-three section.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__44");

        return result;
    }
    private string Onxxx_FirstRanker(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_3_2_0_Name
    {
        // Builds a localized prefix followed by the name of the guild at zero-based rank 0, or "-"
        // when no guild holds that rank.
        resultType = ScriptNameType.StringName;

        StringBuilder sb = new StringBuilder();
        sb.Append(CSUtils.GetLocalString("CSG1_34__45"));

        // Uses the same CSRankManager call as OnClickFirstBtn, so the label and the button agree
        // on which guild is first.
        long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(0);
        if (guildID > 0)
        {
            sb.Append(GuildManager.Instance.GetGuildName(guildID));
        }
        else
        {
            sb.Append("-");
        }

        return sb.ToString();
    }
    private string Onxxx_SecondRanker(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_3_3_0_Name
    {
        // Same as Onxxx_FirstRanker for zero-based rank 1, with its own prefix string.
        resultType = ScriptNameType.StringName;

        StringBuilder sb = new StringBuilder();
        sb.Append(CSUtils.GetLocalString("CSG1_34__46"));

        long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(1);
        if (guildID > 0)
        {
            sb.Append(GuildManager.Instance.GetGuildName(guildID));
        }
        else
        {
            sb.Append("-");
        }

        return sb.ToString();
    }
    private string Onxxx_ThirdRanker(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_3_4_0_Name
    {
        // Same as Onxxx_FirstRanker for zero-based rank 2, with its own prefix string.
        resultType = ScriptNameType.StringName;

        StringBuilder sb = new StringBuilder();
        sb.Append(CSUtils.GetLocalString("CSG1_34__47"));

        long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(2);
        if (guildID > 0)
        {
            sb.Append(GuildManager.Instance.GetGuildName(guildID));
        }
        else
        {
            sb.Append("-");
        }

        return sb.ToString();
    }

    private string Onxxx_FirstBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_3_2_1_Btn
    {
        // Enables the first-ranker button only when a guild holds rank 0; it returns null with
        // type None, so only the button state changes.
        resultType = ScriptNameType.None;

        UIButton btn = cgo.GetComponent<UIButton>();
        if (btn != null)
        {
            // The button is enabled first and disabled if needed, so it never keeps a disabled
            // state from an earlier ranking that had no first guild.
            btn.isEnabled = true;

            long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(0);
            if(guildID <= 0)
            {
                btn.isEnabled = false;
            }
        }

        return null;
    }
    private string Onxxx_SecondBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_3_3_1_Btn
    {
        resultType = ScriptNameType.None;

        UIButton btn = cgo.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = true;

            long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(1);
            if (guildID <= 0)
            {
                btn.isEnabled = false;
            }
        }

        return null;
    }
    private string Onxxx_ThirdBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_3_4_1_Btn
    {
        resultType = ScriptNameType.None;

        UIButton btn = cgo.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = true;

            long guildID = CSRankManager.Instance.GetGuildIDByChaosRank(2);
            if (guildID <= 0)
            {
                btn.isEnabled = false;
            }
        }

        return null;
    }
    private string Onxxx_PlunderBtnLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_2_3_2_1_0_Label
    {
        // One caption shared by all three top-ranker buttons.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        result = CSUtils.GetLocalString("CSG1_34__48");

        return result;
    }

    // Common

    private string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_4_TipLabel
    {
        // Tip text for the current tab: a localized string per tab, with the GuildList tab left
        // blank. OnChangeTab re-renders this label after every tab change.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (mCurrentTab == TableType.MyGuild)
        {
            // The member tab's tip also appends a value taken from GlobalInfo, with no separator
            // added between the two parts.
            result = CSUtils.GetLocalString("CSG1_34__49") + GlobalInfo.Instance.GetFIN_GLOVAR_PK_ENDTIMEE();
        }
        else if (mCurrentTab == TableType.GRank)
        {
            result = CSUtils.GetLocalString("CSG1_34__50");
        }
        else if (mCurrentTab == TableType.PRank)
        {
            result = CSUtils.GetLocalString("CSG1_34__51");
        }
        else if (mCurrentTab == TableType.GLog)
        {
            result = CSUtils.GetLocalString("CSG1_34__52");
        }
        else if (mCurrentTab == TableType.PLog)
        {
            result = CSUtils.GetLocalString("CSG1_34__53");
        }
        else if (mCurrentTab == TableType.GuildList)
        {
            result = string.Empty;
        }
        return result;
    }

    private string Onxxx_PageLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)//g1_34_2_1_3_2_PageLabel
    {
        // Shows the guild list page as current/total straight from GuildManager, for example
        // "2/5"; RefreshGrid re-renders it whenever the GuildList tab is shown.
        resultType = ScriptNameType.StringName;

        long curPage = GuildManager.Instance.CurGuildPage;
        long totalPage = GuildManager.Instance.TotalGuildPage;

        return curPage + "/" + totalPage;
    }

    private string Onxxx_FilterToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Pushes the stored filter value for the current tab into the filter toggle; on other tabs
        // the toggle's value is left alone.
        resultType = ScriptNameType.None;

        if (cgo)
        {
            UIToggle toggle = cgo.GetComponent<UIToggle>();
            if (toggle)
            {
                // Setting toggle.value here can raise the toggle's change event, which reaches
                // OnChangeFilter; the value it stores is the one already held.
                if (mCurrentTab == TableType.PRank)
                {
                    toggle.value = mPRankFilter;
                }
                else if (mCurrentTab == TableType.PLog)
                {
                    toggle.value = mPLogFilter;
                }
            }
        }

        return null;
    }

    private string Onxxx_g1_34_2_1_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Caption beside the filter toggle: one string for PRank and another for PLog, empty on
        // the tabs where the toggle is hidden.
        resultType = ScriptNameType.StringName;

        string result = string.Empty;
        if (mCurrentTab == TableType.PRank)
        {
            result = CSUtils.GetLocalString("CSG1_34__54");
        }
        else if (mCurrentTab == TableType.PLog)
        {
            result = CSUtils.GetLocalString("CSG1_34__55");
        }

        return result;
    }

    #endregion

    #region Label Utils
    /// <summary>
    /// Wraps the text in an NGUI colour tag, bright green when the AID is the viewer's own and
    /// black otherwise, then closes it with [-]. For example, another player's name becomes the
    /// black tag, the name, then [-].
    /// </summary>
    private string SetLabelColorMine(long userAID, string text)
    {
        string result = string.Empty;

        // Only the viewer's own AID counts here; guildmates are not told apart as they are in
        // SetLabelColor.
        if (CSPlayer.Instance.GetMyAID() == userAID)
        {
            result += "[" + CSReadOnly.COLOR_HEX_GREEN_BRIGHT + "]";
        }
        else
        {
            result += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
        }
        result += text;
        // The closing [-] drops back to the previous colour, so the tag affects only this text.
        result += "[-]";

        return result;
    }

    /// <summary>
    /// Three-way colouring for player rows: green for the viewer, a fixed highlight colour for
    /// players in the viewer's guild, and black for everyone else or when the viewer has no guild.
    /// </summary>
    private string SetLabelColor(long userAID, string text)
    {
        string result = string.Empty;

        if (CSPlayer.Instance.GetMyAID() == userAID)
        {
            result += "[" + CSReadOnly.COLOR_HEX_GREEN_BRIGHT + "]";
        }
        else
        {
            // Both guild IDs come from GuildManager.GetGuildID by AID, unlike the grid filter,
            // which uses CSPlayer.Get_GuildID.
            long curID = GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
            long tarID = GuildManager.Instance.GetGuildID(userAID);
            // A viewer guild ID of 0 means no guild; checking it first keeps guildless players
            // from matching each other as guildmates.
            if (curID == 0)
            {
                result += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
            }
            else if (curID == tarID)
            {
                // The highlight is a literal hex tag rather than a CSReadOnly constant.
                result += "[063ACFFF]";
            }
            else
            {
                result += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
            }
        }
        result += text;
        result += "[-]";

        return result;
    }

    /// <summary>
    /// Colours a guild's text green when it is the viewer's guild and black otherwise; a viewer
    /// with guild ID 0 sees every guild in black.
    /// </summary>
    private string SetLabelColorByGuild(long guildAID, string text)
    {
        string result = string.Empty;

        long curID = GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
        long tarID = guildAID;
        // The zero check comes first, so a viewer without a guild never matches a guild whose ID
        // is 0.
        if (curID == 0)
        {
            result += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
        }
        else if (curID == tarID)
        {
            result += "[" + CSReadOnly.COLOR_HEX_GREEN_BRIGHT + "]";
        }
        else
        {
            result += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
        }

        result += text;
        result += "[-]";

        return result;
    }
    #endregion

    #region Data
    /// <summary>
    /// Returns the viewer's guild members as AIDs, ordered by points from highest to lowest and,
    /// when points are equal, by duty value from lowest to highest. An uncached guild gives an
    /// empty list, which leaves the member grid empty.
    /// </summary>
    private List<long> GetMyGuildRankList()
    {
        long myGID = CSPlayer.Instance.Get_GuildID_Me();
        Guild myGuild = GuildManager.Instance.Find_Guild(myGID);
        // A new empty list is returned here so the caller's loop has nothing to add.
        if (myGuild == null)
        {
            return new List<long>();
        }

        // The list object returned by GetList_Member is the one cleared and refilled below and
        // handed back to the caller.
        List<long> memberList = myGuild.GetList_Member();

        List<MemberRankInfo> list = new List<MemberRankInfo>();
        for (int i = 0; i < memberList.Count; ++i)
        {
            long memAID = memberList[i];
            // Each member is looked up by guild and AID so its point and duty variables can be
            // read into a MemberRankInfo.
            GuildMember aMember = GuildManager.Instance.Find_GuildMember(myGID, memAID);

            long Point = aMember.GetVarValue(18123);
            long Duty = aMember.GetVarValue(18103);

            MemberRankInfo tempInfo;
            tempInfo.UserID = memAID;
            tempInfo.Point = Point;
            tempInfo.Duty = Duty;

            list.Add(tempInfo);
        }

        // LINQ orderby is a stable sort, so members with equal points and equal duty keep their
        // order from GetList_Member. Example: points 500, 800, 800 with duty 3, 2, 1 give the
        // order 800/duty 1, 800/duty 2, 500/duty 3.
        var sortedList =
            from info in list
            orderby info.Point descending, info.Duty
            select info;

        // The query is deferred and reads the separate MemberRankInfo list, so clearing memberList
        // before enumerating it does not change the result.
        memberList.Clear();
        foreach (MemberRankInfo info in sortedList)
        {
            memberList.Add(info.UserID);
        }

        // Row order in the member grid, and therefore the rank shown from KeyVar, comes straight
        // from this order.
        return memberList;
    }
    #endregion

    #region Utilities
    /// <summary>
    /// Finds the ChaosReward row for a rank: it takes every row whose CHAOSREWARD_RANK_TYPE equals
    /// the type (0 for players, 1 for guilds) and returns the first one whose FROM–TO range
    /// contains the order. Returns 0 when no row matches.
    /// </summary>
    private long GetChaosRewardID(long type, long order)
    {
        long reward = 0;

        // The type is compared as text, so it is converted with ToString to match the CSV column.
        List<long> kList = CSVDataParser.Instance.GetColumnSameList("ChaosReward", "CHAOSREWARD_RANK_TYPE", type.ToString());
        for (int i = 0; i < kList.Count; i++)
        {
            long from    = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_RANK_FROM", kList[i]);
            long to      = CSVDataParser.Instance.GetCSVIntData("ChaosReward", "CHAOSREWARD_RANK_TO", kList[i]);
            // Both ends are inclusive; with ranges 1–1, 2–3 and 4–10, order 3 matches the second
            // row and order 11 matches none, leaving 0.
            if (from <= order && order <= to)
            {
                reward = kList[i];
                break;
            }
        }

        // The first match wins, so overlapping ranges resolve to whichever row GetColumnSameList
        // lists first.
        return reward;
    }
    #endregion

    #region Pages Functions

    /// <summary>
    /// Shows only the given table: hides every column and list child, picks the children at index
    /// (int)type, sets the list panel's clip region, shows or hides the page controls, then asks
    /// for the grid to be rebuilt and resets the scroll position.
    /// </summary>
    private void RefreshGrid(TableType type)
    {
        // column clear
        Transform tabContainer = GetUIGameObject("g1_34_2_1_0_ColumnGroup");

        // list clear
        Transform listContainer = GetUIGameObject("g1_34_2_1_1_List");

        // control active
        Transform pageContainer = GetUIGameObject("g1_34_2_1_3_PageUI");

        // The two log tables get a clip region that starts higher and is taller (380 against 345)
        // than the other tables.
        UIPanel pannel = listContainer.GetComponent<UIPanel>();
        // The region is set on every call so switching from a log tab back to a table restores the
        // shorter region.
        if (type == TableType.GLog || type == TableType.PLog)
        {
            pannel.baseClipRegion = new Vector4(-160, -30, 626, 380);
        }
        else
        {
            pannel.baseClipRegion = new Vector4(-160, -47, 626, 345);
        }

        // Page controls belong to the GuildList tab only; showing them also refreshes the page
        // label through Onxxx_PageLabel.
        if (type == TableType.GuildList)
        {
            pageContainer.gameObject.SetActive(true);
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_34", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_34_2_1_3_2_PageLabel");
        }
        else
        {
            pageContainer.gameObject.SetActive(false);
        }

        // Every child is hidden first so the table shown before does not stay visible under the
        // new one.
        var count = tabContainer.childCount;
        for (int it = 0; it < count; ++it)
        {
            GameObject go = tabContainer.GetChild(it).gameObject;
            go.SetActive(false);
        }

        count = listContainer.childCount;
        for (int it = 0; it < count; ++it)
        {
            GameObject go = listContainer.GetChild(it).gameObject;
            go.SetActive(false);
        }

        // Child order under both containers must follow TableType, since the enum value is used as
        // the index.
        Transform goColumn = tabContainer.GetChild((int)type);
        if (goColumn == null)
        {
            return;
        }

        Transform goContent = listContainer.GetChild((int)type);
        if (goContent == null)
        {
            return;
        }

        // active시 grid sort, reposition도 되기 때문에 기존 방식으로 한 번 datagrid를 갱신해줘야 한다
        goColumn.gameObject.SetActive(true);
        // The list child is activated before UpdateGrid so that its grid exists in the active
        // hierarchy when UpdateGridControls fills it.
        goContent.gameObject.SetActive(true);

        // Requests a rebuild of the grid named after the activated child; that name is what
        // UpdateGridControls matches to pick the data source.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_34", goContent.gameObject.name, 0);

        // The scroll view is reset to the top so a new table does not open at the previous table's
        // scroll offset.
        UIScrollView scrollView = listContainer.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Rebuilds the current tab's table and resets the scroll view again after the inner call; used
    /// by tab and filter changes.
    /// </summary>
    public void RefreshGrid()
    {
        RefreshGrid(mCurrentTab);

        Transform listContainer = GetUIGameObject("g1_34_2_1_1_List");
        UIScrollView scrollView = listContainer.GetComponent<UIScrollView>();
        // Unlike the inner method, this call has no null check on the scroll view.
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Rebuilds the current tab through the same path as RefreshGrid, without the extra scroll
    /// reset.
    /// </summary>
    public void UpdateGrid()
    {
        RefreshGrid(mCurrentTab);
    }

    /// <summary>
    /// Opens the screen on the player ranking tab: turns on toggle 2 and calls OnChangeTab with the
    /// same object, so the grid, tip label and filter toggle are set even if no toggle event fires.
    /// Then sets the title and opens the top HUD.
    /// </summary>
    public void InitUI()
    {
        GameObject goBtn = GetGameObject("g1_34_2_0_2_Tab");
        // ToggleOn is called before OnChangeTab so the toggle's value is true when OnChangeTab
        // checks it.
        TSingleton<CSUtilManager>.Instance.ToggleOn(goBtn);
        // The index 2 matches TableType.PRank and the default value of mCurrentTab.
        OnChangeTab(2, goBtn);

        string title = CSUtils.GetLocalString("CSG1_34__1");
        SetTitle(title);

        // The top HUD is opened last, after the tab and title are set.
        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }

    /// <summary>
    /// Runs every frame to close the reward popup: when any object is selected whose name contains
    /// neither "g1_40" nor one of the two reward button names, the popup is deleted and the
    /// selection cleared.
    /// </summary>
    public void Update(){
        if(UICamera.selectedObject){
            GameObject selectedObj = UICamera.selectedObject;
            string ObjName = selectedObj.name;
            // The checks use Contains, so any selected object whose name includes "g1_40" keeps
            // the popup open, including objects named after the popup itself.
            if(!ObjName.Contains("g1_40")){
                if(!ObjName.Contains("g1_34_2_1_1_2_0_10_Btn")){
                    if(!ObjName.Contains("g1_34_2_1_1_1_0_8_Btn")){
                        // The reward buttons are excluded so the click that opens the popup
                        // through OnClickRewardBtn or OnClickGRewardBtn does not close it in the
                        // same frame.
                        TSingleton<UIPrefabManager>.Instance.UIDelete("g1_40");
                        UICamera.selectedObject = null;
                    }
                }
            }
        }
    }
    #endregion
}
