/*
 * Logo scene that adds only debug-build log lines to BaseScene, logging after base.Enter on entry
 * and before base.Exit on exit.
 */
using System.Collections;

public class LogoScene : BaseScene
{
	public LogoScene()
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
			UnityEngine.Debug.Log("-<devlog>- ######################## Logo Scene Enter ########################");
		}
	}

	public override void Exit()
	{
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("-<devlog>- ######################## Logo Scene Exit ########################");
		}
		base.Exit();
	}

	/// <summary>
	/// Yields one frame and ends.
	/// </summary>
	private IEnumerator LogoStart()
	{
		yield return null;
	}
}
