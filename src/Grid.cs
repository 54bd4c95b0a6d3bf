/*
 * Builds a width by height board of blank tile clones under mapParent and keeps each one in grid,
 * indexed [x, z], so ChangeTile can replace entries in place. Awake sets the size from the map
 * strings and starts BuildNewMap, which waits one frame before filling the array. The private save
 * and load helpers write and read tileType codes as comma-separated text. BuildLoadedMap turns a
 * loaded code array in spaces into tile clones, and ClearMap destroys every tagged tile.
 */
using System.IO;
using UnityEngine;
using System.Collections;

public class Grid : MonoBehaviour
{
    public GameObject mapParent;
    public GameObject blankTile;
    public GameObject[] tilesToUse;

    /// <summary>
    /// Tile codes read by LoadMap, indexed [line, column]. BuildLoadedMap requires this to be set
    /// before it runs.
    /// </summary>
    private int[,] spaces;

    private string fileNameToLoad = "MAP NAME";
    public int width;
    public int height;
    private string mapWidth = "60";
    private string mapHeight = "60";
    public int tileIndex;

    /// <summary>
    /// Stays null until BuildNewMap resumes on the frame after Awake, so GetGrid cannot be used
    /// before then.
    /// </summary>
    public GameObject[,] grid;

    public GameObject GetGrid(int a_x, int a_z)
    {
        return grid[a_x, a_z];
    }

    void Awake()
    {
        // Overwrites any width and height set in the Inspector with the parsed strings. A failed
        // parse would leave 0 and produce an empty board.
        int.TryParse(mapWidth, out width);
        int.TryParse(mapHeight, out height);

        StartCoroutine(BuildNewMap());
    }

    IEnumerator BuildNewMap()
    {
        yield return null;
        float a_Scale = 3;
        grid = new GameObject[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int z = 0; z < height; z++)
            {
                GameObject tileClone = (GameObject)Instantiate(blankTile);
                tileClone.transform.position = new Vector3(x, 0, z);
                tileClone.transform.parent = mapParent.transform;
                tileClone.GetComponent<TileType>().xPositionInGrid = x;
                tileClone.GetComponent<TileType>().zPositionInGrid = z;

                grid[x, z] = tileClone;
            }
        }

        // Tiles sit at local (x, 0, z). After a scale of 3 and this offset they land at world (1.5
        // + 3x, 0, 26.5 + 3z). Tile (0, 0) therefore sits at (1.5, 0, 26.5), midway between the
        // grid lines x = 0..3 and z = 25..28 drawn by CSGridLineRender.
        mapParent.transform.position = new Vector3(1.5f, 0, 26.5f);
        mapParent.transform.localScale = new Vector3(a_Scale, 1, a_Scale);
    }

    // Operations
    private void SaveMap()
    {
        try
        {
            // Writes to Application.dataPath with a backslash separator, named after
            // fileNameToLoad. Only IOException is caught and logged.
            using (StreamWriter writer = new StreamWriter(Application.dataPath + "\\" + fileNameToLoad + ".txt"))
            {
                int lengthCount = 0;

                for (int x = 0; x < grid.GetLength(0); x++)
                {
                    for (int z = 0; z < grid.GetLength(1); z++)
                    {
                        // Starts a new line after every width values. Because the inner loop runs
                        // over z, each line holds one x column when width equals height. Every
                        // value is followed by a comma, so each line ends with a trailing comma.
                        if (lengthCount == width)
                        {
                            lengthCount = 0;
                            writer.WriteLine(string.Empty);
                            writer.Write(grid[x, z].GetComponent<TileType>().tileType + ",");
                        }
                        else
                        {
                            writer.Write(grid[x, z].GetComponent<TileType>().tileType + ",");
                        }
                        lengthCount++;
                    }
                }

                writer.Close();
            }
        }
        catch (IOException e)
        {
            Debug.Log(e.Message);
        }
    }

    private int[,] LoadMap(string filePath)
    {
        try
        {
            using (StreamReader reader = new StreamReader(filePath))
            {
                string fileText = reader.ReadToEnd();

                // Splitting on both CR and LF and dropping empty entries treats CRLF and LF
                // endings alike. Each remaining line becomes one row.
                string[] linesInText = fileText.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                int[,] numberArray = new int[linesInText.Length, width];

                for (int l = 0; l < linesInText.Length; l++)
                {
                    string line = linesInText[l];
                    string[] s = line.Split(',');

                    // A line saved by SaveMap, such as "0,1,", splits into "0", "1" and an empty
                    // string. That gives width + 1 parts, so this message is logged for every
                    // saved line, and the loop below ignores the extra part.
                    if (s.Length != width)
                    {
                        Debug.Log("File Split, Filling Array");
                    }

                    // Reads at most width values per line. Missing values on a short line stay 0.
                    for (int j = 0; j < Mathf.Min(s.Length, width); j++)
                    {
                        int value;
                        if (int.TryParse(s[j], out value))
                        {
                            numberArray[l, j] = value;
                        }
                        else
                        {
                            // Any value that fails to parse, such as an empty field, is stored as
                            // 1.
                            numberArray[l, j] = 1;
                        }
                    }
                }

                return numberArray;
            }
        }
        catch (IOException e)
        {
            Debug.Log(e.Message);
        }
        // Returned only after an IOException has been logged.
        return null;
    }

    private void BuildLoadedMap()
    {
        for (int x = 0; x < spaces.GetLength(0); x++)
        {
            for (int z = 0; z < spaces.GetLength(1); z++)
            {
                // Code 0 places the blank tile and codes 1 to 3 place tilesToUse[0] to [2]. Any
                // other code places nothing. These clones are positioned only by world position;
                // grid and their TileType coordinates are not set here.
                switch (spaces[x, z])
                {
                    case 0:
                        GameObject tileCloneBlank = (GameObject)Instantiate(blankTile,
                                                                            new Vector3(x, 0, z),
                                                                            Quaternion.identity);
                        tileCloneBlank.transform.parent = mapParent.transform;

                        break;

                    case 1:
                        GameObject tileCloneType1 = (GameObject)Instantiate(tilesToUse[0],
                                                      new Vector3(x, 0, z),
                                                      Quaternion.identity);
                        tileCloneType1.transform.parent = mapParent.transform;
                        break;

                    case 2:
                        GameObject tileCloneType2 = (GameObject)Instantiate(tilesToUse[1],
                                                      new Vector3(x, 0, z),
                                                      Quaternion.identity);
                        tileCloneType2.transform.parent = mapParent.transform;
                        break;

                    case 3:
                        GameObject tileCloneType3 = (GameObject)Instantiate(tilesToUse[2],
                                                      new Vector3(x, 0, z),
                                                      Quaternion.identity);
                        tileCloneType3.transform.parent = mapParent.transform;
                        break;
                }
            }
        }
    }

    private void ClearMap()
    {
        // Removes only objects tagged "Tile". Destroy takes effect at the end of the frame, so the
        // tiles still exist until then.
        GameObject[] destroyObjects = GameObject.FindGameObjectsWithTag("Tile");

        if (destroyObjects.Length > 0)
        {
            foreach (GameObject destroyTile in destroyObjects)
            {
                Destroy(destroyTile);
            }
        }
    }
}
