/*
 * Shows the result of a summon as a grid of face-down commander cards plus an optional
 * bonus-reward card, and lets the player reveal the cards one at a time or all together. OnOpenUI
 * stores the commander UID list and the bonus list, resets the bottom bar and the bonus card, then
 * on a later frame asks for the grid to be rebuilt. UpdateGridControls fills the grid builder with
 * one entry per UID, keyed by its list index, and places the children with fixed layouts. The
 * Onxxx getters registered in InitUIManager read that index-to-UID mapping to fill each card's
 * widgets, and several also read the summon id and resource state held by the g12_1 screen. Each
 * reveal raises m_OpenCMDCount; once it reaches the list length, the bottom bar swaps to the
 * retry/enter group, the back key is enabled, and the bonus card flips if there is one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CSG12_2 : UIManager2
{
	/// <summary>
	/// Grid adopted in UpdateGridControls. Its sort data maps each grid index (KeyValue) to a
	/// commander UID (par1), which every card getter reads. It is null until the grid is built and
	/// again after UI_DELETE_OBJ_BEFORE.
	/// </summary>
	NGUIGridBuilder m_GridBuilder = null;

	/// <summary>
	/// Commander UIDs from OnOpenUI. A UID's list position is its grid index, and the list length
	/// is the number of cards that must be revealed.
	/// </summary>
	List<long>		m_CMDUIDList = new List<long>();
	/// <summary>
	/// Bonus drops from OnOpenUI. Only the first entry is displayed, and a non-empty list makes the
	/// bonus panel visible and lifts the last card in the 11-card layout.
	/// </summary>
	List<DropItemData> m_BonusList = new List<DropItemData>();

	/// <summary>
	/// Number of cards revealed so far, raised by both the single-card path and the open-all path,
	/// and reset to zero in OnOpenUI.
	/// </summary>
	long m_OpenCMDCount = 0;
	/// <summary>
	/// Firework effect spawned when the finished result holds a high-grade commander; it is
	/// destroyed on retry and in OnDestroy.
	/// </summary>
	GameObject m_HighGradeFX = null;
	/// <summary>
	/// False while cards remain hidden, so OnBackButton ignores the back key until
	/// OnSelectBottomUI(false) runs.
	/// </summary>
	bool m_IsEnableBackButton = false;

	/// <summary>
	/// Open-all effects in spawn order. CloseEffectCoroutine dequeues one per revealed card, so
	/// spawning and removal must walk the cards in the same order.
	/// </summary>
	Queue<GameObject> m_EffectQueue = new Queue<GameObject>();
	/// <summary>
	/// Cards whose reveal animation is running. HashSet.Add returns false for a card already in the
	/// set, which stops a second click from counting or animating that card twice.
	/// </summary>
	HashSet<GameObject> m_RevealingCMD = new HashSet<GameObject>();

	/// <summary>
	/// Teardown sets g12_1's notice flag, stops the firework sound and effect that may still be
	/// running, refreshes alarms, then releases the base manager. OnUpdateConfirm sets the same
	/// flag to false.
	/// </summary>
	protected override void OnDestroy()
	{
		CSPlayer.Instance._IsNoticeState_g12_1 = true;
		TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI/sound_ui_firework_1");
		NGUITools.Destroy(m_HighGradeFX);
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
		this.Release();
	}

	/// <summary>
	/// The back key closes this screen only after every card is revealed; before that the call does
	/// nothing.
	/// </summary>
	public override void OnBackButton()
	{
		if (m_IsEnableBackButton == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete(name);
		}
		return;
	}

	#region Init / Processer
	/// <summary>
	/// Binds each control name to the getter that supplies its image, text or side effect, then
	/// wires the clickable controls. The three 4_1_1_0_* controls are bound to getters whose method
	/// names differ from the control names.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g12_2_1_0_0_BG", this.Onxxx_g12_2_1_0_0_BG);
		SpecialControlHandler.Add("g12_2_1_3_1_1_1_Btn", this.Onxxx_g12_2_1_3_1_1_1_Btn);
		SpecialControlHandler.Add("g12_2_1_3_1_1_1_1_Icon", this.Onxxx_g12_2_1_3_1_1_1_1_Icon);
		SpecialControlHandler.Add("g12_2_1_3_1_1_1_2_0_BG", this.Onxxx_g12_2_1_3_1_1_1_2_0_BG);
		SpecialControlHandler.Add("g12_2_1_3_1_1_1_2_1_Label", this.Onxxx_g12_2_1_3_1_1_1_2_1_Label);
		SpecialControlHandler.Add("g12_2_1_3_1_1_1_3_Rarity", this.Onxxx_g12_2_1_3_1_1_1_3_Rarity);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_Info", this.Onxxx_g12_2_1_3_1_1_2_Info);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_0_BG", this.Onxxx_g12_2_1_3_1_1_2_0_BG);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_1_Name", this.Onxxx_g12_2_1_3_1_1_2_1_Name);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_2_Icon", this.Onxxx_g12_2_1_3_1_1_2_2_Icon);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_3_Mos", this.Onxxx_g12_2_1_3_1_1_2_3_Mos);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_4_1_1_Name", this.Onxxx_g12_2_1_3_1_1_2_4_1_1_Name);					// 통솔
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_4_1_2_Value", this.Onxxx_g12_2_1_3_1_1_2_4_1_2_Value);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_4_2_1_Name", this.Onxxx_g12_2_1_3_1_1_2_4_2_1_Name);					// 지력
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_4_2_2_Value", this.Onxxx_g12_2_1_3_1_1_2_4_2_2_Value);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_4_3_1_Name", this.Onxxx_g12_2_1_3_1_1_2_4_3_1_Name);					// 통찰
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_4_3_2_Value", this.Onxxx_g12_2_1_3_1_1_2_4_3_2_Value);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_5_Enchant", this.Onxxx_g12_2_1_3_1_1_2_5_Enchant);
		SpecialControlHandler.Add("g12_2_1_3_1_1_2_6_Grade", this.Onxxx_g12_2_1_3_1_1_2_6_Grade);
		SpecialControlHandler.Add("g12_2_1_1_1_1_Name", this.Onxxx_g12_2_1_1_1_1_Name);
		SpecialControlHandler.Add("g12_2_1_2_1_RetryBtn", this.Onxxx_g12_2_1_2_1_RetryBtn);
		SpecialControlHandler.Add("g12_2_1_2_1_1_Name", this.Onxxx_g12_2_1_2_1_1_Name);
		SpecialControlHandler.Add("g12_2_1_2_1_2_Icon", this.Onxxx_g12_2_1_2_1_2_Icon);
		SpecialControlHandler.Add("g12_2_1_2_1_3_Amount", this.Onxxx_g12_2_1_2_1_3_Amount);
		SpecialControlHandler.Add("g12_2_1_2_2_1_Name", this.Onxxx_g12_2_1_2_2_1_Name);
		SpecialControlHandler.Add("g12_2_1_4_Bonus", this.Onxxx_g12_2_1_4_Bonus);
		SpecialControlHandler.Add("g12_2_1_4_1_1_0_1_Icon", this.Onxxx_g12_2_1_4_1_1_Icon);
		SpecialControlHandler.Add("g12_2_1_4_1_1_0_2_Name", this.Onxxx_g12_2_1_4_1_2_Name);
		SpecialControlHandler.Add("g12_2_1_4_1_1_0_3_Amount", this.Onxxx_g12_2_1_4_1_3_Amount);

		this.InitButtonHandler();
		return;
	}

	/// <summary>
	/// Handlers that need to know which widget was pressed use the ParamGameObject variant; the
	/// card click reads the card's UIContents from the passed object, while the bonus back handler
	/// takes no argument.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g12_2_1_1_1_OpenBtn", "OnClick_g12_2_1_1_1_OpenBtn");
		EventButtonAdder_ParamGameObject("g12_2_1_2_1_RetryBtn", "OnClick_g12_2_1_2_1_RetryBtn");
		EventButtonAdder_ParamGameObject("g12_2_1_2_2_EnterBtn", "OnClick_g12_2_1_2_2_EnterBtn");
		EventButtonAdder_ParamGameObject("g12_2_1_3_1_1_1_Btn", "OnClick_g12_2_1_3_1_1_1_Btn");
		EventButtonAdder("g12_2_1_4_1_0_Back", "OnClick_g12_2_1_4_1_0_Back");
		return;
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		switch (a_MessageID)
		{
		// Before the UI object is deleted, grid children are cleared through the builder and the
		// reference is dropped, so any later getter sees null and returns an empty result.
		case UIMessage.UI_DELETE_OBJ_BEFORE:
			if (m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
				m_GridBuilder = null;
			}
			break;
		}

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

		return;
	}

	/// <summary>
	/// Reacts only to the card grid. After ReMakeTable builds the children, they are moved to the
	/// fixed positions that match the card count.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if(a_GO.name == "g12_2_1_3_Grid" && a_GridBuilder != null)
		{
			// Both the previously held builder and the incoming one are cleared before the
			// incoming one is adopted, so children from an earlier OnOpenUI don't remain.
			if(m_GridBuilder != null)
			{
				m_GridBuilder.ClearAndDestroy(this);
			}
			a_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder = a_GridBuilder;

			List<long> list_CMDUID = this.GetCMDUIDList();
			for(int i = 0; i < list_CMDUID.Count; ++i)
			{
				// Each UID gets KeyValue equal to its index and par1 equal to the UID. For a list
				// {501, 502} this gives entries 0→501 and 1→502, which is what GetSortData_Par1
				// later returns per slot.
				LanvoTra.SortingData2 sortData = new LanvoTra.SortingData2();
				sortData.KeyValue = i;
				sortData.par1 = list_CMDUID[i];

				m_GridBuilder.AddData(i, sortData);
			}
			m_GridBuilder.ReMakeTable(this, false);

			UpdateGridReposition(m_GridBuilder, list_CMDUID.Count);
		}
	}
	#endregion


	#region OnClick
	void OnClick_g12_2_1_1_1_OpenBtn(GameObject a_GO)
	{
		this.OnOpenAllCMD();
	}

	/// <summary>
	/// Retry reuses g12_1's current summon id, which the retry-button getter may already have
	/// swapped for the alternative id. The firework sound and effect from this result are stopped
	/// before the new request.
	/// </summary>
	void OnClick_g12_2_1_2_1_RetryBtn(GameObject a_GO)
	{
		CSG12_1 ui_G12_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;

		if (ui_G12_1 != null)
		{
			long summonTID = ui_G12_1.m_SummonTID;

            TSingleton<CSSoundManager>.Instance.OnStopSoundUI("External/Sound/UI/sound_ui_firework_1");
            NGUITools.Destroy(m_HighGradeFX);
			ui_G12_1.ProcessSummonRequest(summonTID);
		}

		return;
	}

	void OnClick_g12_2_1_2_2_EnterBtn(GameObject a_GO)
	{
		UIManager2 ui_Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1");
		if (ui_Manager != null)
		{
			(ui_Manager as CSG12_1).UpdateUI();
		}

		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);

		return;
	}

	void OnClick_g12_2_1_3_SkipBtn(GameObject a_GO)
	{
		return;
	}

	/// <summary>
	/// The card's UIContents key value is its grid index; a negative index, or a slot without a
	/// positive UID, is ignored. The coroutine is started by name, with the card GameObject passed
	/// as its single argument.
	/// </summary>
	void OnClick_g12_2_1_3_1_1_1_Btn(GameObject a_GO)
	{
		UIContents script = a_GO.GetComponent<UIContents>();
		if(script != null)
		{
			long Index = script.GetKeyValue();
			if(Index >= 0)
			{
				long CMD_UID = m_GridBuilder.GetSortData_Par1((int)Index);
				if(CMD_UID > 0)
				{
					StartCoroutine("OnCoroutineSummonActTarget", a_GO);
				}
			}
		}
	}

	/// <summary>
	/// Clicking the face-down bonus card flips it early, using the same animation that runs
	/// automatically once all cards are open.
	/// </summary>
	void OnClick_g12_2_1_4_1_0_Back()
	{
		StartCoroutine("OnCoroutineBonusUIUpdate");
	}
	#endregion


	#region Getter
	/// <summary>
	/// Plays the summon background effect parented to the BG widget at its local origin. The 52x
	/// scale and the UILayer change are applied to the spawned object, and NGUITools.SetLayer
	/// applies the layer to its children as well. Returns no text.
	/// </summary>
	string Onxxx_g12_2_1_0_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		GameObject fxObj = TSingleton<CSEffectManager>.Instance.OnPlay("FX_Summon_BG", new Vector3(0f, 0f, 0f), a_GO.transform);
		if(fxObj)
		{
			fxObj.transform.localScale = new Vector3(52f, 52f, 52f);
			NGUITools.SetLayer(fxObj, LayerMask.NameToLayer("UILayer"));
		}

		return string.Empty;
	}

	/// <summary>
	/// Card back button state is chosen from IsCMDHighGrade, so a high-grade card already looks
	/// different before it is opened.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_1_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				if (CSCMDBasicInfo.Instance.IsCMDHighGrade(CMD_UID) == true)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1032", true);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1027", true);
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Every occupied slot shows the same back icon; slots without a UID get an empty image name.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ImageString = string.Empty;

		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				ImageString = "Summon_1026";
			}
		}
		return ImageString;
	}

	/// <summary>
	/// Bonus ribbon background, set only on cards that IsBonusCMD marks as bonus slots; the label
	/// getter below applies the same test.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ImageString = string.Empty;

		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				if(IsBonusCMD(a_KeyValue) == true)
				{
					ImageString = "Summon_1034";
				}
			}
		}

		return ImageString;
	}

	string Onxxx_g12_2_1_3_1_1_1_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				if(this.IsBonusCMD(a_KeyValue) == true)
				{
					result = CSUtils.GetLocalString("CSG12_2__1");
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Rarity badge is shown only for high-grade commanders; all others get an empty image.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_1_3_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ImageString = string.Empty;

		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				if(CSCMDBasicInfo.Instance.IsCMDHighGrade(CMD_UID) == true)
				{
					ImageString = "Summon_1033";
				}
			}
		}

		return ImageString;
	}

	/// <summary>
	/// Hides the front-face info panel at build time by zeroing its alpha; OnOpenSelectCMD restores
	/// the alpha to 1 when the card is revealed.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_2_Info(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;

		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				UIWidget widget = a_GO.GetComponent<UIWidget>();
				if(widget != null)
				{
					widget.alpha = 0f;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Front background is chosen by grade: one sprite for high-grade commanders and another for
	/// the rest.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ImageString = string.Empty;

		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				if(CSCMDBasicInfo.Instance.IsCMDHighGrade(CMD_UID) == true)
				{
					ImageString = "Summon_1030";
				}
				else
				{
					ImageString = "Summon_1039";
				}
			}
		}

		return ImageString;
	}

	/// <summary>
	/// Name, illustration and Mos icon all come from CSCMDBasicInfo, keyed by the slot's UID; an
	/// empty slot returns an empty string.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				result = CSCMDBasicInfo.Instance.GetCMDName(CMD_UID);
			}
		}

		return result;
	}

	string Onxxx_g12_2_1_3_1_1_2_2_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				result = CSCMDBasicInfo.Instance.GetCMDIllustrationName(CMD_UID);
			}
		}

		return result;
	}

	string Onxxx_g12_2_1_3_1_1_2_3_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				result = CSCMDBasicInfo.Instance.GetCMDMOSIcon(CMD_UID);
			}
		}

		return result;
	}

	/// <summary>
	/// The three stat rows each pair a localized label getter with a value getter on the same row
	/// number. Labels appear only on occupied slots.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_2_4_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				result = CSUtils.GetLocalString("CSG12_2__2");
			}
		}
		
		return result;
	}

	string Onxxx_g12_2_1_3_1_1_2_4_2_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				result = CSUtils.GetLocalString("CSG12_2__3");
			}
		}
		
		return result;
	}

	string Onxxx_g12_2_1_3_1_1_2_4_3_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				result = CSUtils.GetLocalString("CSG12_2__4");
			}
		}
		
		return result;
	}

	/// <summary>
	/// Stat values are read from the player's own Commander record, so a UID not found in CSPlayer
	/// leaves the value blank. Each value getter passes a different stat id to GetVarValue.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_2_4_1_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				LanvoTra.PlayerData.Commander stCommander = CSPlayer.Instance.GetCommander(CMD_UID);
				if (stCommander != null)
				{
					result = stCommander.GetVarValue(111L).ToString();		// 통솔
				}
			}
		}
		
		return result;
	}

	string Onxxx_g12_2_1_3_1_1_2_4_2_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				LanvoTra.PlayerData.Commander stCommander = CSPlayer.Instance.GetCommander(CMD_UID);
				if (stCommander != null)
				{
					result = stCommander.GetVarValue(113L).ToString();		// 지력
				}
			}
		}
		
		return result;
	}

	string Onxxx_g12_2_1_3_1_1_2_4_3_2_Value(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				LanvoTra.PlayerData.Commander stCommander = CSPlayer.Instance.GetCommander(CMD_UID);
				if (stCommander != null)
				{
					result = stCommander.GetVarValue(112L).ToString();		// 통찰
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Enchant level is shown as "+N" only when above zero; for example, 3 becomes "+3" and level 0
	/// shows nothing.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_2_5_Enchant(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(m_GridBuilder != null)
		{
			long CMD_UID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if(CMD_UID > 0)
			{
				long enchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(CMD_UID);
				if(enchantLV > 0)
				{
					result = "+" + enchantLV.ToString();
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Rebuilds the grade sprites. Existing grid sprites are removed first so repeated refreshes
	/// don't stack them. The cell width is then set to 16, SetGradeSprite adds sprites for the
	/// current grade and awakening at 20x20, and repositionNow makes the UIGrid lay them out again.
	/// </summary>
	string Onxxx_g12_2_1_3_1_1_2_6_Grade(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		if (m_GridBuilder != null)
		{
			long cmd_Uid = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
			if (cmd_Uid > 0)
			{
				UIGrid grid = a_GO.GetComponent<UIGrid>();
				if (grid != null)
				{
					TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);

					long resourceTID = CSCMDBasicInfo.Instance.GetCMDCurGrade(cmd_Uid);
					long awakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(cmd_Uid);

					grid.cellWidth = 16f;

					TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, resourceTID, resourceTID, awakening, new Vector2(20.0f, 20.0f), 12);
					grid.repositionNow = true;
				}
			}
		}

		return string.Empty;
	}


	/// <summary>
	/// Label for the open button: one text when more than one card is pending, another for exactly
	/// one, and empty for an empty list.
	/// </summary>
	string Onxxx_g12_2_1_1_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string buttonName = string.Empty;
		if (m_CMDUIDList.Count > 1)
		{
			buttonName = CSUtils.GetLocalString("CSG12_2__5");
		}
		else if (m_CMDUIDList.Count == 1)
		{
			buttonName = CSUtils.GetLocalString("CSG12_2__6");
		}

		return buttonName;
	}

	/// <summary>
	/// Sets the retry button state from g12_1's summon id. If the current id can't be afforded, the
	/// alternative id from CHAMP_SUMMON_ISCHANGE is written into g12_1 through
	/// OnUpdateSelectSummonTID and affordability is checked again. This write persists, so the
	/// retry click and the cost getters use the new id whenever they next run. No alternative (0),
	/// or a still-unaffordable one, gives the other state.
	/// </summary>
	string Onxxx_g12_2_1_2_1_RetryBtn(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		CSG12_1 ui_G12_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
		if (ui_G12_1 != null)
		{
			long summonTID = ui_G12_1.m_SummonTID;
			if (summonTID > 0)
			{
				if (ui_G12_1.IsConditionEnoughResource() == true)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1028", true);
				}
				else
				{
					// 재뽑기 가능여부 판단
					long reSummonTID = this.GetChangeSummonTID(summonTID);
					if (reSummonTID > 0)
					{
						this.OnUpdateSelectSummonTID(reSummonTID);

						if (ui_G12_1.IsConditionEnoughResource() == true)
						{
							TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1028", true);
						}
						else
						{
							TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1044", true);
						}
					}
					else
					{
						TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1044", true);
					}
				}
			}
		}

		return string.Empty;
	}

	string Onxxx_g12_2_1_2_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = CSUtils.GetLocalString("CSG12_2__7");
		return result;
	}

	/// <summary>
	/// Cost icon for the next summon, chosen by g12_1's resource type. FREE shows no icon, the
	/// three currencies show their money icon, and ITEM shows the icon of the item id stored in the
	/// ChampSummon row. Unlisted types give no icon.
	/// </summary>
	string Onxxx_g12_2_1_2_1_2_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string ImageName = string.Empty;


		CSG12_1 ui_G12_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;

		if (ui_G12_1 != null)
		{
			long summonTID = ui_G12_1.m_SummonTID;
			if (summonTID > 0)
			{
				switch(ui_G12_1.GetResourceType())
				{
				case CSEnum.SUMMON.REQUEST_TYPE.FREE:
					ImageName = string.Empty;
					break;
					
				case CSEnum.SUMMON.REQUEST_TYPE.GOLD:
					ImageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.MONEY_GOLD);
					break;
					
				case CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK:
					ImageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.MONEY_SILVERCHECK);
					break;
					
				case CSEnum.SUMMON.REQUEST_TYPE.SILVER:
					ImageName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.MONEY_SILVER);
					break;
					
				case CSEnum.SUMMON.REQUEST_TYPE.ITEM:
					long itemTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", summonTID);
					ImageName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemTID);
					break;
				default:
					break;
				}
			}
		}

		return ImageName;
	}

	/// <summary>
	/// Cost amount for the same resource type, formatted with {0:N0}; for example, 12000 becomes
	/// "12,000" under a culture that groups digits with commas. ITEM reads CHAMP_SUMMON_NEED_AMOUNT
	/// instead of the money amount column. The label turns red when g12_1 reports the resource is
	/// short.
	/// </summary>
	string Onxxx_g12_2_1_2_1_3_Amount(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;


		CSG12_1 ui_G12_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;

		if (ui_G12_1 != null)
		{
			long summonTID = ui_G12_1.m_SummonTID;
			if (summonTID > 0)
			{
				switch(ui_G12_1.GetResourceType())
				{
				case CSEnum.SUMMON.REQUEST_TYPE.FREE:
					break;
					
				case CSEnum.SUMMON.REQUEST_TYPE.GOLD:
					long nGold = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", summonTID);
					result = string.Format("{0:N0}", nGold);
					break;
					
				case CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK:
					long nCheckValue = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", summonTID);
					result = string.Format("{0:N0}", nCheckValue);
					break;
					
				case CSEnum.SUMMON.REQUEST_TYPE.SILVER:
					long nSilver = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", summonTID);
					result = string.Format("{0:N0}", nSilver);
					break;
					
				case CSEnum.SUMMON.REQUEST_TYPE.ITEM:
					long itemTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", summonTID);
					result = string.Format("{0:N0}", itemTID);
					break;
				default:
					break;
				}

				if (ui_G12_1.IsConditionEnoughResource() == true)
				{
					TSingleton<CSUtilManager>.Instance.SetLabelColor(a_GO, Color.white);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetLabelColor(a_GO, Color.red);
				}
			}
		}

		return result;
	}

	string Onxxx_g12_2_1_2_2_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = CSUtils.GetLocalString("CSG12_2__8");
		return result;
	}

	/// <summary>
	/// The bonus panel is fully transparent when there is no bonus drop and opaque otherwise.
	/// </summary>
	string Onxxx_g12_2_1_4_Bonus(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string result = string.Empty;
		float alpha = 0.0f;

		if(m_BonusList.Count > 0)
		{
			alpha = 1f;
		}
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, alpha);

		return result;
	}

	/// <summary>
	/// Bonus icon comes from the first drop only: type 3 treats tid as a money type, type 2 treats
	/// it as an item id, and other types give no icon. The name getter uses the same split, while
	/// the amount getter formats the amount for any type.
	/// </summary>
	string Onxxx_g12_2_1_4_1_1_Icon(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;

		if(m_BonusList.Count > 0)
		{
			DropItemData info = m_BonusList[0];
			if(info.type == 3)
			{
				result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)(int)info.tid);
			}
			else if(info.type == 2)
			{
				result = CSItemBasicInfo.Instance.GetItemIconName_TID(info.tid);
			}
		}

		return result;
	}

	string Onxxx_g12_2_1_4_1_2_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		if(m_BonusList.Count > 0)
		{
			DropItemData info = m_BonusList[0];
			if(info.type == 3)
			{
				result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((LanvoTra.MoneyType)(int)info.tid);
			}
			else if(info.type == 2)
			{
				result = CSItemBasicInfo.Instance.GetItemName_TID(info.tid);
			}
		}

		return result;
	}

	string Onxxx_g12_2_1_4_1_3_Amount(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;

		if(m_BonusList.Count > 0)
		{
			DropItemData info = m_BonusList[0];
			result = CSUtils.Instance.GetString_Currency(info.amount);
		}

		return result;
	}
	#endregion


	#region Function
	/// <summary>
	/// A null list keeps the current one. Otherwise the old list is emptied and the passed list is
	/// stored by reference, not copied, so later changes by the caller appear here; SetCMDUIDList
	/// behaves the same way.
	/// </summary>
	void SetBonusList(List<DropItemData> a_List)
	{
		if(a_List != null)
		{
			if (m_BonusList != null)
			{
				m_BonusList.Clear();
			}

			m_BonusList = a_List;
		}
	}

	void SetCMDUIDList(List<long> a_List)
	{
		if(a_List != null)
		{
			if(m_CMDUIDList != null)
			{
				m_CMDUIDList.Clear();
			}

			m_CMDUIDList = a_List;
		}
	}

	List<long> GetCMDUIDList()
	{
		return m_CMDUIDList;
	}

	/// <summary>
	/// A slot is a bonus slot when summonCount &lt; index + bonusCount, with both counts read from
	/// g12_1's ChampSummon row. For summonCount 10 and bonusCount 1, index 10 gives 10 &lt; 11
	/// (bonus) and index 9 gives 10 &lt; 10 (not bonus). A bonus count of 0, or a missing g12_1
	/// screen, means no slot is a bonus slot.
	/// </summary>
	bool IsBonusCMD(long a_Index)
	{
		bool result = false;
		CSG12_1 ui_G12_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;

		if (ui_G12_1 != null)
		{
			long summonTID = ui_G12_1.m_SummonTID;
			long bonusCount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_BONUS", summonTID);
			if(bonusCount > 0)
			{
				long summonCount =  CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_COUNT", summonTID);
				if( summonCount < (a_Index + bonusCount) )
				{
					result = true;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Moves the first a_Count children to the positions from GetGridPosition; entry i of the
	/// position list belongs to grid child i.
	/// </summary>
	void UpdateGridReposition(NGUIGridBuilder a_GridBuilder, long a_Count)
	{
		if(a_GridBuilder != null)
		{
			List<Vector3> ListPosition = GetGridPosition(a_Count);

			for(int i = 0; i < a_Count; ++i)
			{
				GameObject child = a_GridBuilder.GetChild(i);
				if(child != null)
				{
					child.transform.localPosition = ListPosition[i];
				}
			}
		}
	}

	/// <summary>
	/// Hard-coded local positions exist for 1, 5, 6, 10 and 11 cards; any other count returns an
	/// empty list. The 10-card layout is two rows of five at y 150 and y -75. The 11-card layout
	/// adds a card at x 405, raised to y 100 when a bonus drop exists.
	/// </summary>
	List<Vector3> GetGridPosition(long a_Count)
	{
		List<Vector3> ListPosition = new List<Vector3>();

		if(a_Count == 1)
		{
			ListPosition.Add(Vector3.zero);
		}
		else if(a_Count == 5)
		{
			ListPosition.Add(new Vector3(-405f, 0f, 0f));
			ListPosition.Add(new Vector3(0f, 130f, 0f));
			ListPosition.Add(new Vector3(-160f, -130f, 0f));
			ListPosition.Add(new Vector3(160f, -130f, 0f));
			ListPosition.Add(new Vector3(405f, 0f, 0f));
		}
		else if(a_Count == 6)
		{
			ListPosition.Add(new Vector3(-405f, 0f, 0f));
			ListPosition.Add(new Vector3(-135f, 130f, 0f));
			ListPosition.Add(new Vector3(-135f, -130f, 0f));
			ListPosition.Add(new Vector3(135f, 130f, 0f));
			ListPosition.Add(new Vector3(135f, -130f, 0f));
			ListPosition.Add(new Vector3(405f, 0f, 0f));
		}
		else if(a_Count == 10)
		{
			ListPosition.Add(new Vector3(-385f, 150f, 0f));
			ListPosition.Add(new Vector3(-230f, 150f, 0f));
			ListPosition.Add(new Vector3(-75f, 150f, 0f));
			ListPosition.Add(new Vector3(80f, 150f, 0f));
			ListPosition.Add(new Vector3(235f, 150f, 0f));

			ListPosition.Add(new Vector3(-385f, -75f, 0f));
			ListPosition.Add(new Vector3(-230f, -75f, 0f));
			ListPosition.Add(new Vector3(-75f, -75f, 0f));
			ListPosition.Add(new Vector3(80f, -75f, 0f));
			ListPosition.Add(new Vector3(235f, -75f, 0f));
		}
		else if(a_Count == 11)
		{
			ListPosition.Add(new Vector3(-385f, 150f, 0f));
			ListPosition.Add(new Vector3(-230f, 150f, 0f));
			ListPosition.Add(new Vector3(-75f, 150f, 0f));
			ListPosition.Add(new Vector3(80f, 150f, 0f));
			ListPosition.Add(new Vector3(235f, 150f, 0f));

			ListPosition.Add(new Vector3(-385f, -75f, 0f));
			ListPosition.Add(new Vector3(-230f, -75f, 0f));
			ListPosition.Add(new Vector3(-75f, -75f, 0f));
			ListPosition.Add(new Vector3(80f, -75f, 0f));
			ListPosition.Add(new Vector3(235f, -75f, 0f));

			if(m_BonusList.Count > 0)
			{
				ListPosition.Add(new Vector3(405f, 100f, 0f));
			}
			else
			{
				ListPosition.Add(new Vector3(405f, 0f, 0f));
			}
		}

		return ListPosition;
	}


	/// <summary>
	/// Turns a card face up by finding the sibling Info widget under the button's parent, making it
	/// opaque, and deactivating the button. Deactivating the button is what later makes
	/// GetComponentInChildren&lt;UIButton&gt; skip this card, because that call ignores inactive
	/// objects by default.
	/// </summary>
	void OnOpenSelectCMD(GameObject a_GO)
	{
		if(a_GO != null)
		{
			Transform infoTransform = a_GO.transform.parent.Find("g12_2_1_3_1_1_2_Info");
			if(infoTransform != null)
			{
				UIWidget widget = infoTransform.GetComponent<UIWidget>();
				if(widget != null)
				{
					widget.alpha = 1f;
				}
			}

			a_GO.SetActive(false);
		}
	}

	/// <summary>
	/// Open-all runs two coroutines at once. One spawns an effect per hidden card every 0.2 s; the
	/// other starts revealing after 1.2 s at the same pace. For card i, the effect is queued at
	/// about 0.2·i s and removed at about 1.4 + 0.2·i s, so each dequeue finds its effect already
	/// queued.
	/// </summary>
	void OnOpenAllCMD()
	{
		StartCoroutine("OpenEffectCoroutine");
		StartCoroutine("CloseEffectCoroutine");
	}

	IEnumerator OpenEffectCoroutine()
	{
		// Input stays blocked from here until CloseEffectCoroutine finishes, so no card click or
		// button press interleaves with the open-all sequence.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		float actTime = 0.2f;
		List<long> CMDUIDList = GetCMDUIDList();
		for (int i = 0; i < CMDUIDList.Count; ++i)
		{
			if (m_GridBuilder != null)
			{
				
				GameObject go = m_GridBuilder.GetChildByKeyValue(i);
				if (go != null)
				{
					// Cards already revealed have an inactive button and are skipped, so no effect
					// is queued for them.
					UIButton button = go.GetComponentInChildren<UIButton>();
					if (button != null)
					{
						
						TSingleton<CSSoundManager>.Instance.OnPlaySoundUIGroup("sound_ui_summon_2");

						
						GameObject effect = TSingleton<CSEffectManager>.Instance.OnPlayOneShot("eff_engage_cmd", Vector3.zero, go.transform);
						m_EffectQueue.Enqueue(effect);

						
						yield return new WaitForSeconds(actTime);
					}
					
				}
			}

		}


		
		yield return null;
	}

	IEnumerator CloseEffectCoroutine()
	{
		
		yield return new WaitForSeconds(1.2f);

		List<long> CMDUIDList = GetCMDUIDList();
		for(int i = 0; i < CMDUIDList.Count; ++i)
		{
			GameObject go = m_GridBuilder.GetChildByKeyValue(i);
			if (go != null)
			{
				UIButton button = go.GetComponentInChildren<UIButton>();
				if (button != null)
				{
					this.OnOpenSelectCMD(button.gameObject);
					yield return new WaitForSeconds(0.2f);

					
					// Dequeues in the same order OpenEffectCoroutine enqueued, which pairs this
					// card with its own effect.
					GameObject deEffect = m_EffectQueue.Dequeue();
					if (deEffect != null)
					{
						UnityEngine.Object.DestroyImmediate(deEffect);
					}

					
					// In this path the card is counted after the reveal, whereas a single-card
					// reveal counts at its start.
					++m_OpenCMDCount;
					OnUpdateBottomUI();
					OnUpdateBonusUI();
				}
			}
		}

		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		
		yield return null;
	}

	/// <summary>
	/// Switches the bottom bar to the finished state once the open count reaches the number of
	/// cards; until then the open-all group stays in front.
	/// </summary>
	void OnUpdateBottomUI()
	{
		Transform All_Group = GetUIGameObject("g12_2_1_1_Group");
		Transform Show_Group = GetUIGameObject("g12_2_1_2_Group");
		if(All_Group != null && Show_Group != null)
		{
			long OpenCount = m_OpenCMDCount;
			long CMDCount = GetCMDUIDList().Count;
			if(OpenCount >= CMDCount)
			{
				OnSelectBottomUI(false);
			}
			else
			{
				OnSelectBottomUI(true);
			}
		}
	}

	/// <summary>
	/// Puts the bonus card face down: back visible, info transparent, and its TweenScale stopped
	/// and rewound so it can play again after the next flip.
	/// </summary>
	void OnResetBonusUI()
	{
		GameObject obj = GetGameObject("g12_2_1_4_1_GameObject");
		GameObject backObj = GetGameObject("g12_2_1_4_1_0_Back");
		GameObject infoObj = GetGameObject("g12_2_1_4_1_1_Info");

		backObj.SetActive(true);
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(infoObj, 0f);

		TweenScale tween = obj.GetComponent<TweenScale>();
		tween.enabled = false;
		tween.ResetToBeginning();
	}

	/// <summary>
	/// Flips the bonus card automatically once all cards are open. An info alpha below 1 means the
	/// card hasn't been flipped yet, so a bonus card the player already flipped by clicking is not
	/// flipped again.
	/// </summary>
	void OnUpdateBonusUI()
	{
		if(m_BonusList.Count > 0)
		{
			GameObject infoObj = GetGameObject("g12_2_1_4_1_1_Info");
			UIWidget widget = infoObj.GetComponent<UIWidget>();
			if(widget.alpha < 1f)
			{
				long OpenCount = m_OpenCMDCount;
				long CMDCount = GetCMDUIDList().Count;
				if(OpenCount >= CMDCount)
				{
					StartCoroutine("OnCoroutineBonusUIUpdate");
				}
			}
		}
	}

	/// <summary>
	/// When a_IsBase is true, the open-all group sits at the origin, the retry/enter group is
	/// dropped 100 units down, and the back key is disabled. When false, the groups are swapped,
	/// the retry sprite's anchors are refreshed, and the back key is enabled. The false branch also
	/// starts the firework sound and effect if any commander's current grade exceeds
	/// DEF_CMD_HIGH_GRADE, a test based on GetCMDCurGrade rather than IsCMDHighGrade.
	/// </summary>
	void OnSelectBottomUI(bool a_IsBase)
	{
		Transform All_Group = GetUIGameObject("g12_2_1_1_Group");
		Transform Show_Group = GetUIGameObject("g12_2_1_2_Group");
		if(All_Group != null && Show_Group != null)
		{
			if(a_IsBase ==  true)
			{
				All_Group.localPosition = Vector3.zero;
				Show_Group.localPosition = new Vector3(0f, -100f, 0f);
				m_IsEnableBackButton = false;
			}
			else
			{
				Transform retryObj = GetUIGameObject("g12_2_1_2_1_RetryBtn");
				if(retryObj)
				{
					UISprite sprite = retryObj.GetComponent<UISprite>();
					if(sprite)
					{
						sprite.ResetAndUpdateAnchors();
					}
				}

				All_Group.localPosition = new Vector3(0f, -100f, 0f);
				Show_Group.localPosition = Vector3.zero;
				if(m_CMDUIDList.Count > 0)
				{
					bool hasHighGradeCMD = false;
					for(int i = 0; i < m_CMDUIDList.Count; ++i)
					{
						long cmdUID = m_CMDUIDList[i];
						long resourceTID = CSCMDBasicInfo.Instance.GetCMDCurGrade(cmdUID);
						if(resourceTID > CSReadOnly.DEF_CMD_HIGH_GRADE)
						{
							hasHighGradeCMD = true;
							break;
						}
					}

					if(hasHighGradeCMD == true)
					{
						Transform pParent = GetUIGameObject("g12_2_1_3_Grid");
						TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_firework_1", false);
						// Spawned without a parent, so it is held in m_HighGradeFX to be destroyed
						// explicitly on retry or teardown.
						m_HighGradeFX = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework_02", Vector3.zero, null);
					}
				}

				m_IsEnableBackButton = true;
			}
		}
	}

	/// <summary>
	/// Yielding first defers the grid rebuild to a later frame. The grid is then rebuilt from key
	/// 0, and the open-button label and bonus panel are refreshed so their getters see the new
	/// lists.
	/// </summary>
	IEnumerator OnCoroutineSummonActAll()
	{
		yield return new WaitForSeconds(0f);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g12_2", "g12_2_1_3_Grid", 0);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g12_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g12_2_1_1_1_1_Name");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g12_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g12_2_1_4_Bonus");
	}

	/// <summary>
	/// Single-card reveal: counts the card at once, spins it 1800° around Y while scaling from 0.6
	/// to 1.2 over 0.5 s, settles it to 1.0, and turns it face up after 0.8 s in total. The card
	/// leaves m_RevealingCMD only after OnOpenSelectCMD has deactivated its button, so it can't be
	/// clicked into a second reveal in between.
	/// </summary>
	IEnumerator OnCoroutineSummonActTarget(GameObject a_GO)
	{
		if (a_GO != null && m_RevealingCMD.Add(a_GO))
		{
			++m_OpenCMDCount;
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUIGroup("sound_ui_summon_1");

			GameObject go = a_GO;
			go.transform.localScale = Vector3.one * 0.6f;
			LeanTween.rotateY(go, 1800f, 0.5f);
			TSingleton<CSActionManager>.Instance.ScaleTo(go, Vector3.one * 1.2f, 0.5f, 0f, true, iTween.EaseType.linear);
			yield return new WaitForSeconds(0.5f);
			TSingleton<CSActionManager>.Instance.ScaleTo(go, Vector3.one, 0.2f, 0f, true, iTween.EaseType.linear);
			yield return new WaitForSeconds(0.3f);

			this.OnOpenSelectCMD(a_GO);
			m_RevealingCMD.Remove(a_GO);
			this.OnUpdateBottomUI();
			this.OnUpdateBonusUI();
		}
	}

	/// <summary>
	/// Applies the same spin-and-scale flip as a single card to the bonus card. At the end the back
	/// is hidden, the info is shown, and the TweenScale is left enabled.
	/// </summary>
	IEnumerator OnCoroutineBonusUIUpdate()
	{
		TSingleton<CSSoundManager>.Instance.OnPlaySoundUIGroup("sound_ui_summon_1");

		GameObject obj = GetGameObject("g12_2_1_4_1_GameObject");
		GameObject backObj = GetGameObject("g12_2_1_4_1_0_Back");
		GameObject infoObj = GetGameObject("g12_2_1_4_1_1_Info");

		obj.transform.localScale = Vector3.one * 0.6f;
		LeanTween.rotateY(obj, 1800f, 0.5f);
		TSingleton<CSActionManager>.Instance.ScaleTo(obj, Vector3.one * 1.2f, 0.5f, 0f, true, iTween.EaseType.linear);
		yield return new WaitForSeconds(0.5f);
		TSingleton<CSActionManager>.Instance.ScaleTo(obj, Vector3.one, 0.2f, 0f, true, iTween.EaseType.linear);
		yield return new WaitForSeconds(0.3f);

		backObj.SetActive(false);
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(infoObj, 1f);		

		TweenScale tween = obj.GetComponent<TweenScale>();
		tween.enabled = true;
	}

	/// <summary>
	/// Writes the chosen id into g12_1, which owns the summon id that the retry, cost-icon and
	/// cost-amount getters read.
	/// </summary>
	void OnUpdateSelectSummonTID(long a_SummonTID)
	{
		CSG12_1 ui_G12_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1") as CSG12_1;
		if (ui_G12_1 != null)
		{
			ui_G12_1.m_SummonTID = a_SummonTID;
		}
	}

	/// <summary>
	/// Returns the alternative summon id from the ChampSummon row, or 0 when the input is not
	/// positive; the retry getter treats 0 as no alternative.
	/// </summary>
	public long GetChangeSummonTID(long a_SummonTID)
	{
		long result = 0;

		if (a_SummonTID > 0)
		{
			result = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ISCHANGE", a_SummonTID);
		}

		return result;
	}
	#endregion


	#region Public
	/// <summary>
	/// Entry point for a new result. The lists must be set before OnSelectBottomUI and the deferred
	/// grid rebuild read them. Stopping the named coroutine first keeps a pending rebuild from an
	/// earlier call from running alongside the new one.
	/// </summary>
	public void OnOpenUI(List<long> a_List, List<DropItemData> a_BonusList)
	{
		m_OpenCMDCount = 0;

		SetBonusList(a_BonusList);

		SetCMDUIDList(a_List);
		OnSelectBottomUI(true);
		OnResetBonusUI();

		StopCoroutine("OnCoroutineSummonActAll");
		StartCoroutine("OnCoroutineSummonActAll");
	}

	/// <summary>
	/// Clears the same g12_1 notice flag that OnDestroy sets to true.
	/// </summary>
	public void OnUpdateConfirm()
	{
		CSPlayer.Instance._IsNoticeState_g12_1 = false;
	}
	#endregion
}
