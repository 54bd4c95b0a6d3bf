/*
 * A sort dropdown for the g10_5 screen with two entries, grade and level. Choosing an entry sets
 * that sort type on g10_5 and deletes this popup; tapping the background deletes it with no
 * change.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG10_14 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }

    #region UIManager2

    #region 초기화

    protected override void InitUIManager()
    {
        #region SpecialControlHandler

        SpecialControlHandler.Add("g10_14_1_1_0_0_Label", new ProcessSpecialControlFn(Onxxx_DropdownLabel1));
        SpecialControlHandler.Add("g10_14_1_1_1_0_Label", new ProcessSpecialControlFn(Onxxx_DropdownLabel2));

        #endregion

        #region EventButtonHandler

        InitButtonHandler();

        #endregion
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g10_14_0_BG", "OnClick_BG");
        // The trailing number is the index passed to OnClick_DropDownList: 0 for grade, 1 for
        // level.
        EventButtonAdder("g10_14_1_1_0_TypeBtn", "OnClick_DropDownList", 0);
        EventButtonAdder("g10_14_1_1_1_TypeBtn", "OnClick_DropDownList", 1);
    }

    void OnClick_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// If g10_5 is not open, nothing happens and the popup stays. Any other index deletes the popup
    /// without changing the sort.
    /// </summary>
    void OnClick_DropDownList(long a_Index)
    {
        var ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5") as CSG10_5;
        if (ui != null)
        {
            if (a_Index == 0)
                ui.SetSortType(CSEnum.COMMANDER.SORT_TYPE.GRADE);
            else if (a_Index == 1)
                ui.SetSortType(CSEnum.COMMANDER.SORT_TYPE.LEVEL);

            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        }
    }
    #endregion

    #region SpecialControlHandler

    string Onxxx_DropdownLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG10_14__1");
    }

    string Onxxx_DropdownLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG10_14__2");
    }
    #endregion

    #endregion
}
