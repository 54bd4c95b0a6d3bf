/*
 * Runs a retry-or-give-up dialog for a battle. While the dialog exists it blocks rewind in
 * UIPrefabManager: init turns this on and OnDestroy turns it off, so the flag is cleared however
 * the dialog closes. InitUI stores the retry cost and asks for the cost label to be redrawn. Retry
 * requests a battle continue for the current nation and troop, while give up sends a
 * COMBAT_StealthMission packet and starts the battle-end effect. Both buttons then close the
 * dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using DralaTec;



public class CSG27_4 : UIManager2
{
    /// <summary>
    /// Zero until InitUI sets it, so the cost label shows zero if it is drawn before then.
    /// </summary>
    long mRetryCost;

    protected override void OnDestroy()
    {
        Release();

        TSingleton<UIPrefabManager>.Instance.PreventRewind(false);
    }
    #region init
    protected override void InitUIManager()
    {

        base.InitUIManager();

        SpecialControlHandler.Add("g27_4_1_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_4_1_0_1_Label));
        SpecialControlHandler.Add("g27_4_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_4_1_1_0_Label));
        SpecialControlHandler.Add("g27_4_1_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_4_1_3_0_Label));
        SpecialControlHandler.Add("g27_4_1_3_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_4_1_3_1_Label));
        SpecialControlHandler.Add("g27_4_1_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g27_4_1_4_0_Label));

        InitButtonHandler();

        // Set after the handlers are registered; the matching reset is in OnDestroy.
        TSingleton<UIPrefabManager>.Instance.PreventRewind(true);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g27_4_1_3_Btn", "OnClickRetryBtn");
        EventButtonAdder("g27_4_1_4_Btn", "OnClickGiveupBtn");
    }

	void OnClickRetryBtn()
    {
		long nationTid = CSBattleObjectMgr.Instance.NationTID;
		long troopTid = CSBattleObjectMgr.Instance.TroopsTID;

		long price = CSVDataParser.Instance.GetCSVIntData ("TroopsPosition", "TPOS_REVIVAL_PRICE", troopTid);

		// Passes 1 as the last argument, then deletes this dialog.
		CSBattleObjectMgr.Instance.RequestNextBattleContinue (nationTid, troopTid, 1);

        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}

	void OnClickGiveupBtn()
    {
		// The buffer is sized by PACKETSIZE_64, and only the bytes actually written, given by
		// Length, are sent.
		byte[] temp = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		COutputBuffer sendbuff = new COutputBuffer(temp);
		sendbuff.WriteVariant64((long)3);
		sendbuff.WriteVariant64((long)0);
		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.COMBAT_StealthMission, sendbuff.Length(), temp);
		
		// The battle-end effect starts right after the packet is sent, with 2 as its argument, and
		// then the dialog closes.
		CSBattleObjectMgr.Instance.OnStartBattleEndEffect(2);

        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}

    string Onxxx_g27_4_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string szString = string.Empty;

        szString = CSUtils.GetLocalString("CSG27_4__1");
        return szString;
    }

    string Onxxx_g27_4_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string szString = string.Empty;

        szString = CSUtils.GetLocalString("CSG27_4__2"); 
        return szString;
    }

    string Onxxx_g27_4_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string szString = string.Empty;

        szString = CSUtils.GetLocalString("CSG27_4__3");
        return szString;
    }

    string Onxxx_g27_4_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string szString = string.Empty;

        // Formats the stored mRetryCost as currency instead of looking up a localized text key.
        szString = CSUtils.Instance.GetString_Currency( mRetryCost );
        return szString;
    }

    string Onxxx_g27_4_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string szString = string.Empty;

        szString = CSUtils.GetLocalString("CSG27_4__4");
        return szString;
    }

    public void InitUI(long cost)
    {
        mRetryCost = cost;
        // Sends UI_UPDATE naming only the cost label, so that label re-reads mRetryCost.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g27_4", UIMessage.UI_UPDATE, 0, 0, "g27_4_1_3_1_Label");
    }

    #endregion

    #region Other Logic
    #endregion
}
