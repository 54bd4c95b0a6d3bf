/*
 * Builds a castle-map screen with three currency readouts, a state-dependent countdown panel and
 * one clickable grid row per castle. InitUIManager registers the Onxxx callbacks in
 * SpecialControlHandler under control names. Each callback returns a string and sets an out
 * ScriptNameType that marks it as an image name, as text, or as neither. UpdateGridControls fills
 * the grid with one row per castle TID, storing the row index as KeyValue and the TID as Par1.
 * Every per-row callback and the click handler turn their key value back into a TID through
 * m_GridBuilder. Most callbacks branch on the global value under key 12202 (0, 1 or 2), and timers
 * run as string-named coroutines that tick once per second, while the selected castle is kept in
 * CSGuildBattleCastleManager.SelectCastleTID.
 */
using LanvoTra.PlayerData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG38_1 : CSHUDController
{
	/// <summary>
	/// Grid builder captured from the first UpdateGridControls call for the castle grid; every
	/// per-row callback, the click handler and the selection code read castle TIDs from it and do
	/// nothing while it is still null.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;
	private bool mIsCastlewar;

	protected override void OnDestroy()
	{
		// The delayed call made in Onxxx_g38_1_2_8_1_Label is registered on this controller's
		// gameObject, so cancelling here also drops a pending delayed scale that would otherwise
		// run after destruction.
		LeanTween.cancel(base.gameObject, false);
		Release();
	}

	public override void OnBackButton()
	{
		TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
	}

	protected override void InitUIManager()
	{
		// Each key is a control name and each value the callback that supplies that control's
		// image name or text; several keys differ from their handler names, so match them by the
		// string, not by the method name.
		base.SpecialControlHandler.Add("g38_1_0_BG", Onxxx_g38_1_0_BG);
		base.SpecialControlHandler.Add("g38_1_2_2_1_1_Icon", Onxxx_g38_1_2_2_1_1_Icon);
		base.SpecialControlHandler.Add("g38_1_2_2_1_2_Label", Onxxx_g38_1_2_2_1_2_Label);
		base.SpecialControlHandler.Add("g38_1_2_2_2_1_Icon", Onxxx_g38_1_2_2_2_1_Icon);
		base.SpecialControlHandler.Add("g38_1_2_2_2_2_Label", Onxxx_g38_1_2_2_2_2_Label);
		base.SpecialControlHandler.Add("g38_1_2_2_3_1_Icon", Onxxx_g38_1_2_2_3_1_Icon);
		base.SpecialControlHandler.Add("g38_1_2_2_3_2_Label", Onxxx_g38_1_2_2_3_2_Label);
		base.SpecialControlHandler.Add("g38_1_2_6_Title", Onxxx_g38_1_2_6_Title);
		// The message button gets a display callback here and also a click handler in
		// InitButtonHandler.
		base.SpecialControlHandler.Add("g38_1_2_5_MessageBtn", Onxxx_OnRegisterAlarm);
		base.SpecialControlHandler.Add("g38_1_2_7_State", Onxxx_g38_1_2_7_State);
		base.SpecialControlHandler.Add("g38_1_2_7_1_Date", Onxxx_g38_1_2_7_1_Date);
		// The progress bar and its thumb label each run their own countdown coroutine.
		base.SpecialControlHandler.Add("g38_1_2_7_2_Prog", Onxxx_g38_1_2_7_2_Prog);
		base.SpecialControlHandler.Add("g38_1_2_7_2_1_Thumb", Onxxx_g38_1_2_7_2_1_Thumb);
		base.SpecialControlHandler.Add("g38_1_2_8_1_Label", Onxxx_g38_1_2_8_1_Label);
		base.SpecialControlHandler.Add("g38_1_3_1_1_1_0_Group", Onxxx_g38_1_3_1_1_1_0_Group);
		base.SpecialControlHandler.Add("g38_1_3_1_1_1_0_0_Icon", Onxxx_g38_1_3_1_1_1_1_Icon);
		base.SpecialControlHandler.Add("g38_1_3_1_1_1_0_1_Name", Onxxx_g38_1_3_1_1_1_2_Name);
		base.SpecialControlHandler.Add("g38_1_3_1_1_1_0_2_Select", Onxxx_g38_1_3_1_1_1_3_Select);
		base.SpecialControlHandler.Add("g38_1_3_1_1_1_0_3_0_BG", Onxxx_g38_1_3_1_1_1_4_0_BG);
		base.SpecialControlHandler.Add("g38_1_3_1_1_1_0_3_1_Icon", Onxxx_g38_1_3_1_1_1_4_1_Icon);
		base.SpecialControlHandler.Add("g38_1_3_1_1_1_0_3_2_Active", Onxxx_g38_1_3_1_1_1_4_2_Active);
		base.SpecialControlHandler.Add("g38_1_3_1_1_1_0_4_GuildName", Onxxx_g38_1_3_1_1_1_5_GuildName);
		// Button wiring runs after all display callbacks are registered.
		InitButtonHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	/// <summary>
	/// Rebuilds the castle grid only when the object is the castle grid and a builder was passed;
	/// the first builder seen is kept and reused on later calls, even if a different one is passed.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if (a_GO.name.Equals("g38_1_3_1_1_Grid") && a_GridBuilder != null)
		{
			if (m_GridBuilder == null)
			{
				m_GridBuilder = a_GridBuilder;
			}
			// Existing rows are reinitialised rather than deleted, then one entry is added per TID
			// in manager order, so row index i maps to guildBattleCastleTIDList[i]; with an empty
			// list the table is made with no rows.
			m_GridBuilder.InitDataWithoutDelete(this);
			List<long> guildBattleCastleTIDList = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastleTIDList();
			for (int i = 0; i < guildBattleCastleTIDList.Count; i++)
			{
				LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
				sortingData.KeyValue = i;
				sortingData.par1 = guildBattleCastleTIDList[i];
				m_GridBuilder.AddData(i, sortingData);
			}
			m_GridBuilder.AddMakeTable(this, false);
			// Positioning runs after AddMakeTable so that each TID's row can be looked up by
			// GetChild_Par1.
			OnUpdateGridPosition(guildBattleCastleTIDList, m_GridBuilder);
		}
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g38_1_2_1_BackBtn", "OnClick_g38_1_2_1_BackBtn");
		// The three currency plus buttons share one handler and differ only in the integer
		// argument passed with it.
		EventButtonAdder("g38_1_2_2_1_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g38_1_2_2_2_3_Btn", "OnClickMoneyPlus", 20);
		EventButtonAdder("g38_1_2_2_3_3_Btn", "OnClickMoneyPlus", 40);
		EventButtonAdder("g38_1_2_3_ChatBtn", "OnClickChatting");
		EventButtonAdder("g38_1_2_4_OptionBtn", "OnClickOption");
		EventButtonAdder("g38_1_2_5_MessageBtn", "OnClickMail");
		// The castle icon passes its own GameObject so the handler can read which grid row was
		// clicked.
		EventButtonAdder_ParamGameObject("g38_1_3_1_1_1_0_0_Icon", "OnClick_g38_1_3_1_1_1_1_Icon");
		EventButtonAdder("g38_1_2_9_Tip", "OnClickTip");
		EventButtonAdder("g38_1_2_10_Reward", "OnClickRewardTip");
		EventButtonAdder("g38_1_2_11_Help", "OnClickHelpUI");
	}

	private void OnClick_g38_1_2_1_BackBtn()
	{
		OnBackButton();
	}

	/// <summary>
	/// Resolves the clicked row to a castle TID, highlights it, then opens a follow-up panel chosen
	/// by the manager's active check and by the state value under key 12202.
	/// </summary>
	private void OnClick_g38_1_3_1_1_1_1_Icon(GameObject a_GO)
	{
		UIContents contents = a_GO.GetComponent<UIContents>();
		// Returns early when the icon has no UIContents or the grid has not been built yet.
		if (!(contents != null) || !(m_GridBuilder != null))
		{
			return;
		}
		long keyValue = contents.GetKeyValue();
		// The row's KeyValue is the grid index set in UpdateGridControls; a TID of zero or below
		// means no castle and the click is ignored.
		long castleTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
		if (castleTID <= 0)
		{
			return;
		}
		// Selection is updated before any panel opens, so the highlight moves even when no panel
		// follows (state 2 with a castle that is not active type 5, or any state other than 1 and
		// 2).
		OnUpdateSelectUI(castleTID);
		if (TSingleton<CSGuildBattleCastleManager>.Instance.IsActiveBattleState())
		{
			long battleState = GlobalInfo.Instance.GetVarValue(12202L);
			switch (battleState)
			{
			case 1L:
			{
				// State 1 picks between two panels by the castle's CT_ACTIVE column: 1 opens g38_6
				// and refreshes its list, any other value opens g38_9 with the TID.
				long castleActive = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_ACTIVE", castleTID);
				if (castleActive == 1)
				{
					TSingleton<UIPrefabManager>.Instance.UIOpen("g38_6", true, false);
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g38_6", "g38_6_2_3_3_0_List", 0L);
				}
				else
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_9", 0L, castleTID, false);
				}
				break;
			}
			case 2L:
			{
				// In state 2 only a castle that has CT_ACTIVE 1 and CT_TYPE 5 opens g38_11; every
				// other castle opens nothing.
				long castleType = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_TYPE", castleTID);
				long castleActive = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_ACTIVE", castleTID);
				if (castleActive == 1 && castleType == 5)
				{
					TSingleton<UIPrefabManager>.Instance.UIOpen("g38_11", true, false);
				}
				break;
			}
			}
		}
		else
		{
			// When the manager reports no active state, g38_4 opens for the clicked castle's TID.
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_4", 0L, castleTID, false);
		}
	}

	private void OnClickTip()
	{
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g38_8", 0L, 1L, false);
	}

	private void OnClickRewardTip()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g38_13", true, false);
	}

	private void OnClickHelpUI()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g38_14", true, false);
	}

	private string Onxxx_g38_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		return "BG_GUILDBATTLE_1";
	}

	private string Onxxx_g38_1_2_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.SGT_Gold);
	}

	private string Onxxx_g38_1_2_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		// A negative amount leaves the label empty; otherwise N0 adds group separators and no
		// decimals, e.g. 1234567 shows as "1,234,567" under en-US culture.
		long myGold = CSPlayer.Instance.GetMyGold();
		if (myGold >= 0)
		{
			result = $"{myGold:N0}";
		}
		return result;
	}

	private string Onxxx_g38_1_2_2_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.SGT_Silver);
	}

	private string Onxxx_g38_1_2_2_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long mySilver = CSPlayer.Instance.GetMySilver();
		if (mySilver >= 0)
		{
			result = $"{mySilver:N0}";
		}
		return result;
	}

	private string Onxxx_g38_1_2_2_3_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.SGT_GP);
	}

	private string Onxxx_g38_1_2_2_3_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSPlayer.Instance.GetString_AllOrder();
	}

	private string Onxxx_g38_1_2_6_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG38_1__1");
	}

	/// <summary>
	/// Always returns empty text; its real work is laying out the countdown panel for the current
	/// state.
	/// </summary>
	private string Onxxx_g38_1_2_7_State(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long state;
		if (GlobalInfo.Instance.GetData(12202L, out state))
		{
			Transform dateTransform = GetUIGameObject("g38_1_2_7_1_Date");
			GameObject progObject = GetGameObject("g38_1_2_7_2_Prog");
			switch (state)
			{
			case 0L:
				// State 0 places the date at y = 18 and shows the progress bar; states 1 and 2
				// move the date to y = -16 and hide the bar; other values and a failed read leave
				// both untouched.
				if ((bool)dateTransform)
				{
					dateTransform.localPosition = new Vector3(0f, 18f, 0f);
				}
				if ((bool)progObject)
				{
					progObject.SetActive(true);
				}
				break;
			case 1L:
			case 2L:
				if ((bool)dateTransform)
				{
					dateTransform.localPosition = new Vector3(0f, -16f, 0f);
				}
				if ((bool)progObject)
				{
					progObject.SetActive(false);
				}
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// In state 0 the date text is built once from a localized prefix and the time under key 12203;
	/// in states 1 and 2 it returns empty and a coroutine writes the text afterwards.
	/// </summary>
	private string Onxxx_g38_1_2_7_1_Date(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		long state;
		if (GlobalInfo.Instance.GetData(12202L, out state))
		{
			// Stopping by name before any restart keeps at most one copy of this coroutine alive
			// each time the control is refreshed, and also stops it when the state moves back to
			// 0.
			StopCoroutine("EndedTimeLabelCoroutine");
			switch (state)
			{
			case 0L:
			{
				long startTime;
				if (GlobalInfo.Instance.GetData(12203L, out startTime))
				{
					result = CSUtils.GetLocalString("CSG38_1__2") + TSingleton<CSTimeManager>.Instance.GetTimeSTR_MM_dd_HH_mm(startTime);
				}
				break;
			}
			case 1L:
			case 2L:
				StartCoroutine("EndedTimeLabelCoroutine", a_GO);
				break;
			}
		}
		return result;
	}

	private string Onxxx_g38_1_2_7_2_Prog(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;
		long state;
		if (GlobalInfo.Instance.GetData(12202L, out state))
		{
			// Only state 0 drives the progress bar; in other states the old coroutine is stopped
			// and none is started.
			StopCoroutine("StartTimeProgValueCoroutine");
			if (state == 0L)
			{
				StartCoroutine("StartTimeProgValueCoroutine", a_GO);
			}
		}
		return result;
	}

	/// <summary>
	/// Restarts the thumb-label countdown in every state; the coroutine checks the state itself and
	/// exits once it reads 1 or 2.
	/// </summary>
	private string Onxxx_g38_1_2_7_2_1_Thumb(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		StopCoroutine("StartTimeProgLabelCoroutine");
		StartCoroutine("StartTimeProgLabelCoroutine", a_GO);
		return result;
	}

	private string Onxxx_g38_1_2_8_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		// Clears tweens left from a previous refresh before choosing the new animation.
		LeanTween.cancel(a_GO);
		string text = string.Empty;
		long state;
		if (GlobalInfo.Instance.GetData(12202L, out state))
		{
			switch (state)
			{
			case 0L:
				text = CSUtils.GetLocalString("CSG38_1__4");
				// State 0 resets the scale to 1, then after 1.5 s pulses up to 1.2 and back twice,
				// each leg taking 0.5 s.
				a_GO.transform.localScale = Vector3.one;
				LeanTween.delayedCall(base.gameObject, 1.5f, (System.Action)delegate
				{
					// The delayed call belongs to the controller's gameObject, not to a_GO, so the
					// cancel at the top of this method does not remove it; clearing a_GO here
					// stops it from stacking on a tween started by a later refresh.
					LeanTween.cancel(a_GO);
					LeanTween.scale(a_GO, new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setLoopPingPong(2).setEaseOutQuad();
				});
				break;
			case 1L:
			case 2L:
				text = CSUtils.GetLocalString("CSG38_1__5");
				// States 1 and 2 start from 1.1 and pulse to 1.2 with no loop count, so it repeats
				// until cancelled.
				a_GO.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
				LeanTween.cancel(a_GO);
				LeanTween.scale(a_GO, new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setLoopPingPong().setEaseOutQuad();
				break;
			}
		}
		return text;
	}

	/// <summary>
	/// Sets row visibility and clickability: in state 2 an active type-5 castle is shown at full
	/// alpha and non-type-5 castles lose their collider, while in other states type-5 castles are
	/// hidden with alpha 0.
	/// </summary>
	private string Onxxx_g38_1_3_1_1_1_0_Group(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		UIWidget widget = a_GO.GetComponent<UIWidget>();
		BoxCollider boxCollider = a_GO.GetComponentInChildren<BoxCollider>(true);
		// The collider is re-enabled on every call so a row disabled in state 2 becomes clickable
		// again once the state changes; alpha has no such reset and keeps its last value in the
		// branches that do not set it.
		boxCollider.enabled = true;
		if (m_GridBuilder != null)
		{
			long castleTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			long state;
			if (castleTID > 0 && GlobalInfo.Instance.GetData(12202L, out state))
			{
				long castleType = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_TYPE", castleTID);
				long castleActive = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_ACTIVE", castleTID);
				if (state == 2)
				{
					if (castleActive == 1 && castleType == 5)
					{
						widget.alpha = 1f;
					}
					if (castleType != 5)
					{
						boxCollider.enabled = false;
					}
				}
				else if (castleType == 5)
				{
					widget.alpha = 0f;
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Sets the castle button sprite from CT_SPR and grows the sprite with CT_SIZE: size 2 gives 36
	/// + 24 = 60 by 30 + 20 = 50.
	/// </summary>
	private string Onxxx_g38_1_3_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		if (m_GridBuilder != null)
		{
			long castleTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (castleTID > 0)
			{
				string spriteName = CSVDataParser.Instance.GetCSVData("Castle", "CT_SPR", castleTID);
				if (!string.IsNullOrEmpty(spriteName))
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, spriteName, true);
				}
				long castleSize = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_SIZE", castleTID);
				TSingleton<CSUtilManager>.Instance.SetUISpriteSize(a_GO, new Vector2(36f + 12f * (float)castleSize, 30f + 10f * (float)castleSize));
			}
		}
		return string.Empty;
	}

	private string Onxxx_g38_1_3_1_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (m_GridBuilder != null)
		{
			long castleTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (castleTID > 0)
			{
				// The name comes from the CT_NAME column of the Castle table for this row's TID; a
				// TID of zero or below gives an empty name.
				result = CSVDataParser.Instance.GetKoreanName("Castle", "CT_NAME", castleTID);
			}
		}
		return result;
	}

	/// <summary>
	/// The selection marker starts hidden and takes the icon's width with half its height, so size
	/// 2 gives 60 by 25; OnUpdateSelectUI later sets its alpha to 1 for the chosen castle.
	/// </summary>
	private string Onxxx_g38_1_3_1_1_1_3_Select(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
		if (m_GridBuilder != null)
		{
			long castleTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (castleTID > 0)
			{
				long castleSize = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_SIZE", castleTID);
				TSingleton<CSUtilManager>.Instance.SetUISpriteSize(a_GO, new Vector2(36f + 12f * (float)castleSize, (30f + 10f * (float)castleSize) / 2f));
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns the owning guild's flag image, built from guild variable 18010, in any state; it
	/// stays empty when the castle object, an owner UID above zero or the guild itself is missing.
	/// </summary>
	private string Onxxx_g38_1_3_1_1_1_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (m_GridBuilder != null)
		{
			long castleTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (castleTID > 0)
			{
				CSGuildBattleCastle castle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(castleTID);
				if (castle != null)
				{
					long ownerGuildUID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(castleTID);
					if (ownerGuildUID > 0)
					{
						Guild guild = GuildManager.Instance.Find_Guild(ownerGuildUID);
						if (guild != null)
						{
							long flagValue = guild.GetVarValue(18010L);
							result = GuildManager.Instance.GetPath_TempGuildFlag(flagValue);
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same owner lookup as the background, but using guild variable 18011 and only while the state
	/// under key 12202 is 0.
	/// </summary>
	private string Onxxx_g38_1_3_1_1_1_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (m_GridBuilder != null)
		{
			long castleTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			long state;
			if (castleTID > 0 && GlobalInfo.Instance.GetData(12202L, out state) && state == 0)
			{
				CSGuildBattleCastle castle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(castleTID);
				if (castle != null)
				{
					long ownerGuildUID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(castleTID);
					if (ownerGuildUID > 0)
					{
						Guild guild = GuildManager.Instance.Find_Guild(ownerGuildUID);
						if (guild != null)
						{
							long flagValue = guild.GetVarValue(18011L);
							result = GuildManager.Instance.GetPath_TempGuildFlag(flagValue);
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Marks castles the click handler can act on: in state 1 any castle with CT_ACTIVE 1, in state
	/// 2 only one with CT_ACTIVE 1 and CT_TYPE 5; a marked row gets the DEF_NAME_UI_1492 image and
	/// plays its TweenScale forward if it has one.
	/// </summary>
	private string Onxxx_g38_1_3_1_1_1_4_2_Active(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (m_GridBuilder != null)
		{
			long castleTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			long state;
			if (castleTID > 0 && GlobalInfo.Instance.GetData(12202L, out state))
			{
				long castleType = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_TYPE", castleTID);
				long castleActive = CSVDataParser.Instance.GetCSVIntData("Castle", "CT_ACTIVE", castleTID);
				if (state == 1)
				{
					if (castleActive == 1)
					{
						result = CSReadOnly.DEF_NAME_UI_1492;
						TweenScale tweenScale = a_GO.GetComponent<TweenScale>();
						if ((bool)tweenScale)
						{
							tweenScale.PlayForward();
						}
					}
				}
				else if (state == 2 && castleActive == 1 && castleType == 5)
				{
					result = CSReadOnly.DEF_NAME_UI_1492;
					TweenScale tweenScale2 = a_GO.GetComponent<TweenScale>();
					if ((bool)tweenScale2)
					{
						tweenScale2.PlayForward();
					}
				}
			}
		}
		return result;
	}

	private string Onxxx_g38_1_3_1_1_1_5_GuildName(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (m_GridBuilder != null)
		{
			long castleTID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (castleTID > 0)
			{
				CSGuildBattleCastle castle = TSingleton<CSGuildBattleCastleManager>.Instance.GetGuildBattleCastle(castleTID);
				if (castle != null)
				{
					long ownerGuildUID = TSingleton<CSGuildBattleCastleManager>.Instance.GetEnumVar_FIN_CASTLE_OWNER_GUILDUID(castleTID);
					if (ownerGuildUID > 0)
					{
						result = GuildManager.Instance.GetGuildName(ownerGuildUID);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Places each castle's grid row at the CT_POS_X and CT_POS_Y values from the Castle table,
	/// with z at 0; TIDs that have no matching row are skipped.
	/// </summary>
	private void OnUpdateGridPosition(List<long> a_KeyList, NGUIGridBuilder a_GridBuilder)
	{
		if (a_KeyList != null && (bool)a_GridBuilder)
		{
			int i = 0;
			long key;
			GameObject child;
			for (; i < a_KeyList.Count; i++)
			{
				key = a_KeyList[i];
				if ((bool)a_GridBuilder)
				{
					child = a_GridBuilder.GetChild_Par1(key);
					if ((bool)child)
					{
						Vector3 position = Vector3.zero;
						position.x = (float)CSVDataParser.Instance.GetDoubleData("Castle", "CT_POS_X", key);
						position.y = (float)CSVDataParser.Instance.GetDoubleData("Castle", "CT_POS_Y", key);
						child.transform.localPosition = position;
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves the selection highlight: the previously selected castle's marker goes to alpha 0 and
	/// the new one to 1, then the manager's SelectCastleTID is updated. Reselecting the current
	/// castle does nothing. m_GridBuilder is used without a null check, so callers must run after
	/// the grid is built.
	/// </summary>
	private void OnUpdateSelectUI(long a_CastleTID)
	{
		if (TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID != a_CastleTID)
		{
			GameObject child = m_GridBuilder.GetChild_Par1(TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID);
			if ((bool)child)
			{
				Transform selectTransform = child.transform.Find("g38_1_3_1_1_1_3_Select");
				if ((bool)selectTransform)
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(selectTransform.gameObject, 0f);
				}
			}
			// When the new TID has no row, as with 0 from OnResetSelectUI, only the old highlight
			// is cleared and the stored selection still changes.
			GameObject child2 = m_GridBuilder.GetChild_Par1(a_CastleTID);
			if ((bool)child2)
			{
				Transform selectTransform2 = child2.transform.Find("g38_1_3_1_1_1_3_Select");
				if ((bool)selectTransform2)
				{
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(selectTransform2.gameObject, 1f);
				}
			}
			TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID = a_CastleTID;
		}
	}

	/// <summary>
	/// While time under key 12224 remains, rewrites the label each second as a localized prefix
	/// plus the remaining-time text; it ends on its own when the time runs out and does nothing if
	/// the label or the value is missing.
	/// </summary>
	private IEnumerator EndedTimeLabelCoroutine(GameObject a_GO)
	{
		if ((bool)a_GO)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			long time;
			if ((bool)a_Label && GlobalInfo.Instance.GetData(12224L, out time))
			{
				while (TSingleton<CSTimeManager>.Instance.IsRestTime(time))
				{
					a_Label.text = CSUtils.GetLocalString("CSG38_1__3") + TSingleton<CSTimeManager>.Instance.GetRestTimePreSTR(time);
					yield return new WaitForSeconds(1f);
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Sets the bar each second to GetRestTimeRate for the time under key 12203, scaled against
	/// DEF_GUILDBATTLE_NEXT_TIME, until no time remains.
	/// </summary>
	private IEnumerator StartTimeProgValueCoroutine(GameObject a_GO)
	{
		if ((bool)a_GO)
		{
			UIProgressBar prog = a_GO.GetComponent<UIProgressBar>();
			long time;
			if ((bool)prog && GlobalInfo.Instance.GetData(12203L, out time))
			{
				while (TSingleton<CSTimeManager>.Instance.IsRestTime(time))
				{
					prog.value = TSingleton<CSTimeManager>.Instance.GetRestTimeRate(time, CSReadOnly.DEF_GUILDBATTLE_NEXT_TIME);
					yield return new WaitForSeconds(1f);
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Same loop as StartTimeProgValueCoroutine but reads key 12224 and scales against
	/// DEF_GUILDBATTLE_PLAY_TIME.
	/// </summary>
	private IEnumerator EndedTimeProgValueCoroutine(GameObject a_GO)
	{
		if ((bool)a_GO)
		{
			UIProgressBar prog = a_GO.GetComponent<UIProgressBar>();
			long time;
			if ((bool)prog && GlobalInfo.Instance.GetData(12224L, out time))
			{
				while (TSingleton<CSTimeManager>.Instance.IsRestTime(time))
				{
					prog.value = TSingleton<CSTimeManager>.Instance.GetRestTimeRate(time, CSReadOnly.DEF_GUILDBATTLE_PLAY_TIME);
					yield return new WaitForSeconds(1f);
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Shows the remaining time to the key 12203 value each second while state is 0, stops when
	/// that time runs out or the state becomes 1 or 2, and for a failed read or any other state
	/// just waits and checks again.
	/// </summary>
	private IEnumerator StartTimeProgLabelCoroutine(GameObject a_GO)
	{
		if ((bool)a_GO)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			long a_StartTime;
			if ((bool)a_Label && GlobalInfo.Instance.GetData(12203L, out a_StartTime))
			{
				while (true)
				{
					long state;
					if (GlobalInfo.Instance.GetData(12202L, out state))
					{
						if (state == 0)
						{
							if (!TSingleton<CSTimeManager>.Instance.IsRestTime(a_StartTime))
							{
								break;
							}
							a_Label.text = TSingleton<CSTimeManager>.Instance.GetRestTimePreSTR(a_StartTime);
						}
						else if (state == 1 || state == 2)
						{
							break;
						}
					}
					yield return new WaitForSeconds(1f);
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Writes GetRestTimeSTR for the key 12224 time each second, with no prefix, until that time
	/// runs out.
	/// </summary>
	private IEnumerator EndedTimeProgLabelCoroutine(GameObject a_GO)
	{
		if ((bool)a_GO)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			long a_EndTime;
			if ((bool)a_Label && GlobalInfo.Instance.GetData(12224L, out a_EndTime))
			{
				while (TSingleton<CSTimeManager>.Instance.IsRestTime(a_EndTime))
				{
					a_Label.text = TSingleton<CSTimeManager>.Instance.GetRestTimeSTR(a_EndTime);
					yield return new WaitForSeconds(1f);
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Clears the current highlight and sets the stored selection to 0; it depends on m_GridBuilder
	/// in the same way as OnUpdateSelectUI.
	/// </summary>
	public void OnResetSelectUI()
	{
		OnUpdateSelectUI(0L);
	}
}
