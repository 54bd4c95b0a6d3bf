/*
 * Builds the free-war battle result screen. InitUIManager registers control-name callbacks, and
 * OnMsg2 takes the BattleEnded_FREEWAR result from the g6_1 manager before base handling. The
 * callbacks fill in the target's name and level, the points gained, the current points and the
 * rank. OnOpenAct scales in two panels, then starts a countdown on the Next label that ticks once
 * a second and calls the Next handler when it finishes. Quit sends a join-free-war request with 0
 * and goes to the lobby city; Next and OnExitBattle go to the GSS_BATTLE_END_FREEWAR lobby
 * sub-scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG6_6 : CSBattleEndedManager
{
	private BattleEnded_FREEWAR m_battleResultInfo;

	public CSG6_6()
	{
	}

	protected override void OnDestroy()
	{
		// Stops the countdown started in OnOpenAct before releasing base resources.
		StopCoroutine("SearchCountCoroutine");
		Release();
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g6_6_1_0_Title", new ProcessSpecialControlFn(Onxxx_ResultTitleImage));
		SpecialControlHandler.Add("g6_6_1_2_1_Title", new ProcessSpecialControlFn(Onxxx_g6_6_1_2_1_Title));
		SpecialControlHandler.Add("g6_6_1_2_2_Name", new ProcessSpecialControlFn(Onxxx_g6_6_1_2_2_Name));
		SpecialControlHandler.Add("g6_6_1_2_3_Level", new ProcessSpecialControlFn(Onxxx_g6_6_1_2_3_Level));
		// Control names and callback names do not share numbering, e.g. g6_6_2_0_1_Point uses the
		// _2_1_Title callback, so match them by the registered key.
		SpecialControlHandler.Add("g6_6_2_0_1_Point", new ProcessSpecialControlFn(Onxxx_g6_6_2_1_Title));
		SpecialControlHandler.Add("g6_6_2_2_1_Name", new ProcessSpecialControlFn(Onxxx_g6_6_2_3_1_Name));
		SpecialControlHandler.Add("g6_6_2_2_2_Value", new ProcessSpecialControlFn(Onxxx_g6_6_2_3_2_Value));
		SpecialControlHandler.Add("g6_6_2_3_1_Name", new ProcessSpecialControlFn(Onxxx_g6_6_2_4_1_Name));
		SpecialControlHandler.Add("g6_6_2_3_2_Value", new ProcessSpecialControlFn(Onxxx_g6_6_2_4_2_Value));
		SpecialControlHandler.Add("g6_6_2_4_0_Rank", new ProcessSpecialControlFn(Onxxx_g6_6_2_1_2_Rank));
		SpecialControlHandler.Add("g6_6_2_4_1_Value", new ProcessSpecialControlFn(Onxxx_g6_6_2_5_1_Value));
		SpecialControlHandler.Add("g6_6_4_1_2_Name", new ProcessSpecialControlFn(Onxxx_g6_6_4_1_2_Name));
		SpecialControlHandler.Add("g6_6_4_2_2_Name", new ProcessSpecialControlFn(Onxxx_g6_6_4_2_2_Name));
		InitButtonHandler();
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		UIManager2 uIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
		if (uIManager != null)
		{
			// The manager is cast to CSG6_1 to reach GetBattleEnded, then to the free-war result
			// type; the field is set before the base call.
			m_battleResultInfo = (BattleEnded_FREEWAR)(uIManager as CSG6_1).GetBattleEnded();
		}
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public override void OnOpenAct()
	{
		// The top panel grows from 0s and the center from 0.3s, each over 0.3s.
		float num = 0f;
		float num2 = 0.3f;
		float num3 = 0.3f;
		Transform gameObject = base.GetUIGameObject("g6_6_1_TopUI");
		Transform gameObject2 = base.GetUIGameObject("g6_6_2_CenterUI");
		gameObject.localScale = new Vector3(2f, 0f, 0f);
		LeanTween.scale(gameObject.gameObject, Vector3.one, num2);
		num += num2;
		gameObject2.localScale = new Vector3(2f, 0f, 0f);
		LeanTween.scale(gameObject2.gameObject, Vector3.one, num3).setDelay(num);
		num += num3;
		// The Next button's label is the countdown display; its registered callback returns an
		// empty string with ScriptNameType.None.
		GameObject gameObject3 = GetGameObject("g6_6_4_2_2_Name");
		if (gameObject3)
		{
			// Stopping first keeps a reopened screen from running two countdowns at once.
			StopCoroutine("SearchCountCoroutine");
			StartCoroutine("SearchCountCoroutine", gameObject3);
		}
	}

	protected void InitButtonHandler()
	{
		base.EventButtonAdder("g6_6_4_1_Quit", "OnClick_g6_6_4_1_Quit");
		base.EventButtonAdder("g6_6_4_2_Next", "OnClick_g6_6_4_2_Next");
	}

	protected override void OnExitBattle()
	{
		this.OnClick_g6_6_4_2_Next();
	}

	private void OnClick_g6_6_4_1_Quit()
	{
		// Sends the join request with 0 before leaving for the lobby city.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(0L);
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	private void OnClick_g6_6_4_2_Next()
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_FREEWAR);
	}

	private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		result = "LOCALIZE_BattleResult_1005";
		return result;
	}

	private string Onxxx_g6_6_1_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_6__1");
	}

	private string Onxxx_g6_6_1_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long targetAID = m_battleResultInfo.targetAID;
		// A target ID of 0 or less leaves the name empty.
		if (targetAID > 0L)
		{
			result = CSUsersInfo.Instance.GetPlayerName(targetAID);
		}
		return result;
	}

	private string Onxxx_g6_6_1_2_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long targetAID = m_battleResultInfo.targetAID;
		if (targetAID > 0L)
		{
			long playerLevel = CSUsersInfo.Instance.GetPlayerLevel(targetAID);
			// A level of 0 or less leaves the label empty; e.g. level 27 shows as "Lv. 27".
			if (playerLevel > 0L)
			{
				result = "Lv. " + playerLevel.ToString();
			}
		}
		return result;
	}

	private string Onxxx_g6_6_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_6__2");
	}

	private string Onxxx_g6_6_2_1_2_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_6__3");
	}

	private string Onxxx_g6_6_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_6__4");
	}

	private string Onxxx_g6_6_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long gainPoint = m_battleResultInfo.gainPoint;
		// A negative gain leaves the label empty; e.g. 1500 shows as "+1,500" under comma
		// grouping.
		if (gainPoint >= 0L)
		{
			result = string.Format("+{0:N0}", new object[]
			{
				gainPoint
			});
		}
		return result;
	}

	private string Onxxx_g6_6_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_6__5");
	}

	private string Onxxx_g6_6_2_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long curPoint = m_battleResultInfo.curPoint;
		// The current total gets the same "+" prefix as the gained points.
		if (curPoint >= 0L)
		{
			result = string.Format("+{0:N0}", new object[]
			{
				curPoint
			});
		}
		return result;
	}

	private string Onxxx_g6_6_2_5_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string text = string.Empty;
		long curOrder = m_battleResultInfo.curOrder;
		// A rank above 0 shows as the number followed by the CSG6_16__11 suffix; otherwise
		// CSG6_6__7 is shown with the label enlarged and centered.
		if (curOrder > 0L)
		{
			text = curOrder.ToString();
			text += CSUtils.GetLocalString("CSG6_16__11");
		}
		else
		{
			UILabel component = cgo.GetComponent<UILabel>();
			if (component)
			{
				component.fontSize = 30;
				component.pivot = UIWidget.Pivot.Center;
			}
			text = CSUtils.GetLocalString("CSG6_6__7");
		}
		return text;
	}

	private string Onxxx_g6_6_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_6__8");
	}

	private string Onxxx_g6_6_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The countdown coroutine writes this label's text directly.
		resultType = ScriptNameType.None;
		return string.Empty;
	}

	private IEnumerator SearchCountCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if (a_Label != null)
			{
				// With a count of 3 the label shows 3, 2 and 1 one second apart, and Next runs one
				// second after 1; a count of 0 or less skips the loop and changes scene at once.
				long count = CSReadOnly.DEF_WORLD_BATTLE_END_SEARCH_COUNT;
				while (count > 0)
				{
					a_Label.text = string.Format(CSUtils.GetLocalString("CSG6_6__9"), new object[]
					{
						count
					});
					count--;
					yield return new WaitForSeconds(1f);
				}
				// Reached only when both the object and its UILabel exist; otherwise the coroutine
				// ends without a scene change.
				this.OnClick_g6_6_4_2_Next();
			}
		}
		yield return null;
	}
}
