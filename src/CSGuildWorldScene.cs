/*
 * Clears the castle manager's selected castle and resource type, opens the g38_1 UI with its grid
 * refreshed, and plays a cloud effect under that UI's effect node. Exit destroys the effect and
 * deletes the UI.
 */
using UnityEngine;

public class CSGuildWorldScene : BaseScene
{
	private GameObject mapEffect;

	public CSGuildWorldScene()
	{
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		// CSGuildSilverScene reads these two values on entry, so they stay zero until a new choice
		// is made.
		TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID = 0L;
		TSingleton<CSGuildBattleCastleManager>.Instance.SelectResourceType = 0L;
		TSingleton<UIPrefabManager>.Instance.UIOpen("g38_1", true, false);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g38_1", "g38_1_3_1_1_Grid", 0L);
		GameObject uIControlObject = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g38_1", "g38_1_4_Effect");
		if (uIControlObject)
		{
			mapEffect = TSingleton<CSEffectManager>.Instance.OnPlay("External/Effect/Background/MapCloud/MapCloudMain", Vector3.zero, uIControlObject.transform);
			mapEffect.transform.localScale = Vector3.one;
		}
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}

	public override void Exit()
	{
		GameObject gameObject = mapEffect;
		if (gameObject)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		TSingleton<UIPrefabManager>.Instance.UIDelete("g38_1");
		base.Exit();
	}
}
