/*
 * Drives a sliding stats window whose labels, icons and numbers are supplied on demand by
 * per-control provider methods rather than set directly. InitUIManager registers each provider
 * under its control name in SpecialControlHandler, and each provider returns a string plus a
 * ScriptNameType saying whether that string is a sprite name or display text. The per-control
 * providers only fix a slot number or an ability enum and forward to shared group helpers, which
 * look values up in CSCMDBasicInfo and leave the text empty when the key value is not positive.
 * The window's local position is the shared state: Reset puts it at m_StartPos, OnOpenUI snaps it
 * to m_EndedPos, and OnOpenAction and OnCloseAction tween between the two while input is blocked.
 * The close tween's completion callback then closes and resets this UI through UIPrefabManager by
 * this GameObject's name.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG3_31 : UIManager2
{
    /// <summary>
    /// Closed position of the window: Reset snaps to it, and OnCloseAction tweens to it.
    /// OnCloseAction also compares against it with Vector3's !=, which in Unity is an approximate
    /// comparison, so a window within rounding distance counts as already closed.
    /// </summary>
    private Vector3 m_StartPos = new Vector3(-150f, -500f, 0f);
    
    /// <summary>
    /// Open position, with the same x as m_StartPos and y raised by 292 units (-208 minus -500), so
    /// the open and close tweens move the window only vertically.
    /// </summary>
    private Vector3 m_EndedPos = new Vector3(-150f, -208f, 0f);
    
    public CSG3_31()
    {
    }

    /// <summary>
    /// Teardown on Unity destruction is handed to the inherited Release.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    public override void Reset()
    {
        // Base reset runs first so the inherited state is restored before the window is
        // repositioned.
        base.Reset();
        // Returning the window to m_StartPos leaves it away from m_EndedPos, so the next
        // OnOpenAction has a distance to tween; if the node is not found the position is left as
        // it was.
        UnityEngine.Transform uIGameObject = GetUIGameObject("g3_31_0_Window");
        if (uIGameObject != null)
        {
            uIGameObject.localPosition = m_StartPos;
        }
    }
    
    /// <summary>
    /// Registers 43 providers, one per dynamic control. Each key string must match the control's
    /// name exactly for its provider to be found, and each delegate is what later fills that
    /// control.
    /// </summary>
    protected override void InitUIManager()
    {
        // Top block, icons: the six providers below forward slots 1 to 6 in this same row order.
        SpecialControlHandler.Add("g3_31_0_0_0_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_0_1_Icon));
        SpecialControlHandler.Add("g3_31_0_0_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_1_1_Icon));
        SpecialControlHandler.Add("g3_31_0_0_2_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_2_1_Icon));
        SpecialControlHandler.Add("g3_31_0_0_3_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_3_1_Icon));
        SpecialControlHandler.Add("g3_31_0_0_4_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_4_1_Icon));
        SpecialControlHandler.Add("g3_31_0_0_5_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_5_1_Icon));
        // Top block, values: rows 0 to 5 each pass a fixed _1 ability enum to the shared value
        // helper.
        SpecialControlHandler.Add("g3_31_0_0_0_2_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_0_2_Value));
        SpecialControlHandler.Add("g3_31_0_0_1_2_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_1_2_Value));
        SpecialControlHandler.Add("g3_31_0_0_2_2_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_2_2_Value));
        SpecialControlHandler.Add("g3_31_0_0_3_2_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_3_2_Value));
        SpecialControlHandler.Add("g3_31_0_0_4_2_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_4_2_Value));
        SpecialControlHandler.Add("g3_31_0_0_5_2_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_0_5_2_Value));

        // Three header labels filled from localisation keys.
        SpecialControlHandler.Add("g3_31_0_2_0_1_0_Label", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_1_0_Label));
        SpecialControlHandler.Add("g3_31_0_2_0_1_1_Label", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_1_1_Label));
        SpecialControlHandler.Add("g3_31_0_2_0_1_2_Label", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_1_2_Label));
        // Ability list names for rows 0 to 13; each row uses the same enum as the value registered
        // for that row further down, so a name and its number always describe the same ability.
        SpecialControlHandler.Add("g3_31_0_2_0_2_0_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_0_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_1_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_1_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_2_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_2_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_3_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_3_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_4_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_4_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_5_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_5_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_6_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_6_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_7_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_7_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_8_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_8_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_9_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_9_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_10_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_10_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_11_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_11_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_12_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_12_0_Name));
        SpecialControlHandler.Add("g3_31_0_2_0_2_13_0_Name", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_13_0_Name));
        // Ability list values for rows 0 to 13, matched row for row with the names above.
        SpecialControlHandler.Add("g3_31_0_2_0_2_0_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_0_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_1_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_1_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_2_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_2_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_3_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_3_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_4_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_4_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_5_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_5_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_6_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_6_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_7_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_7_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_8_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_8_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_9_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_9_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_10_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_10_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_11_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_11_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_12_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_12_1_Value));
        SpecialControlHandler.Add("g3_31_0_2_0_2_13_1_Value", new ProcessSpecialControlFn(Onxxx_g3_31_0_2_0_2_13_1_Value));
    }
    
    /// <summary>
    /// Back is handled by looking up the manager registered as g3_7 and calling its OnCloseUI, not
    /// by closing this window directly; when no such manager exists the press does nothing.
    /// </summary>
    public override void OnBackButton()
    {
        CSG3_7 ui = (CSG3_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
        if (ui != null)
        {
            ui.OnCloseUI();
        }
    }
    
    /// <summary>
    /// Forwards every message to the base handler unchanged, so this window adds no message
    /// handling of its own.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    
    /// <summary>
    /// Base toggle handling runs first; the extra branch only acts on a grid item whose UIToggle is
    /// currently on, reading the item's key through its UIContents component.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
        if (a_GO != null)
        {
            UIToggle uIToggle = a_GO.GetComponent<UIToggle>();
            if (uIToggle != null && uIToggle.value)
            {
                long keyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
            }
        }
    }

    /// <summary>
    /// Base grid update runs first; the rebuild below only happens for an item whose name is the
    /// empty string and when a grid builder was supplied.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
        if(a_GO.name == string.Empty && a_GridBuilder != null)
        {
            // The grid is cleared before refilling so that no rows from an earlier build remain
            // alongside the new data.
            a_GridBuilder.ClearAndDestroy(this);
            var list = new List<long>();
            // Each entry becomes one row keyed by its index. For example, entry 0 with value 42
            // would give KeyValue 0 and 42 in par1, par2 and par3.
            for (int i = 0; i < list.Count ;++i)
            {
                LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
                sortingData.KeyValue = i;
                sortingData.par1 = list[i];
                sortingData.par2 = list[i];
                sortingData.par3 = list[i];
                a_GridBuilder.AddData(i, sortingData);
            }
            // The table is rebuilt once, after all data has been added, rather than once per row.
            a_GridBuilder.ReMakeTable(this);
        }
    }
    
    /// <summary>
    /// Hooks buttons through the inherited adder with OnClick_ as the handler name; that handler
    /// takes the clicked GameObject.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject(string.Empty, "OnClick_");
    }
    
    /// <summary>
    /// Hooks toggles through the inherited adder with OnTouch_ as the handler name and 0 as the
    /// last argument; that handler takes an int and the toggled GameObject.
    /// </summary>
    protected void InitToggleHandler()
    {
        EventToggleAdder(string.Empty, "OnTouch_", 0);
    }

    
    private void OnClick_(UnityEngine.GameObject a_GO)
    {

    }
    
    private void OnTouch_(int a_Param, UnityEngine.GameObject a_GO)
    {

    }
    
    /// <summary>
    /// Icon slot 1. The six icon providers differ only in the 1-based slot they pass, from 1 here
    /// up to 6 for the _5_ control.
    /// </summary>
    private string Onxxx_g3_31_0_0_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO,1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO,2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO,3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO,4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO,5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_5_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Icon(a_GO,6, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    /// <summary>
    /// Maps a slot to a sprite name using only a_Index; the key values and the GameObject do not
    /// affect the result. Slot 3, for example, gives index minus 1 equal to 2, which selects
    /// "CommanderSkill_1030".
    /// </summary>
    private string Onxxx_g3_7_1_1_1_6_2_Group_Icon( GameObject a_GO, long a_Index,long a_KeyName,long a_KeyValue,out ScriptNameType a_ResultType ,List<long> a_Par)
    {
        // Assigned before any branch because an out parameter must be set on every path; ImageName
        // tells the caller to treat the returned string as a sprite name, not as text.
        a_ResultType = ScriptNameType.ImageName;
        string result = string.Empty;
        // Slots outside 1 to 6, such as 0 or 7, skip the switch and return the empty string.
        if (a_Index >= 1 && a_Index  <= 6)
        {
            switch (a_Index - 1)
            {
                case 0:
                    result = "CommanderSkill_1028";
                    break;
                case 1:
                    result = "CommanderSkill_1029";
                    break;
                case 2:
                    result = "CommanderSkill_1030";
                    break;
                case 3:
                    result = "CommanderSkill_1031";
                    break;
                case 4:
                    result = "CommanderSkill_1032";
                    break;
                case 5:
                    result = "CommanderSkill_1033";
                    break;
            }
        }
        
        return result;
    }
    
    /// <summary>
    /// Top value row 0. Rows 0 to 5 each hard-wire one ADDABILITY_..._1 enum, and the shared helper
    /// does the lookup and formatting.
    /// </summary>
    private string Onxxx_g3_31_0_0_0_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHRATK_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHRDEF_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHEALTHMP_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_COINRATIO_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_4_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_ACCURACY_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_0_5_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_7_1_1_1_6_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_DODGE_1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
        
    /// <summary>
    /// Builds the display text for one ability. The key value is treated as the data to compute
    /// from, and the enum selects which ability to compute.
    /// </summary>
    private string Onxxx_g3_7_1_1_1_6_2_Group_Value( GameObject a_GO,LanvoTra.ENUMLIST a_Enum,long a_KeyName,long a_KeyValue,out ScriptNameType a_ResultType ,List<long> a_Par)
    {
        // StringName marks the result as display text; it is set first so the out parameter is
        // assigned even when the key value is not positive.
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        // A key value of zero or below leaves the text empty, which blanks the control instead of
        // showing a computed number.
        if (a_KeyValue > 0)
        {
            // The "#,0.0" format adds group separators and exactly one decimal place, in the
            // current culture. For example, 12345.67 becomes "12,345.7" and 8 becomes "8.0" under
            // an English culture.
            result = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(a_KeyValue, a_Enum).ToString("#,0.0");
            // Whether a "%" is appended is decided per ability enum, not per value, so 12.5 for a
            // percent ability shows as "12.5%".
            if(CSCMDBasicInfo.Instance.IsAbilityPercent(a_Enum))
            {
                result += "%";
            }
        }
        
        return result;
    }
    
    /// <summary>
    /// Header label 0: the text depends only on the localisation key, and every input parameter is
    /// ignored.
    /// </summary>
    private string Onxxx_g3_31_0_2_0_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        // Overwrites the empty default, so the returned text is whatever CSUtils.GetLocalString
        // gives for this key.
        result = CSUtils.GetLocalString("CSG3_9__1");
        
        return result;
    }
    
    /// <summary>
    /// Header label 1, with the same logic as label 0 but a different localisation key.
    /// </summary>
    private string Onxxx_g3_31_0_2_0_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        result = CSUtils.GetLocalString("CSG3_9__2");
        
        return result;
    }
    
    /// <summary>
    /// Header label 2, with the same logic as label 0 but a different localisation key.
    /// </summary>
    private string Onxxx_g3_31_0_2_0_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        result = CSUtils.GetLocalString("CSG3_9__3");
        
        return result;
    }
    
    /// <summary>
    /// List name row 0. The 14 name providers each pass one ADDABILITY_..._2 enum, in the same
    /// order as the value providers for rows 0 to 13.
    /// </summary>
    private string Onxxx_g3_31_0_2_0_2_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHRATK_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_1_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHRDEF_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_2_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHEALTHMP_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_3_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_COINRATIO_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_4_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_IGNOREBUFF_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_5_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHARATK_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_6_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHARDEF_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_7_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHARHP_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_8_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHRCOSTREC_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_9_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_APROLLOUT_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_10_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_BASERATKADDACCODE_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_11_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_BASERDEFADDCOINRATIO_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_12_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_BASERATKADDCHRARFRATIO_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_13_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Name(a_GO,LanvoTra.ENUMLIST.ADDABILITY_BASERATKADDENEMYARFRATIO_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Returns the ability's name only when the key value is positive. This is the same condition
    /// the value helper uses, so a row's name and number are shown or blanked together.
    /// </summary>
    private string Onxxx_g3_31_0_2_0_2_Group_Name( GameObject a_GO ,LanvoTra.ENUMLIST a_Enum,long a_KeyName,long a_KeyValue,out ScriptNameType a_ResultType,List<long> a_Par)
    {
        // Set up front so the out parameter is assigned on both paths; the name is display text,
        // not a sprite.
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            result = CSCMDBasicInfo.Instance.GetAbilityName(a_Enum);
        }
        
        return result;
    }
    
    /// <summary>
    /// List value row 0. It must keep the same enum as name row 0, or the label and number of that
    /// row would disagree.
    /// </summary>
    private string Onxxx_g3_31_0_2_0_2_0_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHRATK_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_1_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHRDEF_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_2_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHEALTHMP_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_3_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_COINRATIO_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_4_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_IGNOREBUFF_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_5_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHARATK_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_6_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHARDEF_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_7_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHARHP_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_8_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_CHRCOSTREC_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_9_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_APROLLOUT_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_10_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_BASERATKADDACCODE_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_11_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_BASERDEFADDCOINRATIO_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_12_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_BASERATKADDCHRARFRATIO_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }
    
    private string Onxxx_g3_31_0_2_0_2_13_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType,List<long> a_Par)
    {
        return Onxxx_g3_31_0_2_0_2_Group_Value(a_GO,LanvoTra.ENUMLIST.ADDABILITY_BASERATKADDENEMYARFRATIO_2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
    }

    /// <summary>
    /// Same logic as the top block's value helper (empty text for a non-positive key value, "#,0.0"
    /// format, "%" for percent abilities), so a formatting change made in one of the two helpers
    /// also has to be made in the other to keep both blocks consistent.
    /// </summary>
    private string Onxxx_g3_31_0_2_0_2_Group_Value( GameObject a_GO,LanvoTra.ENUMLIST a_Enum,long a_KeyName,long a_KeyValue,out ScriptNameType a_ResultType ,List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (a_KeyValue > 0)
        {
            // Computes from the row's key value and this row's _2 enum. For example, 1500 for a
            // non-percent ability is shown as "1,500.0".
            result = CSCMDBasicInfo.Instance.GetAbilityCalculateValue(a_KeyValue, a_Enum).ToString("#,0.0");
            if(CSCMDBasicInfo.Instance.IsAbilityPercent(a_Enum))
            {
                result += "%";
            }
        }
        
        return result;
    }
    
    /// <summary>
    /// Returns the ability list to its starting scroll position so an opened window does not keep
    /// the previous scroll offset. A missing or destroyed panel or scroll view fails the Unity bool
    /// checks and is skipped.
    /// </summary>
    private void ResetScrollView()
    {
        GameObject panel = GetGameObject("g3_31_0_2_AbilitiesPanel");
        if (panel)
        {
            UIScrollView sv = panel.GetComponent<UIScrollView>();
            if (sv)
            {
                sv.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Opens instantly: it snaps to m_EndedPos without a tween and without blocking input, then
    /// resets the scroll view.
    /// </summary>
    public void OnOpenUI()
    {
        UnityEngine.Transform uIGameObject = GetUIGameObject("g3_31_0_Window");
        if (uIGameObject != null)
        {
            uIGameObject.localPosition = m_EndedPos;
        }
        ResetScrollView();
    }

    /// <summary>
    /// Animated open: the window tweens to m_EndedPos only when it is not already there, so calling
    /// this on an open window neither moves it nor blocks input.
    /// </summary>
    public void OnOpenAction()
    {
        UnityEngine.Transform uIGameObject = GetUIGameObject("g3_31_0_Window");
        if(uIGameObject != null)
        {
            if (uIGameObject.localPosition != m_EndedPos)
            {
                // Input stays blocked from here until the completion callback runs, so anything
                // that stops this tween early must also release input.
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
                // The tween lasts 0.3 seconds, starts with no delay and moves at constant (linear)
                // speed.
                float d_time = 0.3f;
                float d_delay = 0f;
                LeanTween.moveLocal(uIGameObject.gameObject, m_EndedPos, d_time).setDelay(d_delay).setEase(LeanTweenType.linear).setOnComplete(delegate
                {
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                });
            }
        }
        // Runs right away, not after the tween, so the list resets even while the window is still
        // sliding in.
        ResetScrollView();
    }

    /// <summary>
    /// Animated close: the window slides to m_StartPos, and the close and reset happen only when
    /// that tween completes.
    /// </summary>
    public void OnCloseAction()
    {
        UnityEngine.Transform uIGameObject = GetUIGameObject("g3_31_0_Window");
        if (uIGameObject != null)
        {
            // When the window is already at m_StartPos this method does nothing at all: no tween,
            // and no UIClose or UIReset call.
            if(uIGameObject.localPosition != m_StartPos)
            {
                // Input is blocked for the whole slide out and released in the completion
                // callback, just before the UI is closed.
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
                float d_time = 0.3f;
                float d_delay = 0f;
                LeanTween.moveLocal(uIGameObject.gameObject, m_StartPos, d_time).setDelay(d_delay).setEase(LeanTweenType.linear).setOnComplete(delegate
                {
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                    // Closes and then resets the UI registered under this GameObject's name, in
                    // that order, after input has been released.
                    TSingleton<UIPrefabManager>.Instance.UIClose(base.gameObject.name);
                    TSingleton<UIPrefabManager>.Instance.UIReset(base.gameObject.name);
                });
            }
        }
    }
}
