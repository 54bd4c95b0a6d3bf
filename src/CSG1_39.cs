/*
 * Runs a two-tab screen built on UIManager2: the PLog tab lists recent ChaosLog entries of types 3
 * and 4 that are less than three days old, and the Recommend tab lists ranked players from other
 * guilds whose power is close to the player's own. InitUIManager maps control names to provider
 * methods that return text or sprite names, and wires buttons and tab toggles. UpdateGridControls
 * fills each grid with row keys: a log index plus one for PLog rows, a player ID for Recommend
 * rows. The row providers and click handlers later receive that key and look the entry up again.
 * InitUI restores the saved tab through SelectToggle, then OnChangeTab and RefreshGrid;
 * OnBackButton saves the tab again. mTargetUserID carries the chosen opponent from a plunder click
 * to OnCheckSquadFormationStateConfirm.
 */
using System;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using System.Text;
using UnityEngine;

/// <summary>
/// Every Onxxx_ method has the ProcessSpecialControlFn shape. It returns a string and sets
/// resultType so the caller knows whether the string is text (StringName), a sprite (ImageName), or
/// nothing to draw (None), in which case the method only changes the control it was given.
/// </summary>
public class CSG1_39 : UIManager2 {
    /// <summary>
    /// The numeric values are also used as child indexes. RefreshGrid picks the column header and
    /// the list grid by (int)type, SelectToggle picks the tab toggle by the same index, and
    /// CSPlayer.ChaosLastSelectTab stores it, so reordering these members shifts every one of those
    /// lookups.
    /// </summary>
    public enum TableType : int {
        PLog = 0,
        Recommend,
    }

    /// <summary>
    /// Starts as PLog (0) until OnChangeTab assigns it. The description labels read it to choose
    /// their text, and RefreshGrid and UpdateGrid read it to choose the grid.
    /// </summary>
    TableType mCurrentTab;
    bool mPRankFilter;
    bool mPLogFilter;
    /// <summary>
    /// Written by the two plunder click handlers just before the squad formation check. It is kept
    /// in a field because OnCheckSquadFormationStateConfirm takes no arguments and reads it from
    /// here.
    /// </summary>
    Int64 mTargetUserID;

    public CSG1_39() {
    }

	protected override void OnDestroy()
	{
        Release();
	}

	/// <summary>
	/// Clears both CSRankManager flags: IsFromChaosLogUI is set in InitUI and IsDirectPlunder in
	/// OnCheckSquadFormationStateConfirm. The current tab is saved before base.OnBackButton runs,
	/// so InitUI can reopen on the same tab.
	/// </summary>
	public override void OnBackButton()
	{
        CSRankManager.Instance.IsFromChaosLogUI = false;
        CSRankManager.Instance.IsDirectPlunder = false;

        CSPlayer.Instance.ChaosLastSelectTab = (int)mCurrentTab;
        base.OnBackButton();
	}

	protected override void InitUIManager() {
        // 기본 및 컨트롤 핸들러 초기화
        base.InitUIManager();
 
        // Each key is a control name in the g1_39 layout. Some providers serve more than one
        // control: both label variants of each tab, and the plunder and enter labels in both
        // grids.
        SpecialControlHandler.Add("g1_39_1_1_0_Title", new ProcessSpecialControlFn(this.Onxxx_TitleLabel));
        SpecialControlHandler.Add("g1_39_2_2_2_Label", new ProcessSpecialControlFn(this.Onxxx_ResourceLabel0));
        SpecialControlHandler.Add("g1_39_2_3_Desc", new ProcessSpecialControlFn(this.Onxxx_DescLabel));
        SpecialControlHandler.Add("g1_39_2_12_Desc", new ProcessSpecialControlFn(this.Onxxx_DescLabel2));
        SpecialControlHandler.Add("g1_39_2_4_0_1_Name", new ProcessSpecialControlFn(this.Onxxx_TabLabel0));
        SpecialControlHandler.Add("g1_39_2_4_1_1_Name", new ProcessSpecialControlFn(this.Onxxx_TabLabel1));
        SpecialControlHandler.Add("g1_39_2_4_0_2_Name", new ProcessSpecialControlFn(this.Onxxx_TabLabel0));
        SpecialControlHandler.Add("g1_39_2_4_1_2_Name", new ProcessSpecialControlFn(this.Onxxx_TabLabel1));
        SpecialControlHandler.Add("g1_39_2_5_1_3_0_Name", new ProcessSpecialControlFn(this.Onxxx_RankColumnLabel));
        SpecialControlHandler.Add("g1_39_2_5_1_3_1_Name", new ProcessSpecialControlFn(this.Onxxx_NameColumnLabel));
        SpecialControlHandler.Add("g1_39_2_5_1_3_2_Name", new ProcessSpecialControlFn(this.Onxxx_LevelColumnLabel));
        SpecialControlHandler.Add("g1_39_2_5_1_3_3_Name", new ProcessSpecialControlFn(this.Onxxx_PointColumnLabel));
        SpecialControlHandler.Add("g1_39_2_5_1_3_4_Name", new ProcessSpecialControlFn(this.Onxxx_PowerColumnLabel));

        // Controls in the Recommend rows. For these, keyValue is the player ID stored by
        // UpdateGridControls.
        SpecialControlHandler.Add("g1_39_2_6_1_0_1_Rank", new ProcessSpecialControlFn(this.Onxxx_PlayerRank));
        SpecialControlHandler.Add("g1_39_2_6_1_0_2_Name", new ProcessSpecialControlFn(this.Onxxx_PlayerName));
        SpecialControlHandler.Add("g1_39_2_6_1_0_3_Level", new ProcessSpecialControlFn(this.Onxxx_PlayerLevel));
        SpecialControlHandler.Add("g1_39_2_6_1_0_4_GuildName", new ProcessSpecialControlFn(this.Onxxx_PlayerGuildName));
        SpecialControlHandler.Add("g1_39_2_6_1_0_5_Point", new ProcessSpecialControlFn(this.Onxxx_PlayerPoint));
        SpecialControlHandler.Add("g1_39_2_6_1_0_6_Power", new ProcessSpecialControlFn(this.Onxxx_PlayerPower));
        SpecialControlHandler.Add("g1_39_2_6_1_0_7_Btn", new ProcessSpecialControlFn(this.Onxxx_PRankRevengeBtn));
        SpecialControlHandler.Add("g1_39_2_6_1_0_7_0_Label", new ProcessSpecialControlFn(this.Onxxx_PlunderBtnLabel));
        SpecialControlHandler.Add("g1_39_2_6_1_0_9_0_Label", new ProcessSpecialControlFn(this.Onxxx_EnterBtnLabel));
        SpecialControlHandler.Add("g1_39_2_6_1_0_10_BG", new ProcessSpecialControlFn(this.Onxxx_g1_39_2_6_1_0_10_BG));
        SpecialControlHandler.Add("g1_39_2_6_1_0_11_PowerIcon", new ProcessSpecialControlFn(this.Onxxx_g1_39_2_6_1_0_11_PowerIcon));

        // Controls in the PLog rows. For these, keyValue is the log index plus one, so each
        // provider subtracts one before calling GetUserChaosLog.
        SpecialControlHandler.Add("g1_39_2_6_0_0_1_Sprite", new ProcessSpecialControlFn(this.Onxxx_PLogResult));
        SpecialControlHandler.Add("g1_39_2_6_0_0_2_Opponent", new ProcessSpecialControlFn(this.Onxxx_PLogOpponent));
        SpecialControlHandler.Add("g1_39_2_6_0_0_3_OpponentGuild", new ProcessSpecialControlFn(this.Onxxx_PLogOpponentGuild));
        SpecialControlHandler.Add("g1_39_2_6_0_0_4_Desc", new ProcessSpecialControlFn(this.Onxxx_PLogDesc));
        SpecialControlHandler.Add("g1_39_2_6_0_0_5_Time", new ProcessSpecialControlFn(this.Onxxx_PLogTime));
        SpecialControlHandler.Add("g1_39_2_6_0_0_6_Point", new ProcessSpecialControlFn(this.Onxxx_PLogPoint));
        SpecialControlHandler.Add("g1_39_2_6_0_0_10_Btn", new ProcessSpecialControlFn(this.Onxxx_PLogRevengeBtn));
        SpecialControlHandler.Add("g1_39_2_6_0_0_10_0_Label", new ProcessSpecialControlFn(this.Onxxx_PlunderBtnLabel));
        SpecialControlHandler.Add("g1_39_2_6_0_0_8_0_Label", new ProcessSpecialControlFn(this.Onxxx_EnterBtnLabel));
        SpecialControlHandler.Add("g1_39_2_6_0_0_7_Type", new ProcessSpecialControlFn(this.Onxxx_PLogAttackType));
        SpecialControlHandler.Add("g1_39_2_6_0_0_11_BG", new ProcessSpecialControlFn(this.Onxxx_g1_39_2_6_0_0_11_BG));
        SpecialControlHandler.Add("g1_39_2_7_0_Name", new ProcessSpecialControlFn(this.Onxxx_ChaosBtnLabel));
        SpecialControlHandler.Add("g1_39_2_8_Power", new ProcessSpecialControlFn(this.Onxxx_MyPowerLabel));
        SpecialControlHandler.Add("g1_39_2_9_Point", new ProcessSpecialControlFn(this.Onxxx_MyPointLabel));
        SpecialControlHandler.Add("g1_39_2_10_AutoTip", new ProcessSpecialControlFn(this.Onxxx_AutoTipLabel));

        // Buttons and toggles are wired after the control providers are registered.
        InitButtonHandler();
        InitToggleHandler();
	}

	/// <summary>
	/// The ParamGameObject variants pass the clicked button to the handler. The handler reads the
	/// row key from that button's UIContents component.
	/// </summary>
	void InitButtonHandler()
	{
        EventButtonAdder("g1_39_1_0_BackBtn", "OnClickBackBtn");
        EventButtonAdder_ParamGameObject("g1_39_2_6_0_0_10_Btn", "OnClickPLogPlunderBtn");
        EventButtonAdder_ParamGameObject("g1_39_2_6_0_0_9_Btn", "OnClickPLogInfoBtn");
        EventButtonAdder_ParamGameObject("g1_39_2_6_0_0_8_Btn", "OnClickPLogEnterBtn");

        EventButtonAdder_ParamGameObject("g1_39_2_6_1_0_7_Btn", "OnClickUserPlunderBtn");
        EventButtonAdder_ParamGameObject("g1_39_2_6_1_0_8_Btn", "OnClickUserInfoBtn");
        EventButtonAdder_ParamGameObject("g1_39_2_6_1_0_9_Btn", "OnClickUserEnterBtn");

        EventButtonAdder("g1_39_2_7_ChaosBtn", "OnClickChaosBtn");
	}

    protected void InitToggleHandler() {
        // The toggle parameter is the TableType value, which OnChangeTab casts back to the enum.
        EventToggleAdder("g1_39_2_4_0_Tab", "OnChangeTab", (int)TableType.PLog);
        EventToggleAdder("g1_39_2_4_1_Tab", "OnChangeTab", (int)TableType.Recommend);
    }

    /// <summary>
    /// The base class runs first, then this method rebuilds whichever of the two grids is named by
    /// a_GO. Any other grid name is left to the base class. In both grids, VarName holds the
    /// 1-based row position.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, Int64 a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g1_39_2_6_1_PRankGrid")
        {
            // The builder's data is initialised first, one entry is added per list item, and
            // AddMakeTable builds the rows only after every entry is in.
            a_GridBuilder.InitDataWithoutDelete(this);
            List<Int64> lList = GetRecommendList();
            for (int i = 0; i < lList.Count; i++)
            {
                LanvoTra.SortingData2 lKeyValue = new LanvoTra.SortingData2();
                // Recommend rows are keyed by player ID with no offset. That is why the user click
                // handlers use GetKeyValue() directly and reject values of zero or less.
                lKeyValue.KeyValue = lList[i];
                lKeyValue.VarName = i + 1;
                a_GridBuilder.AddData(i, lKeyValue);
            }
            a_GridBuilder.AddMakeTable(this, false);
        }
        else if (a_GO.name == "g1_39_2_6_0_PLogGrid")
        {
            a_GridBuilder.InitDataWithoutDelete(this);
            List<Int64> lList = GetRecentLogList();
            for (int i = 0; i < lList.Count; i++)
            {
                Int64 lLogIndex = lList[i];
                LanvoTra.SortingData2 lKeyValue = new LanvoTra.SortingData2();
                // The index is shifted by one so that log 0 gets key 1. Every PLog provider treats
                // a key of zero or less as empty. For example, log index 0 is stored as 1, and
                // OnClickPLogPlunderBtn subtracts 1 to get index 0 back.
                lKeyValue.KeyValue = lLogIndex + 1;
                lKeyValue.VarName = i + 1;
                a_GridBuilder.AddData(i, lKeyValue);
            }
            a_GridBuilder.AddMakeTable(this, false);
        }
    }

	void OnClickBackBtn() {
        OnBackButton();
	}

    /// <summary>
    /// Input is locked first, and each early exit unlocks it again. The attack goes ahead only when
    /// the log's attacker has a positive guild ID that differs from the player's own, and only
    /// after the squad formation check returns true.
    /// </summary>
    void OnClickPLogPlunderBtn(GameObject go) {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents lContents = go.GetComponent<UIContents>();
        if (lContents == null) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        // Turns the row key back into the log index that UpdateGridControls shifted by one.
        Int64 lIndex = lContents.GetKeyValue() - 1;
        ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
        if (lLog == null) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        Int64 lUserAID = lLog.AtkAID;
        Int64 lGuildID = CSPlayer.Instance.Get_GuildID(lUserAID);
        if (lGuildID <= 0) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }
        Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();
        if (lGuildID == lMyGuildID) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        // A positive attacker ID is stored as the target before the check. That way
        // OnCheckSquadFormationStateConfirm can use it, whether it runs immediately here or is
        // invoked separately.
        if (lUserAID > 0) {
            mTargetUserID = lUserAID;
            if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState((Int64)eWeekRaidType.CHAOS, 0) == true) {
                OnCheckSquadFormationStateConfirm();
            }
        }
    }

    /// <summary>
    /// Looks up the log behind the row and sends a scout user info request for that log's attacker.
    /// </summary>
    void OnClickPLogInfoBtn(GameObject go) {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents lContents = go.GetComponent<UIContents>();
        if (lContents == null) {
            return;
        }

        Int64 lIndex = lContents.GetKeyValue() - 1;
        ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
        if (lLog == null) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        Int64 lUserAID = lLog.AtkAID;

        CSGameConnector.Instance.RequestScoutUserInfo(lUserAID);
    }

    /// <summary>
    /// Looks up the log behind the row and sends a guild chaos request with the attacker's guild
    /// ID.
    /// </summary>
    void OnClickPLogEnterBtn(GameObject go) {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents lContents = go.GetComponent<UIContents>();
        if (lContents == null) {
            return;
        }

        Int64 lIndex = lContents.GetKeyValue() - 1;
        ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
        if (lLog == null) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        Int64 lUserAID = lLog.AtkAID;
        Int64 lGuildID = CSPlayer.Instance.Get_GuildID(lUserAID);
        if (lGuildID <= 0) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }

        LanvoTra.PlayerData.GuildManager.Instance.Request_GuildChaos(lGuildID);
    }

    /// <summary>
    /// Works like OnClickPLogPlunderBtn, but the row key is already the target's player ID, so
    /// nothing is subtracted from it.
    /// </summary>
    void OnClickUserPlunderBtn(GameObject go) {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents lContents = go.GetComponent<UIContents>();
        if (lContents == null) {
            return;
        }

        Int64 lUserAID = lContents.GetKeyValue();
        if (lUserAID <= 0) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        Int64 lGuildID = CSPlayer.Instance.Get_GuildID(lUserAID);
        if (lGuildID <= 0) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }
        Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();
        if (lGuildID == lMyGuildID) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        if (lUserAID > 0) {
            mTargetUserID = lUserAID;

            
            if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState((Int64)eWeekRaidType.CHAOS, 0) == true) {
                OnCheckSquadFormationStateConfirm();
            }
        }
    }

    /// <summary>
    /// Requests scout info for the row's player ID, as long as that ID is positive.
    /// </summary>
    void OnClickUserInfoBtn(GameObject go) {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents lContents = go.GetComponent<UIContents>();
        if (lContents == null) {
            return;
        }

        Int64 lUserAID = lContents.GetKeyValue();
        if (lUserAID <= 0) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        CSGameConnector.Instance.RequestScoutUserInfo(lUserAID);
    }

    /// <summary>
    /// Sends a guild chaos request with the guild ID of the row's player.
    /// </summary>
    void OnClickUserEnterBtn(GameObject go) {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents lContents = go.GetComponent<UIContents>();
        if (lContents == null) {
            return;
        }

        Int64 lUserAID = lContents.GetKeyValue();
        if (lUserAID <= 0) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            return;
        }

        Int64 lGuildID = CSPlayer.Instance.Get_GuildID(lUserAID);
        if (lGuildID <= 0) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }

        LanvoTra.PlayerData.GuildManager.Instance.Request_GuildChaos(lGuildID);
    }

    /// <summary>
    /// The condition is greater than or equal, so a guild ID of zero also passes. The method then
    /// locks input, requests the guild list, sets IsOpenChaosUI, and requests the chaos rank list.
    /// </summary>
    void OnClickChaosBtn() {
        Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();

        if (lMyGuildID >= 0) {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
            LanvoTra.PlayerData.GuildManager.Instance.Request_GuildList();
            CSRankManager.Instance.IsOpenChaosUI = true;
            CSRankManager.Instance.RequestChaosRankList();
        }
    }

	/// <summary>
	/// Each toggle calls this when its value changes, but only the toggle that has just turned on
	/// does anything. It sets mCurrentTab first, so the two description refresh messages and
	/// RefreshGrid all see the new tab.
	/// </summary>
	void OnChangeTab(int a_Param, GameObject a_GO) {
		if (a_GO != null) {
			UIToggle lToggle = a_GO.GetComponent<UIToggle>();
			if (lToggle != null) {
				if (lToggle.value == true) {
					if (CSUtils.IsDebug()) {
						Debug.Log((a_Param + "tab"));
					}
					mCurrentTab = (TableType)a_Param;

                    // Both description labels build their text from mCurrentTab, so they are asked
                    // to update whenever the tab changes.
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_39", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g1_39_2_3_Desc");
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_39", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g1_39_2_12_Desc");
                    RefreshGrid();
				}
			}
		}
	}

    //cgo is from which gameobject, keyVar means the modifier of target group variable
    string Onxxx_TitleLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__1");

        return xxxStr;
    }

    /// <summary>
    /// Returns the CSReadOnly.DEF_NAME_UI_1381 constant as a sprite name.
    /// </summary>
    string Onxxx_ResourceIcon0(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string xxxStr = string.Empty;

        xxxStr = CSReadOnly.DEF_NAME_UI_1381;

        return xxxStr;
    }

    /// <summary>
    /// Shows the CHAOS_PLAY_COUNT value over a fixed maximum. For example, a count of 3 gives
    /// "3/10".
    /// </summary>
    string Onxxx_ResourceLabel0(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder xxxStr = new StringBuilder();

        Int64 lPlayPoint = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData((Int64)ePlayerKeyType.PLAYER, (Int64)eStatusVar.CHAOS_PLAY_COUNT);
        Int64 lMaxPlayPoint = 10;
        
        xxxStr.Append(lPlayPoint);
        xxxStr.Append("/");
        xxxStr.Append(lMaxPlayPoint);

        return xxxStr.ToString();
    }

    /// <summary>
    /// Text is wrapped in NGUI colour tags of the form [RRGGBBAA], and [-] closes each tag. On the
    /// PLog tab the player's name gets alpha 00, so it is drawn transparent, while the two local
    /// strings are drawn in opaque black.
    /// </summary>
    string Onxxx_DescLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (mCurrentTab == TableType.PLog)
        {
            string lMyName = CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetMyAID());
            string lBlackComment = "[FFFFFF00]" + lMyName + "[-][000000FF]" + CSUtils.GetLocalString("CSG1_39__19") + "[-]";
            xxxStr = lBlackComment + "[000000FF]" + CSUtils.GetLocalString("CSG1_39__2") + "[-]";
        }
        else if (mCurrentTab == TableType.Recommend)
        {
            xxxStr = "[000000FF]" + CSUtils.GetLocalString("CSG1_39__13") + "[-]";
        }

        return xxxStr;
    }

    /// <summary>
    /// Builds the same PLog string as Onxxx_DescLabel with the colours swapped: the name is drawn
    /// in FFB401 and the local strings get alpha 00. Layering the two labels therefore shows every
    /// part exactly once, each in its own colour. On the Recommend tab this returns an empty
    /// string.
    /// </summary>
    string Onxxx_DescLabel2(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (mCurrentTab == TableType.PLog)
        {
            string lMyName = CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetMyAID());
            string lBlackComment = "[FFB401FF]" + lMyName + "[-][00000000]" + CSUtils.GetLocalString("CSG1_39__19") + "[-]";
            xxxStr = lBlackComment + "[00000000]" + CSUtils.GetLocalString("CSG1_39__2") + "[-]";
        }
        else if (mCurrentTab == TableType.Recommend)
        {
        }

        return xxxStr;
    }

    /// <summary>
    /// Registered for both name controls of tab 0. Onxxx_TabLabel1 covers tab 1 in the same way.
    /// </summary>
    string Onxxx_TabLabel0(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__3");

        return xxxStr;
    }

    string Onxxx_TabLabel1(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__4");

        return xxxStr;
    }

    string Onxxx_RankColumnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__7");

        return xxxStr;
    }

    string Onxxx_NameColumnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__8");

        return xxxStr;
    }

    string Onxxx_LevelColumnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__9");

        return xxxStr;
    }

    string Onxxx_PointColumnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__10");

        return xxxStr;
    }

    string Onxxx_PowerColumnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__11");

        return xxxStr;
    }

    /// <summary>
    /// The rank is the key's 1-based position in the chaos player rank list. For example, an ID at
    /// index 4 shows "5", and an ID missing from the list shows "-".
    /// </summary>
    string Onxxx_PlayerRank(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = "-";
        List<Int64> lRankList = CSRankManager.Instance.GetChaosPlayerRankList();
        int lIndexOf = lRankList.IndexOf(keyValue);
        if (lIndexOf >= 0) {
            xxxStr = (lIndexOf + 1).ToString();
        }

        return xxxStr;
    }

    /// <summary>
    /// Returns an empty string when the key is zero or negative.
    /// </summary>
    string Onxxx_PlayerName(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            xxxStr = CSUsersInfo.Instance.GetPlayerName(keyValue);
        }
        
        return xxxStr;
    }

    string Onxxx_PlayerLevel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            xxxStr = "" + CSUsersInfo.Instance.GetPlayerLevel(keyValue);
        }

        return xxxStr;
    }

    /// <summary>
    /// Resolves the player's guild ID and then the guild itself. If Find_Guild returns null, the
    /// label stays empty.
    /// </summary>
    string Onxxx_PlayerGuildName(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            Int64 lGuildID = CSPlayer.Instance.Get_GuildID(keyValue);
            LanvoTra.PlayerData.Guild lGuild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(lGuildID);
            if (lGuild != null) {
                xxxStr = lGuild.Name;
            }
        }

        return xxxStr;
    }

    //유저 포인트 문자열
    string Onxxx_PlayerPoint(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (keyValue > 0 && keyValue > 0) {
            Int64 lPoint = CSRankManager.Instance.GetChaosPlayerPoint(keyValue);
            xxxStr = CSUtils.Instance.GetString_Currency(lPoint);
        }

        return xxxStr;
    }

    //유저 파워 문자열
    string Onxxx_PlayerPower(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder xxxStr = new StringBuilder();

        if (keyValue > 0) {
            Int64 lPower = CSPlayer.Instance.GetPlayerInfo(keyValue).GetPlayerData(0, (Int64)eStatusVar.LAST_MAX_PWR); 
            xxxStr.Append(CSUtils.Instance.GetString_Currency(lPower));
        }

        return xxxStr.ToString();
    }

    /// <summary>
    /// Only enables or disables the row button and returns null. The button is disabled when the
    /// target is in the player's guild, or when the target's CHAOS_WIN_LOSE_TM time is still ahead
    /// of the synced time. For example, if that time converts to 12:30 and the synced time is
    /// 12:00, the +30 minute span is above zero and the button is disabled. When the key is not
    /// positive, the button state is left as it was.
    /// </summary>
    string Onxxx_PRankRevengeBtn(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.None;

        if (keyValue > 0) {
            UIButton lUIBtn = cgo.GetComponent<UIButton>();

            Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();
            Int64 lTargetGuildID = CSPlayer.Instance.Get_GuildID(keyValue);
            if (lMyGuildID == lTargetGuildID) {
                lUIBtn.isEnabled = false;
            }
            else {
                LanvoTra.PlayerData.PlayerInfoManager lTargetPInfoManager = CSPlayer.Instance.GetPlayerInfo(keyValue);
                Int64 lStamp = lTargetPInfoManager.GetPlayerData(0, (Int64)eStatusVar.CHAOS_WIN_LOSE_TM);
                DateTime lWinLoseTime = CSUtils.GetConvertedDateTimeFromLong(lStamp);
                TimeSpan lTargetTS = lWinLoseTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                bool lIsProtectTime = false;
                if (lTargetTS.CompareTo(TimeSpan.Zero) > 0) {
                    lIsProtectTime = true;
                }
                if (lIsProtectTime) {
                    lUIBtn.isEnabled = false;
                }
                else {
                    lUIBtn.isEnabled = true;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Chooses the background by row parity. A KeyVar of 2 or 4 gets "Chaos_1063", while 1, 3 or 0
    /// get an empty sprite name.
    /// </summary>
    string Onxxx_g1_39_2_6_1_0_10_BG(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string xxxStr = string.Empty;

        if (KeyVar > 0 && (KeyVar % 2) == 0) {
            xxxStr = "Chaos_1063";
        }
        else {
        }

        return xxxStr;
    }

    /// <summary>
    /// Chooses the power icon sprite with CSUtilManager.GetPowerSpriteName, based on the player's
    /// last max power.
    /// </summary>
    string Onxxx_g1_39_2_6_1_0_11_PowerIcon(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            Int64 lPower = CSPlayer.Instance.GetLastMaxPower(keyValue);
            xxxStr = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(lPower);
        }

        return xxxStr;
    }

    /// <summary>
    /// Returns CSG1_34__17 when the row's player shares the player's guild ID, and CSG1_34__18
    /// otherwise.
    /// </summary>
    string Onxxx_UserPlunderBtnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            Int64 lUserGuildID = CSPlayer.Instance.Get_GuildID(keyValue);
            Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();
            if (lUserGuildID == lMyGuildID) {
                xxxStr = CSUtils.GetLocalString("CSG1_34__17");
            }
            else {
                xxxStr = CSUtils.GetLocalString("CSG1_34__18");
            }
        }

        return xxxStr;
    }

    /// <summary>
    /// Uses the same guild comparison and the same two strings as Onxxx_UserPlunderBtnLabel.
    /// </summary>
    string Onxxx_UserInfoBtnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            Int64 lUserGuildID = CSPlayer.Instance.Get_GuildID(keyValue);
            Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();
            if (lUserGuildID == lMyGuildID) {
                xxxStr = CSUtils.GetLocalString("CSG1_34__17");
            }
            else {
                xxxStr = CSUtils.GetLocalString("CSG1_34__18");
            }
        }

        return xxxStr;
    }

    /// <summary>
    /// Returns CSG1_34__17 for any positive key.
    /// </summary>
    string Onxxx_UserEnterBtnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            xxxStr = CSUtils.GetLocalString("CSG1_34__17");
        }

        return xxxStr;
    }

    /// <summary>
    /// The parity of LogType chooses the sprite: odd types (1 and 3) get Chaos_1054, even types (2
    /// and 4) get Chaos_1055.
    /// </summary>
    string Onxxx_PLogResult(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            Int64 lIndex = keyValue - 1;
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
            if (lLog != null) {
                if ((lLog.LogType % 2) == 1) { //이김
                    xxxStr = "Chaos_1054";
                }
                else { //짐
                    xxxStr = "Chaos_1055"; 
                }
            }
        }

        return xxxStr;
    }

    /// <summary>
    /// Types below 3 show the defender and the rest show the attacker. For types 3 and 4, the only
    /// ones GetRecentLogList keeps, the opponent is therefore AtkAID.
    /// </summary>
    string Onxxx_PLogOpponent(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder xxxStr = new StringBuilder();

        if (keyValue > 0) {
            Int64 lIndex = keyValue - 1;
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
            if (lLog != null) {
                Int64 lOpponentAID = 0;
                if (lLog.LogType < 3) { //공격자 알림
                    lOpponentAID = lLog.DefAID;
                }
                else { //방어자 알림 
                    lOpponentAID = lLog.AtkAID;
                }
                if (lOpponentAID > 0) {
                    string lUserNickName = CSUsersInfo.Instance.GetPlayerName(lOpponentAID);
                    xxxStr.Append(lUserNickName);
                }
            }
        }
        return xxxStr.ToString();
    }

    /// <summary>
    /// Treats the log's TargetID as a guild ID and wraps its name in parentheses, for example "(" +
    /// name + ")".
    /// </summary>
    string Onxxx_PLogOpponentGuild(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder xxxStr = new StringBuilder();

        if (keyValue > 0) {
            Int64 lIndex = keyValue - 1;    
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
            if (lLog != null) {
                Int64 lGuildID = lLog.TargetID;
                xxxStr.Append("(");
                xxxStr.Append(LanvoTra.PlayerData.GuildManager.Instance.GetGuildName(lGuildID));
                xxxStr.Append(")");
            }
        }

        return xxxStr.ToString();
    }

    /// <summary>
    /// Joins four local strings: a my-side part (CSG1_34__31 when LogType is below 3, otherwise
    /// CSG1_34__29), CSG1_34__33, a result part (CSG1_34__32 for odd types, otherwise CSG1_34__30),
    /// and CSG1_34__34. For example, type 4 gives __29, __33, __30, __34.
    /// </summary>
    string Onxxx_PLogDesc(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder xxxStr = new StringBuilder();

        if (keyValue > 0) {
            Int64 lIndex = keyValue - 1;
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
            if (lLog != null) {
                string lMyResult = CSUtils.GetLocalString("CSG1_34__29");
                string lYourResult = CSUtils.GetLocalString("CSG1_34__30");
                if (lLog.LogType < 3) { // 내가 공격자.
                    lMyResult = CSUtils.GetLocalString("CSG1_34__31");
                }
                if ((lLog.LogType % 2) == 1) { //이김
                    lYourResult = CSUtils.GetLocalString("CSG1_34__32");
                }

                xxxStr.Append(lMyResult);
                xxxStr.Append(CSUtils.GetLocalString("CSG1_34__33"));
                xxxStr.Append(lYourResult);
                xxxStr.Append(CSUtils.GetLocalString("CSG1_34__34"));
            }
        }

        return xxxStr.ToString();
    }

    /// <summary>
    /// Converts the log's ActionTime with GetConvertedDateTimeFromLong and formats it as month-day
    /// and 24-hour time, with no year.
    /// </summary>
    string Onxxx_PLogTime(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder xxxStr = new StringBuilder();

        if (keyValue > 0) {
            Int64 lIndex = keyValue - 1;
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
            if (lLog != null) {
                Int64 lStamp = lLog.ActionTime;
                DateTime lTime = CSUtils.GetConvertedDateTimeFromLong(lStamp);
                xxxStr.Append(String.Format("{0:MM-dd HH:mm}", lTime));
            }
        }

        return xxxStr.ToString();
    }

    /// <summary>
    /// Type 1 shows GainPoint plus StealPoint as a green "+" value, and type 4 shows StealPoint as
    /// a red "-" value. Every other type leaves the value at 0, so nothing is shown. For example,
    /// type 4 with StealPoint 150 gives the red colour tag, "-", 150 in currency format, and "[-]".
    /// </summary>
    string Onxxx_PLogPoint(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder xxxStr = new StringBuilder();

        if (keyValue > 0) {
            Int64 lIndex = keyValue - 1;
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
            if (lLog != null) {
                string lPlusMinus = "+";
                Int64 lValue = 0;
                string lColorHex = string.Empty;
                if (lLog.LogType == 1) { //더함
                    lValue = lLog.GainPoint + lLog.StealPoint;
                    lColorHex = CSReadOnly.COLOR_HEX_GREEN_BRIGHT;
                }
                else if (lLog.LogType == 4) { //뺌
                    lPlusMinus = "-";
                    lValue = lLog.StealPoint;
                    lColorHex = CSReadOnly.COLOR_HEX_RED_BRIGHT;
                }

                //0 이하일때는 표시 안함.
                if (lValue > 0) {
                    xxxStr.Append("[");
                    xxxStr.Append(lColorHex);
                    xxxStr.Append("]");
                    xxxStr.Append(lPlusMinus);
                    xxxStr.Append(CSUtils.Instance.GetString_Currency(lValue));
                    xxxStr.Append("[-]");
                }
            }
        }

        return xxxStr.ToString();
    }

    /// <summary>
    /// Registered for the plunder button labels in both the PLog grid and the Recommend grid.
    /// </summary>
    string Onxxx_PlunderBtnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

       xxxStr = CSUtils.GetLocalString("CSG1_39__5");

        return xxxStr;
    }

    string Onxxx_EnterBtnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__6");

        return xxxStr;
    }

    /// <summary>
    /// Applies the same guild and protection time rules as Onxxx_PRankRevengeBtn, but to the log's
    /// attacker. The button is left untouched when there is no log or the attacker ID is not
    /// positive.
    /// </summary>
    string Onxxx_PLogRevengeBtn(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.None;

        if (keyValue > 0) {
            Int64 lIndex = keyValue - 1;
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
            if (lLog != null) {
                Int64 lAtkAID = lLog.AtkAID;
                if (lAtkAID > 0) {
                    UIButton lUIBtn = cgo.GetComponent<UIButton>();

                    Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();
                    Int64 lTargetGuildID = CSPlayer.Instance.Get_GuildID(lAtkAID);
                    if (lMyGuildID == lTargetGuildID) {
                        lUIBtn.isEnabled = false;
                    }
                    else {
                        LanvoTra.PlayerData.PlayerInfoManager lTargetPInfoManager = CSPlayer.Instance.GetPlayerInfo(lAtkAID);
                        Int64 lStamp = lTargetPInfoManager.GetPlayerData(0, (Int64)eStatusVar.CHAOS_WIN_LOSE_TM);
                        DateTime lWinLoseTime = CSUtils.GetConvertedDateTimeFromLong(lStamp);
                        TimeSpan lTargetTS = lWinLoseTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                        bool lIsProtectTime = false;
                        if (lTargetTS.CompareTo(TimeSpan.Zero) > 0) {
                            lIsProtectTime = true;
                        }
                        if (lIsProtectTime) {
                            lUIBtn.isEnabled = false;
                        }
                        else {
                            lUIBtn.isEnabled = true;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Types below 3 get Chaos_1057 and the rest get Chaos_1058.
    /// </summary>
    string Onxxx_PLogAttackType(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string xxxStr = string.Empty;

        if (keyValue > 0) {
            Int64 lIndex = keyValue - 1;
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog((int)lIndex);
            if (lLog != null) {
                if (lLog.LogType < 3) { //공격자 알림
                    xxxStr = "Chaos_1057";
                }
                else { //방어자 알림 
                    xxxStr = "Chaos_1058";
                }
            }
        }

        return xxxStr;
    }

    /// <summary>
    /// Uses the same even-row rule as Onxxx_g1_39_2_6_1_0_10_BG, for the PLog rows.
    /// </summary>
    string Onxxx_g1_39_2_6_0_0_11_BG(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string xxxStr = string.Empty;

        if (KeyVar > 0 && (KeyVar % 2) == 0) {
            xxxStr = "Chaos_1063";
        }
        else {
        }

        return xxxStr;
    }

    string Onxxx_ChaosBtnLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__12");

        return xxxStr;
    }

    /// <summary>
    /// Appends the formatted LAST_TOTAL_PWR value to the CSG1_39__14 prefix. GetRecommendList also
    /// compares candidates against this stat.
    /// </summary>
    string Onxxx_MyPowerLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__14");
        Int64 lPower = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (Int64)eStatusVar.LAST_TOTAL_PWR);
        xxxStr += CSUtils.Instance.GetString_Currency(lPower);
        
        return xxxStr;
    }

    /// <summary>
    /// Looks up the player's own guild member entry and appends its GUILD_CHAOS_POINT value. If no
    /// member is found, only the CSG1_39__15 prefix is shown.
    /// </summary>
    string Onxxx_MyPointLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__15");

        Int64 lMyAID = CSPlayer.Instance.GetMyAID();
        Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();
        GuildMember lGuildMember = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(lMyGuildID, lMyAID);

        if (lGuildMember != null) {
            Int64 lMyPoint = lGuildMember.GetVarValue((Int64)eStatusVar.GUILD_CHAOS_POINT); ;
            xxxStr += CSUtils.Instance.GetString_Currency(lMyPoint);
        }
        
        return xxxStr;
    }

    /// <summary>
    /// CSG1_39__16 is used as a format string, and its {0} is replaced with either CSG1_39__17 or
    /// CSG1_39__18, depending on IsAutoState.
    /// </summary>
    string Onxxx_AutoTipLabel(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar) {
        resultType = ScriptNameType.StringName;
        string xxxStr = string.Empty;

        xxxStr = CSUtils.GetLocalString("CSG1_39__16");

        string lOnOff = string.Empty;
        
        if(IsAutoState() == true) {
            lOnOff = CSUtils.GetLocalString("CSG1_39__17");
        }
        else {
            lOnOff = CSUtils.GetLocalString("CSG1_39__18");
        }

        xxxStr = string.Format(xxxStr, lOnOff);
        
        return xxxStr;
    }

    /// <summary>
    /// Returns true only when GlobalInfo reports season 3 or 4.
    /// </summary>
    bool IsAutoState() {
        bool lIsAutoState = false;    // on off 정보

        Int64 lCurrSeason = LanvoTra.PlayerData.GlobalInfo.Instance.GetSeason();

        if (lCurrSeason == 3 || lCurrSeason == 4) {
            lIsAutoState = true;
        }

        return lIsAutoState;
    }

    /// <summary>
    /// Collects the indexes of type 3 and type 4 logs whose ActionTime is less than three days
    /// before the synced time. For example, a log 2.5 days old is kept and one 3.0 days old is
    /// dropped. Each index goes in as the entry's key, its tick count is the sort value, and the
    /// keys are read back in the order that Sort(false) leaves them.
    /// </summary>
    List<Int64> GetRecentLogList() {
        LanvoTra.StructSort lSort = new LanvoTra.StructSort();
        List<Int64> lRetList = new List<Int64>();

        int lCount = CSContentsLogManager.Instance.PLogCount;
        for (int i = 0; i < lCount; i++) {
            ChaosLog lLog = CSContentsLogManager.Instance.GetUserChaosLog(i);

            if (lLog.LogType == 3 || lLog.LogType == 4) { //방어이력
                DateTime lLogTime = CSUtils.GetConvertedDateTimeFromLong(lLog.ActionTime);
                DateTime lCurSyncTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                double lDays = (lCurSyncTime - lLogTime).TotalDays;
                if (lDays < 3.0f) {
                    lSort.AddData(i, lLogTime.Ticks, 0, 0);
                }
                else {
                    //3일 지난 로그는 버림
                }
            }
        }

        lSort.Sort(false);

        for (int i = 0; i < lSort.GetSize(); i++) {
            LanvoTra.LongSortingData lSortingData = new LanvoTra.LongSortingData();
            lSort.GetData(i, ref lSortingData);
            Int64 lIndex = lSortingData.KeyValue;
            lRetList.Add(lIndex);
        }

        // The sorter is reset only after every key has been copied into the return list.
        lSort.Reset();

        return lRetList;
    }

    /// <summary>
    /// Walks the chaos rank list in rank order and skips any player whose guild ID equals the
    /// player's own. A remaining player is kept when their LAST_MAX_PWR is within 20 percent of the
    /// player's LAST_TOTAL_PWR, bounds included. For example, with a power of 10000 the range is
    /// 8000 to 12000, so 9000 is kept and 12500 is left out.
    /// </summary>
    List<Int64> GetRecommendList() {
        List<Int64> lRetList = new List<Int64>();
        List<Int64> lRankList = CSRankManager.Instance.GetChaosPlayerRankList();
        Int64 lMyGuildID = CSPlayer.Instance.Get_GuildID_Me();
        float lMyPower = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (Int64)eStatusVar.LAST_TOTAL_PWR);

        for (int i = 0; i < lRankList.Count; i++) {
            Int64 lTargetAID = lRankList[i];
            Int64 lTargetGuildID = CSPlayer.Instance.Get_GuildID(lTargetAID);
            if (lTargetGuildID == lMyGuildID) {
                continue;
            }
            float lTargetPower = CSPlayer.Instance.GetPlayerInfo(lTargetAID).GetPlayerData(0, (Int64)eStatusVar.LAST_MAX_PWR);
            float lPowerDiff = lMyPower * 0.2f; //파워는 내 파워의 20%
            float lDownPower = lMyPower - lPowerDiff;
            float lUpPower = lMyPower + lPowerDiff;
            if (lTargetPower <= lUpPower && lTargetPower >= lDownPower) {
                lRetList.Add(lTargetAID);    
            }
        }

        return lRetList;
    }

	/// <summary>
	/// Both clip regions share a bottom edge of -169: -35 - 268/2 for PLog and -53 - 232/2 for
	/// Recommend. The Recommend region is therefore 36 units shorter at the top.
	/// </summary>
	void RefreshGrid(TableType type) {
        Transform lColumnGroup = GetUIGameObject("g1_39_2_5_ColumnGroup");
        Transform lListGroup = GetUIGameObject("g1_39_2_6_List");
        UIPanel lListScrollPanel = lListGroup.GetComponent<UIPanel>();

        if (type == TableType.PLog) {
            lListScrollPanel.baseClipRegion = new Vector4(0, -35, 700, 268);
        }
        else {
            lListScrollPanel.baseClipRegion = new Vector4(0, -53, 700, 232);
        }

        //set all inactive
        int lHeaderCount = lColumnGroup.childCount;
        for (int i = 0; i < lHeaderCount; i++) {
            GameObject lGridHeaderGO = lColumnGroup.GetChild(i).gameObject;
            lGridHeaderGO.SetActive(false);
        }
        int lGridCount = lListGroup.childCount;
        for (int i = 0; i < lGridCount; i++) {
            GameObject lChildGO = lListGroup.GetChild(i).gameObject;
            lChildGO.SetActive(false);
        }
        

        //set active interest objects
        Transform lHeaderTF = lColumnGroup.GetChild((int)type);
        if (lHeaderTF == null) {
            return;
        }

        Transform lGridTF = lListGroup.GetChild((int)type);
        if (lGridTF == null) {
            return;
        }

        GameObject lHeaderGO = lHeaderTF.gameObject;
        GameObject lGridGO = lGridTF.gameObject;
        lHeaderGO.SetActive(true);
        lGridGO.SetActive(true);

        //update grid
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_39", lGridGO.name, 0);

        UIScrollView lSV = lListGroup.GetComponent<UIScrollView>();
        if (lSV) {
            lSV.ResetPosition();
        }
	}

    /// <summary>
    /// Refreshes the grid for mCurrentTab, then resets the scroll position a second time, without
    /// checking for null on the scroll view.
    /// </summary>
    public void RefreshGrid() {
        RefreshGrid(mCurrentTab);
        Transform lListGroup = GetUIGameObject("g1_39_2_6_List");
        UIScrollView lSV = lListGroup.GetComponent<UIScrollView>();
        lSV.ResetPosition();
    }

    /// <summary>
    /// Refreshes the grid for mCurrentTab without the extra ResetPosition that RefreshGrid() adds.
    /// </summary>
    public void UpdateGrid() {
        RefreshGrid(mCurrentTab);
    }

    /// <summary>
    /// Sets the tab toggle to on and also calls OnChangeTab directly, so the tab, labels and grid
    /// are applied from here. If the tabs object, the child or the toggle is missing, nothing
    /// changes and mCurrentTab keeps its old value.
    /// </summary>
    public void SelectToggle(TableType type) {
        Transform lTabsTF = GetUIGameObject("g1_39_2_4_Tabs");
        if (lTabsTF) {
            Transform lPlogTF = lTabsTF.GetChild((int)type);
            if (lPlogTF) {
                UIToggle lToggle = lPlogTF.GetComponent<UIToggle>();
                if (lToggle) {
                    lToggle.value = true;
                    OnChangeTab((int)type, lToggle.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Sends the attack request for the target stored by the last plunder click, then sets
    /// IsDirectPlunder. OnBackButton clears that flag again.
    /// </summary>
    public void OnCheckSquadFormationStateConfirm() {
        LanvoTra.PlayerData.GuildManager.Instance.Request_AttackChaos(mTargetUserID, 0);
        CSRankManager.Instance.IsDirectPlunder = true;
    }

    /// <summary>
    /// Sets IsFromChaosLogUI, which OnBackButton clears, then reopens the tab saved in
    /// ChaosLastSelectTab.
    /// </summary>
    public void InitUI() {
        CSRankManager.Instance.IsFromChaosLogUI = true;

        TableType lType = (TableType)CSPlayer.Instance.ChaosLastSelectTab;
        SelectToggle(lType);
    }
}
