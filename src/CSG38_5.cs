/*
 * Shows a popup about another player: their leader portrait and grade, name and level, and buttons
 * for details, attack and whisper. InitUIManager maps control names to callbacks in
 * SpecialControlHandler. Each callback gets the control's GameObject and the key value whose
 * player data it looks up. It sets resultType to say whether the returned string is an image name
 * or display text, or None when the callback has already changed the control itself. Click
 * handlers read the target player's key back from the UIContents on the clicked button, and
 * OnDestroy clears the world selection the popup was opened for.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;
public class CSG38_5 : UIManager2 {
    protected override void OnDestroy()
    {
        // Releases this manager first, then deselects the current object in
        // CSCharacterObjectInfoManager, so the selection does not outlive the popup.
        Release();
        CSCharacterObjectInfoManager.Instance.DeSelectCurObject();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();
        // Insert Special XXX Control
        SpecialControlHandler.Add("g38_5_1_1_0_0_Icon", Onxxx_LeaderIcon); // 지휘관 아이콘
        SpecialControlHandler.Add("g38_5_1_1_0_1_Grade", Onxxx_LeaderGrade); // 지휘관 등급
        SpecialControlHandler.Add("g38_5_1_1_2_UserName", Onxxx_UserName); // 사용자 이름
        SpecialControlHandler.Add("g38_5_1_1_3_UserLevel", Onxxx_UserLevel); // 사용자 레벨
        SpecialControlHandler.Add("g38_5_1_2_0_Label", Onxxx_InfoBtnLabel); // 상세 버튼
        // The attack button is registered here only to set its enabled state; its click is wired
        // separately in InitButtonHandler under the same control name.
        SpecialControlHandler.Add("g38_5_1_3_AttackBtn", Onxxx_g38_5_1_3_AttackBtn); // 공격 버튼
        SpecialControlHandler.Add("g38_5_1_3_0_Label", Onxxx_AttackBtnLabel); // 공격
        SpecialControlHandler.Add("g38_5_1_4_0_Label", Onxxx_WhisperBtnLabel); // 귓속말 버튼
        InitButtonHandler();
    }
    protected void InitButtonHandler()
    {
        // Insert Specific Button Handler
        EventButtonAdder("g38_5_0_BG", "OnClick_ExitBtn");
        // The ParamGameObject variant passes the clicked button to the handler, which reads the
        // target's key from its UIContents; the background close needs no parameter.
        EventButtonAdder_ParamGameObject("g38_5_1_2_InfoBtn", "OnClick_InfoBtn");
        EventButtonAdder_ParamGameObject("g38_5_1_3_AttackBtn", "OnClick_Attack");
        EventButtonAdder_ParamGameObject("g38_5_1_4_WhisperBtn", "OnClick_WhisperBtn");
    }
    /// <summary>
    /// Gets the leader's origin ID from the battle object manager and looks up the portrait column
    /// of the CommanderTID table only when that ID is positive; otherwise an empty image name is
    /// returned.
    /// </summary>
    private string Onxxx_LeaderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) 
    {
        resultType = ScriptNameType.ImageName;
        string resKey = string.Empty;
        // 지휘관 구함
        long leaderORIGINID = CSBattleObjectMgr.Instance.GetBOLeaderORIGINID(keyValue);
        if (leaderORIGINID > 0)
        {
            resKey = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", leaderORIGINID);
        }
        return resKey;
    }

    /// <summary>
    /// Draws grade sprites straight under cgo and returns an empty None result; it does nothing
    /// when keyValue is not positive, the player info or UIGrid is missing, or the leader key is
    /// not positive.
    /// </summary>
    private string Onxxx_LeaderGrade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) 
    {
        resultType = ScriptNameType.None;
        if (keyValue > 0)
        {
            PlayerInfoManager playerInfoMgr = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (playerInfoMgr != null)
            {
                UIGrid uigrid = cgo.GetComponent<UIGrid>();
                if (uigrid != null)
                {
                    long cmdKeyValue = playerInfoMgr.GetPlayerData(0L, (long)PlayerInfoManager.VAR_TYPE.LEADER_ID); // 지휘관 KeyValue
                    if (cmdKeyValue > 0)
                    {
                        long leaderGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(cmdKeyValue);
                        long awakenCount = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmdKeyValue);

                        // The current grade is passed for both grade arguments, together with the
                        // awakening count, at a 20 by 20 sprite size.
                        TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, leaderGrade, leaderGrade, awakenCount, new Vector2(20f, 20f), 7, -1f);
                        // Flags the grid so the newly added grade sprites are laid out again.
                        uigrid.repositionNow = true;
                    }
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Follows player data LEADER_ID to the commander and reads MOS_INFO; any nonzero value, unlike
    /// the positive-only checks elsewhere, is looked up as an icon in the Mos table.
    /// </summary>
    private string Onxxx_s1_3_1_3_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) 
    {
        resultType = ScriptNameType.ImageName;
        PlayerInfoManager playerInfoMgr = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (playerInfoMgr != null)
        {
            long leaderKeyvalue = playerInfoMgr.GetPlayerData(0L, (long)PlayerInfoManager.VAR_TYPE.LEADER_ID);
            Commander commanderMgr = CSPlayer.Instance.GetCommander(leaderKeyvalue);
            long mosTid = commanderMgr.GetVarValue((long)Commander.VarType.MOS_INFO);
            if (mosTid != 0)
            {
                return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosTid);
            }
        }

        return string.Empty;
        
    }

    /// <summary>
    /// Returns the leader commander's enchant level with a plus sign, e.g. 3 becomes "+3"; zero or
    /// less gives an empty string.
    /// </summary>
    private string Onxxx_s1_3_1_4_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) 
    {
        resultType = ScriptNameType.StringName;
        PlayerInfoManager playerInfoMgr = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (playerInfoMgr != null)
        {
            long leaderKeyvalue = playerInfoMgr.GetPlayerData(0L, (long)PlayerInfoManager.VAR_TYPE.LEADER_ID);
            Commander commanderMgr = CSPlayer.Instance.GetCommander(leaderKeyvalue);
            long enchant = commanderMgr.GetVarValue((long)Commander.VarType.ENCHANT);
            if (enchant > 0)
            {
                return "+" + enchant;
            }
        }
        return string.Empty;
    }

    private string Onxxx_UserName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) 
    {
        resultType = ScriptNameType.StringName;
        // The name comes from CSUsersInfo, not from the PlayerInfoManager used by the other
        // callbacks.
        return CSUsersInfo.Instance.GetPlayerName(keyValue);
    }

    private string Onxxx_UserLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) 
    {
        resultType = ScriptNameType.StringName;
        PlayerInfoManager playerInfoMgr = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (playerInfoMgr != null)
        {
            long userLevel = playerInfoMgr.GetPlayerData(0L, (long)PlayerInfoManager.VAR_TYPE.LEVEL);
            // With level 25 this yields "Lv.  " followed by 25, with two spaces, while the
            // commander level text uses one space.
            return "Lv.  " + userLevel;
        }
        return string.Empty;
    }

    private string Onxxx_s1_3_1_8_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) 
    {
        resultType = ScriptNameType.StringName;
        PlayerInfoManager playerInfoMgr = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (playerInfoMgr != null)
        {
            long guildID = playerInfoMgr.GetPlayerData(0L, (long)PlayerInfoManager.VAR_TYPE.GUILD_ID);
            if (guildID > 0)
            {
                Guild guildMgr = GuildManager.Instance.Find_Guild(guildID);
                if (guildMgr != null)
                {
                    // Built from a localized prefix, the guild name and a closing bracket; only
                    // when the guild ID is positive and GuildManager finds the guild.
                    return CSUtils.GetLocalString("CSG1_35__1") + guildMgr.Name + "]";
                }
            }
        }
        return string.Empty;
    }

    private string Onxxx_ChampLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string resName = string.Empty;
        PlayerInfoManager playerInfoMgr = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (playerInfoMgr != null)
        {
            long leaderKeyvalue = playerInfoMgr.GetPlayerData(0L, (long)PlayerInfoManager.VAR_TYPE.LEADER_ID);
            Commander commanderMgr = CSPlayer.Instance.GetCommander(leaderKeyvalue);
            // The level type is cast to int here rather than long; a level of 10 gives "Lv. 10",
            // and zero or less falls through to the empty resName.
            long champLevel = commanderMgr.GetVarValue((int)Commander.VarType.LEVEL);
            if (champLevel > 0)
            {
                return "Lv. " + champLevel;
            }
        }
        return resName;
    }
    /// <summary>
    /// Fixed localized labels; the key value is ignored.
    /// </summary>
    private string Onxxx_InfoBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_35__2");
    }
    private string Onxxx_g38_5_1_3_AttackBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        // 버튼 비활성화
        long uiPlayerID = CSPlayer.Instance.Get_GuildID_Me();
        // The button is disabled when both players belong to the same guild; players with no
        // guild are not treated as sharing one.
        long otherPlayerID = CSPlayer.Instance.Get_GuildID(keyValue);
        if (uiPlayerID > 0 && uiPlayerID == otherPlayerID)
        {
            // For example, my guild 12 and theirs 12 disables the button with one style; my guild
            // 12 and theirs 7, or my guild 0, enables it with another.
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1596, false);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1588, true);
        }

        return string.Empty;
    }
    private string Onxxx_AttackBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_35__3");
    }
    private string Onxxx_WhisperBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_35__4");
    }
    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_35__5");
    }
    private void OnClick_ExitBtn()
    {
        // Removes this popup by its own GameObject name.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }
    private void OnClick_InfoBtn(GameObject go)
    {
        UIContents uiContents = go.GetComponent<UIContents>();
        // The key on the clicked button's UIContents is the target UID, sent to the server as a
        // scout info request.
        long targetUID = uiContents.GetKeyValue();
        CSGameConnector.Instance.RequestScoutUserInfo(targetUID);
    }
    private void OnClick_WhisperBtn(GameObject go)
    {
        UIContents uiContents = go.GetComponent<UIContents>();
        long targetUID = uiContents.GetKeyValue();
        string targetName = CSUsersInfo.Instance.GetPlayerName(targetUID);

        // Points the chat at a whisper channel for the target, removes this popup, then shows the
        // chat window.
        CSChatManager.Instance.SetChannelWhisper(targetUID, null);
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        CSChatManager.Instance.Set_Active_ChatUI(true);
    }
    private void OnClick_Attack(GameObject a_GO)
    {
        // 사용자 정보
        UIContents uiContents = a_GO.GetComponent<UIContents>();
        // Attacks the object currently selected in CSCharacterObjectInfoManager rather than the
        // UID on the button, and closes the popup with UIClose where the exit and whisper handlers
        // use UIDelete.
        if (uiContents != null)
        {
            CSCharacterObjectInfoManager.Instance.AttackTroopsObject();
            TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
        }
    }
}
