/*
 * Drives an NGUI screen that lists up to five rival players, lets the user inspect or duel one,
 * and shows a refresh countdown. Rival ids are read from player data, packed into a list and
 * loaded into the grid, where each row's key is its position and par1 holds the rival id. The
 * per-control handlers registered in InitUIManager read par1 back through m_GridBuilder to fill
 * each row's icon, level, name, score, power, point and result, so they return empty content until
 * the grid has been built. A duel click saves its target in two fields, and the confirm method
 * later sends them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LanvoTra;

public class CSG21_2 : UIManager2
{
	/// <summary>
	/// Builder that owns the current rival rows. Every row handler returns an empty result while it
	/// is null; it is dropped on UI_INIT and replaced on each rebuild of the rival grid.
	/// </summary>
	NGUIGridBuilder m_GridBuilder;
	/// <summary>
	/// Rival id saved by a duel click so OnCheckSquadFormationStateConfirm can send it, possibly
	/// after the click handler has returned.
	/// </summary>
	long m_SaveAID;
	/// <summary>
	/// One-based row number saved with m_SaveAID; it is the packed list position plus one, not the
	/// rival's slot.
	/// </summary>
	long m_SaveKEY;

	/// <summary>
	/// Per-row duel outcome that DuelResultState decodes from a stored value: 1 is WIN, 2 is LOSE,
	/// and anything else, including a missing key, is NONE.
	/// </summary>
	enum RESULT_STATE
	{
		NONE,
		WIN,
		LOSE,
	};


	protected override void OnDestroy() { Release(); }
	/// <summary>
	/// Maps each control name to the handler that produces its content. Grid-row handlers receive
	/// the row key as a_KeyValue, and the buttons are wired afterwards by InitButtonHandler.
	/// </summary>
	protected override void InitUIManager()
	{
		{
			// ImageName results are sprite names and StringName results are text; handlers
			// returning None act on the GameObject directly and return an empty string.
			SpecialControlHandler.Add("g21_2_2_1_1_1_1_Icon"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_1_1_Icon));
			SpecialControlHandler.Add("g21_2_2_1_1_2_Level"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_2_Level));
			SpecialControlHandler.Add("g21_2_2_1_1_4_Name"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_4_Name));
			SpecialControlHandler.Add("g21_2_2_1_1_5_Score"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_5_Score));
			SpecialControlHandler.Add("g21_2_2_1_1_6_Force"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_6_Force));
			SpecialControlHandler.Add("g21_2_2_1_1_6_0_Value"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_6_0_Value));
			SpecialControlHandler.Add("g21_2_2_1_1_7_Point"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_7_Point));
			SpecialControlHandler.Add("g21_2_2_1_1_9_DuelBtn"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_9_DuelBtn));
			SpecialControlHandler.Add("g21_2_2_1_1_9_1_Title"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_9_1_Title));
			SpecialControlHandler.Add("g21_2_2_1_1_9_2_Icon"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_9_2_Icon));
			SpecialControlHandler.Add("g21_2_2_1_1_9_3_AP"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_9_3_AP));
			SpecialControlHandler.Add("g21_2_2_1_1_11_Result"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_11_Result));
			SpecialControlHandler.Add("g21_2_2_1_1_12_PowerIcon"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_12_PowerIcon));
			SpecialControlHandler.Add("g21_2_2_1_1_10_4_Deco"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_1_1_10_4_Deco));
			SpecialControlHandler.Add("g21_2_2_2_1_Name"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_2_1_Name));
			SpecialControlHandler.Add("g21_2_2_2_2_Value"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_2_2_Value));
			SpecialControlHandler.Add("g21_2_2_2_3_1_Name"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_2_3_1_Name));
			SpecialControlHandler.Add("g21_2_2_2_3_2_Icon"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_2_3_2_Icon));
			SpecialControlHandler.Add("g21_2_2_2_3_3_Amount"
					, new ProcessSpecialControlFn(Onxxx_g21_2_2_2_3_3_Amount));
		}

		InitButtonHandler();
	}

	/// <summary>
	/// Closing goes beyond this screen: it destroys the g21_7 asset object and deletes the g21_3,
	/// g21_2 and g21_1 UIs, this one included.
	/// </summary>
	public override void OnBackButton()
	{
		CS2DAssetManager.Instance.DestroyGO("g21_7");
		UIPrefabManager.Instance.UIDelete("g21_3");
		UIPrefabManager.Instance.UIDelete("g21_2");
		UIPrefabManager.Instance.UIDelete("g21_1");
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Every message, not only UI_INIT, first removes this object's name from the UI stack
		// before being handled.
		UIPrefabManager.Instance.RemoveUIStack(name);

		if (a_MessageID == UIMessage.UI_INIT)
		{
			// Destroying the old rows and dropping the builder makes the row handlers return empty
			// until UpdateGridControls builds the grid again.
			if (m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
				m_GridBuilder = null;
			}
		}

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}


	//=========================================================================================
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if (a_GO != null)
		{
			UIToggle tgl = a_GO.GetComponent<UIToggle>();
			if (tgl != null && tgl.value == true)
			{
				long key = a_GO.GetComponent<UIContents>().GetKeyValue();
			}
		}
	}
	//=========================================================================================
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls (a_GO, a_GridBuilder, a_KeyValue);

		// Only the rival grid is rebuilt. Both the previously held builder and the incoming one
		// are cleared before the refill, so updating the same grid again does not duplicate rows.
		if (a_GO.name == "g21_2_2_1_Grid" && a_GridBuilder != null)
		{
			if (m_GridBuilder != null)
				m_GridBuilder.ClearAndDestroy(this);
			a_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder = a_GridBuilder;
			// Row key i is the position in the packed list and par1 is the rival id; for example,
			// with rivals in slots 1, 3 and 4, rows 0, 1 and 2 hold those three ids.
			List<long> l_UserInfos = GetUserAIDList();
			for(int i=0; i<l_UserInfos.Count; ++i)
			{
				SortingData2 l_SortData = new SortingData2();
				l_SortData.KeyValue = i;
				l_SortData.par1 = l_UserInfos[i];
				m_GridBuilder.AddData(i, l_SortData);
			}
			// Layout happens once, after every row has been added.
			m_GridBuilder.ReMakeTable(this, false);
		}
	}

	#region BUTTON Handler
	protected void InitButtonHandler()
	{
		// Each button passes its own GameObject, whose UIContents key is the row key used to look
		// up the rival.
		EventButtonAdder_ParamGameObject("g21_2_2_1_1_8_InfoBtn", "OnClick_g21_2_2_1_1_8_InfoBtn");
		EventButtonAdder_ParamGameObject("g21_2_2_1_1_9_DuelBtn", "OnClick_g21_2_2_1_1_9_DuelBtn");
		EventButtonAdder_ParamGameObject("g21_2_2_2_3_ChangeBtn", "OnClick_g21_2_2_2_3_ChangeBtn");
	}

	void OnClick_g21_2_2_1_1_8_InfoBtn(GameObject a_GO)
	{
		UIContents l_UIContent = a_GO.GetComponent<UIContents>();
		if(l_UIContent != null)
		{
			long l_KeyValue = l_UIContent.GetKeyValue();
			// A negative key or a rival id of zero or less sends no request.
			if(l_KeyValue >= 0)
			{
				long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)l_KeyValue);
				if (l_TargetAID > 0)
				{
					CSGameConnector.Instance.RequestScoutUserInfo(l_TargetAID);	
				}
			}
		}
	}

	void OnClick_g21_2_2_1_1_9_DuelBtn(GameObject a_GO)
	{
		// A remaining duel count of zero turns the click into a purchase prompt instead of a duel.
		long l_AttemptCnt = CSPlayer.Instance.GetMyDuelOrder();
		if (l_AttemptCnt == 0)
		{
			long order = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, LanvoTra.dbCmdEnums.LC_MY_COMPE_ORDERING);
			//당일 주문횟수 모두 소비!
			List<long> l_Param = new List<long>();
			// The price passed on grows with the stored ordering count: count 0 gives 5 and count
			// 2 gives 15.
			l_Param.Add(5 * (order + 1));
			MsgSystem2.Instance.OnMessage("SYS_RESOURCE_BUY_ORDER", 0, 0, null, l_Param, null);
		}
		else
		{
			UIContents l_UIContent = a_GO.GetComponent<UIContents>();
			if(l_UIContent != null)
			{
				long l_KeyValue = l_UIContent.GetKeyValue();
				if(l_KeyValue >= 0)
				{
					long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)l_KeyValue);
					if(l_TargetAID > 0)
					{
						m_SaveAID = l_TargetAID;
						// Row 0 is saved as 1, row 1 as 2, and so on.
						m_SaveKEY = (l_KeyValue + 1);
	
						// The request goes out immediately only when the formation check passes;
						// otherwise nothing is sent from here and the saved values wait for the
						// public confirm method.
						if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState(defPCCOMMAND.CG_ATTACK_COMPETE_PAR2))
	                    {
	                        OnCheckSquadFormationStateConfirm();
	                    }
					}
				}
			}
		}
	}

    public void OnCheckSquadFormationStateConfirm()
    {
        // Sends whatever target was last saved; before any duel click both fields are still zero.
        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_ATTACK_COMPETE_PAR2(m_SaveAID, m_SaveKEY);
    }

	void OnClick_g21_2_2_2_3_ChangeBtn(GameObject a_GO)
	{
		long l_time = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, dbCmdEnums.LC_MY_COMPE_WHEN);
		if(true == TSingleton<CSTimeManager>.Instance.IsRestTime(l_time))
		{
			//일단 갱신.
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_COMPETE_LIST_PAR0();
		}
		else
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_COMPETE_LIST_PAR0();
		}
	}

	#endregion

	#region CONTROL Handler
	/// <summary>
	/// Each row handler follows the same pattern: it looks up the row's rival id through
	/// m_GridBuilder and returns empty when the builder is null or the id is not positive. Here the
	/// rival's portrait TID is mapped to an image name through the CommanderTID CSV table, and a
	/// TID of zero or less leaves it empty.
	/// </summary>
	string Onxxx_g21_2_2_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_icon = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_PlayerAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_PlayerAID > 0)
			{
				long TID = CSPlayer.Instance.GetPlayerInfo(l_PlayerAID).GetPlayerData(0, LanvoTra.dbCmdEnums.LC_MY_PCO_PORTRAIT);
				if(TID > 0)
				{
					l_icon = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", TID);
				}
			}
		}
		return l_icon;
	}

	string Onxxx_g21_2_2_1_1_2_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_level = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_PlayerAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_PlayerAID > 0)
			{
				long l_Level = CSUsersInfo.Instance.GetPlayerLevel(l_PlayerAID);
				// A level of 12 is shown as "Lv. 12".
				l_level = "Lv. " + l_Level.ToString();
			}
		}
		return l_level;
	}

	string Onxxx_g21_2_2_1_1_4_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_name = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_PlayerAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_PlayerAID > 0)
			{
				l_name = CSUsersInfo.Instance.GetPlayerName(l_PlayerAID);
			}
		}
		return l_name;
	}

	string Onxxx_g21_2_2_1_1_5_Score(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_score = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_PlayerAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_PlayerAID > 0)
			{
				long l_Score = CSPlayer.Instance.GetPlayerInfo(l_PlayerAID).GetPlayerData(0, dbCmdEnums.LC_MY_USER_SCORE);
				// N0 adds group separators and drops decimals, so 12345 becomes 12,345 under a
				// comma-grouping culture before the localized suffix is appended.
				l_score = string.Format("{0:N0}", l_Score);
				l_score += CSUtils.GetLocalString("CSG21_2__1");
			}
		}
		return l_score;
	}

	string Onxxx_g21_2_2_1_1_6_Force(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_force = string.Empty;
		l_force = CSUtils.GetLocalString("CSG21_2__2");
		return l_force;
	}

	string Onxxx_g21_2_2_1_1_6_0_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder l_StringBuffer = new StringBuilder();

		// The label may be absent; the colour tags are still written, and only the effect change
		// is skipped.
		UILabel l_Label = a_GO.GetComponent<UILabel>();

		if (m_GridBuilder != null)
		{
			long AID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (AID > 0)
			{
				// Compares the local player's LAST max power with the rival's OLD max power, and
				// only the rival's number is displayed.
				long l_Power = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, dbCmdEnums.LC_MY_LAST_MAXPOWER);
				long l_TargetPower = CSPlayer.Instance.GetPlayerInfo(AID).GetPlayerData(0, dbCmdEnums.LC_MY_OLD_MAXPOWER);
				// Only a strictly higher own power gets the first colour tag and no outline. An
				// equal or lower one gets the second tag with an outline, and the text always ends
				// with LBL_COLOR_HEX_QUIT to close the tag.
				if (l_Power > l_TargetPower)
				{
					l_StringBuffer.Append("[000000FF]");
					if (l_Label)
					{
						l_Label.effectStyle = UILabel.Effect.None;
					}
				}
				else
				{
					l_StringBuffer.Append("[D91C1CFF]");
					if (l_Label)
					{
						l_Label.effectStyle = UILabel.Effect.Outline;
					}
				}
				l_StringBuffer.Append(string.Format("{0:N0}", l_TargetPower));
				l_StringBuffer.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
			}
		}
		
		return l_StringBuffer.ToString();
	}

	string Onxxx_g21_2_2_1_1_7_Point(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_point = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_TargetAID > 0)
			{
				// The text is a localized prefix, the grouped number and a localized suffix. The
				// number comes from GetDuelPoint, which uses the same power pair as the value
				// label.
				long l_Point = GetDuelPoint(l_TargetAID);
				l_point = CSUtils.GetLocalString("CSG21_2__3");
				l_point += string.Format("{0:N0}", l_Point);
				l_point += CSUtils.GetLocalString("CSG21_2__4");
			}
		}
		return l_point;
	}

	string Onxxx_g21_2_2_1_1_9_DuelBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;

		if(m_GridBuilder != null)
		{
			long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (l_TargetAID > 0)
			{
				// The duel button stays visible only while the row has no recorded result, and a
				// win or a loss hides it. A row without a rival leaves its active state untouched.
				switch (DuelResultState(a_KeyValue))
				{
				case RESULT_STATE.NONE:
					a_GO.SetActive(true);
					break;
				case RESULT_STATE.WIN:
					a_GO.SetActive(false);
					break;
				case RESULT_STATE.LOSE:
					a_GO.SetActive(false);
					break;
				default:
					break;
				}
			}
		}
		return string.Empty;
	}

	string Onxxx_g21_2_2_1_1_9_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_title = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_TargetAID > 0)
			{
				l_title = CSUtils.GetLocalString("CSG21_2__5");
			}
		}

		return l_title;
	}

	string Onxxx_g21_2_2_1_1_9_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_icon = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_TargetAID > 0)
			{
				l_icon = CSReadOnly.DEF_NAME_UI_1220;
			}
		}
		return l_icon;
	}

	string Onxxx_g21_2_2_1_1_9_3_AP(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_amount = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_TargetAID > 0)
			{
				// Every rival row shows the same fixed DEF_DUEL_CONSUME_POINT cost.
				l_amount = CSReadOnly.DEF_DUEL_CONSUME_POINT.ToString();
			}
		}
		return l_amount;
	}

	string Onxxx_g21_2_2_1_1_11_Result(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_result = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_TargetAID > 0)
			{
				// NONE yields empty text, so this label is blank exactly when the duel button is
				// shown.
				switch (DuelResultState(a_KeyValue))
				{
				case RESULT_STATE.WIN:
					l_result = CSUtils.GetLocalString("CSG21_2__6");
					break;
				case RESULT_STATE.LOSE:
					l_result = CSUtils.GetLocalString("CSG21_2__7");
					break;
				default:
					break;
				}
			}
		}
		return l_result;
	}

	string Onxxx_g21_2_2_1_1_12_PowerIcon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_icon = string.Empty;
		if(m_GridBuilder != null)
		{
			long l_TargetAID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(l_TargetAID > 0)
			{
				// Reads the rival's power through GetLastMaxPower, whereas the value label reads
				// the rival's OLD max power.
				long l_Power = CSPlayer.Instance.GetLastMaxPower(l_TargetAID);
				l_icon = CSUtilManager.Instance.GetPowerSpriteName(l_Power);

				UISpriteAnimation l_UIAni = a_GO.GetComponent<UISpriteAnimation>();
				if (l_UIAni)
				{
					// The animation plays frames whose names begin with the icon name plus an
					// underscore, at five frames a second, while the same name is returned as the
					// image.
					l_UIAni.namePrefix = l_icon + "_";
					l_UIAni.framesPerSecond = 5;
					l_UIAni.Play();
				}
			}
		}
		return l_icon;
	}

	string Onxxx_g21_2_2_1_1_10_4_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;
		string l_prefix = string.Empty;

		List<long> l_UserInfos = GetUserAIDList();
		// Hides the decoration on the last row only: with three rivals, key 2 is transparent and
		// keys 0 and 1 are opaque. An empty list gives a bound of -1, which makes every key
		// transparent. The list is rebuilt on each call.
		if (a_KeyValue >= (l_UserInfos.Count - 1))
		{
			CSUtilManager.Instance.SetSpriteAlpha(a_GO, 0.0f);
		}
		else
		{
			CSUtilManager.Instance.SetSpriteAlpha(a_GO, 1.0f);
		}

		return l_prefix;
	}

	string Onxxx_g21_2_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		
		return CSUtils.GetLocalString("CSG21_2__8");
	}

	string Onxxx_g21_2_2_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.None;


		//일단은 실시간 갱신으로..
		StopCoroutine("OnUpdateDuelRefreshTimeCoroutine");
		// Both calls use the string overload because Unity's StopCoroutine by name stops only
		// coroutines started by name. Stopping first leaves a single countdown running after each
		// redraw.
		StartCoroutine("OnUpdateDuelRefreshTimeCoroutine", a_GO);

		
		return string.Empty;
	}

	string Onxxx_g21_2_2_2_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;


		//로컬라이징 위치....
		long l_time = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, dbCmdEnums.LC_MY_COMPE_WHEN);
		// While the rest time holds for the stored time, the label sits 12 units higher; otherwise
		// it returns to the origin.
		if(true==TSingleton<CSTimeManager>.Instance.IsRestTime(l_time))
		{
			a_GO.transform.localPosition = new Vector3(0f, 12f, 0f);
		}
		else
		{
			a_GO.transform.localPosition = new Vector3(0f, 0f, 0f);
		}


		return CSUtils.GetLocalString("CSG21_2__9");
	}

	string Onxxx_g21_2_2_2_3_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string l_icon = string.Empty;

		long l_time = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, dbCmdEnums.LC_MY_COMPE_WHEN);
		// The icon, like the amount below, is filled only while the rest time holds; otherwise
		// both return empty.
		if(true==TSingleton<CSTimeManager>.Instance.IsRestTime(l_time))
		{
			l_icon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEY_TYPE_BUYUSERINFO);
		}

		return l_icon;
	}

	string Onxxx_g21_2_2_2_3_3_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string l_amount = string.Empty;
		long l_time = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, dbCmdEnums.LC_MY_COMPE_WHEN);
		if(true==TSingleton<CSTimeManager>.Instance.IsRestTime(l_time))
		{
			// The amount is the fixed value 10, shown as "10".
			l_amount = string.Format("{0:N0}", 10L);
		}

		return l_amount;
	}
	#endregion

	void OnCloseUI()
	{
		// Each sibling UI is deleted only if it is present, and then this screen is deleted by its
		// object name.
		if (UIPrefabManager.Instance.IsUIManger("g21_3"))
		{
			UIPrefabManager.Instance.UIDelete("g21_3");
		}
		if (UIPrefabManager.Instance.IsUIManger("g21_1"))
		{
			UIPrefabManager.Instance.UIDelete("g21_1");
		}
		UIPrefabManager.Instance.UIDelete(gameObject.name);
	}


	/// <summary>
	/// Returns 0 for a non-positive id; otherwise GlobalVar derives the point from the own LAST and
	/// rival OLD max powers.
	/// </summary>
	long GetDuelPoint(long a_AID)
	{
		long l_point = 0;
		if (a_AID > 0)
		{
			long l_MyPower = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, dbCmdEnums.LC_MY_LAST_MAXPOWER);
			long l_TargetPower = CSPlayer.Instance.GetPlayerInfo(a_AID).GetPlayerData(0, dbCmdEnums.LC_MY_OLD_MAXPOWER);

			l_point = GlobalVar.Instance.GetWinnerCompetePoint(l_MyPower, l_TargetPower);
		}
		
		return l_point;
	}

	List<long> GetUserAIDList()
	{
		List<long> l_UserKeyInfos = new List<long>();
		// The five entries are data keys, not rival ids; each is resolved against player 0's data
		// in the loop below.
		l_UserKeyInfos.Add(CSVDataParser.Instance.GetEnum_Compe_TaID(0));
		l_UserKeyInfos.Add(CSVDataParser.Instance.GetEnum_Compe_TaID(1));
		l_UserKeyInfos.Add(CSVDataParser.Instance.GetEnum_Compe_TaID(2));
		l_UserKeyInfos.Add(CSVDataParser.Instance.GetEnum_Compe_TaID(3));
		l_UserKeyInfos.Add(CSVDataParser.Instance.GetEnum_Compe_TaID(4));

		// Only rival slots holding a positive id are kept, so the list can be shorter than five
		// and a kept rival's position is not its slot number; grid keys index into this packed
		// list, and result lookups map a key back to its slot.
		long l_Key = 0;
		List<long> l_UserInfos = new List<long>();
		for(int i=0; i<l_UserKeyInfos.Count; ++i)
		{
			l_Key = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, l_UserKeyInfos[i]);
			if(l_Key > 0)
			{
				l_UserInfos.Add(l_Key);
			}
		}
		return l_UserInfos;
	}

	RESULT_STATE DuelResultState(long a_Index)
	{
		// An ErrorValue key from the slot lookup leaves the result at NONE without reading player
		// data.
		RESULT_STATE l_state = RESULT_STATE.NONE;
		// The grid key is a position in the packed rival list, so it is mapped back to the rival's
		// original slot before the result stored for that slot is read.
		long l_key = CSVDataParser.Instance.GetEnum_Compe_STTaID(GetResultSlot(a_Index));
		if(l_key != GlobalVar.ErrorValue)
		{
			long l_value = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, l_key);
			if (l_value == 1)
			{
				l_state = RESULT_STATE.WIN;
			}
			else if (l_value == 2)
			{
				l_state = RESULT_STATE.LOSE;
			}
		}
		return l_state;
	}

	/// <summary>
	/// Walks the five slots, counting those whose rival id is positive, and returns the slot where
	/// that count equals a_Index. With ids 0, 7, 0, 9, 3 and index 1, it skips slot 0, counts slot
	/// 1 as 0, skips slot 2 and returns slot 3. An index past the last kept rival comes back
	/// unchanged.
	/// </summary>
	int GetResultSlot(long a_Index)
	{
		int l_Count = 0;
		for (int i = 0; i < 5; ++i)
		{
			// The filter must match GetUserAIDList's positive-id rule; otherwise row keys and
			// slots would no longer line up.
			long l_Key = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, CSVDataParser.Instance.GetEnum_Compe_TaID(i));
			if (l_Key > 0)
			{
				if (l_Count == a_Index)
				{
					return i;
				}
				++l_Count;
			}
		}
		return (int)a_Index;
	}

	/// <summary>
	/// The stored time is read once, and the label is rewritten every second with the remaining
	/// time while IsRestTime holds for it. When it no longer holds, the label gets the localized
	/// CSG21_2__10 text, and UI_UPDATE_IN_CHILDRENS is sent naming this object and the change
	/// button, so its rest-dependent controls redraw.
	/// </summary>
	IEnumerator OnUpdateDuelRefreshTimeCoroutine(GameObject a_GO)
	{
		if (a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if(a_Label != null)
			{
				long time = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, dbCmdEnums.LC_MY_COMPE_WHEN);
				// The loop exits only when IsRestTime turns false; a null object or a missing
				// label skips the countdown and the final message entirely.
				while(true)
				{
					if(true==TSingleton<CSTimeManager>.Instance.IsRestTime(time))
					{
						a_Label.text = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(time);
					}
					else
					{
						break;
					}

					yield return new WaitForSeconds(1);
				}
				a_Label.text = CSUtils.GetLocalString("CSG21_2__10");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, 
				                                             UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g21_2_2_2_3_ChangeBtn");
			}
		}

		yield return null;
	}
}
