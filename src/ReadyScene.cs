
/// <summary>
/// Scene that registers nothing and leaves Enter and Exit to BaseScene.
/// </summary>
public class ReadyScene : BaseScene
{
	public ReadyScene()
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
