/*
 * Drives the HUD shown over the chaos guild area. InitUIManager binds control names to callbacks
 * and then calls InitButtonHandler to wire the buttons. Each callback returns either a sprite name
 * or display text, marked through resultType; the guild callbacks treat keyValue as a guild ID and
 * look it up through GuildManager. The back action branches on CSRankManager.IsFromChaosLogUI: it
 * either requests the guild list and the chaos rank list, or clears CurChaosGuildID and returns to
 * the lobby city scene. IsAutoState turns the global season into the occupation-mode indicator
 * shown by two of the controls.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;



public class CSG30_1 : CSHUDController
{
    //////////////////////////////////////////////////////////////////////////
    // OVERRIDE
    //////////////////////////////////////////////////////////////////////////
    #region OVERRIDE

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// There are two paths, chosen by where the screen was opened from. When it was not opened from
    /// the chaos log, it acts only if a chaos guild is selected (ID &gt; 0): it blocks input and
    /// requests the guild list and the chaos rank list. Nothing in this class calls
    /// PreventInput(false) afterwards. When it was opened from the chaos log, it drops the selected
    /// guild and changes scene to the lobby city.
    /// </summary>
    public override void OnBackButton()
    {
        if (CSRankManager.Instance.IsFromChaosLogUI == false)
        {
            if (LanvoTra.PlayerData.GuildManager.Instance.CurChaosGuildID > 0)
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
                LanvoTra.PlayerData.GuildManager.Instance.Request_GuildList();
                CSRankManager.Instance.RequestChaosRankList();
            }
        }
        else
        {
            if (CSRankManager.Instance.IsFromChaosLogUI == true)
            {
                // Resetting the ID to 0 makes the > 0 check in the other branch see no selected
                // guild.
                LanvoTra.PlayerData.GuildManager.Instance.CurChaosGuildID = 0;
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
            }
        }
    }

    /// <summary>
    /// Each key is a control name and maps to a callback that returns that control's image name or
    /// text. Any control not listed here gets no callback from this class.
    /// </summary>
    protected override void InitUIManager()
    {
        // SPECIAL CONTROL
        SpecialControlHandler.Add("g30_1_0_0_1_1_Icon", Onxxx_GuildFlagBG);
        SpecialControlHandler.Add("g30_1_0_0_1_2_Shape", Onxxx_GuildFlagShape);
        SpecialControlHandler.Add("g30_1_0_0_2_GuildName", Onxxx_GuildName);
        SpecialControlHandler.Add("g30_1_0_0_3_Label", Onxxx_g30_1_0_0_3_Label);
        SpecialControlHandler.Add("g30_1_0_0_4_GuildPoint", Onxxx_GuildPoint);
        SpecialControlHandler.Add("g30_1_0_1_0_2_Label", Onxxx_PlunderCountLabel);
        SpecialControlHandler.Add("g30_1_0_1_1_2_Label", Onxxx_GoldCountLabel);
        SpecialControlHandler.Add("g30_1_0_1_2_2_Label", Onxxx_SilverCheckCountLabel);
        SpecialControlHandler.Add("g30_1_0_1_3_2_Label", Onxxx_SilverCountLabel);
        SpecialControlHandler.Add("g30_1_0_6_Label", Onxxx_BackBtnLabel);
        SpecialControlHandler.Add("g30_1_0_7_AutoTip", Onxxx_g30_1_0_7_AutoTip);
        SpecialControlHandler.Add("g30_1_0_7_1_label", Onxxx_g30_1_0_7_1_label);
        SpecialControlHandler.Add("g30_1_1_0_1_Label", Onxxx_g30_1_1_0_1_Label);
        SpecialControlHandler.Add("g30_1_1_1_1_Label", Onxxx_g30_1_1_1_1_Label);
        SpecialControlHandler.Add("g30_1_0_4_MessageBtn", Onxxx_OnRegisterAlarm);

        // BUTTON EVENT
        InitButtonHandler();
    }                                     
    #endregion

    #region BUTTON EVENT
    protected void InitButtonHandler()
    {
        EventButtonAdder("g30_1_0_5_BackBtn", "OnClick_BackBtn");
        // Both currency plus buttons share OnClickMoneyPlus and are told apart only by the
        // trailing argument: 100 for the first button, 20 for the second.
        EventButtonAdder("g30_1_0_1_0_3_Btn", "OnClickMoneyPlus", 100);
        EventButtonAdder("g30_1_0_1_1_3_Btn", "OnClickMoneyPlus", 20);
        
        EventButtonAdder("g30_1_0_2_ChatBtn", "OnClickChatting");
        EventButtonAdder("g30_1_0_3_OptionBtn", "OnClickOption");
        EventButtonAdder("g30_1_0_4_MessageBtn", "OnClickMail");


        // bottom button   
        EventButtonAdder("g30_1_0_8_ChaosUIBtn", "OnClickChaosUIBtn");
        EventButtonAdder("g30_1_1_0_InventoryBtn", "OnClick_InventoryBtn");
        EventButtonAdder("g30_1_1_1_ChampionBtn", "OnClick_ChampionBtn");


    }

    private void OnClick_BackBtn()
    {
        OnBackButton();
    }
    /// <summary>
    /// IsOpenChaosUI is set before RequestChaosRankList is issued. Keep that order if the rank
    /// response reads the flag.
    /// </summary>
    private void OnClickChaosUIBtn()
    {
        LanvoTra.PlayerData.GuildManager.Instance.Request_GuildList();
        CSRankManager.Instance.IsOpenChaosUI = true;
        CSRankManager.Instance.RequestChaosRankList();
    }

    private void OnClick_InventoryBtn()
    {
        // The opened UI is cast to CSG4_1 and shown on the equipment tab.
        UIManager2 uimgr = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true, false);
        if (uimgr != null)
        {
            (uimgr as CSG4_1).OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, false);
            // The quest dialog manager is notified under the control name given here, not under
            // this screen's own button name.
            TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)CSEnum.QUEST.EnterEvent.OPEN_BTN, 0, "g2_3_3_3_InventoryBtn");
        }
    }
    private void OnClick_ChampionBtn()
    {
        // Opens the commander window and loads the champion commander together with the squad TID
        // that the player's nation currently holds for it. Then the squad display is refreshed.
        UIManager2 uimgr = TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1", true, false);
        if (uimgr != null)
        {
            (uimgr as CSG3_1).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.NONE);
            long cid = (long)CSEnum.COMMANDER.Champion;
            long squadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(cid);
            (uimgr as CSG3_1).OnUpdateUI(cid, squadTID);
            (uimgr as CSG3_1).OnUpdateSquad();
        }
    }
    #endregion


    #region Special Control

    /// <summary>
    /// 길드마크_배경_아이콘
    /// </summary>
    private string Onxxx_GuildFlagBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns only the file-name part of the GuildFlag table image path for the guild's
        // background TID. For example, a path "Flags/bg_03" yields "bg_03". If the key is ≤ 0 or
        // the guild is not found, the result is an empty string.
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                long tid = 0;
                guild.GetData(18010, out tid);

                resultStr = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", tid);
                // When the path contains no '/', LastIndexOf gives -1 and the whole string is
                // kept.
                int index = resultStr.LastIndexOf('/');
                if (index >= 0)
                    resultStr = resultStr.Substring(index + 1);
            }
        }

        return resultStr;
    }

    /// <summary>
    /// 길드마크_배경_문양
    /// </summary>
    private string Onxxx_GuildFlagShape(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Works like the background callback, but the shape TID is read from a different guild
        // data key. The path is trimmed the same way.
        resultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                long tid = 0;
                guild.GetData(18011, out tid);

                resultStr = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", tid);
                int index = resultStr.LastIndexOf('/');
                if (index >= 0)
                    resultStr = resultStr.Substring(index + 1);
            }
        }

        return resultStr;
    }

    /// <summary>
    /// 길드이름 레이블
    /// </summary>
    private string Onxxx_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        if (keyValue > 0)
        {
            // An unknown guild leaves the label empty instead of throwing.
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
                resultStr = guild.Name;
        }

        return resultStr;
    }



    /// <summary>
    /// '길드 수호 점수' 글씨 레이블
    /// </summary>
    private string Onxxx_g30_1_0_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string sTemp = CSUtils.GetLocalString("CSG30_1__1");

        return sTemp;
    }

    /// <summary>
    /// 길드수호점수
    /// </summary>
    private string Onxxx_GuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                // The guild variable is formatted through GetString_Currency. The label stays
                // blank when keyValue is ≤ 0 or the guild is missing.
                long point = guild.GetVarValue(18024);
                resultStr = CSUtils.Instance.GetString_Currency(point);
            }
        }

        return resultStr;
    }

    /// <summary>
    /// 골드
    /// </summary>
    private string Onxxx_GoldIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1012;
    }

    /// <summary>
    /// 골드 Count Label
    /// </summary>
    private string Onxxx_GoldCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        // A negative balance leaves the label blank. Otherwise {0:N0} groups the digits with no
        // decimals; for example, 1234567 becomes "1,234,567" under a comma-grouping culture.
        long curgold = CSPlayer.Instance.GetMyGoldOnly();

        if (curgold >= 0)
            resultStr = string.Format("{0:N0}", curgold);

        return resultStr;
    }
    /// <summary>
    /// 은화확인서 Count Label
    /// </summary>
    private string Onxxx_SilverCheckCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        // Uses the same rule as the gold label: blank below zero, grouped digits otherwise.
        long curgold = CSPlayer.Instance.GetMySilverCheck();

        if (curgold >= 0)
            resultStr = string.Format("{0:N0}", curgold);

        return resultStr;
    }

    /// <summary>
    /// 은화
    /// </summary>
    private string Onxxx_SilverIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1011;
    }
    /// <summary>
    /// 은화 Count Label
    /// </summary>
    private string Onxxx_SilverCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string resultStr = string.Empty;
        long curSilver = CSPlayer.Instance.GetMySilver();

        if (curSilver >= 0)
            resultStr = string.Format("{0:N0}", curSilver);

        return resultStr;
    }


    /// <summary>
    /// 약탈 아이콘
    /// </summary>
    private string Onxxx_PlunderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1381;
    }
    /// <summary>
    /// 약탈 레이블
    /// </summary>
    private string Onxxx_PlunderCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder outString = new StringBuilder();
        // Produces "cur/10"; for example, 3 becomes "3/10". The maximum is the fixed 10 below, and
        // cur is not clamped to it, so a value above 10 prints as is.
        long cur = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10117);
        long max = 10;

        outString.Append(cur);
        outString.Append("/");
        outString.Append(max);

        return outString.ToString();
    }

    /// <summary>
    /// '나가기' 버튼 레이블
    /// </summary>
    private string Onxxx_BackBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string sTemp = string.Empty;

        sTemp = CSUtils.GetLocalString("CSG30_1__2");

        return sTemp;
    }

    /// <summary>
    /// 점령 모드. 완료마크 or X마크
    /// </summary>
    private string Onxxx_g30_1_0_7_AutoTip(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        string sTemp = string.Empty;

        // The image name switches on IsAutoState alone, not on keyValue.
        if (IsAutoState())
        {
            sTemp = "ChaosArea_1001";
        }
        else
        {
            sTemp = "ChaosArea_1017";
        }

        return sTemp;
    }

    /// <summary>
    /// 점령모드. 진행상태
    /// </summary>
    private string Onxxx_g30_1_0_7_1_label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string sTemp = string.Empty;

        // The text and the AutoTip image both depend on IsAutoState, so the two controls stay in
        // agreement.
        if (IsAutoState())
        {
            sTemp = CSUtils.GetLocalString("CSG30_1__3");
        }
        else
        {
            sTemp = CSUtils.GetLocalString("CSG30_1__4");
        }

        return sTemp;
    }

    /// <summary>
    /// 인벤토리 버튼(아이콘)
    /// </summary>
    private string Onxxx_g30_1_1_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1017;
    }

    /// <summary>
    /// 인벤토리 버튼(글씨)
    /// </summary>
    private string Onxxx_g30_1_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string sTemp = CSUtils.GetLocalString("CSG2_3__3");
        return sTemp;
    }

    /// <summary>
    /// 지휘관관리 버튼(아이콘)
    /// </summary>
    private string Onxxx_g30_1_1_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1016;
    }

    /// <summary>
    /// 지휘관관리 버튼(글씨)
    /// </summary>
    private string Onxxx_g30_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string sTemp = CSUtils.GetLocalString("CSG2_3__4");
        return sTemp;
    }
    #endregion

    /// <summary>
    /// Returns true only for season values 3 and 4. Every other value, including 0 or a negative
    /// one, gives false.
    /// </summary>
    private bool IsAutoState()
    {
        bool isAuto = false;
        long season = LanvoTra.PlayerData.GlobalInfo.Instance.GetSeason();

        if (season == 3 || season == 4)
        {
            isAuto = true;
        }

        return isAuto;
    }
}
