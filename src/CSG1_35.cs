/*
 * Shows a popup about another player, with the leader portrait, grade sprites, name and level,
 * plus buttons to view info, attack or whisper. InitUIManager registers handlers in
 * SpecialControlHandler keyed by control name. Each handler receives the control's bound key
 * value, sets resultType to mark its string as text, an image name or nothing, and returns that
 * string. Buttons are wired by handler name, and the three action buttons pass their own
 * GameObject so the target user ID can be read from its UIContents key value. Player data comes
 * from CSPlayer, names from CSUsersInfo and table values from CSVDataParser.
 */
using UnityEngine;
using System.Collections.Generic;

using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG1_35 : UIManager2
{
    /// <summary>
    /// Runs on destruction whichever handler removed the popup: it releases the base resources and
    /// then asks CSCharacterObjectInfoManager to deselect its current object.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        CSCharacterObjectInfoManager.Instance.DeSelectCurObject();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each key is a control name, and the handler for it fills that control. The name, level
        // and grade handlers treat keyValue as a player ID.
        SpecialControlHandler.Add("g1_35_1_1_0_0_Icon", Onxxx_LeaderIcon);
        SpecialControlHandler.Add("g1_35_1_1_0_1_Grade", Onxxx_LeaderGrade);
        SpecialControlHandler.Add("g1_35_1_1_2_UserName", Onxxx_UserName);
        SpecialControlHandler.Add("g1_35_1_1_3_UserLevel", Onxxx_UserLevel);

        SpecialControlHandler.Add("g1_35_1_2_0_Label", Onxxx_InfoBtnLabel);
        SpecialControlHandler.Add("g1_35_1_3_0_Label", Onxxx_AttackBtnLabel);
        SpecialControlHandler.Add("g1_35_1_4_0_Label", Onxxx_WhisperBtnLabel);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The background takes a plain click and closes. The three action buttons receive the
        // pressed GameObject, so each handler can read the target user ID from it.
        EventButtonAdder("g1_35_0_BG", "OnClick_ExitBtn");

        EventButtonAdder_ParamGameObject("g1_35_1_2_InfoBtn", "OnClick_InfoBtn");
        EventButtonAdder_ParamGameObject("g1_35_1_3_AttackBtn", "OnClick_Attack");
        EventButtonAdder_ParamGameObject("g1_35_1_4_WhisperBtn", "OnClick_WhisperBtn");
    }

    /// <summary>
    /// Looks up the commander with _ID and reads its _ParamName value through GetData. A missing
    /// commander gives 0, the same result as a stored 0.
    /// </summary>
    private long GetGradeCount(long _ID, long _ParamName)
    {
        Commander _cmd = CSPlayer.Instance.GetCommander(_ID);
        if (_cmd != null)
        {
            long _count = 0;
            _cmd.GetData(_ParamName, out _count);
            if (_count != 0)
                return _count;
        }

        return 0;
    }

    /// <summary>
    /// Here keyValue is not a player: CSBattleObjectMgr maps it to the leader's origin commander
    /// ID. Only a positive ID is looked up in the CMD_PORTRAIT_MR column of the CommanderTID table;
    /// otherwise the empty name is returned as the image.
    /// </summary>
    private string Onxxx_LeaderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string fileName = string.Empty;

        long cmdID = CSBattleObjectMgr.Instance.GetBOLeaderORIGINID(keyValue);

        if (cmdID > 0)
            fileName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmdID);

        return fileName;
    }

    /// <summary>
    /// Draws instead of returning text, so resultType is None and the string is empty. The sprites
    /// are built only when keyValue is above 0, the player is known, cgo has a UIGrid and the
    /// master commander ID is positive; otherwise cgo is left as it is.
    /// </summary>
    private string Onxxx_LeaderGrade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            PlayerInfoManager user = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (user != null)
            {
                UIGrid _grid = cgo.GetComponent<UIGrid>();

                if (_grid != null)
                {
                    long masterCmdID = user.GetPlayerData(0, (long)PlayerPublicDataType.MASTERCMDID);
                    if (masterCmdID > 0)
                    {
                        long CMD_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(masterCmdID);
                        long awake = CSCMDBasicInfo.Instance.GetCMDCurAwakening(masterCmdID);

                        // The current grade is passed twice along with the awakening value, and
                        // each sprite is sized 20 by 20. repositionNow then makes the grid lay out
                        // the new sprites.
                        TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, CMD_Grade, CMD_Grade, awake, new Vector2(20.0f, 20.0f));
                        _grid.repositionNow = true;
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Takes the master commander of player keyValue and returns the MOS_ICON from the Mos table
    /// for its MOS member. An ID of 0 gives an empty image name.
    /// </summary>
    private string Onxxx_s1_3_1_3_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) //섬멸모스아이콘
    {
        resultType = ScriptNameType.ImageName;

        PlayerInfoManager user = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (user != null)
        {
            long masterCmdID = user.GetPlayerData(0, (long)PlayerPublicDataType.MASTERCMDID);
            Commander cmd = CSPlayer.Instance.GetCommander(masterCmdID);

            long _mos_ID = cmd.GetVarValue((short)COMMANDER_MEMBER.MOS);
            if (_mos_ID != 0)
            {
                return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", _mos_ID);
            }
        }

        return string.Empty;
    }
    /// <summary>
    /// Same lookup on the ENCHANT member, formatted with a plus sign. For example, 5 gives "+5",
    /// while 0 or a negative value gives an empty string.
    /// </summary>
    private string Onxxx_s1_3_1_4_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) //대장강화
    {
        resultType = ScriptNameType.StringName;

        PlayerInfoManager user = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (user != null)
        {
            long masterCmdID = user.GetPlayerData(0, (long)PlayerPublicDataType.MASTERCMDID);
            Commander cmd = CSPlayer.Instance.GetCommander(masterCmdID);

            long _mos_ID = cmd.GetVarValue((short)COMMANDER_MEMBER.ENCHANT);
            if (_mos_ID > 0)
            {
                return "+" + _mos_ID;
            }
        }

        return string.Empty;
    }
    private string Onxxx_UserName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUsersInfo.Instance.GetPlayerName(keyValue);
    }

    private string Onxxx_UserLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // Two spaces follow the dot, so level 12 shows as "Lv.  12". An unknown player gives an
        // empty label.
        PlayerInfoManager user = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (user != null)
        {
            long level = user.GetPlayerData(0, (long)PlayerPublicDataType.LEVEL);
            return "Lv.  " + level;
        }

        return string.Empty;
    }

    /// <summary>
    /// The local string is the prefix and a closing bracket is appended, so the result is the
    /// prefix, then the guild name, then "]". An unknown player, a guild ID of 0 or less, or an
    /// unknown guild gives an empty string.
    /// </summary>
    private string Onxxx_s1_3_1_8_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        PlayerInfoManager user = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (user != null)
        {
            long _id = user.GetPlayerData(0, (long)PlayerPublicDataType.GUILDID);
            if (_id > 0)
            {
                Guild guild = GuildManager.Instance.Find_Guild(_id);
                if (guild != null)
                {
                    string txt = CSUtils.GetLocalString("CSG1_35__1") + guild.Name + "]";
                    return txt;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Uses the master commander's LEVEL member with a single space, so 7 gives "Lv. 7". A value of
    /// 0 or below leaves the label empty.
    /// </summary>
    private string Onxxx_ChampLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string txt = string.Empty;

        PlayerInfoManager user = CSPlayer.Instance.GetPlayerInfo(keyValue);
        if (user != null)
        {
            long masterCmdID = user.GetPlayerData(0, (long)PlayerPublicDataType.MASTERCMDID);
            Commander cmd = CSPlayer.Instance.GetCommander(masterCmdID);

            long _champLevel = cmd.GetVarValue((short)COMMANDER_MEMBER.LEVEL);
            if (_champLevel > 0)
                txt = "Lv. " + _champLevel;
        }

        return txt;
    }

    /// <summary>
    /// The button labels and the title come from localized strings and ignore keyValue.
    /// </summary>
    private string Onxxx_InfoBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG1_35__2");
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

    //-----------------------------------------------------------------Event------------------------------------------------------------------------
    private void OnClick_ExitBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Sends the scout info request for the user ID bound to the button and leaves the popup open.
    /// </summary>
    private void OnClick_InfoBtn(GameObject go)
    {
        UIContents _content = go.GetComponent<UIContents>();
        long _userID = _content.GetKeyValue();

        CSGameConnector.Instance.RequestScoutUserInfo(_userID);
    }

    /// <summary>
    /// Switches chat to a whisper channel for this user, removes this popup and then shows the chat
    /// UI.
    /// </summary>
    private void OnClick_WhisperBtn(GameObject go)
    {
        UIContents _content = go.GetComponent<UIContents>();
        long _userID = _content.GetKeyValue();
        string _userName = CSUsersInfo.Instance.GetPlayerName(_userID);

        CSChatManager.Instance.SetChannelWhisper(_userID, null);
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        CSChatManager.Instance.Set_Active_ChatUI(true);
    }

    /// <summary>
    /// The target user ID is written with WriteVariant64 into a 64-byte buffer, and only
    /// PacketWriter.Length() bytes are sent with the main town enter request. This button calls
    /// UIClose instead of UIDelete, then opens UI s1_8 with the user ID as its value.
    /// </summary>
    private void OnClick_Attack(GameObject go)
    {
        UIContents _content = go.GetComponent<UIContents>();
        long _userID = _content.GetKeyValue();

        byte[] PacketBuffer = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer PacketWriter = new COutputBuffer(PacketBuffer);

        PacketWriter.WriteVariant64(_userID);

        CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMANDID_CL_REQUEST_MAINTOWN_ENTER, PacketWriter.Length(), PacketBuffer);

        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
        TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_8", 0, _userID);
    }

}
