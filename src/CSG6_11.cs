/*
 * Drives a competition battle result screen that fills its controls through callbacks keyed by
 * control name. Those callbacks are registered in InitUIManager together with two lobby-bound
 * buttons. OnMsg2 refreshes m_battleResultInfo from the "g6_1" result manager before the base
 * handles the message, and the name, level and point callbacks dereference that field. OnOpenAct
 * plays a two-stage scale-in, and the rank line reads a value from the local player's data.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG6_11 : CSBattleEndedManager
{
	/// <summary>
	/// Written only by OnMsg2. It stays null until the first message and is left unchanged when no
	/// "g6_1" manager is returned.
	/// </summary>
	private BattleEnded_COMPETE m_battleResultInfo;

	public CSG6_11()
	{
	}

	protected override void OnDestroy()
	{
		this.Release();
	}

	protected override void InitUIManager()
	{
		// Every entry maps a prefab control name to the delegate that produces its text or image
		// name. Note that "g6_11_2_5_0_Rank" is bound to Onxxx_g6_11_2_1_2_Rank.
		base.SpecialControlHandler.Add("g6_11_1_0_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_ResultTitleImage));
		base.SpecialControlHandler.Add("g6_11_1_2_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_1_2_1_Title));
		base.SpecialControlHandler.Add("g6_11_1_2_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_1_2_2_Name));
		base.SpecialControlHandler.Add("g6_11_1_2_3_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_1_2_3_Level));
		base.SpecialControlHandler.Add("g6_11_2_1_1_Point", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_2_1_1_Point));
		base.SpecialControlHandler.Add("g6_11_2_3_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_2_3_1_Name));
		base.SpecialControlHandler.Add("g6_11_2_3_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_2_3_2_Value));
		base.SpecialControlHandler.Add("g6_11_2_4_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_2_4_1_Name));
		base.SpecialControlHandler.Add("g6_11_2_4_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_2_4_2_Value));
		base.SpecialControlHandler.Add("g6_11_2_5_0_Rank", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_2_1_2_Rank));
		base.SpecialControlHandler.Add("g6_11_2_5_1_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_2_5_1_Value));
		base.SpecialControlHandler.Add("g6_11_4_1_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_4_1_2_Name));
		base.SpecialControlHandler.Add("g6_11_4_2_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g6_11_4_2_2_Name));
		this.InitButtonHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Refreshing before base.OnMsg2 means the base handling works with the current result
		// record, not the previous one.
		CSG6_1 resultManager = (CSG6_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
		if (resultManager != null)
		{
			this.m_battleResultInfo = (BattleEnded_COMPETE)resultManager.GetBattleEnded();
		}
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public override void OnOpenAct()
	{
		float delay = 0f;
		float topDuration = 0.3f;
		float centerDuration = 0.3f;
		Transform topUI = this.GetUIGameObject("g6_11_1_TopUI");
		Transform centerUI = this.GetUIGameObject("g6_11_2_CenterUI");
		// With Y at 0 the panel is invisible at first; it grows from double width and zero height
		// to unit scale.
		topUI.localScale = new Vector3(2f, 0f, 0f);
		LeanTween.scale(topUI.gameObject, Vector3.one, topDuration);
		delay += topDuration;
		centerUI.localScale = new Vector3(2f, 0f, 0f);
		// The center panel waits topDuration (0.3 s) and then runs for 0.3 s, ending at 0.6 s.
		LeanTween.scale(centerUI.gameObject, Vector3.one, centerDuration).setDelay(delay);
	}

	protected void InitButtonHandler()
	{
		// The second argument is the handler's method name, so it must stay in step with the click
		// methods below.
		base.EventButtonAdder("g6_11_4_1_Lobby", "OnClick_g6_11_4_1_Lobby");
		base.EventButtonAdder("g6_11_4_2_Prev", "OnClick_g6_11_4_2_Prev");
	}

	protected override void OnExitBattle()
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	private void OnClick_g6_11_4_1_Lobby()
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	private void OnClick_g6_11_4_2_Prev()
	{
		// Uses the LOBBY scene with the GSS_BATTLE_END_DUEL sub-scene rather than the city.
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_BATTLE_END_DUEL);
	}

	private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Returns an image name, as ImageName signals, instead of localized text.
		a_ResultType = ScriptNameType.ImageName;
		return "LOCALIZE_BattleResult_1006";
	}

	private string Onxxx_g6_11_1_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_11__1");
	}

	private string Onxxx_g6_11_1_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long targetAID = this.m_battleResultInfo.targetAID;
		// An AID of zero or less means no opponent name is shown.
		if (targetAID > 0L)
		{
			result = CSUsersInfo.Instance.GetPlayerName(targetAID);
		}
		return result;
	}

	private string Onxxx_g6_11_1_2_3_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long targetAID = this.m_battleResultInfo.targetAID;
		if (targetAID > 0L)
		{
			long playerLevel = CSUsersInfo.Instance.GetPlayerLevel(targetAID);
			// The level is shown only when positive, for example 7 becomes "Lv. 7".
			if (playerLevel > 0L)
			{
				result = "Lv. " + playerLevel;
			}
		}
		return result;
	}

	private string Onxxx_g6_11_2_1_1_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_11__2");
	}

	private string Onxxx_g6_11_2_1_2_Rank(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_11__3");
	}

	private string Onxxx_g6_11_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_11__4");
	}

	private string Onxxx_g6_11_2_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long gainPoint = this.m_battleResultInfo.gainPoint;
		// Only a strictly positive gain is printed, for example 50000 becomes "+50,000" in an
		// English culture; zero and losses both render as "-".
		if (gainPoint > 0L)
		{
			result = string.Format("+{0:N0}", gainPoint);
		}
		else
		{
			result = "-";
		}
		return result;
	}

	private string Onxxx_g6_11_2_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_11__5");
	}

	private string Onxxx_g6_11_2_4_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long curPoint = this.m_battleResultInfo.curPoint;
		// Unlike the gain, zero is a valid current point value and prints "0".
		if (curPoint >= 0L)
		{
			result = string.Format("{0:N0}", curPoint);
		}
		return result;
	}

	private string Onxxx_g6_11_2_5_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10052L);
		// In-range values from 1 to 100 print as a number plus the "CSG6_16__11" suffix. Anything
		// outside that range shows a fixed localized message instead.
		if (playerData > 0L && playerData <= 100L)
		{
			result = playerData.ToString();
			result += CSUtils.GetLocalString("CSG6_16__11");
		}
		else
		{
			// The label is enlarged to size 26 and centered only on the fallback path, and that
			// styling stays on the label afterwards.
			UILabel component = a_GO.GetComponent<UILabel>();
			if (component)
			{
				component.fontSize = 26;
				component.pivot = UIWidget.Pivot.Center;
			}
			result = CSUtils.GetLocalString("CSG6_11__7");
		}
		return result;
	}

	private string Onxxx_g6_11_4_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_11__8");
	}

	private string Onxxx_g6_11_4_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_11__9");
	}
}
