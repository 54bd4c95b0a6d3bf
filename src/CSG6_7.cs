/*
 * Shows the free-war battle result screen. OnMsg2 pulls the result record from the g6_1 UI
 * manager. The registered providers then fill the opponent name and level, gained and total
 * points, and rank from that record. OnOpenAct grows the top and center panels in turn and starts
 * a one-second countdown that ends on the same path as the Next button. Quit and Next both change
 * to a lobby scene after sending a free-war join request: Quit always sends 0, and Next sends 1
 * only when the player has not already joined.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 4vs4 전장 전투 종료 UI
public class CSG6_7 : CSBattleEndedManager
{
	/// <summary>
	/// Set only in OnMsg2 from the g6_1 manager; every provider that shows opponent or score data
	/// reads it.
	/// </summary>
	BattleEnded_FREEWAR m_battleResultInfo = null;

	/// <summary>
	/// Stops the countdown by the same string name it was started with, so the auto-advance to Next
	/// cannot fire after this UI is destroyed.
	/// </summary>
	protected override void	OnDestroy()
	{
		StopCoroutine("SearchCountCoroutine");
		Release();
	}

	/// <summary>
	/// Each entry maps a UI object name to the method that supplies its text or image key; the key,
	/// not the method's own name, decides which control a method fills.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g6_7_1_0_Title", Onxxx_ResultTitleImage);
		SpecialControlHandler.Add("g6_7_1_2_1_Title", Onxxx_g6_7_1_2_1_Title);
		SpecialControlHandler.Add("g6_7_1_2_2_Name", Onxxx_g6_7_1_2_2_Name);
		SpecialControlHandler.Add("g6_7_1_2_3_Level", Onxxx_g6_7_1_2_3_Level);
		SpecialControlHandler.Add("g6_7_2_0_0_Point", Onxxx_g6_7_2_1_Title);
		SpecialControlHandler.Add("g6_7_2_2_1_Name", Onxxx_g6_7_2_3_1_Name);
		SpecialControlHandler.Add("g6_7_2_2_2_Value", Onxxx_g6_7_2_3_2_Value);
		SpecialControlHandler.Add("g6_7_2_3_1_Name", Onxxx_g6_7_2_4_1_Name);
		SpecialControlHandler.Add("g6_7_2_3_2_Value", Onxxx_g6_7_2_4_2_Value);
		SpecialControlHandler.Add("g6_7_2_4_0_Rank", Onxxx_g6_7_2_1_2_Rank);
		SpecialControlHandler.Add("g6_7_2_4_1_Value", Onxxx_g6_7_2_5_1_Value);
		SpecialControlHandler.Add("g6_7_4_1_2_Name", Onxxx_g6_7_4_1_2_Name);
		SpecialControlHandler.Add("g6_7_4_2_2_Name", Onxxx_g6_7_4_2_2_Name);

		// 버튼 핸들러 등록
		InitButtonHandler();
	}

	/// <summary>
	/// Fetches the result before delegating, so m_battleResultInfo is already set when the base
	/// class handles the message; if no g6_1 manager exists, the field keeps its earlier value.
	/// </summary>
	public override void OnMsg2(string uiObjectName , UIMessage msgID , long VarKeyName , long VarKeyValue , string a_strPar)
	{
		// 전방서버에서 직접 결과 정보를 받았음으로 이런 꼼수가 필요
		UIManager2 uImanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
		if( null != uImanager )
		{
			// Both casts are explicit, so the manager must be a CSG6_1 and its result a
			// BattleEnded_FREEWAR, or an InvalidCastException is raised.
			m_battleResultInfo = (BattleEnded_FREEWAR)((CSG6_1)uImanager).GetBattleEnded();
		}

		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public override void OnOpenAct()
	{
		// 처음 open 될때 연출 처리
		float tweenDelayTime = 0.0f;
		float tweenTopDuration = 0.3f;			// Top Tween duration
		float tweenCenterDuration = 0.3f;		// Center Tween duration)

		Transform gTopUi = GetUIGameObject("g6_7_1_TopUI");
		Transform gCenterUi = GetUIGameObject("g6_7_2_CenterUI");

		// Starting at scale (2,0,0) makes the panel invisible until it grows to one; the top panel
		// runs from 0 to 0.3s, then the center panel, delayed by 0.3s, runs from 0.3 to 0.6s.
		gTopUi.localScale = new Vector3(2.0f, 0.0f, 0.0f);
		LeanTween.scale(gTopUi.gameObject, Vector3.one, tweenTopDuration);
		tweenDelayTime += tweenTopDuration;

		gCenterUi.localScale = new Vector3(2.0f, 0.0f, 0.0f);
		LeanTween.scale(gCenterUi.gameObject, Vector3.one, tweenCenterDuration).setDelay(tweenDelayTime);
		tweenDelayTime += tweenCenterDuration;

		GameObject kCountDown = GetGameObject("g6_7_4_2_2_Name");
		if (kCountDown)
		{
			// Stopping first keeps a reopen from running two countdowns on the same label.
			StopCoroutine("SearchCountCoroutine");
			StartCoroutine("SearchCountCoroutine", kCountDown);
		}
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g6_7_4_1_Quit", "OnClick_g6_7_4_1_Quit");
		EventButtonAdder("g6_7_4_2_Next", "OnClick_g6_7_4_2_Next");
	}

	// 타임아웃 처리
	protected override void OnExitBattle()
	{
		// A timeout takes exactly the Next path, including its conditional join request.
		OnClick_g6_7_4_2_Next();
	}

	void OnClick_g6_7_4_1_Quit()
	{
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(0);
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	void OnClick_g6_7_4_2_Next()
	{
		// The join request is skipped when the player is already in free war, but the scene change
		// happens either way.
		if(false == CSPlayer.Instance.IsFreeWarJoin())
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(1);
		}

		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_FREEWAR);
	}

	string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

		result = "LOCALIZE_BattleResult_1006"; // 승리

		return result;
	}

	// 상대 정보 (이름, 레벨)
	string Onxxx_g6_7_1_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_7__1");	//"상대 전적 정보"
	}

	string Onxxx_g6_7_1_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		// A target account id of zero or less leaves the name blank.
		long accountId = m_battleResultInfo.targetAID;
		if (accountId > 0L)
		{
			result = CSUsersInfo.Instance.GetPlayerName(accountId);
		}
		return result;
	}

	string Onxxx_g6_7_1_2_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long accountId = m_battleResultInfo.targetAID;
		if (accountId > 0L)
		{
			long level = CSUsersInfo.Instance.GetPlayerLevel(accountId);
			// A level of zero leaves the field empty; level 12 shows "Lv. 12".
			if (level > 0L)
			{
				result = "Lv. " + level.ToString();
			}
		}
		return result;
	}

	string Onxxx_g6_7_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_7__2");	// 전장에서의 내 전적
	}

	string Onxxx_g6_7_2_1_2_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_7__3");	// 순위
	}

	string Onxxx_g6_7_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_7__4");	// 획득 점수
	}

	string Onxxx_g6_7_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long pointValue = m_battleResultInfo.gainPoint;
		// Only positive values get an explicit "+": 1500 gives "+1,500", 0 gives "0", and -20
		// gives "-20" because N0 supplies the minus sign. Group separators follow the current
		// culture.
		if (pointValue > 0L)
		{
			result = string.Format("+{0:N0}", pointValue);
		}
		else
		{
			result = string.Format("{0:N0}", pointValue);
		}

		return result;
	}

	string Onxxx_g6_7_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_7__5");	// 누적 점수
	}

	string Onxxx_g6_7_2_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long pointValue = m_battleResultInfo.curPoint;
		// Same sign rule as the gained points, applied to the running total in curPoint.
		if (pointValue > 0L)
		{
			result = string.Format("+{0:N0}", pointValue);
		}
		else
		{
			result = string.Format("{0:N0}", pointValue);
		}

		return result;
	}

	string Onxxx_g6_7_2_5_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long orderValue = m_battleResultInfo.curOrder;
		// A positive rank such as 3 shows "3" plus a localized suffix. Zero or less resizes the
		// label to 30 and centers it, which stays on the component, then shows the out-of-rank
		// text.
		if (orderValue > 0L)
		{
			result = orderValue.ToString();
			result += CSUtils.GetLocalString("CSG6_16__11");
		}
		else
		{
			UILabel kLabel = cgo.GetComponent<UILabel>();
			if (kLabel)
			{
				kLabel.fontSize = 30;
				kLabel.pivot = UIWidget.Pivot.Center;
			}
			result  = CSUtils.GetLocalString("CSG6_7__7");	// 순위권 밖
		}
		return result;
	}

	string Onxxx_g6_7_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_7__8");	// n초 후 자동으로 검색 화면으로 이동
	}

	string Onxxx_g6_7_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// This label's text is written each second by SearchCountCoroutine rather than by this
		// provider.
		resultType = ScriptNameType.None;
		return string.Empty;
	}

	/// <summary>
	/// Counts down from DEF_WORLD_BATTLE_END_SEARCH_COUNT. With 3, it shows 3, waits 1s, shows 2,
	/// waits, shows 1, waits, then runs Next after about 3s. A count of zero or less runs Next at
	/// once. A missing object or UILabel means Next is never triggered here.
	/// </summary>
	IEnumerator SearchCountCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (a_Label != null)
			{
				long count = CSReadOnly.DEF_WORLD_BATTLE_END_SEARCH_COUNT;

				while (count > 0L)
				{
					// The localized string is used as a format pattern, with the remaining seconds
					// substituted for {0}.
					a_Label.text = string.Format(CSUtils.GetLocalString("CSG6_7__9"), count);
					count -= 1L;

					yield return new WaitForSeconds(1.0f);
				}

				OnClick_g6_7_4_2_Next();
			}
		}
		yield return null;
	}

}
