/*
 * Sets up the guild battle scene. On entry it instantiates a 3D map prefab, opens the g38_3 UI and
 * builds objects for the red and blue teams of the player's current dungeon. It then starts a
 * coroutine that refreshes both teams' objects once per second. Exit deletes the two g38 UIs,
 * stops that coroutine and calls Reset, which releases sprites and character objects. When the
 * scene manager switches scenes, it calls Reset and then Exit on the outgoing scene.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections;
using UnityEngine;

public class CSGuildBattleScene : BaseScene
{
	public CSGuildBattleScene()
	{
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		GameObject gameObject = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/GuildAgit/GuildBattleMap01");
		// A missing map is only logged, and only in debug builds; setup continues without it.
		if (gameObject == null && CSUtils.IsDebug())
		{
			Debug.Log("BackgroundBG is null");
		}
		TSingleton<UIPrefabManager>.Instance.UIOpen("g38_3", true, false);
		long varValue = GlobalInfo.Instance.GetVarValue(12202L);
		Dungeon dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
		// Team objects are built only when the current dungeon ID resolves. The coroutine below
		// starts either way, and it ends on its first tick if the dungeon is gone.
		if (dungeon != null)
		{
			DUNGEON_TYPE mode = dungeon.GetMode();
			DunTeam dunTeam = dungeon.GetDunTeam(DungeonTeamType.DungeonTeam_Red);
			dunTeam.MakeDungeonTeamObject(mode);
			DunTeam dunTeam2 = dungeon.GetDunTeam(DungeonTeamType.DungeonTeam_Blue);
			dunTeam2.MakeDungeonTeamObject(mode);
		}
		// Started by name so that Exit can stop it with the same string.
		base.StartCoroutine("OnUpdateObjectCoroutine");
		// IsRewardAct is a one-shot flag. The s5_1 UI is opened and initialised once, then the
		// flag is cleared so that entering the scene again does not reopen it.
		if (DungeonManager.Instance.IsRewardAct)
		{
			CSS5_1 csS51 = (CSS5_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s5_1", true, false);
			csS51.InitUI();
			DungeonManager.Instance.IsRewardAct = false;
		}
	}

	public override void Reset()
	{
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
		CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
		CSCharacterObjectInfoManager.Instance.SelectObectID = 0L;
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g1_15");
	}

	protected override void InitCamera()
	{
		base.InitCamera();
		GameObject gameObject = GameObject.FindWithTag("MainCamera");
		if (gameObject != null)
		{
			CSInputCamera component = gameObject.GetComponent<CSInputCamera>();
			TSingleton<CSCameraManager>.Instance.SetInputCamera(component);
			TSingleton<CSCameraManager>.Instance.Set_3DImage();
		}
	}

	public override void Exit()
	{
		base.Exit();
		TSingleton<UIPrefabManager>.Instance.UIDelete("g38_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g38_12");
		base.StopCoroutine("OnUpdateObjectCoroutine");
		Reset();
		// The scene manager sets eCurrentScene to the destination before calling Exit. So castle
		// and dungeon state is cleared only when leaving for GUILDWORLD.
		if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.GUILDWORLD)
		{
			GuildManager.Instance.CurCastleAgitID = 0L;
			DungeonManager.Instance.Reset();
		}
		TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
		TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}

	private IEnumerator OnUpdateObjectCoroutine()
	{
		// Runs until the dungeon disappears or Exit stops it. The first refresh happens one second
		// after entry, and a missing team is skipped.
		while (true)
		{
			yield return new WaitForSeconds(1f);
			Dungeon cur_Dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
			if (cur_Dungeon == null)
			{
				yield break;
			}
			DUNGEON_TYPE cur_DungeonMode = cur_Dungeon.GetMode();
			DunTeam cur_DunTeam = cur_Dungeon.GetDunTeam(DungeonTeamType.DungeonTeam_Red);
			if (cur_DunTeam != null)
			{
				cur_DunTeam.Update_TeamOjbect(cur_DungeonMode);
			}
			DunTeam cur_PDunEnemyTeam = cur_Dungeon.GetDunTeam(DungeonTeamType.DungeonTeam_Blue);
			if (cur_PDunEnemyTeam != null)
			{
				cur_PDunEnemyTeam.Update_TeamOjbect(cur_DungeonMode);
			}
		}
	}
}
