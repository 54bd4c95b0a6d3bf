/*
 * Builds effect rows keyed by Index for lookup through GetEffectData. Each row has an asset path
 * and file, a delay, loop and attach flags, a node index and a creation distance.
 */
using System.Collections.Generic;
using System.Globalization;

public class CSEffectTableData : CSVParser
{
	private Effect_Data tempmapdata;

	private Dictionary<int, Effect_Data> _effect_Table = new Dictionary<int, Effect_Data>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(Effect_Data);
		this.tempmapdata.Init();
		this.tempmapdata.Index = int.Parse(inputData[num++]);
		this.tempmapdata.Path = inputData[num++];
		this.tempmapdata.FileName = inputData[num++];
		this.tempmapdata.DelayTime = float.Parse(inputData[num++], CultureInfo.InvariantCulture);
		// Flag columns are integers turned into bools by "> 0": "1" gives true, while "0" or "-1"
		// give false. A non-integer such as "true" throws FormatException.
		int num2 = int.Parse(inputData[num++]);
		this.tempmapdata.Loop = ((num2 > 0) ? true : false);
		int num3 = int.Parse(inputData[num++]);
		this.tempmapdata.IsAttach = ((num3 > 0) ? true : false);
		this.tempmapdata.NodeIndex = int.Parse(inputData[num++]);
		this.tempmapdata.CreateDistance = float.Parse(inputData[num++], CultureInfo.InvariantCulture);
		this._effect_Table.Add(this.tempmapdata.Index, this.tempmapdata);
	}

	public bool GetEffectData(int a_key, out Effect_Data a_effectTable)
	{
		return this._effect_Table.TryGetValue(a_key, out a_effectTable);
	}
}
