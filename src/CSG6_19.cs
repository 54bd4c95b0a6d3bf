/*
 * Drives the result screen shown after a man-to-man battle. OnMsg2 takes the battle result from
 * the "g6_1" UI manager and caches it. The label callbacks registered in InitUIManager read that
 * cached result, the player data and the repeat state in the shared CSBattleObjectMgr singleton.
 * When the screen opens, the top and center panels scale in one after the other, and the repeat
 * window is either hidden or shown with a countdown that fires the repeat request by itself. Every
 * exit path calls CancelRepeat first, so the shared repeat flags are cleared before the scene
 * changes.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG6_19 : CSBattleEndedManager
{
	
	/// <summary>
	/// Only calls Release; the base OnDestroy is not invoked from here.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Binds each g6_19 control name to the callback that produces its text, image or side effect.
	/// Several controls reuse callbacks named after g6_11 and g6_18 layouts.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g6_19_1_0_Title", Onxxx_ResultTitleImage);
		SpecialControlHandler.Add("g6_19_1_2_2_Name", Onxxx_g6_11_1_2_2_Name);
		SpecialControlHandler.Add("g6_19_1_2_3_Level", Onxxx_g6_11_1_2_3_Level);
		SpecialControlHandler.Add("g6_19_2_0_0_Point", Onxxx_g6_11_2_1_1_Point);
		SpecialControlHandler.Add("g6_19_2_2_0_Name", Onxxx_g6_11_2_3_1_Name);
		SpecialControlHandler.Add("g6_19_2_2_1_Value", Onxxx_g6_11_2_3_2_Value);
		SpecialControlHandler.Add("g6_19_3_0_1_Name", Onxxx_g6_11_4_1_2_Name);
		SpecialControlHandler.Add("g6_19_3_1_1_Name", Onxxx_g6_11_4_2_2_Name);
		SpecialControlHandler.Add("g6_19_3_2_1_Name", Onxxx_g6_19_3_2_1_Name);
		SpecialControlHandler.Add("g6_19_5_Window", Onxxx_g6_18_5_Window);
		SpecialControlHandler.Add("g6_19_5_1_0_Label", Onxxx_g6_18_5_1_0_Label);
		SpecialControlHandler.Add("g6_19_5_1_1_Label", Onxxx_g6_18_5_1_1_Label);
		SpecialControlHandler.Add("g6_19_5_1_2_Label", Onxxx_g6_18_5_1_2_Label);
		SpecialControlHandler.Add("g6_19_5_2_1_BG", Onxxx_g6_18_5_2_1_BG);
		SpecialControlHandler.Add("g6_19_5_2_0_Label", Onxxx_g6_18_5_2_0_Label);

		// Button bindings are added after the control callbacks are in place.
		InitButtonHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// The result is cached before base.OnMsg2 runs, so anything the base triggers for this
		// message already sees it. If no "g6_1" manager exists, m_battleResultInfo keeps its
		// earlier value. The cast throws if that manager is not a CSG6_1.
		UIManager2 battle_Result_Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
		if (battle_Result_Manager != null)
		{
			m_battleResultInfo = (BattleEnded_MANTOMAN)((CSG6_1)battle_Result_Manager).GetBattleEnded();
		}

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public override void OnOpenAct()
	{
		// Timeline: the top panel grows over 0 to 0.3 s, then the center panel waits 0.3 s and
		// grows until 0.6 s.
		float delay = 0.0f;
		float v_duration = 0.3f;
		float v_delatTime = 0.3f;

		Transform trans = GetUIGameObject("g6_19_1_TopUI");
		Transform trans2 = GetUIGameObject("g6_19_2_CenterUI");

		// A scale of (2,0,0) collapses the panel to a flat line, so the tween to Vector3.one makes
		// it open outward.
		trans.localScale = new Vector3(2, 0, 0);

		LeanTween.scale(trans.gameObject, Vector3.one, v_duration);

		delay += v_duration;

		trans2.localScale = new Vector3(2, 0, 0);

		LeanTween.scale(trans2.gameObject, Vector3.one, v_delatTime)
			.setDelay(delay);

		delay += v_delatTime;

		GameObject window_GO = GetGameObject("g6_19_5_Window");
		// A defeat check takes priority over repeat: it hides the window and clears all repeat
		// state. In repeat mode, RefreshChildren reruns the label callbacks before the countdown
		// starts.
		if(window_GO)
		{
			//방어성공시 반복은 숨김
			if(CSBattleObjectMgr.Instance.IsDefeatCheck)
			{
				window_GO.SetActive(false);
				CancelRepeat();
			}
			else if(CSBattleObjectMgr.Instance.IsRepeat)
			{
				window_GO.SetActive(true);
				RefreshChildren(window_GO);
				StartCoroutine("RepeatCountCoroutine");
			}
			else
			{
				window_GO.SetActive(false);
			}
		}
	}

	protected void InitButtonHandler()
	{
		// Handlers are passed as method-name strings, so renaming one of the private methods means
		// updating its string here.
		EventButtonAdder("g6_19_3_0_Lobby", "OnClick_g6_11_4_1_Lobby");
		EventButtonAdder("g6_19_3_1_Prev", "OnClick_g6_11_4_2_Prev");
		
		EventButtonAdder("g6_19_3_2_Repeat", "OnClick_RepeatBtn");
		EventButtonAdder("g6_19_5_3_StopBtn", "OnClick_RepeatStopBtn");
	}

	//전투 종료후 처리
	protected override void OnExitBattle()
	{
		// Repeat state is cleared before the scene change so the lobby does not inherit it.
		CancelRepeat();
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	private void OnClick_g6_11_4_1_Lobby()
	{
		CancelRepeat();

		//무조건 타운씬으로 나감
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	private void OnClick_g6_11_4_2_Prev()
	{
		CancelRepeat();

		// Returns to the man-to-man battle-end sub-scene of the lobby, not the city.
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_MANTOMAN);
	}

	private void OnClick_RepeatBtn()
	{
		// Reads two global variables and tests each with IsRestTime. The request goes ahead only
		// when the first is false and the second is true; every other combination shows the same
		// "not in progress" message. RepeatCountCoroutine also calls this method, so a failed
		// check at the end of the countdown only shows a message and leaves the repeat flags set.
		long restTimeBegin = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12228);
		long restTimeEnd = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(12229);

		bool isRestTimeBegin = TSingleton<CSTimeManager>.Instance.IsRestTime(restTimeBegin);
		bool isRestTimeEnd = TSingleton<CSTimeManager>.Instance.IsRestTime(restTimeEnd);

		if(isRestTimeBegin)
		{
			MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_NOT_MTMING", 0, 0, null, null, null);
		}
		else if(!isRestTimeBegin && isRestTimeEnd)
		{
			// 맨투맨 명령서가 하나 이상이 있으면 맨투맨 패킷을 보낸다
			long needManToManOrder = 1;
			// At least one man-to-man order (needManToManOrder = 1) is required before a request
			// is sent.
			long haveManToManOrder = CSPlayer.Instance.GetMyManToManOrder();
			if(haveManToManOrder >= needManToManOrder)
			{
				// Stops the countdown and ellipsis coroutines so the countdown cannot call this
				// method again after the request is sent.
				StopAllCoroutines();
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_MANTOMAN_BIN();
			}
			else
			{
				MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_MANTOMANORDER", 0, 0, null, null, null);
			}
		}
		else
		{
			MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_NOT_MTMING", 0, 0, null, null, null);
		}

	}

	private void OnClick_RepeatStopBtn()
	{
		// If the window object is not found, nothing happens, including no cancel of repeat state.
		GameObject window_GO = GetGameObject("g6_19_5_Window");
		if(window_GO)
		{
			window_GO.SetActive(false);
			CancelRepeat();
		}
	}
	
	/// <summary>
	/// Always returns the same image key, whatever the battle outcome.
	/// </summary>
	string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.ImageName;
		
		// Value
		string strResultValue = string.Empty;

		strResultValue = "LOCALIZE_BattleResult_1006";
		
		return strResultValue;
	}
	
	string Onxxx_g6_11_1_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		strResultValue = CSUtils.GetLocalString("CSG6_11__1");
		
		return strResultValue;
	}

	string Onxxx_g6_11_1_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		// A targetAID of zero or below leaves the name empty.
		long AID = m_battleResultInfo.targetAID;
		
		if(AID > 0)
		{
			strResultValue = CSUsersInfo.Instance.GetPlayerName(AID);
		}
		
		return strResultValue;
	}

	string Onxxx_g6_11_1_2_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		// For example, level 12 gives "Lv. 12". The result is empty unless both the AID and the
		// level are positive.
		long AID = m_battleResultInfo.targetAID;
		if(AID > 0)
		{
			long level = CSUsersInfo.Instance.GetPlayerLevel(AID);
			if(level > 0)
			{
				strResultValue = "Lv. " + level;
			}
		}
		
		return strResultValue;
	}

	string Onxxx_g6_11_2_1_1_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		strResultValue = CSUtils.GetLocalString("CSG6_11__2");
		
		return strResultValue;
	}
	
	string Onxxx_g6_11_2_1_2_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		strResultValue = CSUtils.GetLocalString("CSG6_11__3");
		
		return strResultValue;
	}
	
	string Onxxx_g6_11_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		strResultValue = CSUtils.GetLocalString("CSG6_11__4");

		return strResultValue;
	}
	
	string Onxxx_g6_11_2_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		// For example, 1500 gives "+1,500", -200 gives "-200", and 0 gives an empty string. The N0
		// group separator follows the current culture.
		long changePoint = m_battleResultInfo.gainPoint;
		
		if (changePoint > 0)
		{
			strResultValue = "+" + string.Format("{0:N0}", changePoint);
		}
		else if (changePoint < 0)
		{
			strResultValue = string.Format("{0:N0}", changePoint);
		}
		
		return strResultValue;
	}
	
	string Onxxx_g6_11_2_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		strResultValue = CSUtils.GetLocalString("CSG6_11__5");

		return strResultValue;
	}
	
	string Onxxx_g6_11_2_4_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		// A negative curPoint yields an empty string.
		long curH = m_battleResultInfo.curPoint;
		if (curH >= 0)
		{
			strResultValue = string.Format("{0:N0}", curH);
		}

		return strResultValue;
	}
	
	string Onxxx_g6_11_2_5_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		// A count from 1 to 100 is shown with a suffix appended, so 5 becomes "5" plus the
		// localized suffix. Any other value shows the shortage text instead.
		long mantomanRemainCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10052);
		
		if(mantomanRemainCount > 0 && mantomanRemainCount <= 100)
		{
			strResultValue = mantomanRemainCount.ToString();
			strResultValue += CSUtils.GetLocalString("CSG6_16__11");	// 회
		}
		else
		{
			// The font size 26 and the center pivot stay on the label after this call.
			UILabel label = a_GO.GetComponent<UILabel>();
			if(label)
			{
				label.fontSize = 26;
				label.pivot = UIWidget.Pivot.Center;
			}
				
			strResultValue = CSUtils.GetLocalString("CSG6_11__7"); // 부족			
		}

		return strResultValue;
	}
	
	string Onxxx_g6_11_4_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		strResultValue = CSUtils.GetLocalString("CSG6_11__8");
		
		return strResultValue;
	}

	string Onxxx_g6_11_4_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		strResultValue = CSUtils.GetLocalString("CSG6_19__1"); //다시하기

		return strResultValue;
	}

	string Onxxx_g6_19_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.StringName;
		
		// Value
		string strResultValue = string.Empty;
		
		strResultValue = CSUtils.GetLocalString("CSG6_19__2"); //반복

		return strResultValue;
	}

	string Onxxx_g6_18_5_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Type
		a_ResultType = ScriptNameType.None;
		
		// Value
		string strResultValue = string.Empty;

		// Returns ScriptNameType.None, so the window is only toggled and no text is applied.
		if (!CSBattleObjectMgr.Instance.IsRepeat)
		{
			a_GO.SetActive(false);
		}

		return strResultValue;
	}
	
	string Onxxx_g6_18_5_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ResultValue = string.Empty;
		
		if (CSBattleObjectMgr.Instance.IsRepeat)
		{
			ResultValue = CSUtils.GetLocalString("CSG10_13__1");
		}
		
		return ResultValue;
	}
	
	string Onxxx_g6_18_5_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		
		if (CSBattleObjectMgr.Instance.IsRepeat)
		{
			// The coroutine is stopped before being started again so that each refresh leaves only
			// one ellipsis loop on this label.
			StopCoroutine("ContinueCoroutine");
			StartCoroutine("ContinueCoroutine", cgo);
		}
		
		return string.Empty;
	}
	
	string Onxxx_g6_18_5_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{	
		resultType = ScriptNameType.StringName;

		StringBuilder strBuilder = new StringBuilder();
		if(CSBattleObjectMgr.Instance.IsRepeat)
		{
			//단순 포멧하면 2/3으로 되서 보정을 걸어준다
			long curRemainCount = CSBattleObjectMgr.Instance.MaxRepeat - CSBattleObjectMgr.Instance.RepeatRemain + 1;
			strBuilder.Append(curRemainCount);
			strBuilder.Append("/");
			strBuilder.Append(CSBattleObjectMgr.Instance.MaxRepeat);
		}
		
		return strBuilder.ToString();
	}
	
	string Onxxx_g6_18_5_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ResultValue = string.Empty;
		
		ResultValue = CSUtils.GetLocalString("CSG6_18__3");
		
		return ResultValue;
	}
	
	string Onxxx_g6_18_5_2_1_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string ResultValue = string.Empty;

		// The background toggle follows the defeat-check flag, with both time arguments set to 0.
		if (CSBattleObjectMgr.Instance.IsDefeatCheck)
		{
			TSingleton<CSUtilManager>.Instance.ToggleOn(cgo, 0f, 0f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.ToggleOff(cgo, 0f, 0f);
		}

		return ResultValue;
	}
	
	//0.2초 주기로 바뀌는 말줄임표
	IEnumerator ContinueCoroutine(GameObject a_GO)
	{
		// Every 0.2 s the text cycles "", ".", "..", "..." and starts again, because curCount runs
		// 0, 1, 2, 3, then back to 0.
		long curCount = 0;
		long maxCount = 3;

		UILabel label = a_GO.GetComponent<UILabel> ();

		if(label != null)
		{
			do
			{
				// The loop ends once the GameObject or label has been destroyed, since Unity
				// objects compare equal to null after destruction. Without a UILabel the coroutine
				// ends at once.
				if(a_GO != null && label != null)
				{
					yield return new WaitForSeconds(0.2f);
					
					label.text = string.Empty;
					
					if(curCount > 0)
					{
						for(int i=0 ; i<curCount ; ++i)
						{
							label.text += ".";
						}
					}
					
					if(curCount >= maxCount)
					{
						curCount = 0;
					}
					else
					{
						curCount++;
					}
				}
				else
				{
					yield break;
				}
			}while(true);
		}

		yield return null;
	}
	
	IEnumerator RepeatCountCoroutine()
	{
		// Waits one second per count, then requests a repeat; a count of 5 fires after about 5 s.
		// A count of zero or less fires immediately.
		long curCount = CSReadOnly.DEF_WORLD_BATTLE_END_SEARCH_COUNT;
		
		while(curCount > 0)
		{
			curCount--;
			yield return new WaitForSeconds(1.0f);
		}
		
		OnClick_RepeatBtn();
		
		yield return null;		
	}
	
	/// <summary>
	/// Clears the repeat flags and counters in the shared CSBattleObjectMgr so later screens do not
	/// see repeat mode. StopCoroutine with a string only stops coroutines started with that string,
	/// which is how both coroutines are started in this class.
	/// </summary>
	void CancelRepeat()
	{
		CSBattleObjectMgr.Instance.IsRepeat = false;
		CSBattleObjectMgr.Instance.IsDefeatCheck = false;

		CSBattleObjectMgr.Instance.RepeatRemain = 0;
		CSBattleObjectMgr.Instance.MaxRepeat = 0;
		StopCoroutine("RepeatCountCoroutine");
		StopCoroutine("ContinueCoroutine");
	}

	/// <summary>
	/// Set only in OnMsg2. The name, level and point-value callbacks read it.
	/// </summary>
	BattleEnded_MANTOMAN m_battleResultInfo;
}
