/*
 * Builds a UI lookup keyed by Index from table rows, one Parse call per row, and serves it through
 * GetUIData.
 */
using System.Collections.Generic;

public class CSUITableData : CSVParser
{
    private UI_Table tempmapdata;

    private Dictionary<int, UI_Table> _ui_Table = new Dictionary<int, UI_Table>();

    public override void Parse(string[] inputData, int a_iCount)
    {
        int i = 0;

        tempmapdata = new UI_Table();
        tempmapdata.Init();

        // Columns are read in the order index, type, path, file name. A non-numeric index or type
        // makes int.Parse throw.
        tempmapdata.Index = int.Parse(inputData[i++]);
        tempmapdata.Type = int.Parse(inputData[i++]);
        tempmapdata.Path = inputData[i++];
        tempmapdata.FileName = inputData[i++];

        // Add throws on a repeated Index, so each row's index must be unique.
        _ui_Table.Add(tempmapdata.Index, tempmapdata);
    }

    /// <summary>
    /// On a miss this returns false, and a_uiTable holds the default struct with null strings.
    /// </summary>
    public bool GetUIData(int a_key, out UI_Table a_uiTable)
    {
        if (_ui_Table.TryGetValue(a_key, out a_uiTable) == true)
        {
            return true;
        }

        return false;
    }

}
