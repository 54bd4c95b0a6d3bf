/*
 * Sets up and tears down the battle scene on top of the base scene lifecycle. Enter calls the base
 * Enter, which runs the overridden InitCamera, and then configures battle speed, background, music
 * and cameras. Exit clears battle state before the base teardown. Reset destroys battle objects,
 * particles, sprites and battle UI without leaving the scene, and UpdateScene runs Reset and then
 * Enter to rebuild the battle in place.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;


//==============================================================================================
public class BattleScene : BaseScene
{

	//==========================================================================================
	public override void Caching()
	{
		base.Caching();
	}

	//==========================================================================================
	protected override void Register()
	{
	}
	//==========================================================================================
	public override void Enter()
	{
		// This runs the InitCamera override below, so the main and input cameras are set before
		// the battle settings.
		base.Enter();

		InitBattleSettings();

		CSChatManager.Instance.Set_Active_ChatUI(false);

		CSBattleObjectMgr.Instance.OnPrepareBattle();
		CSBattleController.Instance.OnBattleSceneLoaded();

		// The loading-complete message is sent only when the battle is entered straight from the
		// login scene.
		if (TSingleton<CSSceneManager>.Instance.ePrevScene == eGameScene.LOGIN)
		{
			CSGameConnector.Instance.SendClientLoadingComplete();// 맵포지션 데이터 받고, 서버로 전투 시작을 알림
		}
	}
	//=============================================================
	protected override void InitCamera()
	{
		// The base call sets the main camera first, then the same tagged object also supplies the
		// input camera component.
		base.InitCamera();

		GameObject findCam = GameObject.FindWithTag("MainCamera");
		if (findCam != null)
		{
			CSInputCamera InputCameraComponent = findCam.GetComponent<CSInputCamera>();
			TSingleton<CSCameraManager>.Instance.SetInputCamera(InputCameraComponent);
			TSingleton<CSCameraManager>.Instance.Set_3DImage();// findCam의 디자인 타입 사용중
		}
	}

	private void InitBattleSettings()
	{
		TSingleton<SpritePositionInfoMgr>.Instance.Init();
		// Tutorial troops (positions 10001 and 10002) always start at speed X1, and stored state 1
		// is written back for later battles.
		if (TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
		{
			PlayerPrefsInfo.Instance.SetBattleSpeedState(1);//최초 X1(2올림)으로 시작
			CSBattleObjectMgr.Instance.SetBattleSpeed(CSBattleObjectMgr.BATTLE_SPEED.X1);
		}
		else
		{
			int battleSpeedState = PlayerPrefsInfo.Instance.GetBattleSpeedState();
			// The stored integer is cast directly to the enum, so it must hold a valid
			// BATTLE_SPEED value.
			CSBattleObjectMgr.Instance.SetBattleSpeed((CSBattleObjectMgr.BATTLE_SPEED)battleSpeedState);
		}

		// The battle map is created before its camera is requested below, so the map camera can
		// exist by then.
		InitBG();
		InitBGM();

		Camera findBattleMapBGCam = TSingleton<CSBattleBGManager>.Instance.GetBattleMapCamera();
		if (findBattleMapBGCam != null)
		{
			TSingleton<CSCameraManager>.Instance.SetCamera3D(findBattleMapBGCam);
			if (CSUtils.IsDebug())
			{
				Debug.LogFormat("<color={0}>Camera Setting Complete : {1}</color>", Colors.silver, findBattleMapBGCam.gameObject);
			}
		}

		BattleViewForDesign.Instance.Init_CameraForBattleStartPosition();
		TSingleton<CSBattleLogManager>.Instance.Init();// 전투로그 관리자 시작 준비
	}
	private void InitBG()
	{
		TSingleton<CSBattleBGManager>.Instance.OnCreateBattleMap();
	}
	private void InitBGM()
	{
		BattleDetailType battleDetailType = CSBattleObjectMgr.Instance.GetBattleDetailType();

		// Each battle detail type maps to one background track: PVE, the nation war types, and
		// bird taming or coma each have their own, and all other types use the default track.
		if (battleDetailType == BattleDetailType.PVE)
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M03");
		}
		else if (battleDetailType == BattleDetailType.NATION_WAR ||
			battleDetailType == BattleDetailType.NATION_WAR_QUEST ||
			battleDetailType == BattleDetailType.NATION_WAR_SPECIAL)
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M12");
		}
		else if (battleDetailType == BattleDetailType.BIRD_TAMING ||
			battleDetailType == BattleDetailType.COMA)
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M05");
		}
		else
		{
			TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M02");
		}
	}

	public override void Exit()
	{
		// Player and controller state is reset before base.Exit wipes the shared UI and unloads
		// assets.
		CSPlayer.Instance.ResetOtherAINationInfoInMyNation();

		CSBattleController.Instance.OnReset();
		base.Exit();
	}

	/// <summary>
	/// Ends the battle and removes its objects, particles, sprites and battle windows, but leaves
	/// the scene loaded so that Enter can rebuild it.
	/// </summary>
	public override void Reset()
	{
		// 로딩 이펙트 준비
		TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);

		// 전투 종료 처리
		CSBattleController.Instance.OnBattleEnd();
		CSBattleObjectMgr.Instance.Reset();
		// 전투 씬파티클 삭제
		TSingleton<CSParticleManager>.Instance.RemoveAllParticle();

		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
		CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();

		// 전투화면, 전투로그화면
		TSingleton<UIPrefabManager>.Instance.UIDelete(CSBattleUIUpdator.BattlePrefabName);
		TSingleton<UIPrefabManager>.Instance.UIDelete("g5_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g27_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g6_1");

		// 이벤트창 관련, 비행석 갯수창
		TSingleton<UIPrefabManager>.Instance.UIDelete("g1_14");

		// 마을장식 종료 처리
		if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.LOBBY)
		{
			// This cleanup runs only when the current scene is the lobby: it sets the agit ID to 0
			// and resets the dungeon manager.
			GuildManager.Instance.CurAgitID = 0;
			DungeonManager.Instance.Reset();
		}


		// 전투로그 관리자 정리
		TSingleton<CSBattleLogManager>.Instance.Reset();
		TSingleton<CS2DAssetManager>.Instance.DestroyClones("s6_1");
	}

	//==========================================================================================
	/// <summary>
	/// 배틀 씬 에서 씬 리셋하는 함수
	/// </summary>
	public override void UpdateScene()
	{
		// Reset must run before Enter, so the old battle objects and UI are gone before new ones
		// are created.
		Reset();
		Enter();
	}
}
