/*
 * Drives a panel for one selected entity, whose UID arrives as the key value of OnMsg2 and is
 * stored in m_SelectUID. The panel shows skill slots 1 to 6 with an icon, name, open level and
 * auto-use toggle, plus change buttons, labels and a squad-cancel button. InitUIManager maps UI
 * control names to callbacks. Each callback gets a key value and returns a string, with a
 * ScriptNameType that marks it as an image name, a text string or nothing. Click handlers send
 * game packets, post messages or open other panels (g3_6, g3_11, g3_20) for the stored UID. Reset
 * puts the window at m_StartPos, OnOpenAction slides it to m_EndedPos, and OnCloseAction slides it
 * back, then closes and resets this UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG3_8 : UIManager2
{
	/// <summary>
	/// Selected UID taken from the last OnMsg2; DEF_INIT_VALUE means nothing is selected, and the
	/// auto-use toggle does nothing until a larger value is stored.
	/// </summary>
	long m_SelectUID = CSReadOnly.DEF_INIT_VALUE;

	/// <summary>
	/// The window moves between these two local positions. The start position sits 338 units lower
	/// in y (-500 against -162). Reset and OnCloseAction target it, and OnOpenUI and OnOpenAction
	/// target m_EndedPos.
	/// </summary>
	Vector3 m_StartPos = new Vector3(-214,-500,0);
	Vector3 m_EndedPos = new Vector3(-214,-162,0);

	/// <summary>
	/// After Release, this also deletes the g3_6 tooltip panel if a manager for it exists, because
	/// OnPressSkillIcon may have opened one from this panel.
	/// </summary>
	protected override void OnDestroy ()
	{
		Release ();

		if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true )
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");	
		}
	}
		
	/// <summary>
	/// Clears the selection and puts the window back at the start position. OnOpenAction only
	/// animates when the window is away from m_EndedPos, so this reset is what makes the next open
	/// slide in.
	/// </summary>
	public override void Reset ()
	{
		base.Reset ();

		m_SelectUID = CSReadOnly.DEF_INIT_VALUE;

		Transform findTrans = GetUIGameObject("g3_8_1_Window");
		if(findTrans != null)
		{
			findTrans.localPosition = m_StartPos;
		}
	}

	/// <summary>
	/// The key string, not the handler's method name, must match the control: "g3_8_1_3_0_Name" is
	/// served by Onxxx_g3_8_1_3_1_Name. Slot 3 registers only a Skill handler, and slot 6 registers
	/// only Icon and Name, so those slots get no open level, check sprite or (slot 6) visibility
	/// switching.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add ("g3_8_1_1_1_Skill", new ProcessSpecialControlFn (Onxxx_g3_8_1_1_1_Skill));
		SpecialControlHandler.Add ("g3_8_1_1_2_Skill", new ProcessSpecialControlFn (Onxxx_g3_8_1_1_2_Skill));
		SpecialControlHandler.Add ("g3_8_1_1_3_Skill", new ProcessSpecialControlFn (Onxxx_g3_8_1_1_3_Skill));
		SpecialControlHandler.Add ("g3_8_1_1_4_Skill", new ProcessSpecialControlFn (Onxxx_g3_8_1_1_4_Skill));
		SpecialControlHandler.Add ("g3_8_1_1_5_Skill", new ProcessSpecialControlFn (Onxxx_g3_8_1_1_5_Skill));

		SpecialControlHandler.Add("g3_8_1_1_1_4_2_OpenLevel", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_1_4_2_OpenLevel));
		SpecialControlHandler.Add("g3_8_1_1_2_4_2_OpenLevel", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_2_4_2_OpenLevel));
		SpecialControlHandler.Add("g3_8_1_1_4_4_2_OpenLevel", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_4_4_2_OpenLevel));
		SpecialControlHandler.Add("g3_8_1_1_5_4_2_OpenLevel", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_5_4_2_OpenLevel));
	
		SpecialControlHandler.Add("g3_8_1_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_1_1_Icon));
		SpecialControlHandler.Add("g3_8_1_1_2_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_2_1_Icon));
		SpecialControlHandler.Add("g3_8_1_1_4_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_4_1_Icon));
		SpecialControlHandler.Add("g3_8_1_1_5_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_5_1_Icon));
		SpecialControlHandler.Add("g3_8_1_1_6_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_6_1_Icon));

		SpecialControlHandler.Add("g3_8_1_1_1_2_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_1_2_Name));
		SpecialControlHandler.Add("g3_8_1_1_2_2_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_2_2_Name));
		SpecialControlHandler.Add("g3_8_1_1_4_2_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_4_2_Name));
		SpecialControlHandler.Add("g3_8_1_1_5_2_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_5_2_Name));
		SpecialControlHandler.Add("g3_8_1_1_6_2_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_6_2_Name));

		SpecialControlHandler.Add("g3_8_1_1_1_3_1_FG", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_1_3_1_FG));
		SpecialControlHandler.Add("g3_8_1_1_2_3_1_FG", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_2_3_1_FG));
		SpecialControlHandler.Add("g3_8_1_1_4_3_1_FG", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_4_3_1_FG));
		SpecialControlHandler.Add("g3_8_1_1_5_3_1_FG", new ProcessSpecialControlFn(Onxxx_g3_8_1_1_5_3_1_FG));

		SpecialControlHandler.Add("g3_8_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_2_1_Name));
		SpecialControlHandler.Add("g3_8_1_2_2_ChangeBtn", new ProcessSpecialControlFn(Onxxx_g3_8_1_2_2_ChangeBtn));
		SpecialControlHandler.Add("g3_8_1_2_2_1_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_2_2_1_Name));

		SpecialControlHandler.Add("g3_8_1_3_0_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_3_1_Name));
		SpecialControlHandler.Add("g3_8_1_3_2_ChangeBtn", new ProcessSpecialControlFn(Onxxx_g3_8_1_3_2_ChangeBtn));
		SpecialControlHandler.Add("g3_8_1_3_2_1_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_3_2_1_Name));

		SpecialControlHandler.Add("g3_8_1_4_0_Label", new ProcessSpecialControlFn(Onxxx_g3_8_1_4_0_Label));
		SpecialControlHandler.Add("g3_8_1_4_1_0_Name", new ProcessSpecialControlFn(Onxxx_g3_8_1_4_1_0_Name));

		// Button and tooltip handlers are registered after the special-control callbacks, once per
		// InitUIManager call.
		InitButtonHandler ();
		InitEventHandler ();
	}

	/// <summary>
	/// The back button closes the g3_7 panel through its OnCloseUI rather than this panel. If no
	/// g3_7 manager is returned, nothing happens.
	/// </summary>
	public override void OnBackButton ()
	{
		CSG3_7 g3_7 = (CSG3_7) TSingleton<UIPrefabManager>.Instance.GetUIManager ("g3_7");
		if (g3_7 != null)
		{
			g3_7.OnCloseUI ();
		}
	}

	/// <summary>
	/// The key value is stored before the base call, so any of this class's handlers reached during
	/// that call already read the new UID.
	/// </summary>
	public override void OnMsg2 (string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		m_SelectUID = a_KeyValue;

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	#region 이벤트 등록
	/// <summary>
	/// Check buttons for slots 1, 2, 4 and 5 share one handler, and the trailing number is the slot
	/// index passed to it. That number must equal the slot in the control name, because the handler
	/// rebuilds the FG sprite name from it; for example, 4 gives "g3_8_1_1_4_3_1_FG".
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g3_8_1_1_1_3_Check", "OnClick_g3_8_1_1_Group_Check", 1);
		EventButtonAdder("g3_8_1_1_2_3_Check", "OnClick_g3_8_1_1_Group_Check", 2);
		EventButtonAdder("g3_8_1_1_4_3_Check", "OnClick_g3_8_1_1_Group_Check", 4);
		EventButtonAdder("g3_8_1_1_5_3_Check", "OnClick_g3_8_1_1_Group_Check", 5);

		EventButtonAdder("g3_8_1_2_2_ChangeBtn", "OnClick_g3_8_1_2_2_ChangeBtn");

		EventButtonAdder("g3_8_1_3_2_ChangeBtn", "OnClick_g3_8_1_3_2_ChangeBtn");

		EventButtonAdder("g3_8_1_4_1_CancelSquadBtn", "OnClick_CancelSquadBtn");
	}

	/// <summary>
	/// Registers each of the six skill containers with the tooltip manager under the method name
	/// OnPressSkillIcon. The numbers 1 to 6 match the slot indexes used by the skill lookups, where
	/// 6 selects the passive tables.
	/// </summary>
	protected void InitEventHandler()
	{
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(1, this.gameObject.name, "g3_8_1_1_1_Skill", "OnPressSkillIcon", string.Empty);
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(2, this.gameObject.name, "g3_8_1_1_2_Skill", "OnPressSkillIcon", string.Empty);
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(3, this.gameObject.name, "g3_8_1_1_3_Skill", "OnPressSkillIcon", string.Empty);
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(4, this.gameObject.name, "g3_8_1_1_4_Skill", "OnPressSkillIcon", string.Empty);
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(5, this.gameObject.name, "g3_8_1_1_5_Skill", "OnPressSkillIcon", string.Empty);
		TSingleton<CSTooltipManager>.Instance.OnAddEventUI(6, this.gameObject.name, "g3_8_1_1_6_Skill", "OnPressSkillIcon", string.Empty);
	}
		
	/// <summary>
	/// Reads the key value from the pressed object's UIContents and asks CSCMDBasicInfo for the
	/// skill TID in this slot. It stops if the TID is not positive or the slot has no icon code in
	/// its table. The icon code is only checked for presence here. The g3_6 panel is then opened
	/// with the slot and key value and initialised with key, TID and slot.
	/// </summary>
	void OnPressSkillIcon (GameObject go, long index)
	{
		UIContents uiContents = go.GetComponent<UIContents> ();
		
		long tid = CSCMDBasicInfo.Instance.GetSkillTID (uiContents.GetKeyValue (), index);
		if (tid <= 0)
			return;
		
		string code = string.Empty;
		
		// 패시브
		if (index == 6)
		{
			code = CSVDataParser.Instance.GetCSVData ("Skill_Passive", "PSK_ICON", tid);
		} 
		else 
		{
			code = CSVDataParser.Instance.GetCSVData ("Skill_Active", "ASK_ICON", tid);
		}
		
		if (string.IsNullOrEmpty (code) == true)
			return;
		
		CSG3_6 uiTooltip = (CSG3_6)TSingleton<UIPrefabManager>.Instance.UIValOpen ("g3_6", index, uiContents.GetKeyValue (), false);
		if (uiTooltip != null) 
		{
			uiTooltip.InitUI (uiContents.GetKeyValue (), tid, index);
		}
	}

	/// <summary>
	/// Closes the g3_6 tooltip only when a manager for it exists, so calling it with no tooltip
	/// open does nothing.
	/// </summary>
	void OnReleaseSkillIcon (GameObject go, long a_Index)
	{
		if(	TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6") == true )
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("g3_6");
		}		
	}
	#endregion
	/// <summary>
	/// Flips auto-use for one slot of the selected UID. The new state is the inverse of
	/// IsAutoUseSkill, and the request packet and the skill-enable message both carry it. The
	/// slot's FG sprite is then set at once instead of waiting for a refresh. Example: slot 2 with
	/// auto-use currently on gives state false, and "CommanderSkill_1039" is set on
	/// "g3_8_1_1_2_3_1_FG".
	/// </summary>
	private void OnClick_g3_8_1_1_Group_Check(int a_Index)
	{
		if(m_SelectUID > CSReadOnly.DEF_INIT_VALUE)
		{
			long cmdUID = m_SelectUID;
			// The packet carries a parameter name derived from the slot index, not the slot index
			// itself.
			long skillParamName = CSCMDBasicInfo.Instance.GetSaveSkillParamName(a_Index);
			bool state = CSCMDBasicInfo.Instance.IsAutoUseSkill(m_SelectUID, a_Index) != true;
			
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3(cmdUID, skillParamName, state);
			MsgSystem2.Instance.OnMessage_SkillEnable(cmdUID, a_Index, state);
			
			string findName = "g3_8_1_1_" + a_Index.ToString() + "_3_1_FG";
			Transform findTrans = GetUIGameObject(findName);
			if(findTrans != null)
			{
				UISprite findSprite = findTrans.GetComponent<UISprite>();
				if(findSprite != null)
				{
					// These two sprite names must stay identical to those in
					// Onxxx_g3_8_1_1_Group_FG, or the toggle and the redrawn slot would disagree.
					if(state == true)
					{
						TSingleton<CSUtilManager>.Instance.SetUISprite(findTrans.gameObject, "CommanderSkill_1018");
					}else{
						TSingleton<CSUtilManager>.Instance.SetUISprite(findTrans.gameObject, "CommanderSkill_1039");						
					}
				}
			}
		}
	}

	/// <summary>
	/// Opens g3_11 with value 0 and the selected UID as its key.
	/// </summary>
	private void OnClick_g3_8_1_2_2_ChangeBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_11", 0, m_SelectUID, false);
	}

	/// <summary>
	/// The selected UID reaches g3_20 through InitUI right after opening, not through the open
	/// call.
	/// </summary>
	private void OnClick_g3_8_1_3_2_ChangeBtn()
	{
		CSG3_20 g3_20 = (CSG3_20) TSingleton<UIPrefabManager>.Instance.UIOpen("g3_20", true, false);
		g3_20.InitUI(m_SelectUID);
	}

	/// <summary>
	/// Looks for any squad that holds the selected UID and stops at the first match. On a match it
	/// only posts the SYS_FORMATION_CLEAR system message with zero arguments. The removal requests
	/// themselves are sent in CancelAllSquad.
	/// </summary>
	private void OnClick_CancelSquadBtn()
	{
		bool isTable = false;
		
		List<long> squadTIDList = CSPlayer.Instance.GetPlayerNation().GetAllSquadTIDList();
		for(int i=0; i<squadTIDList.Count; ++i)
		{
			if(CSPlayer.Instance.IsCMDInPos(m_SelectUID, squadTIDList[i]))
			{
				isTable = true;
				break;
			}
		}

		if(isTable == true)
			MsgSystem2.Instance.OnMessage ("SYS_FORMATION_CLEAR", 0, 0, null, null, null);
	}
		
	/// <summary>
	/// Unlike the button handler, this does not stop at the first match. It sends one
	/// confirm-position request, with -1 as the first argument, for every squad TID in the player's
	/// nation that contains the selected UID.
	/// </summary>
	public void CancelAllSquad()
	{
		List<long> squadTIDList = CSPlayer.Instance.GetPlayerNation().GetAllSquadTIDList();
		for(int i=0; i<squadTIDList.Count; ++i)
		{
			if(CSPlayer.Instance.IsCMDInPos(m_SelectUID, squadTIDList[i]))
			{
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(-1, m_SelectUID, squadTIDList[i]);
			}
		}
	}

	#region 변수 컨트롤
	/// <summary>
	/// This wrapper and the ones like it for OpenLevel, Icon, Name and FG fix a slot number and
	/// forward everything else to the matching Group method. Adding a slot means a new wrapper plus
	/// a registration in InitUIManager.
	/// </summary>
	private string Onxxx_g3_8_1_1_1_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Skill(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_2_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Skill(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_3_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Skill(a_GO, 3, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_4_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Skill(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_5_Skill(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Skill(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
		
	private string Onxxx_g3_8_1_1_1_4_2_OpenLevel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_OpenLevel(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
		
	private string Onxxx_g3_8_1_1_2_4_2_OpenLevel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_OpenLevel(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_4_4_2_OpenLevel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_OpenLevel(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_5_4_2_OpenLevel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_OpenLevel(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns "Lv." followed by the slot's open level as text, so an open level of 15 shows
	/// "Lv.15". A key value of 0 or less returns an empty string. The slot number is cast straight
	/// to SkillIndexDef, so that enum's numeric values must equal the slot numbers.
	/// </summary>
	private string Onxxx_g3_8_1_1_Group_OpenLevel(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string skillOpenLevel = string.Empty;
		
		if(a_KeyValue > 0)
		{
			long openLevel = CSCMDBasicInfo.Instance.GetSkillOpenLevel(a_KeyValue, (CSCMDBasicInfo.SkillIndexDef)((int)a_Index));
			skillOpenLevel = "Lv." + openLevel;
		}
		return skillOpenLevel;
	}

	private string Onxxx_g3_8_1_1_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Icon(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Icon(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Icon(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_5_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Icon(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Icon(a_GO, 6, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}
		
	/// <summary>
	/// Returns an empty string with ScriptNameType.None and works only through side effects on
	/// child objects. Child names come from the container's own name with "_Skill" removed. For
	/// example, "g3_8_1_1_2_Skill" gives "g3_8_1_1_2_1_Icon", "g3_8_1_1_2_3_Check" and
	/// "g3_8_1_1_2_4_CloseUI". Transform.Find with a plain name searches direct children only, and
	/// any missing child is skipped.
	/// </summary>
	private string Onxxx_g3_8_1_1_Group_Skill(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string image = string.Empty;
		
		if(a_KeyValue > 0)
		{
			string findName = a_GO.name;
			findName = findName.Replace("_Skill", string.Empty);
			
			string haveName = findName + "_1_Icon";
			var findHaveTrans = a_GO.transform.Find(haveName);
			
			string openName = findName + "_3_Check";
			var findOpenTrans = a_GO.transform.Find(openName);
			
			string notName = findName + "_4_CloseUI";
			var findNotTrans = a_GO.transform.Find(notName);
			
			bool openSkill = false;
			openSkill = CSCMDBasicInfo.Instance.IsOpenSkill(a_KeyValue, (CSCMDBasicInfo.SkillIndexDef)((int)a_Index));
			
			// An open skill shows its icon and check button; a locked skill shows only the CloseUI
			// child.
			if(findHaveTrans != null)
			{
				var objectState = findHaveTrans.gameObject;
				objectState.SetActive(openSkill);
			}
			
			if(findOpenTrans != null)
			{
				var objectState = findOpenTrans.gameObject;
				objectState.SetActive(openSkill);
			}
			
			if(findNotTrans != null)
			{
				var objectState = findNotTrans.gameObject;
				objectState.SetActive(!openSkill);
			}
		}
		return image;
	}

	/// <summary>
	/// Returns the slot's icon image name, taken from the passive table for slot 6 and the active
	/// table otherwise. It returns empty when the key value or the TID is not positive.
	/// </summary>
	private string Onxxx_g3_8_1_1_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string image = string.Empty;
		
		if(a_KeyValue > 0)
		{
			long tid = CSCMDBasicInfo.Instance.GetSkillTID(a_KeyValue, a_Index);
			if(tid > 0)
			{
				if(a_Index == 6)
				{
					image = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", tid);
				}else{
					image = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", tid);
				}
			}
		}
		return image;
	}
		
	private string Onxxx_g3_8_1_1_1_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Name(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_2_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Name(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_4_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Name(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_5_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Name(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_6_2_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_Name(a_GO, 6, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Starts from the localized string "CSG3_8__1" and keeps it when there is no key value, no TID
	/// or no table name. Otherwise the table name is cut by two CSUtilManager helpers, first keyed
	/// on "Lv" and then on a space, before it is returned as text.
	/// </summary>
	private string Onxxx_g3_8_1_1_Group_Name(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string skillName = CSUtils.GetLocalString("CSG3_8__1");

		if(a_KeyValue > 0)
		{
			long tid = CSCMDBasicInfo.Instance.GetSkillTID(a_KeyValue, a_Index);
			if(tid > 0)
			{
				string skillNameKor = string.Empty;
				
				if(a_Index == 6)
				{
					skillNameKor = CSVDataParser.Instance.GetKoreanName("Skill_Passive","PSK_NAME", tid);
				}
				else
				{
					skillNameKor = CSVDataParser.Instance.GetKoreanName("Skill_Active","ASK_NAME", tid);
				}

				if(string.IsNullOrEmpty(skillNameKor) != true)
				{
					skillName = CSUtilManager.FirstPrevSTR(skillNameKor, "Lv");
					skillName = CSUtilManager.LastPrevSTR(skillName, " ");
				}
			}
		}
		return skillName;
	}

	private string Onxxx_g3_8_1_1_1_3_1_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_FG(a_GO, 1, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_2_3_1_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_FG(a_GO, 2, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_4_3_1_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_FG(a_GO, 4, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_8_1_1_5_3_1_FG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return Onxxx_g3_8_1_1_Group_FG(a_GO, 5, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Chooses the check sprite from the stored auto-use flag, "CommanderSkill_1018" when on and
	/// "CommanderSkill_1039" when off. It returns empty when no skill exists in the slot.
	/// </summary>
	private string Onxxx_g3_8_1_1_Group_FG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string image = string.Empty;
		
		if(a_KeyValue > 0)
		{
			long tid = CSCMDBasicInfo.Instance.GetSkillTID(a_KeyValue, a_Index);
			if(tid > 0)
			{
				if(CSCMDBasicInfo.Instance.IsAutoUseSkill(a_KeyValue, a_Index) == true)
				{
					image = "CommanderSkill_1018";
				}else{
					image = "CommanderSkill_1039";
				}
			}
		}
		return image;
	}

	/// <summary>
	/// This callback and the other label callbacks below ignore the key value and return one fixed
	/// localized string each, "CSG3_8__2" through "CSG3_8__7".
	/// </summary>
	private string Onxxx_g3_8_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string passiveName = CSUtils.GetLocalString("CSG3_8__2");
		return passiveName;
	}

	/// <summary>
	/// Sets the button state as a side effect and returns empty text. The Free material type
	/// enables the button with label DEF_NAME_UI_1588, and any other type disables it with
	/// DEF_NAME_UI_1596. A key value of 0 or less leaves the button as it was.
	/// </summary>
	private string Onxxx_g3_8_1_2_2_ChangeBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;

		if(a_KeyValue > 0)
		{
			var cmdType = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_KeyValue);
			if((int)cmdType == (int)CSCMDBasicInfo.CMDMaterialTypeDef.Free)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1588, true);
			}else{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1596, false);
			}
		}
		return string.Empty;
	}

	private string Onxxx_g3_8_1_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_8__3");
	}

	private string Onxxx_g3_8_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_8__4");
	}

	/// <summary>
	/// Same Free check and button states as Onxxx_g3_8_1_2_2_ChangeBtn, but the result type is None
	/// instead of StringName.
	/// </summary>
	private string Onxxx_g3_8_1_3_2_ChangeBtn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		
		if(a_KeyValue > 0)
		{
			var cmdType = CSCMDBasicInfo.Instance.GetCMDMaterialType(a_KeyValue);
			if((int)cmdType == (int)CSCMDBasicInfo.CMDMaterialTypeDef.Free)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1588, true);
			}else{
				TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, CSReadOnly.DEF_NAME_UI_1596, false);
			}
		}
		return string.Empty;
	}

	private string Onxxx_g3_8_1_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_8__5");
	}

	private string Onxxx_g3_8_1_4_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_8__6");
	}

	private string Onxxx_g3_8_1_4_1_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_8__7");
	}
	#endregion
	/// <summary>
	/// Returns true only when the entity's level is below its original max level and its MOS TID
	/// equals one of the five listed MOS types. At max level it returns false whatever the type.
	/// </summary>
	private bool IsFreeChangeMos(long cmdUID)
	{
		bool isFreeChange = false;
		
		long cmdLevel = CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID);
		long cmdMaxLevel = CSCMDBasicInfo.Instance.GetCMD_OriginalMaxLevel(cmdUID);
		
		if(cmdLevel < cmdMaxLevel)
		{
			long mosTID = CSCMDBasicInfo.Instance.GetCMDMOSTID(cmdUID);
			
			//보병, 기병, 포병, 공병, 휘하
			if(mosTID == (int)CSMOS.Const.eMOSTYPE.INFANTRY ||
				mosTID == (int)CSMOS.Const.eMOSTYPE.CAVALRY ||
				mosTID == (int)CSMOS.Const.eMOSTYPE.ARTILLERY ||
				mosTID == (int)CSMOS.Const.eMOSTYPE.ENGINEER ||
				mosTID == (int)CSMOS.Const.eMOSTYPE.GUARDIANS)
			{
				isFreeChange = true;
			}	
		}
		
		return isFreeChange;
	}

	#region 연출	
	/// <summary>
	/// Snaps the window to the open position without animation and leaves input blocking untouched.
	/// </summary>
	public void OnOpenUI()
	{
		Transform findTrans = GetUIGameObject("g3_8_1_Window");
		if(findTrans != null)
		{
			findTrans.localPosition = m_EndedPos;
		}
	}
	
	/// <summary>
	/// Tweens from the current position to m_EndedPos over 0.3 seconds, linearly. If the window is
	/// already there, nothing happens, so input is never blocked without a tween to release it.
	/// Unity's Vector3 inequality treats positions within a tiny distance as equal.
	/// </summary>
	public void OnOpenAction()
	{
		Transform findTrans = GetUIGameObject("g3_8_1_Window");
		if(findTrans != null)
		{
			if(findTrans.localPosition != m_EndedPos)
			{
				// Input stays blocked until the tween's completion callback runs; that callback is
				// the only place this method releases it.
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
				float moveTime = 0.3f;
				float delayTime = 0f;
				
				var obj = findTrans.gameObject;
				
				LeanTween.moveLocal(obj, m_EndedPos, moveTime).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(() => {
					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				});
			}
		}
	}
	
	/// <summary>
	/// Tweens back to m_StartPos over 0.3 seconds. On completion it releases input, then closes and
	/// resets this UI by its game object name. If the window already sits at m_StartPos, nothing
	/// happens, including no close.
	/// </summary>
	public void OnCloseAction()
	{
		Transform findTrans = GetUIGameObject("g3_8_1_Window");
		if(findTrans != null)
		{
			if(findTrans.localPosition != m_StartPos)
			{
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
				float moveTime = 0.3f;
				float delayTime = 0f;
				
				var obj = findTrans.gameObject;
				
				// The close and reset calls sit inside the completion callback so the panel stays
				// visible for the whole slide.
				LeanTween.moveLocal(obj, m_StartPos, moveTime).setDelay(delayTime).setEase(LeanTweenType.linear).setOnComplete(() => {
					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
					TSingleton<UIPrefabManager>.Instance.UIClose(this.gameObject.name);
					TSingleton<UIPrefabManager>.Instance.UIReset(this.gameObject.name);
				});
			}
		}
	}
	#endregion
}
