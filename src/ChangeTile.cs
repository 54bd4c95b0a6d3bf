/*
 * Lets a tile swap itself for another tile prefab from the Grid's tilesToUse list. The clone keeps
 * the tile's grid coordinates and takes its place in the Grid's array. Awake finds the Grid and
 * the map parent by tag, so objects tagged "Grid" and "GridParent" must exist.
 */
using UnityEngine;

public class ChangeTile : MonoBehaviour
{
    Grid gridScript;
    GameObject mapParent;
    TileType tileTypeScript;

    void Awake()
    {
        gridScript = GameObject.FindGameObjectWithTag("Grid").GetComponent<Grid>();
        mapParent = GameObject.FindGameObjectWithTag("GridParent");
        tileTypeScript = GetComponent<TileType>();

        // Each tile using this component starts with type 0.
        tileTypeScript.tileType = 0;
    }

    void OnMouseDown()
    {
    }

    public void ChangeGridColor(int a_Index)
    {
        // a_Index selects from Grid.tilesToUse, so it must be within that array's bounds. The
        // clone is placed at this tile's position under the same parent.
        GameObject tileClone = (GameObject)Instantiate(gridScript.tilesToUse[a_Index].gameObject, transform.position, Quaternion.identity);
        tileClone.transform.parent = mapParent.transform;

        TileType tileCloneType = tileClone.GetComponent<TileType>();
        // Copy the position.
        tileCloneType.xPositionInGrid = tileTypeScript.xPositionInGrid;
        tileCloneType.zPositionInGrid = tileTypeScript.zPositionInGrid;

        // The Grid's array must point at the clone before this object is destroyed. Otherwise
        // GetGrid would return a destroyed tile.
        gridScript.grid[tileCloneType.xPositionInGrid, tileCloneType.zPositionInGrid] = tileClone;

        Destroy(this.gameObject);
    }

    public void OnTriggerEnter(Collider other)
    {
        // Only colliders on the "Object" layer pass this check.
        if (other.gameObject.layer == LayerMask.NameToLayer("Object"))
        {
            Renderer a_Renderer = GetComponent<Renderer>();
            if(a_Renderer != null)
            {
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Object"))
        {
            Renderer a_Renderer = GetComponent<Renderer>();
            if (a_Renderer != null)
            {
            }
        }
    }
}
