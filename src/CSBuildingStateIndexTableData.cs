/*
 * Stores building-state rows keyed by UID, each holding four pairs of a state index and an
 * animation number, for lookup through GetBuildingStateIndexData.
 */
using System.Collections.Generic;

public class CSBuildingStateIndexTableData : CSVParser
{
	private BuildingStateIndex_Table tempmapdata;

	private Dictionary<int, BuildingStateIndex_Table> _buildingStateIndex_Table = new Dictionary<int, BuildingStateIndex_Table>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(BuildingStateIndex_Table);
		this.tempmapdata.Init();
		this.tempmapdata.UID = int.Parse(inputData[num++]);
		// The row needs nine integer columns in pair order: state 0, anim 0, state 1, anim 1 and
		// so on. Fewer columns throw IndexOutOfRangeException, and any non-integer throws
		// FormatException.
		this.tempmapdata.BLD_STATE_INDEX0 = int.Parse(inputData[num++]);
		this.tempmapdata.ANIM0 = int.Parse(inputData[num++]);
		this.tempmapdata.BLD_STATE_INDEX1 = int.Parse(inputData[num++]);
		this.tempmapdata.ANIM1 = int.Parse(inputData[num++]);
		this.tempmapdata.BLD_STATE_INDEX2 = int.Parse(inputData[num++]);
		this.tempmapdata.ANIM2 = int.Parse(inputData[num++]);
		this.tempmapdata.BLD_STATE_INDEX3 = int.Parse(inputData[num++]);
		this.tempmapdata.ANIM3 = int.Parse(inputData[num++]);
		this._buildingStateIndex_Table.Add(this.tempmapdata.UID, this.tempmapdata);
	}

	public bool GetBuildingStateIndexData(int a_key, out BuildingStateIndex_Table a_buildingStateIndexTable)
	{
		return this._buildingStateIndex_Table.TryGetValue(a_key, out a_buildingStateIndexTable);
	}
}
