/*
 * Stores background rows, each an index plus an asset path and file name, in a dictionary keyed by
 * index. The table is filled one row per Parse call and read through GetBackGroundData.
 */
using System.Collections.Generic;

public class CSBackGroundTableData : CSVParser
{
	private BackGround_Data tempmapdata;

	private Dictionary<int, BackGround_Data> _background_Table = new Dictionary<int, BackGround_Data>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(BackGround_Data);
		// Each row starts from default followed by Init, so no field keeps the previous row's
		// value.
		this.tempmapdata.Init();
		this.tempmapdata.Index = int.Parse(inputData[num++]);
		this.tempmapdata.Path = inputData[num++];
		this.tempmapdata.FileName = inputData[num++];
		this._background_Table.Add(this.tempmapdata.Index, this.tempmapdata);
	}

	public bool GetBackGroundData(int a_key, out BackGround_Data a_backgroundTable)
	{
		return this._background_Table.TryGetValue(a_key, out a_backgroundTable);
	}
}
