/*
 * Sets up the lobby scene. Start flips a BoxCollider2D on the Lobby_BG child, spawns five
 * buildings at fixed world positions from index-matched lists, creates the leader's sprite and
 * starts a coroutine. MakeCharacter picks a sprite by the leader's gender and replaces the
 * previous sprite by its key. LeaderUpdate polls every three seconds and calls MakeCharacter again
 * when the gender changes. OnDestroy stops the coroutine, destroys the buildings and releases all
 * managed sprites.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LobbyObjectManager : MonoBehaviour 
{
	private long _leaderGender;
	List<GameObject> m_BuildingList = new List<GameObject>();

	private List<string> buildingPrefabPath = new List<string>();
	private List<Vector3> buildingPos = new List<Vector3>();

	void Start () 
	{
		Transform trans = transform.Find("Lobby_BG");
        if (trans)
        {
            // Toggles the collider: an existing one is removed at once, and a missing one is
            // added.
            BoxCollider2D boxCollider2D = trans.GetComponent<BoxCollider2D>();
            if (boxCollider2D)
			{
                DestroyImmediate(boxCollider2D);
			}
            else
            {
                trans.gameObject.AddComponent<BoxCollider2D>();
            }
        }		

		buildingPrefabPath.Clear();
		buildingPos.Clear();

		buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Camp");		//캠프
		buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Tavern");		//주점
		buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Shop");		//상점
		buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Forge");		//대장간
		buildingPrefabPath.Add("External/3DMap_ForScenes/Lobby/Lobby_Barracks");	//막사

		buildingPos.Add(new Vector3( 62.0f,  48.5f, -10f));
		buildingPos.Add(new Vector3( 85.0f,   9.5f, -10f));
		buildingPos.Add(new Vector3( 48.5f, -26.0f, -10f));
		buildingPos.Add(new Vector3( -7.1f,  20.3f, -10f));
		buildingPos.Add(new Vector3(-60.5f,   3.95f, -10f));




		//Make Bulding
		for(int i = 0; i < buildingPrefabPath.Count; ++i)
		{
			GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(buildingPrefabPath[i]);
			if(go == null)
			{
				if(CSUtils.IsDebug())Debug.Log("Building Load Failed");
				continue;
			}

			m_BuildingList.Add(go);
			// World position is set before parenting, and assigning Transform.parent keeps the
			// world position, so the building stays where placed.
			go.transform.position = buildingPos[i];
			go.transform.parent = this.transform;
		}

		MakeCharacter();

		StartCoroutine("LeaderUpdate");
	}

	private string _keyName = String.Empty;

	public void MakeCharacter()
	{
		// Removes the sprite made by the previous call, found by the key stored in _keyName,
		// before building a new one.
		CSCharacterObjectInfoManager.Instance.DeleteSpriteObject (_keyName, 0.0f);

		var leaderCMDID = CSPlayer.Instance.GetLeaderOriginID();
		var cmdSprite = "F_2_FIELD";
		// With no leader (ID 0 or less), the default F_2_FIELD sprite is used and _leaderGender is
		// left as it was. A gender other than 0 or 1 also keeps the default sprite but is still
		// stored.
		if (0 < leaderCMDID)
		{
			var gender = CSCMDBasicInfo.Instance.GetCMD_Gender_TID(leaderCMDID);
			if (gender == 0)
			{
				//남자
				cmdSprite = "M_3_FIELD";
			}
			else if (gender == 1)
			{
				//여자
				cmdSprite = "F_2_FIELD";
			}
			_leaderGender = gender;
		}

		var inputCMDType = 0;

		// CMDAnimation
		var spritePath = @"External/SpriteCharacter/2DCharacter/CMD_" + cmdSprite;
		// The key is the sprite path followed by inputCMDType, which is 0 here.
		_keyName = spritePath + inputCMDType;
		CSObjectSprite characterSprite = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(spritePath, CSManagedSpriteMgr.SpriteMGType.SpriteMG_Lobby, _keyName);
		characterSprite.Sprite.winding = SpriteRoot.WINDING_ORDER.CCW;

		characterSprite.gameObject.transform.position = new Vector3(-15.0f, -10.0f, -20f);
		characterSprite.gameObject.transform.localScale = Vector3.one * 0.55f;

		// Resolution Ratio
		float resolution_ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
		Vector3 _resolution = new Vector3(resolution_ratio, resolution_ratio, resolution_ratio);
		characterSprite.SetScale(_resolution);
		if (characterSprite)
		{
			characterSprite.gameObject.AddComponent <CSCharacterInteraction>();
		}
	}

	public	void	OnDestroy()
	{
		StopCoroutine("LeaderUpdate");

		if (null != m_BuildingList)
		{
			foreach(GameObject go in m_BuildingList)
			{
				DestroyImmediate(go);
			}
			m_BuildingList.Clear();
		}

		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
		CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
	}


	private List<GameObject> characterList = new List<GameObject>();

	private List<string> characterPrefabPath = new List<string>();
	private List<Vector3> characterPos = new List<Vector3>();


	private void	LoadingCharacters()
	{
		characterPrefabPath.Clear();
		characterPos.Clear();
	}


	/// <summary>
	/// Destroys every object in characterList immediately, then empties the list.
	/// </summary>
	private void	DestroyCharacters()
	{
		if (null != characterList)
		{
			foreach(GameObject character in characterList)
			{
				DestroyImmediate(character);
			}
			characterList.Clear();
		}
	}






	private IEnumerator LeaderUpdate()
	{
		// One WaitForSeconds is built outside the loop and reused for each three-second wait.
		var wait = new WaitForSeconds(3);
		while(true)
		{
			var leaderCMDID = CSPlayer.Instance.GetLeaderOriginID();
			if (0 < leaderCMDID)
			{
				var gender = CSCMDBasicInfo.Instance.GetCMD_Gender_TID(leaderCMDID);
				
				// Only a gender change rebuilds the sprite; a new leader of the same gender keeps
				// the current one.
				if (_leaderGender != gender)
				{
					MakeCharacter();
				}
			}
			
			yield return wait;
		}
	}
}
