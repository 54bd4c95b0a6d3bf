/*
 * Drives the castle-war battle HUD. Named special-control handlers fill labels, icons and sliders
 * from the castle-war, dungeon, guild and CSV managers, and button handlers send selection,
 * attack, scout and UI-open requests. The selected target is held in m_TargetAID and m_TargetTOID,
 * which the public OnUpdateTargetUI sets. That method moves one of five target panels on screen
 * and asks for the bottom UI to be refreshed, so the target handlers run again with the new IDs.
 * Timed widgets (end-time countdown, stamp hold timers, HP bars, target watch) are string-named
 * coroutines, and each is stopped by name before it is started again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;

using LanvoTra;
using LanvoTra.PlayerData;


/// <summary>
/// Handlers registered in InitUIManager are matched to widgets by GameObject name. Handlers that
/// set a_ResultType to StringName or ImageName return the text or sprite name to show. Handlers
/// that set it to None change the widget themselves (alpha, slider value, coroutines) and return an
/// empty or null string.
/// </summary>
public class CSG38_3 : CSHUDController
{
    /// <summary>
    /// Builder of the stamp-holder grid, kept so the guild-name and stamp-count row handlers can
    /// read each row's guild UID. It stays null until that grid is first built, and those handlers
    /// return empty text until then.
    /// </summary>
    NGUIGridBuilder m_GridBuilder = null;
    /// <summary>
    /// Account ID of the selected player target; 0 means none. A call to OnUpdateTargetUI without
    /// an AID sets it to 0, and then the player-target handlers and both info buttons do nothing.
    /// </summary>
    long m_TargetAID = 0;
    /// <summary>
    /// Troop object ID of the selected target, used for stamp-holding checks, HP polling and NPC
    /// lookups. The UpdatePlayerUI loop keeps running while it is above 0.
    /// </summary>
    long m_TargetTOID = 0;
    /// <summary>
    /// Ranking tab selector read by the ranking grid: 0 lists the castle's guild ranking, 1 its
    /// member ranking.
    /// </summary>
    long mCurrTab = 0;
    //========================================================================
    //				FMF
    //========================================================================

    // WorkSafe:Unity5.1:CallOnDestory
    protected override void OnDestroy() { Release(); }

    /// <summary>
    /// Back is handled by posting the castle-war exit system message; no close or hide call is made
    /// here. The back button's click handler routes through this same method.
    /// </summary>
    public override void OnBackButton()
    {
        MsgSystem2.Instance.OnMessage("SYS_CASTLEWAR_EXIT", 0, 0, null);
    }
    //========================================================================
    //				Initialize
    //========================================================================

    protected override void InitUIManager()
    {
        // Each key is the name of a widget in this UI; the matching handler is called to produce
        // that widget's content. The root handler g38_3 decides whether the ranking panel stays
        // visible.
        SpecialControlHandler.Add("g38_3", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3));
        SpecialControlHandler.Add("g38_3_2_6_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_2_6_Title));
        SpecialControlHandler.Add("g38_3_2_7_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_2_7_1_Label));
        SpecialControlHandler.Add("g38_3_2_8_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_2_8_1_Label));
        SpecialControlHandler.Add("g38_3_1_5_MessageBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));

        // Row widgets of the stamp-holder grid; their handlers read a_KeyValue as the row index
        // that was given to AddData.
        SpecialControlHandler.Add("g38_3_3_1_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_3_1_1_1_Name));
        SpecialControlHandler.Add("g38_3_3_1_1_3_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_3_1_1_3_Count));

        // Widgets for the player's own stamp hold: block visibility, caption, progress bar and
        // remaining-time label.
        SpecialControlHandler.Add("g38_3_3_2_CountUI", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_3_2_CountUI));
        SpecialControlHandler.Add("g38_3_3_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_3_2_1_Name));
        SpecialControlHandler.Add("g38_3_3_2_2_Prog", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_3_2_2_Prog));
        SpecialControlHandler.Add("g38_3_3_2_3_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_3_2_3_Count));

        // Widgets of the panel shown for TARGET selections: name, caption, guild, stamp timer,
        // power, HP, portrait and class icon.
        SpecialControlHandler.Add("g38_3_4_1_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_1_1_1_Name));

        SpecialControlHandler.Add("g38_3_4_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_1_Name));
        SpecialControlHandler.Add("g38_3_4_2_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_2_1_Name));
        SpecialControlHandler.Add("g38_3_4_2_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_3_1_Name));
        SpecialControlHandler.Add("g38_3_4_2_4_GuildName", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_4_GuildName));
        SpecialControlHandler.Add("g38_3_4_2_5_StampTime", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_5_StampTime));
        SpecialControlHandler.Add("g38_3_4_2_6_Power", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_6_Power));
        SpecialControlHandler.Add("g38_3_4_2_7_HP", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_7_HP));
        SpecialControlHandler.Add("g38_3_4_2_8_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_8_1_Icon));
        SpecialControlHandler.Add("g38_3_4_2_9_RankIcon", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_9_RankIcon));
        SpecialControlHandler.Add("g38_3_4_2_5_1_Prog", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_5_1_Prog));
        SpecialControlHandler.Add("g38_3_4_2_5_2_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_2_5_2_Count));


        // Widgets of the panel shown for MEMBER selections.
        SpecialControlHandler.Add("g38_3_4_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_3_1_Name));
        SpecialControlHandler.Add("g38_3_4_3_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_3_2_1_Name));

        // Widgets of the panel shown for SYMBOL selections.
        SpecialControlHandler.Add("g38_3_4_4_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_4_1_Name));
        SpecialControlHandler.Add("g38_3_4_4_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_4_2_1_Name));

        // Widgets of the panel shown for DROPITEM selections.
        SpecialControlHandler.Add("g38_3_4_5_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_5_1_Name));
        SpecialControlHandler.Add("g38_3_4_5_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_5_2_1_Name));

        SpecialControlHandler.Add("g38_3_5_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_5_0_0_Label));

        // Widgets of the panel shown for NPC selections. All of its handlers only fill in data for
        // troops whose NPC_POSTYPE is 1.
        SpecialControlHandler.Add("g38_3_4_6_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_6_1_1_Icon));
        SpecialControlHandler.Add("g38_3_4_6_2_RankIcon", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_6_2_RankIcon));
        SpecialControlHandler.Add("g38_3_4_6_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_6_3_Name));
        SpecialControlHandler.Add("g38_3_4_6_4_Power", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_6_4_Power));
        SpecialControlHandler.Add("g38_3_4_6_5_HP", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_6_5_HP));

        SpecialControlHandler.Add("g38_3_4_6_6_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_6_6_0_Name));
        SpecialControlHandler.Add("g38_3_4_6_7_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g38_3_4_6_7_0_Name));

        // Buttons are bound by method-name strings, so renaming any OnClick_ method means updating
        // its entry in InitButtonHandler.
        InitButtonHandler();
    }

    /// <summary>
    /// Adds no behaviour of its own; every message goes to the base controller.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // Base handling runs first for every grid. The two names below are then filled from the
        // castle manager, using the castle chosen in SelectCastleTID.
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // m_GridBuilder keeps the seal-holder grid's builder for its row handlers. The ranking
        // grid fills the builder passed in.
        if(a_GO.name.Equals("g38_3_3_1_Grid") ) //점령한길드
        {
            if (a_GridBuilder != null)
            {
                // Adopt a new builder instance when the grid hands over a different one, so the
                // row handlers always read the builder that owns the current rows.
                if (m_GridBuilder != a_GridBuilder)
                {
                    m_GridBuilder = a_GridBuilder;
                }

                // Both grids keep the same order: initialise the builder, add every row with
                // AddData, then build with AddMakeTable.
                m_GridBuilder.InitDataWithoutDelete(this);

                long CT_TID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
                List<long> guildList = TSingleton<CSGuildBattleCastleManager>.Instance.GetGainStampGuildUIDList(CT_TID);

                // Each row key is its list position, and par1 holds the guild UID. For example,
                // the list [501, 733] gives row 0 → 501 and row 1 → 733. The row handlers map
                // a_KeyValue back to the UID with GetSortData_Par1.
                for (int i = 0; i < guildList.Count; ++i)
                {
                    SortingData2 SD = new SortingData2();

                    SD.KeyValue = i;
                    SD.par1 = guildList[i];

                    m_GridBuilder.AddData(i, SD);
                }

                m_GridBuilder.AddMakeTable(this, false);
            }
        }
        else if (a_GO.name == "g38_3_5_1_1_3_0_Grid") //순위
        {
            if (a_GridBuilder != null)
            {
                // The ranking grid uses the builder passed in directly; m_GridBuilder is left
                // untouched, because no handler here reads ranking rows back.
                a_GridBuilder.InitDataWithoutDelete(this);

                long CT_TID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
                LanvoTra.PlayerData.CSGuildBattleCastle data = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(CT_TID);
                List<long> rankList = null;

                // Tab 0 takes the castle's guild ranking list and tab 1 its member ranking list.
                if (mCurrTab == 0)
                {
                    rankList = data.GetGuildRankList();
                }
                else if (mCurrTab == 1)
                {
                    rankList = data.GetMemberRankList();
                }
                
                // KeyValue carries the ranked entry's ID from the list and VarName the 1-based
                // rank. For example, the third entry of [9, 4, 7] becomes KeyValue 7 with VarName
                // 3.
                for (int i = 0; i < rankList.Count; ++i)
                {
                    SortingData2 SD = new SortingData2();

                    SD.KeyValue = rankList[i];
                    SD.VarName = i + 1;

                    a_GridBuilder.AddData(i, SD);
                }

                a_GridBuilder.AddMakeTable(this, false);

                // After the rows are rebuilt, the enclosing scroll view, if there is one, is reset
                // to its starting position, so the list does not keep the previous scroll offset.
                UIScrollView scrollview = a_GridBuilder.GetComponentInParent<UIScrollView>();
                if (scrollview) { scrollview.ResetPosition(); }
            }
        }
    }
    //========================================================================
    //				Button				
    //========================================================================

    protected void InitButtonHandler()
    {
        // Each entry binds a button GameObject name to a method of this class, given by name.
        EventButtonAdder("g38_3_2_1_BackBtn", "OnClick_g38_3_2_1_BackBtn");
        EventButtonAdder("g38_3_2_3_ChatBtn", "OnClickChatting");
        EventButtonAdder("g38_3_2_9_TipBtn", "OnClickTip");

        EventButtonAdder("g38_3_4_1_1_SelectBtn", "OnClick_g38_3_4_1_1_SelectBtn");
        EventButtonAdder("g38_3_4_2_2_AttackBtn", "OnClick_g38_3_4_2_2_AttackBtn");
        EventButtonAdder("g38_3_4_2_3_InfoBtn", "OnClick_g38_3_4_2_3_InfoBtn");
        EventButtonAdder("g38_3_4_3_2_InfoBtn", "OnClick_g38_3_4_3_2_InfoBtn");
        EventButtonAdder("g38_3_4_4_2_GainBtn", "OnClick_g38_3_4_4_2_GainBtn");
        EventButtonAdder("g38_3_4_5_2_GainBtn", "OnClick_g38_3_4_5_2_GainBtn");

        EventButtonAdder("g38_3_5_0_Btn", "OnClick_RankBtn");

        // The NPC panel's attack button reuses the player-target attack handler. Both call
        // AttackTroopsObject without passing a target ID.
        EventButtonAdder("g38_3_4_6_6_AttackBtn", "OnClick_g38_3_4_2_2_AttackBtn");
        EventButtonAdder("g38_3_4_6_7_InfoBtn", "OnClick_NpcInfo");
    }

    void OnClick_g38_3_2_1_BackBtn()
    {
        OnBackButton();
    }

    void OnClickTip()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g38_14", true);
    }

    void OnClick_g38_3_4_1_1_SelectBtn()
    {
        // The log line appears only when CSUtils.IsDebug() is true. The choice of which object to
        // select is left to the character-info manager.
        if(CSUtils.IsDebug() == true) { Debug.LogError("가까운 적 선택 버튼"); }
        
        CSCharacterObjectInfoManager.Instance.SelectNearestObject();
    }

    void OnClick_g38_3_4_2_2_AttackBtn()
    {
        if (CSUtils.IsDebug() == true) { Debug.LogError("적 공격 버튼"); }
        
        CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
    }

    void OnClick_g38_3_4_2_3_InfoBtn()
    {
        if (CSUtils.IsDebug() == true) { Debug.LogError("적 정보 보기 버튼"); }

        // Scouting needs a player account ID. A selection made without an AID leaves m_TargetAID
        // at 0, so the request is skipped.
        if (m_TargetAID > 0)
        {
            CSGameConnector.Instance.RequestScoutUserInfo(m_TargetAID);
        }
    }

    void OnClick_g38_3_4_3_2_InfoBtn()
    {
        if (CSUtils.IsDebug() == true) { Debug.LogError("아군 정보 보기 버튼"); }
            
        // Same request as the TARGET panel's info button. The panel differs, but the ID is the
        // shared m_TargetAID.
        if(m_TargetAID > 0)
        {
            CSGameConnector.Instance.RequestScoutUserInfo(m_TargetAID);
        }
    }


    void OnClick_g38_3_4_4_2_GainBtn()
    {
        if (CSUtils.IsDebug() == true) { Debug.LogError("옥새 습득 버튼"); }

        //선택정보를 초기화해줌
        OnUpdateTargetUI(CSEnum.GUILD_BATTLE.SELECT_TYPE.NONE);
        // The selection is cleared first: both IDs are set to 0, every panel is parked at x=1000,
        // the bottom UI is refreshed and the target watch is stopped. Only then is the gain action
        // issued through AttackTroopsObject.
        CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
    }

    void OnClick_g38_3_4_5_2_GainBtn()
    {
        if (CSUtils.IsDebug() == true) { Debug.LogError("아이템 획득 버튼"); }

        //선택정보를 초기화해줌
        OnUpdateTargetUI(CSEnum.GUILD_BATTLE.SELECT_TYPE.NONE);
        // Same order as the stamp gain button: clear the selection, then call AttackTroopsObject.
        CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
    }


    void OnClick_RankBtn()
    {
        // The cast yields null if the opened UI is not a CSG38_12, and InitUI is then skipped.
        CSG38_12 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g38_12", true) as CSG38_12;
        if (ui != null)
        {
            ui.InitUI();
        }
    }

    void OnClick_NpcInfo()
    {
        // Only troops with NPC_POSTYPE 1 carry a troop-position TID. Any other position type, or a
        // missing troop, makes the button do nothing.
        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(m_TargetTOID);
        if (to != null)
        {
            long posType = to.GetVarValue(SGVariable.NPC_POSTYPE);
            if (posType == 1)
            {
                long charTID = to.GetVarValue(SGVariable.NPC_TROOPS_POSITION_TID);

                // UIOpen runs before GetUIManager, so the g25_1 manager exists when it is fetched.
                // UpdateUserInfo gets the position TID with second argument 2, and UpdateTab then
                // runs after the data is set.
                TSingleton<UIPrefabManager>.Instance.UIOpen("g25_1", true);
                CSG25_1 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g25_1") as CSG25_1;
                ui.UpdateUserInfo(charTID, 2);
                ui.UpdateTab();
            }
        }
    }
    //========================================================================
    //				Special Handlers
    //========================================================================
    string Onxxx_g38_3(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Runs for the root widget. When the selected building type is CASTLE, the ranking panel
        // is deactivated. For any other type targetRef stays null and nothing changes. The handler
        // produces no content, so it returns null with None.
        a_ResultType = ScriptNameType.None;

        GameObject targetRef = null;

        long targetType = GlobalInfo.Instance.GetVarValue(SGVariable.SELECT_MY_BUILDING_TYPE);
        if(targetType == (long)SGEnum.CASTLE_WAR_TYPE.CASTLE)
        {
            targetRef = GetGameObject("g38_3_5_Ranking");
        }

        if(targetRef) { targetRef.SetActive(false); }

        return null;
    }

    string Onxxx_g38_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        return "BG_GUILDBATTLE_3";
    }

    /// <summary>
    /// Empty until a castle is selected (SelectCastleTID above 0). Otherwise it is the CT_NAME
    /// column of the Castle table for that TID.
    /// </summary>
    string Onxxx_g38_3_2_6_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string name = string.Empty;

        long CT_TID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        if (CT_TID > 0)
        {
            name = CSVDataParser.Instance.GetKoreanName("Castle", "CT_NAME", CT_TID);
        }

        return name;
    }

    string Onxxx_g38_3_2_7_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Stopping by name before starting means that, when this handler runs again, at most one
        // countdown coroutine writes to the label. Every coroutine handler in this class follows
        // the same stop-then-start pattern.
        StopCoroutine("EndedTimeProgLabelCoroutine");
        StartCoroutine("EndedTimeProgLabelCoroutine", a_GO);

        return string.Empty;
    }

    string Onxxx_g38_3_2_8_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // Shows the defeats still allowed out of a fixed 5. The castle manager's lose count for
        // this player is subtracted from 5, so 2 losses give the localized prefix followed by
        // "3/5".
        long CT_TID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
        long AID = CSPlayer.Instance.GetMyAID();
        long loseValue = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnum_FIN_CASTLEWAR_GMEMBERINFO_LOSECOUNT(CT_TID, AID);
        
        //패배에 대한 부분으로 처리했음..
        StringBuilder sb = new StringBuilder();

        sb.Append(CSUtils.GetLocalString("CSG38_3__1"));//"%HP(패배하면 옥새를 지키지 못해 성 점령에 실패합니다.)
        sb.Append((5 - loseValue).ToString());
        sb.Append("/");
        sb.Append(5.ToString());

        return sb.ToString();
    }

    string Onxxx_g38_3_3_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string name = string.Empty;

        if (m_GridBuilder != null)
        {
            // GetSortData_Par1 returns the guild UID stored for this row index. A UID of 0 or less
            // leaves the name empty.
            long guildUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (guildUID > 0)
            {
                name = GuildManager.Instance.GetGuildName(guildUID);
            }
        }

        return name;
    }

    string Onxxx_g38_3_3_1_1_3_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string value = string.Empty;

        if (m_GridBuilder != null)
        {
            long guildUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (guildUID > 0)
            {
                long CT_TID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
                // Number of stamps this guild holds in the selected castle, shown as a plain
                // number.
                value = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildGainStampCount(CT_TID, guildUID).ToString();
            }
        }

        return value;
    }

    string Onxxx_g38_3_3_2_CountUI(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        //내가 점령중일때만
        if (IsGainStamp() == true)
        {
            // Alpha 1 shows the block while the player's own troop holds a stamp (stamp UID above
            // 0). Alpha 0 hides the block without deactivating its GameObject.
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);
        }
        return string.Empty;
    }

    string Onxxx_g38_3_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string name = string.Empty;

        // The caption is filled only while the player's troop holds a stamp; otherwise the text is
        // empty.
        if (IsGainStamp() == true) { name = CSUtils.GetLocalString("CSG38_3__9"); }
        
        return name;
    }

    string Onxxx_g38_3_3_2_2_Prog(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Restarts the one-second progress loop for the player's own stamp.
        // GainStampTimeProgValueCoroutine decides when the loop ends and resets the bar.
        StopCoroutine("GainStampTimeProgValueCoroutine");
        StartCoroutine("GainStampTimeProgValueCoroutine", a_GO);

        return string.Empty;
    }

    string Onxxx_g38_3_3_2_3_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Restarts the matching one-second time-label loop for the player's own stamp.
        StopCoroutine("GainStampTimeProgLabelCoroutine");
        StartCoroutine("GainStampTimeProgLabelCoroutine", a_GO);

        return string.Empty;
    }

    /// <summary>
    /// Static caption from the localization table; no target data is involved. The other
    /// fixed-caption handlers below work the same way.
    /// </summary>
    string Onxxx_g38_3_4_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__2");//"가까운 적"
    }

    string Onxxx_g38_3_4_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string name = string.Empty;

        // Name comes from the users-info cache by account ID; empty when no player is targeted.
        if (m_TargetAID > 0)
        {
            name = CSUsersInfo.Instance.GetPlayerName(m_TargetAID);
        }

        return name;
    }

    string Onxxx_g38_3_4_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__3"); //"공격하라";
    }

    string Onxxx_g38_3_4_2_4_GuildName(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string name = string.Empty;

        if (m_TargetAID > 0)
        {
            // Guild is resolved from the target's AID. A player with no guild found gives an empty
            // label.
            Guild guild = GuildManager.Instance.GetGuildByAID(m_TargetAID);
            if (guild != null)
            {
                name = guild.Name;
            }
        }

        return name;
    }

    string Onxxx_g38_3_4_2_5_StampTime(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // With no target troop (m_TargetTOID of 0), the widget's alpha and any running timers are
        // left as they are.
        if (m_TargetTOID > 0)
        {
            if (IsGainStamp(m_TargetTOID) == true) //true 점령중
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1);
                
            }
            else //false 점령중(아냐)
            {
                // When the target is not holding a stamp, the block is hidden and both target
                // timers are stopped by name. When it is holding, the block is only made visible
                // here; the timers are started by the g38_3_4_2_5_1_Prog and g38_3_4_2_5_2_Count
                // handlers.
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0);

                StopCoroutine("GainTargetStampTimeProgCoroutine");
                StopCoroutine("GainTargetStampTimeLabelCoroutine");
            }
        }

        return string.Empty;
    }

    string Onxxx_g38_3_4_2_6_Power(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string powerStr = string.Empty;

        if (m_TargetAID > 0)
        {
            LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(m_TargetAID);
            if (playerInfo != null)
            {
                // The combat power is formatted as a currency-style number and placed into the
                // localized CSG38_3__21 template through string.Format, so that template needs a
                // {0} placeholder.
                long power = playerInfo.GetPlayerData(0, SGVariable.CHAR_MAX_COMBAT_POWER);
                powerStr = CSUtils.Instance.GetString_Currency(power);
                powerStr = string.Format(CSUtils.GetLocalString("CSG38_3__21"), powerStr);
            }
        }

        return powerStr;
    }

    string Onxxx_g38_3_4_2_7_HP(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // The HP poll is stopped on every refresh. It is restarted only when the target troop is
        // not holding a stamp. A stamp holder gets its HP slider hidden with alpha 0, and its
        // stamp-time block is shown by its own handler.
        StopCoroutine("UpdatePlayerHP");

        if (m_TargetTOID > 0)
        {
            if (IsGainStamp(m_TargetTOID) == true) // true 점령중
            {
                UISlider slider = a_GO.GetComponent<UISlider>();
                if (slider)
                {
                    slider.alpha = 0;
                }
            }
            else //false 점령중(아냐)
            {
                UISlider slider = a_GO.GetComponent<UISlider>();
                if (slider)
                {
                    slider.alpha = 1;
                    
                }

                StartCoroutine("UpdatePlayerHP");
            }
        }

        return string.Empty;
    }

    string Onxxx_g38_3_4_2_8_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string icon = string.Empty;

        if (m_TargetAID > 0)
        {
            LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(m_TargetAID);
            // A missing player record yields TID 0 and an empty icon. Otherwise the icon is the
            // CMD_PORTRAIT_MR sprite name from the CommanderTID table for the CHAR_GENERAL value.
            long portaitTID = playerInfo != null ? playerInfo.GetPlayerData(0, SGVariable.CHAR_GENERAL) : 0;
            if (portaitTID > 0)
            {
                icon = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", portaitTID);
            }
        }

        return icon;
    }

    string Onxxx_g38_3_4_2_9_RankIcon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string icon = string.Empty;

        if (m_TargetAID > 0)
        {
            LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(m_TargetAID);
            if (playerInfo != null)
            {
                //전투력으로 구한다
                long power = playerInfo.GetPlayerData(0, SGVariable.CHAR_MAX_COMBAT_POWER);
                string iconName = string.Empty;
                // Class rank is the first ClassIcon row, in the order GetColumnKeyList returns,
                // whose GWAR_CLSICON_CLASSMAX is at least the power. For example, with rows of max
                // 1000 and 5000, power 3200 picks the second row and power 1000 the first. A power
                // above every max leaves the icon empty.
                List<long> tidList = CSVDataParser.Instance.GetColumnKeyList("ClassIcon");
                for (int i = 0; i < tidList.Count; ++i)
                {
                    long classMax = CSVDataParser.Instance.GetCSVIntData("ClassIcon", "GWAR_CLSICON_CLASSMAX", tidList[i]);
                    if (power <= classMax)
                    {
                        iconName = CSVDataParser.Instance.GetCSVData("ClassIcon", "GWAR_CLSICON_ICON", tidList[i]);
                        break;
                    }
                }

                icon = iconName;
            }
        }
        

        return icon;
    }

    string Onxxx_g38_3_4_2_5_1_Prog(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Restarts the target's stamp progress loop for this widget. The StampTime handler stops
        // the loop when the target is not holding.
        StopCoroutine("GainTargetStampTimeProgCoroutine");
        StartCoroutine("GainTargetStampTimeProgCoroutine", a_GO);
        

        return string.Empty;
    }

    string Onxxx_g38_3_4_2_5_2_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // Restarts the target's stamp time-label loop. It is paired with the progress loop above,
        // and the same handler stops it.
        StopCoroutine("GainTargetStampTimeLabelCoroutine");
        StartCoroutine("GainTargetStampTimeLabelCoroutine", a_GO);
        

        return string.Empty;
    }



    string Onxxx_g38_3_4_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__4");//"정보보기
    }


    string Onxxx_g38_3_4_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string name = string.Empty;

        if (m_TargetAID > 0)
        {
            name = CSUsersInfo.Instance.GetPlayerName(m_TargetAID);
        }

        return name;
    }


    string Onxxx_g38_3_4_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__5");//"정보보기
    }

    string Onxxx_g38_3_4_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__6");//"가까운 곳에 옥새가 있다
    }

    string Onxxx_g38_3_4_4_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__7");//"습득하라
    }

    string Onxxx_g38_3_4_5_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__10");
    }

    string Onxxx_g38_3_4_5_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__11");
    }

    /// <summary>
    /// Caption of the ranking button.
    /// </summary>
    string Onxxx_g38_3_5_0_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__12");//"순위"
    }

    string Onxxx_g38_3_4_6_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string icon = string.Empty;

        // Portrait chain: the troop's position TID gives TPOS_GENERAL_CMD in TroopsPosition, which
        // is a commander TID, which gives CMD_PORTRAIT_MR in CommanderTID. A commander TID of 0
        // leaves the icon empty.
        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(m_TargetTOID);
        if (to != null)
        {
            long posType = to.GetVarValue(SGVariable.NPC_POSTYPE);
            if (posType == 1)
            {
                long posTID = to.GetVarValue(SGVariable.NPC_TROOPS_POSITION_TID);
                long TID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", posTID);
                if (TID > 0)
                {
                    icon = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", TID);
                }
            }
        }

        return icon;
    }

    string Onxxx_g38_3_4_6_2_RankIcon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string icon = string.Empty;

        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(m_TargetTOID);
        if (to != null)
        {
            long posType = to.GetVarValue(SGVariable.NPC_POSTYPE);
            if (posType == 1)
            {
                long posTID = to.GetVarValue(SGVariable.NPC_TROOPS_POSITION_TID);
                // NPC power is read from the TroopsPosition table row, not from the live troop. It
                // is then ranked with the same first-row-at-or-above ClassIcon search as the
                // player icon.
                long power = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", posTID);

                string iconName = string.Empty;
                List<long> tidList = CSVDataParser.Instance.GetColumnKeyList("ClassIcon");
                for (int i = 0; i < tidList.Count; ++i)
                {
                    long classMax = CSVDataParser.Instance.GetCSVIntData("ClassIcon", "GWAR_CLSICON_CLASSMAX", tidList[i]);
                    if (power <= classMax)
                    {
                        iconName = CSVDataParser.Instance.GetCSVData("ClassIcon", "GWAR_CLSICON_ICON", tidList[i]);
                        break;
                    }
                }

                icon = iconName;
            }
        }

        return icon;
    }

    string Onxxx_g38_3_4_6_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string name = string.Empty;

        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(m_TargetTOID);
        if (to != null)
        {
            long posType = to.GetVarValue(SGVariable.NPC_POSTYPE);
            if (posType == 1)
            {
                long posTID = to.GetVarValue(SGVariable.NPC_TROOPS_POSITION_TID);
                // Name is the TPOS_STRING entry of the troop's position row.
                name = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", posTID);
            }
        }

        return name;
    }

    string Onxxx_g38_3_4_6_4_Power(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string powerStr = string.Empty;

        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(m_TargetTOID);
        if (to != null)
        {
            long posType = to.GetVarValue(SGVariable.NPC_POSTYPE);
            if (posType == 1)
            {
                long posTID = to.GetVarValue(SGVariable.NPC_TROOPS_POSITION_TID);
                // Table power goes through the same currency formatting and CSG38_3__21 template
                // as the player power label.
                long power = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", posTID);
                powerStr = CSUtils.Instance.GetString_Currency(power);
                powerStr = string.Format(CSUtils.GetLocalString("CSG38_3__21"), powerStr);
            }
        }

        return powerStr;
    }

    string Onxxx_g38_3_4_6_5_HP(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        string icon = string.Empty;

        // Like the player HP handler, UpdateHP is stopped on every refresh and restarted only for
        // targets with position type 1. The handler returns empty with None.
        StopCoroutine("UpdateHP");

        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(m_TargetTOID);
        if (to != null)
        {
            long posType = to.GetVarValue(SGVariable.NPC_POSTYPE);
            if (posType == 1)
            {
                StartCoroutine("UpdateHP");
            }
        }

        return icon;
    }

    string Onxxx_g38_3_4_6_6_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__3");//"공격하라
    }

    string Onxxx_g38_3_4_6_7_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG38_3__4");//"정보보기
    }

    //외부 적/아군 HP 처리
    IEnumerator UpdatePlayerUI()
    {
        // isStampUI remembers the last state announced, so a refresh message is sent only on a
        // change. Starting to hold refreshes g38_3_4_2_5_StampTime, and stopping refreshes
        // g38_3_4_2_7_HP. It starts false, so a target that already holds a stamp triggers the
        // stamp refresh on the first tick, while a target that does not hold one sends nothing.
        bool isStampUI = false;
        WaitForSeconds waitSeconds = new WaitForSeconds(0.5f);

        // Polls every 0.5 s and ends once m_TargetTOID drops to 0. OnUpdateTargetUI also stops it
        // by name and restarts it only for TARGET selections.
        while (m_TargetTOID > 0)
        {
            if (IsGainStamp(m_TargetTOID) == true) //true 점령중
            {
                if (isStampUI == false)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g38_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g38_3_4_2_5_StampTime");
                    isStampUI = true;
                }
            }
            else //false 점령중(아냐)
            {
                if (isStampUI == true)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g38_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g38_3_4_2_7_HP");
                    isStampUI = false;
                }
            }

            yield return waitSeconds;
        }

        yield return null;
    }

    IEnumerator UpdatePlayerHP()
    {
        // The troop, slider object and UISlider are each resolved once. If any of them is missing,
        // the coroutine ends without touching the bar.
        DunTroopsObject toObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(m_TargetTOID);
        if (toObj == null)
        {
            yield break;
        }

        GameObject hpSliderObj = GetGameObject("g38_3_4_2_7_HP");
        if (hpSliderObj == null)
        {
            yield break;
        }

        UISlider slider = hpSliderObj.GetComponent<UISlider>();
        if (slider == null)
        {
            yield break;
        }

        long hp = toObj.GetVarValue(SGVariable.NPC_HP);
        WaitForSeconds waitSeconds = new WaitForSeconds(0.3f);

        // toObj is a local that is never reassigned inside the loop, so polling every 0.3 s
        // continues until the coroutine is stopped by name or the component is disabled or
        // destroyed. NPC_HP is divided by 100 into the slider value, so 75 gives 0.75.
        while (toObj != null)
        {
            hp = toObj.GetVarValue(SGVariable.NPC_HP);
            slider.value = (float)hp/ 100f;
            
            yield return waitSeconds;
        }

        yield return null;
    }



    /// <summary>
    /// Same polling as UpdatePlayerHP, but for the NPC panel's slider g38_3_4_6_5_HP. The NPC HP
    /// handler stops and restarts it.
    /// </summary>
    IEnumerator UpdateHP()
    {
        DunTroopsObject toObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(m_TargetTOID);
        if (toObj == null)
        {
            yield break;
        }

        GameObject hpSliderObj = GetGameObject("g38_3_4_6_5_HP");
        if (hpSliderObj == null)
        {
            yield break;
        }

        UISlider slider = hpSliderObj.GetComponent<UISlider>();
        if (slider == null)
        {
            yield break;
        }

        long hp = toObj.GetVarValue(SGVariable.NPC_HP);
        WaitForSeconds waitSeconds = new WaitForSeconds(0.3f);
        
        while (toObj != null)
        {
            hp = toObj.GetVarValue(SGVariable.NPC_HP);
            slider.value = (float)hp / 100f;

            yield return waitSeconds;
        }

        yield return null;
    }



    /// <summary>
    /// Panels are switched by position, not by activation. Each handled type puts exactly one of
    /// the five panels at x=380 and parks the other four at x=1000, all at y=-230. NONE leaves
    /// positions unchanged, because OnUpdateTargetUI sends NONE to OnResetTargetUIPosition instead.
    /// All five panel objects must be found by GetGameObject for any other type.
    /// </summary>
    void OnUpdateTargetUIPosition(CSEnum.GUILD_BATTLE.SELECT_TYPE a_Type)
    {
        GameObject tRef_MY = GetGameObject("g38_3_4_2_TargetUI");       //플레이어 타겟 정보 UI
        GameObject tRef_ENEMY = GetGameObject("g38_3_4_3_TargetUI");    //적의 타겟 정보 UI
        GameObject tRef_GAIN = GetGameObject("g38_3_4_4_TargetUI");     //옥새 획득 정보 UI
        GameObject tRef_ITEM = GetGameObject("g38_3_4_5_TargetUI");     //아이템 획득 정보 UI
        GameObject tRef_NPC = GetGameObject("g38_3_4_6_TargetUI");     //NPC 정보 UI

        // Mapping: TARGET shows g38_3_4_2, MEMBER shows g38_3_4_3, SYMBOL shows g38_3_4_4,
        // DROPITEM shows g38_3_4_5 and NPC shows g38_3_4_6.
        switch (a_Type)
        {
            case CSEnum.GUILD_BATTLE.SELECT_TYPE.NONE:
                break;

            case CSEnum.GUILD_BATTLE.SELECT_TYPE.TARGET:
                {
                    tRef_MY.transform.localPosition = new Vector3(380.0f, -230.0f, 0);
                    tRef_ENEMY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_GAIN.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_ITEM.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_NPC.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                }
                break;
            case CSEnum.GUILD_BATTLE.SELECT_TYPE.MEMBER:
                {
                    tRef_MY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_ENEMY.transform.localPosition = new Vector3(380.0f, -230.0f, 0);
                    tRef_GAIN.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_ITEM.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_NPC.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);

                }
                break;
            case CSEnum.GUILD_BATTLE.SELECT_TYPE.SYMBOL:
                {
                    tRef_MY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_ENEMY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_GAIN.transform.localPosition = new Vector3(380.0f, -230.0f, 0);
                    tRef_ITEM.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_NPC.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                }
                break;
            case CSEnum.GUILD_BATTLE.SELECT_TYPE.DROPITEM:
                {
                    tRef_MY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_ENEMY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_GAIN.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_ITEM.transform.localPosition = new Vector3(380.0f, -230.0f, 0);
                    tRef_NPC.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                }
                break;
            case CSEnum.GUILD_BATTLE.SELECT_TYPE.NPC:
                {
                    tRef_MY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_ENEMY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_GAIN.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_ITEM.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
                    tRef_NPC.transform.localPosition = new Vector3(380.0f, -230.0f, 0);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Parks all five panels at x=1000, the same off position OnUpdateTargetUIPosition uses for
    /// unselected panels.
    /// </summary>
    void OnResetTargetUIPosition()
    {
        GameObject tRef_MY = GetGameObject("g38_3_4_2_TargetUI");       //플레이어 타겟 정보 UI
        GameObject tRef_ENEMY = GetGameObject("g38_3_4_3_TargetUI");    //적의 타겟 정보 UI
        GameObject tRef_GAIN = GetGameObject("g38_3_4_4_TargetUI");     //옥새 획득 정보 UI
        GameObject tRef_ITEM = GetGameObject("g38_3_4_5_TargetUI");     //아이템 획득 정보 UI
        GameObject tRef_NPC = GetGameObject("g38_3_4_6_TargetUI");      //NPC 정보 UI

        tRef_MY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
        tRef_ENEMY.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
        tRef_GAIN.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
        tRef_ITEM.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
        tRef_NPC.transform.localPosition = new Vector3(1000.0f, -230.0f, 0);
    }

    /// <summary>
    /// Reads MY_ENDTIME once. If GlobalInfo has no value, the label is left untouched. While
    /// IsRestTime reports time left, the label is rewritten each second as the CSG38_3__8 prefix
    /// plus the remaining-time string. When the time runs out the loop ends and the last text
    /// stays.
    /// </summary>
    IEnumerator EndedTimeProgLabelCoroutine(GameObject a_GO)
    {
        if(a_GO != null)
        {
            UILabel a_Label = a_GO.GetComponent<UILabel>();
            if(a_Label != null)
            {
                long restTime;

                if(GlobalInfo.Instance.GetData(SGVariable.MY_ENDTIME, out restTime) == true)
                {
                    while (TSingleton<CSTimeManager>.Instance.IsRestTime(restTime) == true)
                    {
                        a_Label.text = CSUtils.GetLocalString("CSG38_3__8") + TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(restTime);

                        yield return new WaitForSeconds(1);
                    }
                }
            }
        }

        yield return null;
    }

    //옥새 프로그레스바 시간 전용(내 옥새)
    IEnumerator GainStampTimeProgValueCoroutine(GameObject a_GO)
    {
        // The hold time is read once from the player's troop before the loop. Each second the loop
        // goes on only while the troop still holds a stamp and IsOverTime(time,
        // DEF_GUILDBATTLE_STAMP_KEEP_TIME) is true. Inside the loop, the bar shows GetAddTimeRate
        // for the keep time, or 0 when IsLackTotalSeconds_AddSeconds is true. Either exit resets
        // the bar to 0.
        if(a_GO != null)
        {
            UIProgressBar prog = a_GO.GetComponent<UIProgressBar>();
            if(prog != null)
            {
                long time = GetGainStampTime();

                while (true)
                {
                    if (IsGainStamp() == true)
                    {
                        if (TSingleton<CSTimeManager>.Instance.IsOverTime(time, CSReadOnly.DEF_GUILDBATTLE_STAMP_KEEP_TIME) == true)
                        {
                            if (TSingleton<CSTimeManager>.Instance.IsLackTotalSeconds_AddSeconds(time) == false)
                            {
                                prog.value = TSingleton<CSTimeManager>.Instance.GetAddTimeRate(time, CSReadOnly.DEF_GUILDBATTLE_STAMP_KEEP_TIME);
                            }
                            else
                            {
                                prog.value = 0;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }

                    yield return new WaitForSeconds(1);
                }

                prog.value = 0;
            }
        }
   
        yield return null;
    }

    //옥새 프로그레스바 시간 라벨(내 옥새)
    IEnumerator GainStampTimeProgLabelCoroutine(GameObject a_GO)
    {
        // Label counterpart of GainStampTimeProgValueCoroutine, with the same one-time read of the
        // hold time and the same exit conditions. It shows GetTimeSTR_AddSeconds(time), or empty
        // text when IsLackTotalSeconds_AddSeconds is true, and clears the text when the loop ends.
        if (a_GO != null)
        {
            UILabel label = a_GO.GetComponent<UILabel>();
            if (label != null)
            {
                long time = GetGainStampTime();

                while (true)
                {
                    if (IsGainStamp() == true)
                    {
                        if (TSingleton<CSTimeManager>.Instance.IsOverTime(time, CSReadOnly.DEF_GUILDBATTLE_STAMP_KEEP_TIME) == true)
                        {
                            if (TSingleton<CSTimeManager>.Instance.IsLackTotalSeconds_AddSeconds(time) == false)
                            {
                                label.text = TSingleton<CSTimeManager>.Instance.GetTimeSTR_AddSeconds(time);
                            }
                            else
                            {
                                label.text = string.Empty;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }

                    yield return new WaitForSeconds(1);
                }

                label.text = string.Empty;
            }
        }

        yield return null;
    }

    //옥새 프로그레스바 시간 전용(타겟 : 내 옥새is false)
    IEnumerator GainTargetStampTimeProgCoroutine(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIProgressBar prog = a_GO.GetComponent<UIProgressBar>();
            if (prog != null)
            {
                // The hold time comes from m_TargetTOID's troop when the coroutine starts. The
                // holding check rereads m_TargetTOID on every tick, while time keeps its starting
                // value. Exit conditions and the reset to 0 match the player's own progress loop.
                long time = GetGainStampTime(m_TargetTOID);

                while (true)
                {
                    if (IsGainStamp(m_TargetTOID) == true)
                    {
                        if (TSingleton<CSTimeManager>.Instance.IsOverTime(time, CSReadOnly.DEF_GUILDBATTLE_STAMP_KEEP_TIME) == true)
                        {
                            if (TSingleton<CSTimeManager>.Instance.IsLackTotalSeconds_AddSeconds(time) == false)
                            {
                                prog.value = TSingleton<CSTimeManager>.Instance.GetAddTimeRate(time, CSReadOnly.DEF_GUILDBATTLE_STAMP_KEEP_TIME);
                            }
                            else
                            {
                                prog.value = 0;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }

                    yield return new WaitForSeconds(1);
                }

                prog.value = 0;
            }
        }

        yield return null;
    }

    //옥새 프로그레스바 시간 라벨(타겟 : 내 옥새is false)
    IEnumerator GainTargetStampTimeLabelCoroutine(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UILabel label = a_GO.GetComponent<UILabel>();
            if (label != null)
            {
                // Label counterpart of GainTargetStampTimeProgCoroutine: hold time read once,
                // holding check against the current m_TargetTOID, and text cleared when the loop
                // ends.
                long time = GetGainStampTime(m_TargetTOID);

                while (true)
                {
                    if (IsGainStamp(m_TargetTOID) == true)
                    {
                        if (TSingleton<CSTimeManager>.Instance.IsOverTime(time, CSReadOnly.DEF_GUILDBATTLE_STAMP_KEEP_TIME) == true)
                        {
                            if (TSingleton<CSTimeManager>.Instance.IsLackTotalSeconds_AddSeconds(time) == false)
                            {
                                label.text = TSingleton<CSTimeManager>.Instance.GetTimeSTR_AddSeconds(time);
                            }
                            else
                            {
                                label.text = string.Empty;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }

                    yield return new WaitForSeconds(1);
                }

                label.text = string.Empty;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Returns 0 when the player's troop object (DungeonManager.PlayerTOID) is not found; otherwise
    /// the stamp UID that troop holds.
    /// </summary>
    long GetGainStampUID() //PlayerTOID 점령한 StampUID
    {
        long stampUID = 0;

        LanvoTra.PlayerData.DunTroopsObject troopsObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
        if (troopsObj != null)
        {
            stampUID = troopsObj.GetGainStampUID();
        }

        return stampUID;
    }

    long GetGainStampUID(long TOID) //TOID 점령한 StampUID
    {
        // Same lookup for any troop ID; an unknown troop gives 0.
        long stampUID = 0;

        LanvoTra.PlayerData.DunTroopsObject troopsObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(TOID);
        if (troopsObj != null)
        {
            stampUID = troopsObj.GetGainStampUID();
        }

        return stampUID;
    }

    /// <summary>
    /// Hold time of the player's troop, or 0 if the troop is not found. The stamp timer coroutines
    /// read it once when they start.
    /// </summary>
    long GetGainStampTime()
    {
        long time = 0;

        LanvoTra.PlayerData.DunTroopsObject troopsObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
        if (troopsObj != null)
        {
            time = troopsObj.GetGainStampTime();
        }

        return time;
    }

    long GetGainStampTime(long TOID)
    {
        long time = 0;

        LanvoTra.PlayerData.DunTroopsObject troopsObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(TOID);
        if (troopsObj != null)
        {
            time = troopsObj.GetGainStampTime();
        }

        return time;
    }

    bool IsGainStamp()//플레이어 TOID가(내 TOID) 옥새를 점령하고 있는지 체크
    {
        // Holding means a stamp UID above 0, so a missing troop counts as not holding.
        bool isGain = false;
        long stampUID = GetGainStampUID();
        if (stampUID > 0)
        {
            isGain = true;
        }

        return isGain;
    }

    bool IsGainStamp(long TOID)//TOID가 옥새를 점령하고 있는지 체크
    {
        // Same test for any troop ID; a missing troop counts as not holding.
        bool isGain = false;
        long stampUID = GetGainStampUID(TOID);
        if (stampUID > 0)
        {
            isGain = true;
        }
        
        return isGain;
    }



    /// <summary>
    /// Entry point for selection changes made outside this class. Both target IDs are overwritten
    /// on every call, so omitted arguments clear them to 0. A non-NONE type moves the matching
    /// panel on screen, and NONE parks all five panels.
    /// </summary>
    public void OnUpdateTargetUI(CSEnum.GUILD_BATTLE.SELECT_TYPE a_Type, long a_AID = 0, long a_TOID = 0)
    {
        m_TargetAID = a_AID;
        m_TargetTOID = a_TOID;

        if (a_Type != CSEnum.GUILD_BATTLE.SELECT_TYPE.NONE)
        {
            OnUpdateTargetUIPosition(a_Type);
        }
        else
        {
            OnResetTargetUIPosition();
        }

        {
            // The refresh follows the ID assignment because the bottom-UI handlers read
            // m_TargetAID and m_TargetTOID when they run again.
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g38_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g38_3_4_BottomUI");

            // Stopping before the optional start keeps at most one UpdatePlayerUI loop alive; any
            // type other than TARGET leaves it stopped.
            StopCoroutine("UpdatePlayerUI");
            if (a_Type == CSEnum.GUILD_BATTLE.SELECT_TYPE.TARGET)
            {
                StartCoroutine("UpdatePlayerUI");
            }
        }
    }
}
