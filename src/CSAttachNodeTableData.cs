/*
 * Maps attach-node indices to node names. Parse reads the index and name columns of one row and
 * stores them under the index, and GetAttachNodeData looks them up.
 */
using System.Collections.Generic;

public class CSAttachNodeTableData : CSVParser
{
	private AttachNode_Data tempmapdata;

	private Dictionary<int, AttachNode_Data> _attachNode_Table = new Dictionary<int, AttachNode_Data>();

	public override void Parse(string[] inputData, int a_iCount)
	{
		int num = 0;
		this.tempmapdata = default(AttachNode_Data);
		this.tempmapdata.Init();
		this.tempmapdata.Index = int.Parse(inputData[num++]);
		this.tempmapdata.NodeName = inputData[num++];
		// A duplicate index throws from Add.
		this._attachNode_Table.Add(this.tempmapdata.Index, this.tempmapdata);
	}

	public bool GetAttachNodeData(int a_key, out AttachNode_Data a_AttachNodeTable)
	{
		return this._attachNode_Table.TryGetValue(a_key, out a_AttachNodeTable);
	}
}
