/*
 * Shows a confirmation popup for the stipend request sent as REQ_STIPEND_TECH. The callbacks fill
 * the title, price, explanation, confirmation and button labels, and the price is the BLD_SPE_PAR2
 * cell of BuildingBasic row 1001. The Yes button checks the player's gold against that same cell.
 * It sends the packet when there is enough gold and raises SYS_LACK_GOLDMIX otherwise. No state is
 * kept between calls, and both buttons delete the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG13_5 : UIManager2
{
    protected override void OnDestroy()         { Release(); }
    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each key is the control name that its callback supplies text for.
        SpecialControlHandler.Add("g13_5_1_1_Title",    Onxxx_g13_5_1_1_Title);
        SpecialControlHandler.Add("g13_5_2_1_2_Price",  Onxxx_g13_5_2_1_2_Price);
        SpecialControlHandler.Add("g13_5_2_2_Explain",  Onxxx_g13_5_2_2_Explain);
        SpecialControlHandler.Add("g13_5_2_3_Confirm",  Onxxx_g13_5_2_3_Confirm);
        SpecialControlHandler.Add("g13_5_3_1_Name",     Onxxx_g13_5_3_1_Name);
        SpecialControlHandler.Add("g13_5_3_2_Name",     Onxxx_g13_5_3_2_Name);

        InitButtonHandler();
    }

    //...............................................................................................................
    //...............................................................................................................
    protected void InitButtonHandler()
    {
        // The second argument names the private handler method below as a string.
        EventButtonAdder("g13_5_3_1_NoBtn",       "OnClick_g13_5_3_1_NoBtn");
        EventButtonAdder("g13_5_3_2_YesBtn",      "OnClick_g13_5_3_2_YesBtn");
    }

    private void OnClick_g13_5_3_1_NoBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    private void OnClick_g13_5_3_2_YesBtn()
    {
        // Gold is read when the button is clicked, not when the popup opens.
        if ( IsReqCash_StipendTech() == true )
        {
            Request_Init_StipendSkill();
        }
        else
        {
            MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null);
        }

        // Runs in both branches, so the popup closes whether or not the packet was sent.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    //...............................................................................................................
    //...............................................................................................................
    string Onxxx_g13_5_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_5__1");
    }

    string Onxxx_g13_5_2_1_2_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Formatted with {0:N0}, so 12000 shows as 12,000 in a comma-grouping culture.
        // IsReqCash_StipendTech compares against this same cell.
        long reqValue = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_SPE_PAR2", 1001 );
        return string.Format("{0:N0}", reqValue);
    }

    string Onxxx_g13_5_2_2_Explain(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_5__2");
    }

    string Onxxx_g13_5_2_3_Confirm(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_5__3");
    }

    string Onxxx_g13_5_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_5__4");
    }

    string Onxxx_g13_5_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_5__5");
    }

    //...............................................................................................................
    //...............................................................................................................
    bool IsReqCash_StipendTech()
    {
        // Read again here rather than shared with the price label, so the check and the label
        // agree only while the table cell stays the same.
        long reqValue = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_SPE_PAR2", 1001 );
        long cashValue = CSPlayer.Instance.GetMyGold();
        
        // Equal gold passes, so 1000 gold against a 1000 requirement returns true.
        if ( cashValue >= reqValue )
            return true;

        return false;
    }

    //...............................................................................................................
    //...............................................................................................................
    void Request_Init_StipendSkill()
    {
        // The buffer is allocated at VarParser.PACKETSIZE_64 bytes and wrapped without writing any
        // fields into it.
        int nBufSize = VarParser.PACKETSIZE_64;
        byte[] abyBuf = new byte[nBufSize];

        DralaTec.COutputBuffer kCOB = new DralaTec.COutputBuffer(abyBuf);

        // The packet size sent is whatever kCOB.Length() reports for the unwritten buffer, not
        // nBufSize.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PktID.REQ_STIPEND_TECH, kCOB.Length(), abyBuf);
    }
}
