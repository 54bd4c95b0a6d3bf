/*
 * Fills a small window with data for one row of the CommanderTID table, where a_KeyValue is the
 * row key. InitUIManager maps each named control to a handler. A handler returns a sprite or text
 * name and sets a_ResultType to say which kind it is. The grade handler instead edits the
 * control's UIGrid itself and returns an empty string. Handlers that read table data return empty
 * when a_KeyValue is zero or negative. Clicking s4_4_0_BG closes the window, and OnEnable
 * positions it as a tooltip.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSS4_4 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // Each key is a control name. Its handler receives that control's GameObject and the key
        // pair, and returns the string to show. The s4_4_1_4_x_1 labels and s4_4_1_4_x_2 values
        // form three name/value rows.
        SpecialControlHandler.Add("s4_4_1_Window", Onxxx_s4_4_1_Window);
        SpecialControlHandler.Add("s4_4_1_0_BG", Onxxx_s4_4_1_0_BG);
        SpecialControlHandler.Add("s4_4_1_1_Name", Onxxx_s4_4_1_1_Name);
        SpecialControlHandler.Add("s4_4_1_2_Icon", Onxxx_s4_4_1_2_Icon);
        SpecialControlHandler.Add("s4_4_1_3_Mos", Onxxx_s4_4_1_3_Mos);
        SpecialControlHandler.Add("s4_4_1_4_1_1_Name", Onxxx_s4_4_1_4_1_1_Name);
        SpecialControlHandler.Add("s4_4_1_4_1_2_Value", Onxxx_s4_4_1_4_1_2_Value);
        SpecialControlHandler.Add("s4_4_1_4_2_1_Name", Onxxx_s4_4_1_4_2_1_Name);
        SpecialControlHandler.Add("s4_4_1_4_2_2_Value", Onxxx_s4_4_1_4_2_2_Value);
        SpecialControlHandler.Add("s4_4_1_4_3_1_Name", Onxxx_s4_4_1_4_3_1_Name);
        SpecialControlHandler.Add("s4_4_1_4_3_2_Value", Onxxx_s4_4_1_4_3_2_Value);
        SpecialControlHandler.Add("s4_4_1_5_Grade", Onxxx_s4_4_1_5_Grade);

        // Button bindings are set up after all data handlers are registered.
        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Only forwards to the base class. This window does not reposition after a message;
        // OnEnable does that instead.
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    private void InitButtonHandler()
    {
        // The click handler is named by a string, so renaming OnClick_s4_4_0_BG means changing
        // this string too.
        EventButtonAdder("s4_4_0_BG", "OnClick_s4_4_0_BG");
    }

    // CloseButton
    void OnClick_s4_4_0_BG()
    {
        // The window is closed by its own GameObject name, so UIPrefabManager must know it under
        // that name.
        TSingleton<UIPrefabManager>.Instance.UIClose(this.gameObject.name);
    }

    string Onxxx_s4_4_1_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // The window control gets no content; None with an empty string leaves it as it is.
        a_ResultType = ScriptNameType.None;
        return string.Empty;
    }

    string Onxxx_s4_4_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            // Picks one of two background sprites by comparing the row's CMD_GRADE with
            // GetCMDHighGrade. For example, if the high grade is 5, grade 4 gives DEF_NAME_UI_1354
            // and grade 5 or more gives DEF_NAME_UI_1355.
            long lGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_KeyValue);
            if (lGrade < CSCMDBasicInfo.Instance.GetCMDHighGrade())
                strValue = CSReadOnly.DEF_NAME_UI_1354;
            else
                strValue = CSReadOnly.DEF_NAME_UI_1355;
        }

        return strValue;
    }

    string Onxxx_s4_4_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            strValue = CSCMDBasicInfo.Instance.GetCMDName_BYTID(a_KeyValue);
        }

        return strValue;
    }

    string Onxxx_s4_4_1_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            strValue = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", a_KeyValue);
        }

        return strValue;
    }

    string Onxxx_s4_4_1_3_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
        {
            // CMD_CUR_TMOS holds a key into the Mos table. A value of 0 or less leaves the icon
            // empty instead of looking up a missing row.
            long lMOS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", a_KeyValue);
            if (lMOS > 0)
            {
                strValue = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", lMOS);
            }
        }

        return strValue;
    }


    string Onxxx_s4_4_1_4_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // Fixed localized label that does not depend on the key, so it is shown even when
        // a_KeyValue is 0.
        return CSUtils.GetLocalString("CSS4_4__1");
    }

    string Onxxx_s4_4_1_4_2_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSS4_4__2");
    }

    string Onxxx_s4_4_1_4_3_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSS4_4__3");
    }

    string Onxxx_s4_4_1_4_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        // The CSV cell text is shown exactly as stored, with no number formatting.
        if (a_KeyValue > 0)
            strValue = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_STR", a_KeyValue);

        return strValue;
    }

    string Onxxx_s4_4_1_4_2_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
            strValue = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_INT", a_KeyValue);

        return strValue;
    }

    string Onxxx_s4_4_1_4_3_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strValue = string.Empty;

        if (a_KeyValue > 0)
            strValue = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_WIL", a_KeyValue);

        return strValue;
    }

    string Onxxx_s4_4_1_5_Grade(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (a_KeyValue > 0)
        {
            // Only acts when the control carries a UIGrid. Otherwise nothing is drawn and an empty
            // string is returned.
            UIGrid uiGrid = a_GO.GetComponent<UIGrid>();
            if (uiGrid != null)
            {
                // Clears the sprites from any earlier fill first, so refreshing the window does
                // not stack a second set of grade sprites.
                TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);
                long lGrade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_GRADE", a_KeyValue);
                // The awakening level comes from CSCMDBasicInfo, not from the CSV row, while the
                // grade comes from the table.
                long lAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);

                uiGrid.cellWidth = 16.0f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, lGrade, lGrade, lAwakening, new Vector2(20.0f, 20.0f), 12, -1.0f);
                // Tells the NGUI grid to re-lay out its children, including the sprites just
                // added.
                uiGrid.repositionNow = true;
            }
        }

        return string.Empty;
    }

    public void OnEnable()
    {
        // Looks the window up by its child name. If that child is renamed, tooltip positioning is
        // silently skipped.
        Transform tr = this.transform.Find("s4_4_1_Window");
        if (tr != null)
        {
            TSingleton<CSUtilManager>.Instance.SetTooltipPosition(tr);
        }
    }

}
