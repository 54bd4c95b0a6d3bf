/*
 * Detail popup for one commander, filled by per-control handlers that take the commander's UID as
 * their key value. The handlers read data from CSCMDBasicInfo, CSPlayer or the Skill_Passive CSV
 * table. OnMsg2 stores the incoming key value in m_CMDUID; the background click later uses it to
 * switch g3_1 from its SYNTHESIS view back to INFO with that commander selected. Every data
 * handler treats a key value of zero or less as no commander and leaves its control empty.
 * Clicking the background always deletes the popup, whether or not g3_1 is active.
 */
using System.Collections.Generic;
using System.Text;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSG3_22 : UIManager2
{
    /// <summary>
    /// UID of the commander shown, set by every OnMsg2. It holds DEF_INIT_VALUE until the first
    /// message arrives and is passed unchanged to g3_1 when the popup closes.
    /// </summary>
    private long m_CMDUID = CSReadOnly.DEF_INIT_VALUE;

    public CSG3_22()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_22_1_1_1_1_Icon", Onxxx_g3_22_1_1_1_1_Icon);
        SpecialControlHandler.Add("g3_22_1_1_1_2_Name", Onxxx_g3_22_1_1_1_2_Name);
        SpecialControlHandler.Add("g3_22_1_1_1_4_Mos", Onxxx_g3_22_1_1_1_4_Mos);
        SpecialControlHandler.Add("g3_22_1_1_1_5_1_Grade", Onxxx_g3_22_1_1_1_5_1_Grade);
        SpecialControlHandler.Add("g3_22_1_1_1_6_1_1_1_Name", Onxxx_g3_22_1_1_1_6_1_1_1_Name);
        SpecialControlHandler.Add("g3_22_1_1_1_6_1_1_2_Value", Onxxx_g3_22_1_1_1_6_1_1_2_Value);
        SpecialControlHandler.Add("g3_22_1_1_1_6_1_2_1_Name", Onxxx_g3_22_1_1_1_6_1_2_1_Name);
        SpecialControlHandler.Add("g3_22_1_1_1_6_1_2_2_Value", Onxxx_g3_22_1_1_1_6_1_2_2_Value);
        SpecialControlHandler.Add("g3_22_1_1_1_6_1_3_1_Name", Onxxx_g3_22_1_1_1_6_1_3_1_Name);
        SpecialControlHandler.Add("g3_22_1_1_1_6_1_3_2_Value", Onxxx_g3_22_1_1_1_6_1_3_2_Value);
        SpecialControlHandler.Add("g3_22_1_1_1_6_1_4_1_Icon", Onxxx_g3_22_1_1_1_6_1_4_1_Icon);
        SpecialControlHandler.Add("g3_22_1_1_1_6_1_4_2_Name", Onxxx_g3_22_1_1_1_6_1_4_2_Name);
        SpecialControlHandler.Add("g3_22_1_3_Label", Onxxx_g3_22_1_3_Label);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Overwritten on each message, so the background click uses the most recent key value.
        // base.OnMsg2 still runs afterwards for the normal handling.
        m_CMDUID = a_KeyValue;
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g3_22_1_0_BG", "OnClick_g3_22_1_0_BG");
    }

    private void OnClick_g3_22_1_0_BG(GameObject a_GO)
    {
        // The steps run in this order: clear g3_1's selection, close its SYNTHESIS window, open
        // INFO, then select the stored commander. The selection is therefore applied only after
        // the INFO window is open.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
        {
            UIManager2 a_Target = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (a_Target != null)
            {
                ((CSG3_1) a_Target).OnResetSelectData();
                ((CSG3_1) a_Target).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS);
                ((CSG3_1) a_Target).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
                ((CSG3_1) a_Target).OnUpdateSelectUI(m_CMDUID);
            }
        }

        // Sits outside the if-block, so the popup closes even when g3_1 is not active.
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    string Onxxx_g3_22_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string a_String = string.Empty;
        // Guard shared by the data handlers: a key value of 0 or below means no commander, and the
        // control gets an empty string.
        if (a_KeyValue > 0L)
        {
            a_String = CSCMDBasicInfo.Instance.GetCMDIllustrationName(a_KeyValue);
        }

        return a_String;
    }

    string Onxxx_g3_22_1_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder a_Sb = new StringBuilder();
        if (a_KeyValue > 0L)
        {
            a_Sb.Append(CSCMDBasicInfo.Instance.GetCMDName(a_KeyValue));

            long a_EnchantLv = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(a_KeyValue);
            // The enchant suffix is added only when the level is above zero. For example, a name
            // "Name" with level 3 yields "Name +3", while level 0 yields just "Name".
            if (a_EnchantLv > 0L)
            {
                a_Sb.Append(" +");
                a_Sb.Append(a_EnchantLv);
            }
        }

        return a_Sb.ToString();
    }

    string Onxxx_g3_22_1_1_1_4_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string a_String = string.Empty;
        if (a_KeyValue > 0L)
        {
            a_String = CSCMDBasicInfo.Instance.GetCMDMOSIcon(a_KeyValue);
        }

        return a_String;
    }

    string Onxxx_g3_22_1_1_1_5_1_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Result type None with an empty return, because this handler draws the grade sprites into
        // the control itself instead of supplying a string.
        a_ResultType = ScriptNameType.None;

        // Old grade sprites are removed before the key check. A key value of zero therefore still
        // clears the grid instead of leaving the previous commander's grade visible.
        TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

        if (a_KeyValue > 0L)
        {
            UIGrid a_UiGrid = a_GO.GetComponent<UIGrid>();

            if (a_UiGrid != null)
            {
                long a_Grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(a_KeyValue);
                long a_Awakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(a_KeyValue);

                // The cell width equals the 36-pixel sprite width passed to SetGradeSprite.
                // Setting repositionNow makes NGUI's UIGrid lay out the newly added children
                // again.
                a_UiGrid.cellWidth = 36f;
                TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, a_Grade, a_Grade, a_Awakening, new Vector2(36f, 36f), 14, -1f);
                a_UiGrid.repositionNow = true;
            }
        }

        return string.Empty;
    }

    string Onxxx_g3_22_1_1_1_6_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_22__1");
        return a_String;
    }

    string Onxxx_g3_22_1_1_1_6_1_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = string.Empty;
        if (a_KeyValue > 0L)
        {
            // Stat values come from the player's own commander record. A UID the player does not
            // hold returns null and leaves the value blank. The three value handlers differ only
            // in the variable id passed to GetVarValue.
            Commander a_Cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (a_Cmd != null)
            {
                a_String = a_Cmd.GetVarValue(111L).ToString();
            }
        }

        return a_String;
    }

    string Onxxx_g3_22_1_1_1_6_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_22__2");
        return a_String;
    }

    string Onxxx_g3_22_1_1_1_6_1_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = string.Empty;
        if (a_KeyValue > 0L)
        {
            Commander a_Cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (a_Cmd != null)
            {
                a_String = a_Cmd.GetVarValue(113L).ToString();
            }
        }

        return a_String;
    }

    string Onxxx_g3_22_1_1_1_6_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = CSUtils.GetLocalString("CSG3_22__3");
        return a_String;
    }

    string Onxxx_g3_22_1_1_1_6_1_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string a_String = string.Empty;
        if (a_KeyValue > 0L)
        {
            Commander a_Cmd = CSPlayer.Instance.GetCommander(a_KeyValue);
            if (a_Cmd != null)
            {
                a_String = a_Cmd.GetVarValue(112L).ToString();
            }
        }

        return a_String;
    }

    string Onxxx_g3_22_1_1_1_6_1_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string a_String = string.Empty;
        if (a_KeyValue > 0L)
        {
            // Both skill handlers look up the same skill slot for the commander. A non-positive
            // TID means no skill and leaves the icon and name empty. Otherwise the id indexes the
            // Skill_Passive table, PSK_ICON here and PSK_NAME in the next handler.
            long a_Skill = CSCMDBasicInfo.Instance.GetSkillTID(a_KeyValue, 6L);
            if (a_Skill > 0L)
            {
                a_String = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", a_Skill);
            }
        }

        return a_String;
    }

    string Onxxx_g3_22_1_1_1_6_1_4_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string a_String = string.Empty;

        if (a_KeyValue > 0L)
        {
            long a_Skill = CSCMDBasicInfo.Instance.GetSkillTID(a_KeyValue, 6L);
            if (a_Skill > 0L)
            {
                a_String = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", a_Skill);
            }
        }

        return a_String;
    }

    string Onxxx_g3_22_1_3_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // The label is a fixed localized string whatever the key; the inner block has no
        // condition.
        string a_String = string.Empty;
        {
            a_String = CSUtils.GetLocalString("CSG3_22__4");
        }

        return a_String;
    }
}
