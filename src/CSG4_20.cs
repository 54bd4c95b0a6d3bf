/*
 * Implements a sort-option popup. Clicking the background closes it. The three type buttons share
 * OnClick_DropDownList, passing 0, 1 or 2, which sets the sort type on whichever inventory panel
 * is active, g4_13 checked before g3_33, and then closes the popup. If neither panel is active,
 * the popup stays open. The three labels are fixed localized strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG4_20 : UIManager2
{
    public CSG4_20()
    {

    }

    protected override void OnDestroy()
    {
		this.Release();
    }

    protected override void InitUIManager()
    {
        this.SpecialControlHandler.Add("g4_20_1_1_0_0_Label", Onxxx_DropdownLabel1);
        this.SpecialControlHandler.Add("g4_20_1_1_1_0_Label", Onxxx_DropdownLabel2);
        this.SpecialControlHandler.Add("g4_20_1_1_2_0_Label", Onxxx_DropdownLabel3);

        this.InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        this.EventButtonAdder("g4_20_0_BG", "OnClick_BG");
        // The trailing number is the index that OnClick_DropDownList receives for this button.
        this.EventButtonAdder("g4_20_1_1_0_TypeBtn","OnClick_DropDownList", 0);
        this.EventButtonAdder("g4_20_1_1_1_TypeBtn", "OnClick_DropDownList", 1);
        this.EventButtonAdder("g4_20_1_1_2_TypeBtn", "OnClick_DropDownList", 2);
    }

    private void OnClick_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    /// <summary>
    /// Index 0 selects RARITY and 1 selects ITEMTYPE. Any other index sets no sort type, but the
    /// popup still closes once a host panel is found active.
    /// </summary>
    void OnClick_DropDownList(long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13") == true)
        {
            CSG4_13 uiManager = (CSG4_13)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
            if (uiManager != null)
            {
                if (a_Index == 0)
                {
                    uiManager.SetSortType(CSEnum.INVENTORY.SORT_TYPE.RARITY);
                }
                else if (a_Index == 1)
                {
                    uiManager.SetSortType(CSEnum.INVENTORY.SORT_TYPE.ITEMTYPE);
                }
            }

            // The popup closes even if the active panel's manager lookup returned null.
            TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
        }
        else if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_33") == true)
        {
            CSG3_33 uiManager = (CSG3_33)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_33");
            if (uiManager != null)
            {
                if (a_Index == 0)
                {
                    uiManager.SetSortType(CSEnum.INVENTORY.SORT_TYPE.RARITY);
                }
                else if (a_Index == 1)
                {
                    uiManager.SetSortType(CSEnum.INVENTORY.SORT_TYPE.ITEMTYPE);
                }
            }

            TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
        }
    }

    /// <summary>
    /// The labels read "CSG4_10__2", "CSG4_10__3" and "CSG4_10__1" in that order, so the label
    /// order differs from the key order.
    /// </summary>
    string Onxxx_DropdownLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        return CSUtils.GetLocalString("CSG4_10__2");
    }
    string Onxxx_DropdownLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_10__3");
    }
    string Onxxx_DropdownLabel3(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_10__1");
    }
}
