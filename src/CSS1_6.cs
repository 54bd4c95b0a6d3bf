/*
 * Drives a popup that answers an invitation: OnMsg2 records the sender's id in mRequestAID, and
 * the two buttons send that id to the server and then delete the popup. InitUIManager maps named
 * controls to handler methods. Each handler returns a string plus a ScriptNameType telling whether
 * the string is an image name, display text or unused. Most handlers look up the player given by
 * keyValue and show the leader portrait, grade sprites, MOS icon, name, level and guild, while the
 * enchant text uses mRequestAID instead. A lookup that finds no positive id or no record yields an
 * empty string.
 */
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;

public class CSS1_6 : UIManager2
{
    /// <summary>
    /// Id of the player whose invitation is shown. OnMsg2 sets it, and both reply packets and the
    /// enchant lookup read it. It stays 0 until OnMsg2 runs.
    /// </summary>
    long mRequestAID;

    public CSS1_6()
        : base()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each key is a control name, and the handler registered under it produces that control's
        // content.
        SpecialControlHandler.Add("s1_6_0_0_1_Icon", Onxxx_s1_6_0_0_1_Icon);
        SpecialControlHandler.Add("s1_6_0_0_2_Grade", Onxxx_s1_6_0_0_2_Grade);
        SpecialControlHandler.Add("s1_6_0_0_3_Mos", Onxxx_s1_6_0_0_3_Mos);
        SpecialControlHandler.Add("s1_6_0_0_4_Enchant", Onxxx_s1_6_0_0_4_Enchant);
        SpecialControlHandler.Add("s1_6_0_0_5_UserName", Onxxx_s1_6_0_0_5_UserName);
        SpecialControlHandler.Add("s1_6_0_0_6_UserLevel", Onxxx_s1_6_0_0_6_UserLevel);
        SpecialControlHandler.Add("s1_6_0_0_7_GuildName", Onxxx_s1_6_0_0_7_GuildName);
        // These two keys point at handlers whose names differ from the keys. The handlers return
        // the fixed local strings CSS1_6__2 and CSS1_6__3.
        SpecialControlHandler.Add("s1_6_0_1_0_Label", Onxxx_s1_3_2_1_Label);
        SpecialControlHandler.Add("s1_6_0_2_0_Label", Onxxx_s1_3_3_1_Label);
        SpecialControlHandler.Add("s1_6_0_3_Title", Onxxx_s1_6_0_3_Title);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The handler is named by a string, so it must stay in step with OnClickRefuseBtn and
        // OnClickAcceptBtn if those methods are renamed.
        EventButtonAdder("s1_6_0_1_RefuseBtn", "OnClickRefuseBtn");
        EventButtonAdder("s1_6_0_2_AcceptBtn", "OnClickAcceptBtn");
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Stored before the base call, so the id is already set for anything the base processing
        // triggers.
        mRequestAID = a_KeyValue;
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    void OnClickRefuseBtn()
    {
        // The array is PACKETSIZE_64 bytes, but SendSerialPacket is given buf.Length() as the size
        // to send.
        byte[] packet_data = new byte[LanvoTra.VarParser.PACKETSIZE_64];
        COutputBuffer buf = new COutputBuffer(packet_data);
        buf.WriteVariant64(mRequestAID);
        // The accept packet sends the bare id under CS_PARTY_INVITE_CONFIRM; the refusal adds this
        // second value and goes out under CS_PARTY_INVITE_RESPONSE.
        buf.WriteVariant64(1);
        CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CS_PARTY_INVITE_RESPONSE, buf.Length(), packet_data);

        // The popup removes itself by its GameObject name right after the reply is sent.
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    void OnClickAcceptBtn()
    {
        byte[] packet_data = new byte[LanvoTra.VarParser.PACKETSIZE_64];
        COutputBuffer buf = new COutputBuffer(packet_data);
        buf.WriteVariant64(mRequestAID);
        // Sends the stored id alone and then closes the popup, the same way as the refusal.
        CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CS_PARTY_INVITE_CONFIRM, buf.Length(), packet_data);

        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    /// <summary>
    /// Turns keyValue into a leader id through CSBattleObjectMgr. That id selects the
    /// CMD_PORTRAIT_MR cell of the CommanderTID table. If keyValue or the leader id is not
    /// positive, the image name is empty.
    /// </summary>
    private string Onxxx_s1_6_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string leaderIcon = string.Empty;

        if (keyValue > 0)
        {
            long TID = CSBattleObjectMgr.Instance.GetBOLeaderORIGINID(keyValue);
            if (TID > 0)
            {
                leaderIcon = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", TID);
            }
        }

        return leaderIcon;
    }

    private string Onxxx_s1_6_0_0_2_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (playerInfo != null)
            {
                UIGrid uiGrid = cgo.GetComponent<UIGrid>();

                if (uiGrid != null)
                {
                    // The value under category 10073 is what the CSCMDBasicInfo lookups take. If
                    // it is zero or less, no sprites are set.
                    long CommanderData = playerInfo.GetPlayerData(0, 10073);
                    if (CommanderData > 0)
                    {
                        long dwGrade = CSCMDBasicInfo.Instance.GetCMDCurGrade(CommanderData);
                        long dwAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(CommanderData);

                        TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, dwGrade, dwGrade, dwAwakening, new Vector2(20, 20), 7, -1);
                        // Tells the NGUI grid to lay out again, so the sprites that SetGradeSprite
                        // just added under cgo are arranged.
                        uiGrid.repositionNow = true;
                    }
                }
            }
        }
        // Content is drawn directly on cgo, so the returned text is empty and its type is None.
        return string.Empty;
    }

    private string Onxxx_s1_6_0_0_3_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string mosIcon = string.Empty;

        if (keyValue > 0)
        {
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (playerInfo != null)
            {
                long CommanderData = playerInfo.GetPlayerData(0, 10073);
                if (CommanderData > 0)
                {
                    // Empty unless the player record exists and its category 10073 value is
                    // positive.
                    mosIcon = CSCMDBasicInfo.Instance.GetCMDMOSIcon(CommanderData);

                }
            }
        }
        return mosIcon;
    }

    private string Onxxx_s1_6_0_0_4_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (keyValue > 0)
        {
            // Reads the player stored in mRequestAID, so the result depends on OnMsg2 having run
            // first; keyValue only decides whether the lookup happens.
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(mRequestAID);
            if (playerInfo != null)
            {
                long CommanderData = playerInfo.GetPlayerData(0, 10073);
                if (CommanderData > 0)
                {
                    long dwEnchant = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(CommanderData);
                    if (dwEnchant > 0)
                    {
                        // An enchant level of 3 gives "+3". A level of 0 leaves the text empty.
                        result = "+" + dwEnchant;
                    }
                }
            }
        }

        return result;
    }

    private string Onxxx_s1_6_0_0_5_UserName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // There is no check on keyValue here, so whatever GetPlayerName returns for it is shown.
        return CSUsersInfo.Instance.GetPlayerName(keyValue);
    }

    private string Onxxx_s1_6_0_0_6_UserLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string result = string.Empty;

        if (keyValue > 0)
        {
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (playerInfo != null)
            {
                long level = playerInfo.GetPlayerData(0, (long)EPlayerDataCategory.ePDC_LEVEL);

                // A level of 12 gives "[Lv : 12]". A missing player record gives an empty string.
                result = "[Lv : " + level + "]";
            }
        }

        return result;
    }

    private string Onxxx_s1_6_0_0_7_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string guildName = string.Empty;

        if (keyValue > 0)
        {
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (playerInfo != null)
            {
                // A guild id of zero or less, or an id that Find_Guild cannot resolve, leaves the
                // name empty.
                long guildID = playerInfo.GetPlayerData(0, (long)EPlayerDataCategory.ePDC_GUILD);
                if (guildID > 0)
                {
                    Guild guildData = GuildManager.Instance.Find_Guild(guildID);

                    if (guildData != null)
                    {
                        // The localized prefix CSS1_6__1 is followed by the guild name and a
                        // closing bracket.
                        guildName = CSUtils.GetLocalString("CSS1_6__1") + guildData.Name + "]";
                    }
                }
            }
        }

        return guildName;
    }

    private string Onxxx_s1_3_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Fixed localized text that does not depend on the player.
        return CSUtils.GetLocalString("CSS1_6__2");
    }

    private string Onxxx_s1_3_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_6__3");
    }

    private string Onxxx_s1_6_0_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // The title is likewise a fixed local string.
        return CSUtils.GetLocalString("CSS1_6__4");
    }
}
