using UnityEngine;

public class CS3DBattleCharacterMgr : TSingleton<CS3DBattleCharacterMgr> {
    protected override void Awake()
	{
        // Keeps only the first instance across scene loads; any later copy destroys its own
        // GameObject.
        if (GameObject.FindObjectsOfType(typeof(CS3DBattleCharacterMgr)).Length > 1)
        {
			Destroy(gameObject);
		}
        else
        {
			DontDestroyOnLoad(gameObject);
		}
    }
}
