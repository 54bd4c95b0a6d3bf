/*
 * Sort-type dropdown for the g3_1 commander list. Two labeled buttons share one click handler and
 * are told apart by the index given at registration. Clicking the background closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG3_23 : UIManager2
{
    public CSG3_23()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_23_1_1_0_0_Label", Onxxx_DropdownLabel1);
        SpecialControlHandler.Add("g3_23_1_1_1_0_Label", Onxxx_DropdownLabel2);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g3_23_0_BG", "OnClick_BG");

        // Index 0 selects GRADE and index 1 selects LEVEL in OnClick_DropDownList, so these index
        // values must match in both places.
        EventButtonAdder("g3_23_1_1_0_TypeBtn", "OnClick_DropDownList", 0);
        EventButtonAdder("g3_23_1_1_1_TypeBtn", "OnClick_DropDownList", 1);
    }

    void OnClick_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    void OnClick_DropDownList(long a_Index)
    {
        // The popup closes only when g3_1 is active and found; if g3_1 is inactive, the click does
        // nothing and the popup stays open. An index other than 0 or 1 changes no sort but still
        // closes the popup.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
        {
            CSG3_1 a_Target = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (a_Target != null)
            {
                if (a_Index == 0L)
                {
                    a_Target.SetSortType(CSEnum.COMMANDER.SORT_TYPE.GRADE);
                }
                else if (a_Index == 1L)
                {
                    a_Target.SetSortType(CSEnum.COMMANDER.SORT_TYPE.LEVEL);
                }

                TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
            }
        }
    }

    string Onxxx_DropdownLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_23__1");
    }

    string Onxxx_DropdownLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_23__2");
    }
}
