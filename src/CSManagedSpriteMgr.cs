using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the sprite characters of the lobby, dungeons and battles from their prefabs and releases
/// them all at once when the scene ends.
/// </summary>
public class CSManagedSpriteMgr
{
	public enum SpriteMGType
	{
		SpriteMG_Lobby,
		SpriteMG_Dun,
		SpriteMG_BattleMos,
	}

	private static CSManagedSpriteMgr _instance;

	public static CSManagedSpriteMgr Instance
	{
		get
		{
			if (_instance == null)
				_instance = new CSManagedSpriteMgr();
			return _instance;
		}
	}

	private List<GameObject> m_SpriteList = new List<GameObject>();

	/// <summary>
	/// A sprite already made under a_KeyName is returned again. Lobby and dungeon sprites are
	/// registered with CSCharacterObjectInfoManager by key; battle soldiers only get the name.
	/// </summary>
	public CSObjectSprite MakeSpriteUsingMG(string a_SpritePath, SpriteMGType a_Type, string a_KeyName)
	{
		if (a_Type != SpriteMGType.SpriteMG_BattleMos)
		{
			CSObjectSprite made = CSCharacterObjectInfoManager.Instance.FindObjectInfo(a_KeyName) as CSObjectSprite;
			if (made != null)
				return made;
		}

		GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(a_SpritePath);
		if (go == null)
			return null;

		m_SpriteList.Add(go);
		if (a_Type == SpriteMGType.SpriteMG_BattleMos)
			return CSCharacterObjectInfoManager.Instance.AddSpriteBattleMosObject(go, a_KeyName);
		return CSCharacterObjectInfoManager.Instance.AddSpriteObject2(go, a_SpritePath, a_KeyName, a_Type);
	}

	public void ReleaseAllSpriteMG()
	{
		foreach (GameObject go in m_SpriteList)
		{
			if (go != null)
				Object.Destroy(go);
		}
		m_SpriteList.Clear();
	}
}
