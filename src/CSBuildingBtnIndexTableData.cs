/*
 * Builds the table of building button entries, each with an ID, a string column, a path and a UI
 * column, keyed by BLD_BTN_UID for GetBuildingBtnIndexTableData.
 */
using System.Collections.Generic;

public class CSBuildingBtnIndexTableData : CSVParser
{
	private BuildingBtnIndex_Table tempmapdata;

	private Dictionary<int, BuildingBtnIndex_Table> _buildingBtnIndex_Table = new Dictionary<int, BuildingBtnIndex_Table>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(BuildingBtnIndex_Table);
		this.tempmapdata.Init();
		this.tempmapdata.BLD_BTN_UID = int.Parse(inputData[num++]);
		// Only the first column is numeric; the other three are stored as raw strings with no
		// trimming or checks.
		this.tempmapdata.BLD_BTN_STR = inputData[num++];
		this.tempmapdata.BLD_BTN_PATH = inputData[num++];
		this.tempmapdata.BLD_BTN_UI = inputData[num++];
		this._buildingBtnIndex_Table.Add(this.tempmapdata.BLD_BTN_UID, this.tempmapdata);
	}

	public bool GetBuildingBtnIndexTableData(int a_key, out BuildingBtnIndex_Table a_buildingStateIndexTable)
	{
		return this._buildingBtnIndex_Table.TryGetValue(a_key, out a_buildingStateIndexTable);
	}
}
