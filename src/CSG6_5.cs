/*
 * Builds the chaos-battle result screen from control-name callbacks that InitUIManager registers
 * with the base class. Most callbacks return a localized string key, an image name or a formatted
 * number. OnMsg2 takes the BattleEnded_CHAOS result from the g6_1 manager before base handling,
 * and the personal and guild rank callbacks read that stored result; the guild-point callbacks
 * read GuildManager and CSPlayer instead. OnOpenAct scales in three panels one after another. The
 * Guild button either sends guild requests or goes to the lobby, and the Prev button returns to
 * the lobby or the guild chaos scene, the same route OnExitBattle uses.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSG6_5 : CSBattleEndedManager
{
	/// <summary>
	/// Taken from the g6_1 manager and replaced on every OnMsg2 call; read by the personal point,
	/// personal rank and guild rank callbacks.
	/// </summary>
	private BattleEnded_CHAOS m_battleResultInfo;

	public CSG6_5()
	{
	}

	protected override void OnDestroy()
	{
		// Hands cleanup to the base class's Release.
		Release();
	}

	protected override void InitUIManager()
	{
		// Each key is a control name; its callback sets the result type through the out parameter
		// and returns the value for that control.
		SpecialControlHandler.Add("g6_5_1_0_Title", new ProcessSpecialControlFn(Onxxx_ResultTitleImage));
		SpecialControlHandler.Add("g6_5_2_1_Title", new ProcessSpecialControlFn(Onxxx_g6_5_2_1_Title));
		SpecialControlHandler.Add("g6_5_2_3_1_Name", new ProcessSpecialControlFn(Onxxx_g6_5_2_3_1_Name));
		SpecialControlHandler.Add("g6_5_2_3_2_Value", new ProcessSpecialControlFn(Onxxx_g6_5_2_3_2_Value));
		SpecialControlHandler.Add("g6_5_2_4_1_Name", new ProcessSpecialControlFn(Onxxx_g6_5_2_4_1_Name));
		SpecialControlHandler.Add("g6_5_2_4_2_Value", new ProcessSpecialControlFn(Onxxx_g6_5_2_4_2_Value));
		SpecialControlHandler.Add("g6_5_2_5_1_Value", new ProcessSpecialControlFn(Onxxx_g6_5_2_5_1_Value));
		SpecialControlHandler.Add("g6_5_2_5_2_Label", new ProcessSpecialControlFn(Onxxx_g6_5_2_5_2_Label));
		SpecialControlHandler.Add("g6_5_3_1_Title", new ProcessSpecialControlFn(Onxxx_g6_5_3_1_Title));
		SpecialControlHandler.Add("g6_5_3_3_1_Name", new ProcessSpecialControlFn(Onxxx_g6_5_3_3_1_Name));
		SpecialControlHandler.Add("g6_5_3_3_2_Value", new ProcessSpecialControlFn(Onxxx_g6_5_3_3_2_Value));
		SpecialControlHandler.Add("g6_5_3_4_1_Value", new ProcessSpecialControlFn(Onxxx_g6_5_3_4_1_Value));
		SpecialControlHandler.Add("g6_5_3_4_2_Label", new ProcessSpecialControlFn(Onxxx_g6_5_3_4_2_Label));
		SpecialControlHandler.Add("g6_5_4_1_2_Name", new ProcessSpecialControlFn(Onxxx_g6_5_4_1_2_Name));
		SpecialControlHandler.Add("g6_5_4_2_2_Name", new ProcessSpecialControlFn(Onxxx_g6_5_4_2_2_Name));
		SpecialControlHandler.Add("g6_5_4_Buttons", new ProcessSpecialControlFn(Onxxx_g6_5_4_Buttons));
		// Button handlers are named by string, so the OnClick methods must keep these exact names.
		this.InitButtonHandler();
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// Looked up on each message so the stored result is current; the manager is cast to CSG6_1
		// to reach GetBattleEnded, then to the chaos result type.
		UIManager2 uIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_1");
		if (uIManager != null)
		{
			m_battleResultInfo = (BattleEnded_CHAOS)(uIManager as CSG6_1).GetBattleEnded();
		}
		// The field is set before the base call so anything the base handling triggers can already
		// read this battle's result.
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public override void OnOpenAct()
	{
		// num accumulates delays: the top panel starts at 0s, the center after 0.3s and the bottom
		// after 0.6s, each growing for 0.3s, so the sequence ends at 0.9s.
		float num = 0f;
		float num2 = 0.3f;
		float num3 = 0.3f;
		float num4 = 0.3f;
		Transform gameObject = base.GetUIGameObject("g6_5_1_TopUI");
		Transform gameObject2 = base.GetUIGameObject("g6_5_2_CenterUI");
		Transform gameObject3 = base.GetUIGameObject("g6_5_3_BottomUI");
		// A y and z scale of 0 collapses the panel until the tween grows it to (1, 1, 1).
		gameObject.localScale = new Vector3(2f, 0f, 0f);
		LeanTween.scale(gameObject.gameObject, Vector3.one, num2);
		num += num2;
		gameObject2.localScale = new Vector3(2f, 0f, 0f);
		LeanTween.scale(gameObject2.gameObject, Vector3.one, num3).setDelay(num);
		num += num3;
		gameObject3.localScale = new Vector3(2f, 0f, 0f);
		LeanTween.scale(gameObject3.gameObject, Vector3.one, num4).setDelay(num);
		num += num4;
	}

	protected void InitButtonHandler()
	{
		base.EventButtonAdder("g6_5_4_1_Guild", "OnClick_g6_5_4_1_Guild");
		base.EventButtonAdder("g6_5_4_2_Prev", "OnClick_g6_5_4_2_Prev");
	}

	protected override void OnExitBattle()
	{
		// Leaving the battle takes the same route as the Prev button.
		this.OnClick_g6_5_4_2_Prev();
	}

	private void OnClick_g6_5_4_1_Guild()
	{
		long guildID_Me = CSPlayer.Instance.Get_GuildID_Me();
		long myAID = CSPlayer.Instance.GetMyAID();
		// Guild members get the guild list and chaos rank list requested, and no scene change
		// happens in that branch; players not in a guild go straight to the lobby city.
		if (GuildManager.Instance.IsGuildJoin(guildID_Me, myAID))
		{
			// Nothing in this method turns input back on after blocking it.
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			GuildManager.Instance.Request_GuildList();
			CSRankManager.Instance.RequestChaosRankList();
		}
		else
		{
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
		}
	}

	private void OnClick_g6_5_4_2_Prev()
	{
		// The IsDirectPlunder flag sends the player to the lobby city instead of the guild chaos
		// scene.
		if (CSRankManager.Instance.IsDirectPlunder)
		{
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
		}
		else
		{
			TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDCHAOS);
		}
	}

	private string Onxxx_ResultTitleImage(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// The title is an image, so the result type is ImageName rather than StringName.
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		result = "LOCALIZE_BattleResult_1006";
		return result;
	}

	private string Onxxx_g6_5_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_5__1");
	}

	private string Onxxx_g6_5_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_5__2");
	}

	private string Onxxx_g6_5_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		// A negative value leaves the label empty; e.g. 12345 formats as "12,345" where the
		// current culture groups digits with commas.
		long gainPopular = m_battleResultInfo.gainPopular;
		if (gainPopular >= 0L)
		{
			result = string.Format("{0:N0}", new object[]
			{
				gainPopular
			});
		}
		return result;
	}

	private string Onxxx_g6_5_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_5__3");
	}

	private string Onxxx_g6_5_2_4_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long guildID_Me = CSPlayer.Instance.Get_GuildID_Me();
		// A guild ID of 0 or less, or no member record for this player, leaves the label empty;
		// otherwise the member's value for key 18123 goes through GetString_Currency.
		if (guildID_Me > 0L)
		{
			GuildMember guildMember = GuildManager.Instance.Find_GuildMember(guildID_Me, CSPlayer.Instance.GetMyAID());
			if (guildMember != null)
			{
				long varValue = guildMember.GetVarValue(18123L);
				result = CSUtils.Instance.GetString_Currency(varValue);
			}
		}
		return result;
	}

	private string Onxxx_g6_5_2_5_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long personalOrder = m_battleResultInfo.personalOrder;
		// A rank above 0 is put into the CSG6_5__4 format; rank 0 or less shows CSG6_5__5 with the
		// label restyled.
		if (personalOrder > 0L)
		{
			result = string.Format(CSUtils.GetLocalString("CSG6_5__4"), new object[]
			{
				personalOrder
			});
		}
		else
		{
			UILabel component = cgo.GetComponent<UILabel>();
			if (component)
			{
				// Font size and pivot are set only in this branch; the ranked branch leaves the
				// label's existing style as it is.
				component.fontSize = 30;
				component.pivot = UIWidget.Pivot.Center;
			}
			result = CSUtils.GetLocalString("CSG6_5__5");
		}
		return result;
	}

	private string Onxxx_g6_5_2_5_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long personalOrder = m_battleResultInfo.personalOrder;
		// The suffix appears only when ranked, pairing with the number from g6_5_2_5_1_Value;
		// unranked players get an empty label.
		if (personalOrder > 0L)
		{
			result = CSUtils.GetLocalString("CSG6_16__11");
		}
		return result;
	}

	private string Onxxx_g6_5_3_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_5__6");
	}

	private string Onxxx_g6_5_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_5__7");
	}

	private string Onxxx_g6_5_3_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		// No guild, or a negative value for key 18024, leaves the label empty.
		Guild myGuild = GuildManager.Instance.GetMyGuild();
		if (myGuild != null)
		{
			long varValue = myGuild.GetVarValue(18024L);
			if (varValue >= 0L)
			{
				result = string.Format("{0:N0}", new object[]
				{
					varValue
				});
			}
		}
		return result;
	}

	private string Onxxx_g6_5_3_4_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long guildOrder = m_battleResultInfo.GuildOrder;
		// Unlike the personal rank, the unranked branch here keeps the label's style unchanged.
		if (guildOrder > 0L)
		{
			result = string.Format(CSUtils.GetLocalString("CSG6_5__8"), new object[]
			{
				guildOrder
			});
		}
		else
		{
			result = CSUtils.GetLocalString("CSG6_5__9");
		}
		return result;
	}

	private string Onxxx_g6_5_3_4_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		// Returns the suffix even when the guild is unranked, unlike the personal-rank label.
		result = CSUtils.GetLocalString("CSG6_16__11");
		return result;
	}

	private string Onxxx_g6_5_4_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_5__10");
	}

	private string Onxxx_g6_5_4_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG6_5__11");
	}

	private string Onxxx_g6_5_4_Buttons(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Used only for its side effect: it returns null with ScriptNameType.None.
		resultType = ScriptNameType.None;
		GameObject gameObject = base.GetGameObject("g6_5_4_1_Guild");
		// The Guild button is hidden only when the screen was reached from the chaos log UI and
		// the button object exists.
		if (CSRankManager.Instance.IsFromChaosLogUI && gameObject)
		{
			gameObject.SetActive(false);
		}
		return null;
	}
}
