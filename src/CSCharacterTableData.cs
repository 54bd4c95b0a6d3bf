/*
 * Builds character rows into a dictionary keyed by index that GetCharacterData reads, one row per
 * Parse call. Each row is an index with an asset path, a file name and an icon name.
 */
using System.Collections.Generic;

public class CSCharacterTableData : CSVParser
{
	private Character_Data tempmapdata;

	private Dictionary<int, Character_Data> _character_Table = new Dictionary<int, Character_Data>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(Character_Data);
		this.tempmapdata.Init();
		this.tempmapdata.Index = int.Parse(inputData[num++]);
		this.tempmapdata.Path = inputData[num++];
		this.tempmapdata.FileName = inputData[num++];
		this.tempmapdata.IconName = inputData[num++];
		// A duplicate index throws ArgumentException from Add.
		this._character_Table.Add(this.tempmapdata.Index, this.tempmapdata);
	}

	public bool GetCharacterData(int a_key, out Character_Data a_characterTable)
	{
		return this._character_Table.TryGetValue(a_key, out a_characterTable);
	}
}
