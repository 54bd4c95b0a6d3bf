
/// <summary>
/// Scene adding only debug-build log lines around BaseScene's Enter and Exit, tinted with
/// Colors.silver through Unity rich-text color tags.
/// </summary>
public class TempScene : BaseScene
{
	public TempScene()
	{
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.LogFormat("<color={0}>TempScene Function : Enter()</color>", new object[]
			{
				Colors.silver
			});
		}
	}

	public override void Exit()
	{
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.LogFormat("<color={0}>TempScene Function : Exit()</color>", new object[]
			{
				Colors.silver
			});
		}
		base.Exit();
	}
}
