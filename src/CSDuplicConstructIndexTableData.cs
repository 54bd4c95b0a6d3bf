/*
 * Loads one row per temple level into a dictionary keyed by TEMPLE_LV, read back with
 * GetDuplicConstructIndexData. Each row lists six integer UIDs.
 */
using System.Collections.Generic;

public class CSDuplicConstructIndexTableData : CSVParser
{
	private DuplicConstructIndex_Table tempmapdata;

	private Dictionary<int, DuplicConstructIndex_Table> _duplicConstructIndex_Table = new Dictionary<int, DuplicConstructIndex_Table>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(DuplicConstructIndex_Table);
		this.tempmapdata.Init();
		// The level in column 0 is the key, so each level may appear only once; a repeat throws
		// from Add. The six UID columns follow in order, making seven integer columns in all.
		this.tempmapdata.TEMPLE_LV = int.Parse(inputData[num++]);
		this.tempmapdata.UID_1 = int.Parse(inputData[num++]);
		this.tempmapdata.UID_2 = int.Parse(inputData[num++]);
		this.tempmapdata.UID_3 = int.Parse(inputData[num++]);
		this.tempmapdata.UID_4 = int.Parse(inputData[num++]);
		this.tempmapdata.UID_5 = int.Parse(inputData[num++]);
		this.tempmapdata.UID_6 = int.Parse(inputData[num++]);
		this._duplicConstructIndex_Table.Add(this.tempmapdata.TEMPLE_LV, this.tempmapdata);
	}

	public bool GetDuplicConstructIndexData(int a_key, out DuplicConstructIndex_Table a_buildingStateIndexTable)
	{
		return this._duplicConstructIndex_Table.TryGetValue(a_key, out a_buildingStateIndexTable);
	}
}
