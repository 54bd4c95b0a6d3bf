/*
 * Builds a hexagon tile map from the CSV table returned by GetTileTableName. OnCreate first makes
 * the shared root object and loads the mesh-tile template, then fills m_DicTileData from the table
 * rows and computes the grid size and centre into m_TileInfo. It then places a background quad
 * sized to the camera view and instantiates a mesh tile under the root for each tile that
 * IsCreateTile accepts. Mesh tiles sit in m_DicMeshData under the same key as their tile data,
 * which OnUpdateRotation and OnReset walk. OnReset destroys the tiles and the root, and a later
 * OnCreate rebuilds them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSTileMapManager : TSingleton<CSTileMapManager>
{
	//------------------------------------------------------------------------------------
	private	GameObject				m_TileRoot;
	/// <summary>
	/// Template object loaded once through ResourceMgr. OnCreateTileMap passes it to Instantiate
	/// for every mesh tile; while it is null, no mesh tiles are made.
	/// </summary>
	private	GameObject				m_TileClone;
	/// <summary>
	/// Value-type grid description. It is rebuilt on each OnCreate and must be filled before
	/// OnCreateTileMap, because GetTilePosition reads m_PosBaseC from it.
	/// </summary>
	private	TileInfo				m_TileInfo;

	/// <summary>
	/// Tile rows keyed by their CSV row key; the same key links a tile to its entry in
	/// m_DicMeshData.
	/// </summary>
	private	Dictionary<long, CSTile>		m_DicTileData = new Dictionary<long, CSTile>();
	/// <summary>
	/// Mesh-tile components keyed like m_DicTileData. Only tiles with a group above 1 get an entry.
	/// </summary>
	private	Dictionary<long, CSMeshTile>	m_DicMeshData = new Dictionary<long, CSMeshTile>();
	//------------------------------------------------------------------------------------

	public CSTileMapManager()
	{
	}

	/// <summary>
	/// Keeps a single manager alive across scene loads: a second instance destroys its own
	/// GameObject, and the first is marked DontDestroyOnLoad.
	/// </summary>
	protected override void Awake()
	{
		if(FindObjectsOfType<CSTileMapManager>().Length > 1)
		{    	 
			Destroy(gameObject); 
		} 
		else 
		{ 
			DontDestroyOnLoad(gameObject); 
		} 
	}

	public void OnInitialize()
	{
		OnCreateTileBase();
	}

	/// <summary>
	/// The order matters: OnCreateTileInfo sets the centre offset that OnCreateTileMap uses through
	/// GetTilePosition, and OnCreateTileMap only draws tiles that OnCreateTileData has already
	/// loaded.
	/// </summary>
	public void OnCreate(CSEnum.MAP.TILE_TYPE a_Type)
	{
		OnInitialize();

		OnCreateTileData(a_Type);
		OnCreateTileInfo(a_Type);
		OnCreateTileBG();
		OnCreateTileMap();
	}

	public void OnUpdateRotation(Vector3 a_Angle)
	{
		m_TileRoot.transform.localEulerAngles = a_Angle;

		Dictionary<long, CSMeshTile>.Enumerator	iter = m_DicMeshData.GetEnumerator();
		while(iter.MoveNext())
		{
			CSMeshTile				value = iter.Current.Value;
			if(value != null)
			{
				// Each mesh tile gets the negated angles as its local rotation. For a turn about a
				// single axis, this cancels the root's turn and keeps the tile's world orientation
				// unchanged.
				value.transform.localEulerAngles = -a_Angle;
			}
		}
	}

	public Vector3 GetTilePosition(long a_Key)
	{
		// Unknown keys and non-hexagon tiles keep Vector3.zero.
		Vector3		result = Vector3.zero;
		if(m_DicTileData.ContainsKey(a_Key) == true)
		{
			CSTile	tile = m_DicTileData[a_Key];
			switch(tile.m_TileType)
			{
			case CSEnum.MAP.TILE_TYPE.SQUARE	:
				break;

			case CSEnum.MAP.TILE_TYPE.HEXAGON	:
				Vector3		groupC = CSHexInfo.GetPosition((int)tile.m_IndexX, (int)tile.m_IndexZ);
				// Subtracting the grid centre puts the map's middle at the root's origin. For
				// example, a hex position of (3,0,2) with a centre of (1,0,1) gives a local
				// position of (2,0,1). The Y index is not used here.
				result = groupC - m_TileInfo.m_PosBaseC;
				break;
			}
		}

		return result;
	}

	public bool IsCreateTile(long a_Key)
	{
		bool		result = false;
		if(m_DicTileData.ContainsKey(a_Key) == true)
		{
			CSTile	tile = m_DicTileData[a_Key];
			// Groups 0 and 1, and keys that are not in the map, give false, so those tiles get no
			// mesh.
			if(tile.m_TileGroup > 1)
			{
				result = true;
			}
		}

		return result;
	}

	public bool IsMoveTile(long a_Key, long a_TargetKey)
	{
		bool		result = false;
		if(m_DicTileData.ContainsKey(a_Key) == true)
		{
			CSTile	tile = m_DicTileData[a_Key];
			// The target is compared against the six neighbour keys read from CELL_INDEX_1 to
			// CELL_INDEX_6. A key not in the map gives false.
			for(int i = 0; i < tile.m_TileAround.Length; i++)
			{
				if(tile.m_TileAround[i] == a_TargetKey)
				{
					result = true;
					break;
				}
			}
		}

		return result;
	}

	public bool IsPointTile(long a_Key)
	{
		bool		result = false;
		if(m_DicTileData.ContainsKey(a_Key) == true)
		{
			CSTile	tile = m_DicTileData[a_Key];
			if(tile.m_TilePoint > 0)
			{
				result = true;
			}
		}
		
		return result;
		
	}

	public void OnReset()
	{
		m_DicTileData.Clear();

		Dictionary<long, CSMeshTile>.Enumerator	iter = m_DicMeshData.GetEnumerator();
		while(iter.MoveNext())
		{
			// This destroys each mesh tile's GameObject before the dictionary is cleared, so no
			// clone outlives its entry.
			OnRemoveMeshTile(iter.Current.Value);
		}

		m_DicMeshData.Clear();

		Destroy(m_TileRoot);
		// Clearing the reference lets OnCreateTileBase create a new root on the next OnCreate.
		m_TileRoot = null;
	}

	private void OnCreateTileBase()
	{
		// Both checks make repeated OnCreate calls reuse the existing root and the cached template
		// instead of creating new ones.
		if(m_TileRoot == null)
		{
			m_TileRoot = new GameObject();
			m_TileRoot.name = "TileRoot";
		}

		if(m_TileClone == null)
		{
			m_TileClone = TSingleton<ResourceMgr>.Instance.OnLoad<GameObject>(string.Format("External/Object/Tile/MeshTile"));
		}
	}

	private void OnCreateTileBG()
	{
		GameObject	bgInstance = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(string.Format("External/Object/MeshTexture/MeshTexture"));
		if(bgInstance != null)
		{
			CSMeshTexture		meshTexture = bgInstance.AddComponent<CSMeshTexture>();
			meshTexture.Initialize();
			meshTexture.OnCreateMaterial(string.Format("External/Object/Material/MeshTexture"));
			meshTexture.OnCreateTexture(string.Format("External/Object/Texture/TestBG"));

			Camera		camera = TSingleton<CSCameraManager>.Instance._MainCamera;
			if(camera != null)
			{
				float		posX	= 0.0f;
				float		posY	= -10.0f;
				float		posZ	= 0.0f;
				float		ratio	= (float)(Screen.width) / (float)(Screen.height);
				float		viewW	= (float)TSingleton<CSInputManager>.Instance.ViewSizeMax;
				// The quad lies on the plane y = -10. The frustum is measured at the camera's
				// height above that plane.
				float		distance= camera.transform.position.y - posY;
				float		frustumH= TSingleton<CSUtilManager>.Instance.GetFrustumHeight(viewW, distance);
				// The width follows the screen aspect. For example, at 1920x1080 and a frustum
				// height of 20, the width is about 35.56.
				float		frustumW= frustumH * ratio;

				posX = -frustumW / 2.0f;
				posZ = -frustumH / 2.0f;
				bgInstance.transform.localScale		= new Vector3(frustumW, 0.0f, frustumH);
				// With the numbers above, the scale is (35.56, 0, 20) and the position is (-17.78,
				// -10, -10).
				bgInstance.transform.localPosition	= new Vector3(posX, posY, posZ);
			}
		}
	}

	private void OnCreateTileMap()
	{
		Dictionary<long, CSTile>.Enumerator	iter = m_DicTileData.GetEnumerator();
		while(iter.MoveNext())
		{
			long		key	= iter.Current.Key;
			// Only tiles with a group above 1 are instantiated. The rest stay as data for the
			// movement and point queries.
			if(IsCreateTile(key) == true)
			{
				CSTile	tile = iter.Current.Value;
				if(m_TileClone != null)
				{
					GameObject		meshTileClone = (GameObject)Instantiate(m_TileClone);
					if (meshTileClone != null) 
					{
						CSMeshTile	meshTile = meshTileClone.AddComponent<CSMeshTile>();
						meshTile.transform.parent = m_TileRoot.transform;
						meshTile.transform.localPosition = GetTilePosition(key);
						meshTile.OnCreate(tile.m_TileType);

						string		textureName = GetTileTextureName(tile.m_TileGroup);
						meshTile.OnCreateTexture(tile.m_TileType, textureName);

						// If the key already has a mesh tile, for example after OnCreate without
						// OnReset, the old one is destroyed before it is replaced.
						if(m_DicMeshData.ContainsKey(key) == true)
						{
							OnRemoveMeshTile(m_DicMeshData[key]);
							m_DicMeshData[key] = meshTile;
						}
						else
						{
							m_DicMeshData.Add(key, meshTile);
						}
					}
				}
			}
		}
	}

	private void OnCreateTileData(CSEnum.MAP.TILE_TYPE a_Type)
	{
		string		table = GetTileTableName();
		if(string.IsNullOrEmpty(table) == false)
		{
			switch(a_Type)
			{
			case CSEnum.MAP.TILE_TYPE.SQUARE	:
				OnCreateTileDataSquare();
				break;

			case CSEnum.MAP.TILE_TYPE.HEXAGON	:
				OnCreateTileDataHexagon(table);
				break;
			}
		}
	}

	private void OnCreateTileInfo(CSEnum.MAP.TILE_TYPE a_Type)
	{
		string		table = GetTileTableName();
		if(string.IsNullOrEmpty(table) == false)
		{
			m_TileInfo					= new TileInfo();
			m_TileInfo.m_TileType		= a_Type;
			// Width and height come from row key 1 of the table, not from the tile rows.
			m_TileInfo.m_TileNumW		= CSVDataParser.Instance.GetCSVIntData(table, "CELL_WIDTH", 1);
			m_TileInfo.m_TileNumH		= CSVDataParser.Instance.GetCSVIntData(table, "CELL_HEIGHT", 1);
			
			switch(a_Type)
			{
			case CSEnum.MAP.TILE_TYPE.SQUARE	:
				break;
				
			case CSEnum.MAP.TILE_TYPE.HEXAGON	:
				m_TileInfo.m_TileOneW		= CSHexInfo.HexW;
				m_TileInfo.m_TileOneH		= CSHexInfo.HexH;
				// The centre is computed from the cell counts. GetTilePosition subtracts it to
				// centre the grid.
				m_TileInfo.m_PosBaseC		= CSHexInfo.GetCenterPosition(m_TileInfo.m_TileNumW, m_TileInfo.m_TileNumH);
				break;
			}
		}
	}

	private void OnCreateTileDataSquare()
	{
	}

	private void OnCreateTileDataHexagon(string a_Table)
	{
		List<long>	listKey = CSVDataParser.Instance.GetColumnKeyList(a_Table);
		for(int i = 0; i < listKey.Count; i++)
		{
			long	key	= listKey[i];
			// Only keys above zero become tiles.
			if(key > 0)
			{
				CSTile	tile = new CSTile();
				tile.m_TileType		=  CSEnum.MAP.TILE_TYPE.HEXAGON;
				tile.m_IndexX		= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_X", key);
				tile.m_IndexY		= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_Y", key);
				tile.m_IndexZ		= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_Z", key);
				tile.m_TilePoint	= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_POINT", key);
				tile.m_TileGroup	= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_GROUP", key);
				// Slots 0 to 5 hold the neighbour keys that IsMoveTile checks against.
				tile.m_TileAround	= new long[6];
				tile.m_TileAround[0]= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_INDEX_1", key);
				tile.m_TileAround[1]= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_INDEX_2", key);
				tile.m_TileAround[2]= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_INDEX_3", key);
				tile.m_TileAround[3]= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_INDEX_4", key);
				tile.m_TileAround[4]= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_INDEX_5", key);
				tile.m_TileAround[5]= CSVDataParser.Instance.GetCSVIntData(a_Table, "CELL_INDEX_6", key);

				// A repeated key overwrites the earlier tile, so the last row read wins.
				if(m_DicTileData.ContainsKey(key) == true)
				{
					m_DicTileData[key] = tile;
				}
				else
				{
					m_DicTileData.Add(key, tile);
				}
			}
		}
	}

	private string GetTileTableName()
	{
		return "HexMap";
	}

	private string GetTileTextureName(long a_Type)
	{
		// The group number is inserted without padding: group 3 gives ".../CMD_00003_MR" and group
		// 12 gives ".../CMD_000012_MR".
		string		name = string.Format("External/Object/Tile/Texture/CMD_0000{0}_MR", a_Type);
		return name;
	}

	private void OnRemoveMeshTile(CSMeshTile a_MeshTile)
	{
		if(a_MeshTile != null)
		{
			Destroy(a_MeshTile.gameObject);
		}
	}
	//------------------------------------------------------------------------------------
	private struct TileInfo
	{
		public CSEnum.MAP.TILE_TYPE		m_TileType;
		/// <summary>
		/// This is the grid-space point that becomes local (0,0,0) under the root.
		/// </summary>
		public Vector3					m_PosBaseC;
		public long						m_TileNumW;
		public long						m_TileNumH;
		public float					m_TileOneW;
		public float					m_TileOneH;
	}
	//------------------------------------------------------------------------------------
}
