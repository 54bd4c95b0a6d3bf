/*
 * Turns rows of string columns into AnimationList_Table records, one per Parse call, stored by
 * ANI_ID so GetAnimtionListData can look them up.
 */
using System.Collections.Generic;

public class CSAnimationListTableData : CSVParser
{
	private AnimationList_Table tempmapdata;

	private Dictionary<int, AnimationList_Table> _animationList_Table = new Dictionary<int, AnimationList_Table>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(AnimationList_Table);
		this.tempmapdata.Init();
		// Columns are read in a fixed order. A non-integer ID throws FormatException, and a
		// repeated ID makes Add throw rather than replace the entry.
		this.tempmapdata.ANI_ID = int.Parse(inputData[num++]);
		this.tempmapdata.ANI_NAME = inputData[num++];
		this._animationList_Table.Add(this.tempmapdata.ANI_ID, this.tempmapdata);
	}

	public bool GetAnimtionListData(int a_key, out AnimationList_Table a_AnimationListTable)
	{
		return this._animationList_Table.TryGetValue(a_key, out a_AnimationListTable);
	}
}
