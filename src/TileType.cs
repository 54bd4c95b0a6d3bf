using UnityEngine;

/// <summary>
/// A tile of the map editor grid: its kind (saved to the map file) and its cell.
/// </summary>
public class TileType : MonoBehaviour
{
	public int tileType;
	public int xPositionInGrid;
	public int zPositionInGrid;
}
