/*
 * Loads animation rows into a dictionary keyed by Index for GetAnimationData. Each row links an
 * index to a character, an asset path and file, and an effect and a sound with their delays.
 */
using System.Collections.Generic;
using System.Globalization;

public class CSAnimationTableData : CSVParser
{
	private Animaton_Table tempmapdata;

	private Dictionary<int, Animaton_Table> _animation_Table = new Dictionary<int, Animaton_Table>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(Animaton_Table);
		this.tempmapdata.Init();
		this.tempmapdata.Index = int.Parse(inputData[num++]);
		this.tempmapdata.CharacterIndex = int.Parse(inputData[num++]);
		this.tempmapdata.Path = inputData[num++];
		this.tempmapdata.FileName = inputData[num++];
		this.tempmapdata.EffectIndex = int.Parse(inputData[num++]);
		// The two float columns use InvariantCulture, so "0.5" parses the same under any device
		// locale, while the int columns use the current culture.
		this.tempmapdata.EffectDelayIndex = float.Parse(inputData[num++], CultureInfo.InvariantCulture);
		this.tempmapdata.SoundIndex = int.Parse(inputData[num++]);
		this.tempmapdata.SoundDelayTime = float.Parse(inputData[num++], CultureInfo.InvariantCulture);
		this._animation_Table.Add(this.tempmapdata.Index, this.tempmapdata);
	}

	public bool GetAnimationData(int a_key, out Animaton_Table a_animationTable)
	{
		// TryGetValue returns false and leaves the out value at its default when the key was never
		// parsed.
		return this._animation_Table.TryGetValue(a_key, out a_animationTable);
	}
}
