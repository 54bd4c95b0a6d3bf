/*
 * Keeps one persistent manager for the 3D battle background. In Awake, a second copy destroys its
 * own GameObject, and the first survives scene loads. OnCreateBattleMap turns the player's
 * troops-position setting into a background name through two CSV tables and instantiates that
 * prefab into m_BattleMap. That instance is what _BattleMap returns, what GetBattleMapCamera
 * searches for a child camera, and what OnDestroy tears down.
 */
using UnityEngine;

public class CSBattleBGManager : TSingleton<CSBattleBGManager>
{
	GameObject m_BattleMap;
	
	protected override void Awake ()
	{
		if( FindObjectsOfType<CSBattleBGManager>().Length > 1 )
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}
	
	public GameObject _BattleMap
	{
		get
		{
			return m_BattleMap; 
		}
	}

    public void OnCreateBattleMap()
    {
        long TroopsPosition = 0;
        long TroopsPositionId = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, eAvatarInfoData.TroopsPositionID);

        if (TroopsPositionId > 0)
        {
            TroopsPosition = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BACKGROUND", TroopsPositionId);
        }

        // A missing troops-position ID and a non-positive table value both fall back to 3 as the
        // key into the Base table.
        if (TroopsPosition <= 0)
        {
            TroopsPosition = 3;
        }

        string backgroundStr = CSVDataParser.Instance.GetStringData("Base", "BASE_BG", TroopsPosition);
        // An empty background name leaves m_BattleMap holding whatever it held before.
        if(!string.IsNullOrEmpty(backgroundStr))
            m_BattleMap = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/3DBackground/" + backgroundStr);
    }

    public void OnDestroy()
	{
		if(m_BattleMap != null)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("BattleMap Destroy : " + m_BattleMap.name);
			}
			GameObject.DestroyImmediate(m_BattleMap);
		}
	}
	
	public Camera GetBattleMapCamera()
	{
		Camera battleCamera = null;
		
		if(m_BattleMap != null)
		{
			Transform view = m_BattleMap.transform.Find("BG Camera");
			
			if(view != null)
			{
				battleCamera = view.GetComponent<Camera>();
			}
		}
		
		return battleCamera;
	}
}
