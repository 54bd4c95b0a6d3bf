/*
 * Builds a texture lookup keyed by Index from table rows, one Parse call per row, and serves it
 * through GetTextureData.
 */
using System.Collections.Generic;

public class CSTextureTableData : CSVParser
{
    private Texture_Data tempmapdata;

    private Dictionary<int, Texture_Data> _texture_Table = new Dictionary<int, Texture_Data>();

    public override void Parse(string[] inputData, int a_iCount)
    {
        int i = 0;

        tempmapdata = new Texture_Data();
        tempmapdata.Init();

        // Columns are read in the fixed order index, path, file name. A non-numeric first column
        // makes int.Parse throw.
        tempmapdata.Index = int.Parse(inputData[i++]);
        tempmapdata.Path = inputData[i++];
        tempmapdata.FileName = inputData[i++];

        // Add throws on a repeated Index, so each row's index must be unique.
        _texture_Table.Add(tempmapdata.Index, tempmapdata);
    }

    public bool GetTextureData(int a_key, out Texture_Data a_TextureTable)
    {
        if (_texture_Table.TryGetValue(a_key, out a_TextureTable) == true)
        {
            return true;
        }

        return false;
    }
}
