/*
 * Shows a confirmation popup for upgrading a StipendTech entry. OnMsg2 stores the current and next
 * table IDs, and the SpecialControlHandler callbacks fill the title, icon, name, explanation,
 * price and button labels from localized strings and CSV cells. The Yes button compares the
 * player's value from GetPlayerData(0, 10022) with the next entry's STPDT_REQ_SILVER cell before
 * sending the upgrade request. Both buttons close the popup by deleting it through
 * UIPrefabManager. If no positive ID pair has arrived, both IDs stay at their default of 0 and the
 * price label formats 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG13_4 : UIManager2
{
    /// <summary>
    /// Table ID the upgrade leads to. Only OnMsg2 sets it, and both the price label and the Yes
    /// check read it.
    /// </summary>
    private long _stipend_NextTID;
    /// <summary>
    /// Table ID being upgraded from. Only OnMsg2 sets it, and it is sent with the next ID in the
    /// upgrade request.
    /// </summary>
    private long _stipend_CurTID;

    protected override void OnDestroy()         { Release(); }
    
    //...............................................................................................................
    //...............................................................................................................
    protected override void InitUIManager()
    {
        base.InitUIManager();

        // Each key is the control name that its callback supplies text or an image name for.
        SpecialControlHandler.Add( "g13_4_1_1_Title",       Onxxx_g13_4_1_1_Title );
        SpecialControlHandler.Add( "g13_4_2_1_1_Icon",      Onxxx_g13_4_2_1_1_Icon );
        SpecialControlHandler.Add( "g13_4_2_1_2_Name",      Onxxx_g13_4_2_1_2_Name );
        SpecialControlHandler.Add( "g13_4_2_1_3_Explain",   Onxxx_g13_4_2_1_3_Explain );
        SpecialControlHandler.Add( "g13_4_2_2_2_Price",     Onxxx_g13_4_2_2_2_Price );
        SpecialControlHandler.Add( "g13_4_3_1_Name",        Onxxx_g13_4_3_1_Name );
        SpecialControlHandler.Add( "g13_4_3_2_Name",        Onxxx_g13_4_3_2_Name );

        InitButtonHandler();
    }

    //...............................................................................................................
    //...............................................................................................................
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        // A message counts as the (current, next) ID pair only when both values are positive. For
        // example, (0, 5) or (5, 0) leaves the stored pair unchanged, and the message goes to the
        // base either way.
        if ( VarKeyName > 0 && VarKeyValue > 0 )
        {
            _stipend_CurTID = VarKeyName;
            _stipend_NextTID = VarKeyValue;
        }

        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    //...............................................................................................................
    //...............................................................................................................
    protected void InitButtonHandler()
    {
        // The second argument names the private handler method below as a string.
        EventButtonAdder( "g13_4_3_1_NoBtn",        "OnClick_g13_4_3_1_NoBtn" );
        EventButtonAdder( "g13_4_3_2_YesBtn",       "OnClick_g13_4_3_2_YesBtn" );
    }

    private void OnClick_g13_4_3_1_NoBtn()
    {
        // Cancel only closes the popup, which is deleted by this object's name.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    private void OnClick_g13_4_3_2_YesBtn()
    {
        // The check uses the next entry's STPDT_REQ_SILVER cell, the same cell the price label
        // shows. When it fails, SYS_LACK_SILVER is raised in place of the request.
        if ( IsReqSilver_StipendTech(_stipend_NextTID) == true )
        {
            Request_Upgrade_StipendSkill(_stipend_CurTID, _stipend_NextTID);
        }
        else
        {
            MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
        }

        // Runs in both branches, so the popup closes whether or not the request was sent.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    //...............................................................................................................
    //...............................................................................................................
    string Onxxx_g13_4_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_4__1");
    }

    string Onxxx_g13_4_2_1_1_Icon( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
    {
        // Returns an image name, not text. For keyValue 7 the result is row 7's STPDT_ICON cell
        // with "_A" appended, and a keyValue of 0 or less gives an empty name.
        resultType = ScriptNameType.ImageName;

        string strIcon = string.Empty;
        if ( keyValue > 0 )
        {
            strIcon = CSVDataParser.Instance.GetCSVData("StipendTech", "STPDT_ICON", keyValue) + "_A";
        }
        return strIcon;
    }

    string Onxxx_g13_4_2_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strSttName = string.Empty;
        // A key of 0 or less returns an empty name without any table lookup.
        if ( keyValue > 0 )
        {
            return CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_NAME", keyValue);
        }
        return strSttName;
    }

    string Onxxx_g13_4_2_1_3_Explain(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_4__2");
    }

    string Onxxx_g13_4_2_2_2_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;


        long sillerValue = 0;
        // The price comes from the stored next ID, not from keyValue. If no ID pair has been
        // received, the value stays 0 and is formatted as 0.
        if (_stipend_NextTID > 0)
        {
            sillerValue = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SILVER", _stipend_NextTID);
        }

        return CSUtils.Instance.GetString_Currency(sillerValue);
    }

    string Onxxx_g13_4_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_4__3");
    }

    string Onxxx_g13_4_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG13_4__4");
    }

    //...............................................................................................................
    //...............................................................................................................
    bool IsReqSilver_StipendTech(long a_TID)
    {
        // Compares the player's value from GetPlayerData(0, 10022) with a_TID's STPDT_REQ_SILVER
        // cell. Equal amounts pass, so 500 held against 500 required returns true.
        long silverValue = CSPlayer.Instance.GetPlayerData(0, 10022);
        long reqSilver = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SILVER", a_TID);

        if ( silverValue >= reqSilver )
            return true;

        return false;
    }

    //...............................................................................................................
    //...............................................................................................................
    void Request_Upgrade_StipendSkill(long a_CurrTID, long a_NextTID )
    {
        // Passes both IDs to the packet layer. Nothing in this class handles the reply.
        TSingleton<CSGamePacket>.Instance.Request_Upgrade_StipendSkill(a_CurrTID, a_NextTID);
    }
}
