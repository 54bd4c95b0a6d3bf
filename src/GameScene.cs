/*
 * A minimal BaseScene whose Enter and Exit only defer to the base. SetAccount does nothing, and
 * OpenErrorPopup only logs the error ID in debug builds.
 */
using System;
using UnityEngine;

public class GameScene : BaseScene
{
	public GameScene()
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

	public void SetAccount(UInt64 playerIndex, UInt64 accountIndex)
	{
	}

	private void OpenErrorPopup(Int16 errorId)
	{
		if (CSUtils.IsDebug())
		{
			Debug.LogError(errorId.ToString());
		}
	}
}
