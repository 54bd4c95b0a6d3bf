/*
 * A results panel, built on UIManager2, that fills its controls with localized texts, a diamond
 * icon and a computed compete return sum, and handles three buttons. InitUIManager registers one
 * content method per control name and then wires the buttons. The return label and the claim
 * button both read the player's stored previous compete value and act only when it is above zero.
 * Both the exit and the close button delete the panel by its GameObject name, and the claim button
 * does so too once its request is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG21_6 : UIManager2
{
    /// <summary>
    /// Hands teardown to Release when the object is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Each key is a control's name and each value is the method that supplies that control's
    /// content, so renaming a control means changing its key here too.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g21_6_1_1_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g21_6_1_1_Title));
        SpecialControlHandler.Add("g21_6_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g21_6_2_1_Label));
        SpecialControlHandler.Add("g21_6_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g21_6_2_2_Label));
        SpecialControlHandler.Add("g21_6_2_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g21_6_2_3_Label));
        SpecialControlHandler.Add("g21_6_2_4_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g21_6_2_4_1_Icon));
        SpecialControlHandler.Add("g21_6_2_4_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g21_6_2_4_2_Label));
        SpecialControlHandler.Add("g21_6_2_5_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g21_6_2_5_1_1_Name));
        SpecialControlHandler.Add("g21_6_2_5_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g21_6_2_5_2_1_Name));

        InitButtonHandler();
    }

    /// <summary>
    /// Adds no handling of its own and forwards every message to the base class.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected void InitButtonHandler()
    {
        // The second argument names the handler method as a string, so renaming an OnClick method
        // needs the matching string changed here.
        EventButtonAdder("g21_6_1_2_ExitBtn", "OnClick_g21_6_1_2_ExitBtn");
        EventButtonAdder("g21_6_2_5_1_Btn", "OnClick_g21_6_2_5_1_Btn");
        EventButtonAdder("g21_6_2_5_2_Btn", "OnClick_g21_6_2_5_2_Btn");
    }

    void OnClick_g21_6_1_2_ExitBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);

    }

    void OnClick_g21_6_2_5_1_Btn()
    {
        // Reads the same previous compete value that the return label uses, so the button and the
        // shown sum follow one rule.
        long myPreVal = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(PlayerDataKType.Invalid, (long)PlayerDataType._COMPETE_PRE_VAL);

        // With a value of zero or below nothing happens, and the panel stays open.
        if (myPreVal > (long)0)
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_GET_COMPETE_RETURN_PAR0();

            // The panel is deleted only after the return request has been sent.
            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        }
    }

    void OnClick_g21_6_2_5_2_Btn()
    {       
            // Closes the panel without sending any request.
            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);       
    }

    string Onxxx_g21_6_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // StringName marks the returned value as text to show rather than an image name.
        a_ResultType = UIManager2.ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG21_6__1");
    }

    string Onxxx_g21_6_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG21_6__2");
    }


    string Onxxx_g21_6_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG21_6__3");
    }

    string Onxxx_g21_6_2_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG21_6__4");
    }

    string Onxxx_g21_6_2_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // ImageName marks the returned string as the name of an image, here the diamond money
        // icon.
        a_ResultType = UIManager2.ScriptNameType.ImageName;

        return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.DIA);
    }

    string Onxxx_g21_6_2_4_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;
        string _val = string.Empty;

        long _returnVal = 0;

        long myPreVal = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(PlayerDataKType.Invalid, (long)PlayerDataType._COMPETE_PRE_VAL);

        // When the previous value is zero or below, _returnVal stays 0 and the label shows "0".
        if (myPreVal > (long)0)
        {
           long myPreRank  = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(PlayerDataKType.Invalid, (long)PlayerDataType._COMPETE_PRE_RANK);
           // The sum comes from the previous rank and the previous value together.
           _returnVal = TSingleton<CSServerFormula>.Instance.GetCompeteReturnSum(myPreRank, myPreVal);
        }

        // N0 adds group separators and drops decimals, so 1234567 shows as "1,234,567" in a
        // culture that uses commas.
        _val = string.Format("{0:N0}", _returnVal);

        return _val;
    }

    string Onxxx_g21_6_2_5_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Supplies the caption for the claim button, and the next method does the same for the
        // close button.
        a_ResultType = UIManager2.ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG21_6__5");
    }

    string Onxxx_g21_6_2_5_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = UIManager2.ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG21_6__6");
    }

}
