/*
 * Runs the private dungeon view. Enter instantiates the dungeon map prefab and, for a normal
 * dungeon, swaps in the g22_3 UI. It then builds the blue team's objects, starts a coroutine that
 * opens the result UI once a clear time is set, and ends the loading view after one second. Reset
 * stops OnCreateCharactersCoroutine by name, clears sprites and character objects, and detaches
 * the cameras. Exit deletes the dungeon UIs and destroys the map.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using System.Collections;
using UnityEngine;

public class DungeonScene : BaseScene
{
	private float m_UpdateTime = 1f;

	private GameObject m_DungoenMap;

	public DungeonScene()
	{
	}

	public override void Caching()
	{
		base.Caching();
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		if (CSUtils.IsDebug())
		{
			Debug.Log("Enter DungeonScene");
		}
		this.OnCreateDungoenMap();
		this.OnCreateCharacters();
		// LeanTween's delayed call ends the loading view one second after entry. The LOBBY check
		// reads ePrevScene, which the scene manager sets before Enter.
		LeanTween.delayedCall(1f, new Action(() => {
			TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
			if (TSingleton<CSSceneManager>.Instance.ePrevScene == eGameScene.LOBBY)
			{
				TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI2/UI_CitySelect_Fortress_01", false);
			}
		}));
	}

	protected override void InitCamera()
	{
		base.InitCamera();
	}

	public override void Exit()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g1_12");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g22_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g22_4");
		if (this.m_DungoenMap != null)
		{
			UnityEngine.Object.DestroyImmediate(this.m_DungoenMap);
		}
		base.Exit();
	}

	public override void Reset()
	{
		base.StopCoroutine("OnCreateCharactersCoroutine");
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
		CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
		CSCharacterObjectInfoManager.Instance.SelectObectID = 0L;
		CSCharacterObjectInfoManager.Instance.Reset();
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("g1_15");
		// Reset runs during the switch after eCurrentScene already names the destination, so agit
		// and dungeon state is cleared only when leaving for LOBBY.
		if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY)
		{
			GuildManager.Instance.CurAgitID = 0L;
			DungeonManager.Instance.Reset();
		}
		TSingleton<CSCameraManager>.Instance.SetMainCamera(null);
		TSingleton<CSCameraManager>.Instance.SetInputCamera(null);
	}

	private void OnCreateDungoenMap()
	{
		// Destroys any earlier map first, so entering again leaves only one map.
		if (this.m_DungoenMap != null)
		{
			UnityEngine.Object.DestroyImmediate(this.m_DungoenMap);
		}
		this.m_DungoenMap = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3DMap_ForScenes/PrivateDungeon/PrivateDungoenMap01");
	}

	private void OnCreateCharacters()
	{
		Dungeon dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
		if (dungeon != null)
		{
			DUNGEON_TYPE mode = dungeon.GetMode();
			// Only NORMAL_DUNGEON swaps g22_1 and g22_2 for g22_3. Any other mode only logs in
			// debug builds, and the result wait and team build still run.
			if (mode == DUNGEON_TYPE.NORMAL_DUNGEON)
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete("g22_1");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g22_2");
				TSingleton<UIPrefabManager>.Instance.UIOpen("g22_3", true, false);
			}
			else if (CSUtils.IsDebug())
			{
				Debug.LogError("Can Not Found DUNGEON_TYPE : " + mode);
			}
			base.StartCoroutine(this.OpenDungeonResult());
			DunTeam dunTeam = dungeon.GetDunTeam(DungeonTeamType.DungeonTeam_Blue);
			dunTeam.MakeDungeonTeamObject(mode);
		}
	}

	private IEnumerator OpenDungeonResult()
	{
		// Polls every half second until the clear time is positive; zero or below counts as not
		// cleared yet.
		while (LanvoTra.PlayerData.GuildManager.Instance.PDunClearTime <= 0L)
		{
			yield return new WaitForSeconds(0.5f);
		}
		TSingleton<UIPrefabManager>.Instance.UIOpen("g22_4", true, false);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g22_4", "g22_4_1_2_List", 0L);
	}

	private IEnumerator OnCreateCharactersCoroutine()
	{
		while (true)
		{
			// Waits m_UpdateTime, one second, between refreshes of the blue team.
			yield return new WaitForSeconds(this.m_UpdateTime);
			Dungeon cur_Dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
			if (cur_Dungeon != null)
			{
				DUNGEON_TYPE cur_DungeonMode = cur_Dungeon.GetMode();
				DunTeam cur_DunTeam = cur_Dungeon.GetDunTeam(DungeonTeamType.DungeonTeam_Blue);
				cur_DunTeam.Update_TeamOjbect(cur_DungeonMode);
			}
		}
	}
}
