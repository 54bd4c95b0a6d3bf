
/// <summary>
/// Registers nothing; Enter and Exit only call through to BaseScene.
/// </summary>
public class RoomScene : BaseScene
{
	public RoomScene()
	{
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
	}

	public override void Exit()
	{
		base.Exit();
	}
}
