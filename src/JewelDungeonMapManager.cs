/*
 * Builds the jewel dungeon map when the scene starts. Start reads the current nation's back and
 * next portal IDs from the Nation CSV table. For each positive ID it queues a portal prefab path
 * with its CSV position and spawns a name label on the second UI root; with no back portal, it
 * queues an altar at a fixed spot instead. The path and position lists are matched by index. Each
 * building that loads is parented here and kept in m_BuildingList for OnDestroy to remove.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra.PlayerData;

public class JewelDungeonMapManager : MonoBehaviour 
{
	List<GameObject> m_BuildingList = new List<GameObject>();


	private List<string> buildingPrefabPath = new List<string>();
	private List<Vector3> buildingPos = new List<Vector3>();
	private GameObject mPrevPortal;
	private GameObject mNextPortal;

	void 	Start () 
	{
		buildingPrefabPath.Clear();
		buildingPos.Clear();

		long jewelNationTID = DungeonManager.Instance.JewelNationTID;

		long prevID = 	CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_PORTAL_BACK", jewelNationTID);
		long nextID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_PORTAL_NEXT", jewelNationTID);

		//check prev portal
		if ( prevID > 0)
		{
			float prevPosX =  (float)CSVDataParser.Instance.GetDoubleData("Nation", "NAT_PORTAL_BACK_POSX", jewelNationTID);
			float prevPosY =  (float)CSVDataParser.Instance.GetDoubleData("Nation", "NAT_PORTAL_BACK_POSY", jewelNationTID);
			string prevPortalName = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", prevID);

			// z 5 is shared by the label and the building placed at the same point.
			Vector3 pos = new Vector3(prevPosX, prevPosY, 5f);

			buildingPrefabPath.Add("External/3DMap_ForScenes/JewelDungeon/Building/Dungeon_Portal1");
			buildingPos.Add(pos);

			GameObject prevPortal = TSingleton<CS2DAssetManager>.Instance.OpenClone("g46_11");
			if(prevPortal != null)
			{
				prevPortal.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
				prevPortal.transform.localScale = Vector3.one;
				// The label setup (Init, then name, then position) runs only if the clone was
				// created, but the building is queued either way.
				prevPortal.name = "Dungeon_Portal1/Label";				

				CSG46_11 portalCom = prevPortal.GetComponent<CSG46_11>();
				portalCom.Init();
				portalCom.Set_Name(prevPortalName);
				portalCom.SetPosition(pos);
			}
		}

		//check next portal
		if( nextID > 0 )
		{
			float nextPosX = (float)CSVDataParser.Instance.GetDoubleData("Nation", "NAT_PORTAL_NEXT_POSX", jewelNationTID);
			float nextPosY = (float)CSVDataParser.Instance.GetDoubleData("Nation", "NAT_PORTAL_NEXT_POXY", jewelNationTID);
			string nextPortalName = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", nextID);

			Vector3 pos = new Vector3(nextPosX, nextPosY, 5f);
			
			buildingPrefabPath.Add("External/3DMap_ForScenes/JewelDungeon/Building/Dungeon_Portal2");
			buildingPos.Add(pos);
			
			GameObject nextPortal = TSingleton<CS2DAssetManager>.Instance.OpenClone("g46_11");
			if(nextPortal != null)
			{
				nextPortal.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
				nextPortal.transform.localScale = Vector3.one;
				nextPortal.name = "Dungeon_Portal2/Label";

				CSG46_11 portalCom = nextPortal.GetComponent<CSG46_11>();
				portalCom.Init();
				portalCom.Set_Name(nextPortalName);
				portalCom.SetPosition(pos);
			}
		}

		//no prev, altar
		if (prevID <= 0)
		{
			// Fixed altar position, used only for a map with no back portal.
			float altarPosX = 203;
			float altarPosY = -97;

			buildingPrefabPath.Add("External/3DMap_ForScenes/JewelDungeon/Building/Dungeon_Altar");
			buildingPos.Add(new Vector3(altarPosX, altarPosY, 5f));
		}
		
		//Make Bulding
		for(int i = 0; i < buildingPrefabPath.Count; ++i)
		{
			// A failed load is logged when CSUtils.IsDebug() is true and then skipped, so
			// m_BuildingList can hold fewer objects than were queued.
			GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(buildingPrefabPath[i]);
			if(go == null)
			{
				if(CSUtils.IsDebug())Debug.Log("Building Load Failed");
				continue;
			}
			
			m_BuildingList.Add(go);
			go.transform.parent = this.transform;
			// The position is assigned after parenting and is a world position, so the parent's
			// transform does not shift it.
			go.transform.position = buildingPos[i];

		}
	}


	public	void	OnDestroy()
	{
		if (null != m_BuildingList)
		{
			foreach(GameObject go in m_BuildingList)
			{
				// Only the buildings are destroyed here; the portal labels were parented to the UI
				// root instead.
				DestroyImmediate(go);
			}
			m_BuildingList.Clear();
		}
	}
}
