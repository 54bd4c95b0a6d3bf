/*
 * Shows a building's name, icon, function text and narration in a popup. Each label handler takes
 * the row id from its keyValue and reads a string id from the BuildingBasic table. It then
 * resolves that id through the STR_STRING_KR column of the String table. A keyValue of 0 or less
 * leaves the text empty. OnMsg2 keeps the latest positive key value from incoming messages before
 * handing them to the base class.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG13_2 : UIManager2
{
    /// <summary>
    /// Last positive key value received through OnMsg2; values of 0 or less never overwrite it.
    /// </summary>
    long m_SelectTID;

    #region[Unity Lifecycle]

    protected override void OnDestroy()
    {
        Release();
    }
    #endregion

    #region[Initialize]
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g13_2_1_1_Label", Onxxx_g13_2_1_1_Label);
        SpecialControlHandler.Add("g13_2_2_1_Icon", Onxxx_g13_2_2_1_Icon);
        SpecialControlHandler.Add("g13_2_2_3_Function", Onxxx_g13_2_2_3_Function);
        SpecialControlHandler.Add("g13_2_3_1_Label", Onxxx_g13_2_3_1_Label);
        SpecialControlHandler.Add("g13_2_4_0_Label", Onxxx_g13_2_4_0_Label);
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // Both exit buttons share one close handler.
        EventButtonAdder("g13_2_4_ExitBtn", "OnClick_g13_2_4_ExitBtn");
        EventButtonAdder("g13_2_1_3_ExitBtn", "OnClick_g13_2_4_ExitBtn");
    }
    #endregion

    #region[Talk To UIObject]

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        if (VarKeyValue > 0)
        {
            m_SelectTID = VarKeyValue;
        }

        // The base handler still receives every message, whether or not its value was stored.
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    #endregion

    #region[Button Event]

    void OnClick_g13_2_4_ExitBtn()
    {
        // Closes the popup through the prefab manager by object name.
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }
    #endregion


    #region[Localize Call Back]
    string Onxxx_g13_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long localTid = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_BASIC_STRING", keyValue);
            name = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", localTid);
        }
        return name;
    }

    string Onxxx_g13_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // ImageName marks the returned string as an image name rather than display text.
        resultType = ScriptNameType.ImageName;
        string buildingIconName = string.Empty;
        if (keyValue > 0)
        {
            buildingIconName = CSVDataParser.Instance.GetCSVData("BuildingBasic", "BLD_BASIC_ICON", keyValue);
            // A null icon name is logged in debug builds and returned as an empty string.
            if (buildingIconName == null)
            {
                if (CSUtils.IsDebug()) Debug.Log("buildingIconName Is Empty ");
                return string.Empty;
            }
        }

        return buildingIconName;
    }

    string Onxxx_g13_2_2_3_Function(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string function = string.Empty;
        if (keyValue > 0)
        {
            long functionTid = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_BASIC_FUNCTION_STRING", keyValue);
            function = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", functionTid);
            // A single dash in the table marks a building with no function text, and it is shown
            // as blank.
            if (function.Equals("-"))
                function = string.Empty;
        }
        return function;
    }

    string Onxxx_g13_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string narration = string.Empty;
        if (keyValue > 0)
        {
            long narrationTid = CSVDataParser.Instance.GetCSVIntData("BuildingBasic", "BLD_BASIC_NARRATION_STRING", keyValue);
            narration = CSVDataParser.Instance.GetCSVData("String", "STR_STRING_KR", narrationTid);
        }
        return narration;
    }

    string Onxxx_g13_2_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // A fixed local string, independent of the key value.
        return CSUtils.GetLocalString("CSG13_2__1");
    }
    #endregion

    public void CheckBuildingCondition()
    {
    }
}
