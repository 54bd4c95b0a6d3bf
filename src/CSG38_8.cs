/*
 * A small notice popup. Its title and button label are fixed local strings, its tip text is chosen
 * by the control's key value, and its one button closes it through OnBackButton. The handlers
 * registered in InitUIManager supply each control's text whenever the base class refreshes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG38_8 : CSHUDController
{
    public CSG38_8()
    { 
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g38_8_1_1_Label", Onxxx_g38_8_1_1_Label);
        SpecialControlHandler.Add("g38_8_2_1_Tip", Onxxx_g38_8_2_1_Tip);
        SpecialControlHandler.Add("g38_8_2_2_0_Label", Onxxx_g38_8_2_2_0_Label);
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The only button, g38_8_2_2_Btn, closes the popup.
        EventButtonAdder("g38_8_2_2_Btn", "OnClick_CloseBtn");
    }

    private void OnClick_CloseBtn()
    {
        OnBackButton();
    }

    string Onxxx_g38_8_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        strResult = CSUtils.GetLocalString("CSG38_8__1");

        return strResult;
    }

    string Onxxx_g38_8_2_1_Tip(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        // Key value 1 and key value 2 pick different tips. Any other value, including 0, leaves
        // the tip empty.
        if (a_KeyValue == 1)
        {
            strResult = CSUtils.GetLocalString("CSG38_8__2");
        }
        else if (a_KeyValue == 2)
        {
            strResult = CSUtils.GetLocalString("CSG38_8__4");
        }

        return strResult;
    }

    string Onxxx_g38_8_2_2_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        strResult = CSUtils.GetLocalString("CSG38_8__3");

        return strResult;
    }
}
