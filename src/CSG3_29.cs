/*
 * Runs a grade-selection dropdown popup. UpdateGridControls fills the dropdown list with rows for
 * grades 1 through 7, and each row's KeyValue holds its grade. The label handler turns that value
 * into localized text. Clicking a row passes the grade to g3_1 if that screen is active, then
 * closes the popup; clicking the background closes it with no selection.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;

public class CSG3_29 : UIManager2
{
	#region CallBack

	protected override void OnDestroy()
    {
        Release();
    }
    #endregion

    #region Init
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_29_1_1_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_DropdownLabel));

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g3_29_0_BG", "OnClick_BG");
        EventButtonAdder_ParamGameObject("g3_29_1_1_0_TypeBtn", "OnClick_DropDownList");
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g3_29_1_1_DropDownList" && a_GridBuilder != null)
        {
            // The grid data is reset, rows are added at indexes counting from 0, and AddMakeTable
            // then builds them, so grade 1 sits at index 0 and grade 7 at index 6.
            a_GridBuilder.InitDataWithoutDelete(this);

            long Grade_Max = 7;

            int count = 0;
            for(int i = 1; i <= Grade_Max; ++i)
            {
                // SortingData2의 KeyValue에는 Grade 값이 들어간다.
                SortingData2 data = new SortingData2();

                data.KeyValue = i;

                a_GridBuilder.AddData(count, data);

                count += 1;
            }

            a_GridBuilder.AddMakeTable(this, false);
        }    
    }
    #endregion

    void OnClick_BG()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    void OnClick_DropDownList(GameObject a_GO)
    {
        UIContents pContents = a_GO.GetComponent<UIContents>();
        // A clicked object with no UIContents returns early and leaves the popup open.
        if (pContents == null)
            return;

        // KeyValue에 Grade 값이 들어이다.
        long grade = pContents.GetKeyValue();

        // The grade reaches g3_1 only while that screen is active, but the popup closes either
        // way.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            CSG3_1 ui = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (ui != null)
                ui.SetSelectedMinGrade(grade);
        }

        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    #region SpecialControl
    private string Onxxx_DropdownLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

        // A value of 0 or below leaves the label empty. For example, grade 3 is put into the
        // localized template as its first argument.
        if(keyValue > 0)
        {
            result = string.Format(CSUtils.GetLocalString("CSG3_29__1"), keyValue);
		}

		return result;
	}
    #endregion
}
