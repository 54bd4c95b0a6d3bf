/*
 * A UI manager window that wires a special-control callback, button handlers and toggle handlers
 * once, when the manager is first set up. Messages pass straight to the base class. Toggle events
 * are checked for a row that has been switched on, and the grid-builder callback clears the table
 * and rebuilds it from a list of values. Each row carries its index as key and one list value
 * copied into all three sort fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG5_1 : UIManager2 
{

    public CSG5_1() { }

    protected override void OnDestroy()
    {
        // OnDestroy 함수에서 ClearRes() 함수를 호출하면 DestroyClone()함수로 인해 코루틴 실행중에 에러가 나서 붙음
        Release();
    }

    /// <summary>
    /// UI 매니져 및 각배 윈도우가 생성되고 최초에 한번만 호출됨
    /// </summary>
    protected override void InitUIManager()
    {
        // Onxxx_ must keep the ProcessSpecialControlFn shape, including the out result type, or
        // this registration will not compile.
        SpecialControlHandler.Add(string.Empty, new ProcessSpecialControlFn(Onxxx_));

        // The handler names are passed as strings matching OnClick_ and OnTouch_ below, so
        // renaming a method means changing the string as well.
        InitButtonHandler();
        InitToggleHandler();
    }

    /// <summary>
    /// 메세지를 받는 처리 부분
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// 한정된 키와 이벤트를 받는 토글 처리
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        // The base handling runs first, and only a toggle that is currently on is examined
        // further.
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle nguiToggle = a_GO.GetComponent<UIToggle>();
            // GetComponent<UIContents>() is called without a null check, so a toggled object must
            // carry UIContents.
            if (nguiToggle != null && nguiToggle.value == true)
            {
                long KeyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
            }
        }
    }

    /// <summary>
    /// NGUIGridBuilder에서 테이블 빌드 전에 호출되는 함수
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
      
        if(a_GO.name == string.Empty)
        {
            if (a_GridBuilder != null)
            {
                // Old rows are cleared before new ones are added, so repeated calls replace the
                // table and do not stack duplicate rows.
                a_GridBuilder.ClearAndDestroy(this);

                List<long> List_TableData = new List<long>();        
    
				for(int i=0; i<List_TableData.Count; ++i)
				{
		            LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
		            data.KeyValue = i; //리스트의 고유번호 기본은 0부터 리스트의 개수만큼
		            data.par1 = List_TableData[i];
		            data.par2 = List_TableData[i];
		            data.par3 = List_TableData[i];

		            // Example: a list {7, 9} gives row 0 with par1..par3 all 7 and row 1 with
		            // par1..par3 all 9.
		            a_GridBuilder.AddData(i, data);
				}

                // The table is rebuilt only after every row has been added.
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

    string Onxxx_(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // An out parameter must be assigned on every path, so the result type is set to None
        // before returning.
        a_ResultType = ScriptNameType.None;
        
        return string.Empty;
    }
}
