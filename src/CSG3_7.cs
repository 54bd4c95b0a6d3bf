/*
 * Drives a sliding commander info window with four tabs, each of which opens its own pair of child
 * panels through UIPrefabManager for the commander held in m_SelectUID. A tab click closes the
 * current tab's panels and opens the new tab's. It then records the new tab in m_InfoType and asks
 * the tab buttons to refresh, and the per-tab FG and Name handlers read m_InfoType to highlight
 * and label them. Opening slides the window from m_StartPos to m_EndedPos. Closing tells each
 * child panel to run its close action, slides back, and closes this UI once the tween ends, with
 * input blocked for the length of each slide.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG3_7 : UIManager2
{
	private NGUIGridBuilder m_GridBuilder;

	/// <summary>
	/// UID of the commander shown. It is overwritten by the key value of every message passing
	/// through OnMsg2 and by the SelectUID setter, and set to 0 when the closing slide completes.
	/// </summary>
	private long m_SelectUID = CSReadOnly.DEF_BASE_VALUE;

	/// <summary>
	/// Tab currently shown. OnOpenUI(type, uid) compares it with the requested tab to choose
	/// between each child panel's OnOpenUI and OnOpenAction, so it must still hold the old tab
	/// while that runs during a click.
	/// </summary>
	private CSEnum.COMMANDER.INFO_TYPE m_InfoType = CSEnum.COMMANDER.INFO_TYPE.SKILL;

	/// <summary>
	/// Slide positions: the window rests at x -1000 when closed and x -214 when open, so each 0.3 s
	/// slide moves it 786 units along x with y and z unchanged.
	/// </summary>
	private Vector3 m_StartPos = new Vector3(-1000f, -28f, 0f);

	private Vector3 m_EndedPos = new Vector3(-214f, -28f, 0f);

	protected override void OnDestroy()
	{
		Release();
	}

	public override void Reset()
	{
		base.Reset();
		m_GridBuilder = null;
		m_SelectUID = CSReadOnly.DEF_BASE_VALUE;
		m_InfoType = CSEnum.COMMANDER.INFO_TYPE.SKILL;
		// Snapping the window back to m_StartPos lets the next OnOpenAction find it off its end
		// position and play the slide-in again.
		Transform uIGameObject = GetUIGameObject("g3_7_0_Window");
		if (uIGameObject != null)
		{
			uIGameObject.localPosition = m_StartPos;
		}
	}

	protected override void InitUIManager()
	{
		// Each tab slot gets an FG handler, which supplies a highlight image, and a Name handler,
		// which supplies label text; slots 0 to 3 are bound to SKILL, ABILITY, EQUIP and JEWEL in
		// that order.
		SpecialControlHandler.Add("g3_7_0_1_1_0_0_FG", Onxxx_g3_7_0_1_1_0_0_FG);
		SpecialControlHandler.Add("g3_7_0_1_1_1_0_FG", Onxxx_g3_7_0_1_1_1_0_FG);
		SpecialControlHandler.Add("g3_7_0_1_1_2_0_FG", Onxxx_g3_7_0_1_1_2_0_FG);
		SpecialControlHandler.Add("g3_7_0_1_1_3_0_FG", Onxxx_g3_7_0_1_1_3_0_FG);
		SpecialControlHandler.Add("g3_7_0_1_1_0_1_Name", Onxxx_g3_7_0_1_1_0_1_Name);
		SpecialControlHandler.Add("g3_7_0_1_1_1_1_Name", Onxxx_g3_7_0_1_1_1_1_Name);
		SpecialControlHandler.Add("g3_7_0_1_1_2_1_Name", Onxxx_g3_7_0_1_1_2_1_Name);
		SpecialControlHandler.Add("g3_7_0_1_1_3_1_Name", Onxxx_g3_7_0_1_1_3_1_Name);
		InitButtonHandler();
	}

	public override void OnBackButton()
	{
		// Back goes through the same animated close as the exit button.
		OnCloseUI();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// A close message destroys the grid builder's items and drops the builder before the base
		// handler runs.
		if (a_MessageID == UIMessage.UI_CLOSE && m_GridBuilder != null)
		{
			m_GridBuilder.ClearAndDestroy(this);
			m_GridBuilder = null;
		}
		// Every message, a close included, replaces the selected UID with its key value before the
		// base class handles it.
		m_SelectUID = a_KeyValue;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public long SelectUID
	{
		get
		{
			return m_SelectUID;
		}
		set
		{
			m_SelectUID = value;
		}
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g3_7_0_1_0_ExitBtn", "OnBackButton");
		// The integer passed to each tab button is cast straight to INFO_TYPE in
		// OnClick_g3_7_1_2_1_Buttons, so these values are the enum values of the tabs they select.
		EventButtonAdder("g3_7_0_1_1_0_Button", "OnClick_g3_7_1_2_1_Buttons", 1);
		EventButtonAdder("g3_7_0_1_1_1_Button", "OnClick_g3_7_1_2_1_Buttons", 2);
		EventButtonAdder("g3_7_0_1_1_2_Button", "OnClick_g3_7_1_2_1_Buttons", 3);
		EventButtonAdder("g3_7_0_1_1_3_Button", "OnClick_g3_7_1_2_1_Buttons", 4);
	}

	private void OnClick_g3_7_1_2_1_Buttons(int a_Param, GameObject a_GO)
	{
		// Clicking the tab already shown does nothing.
		if (m_InfoType != (CSEnum.COMMANDER.INFO_TYPE)a_Param)
		{
			// For parameters 3 and 4, a commander whose material type is REINFORCE gets a message
			// box instead, and the tab stays as it is.
			if (a_Param == 3 || a_Param == 4)
			{
				CSEnum.COMMANDER.MATERIAL_TYPE cMDMaterialType = CSCMDBasicInfo.Instance.GetCMDMaterialType(m_SelectUID);
				if (cMDMaterialType == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
				{
					MsgSystem2.Instance.OnMessage("TEXTBOX_IMPOSSIBLE_EQUIPITEM");
					return;
				}
			}
			// Order matters here. The old tab's panels close first, then the new ones open while
			// m_InfoType still holds the old tab, so each child panel receives OnOpenUI; only then
			// is m_InfoType updated and the buttons refreshed.
			OnCloseUI(m_InfoType);
			OnOpenUI((CSEnum.COMMANDER.INFO_TYPE)a_Param, m_SelectUID);
			OnUpdateSelectUI((CSEnum.COMMANDER.INFO_TYPE)a_Param);
		}
	}

	private string Onxxx_g3_7_0_1_1_0_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_7_1_2_1_Group_FG(a_GO, CSEnum.COMMANDER.INFO_TYPE.SKILL, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_0_1_1_1_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_7_1_2_1_Group_FG(a_GO, CSEnum.COMMANDER.INFO_TYPE.ABILITY, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_0_1_1_2_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_7_1_2_1_Group_FG(a_GO, CSEnum.COMMANDER.INFO_TYPE.EQUIP, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_0_1_1_3_0_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_7_1_2_1_Group_FG(a_GO, CSEnum.COMMANDER.INFO_TYPE.JEWEL, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Shared by the four FG handlers: the slot for the current tab gets the highlight image, while
	/// any other slot, or a key value of zero or less, gets an empty image name.
	/// </summary>
	private string Onxxx_g3_7_1_2_1_Group_FG(GameObject a_GO, CSEnum.COMMANDER.INFO_TYPE a_Type, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string empty = string.Empty;
		if (a_KeyValue > 0 && m_InfoType == a_Type)
		{
			return "CommanderSkill_1003";
		}
		return empty;
	}

	private string Onxxx_g3_7_0_1_1_0_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_7_1_2_1_Group_Name(a_GO, CSEnum.COMMANDER.INFO_TYPE.SKILL, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_0_1_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_7_1_2_1_Group_Name(a_GO, CSEnum.COMMANDER.INFO_TYPE.ABILITY, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_0_1_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_7_1_2_1_Group_Name(a_GO, CSEnum.COMMANDER.INFO_TYPE.EQUIP, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_7_0_1_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_7_1_2_1_Group_Name(a_GO, CSEnum.COMMANDER.INFO_TYPE.JEWEL, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns the localised tab caption followed by "[-]", which in NGUI markup ends a colour tag.
	/// With a key value of zero or less the result is an empty string, and a type outside the four
	/// cases yields "[-]" alone when the key value is positive.
	/// </summary>
	private string Onxxx_g3_7_1_2_1_Group_Name(GameObject a_GO, CSEnum.COMMANDER.INFO_TYPE a_Type, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder stringBuilder = new StringBuilder();
		if (a_KeyValue > 0)
		{
			switch (a_Type)
			{
			case CSEnum.COMMANDER.INFO_TYPE.SKILL:
				stringBuilder.Append(CSUtils.GetLocalString("CSG3_7__4"));
				break;
			case CSEnum.COMMANDER.INFO_TYPE.ABILITY:
				stringBuilder.Append(CSUtils.GetLocalString("CSG3_7__5"));
				break;
			case CSEnum.COMMANDER.INFO_TYPE.EQUIP:
				stringBuilder.Append(CSUtils.GetLocalString("CSG3_7__6"));
				break;
			case CSEnum.COMMANDER.INFO_TYPE.JEWEL:
				stringBuilder.Append(CSUtils.GetLocalString("CSG3_7__15"));
				break;
			}
			stringBuilder.Append("[-]");
		}
		return stringBuilder.ToString();
	}

	private string Onxxx_g3_7_0_1_1_3_Button(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		return null;
	}

	private void OnOpenUI(CSEnum.COMMANDER.INFO_TYPE a_Type, long a_UID)
	{
		// With the unset UID no child panel opens, but the window still slides in below.
		if (a_UID != CSReadOnly.DEF_BASE_VALUE)
		{
			switch (a_Type)
			{
			case CSEnum.COMMANDER.INFO_TYPE.SKILL:
			{
				CSG3_30 cSG = (CSG3_30)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_30", 0L, a_UID);
				if (cSG != null)
				{
					// A panel opened on a tab switch gets its full OnOpenUI; when the same tab is
					// reopened, as through the public OnOpenUI, it only replays its open action.
					if (m_InfoType != CSEnum.COMMANDER.INFO_TYPE.SKILL)
					{
						cSG.OnOpenUI();
					}
					else
					{
						cSG.OnOpenAction();
					}
				}
				CSG3_8 cSG2 = (CSG3_8)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_8", 0L, a_UID);
				if (cSG2 != null)
				{
					if (m_InfoType != CSEnum.COMMANDER.INFO_TYPE.SKILL)
					{
						cSG2.OnOpenUI();
					}
					else
					{
						cSG2.OnOpenAction();
					}
				}
				break;
			}
			case CSEnum.COMMANDER.INFO_TYPE.ABILITY:
			{
				// g3_30 serves both SKILL and ABILITY, so switching between those two tabs closes
				// it and then reopens it.
				CSG3_30 cSG3 = (CSG3_30)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_30", 0L, a_UID);
				if (cSG3 != null)
				{
					if (m_InfoType != CSEnum.COMMANDER.INFO_TYPE.ABILITY)
					{
						cSG3.OnOpenUI();
					}
					else
					{
						cSG3.OnOpenAction();
					}
				}
				CSG3_9 cSG4 = (CSG3_9)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_9", 0L, a_UID);
				if (cSG4 != null)
				{
					if (m_InfoType != CSEnum.COMMANDER.INFO_TYPE.ABILITY)
					{
						cSG4.OnOpenUI();
					}
					else
					{
						cSG4.OnOpenAction();
					}
				}
				break;
			}
			case CSEnum.COMMANDER.INFO_TYPE.EQUIP:
			{
				// The sub-windows g3_13, g3_14 and g3_15 are closed or deleted before the equip
				// panel opens, so none from an earlier visit is left open.
				TSingleton<UIPrefabManager>.Instance.UIClose("g3_13");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
				CSG3_10 cSG5 = (CSG3_10)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_10", 0L, a_UID);
				if (cSG5 != null)
				{
					// The equip panel's grid is refreshed with key value 0 as soon as the panel
					// exists, before its open call.
					TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_10", "g3_10_1_2_2_1_Grid", 0L);
					if (m_InfoType != CSEnum.COMMANDER.INFO_TYPE.EQUIP)
					{
						cSG5.OnOpenUI();
					}
					else
					{
						cSG5.OnOpenAction();
					}
				}
				CSG3_31 cSG6 = (CSG3_31)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_31", 0L, a_UID);
				if (cSG6 != null)
				{
					if (m_InfoType != CSEnum.COMMANDER.INFO_TYPE.EQUIP)
					{
						cSG6.OnOpenUI();
					}
					else
					{
						cSG6.OnOpenAction();
					}
				}
				break;
			}
			case CSEnum.COMMANDER.INFO_TYPE.JEWEL:
			{
				// The jewel tab deletes g3_33 to g3_35 outright before opening g3_32 and the g3_31
				// panel it shares with EQUIP.
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_33");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_34");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");
				CSG3_32 cSG7 = (CSG3_32)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_32", 0L, a_UID);
				if (cSG7 != null)
				{
					if (m_InfoType != CSEnum.COMMANDER.INFO_TYPE.JEWEL)
					{
						cSG7.OnOpenUI();
					}
					else
					{
						cSG7.OnOpenAction();
					}
				}
				CSG3_31 cSG8 = (CSG3_31)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_31", 0L, a_UID);
				if (cSG8 != null)
				{
					if (m_InfoType != CSEnum.COMMANDER.INFO_TYPE.JEWEL)
					{
						cSG8.OnOpenUI();
					}
					else
					{
						cSG8.OnOpenAction();
					}
				}
				break;
			}
			}
		}
		// Runs on every path, including an unset UID; it does nothing when the window already sits
		// at m_EndedPos.
		OnOpenAction();
	}

	private void OnCloseUI(CSEnum.COMMANDER.INFO_TYPE a_Type)
	{
		// Closes only the panels of the given tab, and a type outside the four cases closes
		// nothing. EQUIP deletes g3_14 and g3_15 rather than closing them, matching OnOpenUI.
		switch (a_Type)
		{
		case CSEnum.COMMANDER.INFO_TYPE.SKILL:
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_30");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_8");
			break;
		case CSEnum.COMMANDER.INFO_TYPE.ABILITY:
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_30");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_9");
			break;
		case CSEnum.COMMANDER.INFO_TYPE.EQUIP:
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_13");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_31");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_10");
			break;
		case CSEnum.COMMANDER.INFO_TYPE.JEWEL:
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_34");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_35");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_33");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_32");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_31");
			break;
		}
	}

	private void OnUpdateSelectUI(CSEnum.COMMANDER.INFO_TYPE a_Type)
	{
		m_InfoType = a_Type;
		// The refresh goes through uimainroot to this window's button group and carries
		// m_SelectUID as key value. If that value reaches the FG and Name handlers, a UID of zero
		// or less leaves every slot blank.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", base.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, m_SelectUID, "g3_7_0_1_1_Buttons");
	}

	private void OnOpenAction()
	{
		Transform uIGameObject = GetUIGameObject("g3_7_0_Window");
		// A window already at the end position is treated as open, so no tween runs and input is
		// not blocked.
		if (!(uIGameObject == null) && uIGameObject.localPosition != m_EndedPos)
		{
			// Input stays blocked for the whole 0.3 s linear slide and is released only in the
			// completion callback.
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			float time = 0.3f;
			float delay = 0f;
			LeanTween.moveLocal(uIGameObject.gameObject, m_EndedPos, time).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete((System.Action)delegate
			{
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			});
		}
	}

	private void OnCloseAction()
	{
		// The g3_1 label update is sent on every call, even when the window is missing or already
		// at its start position.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0L, 0L, "g3_1_2_1_2_1_1_2_1_Label");
		Transform uIGameObject = GetUIGameObject("g3_7_0_Window");
		// When the window already rests at m_StartPos nothing more happens, and this UI is not
		// closed by this call.
		if (!(uIGameObject == null) && uIGameObject.localPosition != m_StartPos)
		{
			// Each child panel that exists runs its own close action before the slide starts,
			// whichever tab was shown.
			CSG3_30 cSG = (CSG3_30)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_30");
			if (cSG != null)
			{
				cSG.OnCloseAction();
			}
			CSG3_8 cSG2 = (CSG3_8)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_8");
			if (cSG2 != null)
			{
				cSG2.OnCloseAction();
			}
			CSG3_9 cSG3 = (CSG3_9)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_9");
			if (cSG3 != null)
			{
				cSG3.OnCloseAction();
			}
			CSG3_10 cSG4 = (CSG3_10)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_10");
			if (cSG4 != null)
			{
				cSG4.OnCloseAction();
			}
			CSG3_31 cSG5 = (CSG3_31)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_31");
			if (cSG5 != null)
			{
				cSG5.OnCloseAction();
			}
			CSG3_32 cSG6 = (CSG3_32)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_32");
			if (cSG6 != null)
			{
				cSG6.OnCloseAction();
			}
			if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
			{
				CSG3_1 cSG7 = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
				if (cSG7 != null)
				{
					cSG7.OnUpdateRightTopUI(true);
				}
			}
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_33");
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_13");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_34");
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			float time = 0.3f;
			float delay = 0f;
			// Only after the slide ends is input released, g3_1 told that the INFO window quit if
			// it is active, the UID set to 0 and this window closed by its GameObject name.
			LeanTween.moveLocal(uIGameObject.gameObject, m_StartPos, time).setDelay(delay).setEase(LeanTweenType.linear).setOnComplete((System.Action)delegate
			{
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
				{
					CSG3_1 cSG8 = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
					if (cSG8 != null)
					{
						cSG8.OnUpdateQuitUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
					}
				}
				m_SelectUID = 0L;
				TSingleton<UIPrefabManager>.Instance.UIClose(base.gameObject.name);
			});
		}
	}

	/// <summary>
	/// NONE means reopen the tab last shown. The selection is updated before the panels open, so
	/// m_InfoType already equals the requested tab and each child panel gets OnOpenAction rather
	/// than OnOpenUI.
	/// </summary>
	public void OnOpenUI(CSEnum.COMMANDER.INFO_TYPE a_InfoType = CSEnum.COMMANDER.INFO_TYPE.NONE)
	{
		if (a_InfoType == CSEnum.COMMANDER.INFO_TYPE.NONE)
		{
			a_InfoType = m_InfoType;
		}
		OnUpdateSelectUI(a_InfoType);
		OnOpenUI(a_InfoType, m_SelectUID);
	}

	/// <summary>
	/// Closing is always animated, so the window only closes once its slide back to m_StartPos
	/// finishes.
	/// </summary>
	public void OnCloseUI()
	{
		OnCloseAction();
	}
}
