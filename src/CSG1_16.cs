/*
 * Runs the guild hall HUD screen. InitUIManager maps named prefab controls to callbacks, and
 * InitButtonHandler maps buttons to click handlers by method name. Each callback either returns a
 * text or image name, with resultType saying which, or changes the control itself and reports
 * None. Many callbacks compare GuildManager's CurAgitID with the player's own guild ID, so some
 * controls are hidden or relabelled while visiting another guild's hall. The chance-button
 * callback starts a one-second repeating timer whose message reruns the remaining-time control;
 * that control's callback, or OnDestroy, stops the timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// HUD controller for the screen whose prefab key is "g1_16". The same key is used when this class
/// messages itself in OnRemainTimerEvent and when it updates alarms in the refresh-time callback.
/// </summary>
public class CSG1_16 : CSHUDController
{
    // Constructors
    public CSG1_16()
    {

    }

    /// <summary>
    /// Cancels the repeating timer before Release, so the one-second invoke started by the
    /// chance-button callback cannot fire on a destroyed screen.
    /// </summary>
    protected override void OnDestroy()
    {
        CancelInvoke("OnRemainTimerEvent");

        Release();
    }

    /// <summary>
    /// Target of InvokeRepeating and CancelInvoke by string name, so renaming this method silently
    /// breaks the timer. Each tick asks the "g1_16" screen under "uimainroot" to update the control
    /// registered to Onxxx_g1_16_2_15_3_RefreshTime.
    /// </summary>
    private void OnRemainTimerEvent()
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_16_2_15_3_RefreshTime");
    }

    /// <summary>
    /// Each key is a control name in the prefab and each value is the callback that fills or
    /// configures that control. Registration only binds names; the UI manager invokes the callbacks
    /// later.
    /// </summary>
    protected override void InitUIManager()
    {       
        // The guild header reads the guild whose hall is currently shown (CurAgitID), which is not
        // always the player's own guild.
        SpecialControlHandler.Add("g1_16_0_0_2_0_Level",    new UIManager2.ProcessSpecialControlFn(Onxxx_GuildLevelString));
        SpecialControlHandler.Add("g1_16_0_0_1_0_Name",     new UIManager2.ProcessSpecialControlFn(Onxxx_GuildNameString));
        SpecialControlHandler.Add("g1_16_0_0_0_1_Icon",     new UIManager2.ProcessSpecialControlFn(Onxxx_GuildFlagImage));
        SpecialControlHandler.Add("g1_16_0_0_0_2_Shape",    new UIManager2.ProcessSpecialControlFn(Onxxx_GuildFlagShape));

        // Player currency labels for orders, gold, silver check and silver. These read player data
        // and do not depend on which hall is shown.
        SpecialControlHandler.Add("g1_16_0_1_0_2_Label",    new UIManager2.ProcessSpecialControlFn(Onxxx_OrderLabel));
        SpecialControlHandler.Add("g1_16_0_1_1_2_Label",    new UIManager2.ProcessSpecialControlFn(Onxxx_GoldLabel));
        SpecialControlHandler.Add("g1_16_0_1_2_2_Label",    new UIManager2.ProcessSpecialControlFn(Onxxx_SilverCheckLabel));
        SpecialControlHandler.Add("g1_16_0_1_3_2_Label",    new UIManager2.ProcessSpecialControlFn(Onxxx_SilverLabel));

        // The resource list is shown only in the player's own hall. The two point labels inside it
        // show the hall guild's points and the player's own item count.
        SpecialControlHandler.Add("g1_16_0_5_ResourceList", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildResource));
        SpecialControlHandler.Add("g1_16_0_5_0_2_Label",    new UIManager2.ProcessSpecialControlFn(Onxxx_GuildPoint));
        SpecialControlHandler.Add("g1_16_0_5_1_2_Label",    new UIManager2.ProcessSpecialControlFn(Onxxx_GuildMemberPoint));

        SpecialControlHandler.Add("g1_16_0_6_AttendBtn",    new UIManager2.ProcessSpecialControlFn(Onxxx_AttendBtn));
        SpecialControlHandler.Add("g1_16_0_6_0_Name",       new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_0_6_0_Name));
        
        // This menu button is also looked up by name in Onxxx_g1_16_3_HubUI and CloseHubUI to open
        // and close the hub, so its name must stay in step with those lookups.
        SpecialControlHandler.Add("g1_16_2_14_0_Btn",       new UIManager2.ProcessSpecialControlFn(Onxxx_MenuBtn));
        SpecialControlHandler.Add("g1_16_2_0_0_Icon",       new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_2_0_0_Icon));
        SpecialControlHandler.Add("g1_16_2_0_1_Label",      new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_2_0_1_Label));

        SpecialControlHandler.Add("g1_16_2_1_1_Label",      new UIManager2.ProcessSpecialControlFn(Onxxx_InvenBtnLabel));
        SpecialControlHandler.Add("g1_16_2_2_1_Label",      new UIManager2.ProcessSpecialControlFn(Onxxx_ChampBtnLabel));
        SpecialControlHandler.Add("g1_16_2_3_1_Label",      new UIManager2.ProcessSpecialControlFn(Onxxx_RankingBtnlabel));
        SpecialControlHandler.Add("g1_16_2_4_1_Label",      new UIManager2.ProcessSpecialControlFn(Onxxx_MissionBtnLabel));
        SpecialControlHandler.Add("g1_16_2_5_1_Label",      new UIManager2.ProcessSpecialControlFn(Onxxx_SummonBtnLabel));
        SpecialControlHandler.Add("g1_16_2_6_1_Label",      new UIManager2.ProcessSpecialControlFn(Onxxx_ShopBtnLabel));
        SpecialControlHandler.Add("g1_16_2_7_1_Label",      new UIManager2.ProcessSpecialControlFn(Onxxx_LobbyBtnLabel));
        SpecialControlHandler.Add("g1_16_2_14_1_Label",     new UIManager2.ProcessSpecialControlFn(Onxxx_MenuBtnLabel));

        // Chance button group. The button callback owns the repeating timer, and the refresh-time
        // control is the target of each timer tick.
        SpecialControlHandler.Add("g1_16_2_15_ChanceBtn",   new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_2_15_ChanceBtn));
        SpecialControlHandler.Add("g1_16_2_15_1_Icon",      new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_2_15_1_Icon));
        SpecialControlHandler.Add("g1_16_2_15_2_Label",     new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_2_15_2_Label));
        SpecialControlHandler.Add("g1_16_2_15_3_RefreshTime", new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_2_15_3_RefreshTime));
        SpecialControlHandler.Add("g1_16_2_15_3_1_Label",   new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_2_15_3_1_Label));
        SpecialControlHandler.Add("g1_16_2_15_4_Lock",      new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_2_15_4_Lock));


        // The hub panel label keys use "3_0_1_N" while their callbacks are named "3_1_N". The
        // pairing is by the registration below, not by matching names.
        SpecialControlHandler.Add("g1_16_3_HubUI",          new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_3_HubUI));
        SpecialControlHandler.Add("g1_16_3_0_1_0_1_Label",  new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_3_1_0_1_Label));
        SpecialControlHandler.Add("g1_16_3_0_1_1_1_Label",  new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_3_1_1_1_Label));
        SpecialControlHandler.Add("g1_16_3_0_1_2_1_Label",  new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_3_1_2_1_Label));
        SpecialControlHandler.Add("g1_16_3_0_1_3_1_Label",  new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_3_1_3_1_Label));
        SpecialControlHandler.Add("g1_16_3_0_1_4_1_Label",  new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_3_1_4_1_Label));
        SpecialControlHandler.Add("g1_16_3_0_1_5_1_Label",  new UIManager2.ProcessSpecialControlFn(Onxxx_g1_16_3_1_5_1_Label));

        // These four controls share one alarm-registration handler instead of each having a
        // content callback.
        SpecialControlHandler.Add("g1_16_0_4_MessageBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
        SpecialControlHandler.Add("g1_16_2_4_MissionBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
        SpecialControlHandler.Add("g1_16_2_5_SummonBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));
        SpecialControlHandler.Add("g1_16_3_1_3_Skill", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));

        // Buttons are bound after all special controls are registered, then the UI stack is reset.
        InitButtonHandler();

        TSingleton<UIPrefabManager>.Instance.ResetUIStack();
    }

    /// <summary>
    /// The back button behaves like the lobby button and asks the server to leave the hall toward
    /// the lobby.
    /// </summary>
    public override void OnBackButton()
    {
        GuildManager.Instance.Request_LeaveGuildAgit(GuildAgitExitOption.ToLobby);
    }

    /// <summary>
    /// Handlers are bound by method-name strings, so a handler renamed without updating its string
    /// here stops responding.
    /// </summary>
    protected void InitButtonHandler()
    {
        // The four currency plus buttons share OnClickMoneyPlus. Only the third argument, 40, 100,
        // 100 or 20, tells them apart.
        EventButtonAdder("g1_16_0_1_0_3_Btn", "OnClickMoneyPlus", 40);
        EventButtonAdder("g1_16_0_1_1_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g1_16_0_1_2_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g1_16_0_1_3_3_Btn", "OnClickMoneyPlus", 20);
        
        EventButtonAdder("g1_16_0_2_ChatBtn",   "OnClickChatting");
        EventButtonAdder("g1_16_0_3_OptionBtn", "OnClickOption");
        EventButtonAdder("g1_16_0_4_MessageBtn", "OnClickMail");
        EventButtonAdder("g1_16_0_6_AttendBtn", "OnClickAttend");

        EventButtonAdder("g1_16_2_1_InventoryBtn",  "OnClickInven");             // 인벤토리
        EventButtonAdder("g1_16_2_2_ChampionBtn",   "OnClickChamp");             // 챔피언
        EventButtonAdder("g1_16_2_3_RankingBtn",    "OnClickRanking");          // 랭킹
        EventButtonAdder("g1_16_2_4_MissionBtn",    "OnClickMission");          // 미션
        EventButtonAdder("g1_16_2_6_ShopBtn",       "OnClicked_g1_16_2_6_ShopBtn");              // 상점
        EventButtonAdder("g1_16_2_7_ToLobbyBtn",    "OnClickToLobby");           // 로비로
        
        EventButtonAdder("g1_16_2_15_ChanceBtn",    "OnClick_ChanceBtn");

        EventButtonAdder("g1_16_2_0_ChaosBtn", "OnClick_g1_16_2_0_ChaosBtn");


        EventButtonAdder("g1_16_3_0_1_0_Main", "OnClickMain");
        EventButtonAdder("g1_16_3_0_1_1_Shop", "OnClickShop");
        EventButtonAdder("g1_16_3_0_1_2_Write", "OnClickWrite");
        EventButtonAdder("g1_16_3_0_1_3_Skill", "OnClickSkill");
        EventButtonAdder("g1_16_3_0_1_4_Castle", "OnClickCastle");
        EventButtonAdder("g1_16_3_0_1_5_Raid", "OnClickRaid");
    }
    
  
    /// <summary>
    /// Input is blocked first. In the player's own hall it stays blocked after this method returns,
    /// because only the other branch releases it here.
    /// </summary>
    private void OnClick_g1_16_2_0_ChaosBtn()
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        long nowAgitId = GuildManager.Instance.CurAgitID;
        long nationGuildId = CSPlayer.Instance.Get_GuildID_Me();
        // Inside the player's own hall this button leads to the chaos ranking. The same own-hall
        // test makes Onxxx_g1_16_2_0_1_Label show the GVG text here and the RAID text elsewhere.
        if (nowAgitId == nationGuildId)
        {
            GuildManager.Instance.Request_GuildList();
            
            // The open-UI flag is set before the rank list request is sent, so the flag is already
            // in place when the request goes out.
            CSRankManager.Instance.IsOpenChaosUI = true;
            CSRankManager.Instance.RequestChaosRankList();

            /// IGAW GVG Flow Retention 경로
            TSingleton<SGIgawManager>.Instance.Retention("act_corps_gvg");
        }
        else
        {
            // When visiting another guild's hall, input is released and the player is sent to
            // their own guild's hall instead of opening rankings.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            GuildManager.Instance.Request_EnterGuildAgit(nationGuildId, 0);
        }
    }
    
    private void OnClickToLobby()
    {
        GuildManager.Instance.Request_LeaveGuildAgit(GuildAgitExitOption.ToLobby);
    }

    /// <summary>
    /// Opens "g1_37" through SecondOpen, then refreshes its menu group grid with argument 0.
    /// </summary>
    private void OnClickMenu()
    {
        UIManager2 ui = TSingleton<UIPrefabManager>.Instance.SecondOpen("g1_37", 0, 0);
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g1_37", "g1_37_1_MenuGroup", 0);

    }

    private void OnClick_ChanceBtn()
    {
        TSingleton<CSUIManagerUtils>.Instance.OpenChanceUI();
    }

    /// <summary>
    /// Opens the inventory on the equipment tab. The quest event, fixed ID 1512 with the lobby
    /// inventory-button name, is reported only when the screen actually opened.
    /// </summary>
    private void OnClickInven()
    {
        UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true);
        if(null != uiManager)
        {
            ((CSG4_1)uiManager).OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, false);
            
            TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512L, 0, "g2_3_3_3_InventoryBtn");
        }
    }

    /// <summary>
    /// The champion ID is fixed at 30, and its current squad TID is looked up from the player's
    /// nation. For example, with champId 30 the UI receives (30, GetCurrentSquadTID(30)) and then
    /// refreshes its squad view.
    /// </summary>
    private void OnClickChamp()
    {
        UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true);
        if (null != uiManager)
        {
            ((CSG3_1)uiManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);

            long champId = 30;
            long squadId = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(champId);
            ((CSG3_1)uiManager).OnUpdateUI(champId, squadId);
            ((CSG3_1)uiManager).OnUpdateSquad();
        }
    }

    /// <summary>
    /// The direct cast is used without a null check, so this path relies on UIOpen returning a
    /// CSG20_1 for "g20_1".
    /// </summary>
    private void OnClickRanking()
    {
        CSG20_1 uiManager = (CSG20_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g20_1", true);

        uiManager.InitUI();
    }

    /// <summary>
    /// Same pattern as ranking, with no null check. After the mission screen is initialized, quest
    /// event 1512 is reported with the lobby mission-button name.
    /// </summary>
    private void OnClickMission()
    {
        CSG14_1 uiManager = (CSG14_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g14_1", true);
        uiManager.InitUI();

        TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512L, 0, "g2_3_3_7_MissionBtn");
    }

    /// <summary>
    /// Reconnects the Android in-app purchase client before the cash store opens whenever it
    /// reports being disconnected. A connected client is left alone.
    /// </summary>
    private void OnClicked_g1_16_2_6_ShopBtn()
    {
        // 커넥션이 풀린 경우에는 연결을 합니다.
        if (!AndroidInAppPurchaseManager.Client.IsConnected)
        {
            AndroidInAppPurchaseManager.Client.Connect(TSingleton<SGGoogleManager>.Instance.Base64key);
        }

        TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT);
    }

    /// <summary>
    /// Sends the attendance request. Whether the button is enabled is decided separately in
    /// Onxxx_AttendBtn.
    /// </summary>
    private void OnClickAttend()
    {
        GuildManager.Instance.Request_Attendance();
    }


    /// <summary>
    /// The guild main screen opens only inside the player's own hall. Elsewhere the click does
    /// nothing.
    /// </summary>
    private void OnClickMain()
    {
        long nationGuildId = CSPlayer.Instance.Get_GuildID_Me();
        long nowAgitId = GuildManager.Instance.CurAgitID;
        if (nationGuildId == nowAgitId)
        {
            CSG1_17 uiManager = (CSG1_17)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_17", true);
            if (null != uiManager)
            {
                uiManager.InitUI(nationGuildId);
            }
        }
    }

    private void OnClickShop()
    {
        TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GUILD, ShopListType.GUILD);
    }

    /// <summary>
    /// Clears the local board data before requesting the board from the server. Nothing happens
    /// when the player has no guild.
    /// </summary>
    private void OnClickWrite()
    {
        Guild myGuild = GuildManager.Instance.GetMyGuild();
        if (myGuild != null)
        {
            myGuild.InitBoard();
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMANDID_CG_GET_GUILDBOARD_BIN_VAR0();
        }
    }

    private void OnClickSkill()
    {
        CSG1_30 uiManager = (CSG1_30)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_30", true);
        if (null != uiManager) uiManager.InitUI();
    }

    /// <summary>
    /// Sets the agit flag before requesting the guild list. The chaos button sends the same
    /// guild-list request without this flag, so the flag is what separates the two requests.
    /// </summary>
    private void OnClickCastle()
    {
        GuildManager.Instance.IsRequest_GuildAgit = true;
        GuildManager.Instance.Request_GuildList();
    }

    /// <summary>
    /// Sets the raid UI flag, then requests the raid rank list.
    /// </summary>
    private void OnClickRaid()
    {
        CSRaidInfo.Instance.IsOpenRaidUI = true;
        CSRaidInfo.Instance.RequestRankList();
    }

    #region 길드

    /// <summary>
    /// Returns an empty string when the shown hall's guild is not found. Otherwise it prefixes the
    /// level, so level 7 gives "Lv. 7".
    /// </summary>
    private string Onxxx_GuildLevelString(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retString = string.Empty;
        
        long agitId = GuildManager.Instance.CurAgitID;
        Guild guild = GuildManager.Instance.Find_Guild(agitId);
        if (guild != null)
        {
            long level = guild.GetVarValue((int)GuildMemberType.Level);

            retString = "Lv. " + level;
        }

        return retString;
    }

    /// <summary>
    /// Returns whatever GetGuildName gives for the hall currently shown, with no empty-string
    /// fallback of its own.
    /// </summary>
    private string Onxxx_GuildNameString(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retString = string.Empty;

        long agitId = GuildManager.Instance.CurAgitID;
        retString = GuildManager.Instance.GetGuildName(agitId);

        return retString;
    }

    /// <summary>
    /// Looks up the guild's Logo value in the GuildFlag table's GFG_IMG_PATH column and keeps only
    /// the text after the last '/'. For example, "a/b/flag_x" becomes "flag_x", while a path with
    /// no '/' is returned whole. An unknown guild gives an empty image name.
    /// </summary>
    private string Onxxx_GuildFlagImage(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string retString = string.Empty;

        long agitId = GuildManager.Instance.CurAgitID;
        Guild guild = GuildManager.Instance.Find_Guild(agitId);
        if (guild != null)
        {
            long flagType;

            guild.GetData((int)GuildMemberType.Logo, out flagType);

            retString = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", flagType);

            int index = retString.LastIndexOf('/');
            if (index >= 0)
            {
                retString = retString.Substring(index + 1);
            }
        }

        return retString;
    }

    /// <summary>
    /// Same lookup as the flag image, using the LogoCover value instead of Logo. Both read the same
    /// GFG_IMG_PATH column.
    /// </summary>
    private string Onxxx_GuildFlagShape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string retString = string.Empty;
        
        long agitId = GuildManager.Instance.CurAgitID;
        Guild guild = GuildManager.Instance.Find_Guild(agitId);
        if (guild != null)
        {
            long flagType;

            guild.GetData((int)GuildMemberType.LogoCover, out flagType);

            retString = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", flagType);

            int index = retString.LastIndexOf('/');
            if (index >= 0)
            {
                retString = retString.Substring(index + 1);
            }
        }

        return retString;
    }

    #endregion 길드

    /// <summary>
    /// Fixed image name for the gold icon, with no lookup.
    /// </summary>
    private string Onxxx_GoldIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1012;
    }

    /// <summary>
    /// A negative gold value yields an empty label. Otherwise "{0:N0}" adds group separators and no
    /// decimals, so 1234567 shows as "1,234,567" under an English culture.
    /// </summary>
    private string Onxxx_GoldLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = string.Empty;

        long gold = CSPlayer.Instance.GetMyGoldOnly();
        if (gold >= 0)
        {
            retString = string.Format("{0:N0}", gold);
        }

        return retString;
    }

    /// <summary>
    /// Same formatting and negative-value rule as the gold label, applied to the silver check
    /// amount.
    /// </summary>
    private string Onxxx_SilverCheckLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = string.Empty;

        long gold = CSPlayer.Instance.GetMySilverCheck();

        if (gold >= 0)
        {
            retString = string.Format("{0:N0}", gold);
        }

        return retString;
    }

    /// <summary>
    /// Fixed image name for the silver icon.
    /// </summary>
    private string Onxxx_SilverIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1011;
    }

    /// <summary>
    /// Same formatting and negative-value rule as the gold label, applied to silver.
    /// </summary>
    private string Onxxx_SilverLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = string.Empty;

        long sliver = CSPlayer.Instance.GetMySilver();
        if (sliver >= 0)
        {
            retString = string.Format("{0:N0}", sliver);
        }

        return retString;
    }

    /// <summary>
    /// Fixed image name for the order icon.
    /// </summary>
    private string Onxxx_OrderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1010;
    }

    /// <summary>
    /// The order text comes already formatted from CSPlayer.
    /// </summary>
    private string Onxxx_OrderLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSPlayer.Instance.GetString_AllOrder();
    }

    /// 자원 정보
    private string Onxxx_GuildResource(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        // Returns no text and only toggles the list object: visible in the player's own hall,
        // hidden in any other.
        resultType = ScriptNameType.None;

        string retString = string.Empty;
        long agitId = GuildManager.Instance.CurAgitID;
        long nationGuildId = CSPlayer.Instance.Get_GuildID_Me();
        if (agitId == nationGuildId)
        {
            cgo.SetActive(true);
        }
        else
        {
            cgo.SetActive(false);
        }

        return retString;
    }
    
    /// <summary>
    /// Always sets the button state first. Then it hides the button outside the player's own hall,
    /// and inside it enables the button only when both day checks below pass.
    /// </summary>
    private string Onxxx_AttendBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        string retString = string.Empty;
        TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "LOCALIZE_UI_1017", true);

        long agitId = GuildManager.Instance.CurAgitID;
        long guildId = CSPlayer.Instance.Get_GuildID_Me();
        if (agitId == guildId)
        {
            cgo.SetActive(true);

            UIButton button = cgo.GetComponent<UIButton>();
            // Looks up the player's own member record in their guild by account ID. Both time
            // fields are read from this record.
            GuildMember myGm = GuildManager.Instance.Find_GuildMember(guildId, CSPlayer.Instance.GetMyAID());

            long lastTime   = myGm.GetVarValue((int)GuildMemberType.LastReceiveMedalTime);
            // Days since the last medal receipt, as counted by GlobalInfo.GetPassedDay. It must be
            // above zero to enable the button.
            long passedDay  = GlobalInfo.Instance.GetPassedDay(lastTime);

            long attendTime = myGm.GetVarValue((int)GuildMemberType.LastAttendTime);
            DateTime dtAttend = CSUtils.GetConvertedDateTimeFromLong(attendTime);
            DateTime dtNow = TSingleton<CSTimeManager>.Instance.ServerTime;
            TimeSpan timeSpan = dtNow - dtAttend;
            // TimeSpan.Days counts whole 24-hour spans and truncates. An attendance 23 hours ago
            // gives 0 and keeps the button disabled, while 30 hours ago gives 1.
            int dayDiff = timeSpan.Days;

            if (passedDay > 0 && dayDiff > 0)
            {
                button.isEnabled = true;
            }
            else
            {
                button.isEnabled = false;
            }
        }
        else
        {
            cgo.SetActive(false);
        }

        return retString;
    }

    /// <summary>
    /// A missing guild gives 0 points, so the label still shows a formatted zero instead of an
    /// empty string.
    /// </summary>
    private string Onxxx_GuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retString = string.Empty;

        long agitId = GuildManager.Instance.CurAgitID;
        Guild guild = GuildManager.Instance.Find_Guild(agitId);
        long point = 0;
        if (guild != null)
        {
            point = guild.GetVarValue((int)GuildMemberType.Point);
        }

        retString = CSUtils.Instance.GetString_Currency(point);
        
        return retString;
    }

    /// <summary>
    /// Shows the count of item 71026 in the player's nation inventory, or 0 when that item is
    /// absent, formatted like the guild points.
    /// </summary>
    private string Onxxx_GuildMemberPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retString = string.Empty;

        long point = 0;
        ItemComponent item = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(71026L);
        if (item != null)
        {
            point = item.GetVarValue((long)PlayerItemDataType.COUNT);
        }

        retString = CSUtils.Instance.GetString_Currency(point);

        return retString;
    }

    private string Onxxx_g1_16_0_6_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_16__1"); //즉시 보상
    }

    /// <summary>
    /// Shows the menu button and registers a normal alarm for it only in the player's own hall.
    /// Elsewhere the button is hidden and no alarm is registered.
    /// </summary>
    private string Onxxx_MenuBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        string retString = string.Empty;

        long agitId = GuildManager.Instance.CurAgitID;
        long guildId = CSPlayer.Instance.Get_GuildID_Me();
        if (agitId == guildId)
        {
            cgo.SetActive(true);
            TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
        }
        else
        {
            cgo.SetActive(false);
        }

        return retString;
    }

    /// <summary>
    /// Both branches return "UI_1150", so the icon is the same whichever hall is shown.
    /// </summary>
    private string Onxxx_g1_16_2_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string retString = string.Empty;
        long agitId = GuildManager.Instance.CurAgitID;
        long guildId = CSPlayer.Instance.Get_GuildID_Me();
        if (agitId == guildId)
        {
            retString = "UI_1150";
        }
        else
        {
            retString = "UI_1150";
        }
        return retString;
    }
    /// <summary>
    /// Picks the GVG text in the player's own hall and the RAID text elsewhere, using the same test
    /// as OnClick_g1_16_2_0_ChaosBtn.
    /// </summary>
    private string Onxxx_g1_16_2_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = string.Empty;
        long agitId = GuildManager.Instance.CurAgitID;
        long guildId = CSPlayer.Instance.Get_GuildID_Me();
        if (agitId == guildId)
        {
            retString = CSUtils.GetLocalString("CSG1_16__2"); // GVG
        }
        else
        {
            retString = CSUtils.GetLocalString("CSG1_16__3"); // RAID
        }
        return retString;
    }

    /// <summary>
    /// The following button labels are fixed localized strings keyed "CSG1_16__N".
    /// </summary>
    private string Onxxx_InvenBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_16__4"); // 인벤토리
    }

    private string Onxxx_ChampBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_16__5"); // 챔피언
    }

    private string Onxxx_RankingBtnlabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_16__6"); // 랭킹
    }

    private string Onxxx_MissionBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_16__7"); // 미션
    }

    /// <summary>
    /// Shows the sprite and plays its scale tween while a finished quest is waiting. When hidden,
    /// the scale is reset to the tween's start value so it does not freeze mid-pulse. The image
    /// name returned is the same in both cases.
    /// </summary>
    private string Onxxx_MissionBtnAlarm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        TweenScale twScale = cgo.GetComponent<TweenScale>();
        UISprite uiSprite = cgo.GetComponent<UISprite>();

        bool isHavingFinishedQuest = CSPlayer.Instance.GetPlayerNation().IsHavingFinishedQuest;
        if (isHavingFinishedQuest)
        {
            uiSprite.enabled = true;
            twScale.enabled = true;
        }
        else
        {
            uiSprite.enabled = false;
            twScale.enabled = false;

            twScale.transform.localScale = twScale.from;
        }

        return CSReadOnly.DEF_NAME_UI_1435;
    }
    
    private string Onxxx_SummonBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        // 변경: 소환 버튼에서 영입으로 변경.
        string retString = CSUtils.GetLocalString("CSG1_16__8"); // 영입
        return retString;
    }

    private string Onxxx_ShopBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = CSUtils.GetLocalString("CSG1_16__9"); // 상점
        return retString;
    }

    private string Onxxx_LobbyBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_16__10"); // 로비
    }


    private string Onxxx_MenuBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_16__11"); // 메뉴
    }

    /// <summary>
    /// Any running timer is cancelled first, because each InvokeRepeating call adds another
    /// repeating invoke. Without the cancel, every refresh of this control would stack one more
    /// timer.
    /// </summary>
    private string Onxxx_g1_16_2_15_ChanceBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        CancelInvoke("OnRemainTimerEvent");

        long nleve = CSUsersInfo.Instance.GetPlayerLevel(0);

        // Only players at or above DEF_CHANCE_OPEN_LEVEL get the timer and the normal and time
        // alarms. The background is set for every level.
        if(nleve >= CSReadOnly.DEF_CHANCE_OPEN_LEVEL)
        {
            // First tick after 1 second, then one tick every second until cancelled.
            InvokeRepeating("OnRemainTimerEvent", 1f, 1f);

            TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Normal);
            TSingleton<CSAlarmManager>.Instance.OnRegisterAlarm(gameObject.name, cgo.name, CSAlarmManager.AlarmType.Time);
        }

        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnBG(cgo);

        return null;
    }

    /// <summary>
    /// The icon, lock and label callbacks below hand the control to CSUIManagerUtils and return no
    /// name.
    /// </summary>
    private string Onxxx_g1_16_2_15_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetChanceIcon(cgo);

        return null;
    }

    private string Onxxx_g1_16_2_15_4_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnLockIcon(cgo);

        return null;
    }

    private string Onxxx_g1_16_2_15_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;
        TSingleton<CSUIManagerUtils>.Instance.SetChanceBtnLabel(cgo);

        return null;
    }

    /// <summary>
    /// Reruns each timer tick. Once fewer than 1 second remains, it updates the chance button's
    /// alarm and stops the timer. With no end time (0 or less) it does nothing and the timer keeps
    /// running.
    /// </summary>
    private string Onxxx_g1_16_2_15_3_RefreshTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // 리프레쉬 까지의 시간
        long endTime = 0;
        endTime = CSPlayer.Instance.GetPlayerData(0, (long)InGamePlayerDepotType.DAILYCHANCE_END_TIME);

        if (endTime > 0)
        {
            double remainSeconds = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(endTime);
            if (remainSeconds < 1)
            {
                TSingleton<CSAlarmManager>.Instance.OnUpdateAlarm("g1_16", "g1_16_2_15_ChanceBtn");
                CancelInvoke("OnRemainTimerEvent");

            }
        }

        return null;
    }

    /// <summary>
    /// Returns null when there is no end time or under 1 second remains. Otherwise it formats the
    /// remaining time with the localized "CSG2_3__20" text.
    /// </summary>
    private string Onxxx_g1_16_2_15_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // 리프레쉬 까지의 시간
        long endTime = 0;
        endTime = CSPlayer.Instance.GetPlayerData(0, (long)InGamePlayerDepotType.DAILYCHANCE_END_TIME);

        if (endTime > 0)
        {
            double remainSeconds = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(endTime);
            if(remainSeconds < 1)
            {
                return null; 
            }

            // The remaining seconds are added to DateTime's zero value, so a time-of-day format
            // shows the countdown. For example, 3725 seconds formats as 01:02:05 under an
            // hours-minutes-seconds pattern.
            DateTime time = new DateTime();
            DateTime resetTime = time.AddSeconds(remainSeconds);
            string locStr = CSUtils.GetLocalString("CSG2_3__20");
            return string.Format(locStr, resetTime);
        }
        return null;
    }

    /// <summary>
    /// The init flag is kept on the CSUIManagerUtils singleton, not on this screen. Once the hub
    /// has been opened it stays marked across later instances of this screen.
    /// </summary>
    private string Onxxx_g1_16_3_HubUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        // Init된적이 없는 경우에만 초기화. 함수 최초 호출이 허브 창 등장 이전에 호출되는 상황일 수 있음.
        if (false == TSingleton<CSUIManagerUtils>.Instance.IsGuildHubInit) 
        {
            GameObject hubBtn = GetGameObject("g1_16_2_14_0_Btn");
            UIToggle toggle = hubBtn.GetComponent<UIToggle>();

            // Plays every UIPlayTween on the menu button forward and then sets its toggle on,
            // which opens the hub once.
            UIPlayTween[] t = hubBtn.GetComponents<UIPlayTween>();
            foreach(var element in t)
            {
                element.Play(true);
            }
                        
            toggle.value = true;

            TSingleton<CSUIManagerUtils>.Instance.IsGuildHubInit = true;
        }
        return null;
    }

    /// <summary>
    /// Hub panel labels are fixed localized strings keyed "CSG1_16__13" through "CSG1_16__18".
    /// </summary>
    private string Onxxx_g1_16_3_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = CSUtils.GetLocalString("CSG1_16__13");
        return retString;
    }

    private string Onxxx_g1_16_3_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = CSUtils.GetLocalString("CSG1_16__14");
        return retString;
    }

    private string Onxxx_g1_16_3_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = CSUtils.GetLocalString("CSG1_16__15");

        return retString;
    }

    private string Onxxx_g1_16_3_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = CSUtils.GetLocalString("CSG1_16__16");
        return retString;
    }

    private string Onxxx_g1_16_3_1_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = CSUtils.GetLocalString("CSG1_16__17");
        return retString;
    }

    private string Onxxx_g1_16_3_1_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string retString = CSUtils.GetLocalString("CSG1_16__18");
        return retString;
    }

    /// <summary>
    /// Shows the pulsing mail marker when there is either unread or new mail. Otherwise it hides
    /// the marker and resets its scale, the same way as the mission marker.
    /// </summary>
    private string Onxxx_MailNotifyIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        TweenScale twScale = cgo.GetComponent<TweenScale>();
        UISprite uiSprite = cgo.GetComponent<UISprite>();

        bool bIsHavingUnreadMail = CSMailManager.Instance.IsHavingUnreadMail;
        bool bIsHavingNewMail = CSMailManager.Instance.IsHavingNewMail;
        if (bIsHavingUnreadMail || bIsHavingNewMail)
        {
            uiSprite.enabled = true;
            twScale.enabled = true;
        }
        else
        {
            uiSprite.enabled = false;
            twScale.enabled = false;

            twScale.transform.localScale = twScale.from;
        }

        return CSReadOnly.DEF_NAME_UI_1435;
    }

    /// <summary>
    /// Acts only when the menu toggle is on. It reverses one UIPlayTween fetched with GetComponent,
    /// while the opening path plays all of them, and then turns the toggle off.
    /// </summary>
    private void CloseHubUI()
    {
        GameObject hubBtn = GetGameObject("g1_16_2_14_0_Btn");
        UIToggle toggle = hubBtn.GetComponent<UIToggle>();
        
        if (toggle.value)
        {
            UIPlayTween t = hubBtn.GetComponent<UIPlayTween>();
            t.Play(false);
            
            toggle.value = false;
        }
    }
}
