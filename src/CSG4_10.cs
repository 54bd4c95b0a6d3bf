/*
 * Shows a two-option sort popup for the "g4_1" UI. Both type buttons call OnClick_DropDownList
 * with an index: 0 sets grade sorting and 1 sets item-type sorting on the open g4_1 manager, then
 * the popup closes. The background button closes the popup without changing anything. The two
 * labels get their text from handlers that return localized strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG4_10 : UIManager2
{
	protected override void OnDestroy()
	{
		Release();
	}
	#region 데이타 초기화, UI 초기화
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g4_10_1_1_0_0_Label", Onxxx_DropdownLabel1);
		SpecialControlHandler.Add("g4_10_1_1_1_0_Label", Onxxx_DropdownLabel2);
		InitButtonHandler();
	}
	#endregion

	#region 버튼 핸들러
	protected void InitButtonHandler()
	{
		EventButtonAdder("g4_10_0_BG", "OnClick_BG");
		// The long argument arrives as a_Index in OnClick_DropDownList.
		EventButtonAdder("g4_10_1_1_0_TypeBtn", "OnClick_DropDownList", (long)0);
		EventButtonAdder("g4_10_1_1_1_TypeBtn", "OnClick_DropDownList", (long)1);
	}
	private void OnClick_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	private void OnClick_DropDownList(long a_Index)
	{
		// If g4_1 is not active, nothing happens and the popup stays open.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1") == true)
		{
			CSG4_1 cs = (CSG4_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
			if (cs != null)
			{
				if (a_Index == 0)
				{
					cs.SetSortType(CSEnum.INVENTORY.SORT_TYPE.GRADE);
				}
				else if (a_Index == 1)
				{
					cs.SetSortType(CSEnum.INVENTORY.SORT_TYPE.ITEMTYPE);
				}
			}

			// This runs even when cs is null or the index matches neither case, so the popup
			// closes whenever g4_1 is active.
			TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
		}
	}
	#endregion 

	#region 데이터 바인딩
	string Onxxx_DropdownLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_10__1");
	}

	string Onxxx_DropdownLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_10__3");
	}
	#endregion 
}
