/*
 * Drives a HUD window by binding named UI controls to handler methods that read player, global and
 * server state. Each Onxxx handler either returns text or an image name, flagged through
 * resultType, or changes its control directly by setting alpha, button state, position or a
 * progress bar. Two effect objects are kept in fields: the refresh handlers create them on demand
 * and remove them when their flag clears, and OnDestroy removes any still alive. One handler also
 * restarts a coroutine that rewrites the order timer label every second until the player's order
 * count reaches its maximum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;

public class CSG2_1 : CSHUDController {
	// Local Variable
	private GameObject m_EffectGO = null;
	/// <summary>
	/// Effect shown on the share-server button; managed by Onxxx_g2_1_2_1_ShareServerBtn the same
	/// way as m_EffectGO, but keyed on the server type and the value 12204.
	/// </summary>
	private GameObject m_ServerEffectGO = null;

	public CSG2_1()
	{
	}

	protected override void OnDestroy() {
        // Release runs first, then the free-war and server-move effects are destroyed with this window.
        Release();
		// DestroyImmediate does not null the field, but Unity's overloaded == treats a destroyed
		// object as null, so these checks stay valid after a handler has already removed the
		// effect.
		if (m_EffectGO != null)
		{
            DestroyImmediate(m_EffectGO);
        }
		if (m_ServerEffectGO != null)
		{
            DestroyImmediate(m_ServerEffectGO);
        }
    }

	public override void		OnBackButton()
	{
		// Back does not just close this window; it opens the "g2_12" window.
		TSingleton<UIPrefabManager>.Instance.UIOpen ("g2_12", true, false);
	}

	protected override void InitUIManager()
	{
		// Each key is a control name in the window, and the delegate supplies that control's
		// content. A handler whose method name differs from its key still serves the key it is
		// registered under.
		SpecialControlHandler.Add("g2_1_1_1_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_1_1_1_Icon));
		SpecialControlHandler.Add("g2_1_1_1_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_1_2_1_Name));
		SpecialControlHandler.Add("g2_1_1_1_3_1_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_1_3_1_Level));
		SpecialControlHandler.Add("g2_1_1_1_4_EXP", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_1_4_EXP));
		// The "g2_1_1_1_4_2_Value" label is served by the method named with 4_1, which formats the
		// same experience ratio as text.
		SpecialControlHandler.Add("g2_1_1_1_4_2_Value", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_1_4_1_Value));

		SpecialControlHandler.Add("g2_1_1_2_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_2_1_2_Label));
		SpecialControlHandler.Add("g2_1_1_2_1_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_2_1_4_Label));
		SpecialControlHandler.Add("g2_1_1_2_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_2_2_2_Label));
		SpecialControlHandler.Add("g2_1_1_2_3_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_2_3_2_Label));
		SpecialControlHandler.Add("g2_1_1_2_4_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_2_4_2_Label));

		SpecialControlHandler.Add("g2_1_1_1_5_1_Year", new UIManager2.ProcessSpecialControlFn(Onxxx_YearLabel));
		SpecialControlHandler.Add("g2_1_1_1_5_2_Season", new UIManager2.ProcessSpecialControlFn(Onxxx_SeasonLabel));

		SpecialControlHandler.Add("g2_1_1_8_HotTime", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_8_HotTime));
		SpecialControlHandler.Add("g2_1_1_8_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_8_1_Label));

		SpecialControlHandler.Add("g2_1_1_9_Buff", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_9_Buff));
		SpecialControlHandler.Add("g2_1_1_9_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_9_2_Label));

		SpecialControlHandler.Add("g2_1_1_10_ReturnBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_10_ReturnBtn));
		SpecialControlHandler.Add("g2_1_1_10_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_1_10_1_Label));

		// The free-war button and its label in the g2_1_2 group reuse handlers named after g2_3
		// controls.
		SpecialControlHandler.Add("g2_1_2_0_FreeWarBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_3_4_2_FreeWarBtn));
		SpecialControlHandler.Add("g2_1_2_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_3_4_2_2_Label));

		SpecialControlHandler.Add("g2_1_2_1_ShareServerBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_2_1_ShareServerBtn));
		SpecialControlHandler.Add("g2_1_2_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_2_1_0_Label));

		SpecialControlHandler.Add("g2_1_3_0_Desc", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_3_0_Desc));
		SpecialControlHandler.Add("g2_1_3_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g2_1_3_0_1_Label));

		// The message button also gets a click handler (OnClickMail) in InitButtonHandler, so it
		// has both a content handler and a click route.
		SpecialControlHandler.Add("g2_1_1_5_MessageBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_OnRegisterAlarm));

		// init button handler
		InitButtonHandler();
	}

	/// <summary>
	/// Handlers are named here by string rather than by delegate, so the compiler does not check
	/// these names; renaming a click method below requires changing the matching string.
	/// </summary>
	protected void	InitButtonHandler()
	{
		// Four buttons share OnClickMoneyPlus and differ only by the integer passed as the third
		// argument.
		EventButtonAdder("g2_1_1_2_1_3_Btn", "OnClickMoneyPlus", 40);
		EventButtonAdder("g2_1_1_2_2_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g2_1_1_2_3_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g2_1_1_2_4_3_Btn", "OnClickMoneyPlus", 20);
		EventButtonAdder("g2_1_1_3_ChatBtn", "OnClickChatting");
		EventButtonAdder("g2_1_1_5_MessageBtn", "OnClickMail");

		EventButtonAdder("g2_1_1_7_2_1_Achievements", "OnClick_g2_1_1_7_2_1_Achievements");
		EventButtonAdder("g2_1_1_7_2_2_Leaderboards", "OnClick_g2_1_1_7_2_2_Leaderboards");
		EventButtonAdder("g2_1_1_7_2_3_Quests", "OnClick_g2_1_1_7_2_3_Quests");

		EventButtonAdder("g2_1_1_8_0_HotTimeBtn", "OnClick_g2_1_1_8_0_HotTimeBtn");

		EventButtonAdder("g2_1_1_9_1_BuffBtn", "OnClick_g2_1_1_9_1_BuffBtn");

		// Both the g2_1_1_10 button and the g2_1_2 share-server button route to
		// OnClick_ShareServerBtn, so the level check applies to each.
		EventButtonAdder("g2_1_1_10_0_Btn", "OnClick_ShareServerBtn");

		EventButtonAdder("g2_1_2_0_FreeWarBtn", "OnClick_FreeWarBtn");
		EventButtonAdder("g2_1_2_1_ShareServerBtn", "OnClick_ShareServerBtn");

	}

	public override void OnMsg2(string uiObjectName , UIMessage msgID,long VarKeyName , long VarKeyValue,string a_strPar)
	{
		// Removes this window's name from the UI stack before the base class handles the message.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);
		base.OnMsg2(uiObjectName , msgID ,VarKeyName , VarKeyValue,a_strPar );
	}
	#region EventButtonCliker List
	private void OnClick_g2_1_1_7_2_1_Achievements()
	{
		TSingleton<SGGoogleManager>.Instance.ShowGooglePlayAchievements();
	}

	private void OnClick_g2_1_1_7_2_2_Leaderboards()
	{
	}

	private void OnClick_g2_1_1_7_2_3_Quests()
	{
	}
	
	private void OnClick_g2_1_1_8_0_HotTimeBtn()
	{
		// The cast assumes UIOpen returns a CSG35_1 for "g35_1"; InitUI runs only when a window
		// came back.
		CSG35_1 window = (CSG35_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g35_1", true, false);
		if(window != null)
		{
			window.InitUI();
		}
	}
	
	private void OnClick_g2_1_1_9_1_BuffBtn()
	{
		CSG2_15 window = (CSG2_15)TSingleton<UIPrefabManager>.Instance.UIOpen("g2_15", true, false);
		if(window != null)
		{
			window.InitUI();
		}
	}

	private void OnClick_FreeWarBtn()
	{
		// Sends the free-war info request, then reports quest event 1512 for the
		// "g24_1_2_1_4_0_BG" control.
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0();
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g24_1_2_1_4_0_BG");
	}

	private void OnClick_ShareServerBtn()
	{
		long level = CSUsersInfo.Instance.GetPlayerLevel(0);
		// Players below level 11 get a system message and no server change is requested. For
		// example, level 10 shows the message and level 11 calls ReqChangeGameServer.
		if(level < 11)
		{
			MsgSystem2.Instance.OnMessage("SYS_LIMIT_LEVEL_SHARESERVER");
		}
		else
		{
			CSPlayer.Instance.ReqChangeGameServer();
		}
	}
	#endregion
	
	#region Handler
	/// <summary>
	/// resultType tells the caller how to read the returned string; here it is an image name. The
	/// portrait column is read only when both the leader commander id and its commander TID are
	/// positive, otherwise the result is empty.
	/// </summary>
	private string Onxxx_g2_1_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string resultString = string.Empty;

		long ldrTID = CSPlayer.Instance.GetLeaderCommander();
		if(ldrTID > 0)
		{
			long lCommanderTID = CSPlayer.Instance.GetCMD_TID(ldrTID);
			if(lCommanderTID > 0)
			{
				resultString = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", lCommanderTID);
			}
		}
		return resultString;
	}
	
	private string Onxxx_g2_1_1_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string resultString = string.Empty;

		resultString = CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetMyAID());
		return resultString;
	}

	private string Onxxx_g2_1_1_1_3_1_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		string resultString = string.Empty;

		// A level of 0 or below gives an empty label instead of "0".
		long level = CSUsersInfo.Instance.GetPlayerLevel(CSPlayer.Instance.GetMyAID());
		if(level > 0)		
		{
			resultString = level.ToString();
		}
		return resultString;
	}
	/// <summary>
	/// Sets the progress bar directly and returns no text. With nation_exp 250 and maxExp 1000 the
	/// bar value is 0.25. When maxExp reaches DEF_USER_EXP_MAX, the bar object is deactivated
	/// instead.
	/// </summary>
	private string Onxxx_g2_1_1_1_4_EXP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		long nation_level = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
		long nation_exp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10024);
		long maxExp = CSVDataParser.Instance.GetCSVIntData ("PExp", "PEXP_REQ", nation_level);

		UIProgressBar pb = cgo.GetComponent<UIProgressBar>();
		if(pb != null)
		{
			if(maxExp < CSReadOnly.DEF_USER_EXP_MAX)
			{
				pb.value = (float)nation_exp / (float)maxExp;
			}
			else
			{
				cgo.SetActive(false);
			}
			
		}

		// Passes the current and required experience as parameters to the "g2_1_1_1_4_0_BG"
		// control, so that control is refreshed with the same pair of numbers.
		List<long> expPar = new List<long>();
		expPar.Add(nation_exp);
		expPar.Add(maxExp);
		GameObject exp_go = GetGameObject("g2_1_1_1_4_0_BG");
		if(exp_go != null)		
		{
			UpdateControl(exp_go, 0, 0, expPar);
		}

		return string.Empty;
	}
	private string Onxxx_g2_1_1_1_4_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		string resultString = string.Empty;
		
		return resultString;
	}
	/// <summary>
	/// Repeats the level and experience reads made by the EXP handler so it can work on its own.
	/// With nation_exp 250 and maxExp 1000 it returns "25.00%"; at or above DEF_USER_EXP_MAX it
	/// returns "MAX".
	/// </summary>
	private string Onxxx_g2_1_1_1_4_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string resultString = string.Empty;
		
		long nation_level = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10030);
		long nation_exp = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10024);
		long maxExp = CSVDataParser.Instance.GetCSVIntData ("PExp", "PEXP_REQ", nation_level);
		if(maxExp < CSReadOnly.DEF_USER_EXP_MAX)
		{
			float t_cost = ((float)nation_exp / (float)maxExp) * 100;
			resultString = string.Format("{0:F2}%", t_cost);
		}
		else
		{
			resultString = "MAX";
		}

		return resultString;
	}

	/// <summary>
	/// Always returns the all-order string. The label's y position is moved only when the order
	/// count is non-negative: it is set to -2 at or above the maximum and to 6 below it, with x and
	/// z kept.
	/// </summary>
	private string Onxxx_g2_1_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		long my_order = CSPlayer.Instance.GetMyOrder();
		if(my_order >= 0)
		{
			// 사령부 계명수 최대면 UI 하향(체력바 올림)
			if(my_order >= CSPlayer.Instance.GetMaxOrder())
			{
				Vector3 temp = cgo.transform.localPosition;
				temp.y = -2f;
				cgo.transform.localPosition = temp;
			}
			else
			{
				Vector3 temp = cgo.transform.localPosition;
				temp.y = 6;
				cgo.transform.localPosition = temp;
			}
		}

		return CSPlayer.Instance.GetString_AllOrder();
	}

	/// <summary>
	/// Returns no text; the label is filled by the coroutine. Stopping by name first keeps repeated
	/// refreshes from running two loops on one label, because a coroutine started with a string
	/// name can be stopped by that name.
	/// </summary>
	private string Onxxx_g2_1_1_2_1_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		StopCoroutine("OnUpdateOrderTimeCoroutine");
		StartCoroutine("OnUpdateOrderTimeCoroutine", cgo);

		return string.Empty;
	}

	/// <summary>
	/// The gold, silver-check and silver labels all show a negative amount as empty. Otherwise N0
	/// adds digit grouping with no decimals, e.g. 1234567 becomes "1,234,567" in an en-US culture.
	/// </summary>
	private string Onxxx_g2_1_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;

		string resultString = string.Empty;
		long gold = CSPlayer.Instance.GetMyGoldOnly();
		if(gold >= 0)
		{
			resultString = string.Format("{0:N0}", gold);
		}
		return resultString;
	}
	private string Onxxx_g2_1_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		
		string resultString = string.Empty;
		long silverCheck = CSPlayer.Instance.GetMySilverCheck();
		if(silverCheck >= 0)
		{
			resultString = string.Format("{0:N0}",silverCheck);
		}
		return resultString;
	}
	private string Onxxx_g2_1_1_2_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		
		string resultString = string.Empty;
		long silver = CSPlayer.Instance.GetMySilver();
		if(silver >= 0)
		{
			resultString = string.Format("{0:N0}",silver);
		}
		return resultString;
	}

	private string Onxxx_YearLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		
		string resultString = string.Empty;
		
		// GetData sets year through its out parameter; the number is then followed by the
		// localized "CSG2_1__1" text.
		long year = 0;
		GlobalInfo.Instance.GetData(12003, out year);
		resultString = year + CSUtils.GetLocalString("CSG2_1__1");

		return resultString;
	}
	/// <summary>
	/// Builds an NGUI colour-tagged string. Season 2 gives "[" + the summer colour + "]" + the text
	/// for "CSG2_1__3" + "[-]". A season outside 1 to 4 leaves both the colour and the text empty,
	/// giving "[][-]".
	/// </summary>
	private string Onxxx_SeasonLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		
		string resultString = string.Empty;

		string color = string.Empty;
		long season = GlobalInfo.Instance.GetSeason();
		if(season >= 1 && season <= 4)
		{
			// The switch works on season - 1, so seasons 1 to 4 map to cases 0 to 3; the range
			// check above keeps other values out of both switches.
			switch(season - 1)
			{
			case 0:
				color = CSReadOnly.COLOR_HEX_GREEN_SPRING;
				break;
			case 1:
				color = CSReadOnly.COLOR_HEX_YELLOW_SUMMER;
				break;
			case 2:
				color = CSReadOnly.COLOR_HEX_ORANGE_FALL;
				break;
			case 3:
				color = CSReadOnly.COLOR_HEX_WHITE_WINTER;
				break;
			}
		}
		resultString = "[" + color + "]";
		if(season >= 1 && season <= 4)
		{
			switch(season - 1)
			{
			case 0:
				resultString += CSUtils.GetLocalString("CSG2_1__2");
				break;
			case 1:
				resultString += CSUtils.GetLocalString("CSG2_1__3");
				break;
			case 2:
				resultString += CSUtils.GetLocalString("CSG2_1__4");
				break;
			case 3:
				resultString += CSUtils.GetLocalString("CSG2_1__5");
				break;
			}

		}
		resultString += "[-]";
		
		return resultString;
	}

	private string Onxxx_g2_1_1_8_HotTime(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		
		// hot time
		TSingleton<CSUIManagerUtils>.Instance.UpdateHotTimeIcon();
		
		return string.Empty;
	}

	private string Onxxx_g2_1_1_8_1_Label(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		
		string resultString = string.Empty;

		resultString = CSUtils.GetLocalString("CSG2_1__6");
		
		return resultString;
	}
	
	/// <summary>
	/// Shows the buff control only on a GameServerType server where the nation has a private buff,
	/// and then also refreshes the hot-time icon. Every other case sets alpha 0, which hides the
	/// control while leaving it active.
	/// </summary>
	private string Onxxx_g2_1_1_9_Buff(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		// 서버 타입 체크
		long gameServerID = GlobalConfig.Instance.CurGameServerID;
		CSGlobalGameServerInfo.GameServerData gameServerData = CSGlobalGameServerInfo.Instance.GetGameServerData(gameServerID);
		if(gameServerData.ServerType == ServerRoleType.GameServerType)
		{
			if(CSPlayer.Instance.GetPlayerNation().IsExistPrivateBuff())
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
				// hot time
				TSingleton<CSUIManagerUtils>.Instance.UpdateHotTimeIcon();
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);		
			}
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);		
		}
		return string.Empty;
	}
	private string Onxxx_g2_1_1_9_2_Label(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_1__7");
	}
	
	/// <summary>
	/// Visible only on a ShareGameServerType server, which is the reverse of the buff and
	/// share-server controls that show only on GameServerType.
	/// </summary>
	private string Onxxx_g2_1_1_10_ReturnBtn(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		
		// 서버 타입 체크
		long gameServerID = GlobalConfig.Instance.CurGameServerID;
		CSGlobalGameServerInfo.GameServerData gameServerData = CSGlobalGameServerInfo.Instance.GetGameServerData(gameServerID);
		if(gameServerData.ServerType == ServerRoleType.ShareGameServerType)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);		
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);	
		}
		return string.Empty;
	}
	private string Onxxx_g2_1_1_10_1_Label(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_1__9");
	}
	
	/// <summary>
	/// When the global value 12011 is 1, the button is set to state 1f and one effect is created if
	/// none exists; repeated refreshes reuse it. Any other value sets the button to state 0f and
	/// destroys the effect.
	/// </summary>
	private string Onxxx_g2_3_4_2_FreeWarBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		long getValue = 0;
		GlobalInfo.Instance.GetData(12011, out getValue);
		if( getValue == 1 )
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);

			if(m_EffectGO == null)
			{
				m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_timepvp_icon", Vector3.zero);
                m_EffectGO.transform.localScale = Vector3.one;
                // Copies the button's world position into the effect's localPosition.
                m_EffectGO.transform.localPosition = new Vector3(cgo.transform.position.x, cgo.transform.position.y, cgo.transform.position.z);
			}
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0f, true);

			if(m_EffectGO != null)
			{
				DestroyImmediate(m_EffectGO);
			}
		}
		
		return string.Empty;
	}
	
	private string Onxxx_g2_3_4_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) 
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_3__12");
	}

	/// <summary>
	/// The button is set to state 1f with its effect only when the current server is GameServerType
	/// and the value 12204 equals 1. Both other paths set state 0f and destroy any existing effect.
	/// </summary>
	private string Onxxx_g2_1_2_1_ShareServerBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;

		// 서버 타입 체크
		long gameServerID = GlobalConfig.Instance.CurGameServerID;
		CSGlobalGameServerInfo.GameServerData gameServerData = CSGlobalGameServerInfo.Instance.GetGameServerData(gameServerID);
		if(gameServerData.ServerType == ServerRoleType.GameServerType)
		{

			long changeGameServerFlag;
			GlobalInfo.Instance.GetData(12204, out changeGameServerFlag);
			if( changeGameServerFlag == 1 )
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);

				if(m_ServerEffectGO == null)
				{
					m_ServerEffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_serverpvp_icon", Vector3.zero);
	                m_ServerEffectGO.transform.localScale = Vector3.one;
	                m_ServerEffectGO.transform.localPosition = new Vector3(cgo.transform.position.x, cgo.transform.position.y, cgo.transform.position.z);
				}
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0f, true);

				if(m_ServerEffectGO != null)
				{
					DestroyImmediate(m_ServerEffectGO);
				}
			}
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0f, true);

			if(m_ServerEffectGO != null)
			{
				DestroyImmediate(m_ServerEffectGO);
			}
		}

		return string.Empty;		
	}

	private string Onxxx_g2_1_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) 
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_1__8");
	}

	/// <summary>
	/// Shows the description only on a ShareGameServerType server, matching the return button's
	/// rule.
	/// </summary>
	private string Onxxx_g2_1_3_0_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) 
	{
		resultType = ScriptNameType.None;
		
		// 서버 타입 체크
		long gameServerID = GlobalConfig.Instance.CurGameServerID;
		CSGlobalGameServerInfo.GameServerData gameServerData = CSGlobalGameServerInfo.Instance.GetGameServerData(gameServerID);
		if(gameServerData.ServerType == ServerRoleType.ShareGameServerType)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1f);		
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0f);
		}

		return null;
	}
	private string Onxxx_g2_1_3_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1) 
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_1__10");
	}
	#endregion

	#region Coroutine

	/// <summary>
	/// Ends at once and clears the label if user command 31 is not found. Otherwise, once a second,
	/// it writes the command's remaining time after passing it through FirstNextSTR with ":". When
	/// the order count reaches its maximum it exits the loop and clears the label. Unity also stops
	/// the loop when this object is destroyed or when StopCoroutine is called with this name.
	/// </summary>
	private IEnumerator		OnUpdateOrderTimeCoroutine(GameObject a_GO)
	{
		if(a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if(a_Label != null)
			{
				long userCommandUID = 31;
				UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);
				if(userCommand != null)
				{
					while(true)
					{
						// update time
						if(IsMaxOrder() == false)
						{
							string restTime = userCommand.GetRestTimeSTR();
							a_Label.text = CSUtilManager.FirstNextSTR(restTime, ":");
						}
						else
						{
							break;
						}
						yield return new WaitForSeconds(1f);
					}
				}

				a_Label.text = string.Empty;
			}
		}
		
		yield return null;
	}
	#endregion

	#region Global Function
	/// <summary>
	/// A negative order count is never treated as the maximum; any value at or above GetMaxOrder
	/// is.
	/// </summary>
	private bool	IsMaxOrder()
	{
		bool a_IsMax = false;
		
		long orderMy = CSPlayer.Instance.GetMyOrder();
		if(orderMy >= 0)
		{
			if((orderMy >= CSPlayer.Instance.GetMaxOrder()))
			{
				a_IsMax = true;
			}
		}

		return a_IsMax;
	}

	/// <summary>
	/// Moves two labels vertically while keeping their x and setting z to 0: to -4 and -18 when
	/// a_IsMove is true, and to -10 and -24 when it is false.
	/// </summary>
	private void	OnUpdateOrderPosition(bool a_IsMove)
	{
		GameObject cgoOdLa = GetGameObject("g2_1_1_2_3_2_Label");
		if(cgoOdLa != null)
		{
			if(a_IsMove == true)
			{
				cgoOdLa.transform.localPosition = new Vector3(cgoOdLa.transform.localPosition.x, -4, 0);
			}
			else
			{
				cgoOdLa.transform.localPosition = new Vector3(cgoOdLa.transform.localPosition.x, -10, 0);
			}
		}

		GameObject cgoOdPr = GetGameObject("g2_1_1_2_3_4_Label");
		if(cgoOdPr != null)
		{
			if(a_IsMove == true)
			{
				cgoOdPr.transform.localPosition = new Vector3(cgoOdPr.transform.localPosition.x, -18, 0);
			}
			else
			{
				cgoOdPr.transform.localPosition = new Vector3(cgoOdPr.transform.localPosition.x, -24, 0);
			}
		}
	}
	#endregion
}
