/// <summary>
/// Opens the g38_2 UI for the castle and resource type chosen in the castle manager, refreshes its
/// tab if the open returns a panel, then updates alarms. Exit only defers to the base.
/// </summary>
public class CSGuildSilverScene : BaseScene
{
	public CSGuildSilverScene()
	{
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
		long selectResourceType = TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType;
		CSG38_2 csG382 = (CSG38_2)TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_2", selectResourceType, selectCastleTID, false);
		if (csG382 != null)
		{
			csG382.UpdateTab();
		}
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}

	public override void Exit()
	{
		base.Exit();
	}
}
