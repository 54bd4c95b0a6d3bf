/*
 * Stores sound rows keyed by Index, filled one row per Parse call and read by GetSoundData. Each
 * row has a type, a path, a file name, a loop flag and a volume.
 */
using System.Collections.Generic;
using System.Globalization;

public class CSSoundTableData : CSVParser
{
	private Sound_Data tempmapdata;

	private Dictionary<int, Sound_Data> _sound_Table = new Dictionary<int, Sound_Data>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(Sound_Data);
		this.tempmapdata.Init();
		this.tempmapdata.Index = int.Parse(inputData[num++]);
		this.tempmapdata.Type = int.Parse(inputData[num++]);
		this.tempmapdata.Path = inputData[num++];
		this.tempmapdata.FileName = inputData[num++];
		// Loop is true only for a positive integer. Volume is parsed with InvariantCulture, so
		// "0.8" reads the same under any locale.
		int num2 = int.Parse(inputData[num++]);
		this.tempmapdata.Loop = ((num2 > 0) ? true : false);
		this.tempmapdata.Volume = float.Parse(inputData[num++], CultureInfo.InvariantCulture);
		this._sound_Table.Add(this.tempmapdata.Index, this.tempmapdata);
	}

	public bool GetSoundData(int a_key, out Sound_Data a_SoundTable)
	{
		return this._sound_Table.TryGetValue(a_key, out a_SoundTable);
	}
}
