/*
 * Drives a post-battle screen: it fills its labels with localized text, wires eight buttons to
 * scene changes into the lobby, and scales its top, center and bottom panels in with LeanTween.
 * InitUIManager runs the setup in order: text handlers, then button handlers, then the opening
 * tween. Last, it clears any repeat-battle state held in CSBattleObjectMgr. For a dungeon battle
 * the tween shows only the top panel, hides the g7_3_4_Buttons group and switches to the dungeon
 * scene on its own.
 */
using UnityEngine;
using System.Collections.Generic;


//------------------------------------------------------------------------
public class CSG7_3 : UIManager2
{
	//==========================================================
	// Property
	//==========================================================

	//==========================================================
	// Unity Function
	//==========================================================
	// Destroy
	protected override void OnDestroy() { Release(); }
	// 컴포넌트 연동
	protected override void InitUIManager()
	{
		// Each entry maps a control name to a handler that returns that control's text. Every
		// handler below ignores its other arguments, sets its result type to StringName and
		// returns one fixed localized string.
		SpecialControlHandler.Add("g7_3_2_1_Title", Onxxx_g7_3_2_1_Title);
		SpecialControlHandler.Add("g7_3_2_2_Desc", Onxxx_g7_3_2_2_Desc);

		SpecialControlHandler.Add("g7_3_3_1_Title", Onxxx_g7_3_3_1_Title);
		SpecialControlHandler.Add("g7_3_3_2_1_2_Name", Onxxx_g7_3_3_2_1_2_Name);
		SpecialControlHandler.Add("g7_3_3_2_2_2_Name", Onxxx_g7_3_3_2_2_2_Name);
		SpecialControlHandler.Add("g7_3_3_2_3_2_Name", Onxxx_g7_3_3_2_3_2_Name);
		SpecialControlHandler.Add("g7_3_3_2_4_2_Name", Onxxx_g7_3_3_2_4_2_Name);

		SpecialControlHandler.Add("g7_3_4_1_2_Name", Onxxx_g7_3_4_1_2_Name);
		SpecialControlHandler.Add("g7_3_4_2_2_Name", Onxxx_g7_3_4_2_2_Name);
		SpecialControlHandler.Add("g7_3_4_3_2_Name", Onxxx_g7_3_4_3_2_Name);
		SpecialControlHandler.Add("g7_3_4_4_2_Name", Onxxx_g7_3_4_4_2_Name);
		InitButtonHandler();

		// Starts the panel animations. For a dungeon battle this also schedules the automatic
		// scene change, so the player needs no button.
		UIOpenTween();

		// 반복진투중 전투에서 졌을때는 밀려난 횟수 정보 초기화.
		if (CSBattleObjectMgr.Instance.IsRepeat)
		{
			// Zeroes the remaining repeat count and drops the repeat flag, so CSBattleObjectMgr no
			// longer reports a repeat run after this screen opens. This is only done when a repeat
			// run was active.
			CSBattleObjectMgr.Instance.RepeatRemain = 0;
			CSBattleObjectMgr.Instance.IsRepeat = false;
		}
	}

	//==========================================================
	// Function
	//==========================================================
	protected void InitButtonHandler()
	{
		// Handlers are named by string, and the compiler does not check these strings against the
		// OnClick methods below. Renaming a method means changing its string here too.
		EventButtonAdder_ParamGameObject("g7_3_3_2_1_Shop", "OnClick_g7_3_3_2_1_Shop");
		EventButtonAdder_ParamGameObject("g7_3_3_2_2_Equip", "OnClick_g7_3_3_2_2_Equip");
		EventButtonAdder_ParamGameObject("g7_3_3_2_3_Champion", "OnClick_g7_3_3_2_3_Champion");
		EventButtonAdder_ParamGameObject("g7_3_3_2_4_Skill", "OnClick_g7_3_3_2_4_Skill");

		EventButtonAdder_ParamGameObject("g7_3_4_1_WorldMap", "OnClick_g7_3_4_1_WorldMap");
		EventButtonAdder_ParamGameObject("g7_3_4_2_Temple", "OnClick_g7_3_4_2_Temple");
		EventButtonAdder_ParamGameObject("g7_3_4_3_Replay", "OnClick_g7_3_4_3_Replay");
		EventButtonAdder_ParamGameObject("g7_3_4_4_Prev", "OnClick_g7_3_4_4_Prev");
	}

	// 상점
	private void OnClick_g7_3_3_2_1_Shop(GameObject a_GO)
	{
		// Posts the SYS_NOT_YET message key instead of changing scene, unlike every other button
		// here.
		MsgSystem2.Instance.OnMessage("SYS_NOT_YET");
	}

	// 장비
	private void OnClick_g7_3_3_2_2_Equip(GameObject a_GO)
	{
		// This button and the next two return to the LOBBY scene with a GSS_BATTLE_LOSE_*
		// sub-scene; only the sub-scene value differs between them.
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_INVENTORY);
	}

	// 장수
	private void OnClick_g7_3_3_2_3_Champion(GameObject a_GO)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_NORMAL_COMMANDER);
	}

	// 스킬
	private void OnClick_g7_3_3_2_4_Skill(GameObject a_GO)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_LOSE_PROPERTY);
	}

	// 월드맵
	private void OnClick_g7_3_4_1_WorldMap(GameObject a_GO)
	{
		// The four lower buttons also go to LOBBY, with GSS_Lobby_WorldMap, GSS_Lobby_City,
		// GSS_Lobby_Squard_Curr_Lose or GSS_Lobby_Squard_Prev_Lose as the sub-scene.
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_WorldMap);
	}

	// 전략사령부
	private void OnClick_g7_3_4_2_Temple(GameObject a_GO)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	// 재도전
	private void OnClick_g7_3_4_3_Replay(GameObject a_GO)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Curr_Lose);
	}

	// 이전편성으로
	private void OnClick_g7_3_4_4_Prev(GameObject a_GO)
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_Squard_Prev_Lose);
	}

	private string Onxxx_g7_3_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Label text comes from localization keys CSG7_3__1 through CSG7_3__11, one per handler in
		// registration order.
		return CSUtils.GetLocalString("CSG7_3__1");
	}

	private string Onxxx_g7_3_2_2_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__2");
	}

	private string Onxxx_g7_3_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__3");
	}

	private string Onxxx_g7_3_3_2_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__4");
	}

	private string Onxxx_g7_3_3_2_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__5");
	}

	private string Onxxx_g7_3_3_2_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__6");
	}

	private string Onxxx_g7_3_3_2_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__7");
	}

	private string Onxxx_g7_3_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__8");
	}

	private string Onxxx_g7_3_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__9");
	}

	private string Onxxx_g7_3_4_3_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__10");
	}

	private string Onxxx_g7_3_4_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG7_3__11");
	}

	/// <summary>
	/// Returns the time at which the last scheduled scale ends, accumulated in timer. Normal case:
	/// top runs 0 to 0.3s, center starts at 0.3s, bottom at 0.6s, and the method returns 0.9.
	/// Dungeon case: it returns 0.3.
	/// </summary>
	float UIOpenTween()
	{
		float timer = 0.0f;
		float topitemTime = 0.3f;
		float centeritemTime = 0.3f;
		float centerbottommitemTime = 0.3f;

		Transform top_tf = GetUIGameObject("g7_3_1_TopUI");
		Transform center_tf = GetUIGameObject("g7_3_2_CenterUI");
		Transform bottom_tf = GetUIGameObject("g7_3_3_BottomUI");

		// The top panel starts at once. The later panels are delayed by the running timer, so the
		// three animations play one after another.
		LeanTween.scale(top_tf.gameObject, Vector3.one, topitemTime);
		timer = timer + topitemTime;

		LanvoTra.BattleDetailType detailType = CSBattleObjectMgr.Instance.m_battleResultInfo.battleDetailType;
		// The detail type is read from the last battle's result info; only BATTLE_DETAIL_DUNGEON
		// takes this branch.
		if (detailType == LanvoTra.BattleDetailType.BATTLE_DETAIL_DUNGEON)
		{
			Transform option = GetUIGameObject("g7_3_4_Buttons");
			// Guarded, so a layout without g7_3_4_Buttons still reaches the scene change below.
			if (option != null)
			{
				option.gameObject.SetActive(false);
			}
			
			// Waits 0.5s past the top panel's 0.3s, so the dungeon scene is requested 0.8s after
			// the screen opens.
			LeanTween.delayedCall(timer + 0.5f, () =>
			{
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.DUNGEON);
			});

			// Returns early, so the center and bottom panels are not scaled in this case.
			return timer;
		}

		LeanTween.scale(center_tf.gameObject, Vector3.one, centeritemTime).setDelay(timer);
		timer = timer + centeritemTime;

		LeanTween.scale(bottom_tf.gameObject, Vector3.one, centerbottommitemTime).setDelay(timer);
		timer = timer + centerbottommitemTime;

		return timer;
	}
}
