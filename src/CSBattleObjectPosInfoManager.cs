

/// <summary>
/// Declares an empty class and a manager reached through a lazily created shared instance.
/// </summary>
public class CSBattleCharacterPosInfo
{
	
}

public class CSBattleObjectPosInfoManager
{
	static CSBattleObjectPosInfoManager instance = null;

	public CSBattleObjectPosInfoManager()
	{
	}
	
	public static CSBattleObjectPosInfoManager Instance
	{
		get{
			// Created on first read of Instance and reused afterward.
			if(instance == null)
			{
				instance = new CSBattleObjectPosInfoManager();
			}
			
			return instance;
		}
	}
}
