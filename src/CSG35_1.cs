/*
 * Drives a popup that lists the GM buffs held in CSGMBuffReserve and closes when its background is
 * clicked. When the grid is updated, UpdateGridControls gives each row one buff ID as its
 * KeyValue. The four row handlers then turn that ID into an icon name, a title, an optional
 * "+value" text and a start/end time range. InitUI requests that grid update through
 * UIPrefabManager by prefab and grid name.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG35_1 : UIManager2
{
	//4. 참조함수
	protected override void OnDestroy()
	{
		Release();
	}

	//5. 로직함수
	protected override void InitUIManager()
	{
		//1. 스페셜 컨트롤 핸들러 추가
		SpecialControlHandler.Add("g35_1_1_0_Label", Onxxx_g35_1_1_0_Label);

		// These row handlers receive the buff ID that UpdateGridControls stored in the row's
		// KeyValue, so they return empty text for IDs of 0 or below.
		SpecialControlHandler.Add("g35_1_1_2_0_0_0_1_Icon", Onxxx_g35_1_1_2_0_0_0_1_Icon);
		SpecialControlHandler.Add("g35_1_1_2_0_0_0_2_Name", Onxxx_g35_1_1_2_0_0_0_2_Name);
		SpecialControlHandler.Add("g35_1_1_2_0_0_0_3_Value", Onxxx_g35_1_1_2_0_0_0_3_Value);
		SpecialControlHandler.Add("g35_1_1_2_0_0_0_4_Time", Onxxx_g35_1_1_2_0_0_0_4_Time);

		//2. 일반 버튼 핸들러 연결
		InitButtonHandler();
	}
	
	protected void InitButtonHandler()
	{
		// g35_1_0_BG
		EventButtonAdder("g35_1_0_BG", "OnClick_BG");
	}

	// g35_1_0_BG
	private void OnClick_BG()
	{
		// Removes this popup through the prefab manager, identified by its own GameObject name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}

	//1. Grid Contents Timing (Grid Contents On/Off)
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if (a_GO != null)
		{
			switch (a_GO.name)
			{
				case "g35_1_1_2_0_Grid":
					// Rows are kept rather than destroyed, so GetSortData can hand back the
					// existing sort entry for an index and only missing entries are allocated.
					a_GridBuilder.InitDataWithoutDelete(this);

					List<long> gmBuffIDList = CSGMBuffReserve.Instance.GetGMBuffIDList();
					for (int i = 0; i < gmBuffIDList.Count; i++)
					{
						SortingData2 a_Data;
						a_GridBuilder.GetSortData(i, out a_Data);
						if (a_Data == null)
							a_Data = new SortingData2();

						a_Data.KeyValue = gmBuffIDList[i];
						a_GridBuilder.AddData(i, a_Data);
					}
	
					// Builds or refreshes the row objects from the entries added above.
					a_GridBuilder.AddMakeTable(this, false);

					UIGrid uiGrid = a_GO.GetComponent<UIGrid>();
					if (uiGrid != null)
					{
						// Repositions the grid after the rows exist so the layout matches the
						// current number of buffs.
						uiGrid.Reposition();
					}
					break;
			}
		}
	}

	//g35_1_1_0_Label
	private string Onxxx_g35_1_1_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string retVar = string.Empty;

		retVar = CSUtils.GetLocalString("CSG35_1__1");
		return retVar;
	}

	//g35_1_1_2_0_0_0_1_Icon
	private string Onxxx_g35_1_1_2_0_0_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string retVar = string.Empty;

		if (a_KeyValue > 0)
		{
			// The icon is read from the GMBuff CSV by buff ID; an unknown ID gives whatever the
			// parser returns for a missing row.
			retVar = CSVDataParser.Instance.GetCSVData("GMBuff", "GMBUFF_ICON", a_KeyValue);
		}
		return retVar;
	}

	//g35_1_1_2_0_0_0_2_Name
	private string Onxxx_g35_1_1_2_0_0_0_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string retVar = string.Empty;

		if (a_KeyValue > 0)
		{
			retVar = CSVDataParser.Instance.GetKoreanName("GMBuff", "GMBUFF_TITLE", a_KeyValue);
		}
		return retVar;
	}

	//g35_1_1_2_0_0_0_3_Value
	private string Onxxx_g35_1_1_2_0_0_0_3_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string retVar = string.Empty;

		if (a_KeyValue > 0)
		{
			GMBuff gmBuff = CSGMBuffReserve.Instance.GetGMBuff(a_KeyValue);
			if (gmBuff != null)
			{
				// The bonus text appears only when GMBUFF_VAL_SHOW is exactly 1 and the buff is
				// found in the reserve, otherwise the label stays empty; for a stored value of 20
				// the text is "+20" followed by the localized CSG35_1__2 suffix.
				long valShow = CSVDataParser.Instance.GetCSVIntData("GMBuff", "GMBUFF_VAL_SHOW", a_KeyValue);
				if (valShow == 1)
				{
					long value = gmBuff.GetVarValue(12103L);
					retVar = "+" + value + CSUtils.GetLocalString("CSG35_1__2");
				}
			}
		}
		return retVar;
	}

	//g35_1_1_2_0_0_0_4_Time
	private string Onxxx_g35_1_1_2_0_0_0_4_Time(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder retVar = new StringBuilder();

		if (a_KeyValue > 0)
		{
			GMBuff gmBuff = CSGMBuffReserve.Instance.GetGMBuff(a_KeyValue);
			if (gmBuff != null)
			{
				// Both times are formatted the same way and joined on two lines, giving start, a
				// line break, " ~ ", then end; a missing buff leaves the result empty.
				long time_Start = gmBuff.GetVarValue(12104L);
				long time_End = gmBuff.GetVarValue(12105L);

				retVar.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_HottimeStyle(time_Start));
				retVar.Append("\n ~ ");
				retVar.Append(TSingleton<CSTimeManager>.Instance.GetTimeSTR_HottimeStyle(time_End));
			}
		}
		return retVar.ToString();
	}

	public void InitUI()
	{
		// Asks for a refresh of the buff grid, which is how the list is rebuilt from the current
		// reserve.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g35_1", "g35_1_1_2_0_Grid", 0);
	}
}
