/*
 * Drives the popup for one castle mining slot. OnMsg2 stores the castle TID and slot index from
 * the incoming message. The handlers registered in InitUIManager then fill in the title, icon,
 * owner name, amount, remaining time and button state, looking up the slot owner with those stored
 * keys. The mining button compares the owner with the local player's AID to choose a dig or a
 * give-up request, then closes the popup. UpdateRemainTime asks the popup's center and cost groups
 * to refresh and restarts EndedTimeLabelCoroutine, which keeps the time label counting down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CSG38_7 : CSHUDController
{
    /// <summary>
    /// Castle TID from the last OnMsg2. The owner lookups in the handlers, the mining request and
    /// the countdown all read this field rather than each handler's own key arguments.
    /// </summary>
    private long m_CastleTID;

    /// <summary>
    /// Slot index paired with m_CastleTID. It stays 0 until a message arrives, and while it is 0
    /// OnClick_MiningBtn sends no request.
    /// </summary>
    private long m_Index;
    
    public CSG38_7()
    { 
    }

    protected override void OnDestroy()
    {
        Release();
    }

    public override void OnBackButton()
    {
        // Stops the countdown before the base close logic runs. Stopping by name string works
        // because UpdateRemainTime starts the coroutine with the same string.
        base.StopCoroutine("EndedTimeLabelCoroutine");
        base.OnBackButton();
    }

    protected override void InitUIManager()
    {
        // Each control name maps to a handler. The handler returns a text or image name for that
        // control and sets the out result type that says how the returned string is used.
        SpecialControlHandler.Add("g38_7_1_2_Label", Onxxx_g38_7_1_2_Label);
        SpecialControlHandler.Add("g38_7_2_2_0_Icon", Onxxx_g38_7_2_2_0_Icon);
        SpecialControlHandler.Add("g38_7_2_3_0_Name", Onxxx_g38_7_2_3_0_Name);
        SpecialControlHandler.Add("g38_7_2_3_1_Amount", Onxxx_g38_7_2_3_1_Amount);
        SpecialControlHandler.Add("g38_7_2_3_2_Time", Onxxx_g38_7_2_3_2_Time);
        SpecialControlHandler.Add("g38_7_2_4_MiningBtn", Onxxx_g38_7_2_4_MiningBtn);
        SpecialControlHandler.Add("g38_7_2_4_0_Label", Onxxx_g38_7_2_4_0_Label);
        SpecialControlHandler.Add("g38_7_2_4_1_1_Label", Onxxx_g38_7_2_4_1_1_Label);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Both keys are stored before base.OnMsg2 so they are already set when base processing
        // runs.
        m_CastleTID = a_KeyName;
        m_Index = a_KeyValue;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g38_7_1_1_CloseBtn", "OnClick_CloseBtn");
        EventButtonAdder("g38_7_2_4_MiningBtn", "OnClick_MiningBtn");
    }

    private void OnClick_CloseBtn()
    {
        OnBackButton();
    }

    private void OnClick_MiningBtn()
    {
        // No request is sent unless both keys are positive, but the popup still closes. If the
        // local player owns the slot, a give-up request goes out. If nobody owns it or another
        // player does, a dig request goes out.
        if (m_CastleTID > 0 && m_Index > 0)
        {
            long guildOwnerAID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(m_CastleTID, m_Index);
            long myAID = CSPlayer.Instance.GetMyAID();
            if (guildOwnerAID > 0)
            {
                if (guildOwnerAID == myAID)
                {
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GIVEUP_DIG_CASTLESILVER_VAR2(m_CastleTID, m_Index);
                }
                else
                {
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DIG_CASTLESILVER_VAR2(m_CastleTID, m_Index);
                }
            }
            else
            {
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DIG_CASTLESILVER_VAR2(m_CastleTID, m_Index);
            }
        }
        OnBackButton();
    }

    /// <summary>
    /// Builds the slot number followed by a type word. A key value below 1000, below 2000, or 2000
    /// and above picks one of three local strings, and value % 1000 gives the number. For 1005 the
    /// result is "5" + the CSG38_7__3 text + the CSG38_7__2 text. A key value of zero or less
    /// returns an empty string.
    /// </summary>
    string Onxxx_g38_7_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ResName = string.Empty;

        if (a_KeyValue > 0)
        {
            string castleTypeStr = string.Empty;
            if (a_KeyValue < 1000L)
            {
                castleTypeStr = CSUtils.GetLocalString("CSG38_7__1");
            }
            else if (a_KeyValue < 2000L)
            {
                castleTypeStr = CSUtils.GetLocalString("CSG38_7__2");
            }
            else
            {
                castleTypeStr = CSUtils.GetLocalString("CSG38_7__10");
            }

            long optIndex = a_KeyValue % 1000L;
            ResName = optIndex.ToString() + CSUtils.GetLocalString("CSG38_7__3") + castleTypeStr;
        }

        return ResName;
    }

    /// <summary>
    /// Picks a default image by the same three key-value ranges. If the slot has an owner whose
    /// leader origin ID is positive, the image is replaced by that leader's CMD_PORTRAIT_MR entry
    /// from the CommanderTID table. If either key is not positive, the name is empty.
    /// </summary>
    string Onxxx_g38_7_2_2_0_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string IconName = string.Empty;

        if (a_KeyValue > 0 && a_KeyName > 0)
        {
            if (a_KeyValue < 1000L)
            {
                IconName = "UI_1691";
            }
            else if (a_KeyValue < 2000L)
            {
                IconName = "UI_1690";
            }
            else
            {
                IconName = "UI_1694";
            }
            long ownerAID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(m_CastleTID, m_Index);
            if (ownerAID > 0)
            {
                long leaderOrigID = CSBattleObjectMgr.Instance.GetBOLeaderORIGINID(ownerAID);
                if (leaderOrigID > 0)
                {
                    IconName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", leaderOrigID);
                }
            }
        }

        return IconName;
    }

    string Onxxx_g38_7_2_3_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string GuildName = string.Empty;
        
        // The CSG38_7__9 text is the default. It is replaced by the owner's player name only when
        // both keys are positive and the slot has an owner.
        GuildName = CSUtils.GetLocalString("CSG38_7__9");
        if (a_KeyValue > 0 && a_KeyName > 0)
        {
            long ownerAID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(m_CastleTID, m_Index);
            if( ownerAID > 0 )
            {
                GuildName = CSUsersInfo.Instance.GetPlayerName(ownerAID);
            }
        }

        return GuildName;
    }

    /// <summary>
    /// Reads the cap for castle row a_KeyName from a column picked by key-value range. For caps of
    /// at least 100 it then subtracts 1% for each slot number above 1. Cap 5000 with key 1003 gives
    /// optIndex 3, so 5000 - 50 × 2 = 4900. The float result is truncated to long before currency
    /// formatting.
    /// </summary>
    string Onxxx_g38_7_2_3_1_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Amount = string.Empty;

        if (a_KeyValue > 0 && a_KeyName > 0)
        {
            string szVarName = string.Empty;
            if (a_KeyValue < 1000L)
            {
                szVarName = "CT_MAX_SILVER";
            }
            else if (a_KeyValue < 2000L)
            {
                szVarName = "CT_MAX_GOLD";
            }
            else
            {
                szVarName = "CT_MAX_IRON";
            }

            long MaxAmount = CSVDataParser.Instance.GetCSVIntData("Castle", szVarName, a_KeyName);
            if (MaxAmount >= 100)
            {
                long optIndex = a_KeyValue % 1000L;
                MaxAmount = (long)(MaxAmount - ((MaxAmount / 100.0f) * (optIndex - 1)));
            }

            Amount = CSUtils.GetLocalString("CSG38_7__4") + CSUtils.Instance.GetString_Currency(MaxAmount);
        }

        return Amount;
    }

    string Onxxx_g38_7_2_3_2_Time(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string RemainTime = string.Empty;

        RemainTime = CSUtils.GetLocalString("CSG38_7__6");
        // Ownership is checked with the stored m_CastleTID and m_Index, while the start time is
        // read with this handler's own key name and key value. The deadline is start time plus
        // three hours, compared with the synced current time.
        if (a_KeyValue > 0 && a_KeyName > 0)
        {
            long ownerAID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(m_CastleTID, m_Index);
            if (ownerAID > 0)
            {
                long start_time = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_START_TIME(a_KeyName, a_KeyValue);
                if (start_time >= 0)
                {
                    DateTime LastTime = CSUtils.GetConvertedDateTimeFromLong(start_time);
                    LastTime = LastTime.AddHours(3d);
                    TimeSpan diffTime = LastTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                    double totalSec = diffTime.TotalSeconds;
                    // Under one second left shows the same CSG38_7__6 text used when there is no
                    // owner.
                    if (totalSec < 1.0f) { RemainTime = CSUtils.GetLocalString("CSG38_7__6"); }
                    else
                    {
                        // Adding the remaining seconds to DateTime's zero value lets the HH : mm :
                        // ss pattern print the span. 7,507 seconds prints as 02 : 05 : 07.
                        DateTime addedTime = new DateTime().AddSeconds(totalSec);
                        RemainTime = CSUtils.GetLocalString("CSG38_7__5") + string.Format("{0:HH : mm : ss}", addedTime);

                    }
                }
            }
        }

        return RemainTime;
    }   

    string Onxxx_g38_7_2_4_MiningBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Result type None means this handler supplies no text. Its only effect is the visibility
        // of the cost group.
        a_ResultType = ScriptNameType.None;
        string Amount = string.Empty;

        if (a_KeyName > 0 && a_KeyValue > 0)
        {
            long ownerAID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(m_CastleTID, m_Index);
            long myAID = CSPlayer.Instance.GetMyAID();

            GameObject HiddenGO = GetGameObject("g38_7_2_4_1_Cost");
            if (HiddenGO)
            {
                // The cost group is shown first and then hidden only when the local player owns
                // the slot, so each refresh resets it.
                HiddenGO.SetActive(true);
                if (ownerAID > 0 && ownerAID == myAID)
                {
                    HiddenGO.SetActive(false);
                }
            }
        }

        return Amount;
    }

    string Onxxx_g38_7_2_4_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Label = string.Empty;

        if (a_KeyName > 0 && a_KeyValue > 0)
        {
            long ownerAID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(m_CastleTID, m_Index);
            long myAID = CSPlayer.Instance.GetMyAID();
            
            // The dig text sits 13 units lower on y, and the owner's give-up text is placed back
            // at 0. Both branches set the position, so a refresh never keeps the other state's
            // offset.
            a_GO.transform.localPosition = new Vector3(0, -13f, 0);
            Label = CSUtils.GetLocalString("CSG38_7__7");
            if (ownerAID > 0 && ownerAID == myAID)
            {
                Label = CSUtils.GetLocalString("CSG38_7__8");
                a_GO.transform.localPosition = new Vector3(0, 0, 0);
            }            
        }

        return Label;
    }

    string Onxxx_g38_7_2_4_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Label = string.Empty;

        if (a_KeyName > 0 && a_KeyValue > 0)
        {
            long ownerAID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(m_CastleTID, m_Index);
            long myAID = CSPlayer.Instance.GetMyAID();

            // Fixed text whenever both keys are positive, whoever owns the slot.
            Label = "5,000";
        }

        return Label;
    }

    /// <summary>
    /// Updates the time label every 0.5 s using m_CastleTID and m_Index, starting from the default
    /// text. It exits at once when the label, an owner or a non-negative start time is missing.
    /// Otherwise it loops until one second or less remains, or until OnBackButton or
    /// UpdateRemainTime stops it.
    /// </summary>
    IEnumerator EndedTimeLabelCoroutine()
    {
        GameObject go = GetGameObject("g38_7_2_3_2_Time");
        if (go != null)
        {
            UILabel pLabel = go.GetComponent<UILabel>();
            if (pLabel != null)
            {
                pLabel.text = CSUtils.GetLocalString("CSG38_7__6");
                long ownerAID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_OWNER_AID(m_CastleTID, m_Index);
                if (ownerAID > 0)
                {
                    long start_time = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_SILVER_START_TIME(m_CastleTID, m_Index);
                    if (start_time >= 0)
                    {
                        while (true)
                        {
                            DateTime LastTime = CSUtils.GetConvertedDateTimeFromLong(start_time);
                            LastTime = LastTime.AddHours(3d);
                            TimeSpan diffTime = LastTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
                            double totalSec = diffTime.TotalSeconds;
                            // This uses <= where the time handler uses <, so at exactly one second
                            // left the loop shows the default text and ends.
                            if (totalSec <= 1.0f) { pLabel.text = CSUtils.GetLocalString("CSG38_7__6"); break; }
                            else
                            {
                                DateTime DefaultTime = new DateTime().AddSeconds(totalSec);
                                pLabel.text = CSUtils.GetLocalString("CSG38_7__5") + string.Format("{0:HH : mm : ss}", DefaultTime);
                            }
                            yield return new WaitForSeconds(0.5f); 
                        }
                    }
                }
            }
        }
        yield return null;
    }

    public void UpdateRemainTime()
    {
        // Both refresh messages carry the stored keys. The coroutine is stopped before restarting
        // so that two countdowns never write to the same label.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g38_7", UIMessage.UI_UPDATE_IN_CHILDRENS, m_CastleTID, m_Index, "g38_7_2_Center");
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g38_7", UIMessage.UI_UPDATE_IN_CHILDRENS, m_CastleTID, m_Index, "g38_7_2_4_1_Cost");

        StopCoroutine("EndedTimeLabelCoroutine");
        StartCoroutine("EndedTimeLabelCoroutine");
    }
}
