/*
 * Parses building definition rows of twenty columns into BuildingData_Table records keyed by
 * BLD_UID and serves them through GetBuildingData. Each row carries a size, a prefab location, a
 * state-index reference, a build time and cost, five button slots, and gold and food values.
 * Reading is strictly positional, so inserting or reordering a source column shifts every later
 * field.
 */
using System.Collections.Generic;
using System.Globalization;

public class CSBuildingTableData : CSVParser
{
	private BuildingData_Table tempmapdata;

	private Dictionary<int, BuildingData_Table> _buildingData_Table = new Dictionary<int, BuildingData_Table>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int column = 0;
		this.tempmapdata = default(BuildingData_Table);
		this.tempmapdata.Init();
		this.tempmapdata.BLD_UID = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_NAME_STR = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_SIZE = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_PREF_PATH = inputData[column++];
		this.tempmapdata.BLD_PREF = inputData[column++];
		this.tempmapdata.BLD_STATE_INDEX = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_DSTR_CHCK = int.Parse(inputData[column++]);
		// BLD_TIME is the only float column and is parsed with InvariantCulture, so a decimal
		// point is expected whatever the device locale.
		this.tempmapdata.BLD_TIME = float.Parse(inputData[column++], CultureInfo.InvariantCulture);
		this.tempmapdata.BLD_COST = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_ADD_PSSB = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_BTN_SLOT_1 = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_BTN_SLOT_2 = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_BTN_SLOT_3 = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_BTN_SLOT_4 = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_BTN_SLOT_5 = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_MNG_GOLD = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_MNG_FOOD = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_GPS = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_CAP_GOLD = int.Parse(inputData[column++]);
		this.tempmapdata.BLD_CAP_FOOD = int.Parse(inputData[column++]);
		// A second row with the same BLD_UID makes Add throw, and that row is not stored.
		this._buildingData_Table.Add(this.tempmapdata.BLD_UID, this.tempmapdata);
	}

	public bool GetBuildingData(int a_key, out BuildingData_Table a_buildingDataTable)
	{
		return this._buildingData_Table.TryGetValue(a_key, out a_buildingDataTable);
	}
}
