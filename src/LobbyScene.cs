/*
 * Lobby scene lifecycle. Enter opens the base UI plus one panel chosen by the current sub-scene,
 * then requests guild info, starts quest timing, attaches chat and clears the title-scene flag,
 * with extra steps when arriving from login or a dungeon. Exit removes alarms, tears down lobby
 * panels and the season, then calls base.Exit; Reset only resets guild info.
 */
using System;
using System.Collections;
using UnityEngine;
using LanvoTra.PlayerData;

public class LobbyScene : BaseScene
{
	public LobbyScene()
	{
	}

	public override void Caching()
	{
		// No asset work is done here, so the flag is set synchronously.
		this.m_IsCachingDone = true;
	}

	protected override void Register()
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.OnStartGameContents();
	}

	private IEnumerator OnLoadLobby()
	{
		// WaitWhile re-checks OnOpenSeason each frame and resumes once it returns false; a fixed
		// one-second pause follows.
		yield return new WaitWhile(new Func<bool>(TSingleton<CSSeasonManager>.Instance.OnOpenSeason));
		yield return new WaitForSeconds(1f);
		yield break;
	}

	private void TurnOffSeasonEffect()
	{
		CSBattleObjectMgr.Instance.ShowSeasonEffectOnCity(0L);
	}

	protected override void InitCamera()
	{
		base.InitCamera();
	}

	public override void Exit()
	{
		// Alarms and lobby panels are removed before the season is destroyed and before base.Exit
		// runs.
		TSingleton<CSAlarmManager>.Instance.OnRemoveAlarms();
		this.OnCloseUI();
		TSingleton<CSSeasonManager>.Instance.OnDestroySeason();
		base.Exit();
	}

	private void OnStartGameContents()
	{
		// UI is opened before any request is sent or chat is attached.
		this.OnOpenUI();
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("LobbyEnter: " + CSPlayer.Instance.GetMyAID());
		}
		GuildManager.Instance.OnRequestGuildInfo();
		TSingleton<CSTimeManager>.Instance.Init_Time_Quest();
		CSChatManager.Instance.Set_ChatController();
		TSingleton<CSGameUpdator>.Instance.IsTitleScene = false;
		// Only a return from login sends the loading-complete notice and re-checks quest dialogs
		// for a reconnect; a return from a dungeon instead refreshes the private dungeon list, and
		// other previous scenes do neither.
		if (TSingleton<CSSceneManager>.Instance.ePrevScene == eGameScene.LOGIN)
		{
			CSGameConnector.Instance.SendClientLoadingComplete();
			TSingleton<QuestDialogManager>.Instance.CheckQuestDialogOnReConnecting();
		}
		if (TSingleton<CSSceneManager>.Instance.ePrevScene == eGameScene.DUNGEON)
		{
			DungeonManager.Instance.RequestPrivateDunAllInfoList();
		}
	}

	private void OnOpenUI()
	{
		// The base UI always opens, even when the sub-scene type is unknown.
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Base();
		GameSceneSub subSceneType = TSingleton<CSSceneManager>.Instance._SubSceneType;
		switch (subSceneType)
		{
			case GameSceneSub.GSS_Lobby_City:
				TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Lobby();
				break;
			case GameSceneSub.GSS_Lobby_WorldMap:
				TSingleton<CSOpenUIManager>.Instance.OnOpenUI_WorldMap();
				break;
			case GameSceneSub.GSS_Lobby_Squard_Curr_Win:
				TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squard_Curr_Win();
				break;
			case GameSceneSub.GSS_Lobby_Squard_Next_Win:
				TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squard_Next_Win();
				break;
			case GameSceneSub.GSS_Lobby_Squard_Curr_Lose:
				TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squard_Curr_Lose();
				break;
			case GameSceneSub.GSS_Lobby_Squard_Prev_Lose:
				TSingleton<CSOpenUIManager>.Instance.OnOpenUI_Squard_Prev_Lose();
				break;
			default:
				// Battle-result sub-scenes fall through to this inner switch; a value matching
				// neither switch opens nothing beyond the base UI and logs an error only in debug
				// builds.
				switch (subSceneType)
				{
					case GameSceneSub.GSS_BATTLE_LOSE_SHOP:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_SHOP();
						break;
					case GameSceneSub.GSS_BATTLE_LOSE_INVENTORY:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_INVENTORY();
						break;
					case GameSceneSub.GSS_BATTLE_LOSE_NORMAL_COMMANDER:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_NORMAL_COMMANDER();
						break;
					case GameSceneSub.GSS_BATTLE_LOSE_COMBAT_COMMANDER:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_COMBAT_COMMANDER();
						break;
					case GameSceneSub.GSS_BATTLE_LOSE_SPECIAL_COMMANDER:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_SPECIAL_COMMANDER();
						break;
					case GameSceneSub.GSS_BATTLE_LOSE_PROPERTY:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_LOSE_PROPERTY();
						break;
					case GameSceneSub.GSS_BATTLE_END_DUEL:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_DUEL();
						break;
					case GameSceneSub.GSS_BATTLE_END_DAILYDUNGEON:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_DAILYDUNGEON();
						break;
					case GameSceneSub.GSS_BATTLE_END_FREEWAR:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_FREEWAR();
						break;
					case GameSceneSub.GSS_BATTLE_END_PDUNGEON:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_PDUNGEON();
						break;
					case GameSceneSub.GSS_BATTLE_END_MANTOMAN:
						TSingleton<CSOpenUIManager>.Instance.OnOpenUI_BATTLE_END_MANTOMAN();
						break;
					default:
						if (CSUtils.IsDebug())
						{
							UnityEngine.Debug.LogError("Can Not Found GameSceneSub : " + subSceneType);
						}
						break;
				}
				break;
		}
	}

	private void OnCloseUI()
	{
		// The g2 group is deleted outright, while g10_1 and g10_4 are only closed.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_1");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_2");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_3");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_4");
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_5");
		TSingleton<UIPrefabManager>.Instance.UIClose("g10_1");
		TSingleton<UIPrefabManager>.Instance.UIClose("g10_4");
		// g10_5 and g4_1 are reset only while active, and the g10_5 manager is null-checked first.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5"))
		{
			UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
			if (uiManager != null)
			{
				uiManager.Reset();
			}
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIReset("g4_1");
		}
		// The g23 panels are deleted only when the player has joined free war.
		if (CSPlayer.Instance.IsFreeWarJoin())
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g23_1");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g23_2");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g23_3");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g23_5");
		}
	}

	public override void Reset()
	{
		// Only guild info is reset; UI and season state are left to Exit.
		GuildManager.Instance.OnResetGuildInfo();
	}
}
