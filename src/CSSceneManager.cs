/*
 * Owns one BaseScene component per registered eGameScene value and drives switches between them.
 * Awake keeps a single instance alive across Unity scene loads and registers the scenes.
 * ChangeScene maps the enum to a Unity scene name. ChageSceneCoroutine then shows a loading view,
 * loads that scene asynchronously and wires up the cameras. After that it runs
 * SceneProcessingCoroutine, which records the previous and current scene, calls Reset and Exit on
 * the old scene, waits for the new one to finish caching and calls its Enter. For GM players it
 * also draws an IMGUI debug panel for game speed, pausing and a few test commands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CSSceneManager : TSingleton<CSSceneManager>
{
	private eGameScene _eCurrScene;

	private eGameScene _ePrevScene;

	private GameSceneSub m_SubSceneType;

	/// <summary>
	/// Keyed by scene enum and filled in RegisterScene; Add rejects a duplicate key.
	/// </summary>
	private Dictionary<eGameScene, BaseScene> sceneList = new Dictionary<eGameScene, BaseScene>();

	/// <summary>
	/// Toggled by ScrollLock or F1 in Update; when false, OnGUI draws none of the GM panel.
	/// </summary>
	public bool guiActive = true;

	/// <summary>
	/// Toggled by the OnOff button. It hides only the speed and test buttons, not the OnOff button
	/// itself or the test ID label.
	/// </summary>
	private bool isShowSystemMenuForDebug = true;

	public eGameScene eCurrentScene
	{
		get
		{
			return this._eCurrScene;
		}
	}

	public eGameScene ePrevScene
	{
		get
		{
			return this._ePrevScene;
		}
	}

	/// <summary>
	/// Apart from this public setter, the two-argument ChangeScene stores the sub type just before
	/// switching.
	/// </summary>
	public GameSceneSub _SubSceneType
	{
		get
		{
			return this.m_SubSceneType;
		}
		set
		{
			this.m_SubSceneType = value;
		}
	}

	public CSSceneManager()
	{
	}

	protected override void Awake()
	{
		// The count includes this object, so a value above one means another manager already
		// exists. In that case this duplicate destroys its own GameObject and skips registration.
		if (UnityEngine.Object.FindObjectsOfType<CSSceneManager>().Length > 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		this.RegisterScene();
	}

	/// <summary>
	/// Scenes are looked up by enum, so registration order does not affect lookup; each enum value
	/// can be registered only once.
	/// </summary>
	public void RegisterScene()
	{
		this.Add<IntroScene>(eGameScene.INTRO);
		this.Add<DownloadScene>(eGameScene.DOWNLOAD);
		this.Add<LoginScene>(eGameScene.LOGIN);
		this.Add<LobbyScene>(eGameScene.LOBBY);
		this.Add<WorldMapScene>(eGameScene.WORLDMAP);
		this.Add<BattleScene>(eGameScene.BATTLE);
		this.Add<GuildAreaScene>(eGameScene.GUILDAREA);
		this.Add<CSGuildBattleScene>(eGameScene.GUILDBATTLE);
		this.Add<CSGuildSilverScene>(eGameScene.GUILDSILVER);
		this.Add<CSGuildWorldScene>(eGameScene.GUILDWORLD);
		this.Add<GuildWarScene>(eGameScene.GUILDWAR);
		this.Add<GuildChaosScene>(eGameScene.GUILDCHAOS);
		this.Add<DungeonScene>(eGameScene.DUNGEON);
		this.Add<JewelNationScene>(eGameScene.JEWELNATION);
		this.Add<JewelDungeonScene>(eGameScene.JEWELDUNGEON);
		this.Add<TempScene>(eGameScene.TEMP);
	}

	public void GameBeginning()
	{
		// Skips ChangeScene, so no Unity scene is loaded and no loading view is shown. It only
		// exits whatever _eCurrScene holds and enters INTRO.
		base.StartCoroutine(this.SceneProcessingCoroutine(this._eCurrScene, eGameScene.INTRO));
	}

	/// <summary>
	/// T must derive from BaseScene for Init to run on the result; the constraint itself only
	/// requires Component.
	/// </summary>
	public void Add<T>(eGameScene a_Scene)
	where T : Component
	{
		if (this.sceneList.ContainsKey(a_Scene))
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Already Exist Scene");
			}
			return;
		}
		BaseScene baseScene = UtilHelper.AddScript<T>(base.transform) as BaseScene;
		// Init runs once, at registration, before the scene is ever cached or entered.
		baseScene.Init();
		this.sceneList.Add(a_Scene, baseScene);
	}

	/// <summary>
	/// Returns null for an unregistered scene instead of throwing.
	/// </summary>
	public BaseScene GetScene(eGameScene a_Scene)
	{
		BaseScene item = null;
		if (this.sceneList.ContainsKey(a_Scene))
		{
			item = this.sceneList[a_Scene];
		}
		return item;
	}

	/// <summary>
	/// A request for an unregistered scene is ignored without any log.
	/// </summary>
	public void ChangeScene(eGameScene a_Scene)
	{
		if (this.sceneList.ContainsKey(a_Scene))
		{
			this.ChangeSceneState(a_Scene);
		}
	}

	public void UpdateScene(eGameScene a_Scene)
	{
		base.StartCoroutine(this.UpdateSceneCoroutine(a_Scene));
	}

	/// <summary>
	/// The scene's UpdateScene runs in the coroutine's first step, and the trailing yield only ends
	/// the coroutine one frame later.
	/// </summary>
	private IEnumerator UpdateSceneCoroutine(eGameScene a_Scene)
	{
		if (this.sceneList.ContainsKey(a_Scene))
		{
			this.sceneList[a_Scene].UpdateScene();
		}
		yield return null;
	}

	public void ChangeScene(eGameScene a_SceneType, GameSceneSub a_SceneSubType)
	{
		this.m_SubSceneType = a_SceneSubType;
		this.ChangeScene(a_SceneType);
	}

	private void ChangeSceneState(eGameScene scene)
	{
		// Some values get an empty name: INTRO, DOWNLOAD, WORLDMAP, TEMP and any value not listed.
		// For these, ChageSceneCoroutine skips the Unity scene load and switches only the
		// BaseScene.
		string empty = string.Empty;
		switch (scene)
		{
			case eGameScene.INTRO:
			{
				empty = string.Empty;
				break;
			}
			case eGameScene.DOWNLOAD:
			{
				empty = string.Empty;
				break;
			}
			case eGameScene.LOGIN:
			{
				empty = "SCN_Login";
				break;
			}
			case eGameScene.LOBBY:
			{
				empty = "SCN_Lobby";
				break;
			}
			case eGameScene.BATTLE:
			{
				empty = this.GetBattleSceneName();
				break;
			}
			case eGameScene.GUILDAREA:
			{
				empty = "SCN_GuildAREA";
				break;
			}
			case eGameScene.GUILDWAR:
			{
				empty = "SCN_GuildWar";
				break;
			}
			case eGameScene.GUILDBATTLE:
			{
				empty = "SCN_GuildBattle";
				break;
			}
			case eGameScene.GUILDSILVER:
			{
				empty = "SCN_GuildSilver";
				break;
			}
			case eGameScene.GUILDWORLD:
			{
				empty = "SCN_GuildWorld";
				break;
			}
			case eGameScene.GUILDCHAOS:
			{
				empty = "SCN_GuildChaos";
				break;
			}
			case eGameScene.WORLDMAP:
			{
				empty = string.Empty;
				break;
			}
			case eGameScene.DUNGEON:
			{
				empty = "SCN_Dungeon";
				break;
			}
			case eGameScene.JEWELNATION:
			{
				empty = "SCN_JewelNation";
				break;
			}
			case eGameScene.JEWELDUNGEON:
			{
				empty = "SCN_JewelDungeon";
				break;
			}
			case eGameScene.TEMP:
			{
				empty = string.Empty;
				break;
			}
		}
		base.StartCoroutine(this.ChageSceneCoroutine(scene, empty));
	}

	public string GetBattleSceneName()
	{
		return "SCN_Battle";
	}

	private IEnumerator ChageSceneCoroutine(eGameScene a_Scene, string a_SceneName)
	{
		// The loading view is skipped for TEMP and for the INTRO-to-LOGIN switch; every other
		// switch shows it and blocks input. For example, LOBBY to DUNGEON shows it, but INTRO to
		// LOGIN does not.
		bool isLoadingEffect = false;
		if (a_Scene == eGameScene.TEMP)
		{
			isLoadingEffect = false;
		}
		else if (this._eCurrScene != eGameScene.INTRO || a_Scene != eGameScene.LOGIN)
		{
			isLoadingEffect = true;
		}
		else
		{
			isLoadingEffect = false;
		}
		if (isLoadingEffect)
		{
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);
			// Gives the loading view a moment to appear before the load starts.
			yield return new WaitForSeconds(0.1f);
		}
		string SceneName = a_SceneName;
		if (!string.IsNullOrEmpty(SceneName))
		{
			AsyncOperation async = SceneManager.LoadSceneAsync(a_SceneName);
			// Activation is held back until progress is full. Unity reports progress up to 0.9
			// while activation is pending, so dividing by 0.9 maps that to 100%; for example, 0.45
			// shows as 50%.
			async.allowSceneActivation = false;
			while (!async.isDone)
			{
				float progress = Mathf.Clamp01(async.progress / 0.9f);
				float value = progress * 100f;
				if (CSUtils.IsDebug())
				{
					Debug.Log("Scene Loading Progress : " + value + "%");
				}
				if (value >= 100f)
				{
					async.allowSceneActivation = true;
				}
				yield return null;
			}
		}
		// Runs after the new Unity scene is active, so the tagged main camera and the cameras
		// found belong to the loaded scene or persist across loads.
		GameObject cameraGO = GameObject.FindWithTag("MainCamera");
		if (cameraGO != null)
		{
			Camera component = cameraGO.GetComponent<Camera>();
			TSingleton<CSCameraManager>.Instance.SetMainCamera(component);
		}
		Camera[] cameras = UnityEngine.Object.FindObjectsOfType<Camera>();
		foreach (Camera cs in cameras)
		{
			TSingleton<CSCameraManager>.Instance.SetResolutionCamera(cs);
		}
		// Passes the old _eCurrScene, so the BaseScene switch happens only after the Unity scene
		// has loaded.
		yield return base.StartCoroutine(this.SceneProcessingCoroutine(this._eCurrScene, a_Scene));
		// Switches into BATTLE never end the loading view or lift the input block in this
		// coroutine.
		if (a_Scene != eGameScene.BATTLE)
		{
			if (isLoadingEffect)
			{
				yield return new WaitForSeconds(0.3f);
				TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
		}
	}

	private IEnumerator SceneProcessingCoroutine(eGameScene a_PrevScene, eGameScene a_CurrScene)
	{
		// Both branches run the same steps. A request for the same scene only adds a debug error
		// log, then resets, exits and re-enters that scene.
		if (a_PrevScene == a_CurrScene)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Request Load Same Scene " + a_CurrScene.ToString());
			}
			// The fields are updated before Exit, so an exiting scene already sees the destination
			// in eCurrentScene.
			this._ePrevScene = a_PrevScene;
			this._eCurrScene = a_CurrScene;
			if (this.sceneList.ContainsKey(this._ePrevScene))
			{
				this.sceneList[this._ePrevScene].Reset();
				this.sceneList[this._ePrevScene].Exit();
			}
			// One frame passes between the old scene's Exit and the new scene's Caching.
			yield return null;
			if (this.sceneList.ContainsKey(this._eCurrScene))
			{
				this.sceneList[this._eCurrScene].Caching();
				// Polls every frame until the scene sets m_IsCachingDone; Enter is not called
				// while it stays false.
				while (!this.sceneList[this._eCurrScene].m_IsCachingDone)
				{
					yield return null;
				}
				this.sceneList[this._eCurrScene].Enter();
			}
		}
		else
		{
			this._ePrevScene = a_PrevScene;
			this._eCurrScene = a_CurrScene;
			if (this.sceneList.ContainsKey(this._ePrevScene))
			{
				this.sceneList[this._ePrevScene].Reset();
				this.sceneList[this._ePrevScene].Exit();
			}
			yield return null;
			if (this.sceneList.ContainsKey(this._eCurrScene))
			{
				this.sceneList[this._eCurrScene].Caching();
				while (!this.sceneList[this._eCurrScene].m_IsCachingDone)
				{
					yield return null;
				}
				this.sceneList[this._eCurrScene].Enter();
			}
		}
	}

	/// <summary>
	/// Resets and exits both the previous and the current scene; when the two are the same, that
	/// scene gets both calls twice.
	/// </summary>
	public void ReleaseScene()
	{
		if (this.sceneList.ContainsKey(this._ePrevScene))
		{
			this.sceneList[this._ePrevScene].Reset();
			this.sceneList[this._ePrevScene].Exit();
		}
		if (this.sceneList.ContainsKey(this._eCurrScene))
		{
			this.sceneList[this._eCurrScene].Reset();
			this.sceneList[this._eCurrScene].Exit();
		}
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.ScrollLock) || Input.GetKeyDown(KeyCode.F1))
		{
			this.guiActive = !this.guiActive;
		}
	}

	private void OnGUI()
	{
		// The whole panel requires a GM player and guiActive.
		bool flag = CSPlayer.Instance.IsGM();
		if (flag && this.guiActive)
		{
			Vector2 uIScreen = TSingleton<CSUtilManager>.Instance.GetUIScreen();
			// Rects are laid out in UI reference units and scaled by screen size over UI screen
			// size. For example, a 1280-wide reference on a 2560-wide screen doubles every x and
			// width.
			Vector2 single = new Vector2(Screen.width / uIScreen.x, Screen.height / uIScreen.y);
			if (GUI.Button(new Rect(40f * single.x, 10f * single.y, 50f * single.x, 20f * single.y), "OnOff"))
			{
				this.isShowSystemMenuForDebug = !this.isShowSystemMenuForDebug;
			}
			if (this.isShowSystemMenuForDebug)
			{
				// In the else-if chain, the first clicked button acts and the buttons after it are
				// not drawn in that pass.
				if (GUI.Button(new Rect(110f * single.x, 10f * single.y, 40f * single.x, 20f * single.y), "<<"))
				{
					float item = TSingleton<CSUtilManager>.Instance.GetCurrGameSpeed();
					// Speed changes in 0.1 steps. Lowering happens only while the speed is above
					// 0.1, and raising only while it is below 2.
					if (item > 0.1f)
					{
						TSingleton<CSUtilManager>.Instance.SetGameSpeed(item - 0.1f);
					}
				}
				else if (GUI.Button(new Rect(160f * single.x, 10f * single.y, 40f * single.x, 20f * single.y), ">>"))
				{
					float single1 = TSingleton<CSUtilManager>.Instance.GetCurrGameSpeed();
					if (single1 < 2f)
					{
						TSingleton<CSUtilManager>.Instance.SetGameSpeed(single1 + 0.1f);
					}
				}
				else if (GUI.Button(new Rect(210f * single.x, 10f * single.y, 60f * single.x, 20f * single.y), "Default"))
				{
					// Default writes Time.timeScale directly instead of going through
					// SetGameSpeed.
					Time.timeScale = 1f;
				}
				else if (GUI.Button(new Rect(110f * single.x, 40f * single.y, 40f * single.x, 20f * single.y), "Min"))
				{
					TSingleton<CSUtilManager>.Instance.SetGameSpeed(0.1f);
				}
				else if (GUI.Button(new Rect(160f * single.x, 40f * single.y, 40f * single.x, 20f * single.y), "Max"))
				{
					TSingleton<CSUtilManager>.Instance.SetGameSpeed(2f);
				}
				else if (GUI.Button(new Rect(110f * single.x, 70f * single.y, 40f * single.x, 20f * single.y), "Win"))
				{
					CSChatManager.Instance.Request_Chat("/lua win");
				}
				else if (GUI.Button(new Rect(110f * single.x, 100f * single.y, 40f * single.x, 20f * single.y), "Lose"))
				{
					CSChatManager.Instance.Request_Chat("/lua lose");
				}
				else if (GUI.Button(new Rect(160f * single.x, 70f * single.y, 100f * single.x, 20f * single.y), "Win UI"))
				{
					CSG6_1 cSG61 = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen("g6_1", 10, 2, false);
					if (cSG61 != null)
					{
						cSG61.TweenTest();
					}
				}
				else if (GUI.Button(new Rect(160f * single.x, 100f * single.y, 100f * single.x, 20f * single.y), "MoveServer"))
				{
					CSPlayer.Instance.ReqChangeGameServer();
				}
				else if (GUI.Button(new Rect(160f * single.x, 130f * single.y, 100f * single.x, 20f * single.y), "Pause/Resume"))
				{
					// Any scale of 1 or more pauses the game; anything lower, such as a slowed
					// 0.5, resumes at exactly 1.
					if (Time.timeScale >= 1f)
					{
						Time.timeScale = 0f;
					}
					else
					{
						Time.timeScale = 1f;
					}
				}
			}
			if (GlobalConfig.Instance.IsAutoLoginTest)
			{
				// Unlike the buttons, this label uses unscaled pixel coordinates.
				GUI.Label(new Rect(150f, 140f, 80f, 40f), GlobalConfig.Instance.GetCurTestID());
			}
		}
	}
}
