/*
 * Drives a sliding panel that lists fourteen ability rows, each with a name text and a formatted
 * value text. InitUIManager binds control names to text handlers. Each row handler passes a fixed
 * ability enum to a shared Group_Name or Group_Value helper, which reads CSCMDBasicInfo only when
 * the row's key value is positive. After Reset the window sits at m_StartPos. OnOpenUI snaps it to
 * m_EndedPos and OnOpenAction slides it there, while OnCloseAction slides it back and then closes
 * and resets this UI through UIPrefabManager. The grid builder is destroyed on the Close message
 * and dropped on Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG3_9 : UIManager2
{
    /// <summary>
    /// Grid for this panel; OnMsg2 destroys it on Close and Reset sets it to null, so code that
    /// uses it must check for null first.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder = null;

    /// <summary>
    /// Hidden and shown window positions share x = -214 and differ only in y, so opening moves the
    /// window up by 290 local units (from -500 to -210) and closing moves it back down.
    /// </summary>
    private Vector3 m_StartPos = new Vector3(-214f, -500f, 0f);
    private Vector3 m_EndedPos = new Vector3(-214f, -210f, 0f);

    /// <summary>
    /// Cleanup on destroy goes entirely through the inherited Release.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    public override void Reset()
    {
        // Base state is reset first, then this class's own state, so the base sees the grid field
        // as it was before it is cleared.
        base.Reset();

        m_GridBuilder = null;

        // Putting the window back at the start position means the next OnOpenAction sees it away
        // from m_EndedPos and animates it instead of skipping the tween.
        Transform t = GetUIGameObject("g3_9_1_Window");
        if (t != null)
        {
            t.localPosition = m_StartPos;
        }
    }

    /// <summary>
    /// Maps each control name to the method that produces its text. Each handler receives the
    /// control, a key name, a key value, an out result type and a parameter list, and returns the
    /// string to show.
    /// </summary>
    protected override void InitUIManager()
    {
        // The three fixed labels always show localized strings, whatever key value they receive.
        SpecialControlHandler.Add("g3_9_1_3_0_Label", Onxxx_g3_9_1_3_0_Label);
        SpecialControlHandler.Add("g3_9_1_3_1_Label", Onxxx_g3_9_1_3_1_Label);
        SpecialControlHandler.Add("g3_9_1_3_2_Label", Onxxx_g3_9_1_3_2_Label);
        // Row n's name control is bound to a method that passes ability enum Ability_md00n (n from
        // 1 to 14) to the shared name helper.
        SpecialControlHandler.Add("g3_9_1_1_1_1_Name", Onxxx_g3_9_1_1_1_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_2_1_Name", Onxxx_g3_9_1_1_2_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_3_1_Name", Onxxx_g3_9_1_1_3_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_4_1_Name", Onxxx_g3_9_1_1_4_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_5_1_Name", Onxxx_g3_9_1_1_5_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_6_1_Name", Onxxx_g3_9_1_1_6_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_7_1_Name", Onxxx_g3_9_1_1_7_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_8_1_Name", Onxxx_g3_9_1_1_8_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_9_1_Name", Onxxx_g3_9_1_1_9_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_10_1_Name", Onxxx_g3_9_1_1_10_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_11_1_Name", Onxxx_g3_9_1_1_11_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_12_1_Name", Onxxx_g3_9_1_1_12_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_13_1_Name", Onxxx_g3_9_1_1_13_1_Name);
        SpecialControlHandler.Add("g3_9_1_1_14_1_Name", Onxxx_g3_9_1_1_14_1_Name);
        // Value controls use the same row-to-enum pairing as the name controls, so a row's name
        // and value always describe the same ability.
        SpecialControlHandler.Add("g3_9_1_1_1_2_Value", Onxxx_g3_9_1_1_1_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_2_2_Value", Onxxx_g3_9_1_1_2_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_3_2_Value", Onxxx_g3_9_1_1_3_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_4_2_Value", Onxxx_g3_9_1_1_4_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_5_2_Value", Onxxx_g3_9_1_1_5_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_6_2_Value", Onxxx_g3_9_1_1_6_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_7_2_Value", Onxxx_g3_9_1_1_7_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_8_2_Value", Onxxx_g3_9_1_1_8_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_9_2_Value", Onxxx_g3_9_1_1_9_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_10_2_Value", Onxxx_g3_9_1_1_10_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_11_2_Value", Onxxx_g3_9_1_1_11_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_12_2_Value", Onxxx_g3_9_1_1_12_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_13_2_Value", Onxxx_g3_9_1_1_13_2_Value);
        SpecialControlHandler.Add("g3_9_1_1_14_2_Value", Onxxx_g3_9_1_1_14_2_Value);
    }

    /// <summary>
    /// The back button does not close this panel directly; it looks up the manager registered as
    /// "g3_7" and calls its OnCloseUI. Nothing happens if that manager is missing or is not a
    /// CSG3_7.
    /// </summary>
    public override void OnBackButton()
    {
        CSG3_7 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7") as CSG3_7;
        if (ui != null)
        {
            ui.OnCloseUI();
        }
    }

    /// <summary>
    /// Handles Close by destroying the grid before the base class sees the message. Every other
    /// message goes straight to the base.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        switch (a_MessageID)
        {
            case UIMessage.Close:
                {
                    // Setting the field to null after ClearAndDestroy means a second Close message
                    // does not destroy the grid twice.
                    if (m_GridBuilder != null)
                    {
                        m_GridBuilder.ClearAndDestroy(this);
                        m_GridBuilder = null;
                    }
                }
                break;
        }

        // The base handler runs for every message, including Close, after this class has done its
        // own work.
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (toggle != null)
            {
                if (toggle.value)
                {
                    long a_KeyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
                }
            }
        }
    }

    /// <summary>
    /// Base processing runs first. A control with a non-empty name gets no extra handling here,
    /// while an empty name clears the given grid builder and rebuilds its table with ReMakeTable.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name != string.Empty)
        {

        }
        else
        {
            if (a_GridBuilder != null)
            {
                a_GridBuilder.ClearAndDestroy(this);

                List<long> level = new List<long>();

                for (int i = 0; i < level.Count; ++i)
                {
                    LanvoTra.SortingData2 temp = new LanvoTra.SortingData2();
                    temp.KeyValue = i;
                    temp.par1 = level[i];
                    temp.par2 = level[i];
                    temp.par3 = level[i];
                    a_GridBuilder.AddData(i, temp);
                }

                a_GridBuilder.ReMakeTable(this, false);
            }
        }
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject(string.Empty, "OnClick_");
    }

    protected void InitToggleHandler()
    {
        EventToggleAdder(string.Empty, "OnTouch_", 0, null);
    }

    void OnClick_(GameObject a_GO)
    {
    }

    void OnTouch_(int a_Param, GameObject a_GO)
    {
    }

    /// <summary>
    /// Header label text: result type StringName and the localized string for its key. The other
    /// label handlers below follow the same pattern with their own keys.
    /// </summary>
    string Onxxx_g3_9_1_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        strResult = CSUtils.GetLocalString("CSG3_9__1");
        return strResult;
    }

    string Onxxx_g3_9_1_3_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        strResult = CSUtils.GetLocalString("CSG3_9__2");
        return strResult;
    }

    string Onxxx_g3_9_1_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        strResult = CSUtils.GetLocalString("CSG3_9__3");
        return strResult;
    }

    /// <summary>
    /// Name slot of row 1. All fourteen name handlers differ only in the ability enum they pass on.
    /// </summary>
    string Onxxx_g3_9_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md001, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md002, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md003, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md004, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_5_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md005, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_6_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md006, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_7_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md007, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_8_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md008, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_9_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md009, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_10_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md010, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_11_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md011, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_12_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md012, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_13_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md013, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_14_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Name(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md014, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Shared body of every name handler. The result type is always StringName. The ability name
    /// depends only on the enum; the key value only decides whether the name is shown.
    /// </summary>
    string Onxxx_g3_9_1_1_Group_Name(GameObject a_GO, LanvoTra.ENUMLIST a_Enum, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        // A key value of zero or below leaves the slot empty, so a row without data shows no name.
        // For example, a key value of 0 returns "".
        if (a_KeyValue > 0)
            strResult = CSCMDBasicInfo.Instance.GetAbilityName(a_Enum);

        return strResult;
    }

    /// <summary>
    /// Value slot of row 1. It pairs with the row 1 name handler through the same enum,
    /// Ability_md001.
    /// </summary>
    string Onxxx_g3_9_1_1_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md001, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md002, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md003, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_4_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md004, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_5_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md005, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_6_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md006, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_7_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md007, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_8_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md008, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_9_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md009, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_10_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md010, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_11_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md011, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_12_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md012, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_13_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md013, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_14_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Value(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md014, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Shared body of every value handler. It formats the ability's calculated value for this key
    /// and adds a percent sign when the ability is a percentage type.
    /// </summary>
    string Onxxx_g3_9_1_1_Group_Value(GameObject a_GO, LanvoTra.ENUMLIST a_Enum, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        // As in the name helper, a key value of zero or below returns an empty string and makes no
        // CSCMDBasicInfo calls.
        if (a_KeyValue > 0)
        {
            // "#,0.0" adds group separators and keeps exactly one decimal place. For example, with
            // a culture that uses comma grouping, a calculated value of 1234.56 becomes "1,234.6"
            // and 5 becomes "5.0". The output follows the current culture's separators.
            strResult = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(a_KeyValue, a_Enum).ToString("#,0.0");
            // The percent check uses only the enum, so a given ability either always carries the
            // "%" suffix or never does. For example, 12.5 becomes "12.5%" for a percentage
            // ability.
            if (CSCMDBasicInfo.Instance.IsAbilityPercent(a_Enum))
                strResult += "%";
        }

        return strResult;
    }

    /// <summary>
    /// Percent-only slot that passes Ability_md004 to the shared percent helper. The other Percent
    /// methods below pair their slots with enums in their own fixed order, which differs from the
    /// name and value rows.
    /// </summary>
    string Onxxx_g3_9_1_1_1_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md004, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_2_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md003, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_3_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md005, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_4_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md014, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_6_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md010, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_7_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md013, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_8_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md015, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_9_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md006, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_10_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md011, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_11_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md001, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_12_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md008, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_13_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md007, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_14_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md012, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_15_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md002, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    string Onxxx_g3_9_1_1_16_3_Percent(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        return Onxxx_g3_9_1_1_Group_Percent(a_GO, LanvoTra.ENUMLIST.ENUMLIST_Ability_md009, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Shared body of the Percent methods. The text is either "%" or empty, with no number.
    /// </summary>
    string Onxxx_g3_9_1_1_Group_Percent(GameObject a_GO, LanvoTra.ENUMLIST a_Enum, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;
        // Both conditions must hold. A positive key for a non-percentage ability still gives "",
        // and so does a percentage ability with a key of zero or below.
        if (a_KeyValue > 0 && CSCMDBasicInfo.Instance.IsAbilityPercent(a_Enum))
            strResult = "%";

        return strResult;
    }

    /// <summary>
    /// Places the window at its shown position at once, with no tween and no input blocking.
    /// </summary>
    public void OnOpenUI()
    {
        Transform window = GetUIGameObject("g3_9_1_Window");

        if (window != null)
        {
            window.localPosition = m_EndedPos;
        }
    }

    /// <summary>
    /// Slides the window from wherever it is to the shown position over 0.3 seconds, with linear
    /// easing and no delay.
    /// </summary>
    public void OnOpenAction()
    {
        Transform window = GetUIGameObject("g3_9_1_Window");

        // If the window is missing or already counts as being at m_EndedPos, the whole step is
        // skipped and input stays as it was. Unity's Vector3 inequality is approximate, so a
        // position very close to the target counts as arrived.
        if (window != null && window.localPosition != m_EndedPos)
        {
            // Input is blocked before the tween starts and unblocked only in the completion
            // callback, so touches cannot reach the panel while it moves.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

            float time = 0.3f;
            float delay = 0.0f;

            // LeanTween moves the window's local position. The completion lambda is the only place
            // input is turned back on after this call.
            LeanTween.moveLocal(window.gameObject, m_EndedPos, time)
                .setDelay(delay).setEase(LeanTweenType.linear)
                .setOnComplete(() => { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); });
        }
    }

    /// <summary>
    /// Reverse of OnOpenAction: slides the window down to m_StartPos over 0.3 seconds. When the
    /// tween finishes, this UI is closed and reset by its GameObject name.
    /// </summary>
    public void OnCloseAction()
    {
        Transform window = GetUIGameObject("g3_9_1_Window");

        // When the window is missing or already at m_StartPos, no tween runs. In that case the
        // close and reset calls in the callback are not made either.
        if (window != null && window.localPosition != m_StartPos)
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

            float time = 0.3f;
            float delay = 0.0f;

            // The callback first unblocks input, then calls UIClose, then UIReset, both keyed by
            // this GameObject's name. UIClose therefore runs before the reset that puts the window
            // back at the start position.
            LeanTween.moveLocal(window.gameObject, m_StartPos, time)
                .setDelay(delay).setEase(LeanTweenType.linear)
                .setOnComplete(() => { TSingleton<CSUIManagerUtils>.Instance.PreventInput(false); TSingleton<UIPrefabManager>.Instance.UIClose(this.gameObject.name); TSingleton<UIPrefabManager>.Instance.UIReset(this.gameObject.name); });
        }
    }
}
