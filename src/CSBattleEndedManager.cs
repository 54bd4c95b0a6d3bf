
/// <summary>
/// Battle-end screen base: the back button calls the overridable OnExitBattle, and destruction
/// calls Release.
/// </summary>
public class CSBattleEndedManager : UIManager2
{
	public CSBattleEndedManager()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton()
	{
		OnExitBattle();
	}


	protected virtual void OnExitBattle()
	{
	}
	
	protected virtual void OnPrevButton()
	{
		
	}
}
