/*
 * Shows information about a castle. Title and description come from the Castle table's CT_NAME and
 * CT_DESC columns for the control's key value, two other controls get fixed local strings, and the
 * single button closes the view through OnBackButton. Unlike the neighboring popups it derives
 * from UIManager2, but it registers handlers and buttons the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG38_9 : UIManager2
{
    public CSG38_9()
    { 
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g38_9_1_0_1_Title", Onxxx_g38_9_1_0_1_Title);
        SpecialControlHandler.Add("g38_9_2_1_Desc", Onxxx_g38_9_2_1_Desc);
        SpecialControlHandler.Add("g38_9_2_3_1_Desc", Onxxx_g38_9_2_3_1_Desc);
        SpecialControlHandler.Add("g38_9_2_2_0_0_Label", Onxxx_g38_9_2_2_0_0_Label);
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The button is bound by a method-name string, and that string matches the method below
        // rather than this screen's control names.
        EventButtonAdder("g38_9_2_2_0_Btn", "OnClick_g38_4_1_1_3_CloseBtn");
    }

    private void OnClick_g38_4_1_1_3_CloseBtn()
    {
        OnBackButton();
    }

    string Onxxx_g38_9_1_0_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ResName = string.Empty;

        // A key value of zero or less leaves the title empty. The description handler below
        // follows the same rule.
        if (a_KeyValue > 0)
        {
            ResName = CSVDataParser.Instance.GetKoreanName("Castle", "CT_NAME", a_KeyValue);
        }

        return ResName;
    }

    string Onxxx_g38_9_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string ResName = string.Empty;

        if (a_KeyValue > 0)
        {
            ResName = CSVDataParser.Instance.GetKoreanName("Castle", "CT_DESC", a_KeyValue);
        }

        return ResName;
    }

    string Onxxx_g38_9_2_3_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // These last two controls ignore their keys and always get the same local strings.
        return CSUtils.GetLocalString("CSG38_9__1");
    }

    string Onxxx_g38_9_2_2_0_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG38_9__2");
    }
}
