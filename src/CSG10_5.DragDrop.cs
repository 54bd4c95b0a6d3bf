/*
 * Runs the formation screen's buttons, the drag and drop of champions into formation and helper
 * slots, and the callbacks that fill this screen's widgets with text, sprites and visibility. Each
 * drop handler reads an ID and a slot position from the UIContents of the dragged and target
 * objects, sends SendPacketCONFIRM only when the position changes, and then calls
 * ResetFormationSetting. Helper slots on both sides are keyed by their formation position plus
 * 100: the left side reads the player's formation data for mCurSquad, and the right side reads the
 * TroopsPosition table for m_TroopsTID. The widget callbacks share one signature and set an out
 * ScriptNameType alongside the returned string. The commander slot callbacks all resolve their
 * slot through GetValidCommanderTID.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;



public partial class CSG10_5 : CSHUDController
{
	#region CONTROL EVENT
	void 	OnClick_g10_5_5_3_EnterBtn()
	{
		// Does nothing outside formation mode. The flag is cleared only when the slide-out tween
		// completes, so a second press during the 0.3 second slide passes this check again.
		if(m_IsFormationMode == true)
		{
			CloseChampionInfoWindow();
			ResetFormationSetting();
			
			Transform aTSF = GetUIGameObject("g10_5_5_ChampionList");	
			if(aTSF != null)
			{
				// Input stays blocked from here until the delayed call below releases it, 1.0
				// second later, which covers the 0.3 second slide of the list.
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
				
				// Cancels any running tween on the list first, so this slide does not fight an
				// earlier one still moving it.
				LeanTween.cancel(aTSF.gameObject);
				LeanTween.moveLocalY(aTSF.gameObject, -300.0f, 0.3f).setOnComplete( ()=>{
						m_IsFormationMode = false;
					});

				aTSF = GetUIGameObject("g10_5_4_2_InGameBtn");
				if(aTSF == null)	
					return;
					
				UIButton aBTN = aTSF.GetComponent<UIButton>();
				if(aBTN == null)	
					return;				
					
				// The button is marked enabled but its component is switched off, so it looks
				// active yet ignores clicks until the delayed call switches it back on.
				aBTN.isEnabled = true;
				aBTN.enabled = false;
				
				float DEF_TWEENANIM_TIME = 1.0f;
				string strMsg = CSUtils.GetLocalString("CSG10_5__1");
				TSingleton<CSTextQueue>.Instance.AddQueue(strMsg,Vector3.zero,Color.white,4.0f,0.0f, 170.0f, 24, 0);
				TSingleton<CSTextQueue>.Instance.PlayQueue();
				
				LeanTween.delayedCall(DEF_TWEENANIM_TIME, ()=>{
					aBTN.enabled = true;
					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				});
				// Runs right away, before the list tween or the delayed input release has
				// finished.
				OnCloseFormationMode();
			}
		}
	}

	void 	OnClickRepeatSetBtn()
	{
		// The cast assumes the "g10_12" prefab carries a CSG10_12 component. The form is then
		// sized from the current troop.
		CSG10_12 form = (CSG10_12)TSingleton<UIPrefabManager>.Instance.UIOpen("g10_12", true, false);
		if(form != null)
		{
			form.SetMaxCount(m_TroopsTID);
		}
	}	
	
	void 	OnClick_g10_5_6_0_BG()
	{
		// Looks the toggle up through the UI manager by form and control name, and switches it off
		// with zero delays, which closes the info panel.
		GameObject cgo = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g10_5","g10_5_6_1_Info");
		if(cgo != null)
		{
			UIToggle uitol =cgo.GetComponent<UIToggle>();
			if(uitol != null)
			{
				TSingleton<CSUtilManager>.Instance.ToggleOff(uitol, 0.0f, 0.0f);
			}
		}
	}
	
	void 	OnClick_g10_5_6_2_1_0_BG()
	{
		// Shows only the system message keyed "SYS_NOT_YET" and opens no window.
		MsgSystem2.Instance.OnMessage("SYS_NOT_YET", 0, 0, null, null, null);
	}
	
	void 	OnClick_g10_5_6_2_2_0_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g14_1",true,false);
		// The grid update follows the open, so the freshly opened form's grid is filled from index
		// 0.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g14_1","g14_1_2_1_1_Grid",0);
	}
	
	void 	OnClick_g10_5_6_2_3_0_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1",true,false);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g4_1","g4_1_3_1_1_Grid",0);
		
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512,0,"g2_1_6_2_3_0_BG");
	}
	
	void 	OnClick_g10_5_6_2_4_0_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g3_1",true,false);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_1","g3_1_3_1_1_Grid",0);
		// Moving this form under SecondRoot when it sits directly under UIBaseRoot means the
		// SetActive(false) below hides this form together with the rest of SecondRoot.
		if(this.transform.parent.name.Equals("UIBaseRoot"))
		{
			this.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
		}
		GameObject aTSF = TSingleton<CS2DAssetManager>.Instance.SecondRoot;
		if(aTSF != null)
			aTSF.gameObject.SetActive(false);
		
		TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512,0,"g2_1_6_2_4_0_BG");
	}
	
	void 	OnClick_g10_5_0_BG()
	{
		CloseChampionInfoWindow();
		ResetFormationSetting();
	}

	void OnClickSweepBtn(long count)
	{
		// The count argument is not used here; the sweep form is set up only from the current
		// nation and troop.
		CSG10_17 form = (CSG10_17)TSingleton<UIPrefabManager>.Instance.UIOpen("g10_17", true, false);
		if (form != null) 
		{
			form.InitUI(m_NationTID, m_TroopsTID);
		}
	}

	void OnClickStarRankBtn()
	{
		// Guards against opening a second copy of the star rank window while one is already
		// active.
		if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_19") == false)
		{
			long aType = 0;

			CSG10_19 form = (CSG10_19)TSingleton<UIPrefabManager>.Instance.UIValOpen("g10_19", aType,m_TroopsTID, false);
			if (form != null) {
				form.InitUI();
			}
		}
	}
	
	public void OnSweepConfirm(long count)
	{
		// Clears the notice flag for this screen before the request is sent, using the count
		// chosen in the sweep form.
		CSPlayer.Instance._IsNoticeState_g10_5 = false;
		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3(m_NationTID, m_TroopsTID, count);
	}	
	#endregion
	
	#region DRAG AND DROP
	public void OnDropItem(GameObject dropItem, GameObject surface)
	{
		UIContents drodgocontents = dropItem.GetComponent<UIContents>();
		UIContents surfacecontents = surface.GetComponent<UIContents>();
		// Param 0 holds the champion ID and param 1 its current slot position, for both the
		// dragged item and the surface.
		long Src = drodgocontents.GetParam(0);
		long SrdPos = drodgocontents.GetParam(1);
		long Target = surfacecontents.GetParam(0);
		long TargetPos = surfacecontents.GetParam(1);
		
		// A drop anywhere other than a formation slot or a helper slot turns into a removal:
		// TargetPos becomes -1. For example, dragging the champion in slot 3 back onto the list
		// sends (Src, -1).
		if(!surface.name.Contains("g10_5_2_1_6_3_0_0_BG") && !surface.name.Contains("g10_5_2_1_6_4"))
		{
			Target = Src;
			TargetPos = -1;
		}
		// A drop onto the slot the champion already occupies sends nothing, but the formation
		// state is still reset.
		if(SrdPos != TargetPos)
		{
			SendPacketCONFIRM(Src, TargetPos, mCurSquad);
		}
		ResetFormationSetting();
	}
	
	public void OnDropItemList(GameObject dropItem, GameObject surface)
	{
		UIContents drodgocontents = dropItem.GetComponent<UIContents>();
		UIContents surfacecontents = surface.GetComponent<UIContents>();
		long Src = drodgocontents.GetParam(0);
		long SrdPos = drodgocontents.GetParam(1);
		long Target = surfacecontents.GetParam(0);
		long TargetPos = surfacecontents.GetParam(1);
		
		// Dropping a list champion onto the slot it already holds yields TargetPos -1, so the
		// request below takes it out of that slot.
		if(Src == Target)
			TargetPos = -1;
		
		if(surface.name.Contains("g10_5_2_1_6_3_0_0_BG") || surface.name.Contains("g10_5_2_1_6_4"))
		{
			//cancel helper
            if (GetFormationSetCheckSameCMD(Src, Target) == true)
            {
				SendPacketCONFIRM(Target, -1,mCurSquad);				
			}
			if(SrdPos != TargetPos)
			{
				SendPacketCONFIRM(Src, TargetPos, mCurSquad);
			}
		}
		ResetFormationSetting();		
	}
    #endregion DRAG AND DROP
	
	#region RIGHT DRAG START
	public void OnDragStartItem(GameObject dragObj)
	{
		// Only an interactable UIReuseDragDropItem resets the formation state when a drag starts;
		// other drags leave it untouched.
		if (dragObj)
		{
			UIReuseDragDropItem is_drag = dragObj.GetComponent<UIReuseDragDropItem>();
			if (is_drag && is_drag.interactable)
			{
				ResetFormationSetting();
			}
		}
	}
	
	public void OnDragDropStartItem(GameObject dropItem)
	{
		UIContents dragcoponents = dropItem.GetComponent<UIContents>();
		// Param 0 of the dragged item is the champion ID whose toggle state is set while it is
		// being dragged.
		long curtid = dragcoponents.GetParam(0);
		SetChampionToggleState(curtid);
	}	
	#endregion RIGHT DRAG START
	
	#region Left Helper
	void UpdateLeftPower()
	{
		// Asks the UI manager to refresh the power label of this form for the current nation and
		// troop, which runs Onxxx_g10_5_2_1_6_2_0_Label.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot","g10_5", UIMessage.UI_UPDATE_PAR_GAMEOBJECT,m_NationTID,m_TroopsTID,"g10_5_2_1_6_2_0_Label");
	}
	
	void UpdateLeftHelper()
	{
		m_DicLeftHelper.Clear();
		// Helper slots come after the regular formation positions. With a hypothetical
		// DEF_SQUAD_FORMATION_COUNT_MAX of 9, i = 0 gives curpos 9, key 109 and the 1-based vpos
		// 10, and the UI object is "g10_5_2_1_6_4_1_Helper".
		for(int i = 0; i < CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX; i++)
		{
			long curpos 	= (i + CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX);
			long key 		= curpos + 100;
			string name 	= string.Format("g10_5_2_1_6_4_{0}_Helper", i+1);
			Transform aTSF = GetUIGameObject(name);
			if(aTSF != null)
			{
				long vpos 	= curpos + 1;
				long variablepos = key;
				
				long UID =0;
				UIContents[] aryContents = aTSF.GetComponentsInChildren<UIContents>();
				// Each UIContents under the slot gets the key curpos + 100, so drop handlers and
				// callbacks on that slot see the same key.
				for(int j =0; j < aryContents.Length; j++)
					aryContents[j].SetKeyValue(variablepos);
				
				//data
				LanvoTra.PlayerData.FormationPos aFormationPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
				if(aFormationPos != null)
				{
					// UID stays 0 when the nation has no formation data for mCurSquad. In that
					// case the slot is still recorded in m_DicLeftHelper and refreshed, but the
					// three m_Left maps are not filled for it.
					UID = aFormationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)curpos));
					
					m_LeftVID.Add(variablepos, vpos);
					m_LeftUID.Add(variablepos, UID);	
					m_LeftObjects.Add(variablepos, aTSF.gameObject);
				}
				// Whichever branch is taken, the UID ends up stored under the 1-based slot number
				// i + 1.
				if(m_DicLeftHelper.ContainsKey(i) == true)
				{
					m_DicLeftHelper[i+1] = UID;
				}
				else
				{
					m_DicLeftHelper.Add(i+1, UID);
				}
				
				List<long> pars = new List<long>();
				pars.Add(UID);pars.Add(vpos);
				// The parameter list passed to the slot is [UID, vpos], in that order.
				UpdateContentsOnOneObject(aTSF.gameObject,m_NationTID,variablepos,pars);
			}
		}
	}
	
	bool IsLeftHelper(long a_UID)
	{
		// Returns true when any left helper slot holds this UID, scanning values linearly. Empty
		// slots store UID 0, so a query for 0 matches whenever a slot was empty or lacked
		// formation data. A null dictionary yields false.
		bool rt = false;
		if(m_DicLeftHelper != null)
		{
			foreach(KeyValuePair<long, long> item in m_DicLeftHelper)
			{
				if(a_UID == item.Value)
				{
					rt = true;
					break;
				}
			}
		}
		return rt;
	}
	#endregion
	
	#region  Right Helper
	void UpdateRightHelper()
	{
		m_DicRightHelper.Clear();
		for(int i = 0; i < CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX; i++)
		{
			// Uses the same position arithmetic as the left side, but takes the UID from the
			// TroopsPosition column "TPOS_CORD_" + vpos. For example, vpos 10 reads "TPOS_CORD_10"
			// of the current troop.
			long curpos 	= (i + CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX);
			string name 	= string.Format("g10_5_2_2_6_4_{0}_Helper", i+1);
			Transform aTSF = GetUIGameObject(name);
			if(aTSF != null)
			{
				long vpos 	= curpos + 1;
				long variablepos = curpos + 100;
				//data
				long UID = CSVDataParser.Instance.GetIntData("TroopsPosition", "TPOS_CORD_"+ vpos, m_TroopsTID);
				m_RightVID.Add(variablepos, vpos);
				m_RightUID.Add(variablepos, UID);
				
				if(m_DicRightHelper.ContainsKey(i) == true)
				{
					m_DicRightHelper[i+1] = UID;
				}
				else
				{
					m_DicRightHelper.Add(i+1, UID);
				}				
				
				// The refresh message carries variablepos as its key value, which the slot's
				// callbacks receive as keyValue.
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot","g10_5", UIMessage.UI_UPDATE_IN_CHILDRENS,m_NationTID,variablepos, name);
			}
		}
	}
	#endregion
	
	public void UpdateFormationUI()
	{
		// Refreshes the player's side, then the opponent's side, then notifies VP.
		UpdateLeftFormationUI();
		UpdateRightFormationUI();
		OnNotifyVP();
	}
	
	void UpdateLeftFormationUI()
	{
		// formation effect
		Transform formationTSF = GetUIGameObject("g10_5_2_1_6_6_1_Label");		
		if(formationTSF != null)
		{
			UILabel formationUILB = formationTSF.GetComponent<UILabel>();
			// The left label shows the star effect of the player's current squad by name, or is
			// blanked when the TID is 0 or negative.
			long currFormationEffectTID = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetStarEffectTID(mCurSquad);
			if(currFormationEffectTID > 0)
			{
				formationUILB.text = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_NAME", currFormationEffectTID);
			}
			else
			{
				formationUILB.text = string.Empty;
			}
		}

	}
	
	void UpdateRightFormationUI()
	{
		// formation effect
		Transform formationTSF = GetUIGameObject("g10_5_2_2_6_5_1_Label");
		// The right label is left as it is when no troop is selected. Otherwise it shows the
		// troop's TPOS_FORM star effect, or is blanked.
		if(m_TroopsTID > 0 && formationTSF != null)
		{
			UILabel formationUILB = formationTSF.GetComponent<UILabel>();
			long currFormationEffectTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_FORM", m_TroopsTID);
			if(currFormationEffectTID > 0)
			{
				formationUILB.text = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_NAME", currFormationEffectTID);
			}
			else
			{
				formationUILB.text = string.Empty;
			}
		}
	}
	

	#region NOTICE LABEL
	string Onxxx_g10_5_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long order = CSPlayer.Instance.GetMyOrder();
		// A negative order leaves the label where it is. Otherwise it sits at y = -2 once the
		// order count has reached the maximum and at y = 6 below it, and the text always comes
		// from GetString_AllOrder.
		if(order >= 0)
		{
			if(order >= CSPlayer.Instance.GetMaxOrder())
			{
				Vector3	vec3Ls = cgo.transform.localPosition;
				vec3Ls.y = -2.0f;
				cgo.transform.localPosition = vec3Ls;
			}
			else
			{
				Vector3	vec3Ls = cgo.transform.localPosition;
				vec3Ls.y = 6.0f;				
				cgo.transform.localPosition = vec3Ls;
			}
		}
		return CSPlayer.Instance.GetString_AllOrder();
	}
	
	string Onxxx_g10_5_1_0_0_2_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType = ScriptNameType.None;
		
		// Stopping by name before starting by name keeps at most one timer coroutine running for
		// this label. Unity's StopCoroutine(string) only stops coroutines started with the string
		// overload, which is the form used here.
		StopCoroutine("OnUpdateOrderTimeCoroutine");
		StartCoroutine("OnUpdateOrderTimeCoroutine", cgo);
		return string.Empty;
	}
	
	private IEnumerator OnUpdateOrderTimeCoroutine(GameObject a_GO)
	{
		if(a_GO != null)
		{
			UILabel a_Label = a_GO.GetComponent<UILabel>();
			if(a_Label != null)
			{
				long userCommandUID = 31;
				LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetUserCommand(userCommandUID);
				if(userCommand != null)
				{
					// Refreshes the rest time once per second until the order count reaches its
					// maximum, then falls through and blanks the label. The label is also blanked
					// when the user command is missing.
					while(true)
					{
						if(CSPlayer.Instance.IsMaxOrder() == false)
						{
							string restTime = userCommand.GetRestTimeSTR();
	                		a_Label.text = CSUtilManager.FirstNextSTR(restTime, ":");
						}
						else
						{
							break;
						}
						yield return new WaitForSeconds(1.0f);
					}
				}
				a_Label.text = string.Empty;
			}
		}
		yield return null;
	}		

	string Onxxx_g10_5_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long money = (long)CSPlayer.Instance.GetMySilver();
		// "{0:N0}" groups digits without decimals in the current culture, e.g. 1234567 becomes
		// "1,234,567".
		return string.Format("{0:N0}", money);
	}
	
	string Onxxx_g10_5_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long gold = (long)CSPlayer.Instance.GetMyGold();
		return string.Format("{0:N0}", gold);
	}
	
	string Onxxx_g10_5_1_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string titleName = string.Empty;
		
		// The title stays empty unless the key value is positive, and is then read from
		// TPOS_STRING of the current troop.
		if(keyValue > 0)
		{
			titleName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", m_TroopsTID);
		}
		return titleName;
	}
	
	string Onxxx_g10_5_2_1_6_7_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string strQueueName = string.Empty;
		// Only a squad type of 10 gets the queue name; every other type returns an empty label.
		if(mSquadType == 10)
		{
			strQueueName = CSUtils.GetLocalString("CSG10_5__2");
		}
		return strQueueName;
	}
	
	string Onxxx_g10_5_2_1_4_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetMyAID());
	}
	
	string Onxxx_g10_5_2_1_4_3_2_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long curSoldierCount = TSingleton<CSUIManagerUtils>.Instance.GetCurFormationCount(mCurSquad, m_TroopsTID);
		long MaxSoldierCount = TSingleton<CSUIManagerUtils>.Instance.GetMaxFormationCount(m_TroopsTID);
		StringBuilder aStringBuilder = new StringBuilder();
		UILabel uilb = cgo.GetComponent<UILabel>();
		if(uilb != null)
		{
			// Yellow marks a full formation and red one that is still short. For example, 4 of 5
			// soldiers gives red "4/5". The colour is only added when the object has a UILabel,
			// but the closing colour tag is always appended.
			if(curSoldierCount >= MaxSoldierCount)
				aStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_YELLOW);
			else
				aStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
		}
		aStringBuilder.Append(curSoldierCount.ToString());
		aStringBuilder.Append("/");
		aStringBuilder.Append(MaxSoldierCount.ToString());
		aStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		return aStringBuilder.ToString();
	}
	
	string Onxxx_g10_5_2_1_6_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_5__3");
	}
	
	string Onxxx_g10_5_2_1_6_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder aStringBuilder = new StringBuilder();
		long power = 0;
		// Returns an empty string when the squad has no formation data, rather than "0".
		LanvoTra.PlayerData.FormationPos aFormationPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
		if(aFormationPos != null)
		{
			power = aFormationPos.GetVarValue(518);
			aStringBuilder.Append(string.Format("{0:N0}", power));
		}
		return aStringBuilder.ToString();
	}
	
	string Onxxx_g10_5_2_1_6_4_1_1_Lock(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		// Hides the lock overlay by setting alpha 0 when IsOpenHelperSlotBuy(1) is true, and shows
		// it fully otherwise.
		if(TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(1) == true)
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
		}
		return string.Empty;
	}
	
	string Onxxx_g10_5_2_2_6_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder aStringBuilder = new StringBuilder();
		if(m_TroopsTID > 0)
		{
			// Troop types 1, 2 and 3 each get their own colour and local string. Any other type,
			// or no troop, returns just the closing colour tag.
			long type = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", m_TroopsTID);
			if(type == 1)
			{
				aStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
				aStringBuilder.Append(CSUtils.GetLocalString("CSG10_5__46"));
			}
			else if(type == 2)
			{
				aStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_CHAT_YELLOW);
				aStringBuilder.Append(CSUtils.GetLocalString("CSG10_5__47"));
			}
			else if(type == 3)
			{
				aStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
				aStringBuilder.Append(CSUtils.GetLocalString("CSG10_5__48"));
			}
		}
		aStringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		return aStringBuilder.ToString();
	}
	
	string Onxxx_g10_5_2_2_6_7_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if(m_TroopsTID > 0)
		{
			long mapNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", m_NationTID);
			long StageNum = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NUM", m_TroopsTID);
			result = CSUtils.GetLocalString("CSG10_5__49");
			// The local string is used as a format with the map number as {0} and the stage number
			// as {1}.
			result = string.Format(result, mapNum,StageNum);
		}
		return result;
	}
	
	string Onxxx_g10_5_2_1_6_7_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_5__4");
	}
	
	string Onxxx_g10_5_2_1_6_4_3_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG10_5__5");
	}
	
	string Onxxx_g10_5_2_1_6_4_3_1_1_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string imageName = string.Empty;
		
		// The sprite name is the same every time; whether it shows and pulses is decided by
		// OnUpdateAlarm.
		OnUpdateAlarm(a_GO);
		imageName = CSReadOnly.DEF_NAME_UI_1435;
		
		return imageName;
	}
	
	void OnUpdateAlarm(GameObject a_GO)
	{
		TweenScale aTweenUp = a_GO.GetComponent<TweenScale>();
		UISprite aUISprite = a_GO.GetComponent<UISprite>();
		
		if(IsUpgradable() == true)
		{
			// Assumes the object carries both a UISprite and a TweenScale.
			aUISprite.enabled = true;
			aTweenUp.enabled = true;
		}
		else
		{
			aUISprite.enabled = false;
			aTweenUp.enabled = false;
			// Resets the scale to the tween's start value so a stopped pulse does not freeze at an
			// enlarged size.
			aTweenUp.transform.localScale	= aTweenUp.from;
		}
	}
	
	bool IsUpgradable()
	{
		bool rt = false;

		List<long> formationlist = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetStarEffectIDList();
		// True as soon as any star effect in the player's list can be upgraded. An empty list
		// gives false.
		for(int i = 0; i < formationlist.Count; i++)
		{
			long formationtid = formationlist[i];
			rt = TSingleton<CSUtilManager>.Instance.IsUpgradeFormation(formationtid);
			if(rt == true) 
				break;
		}

		return rt;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		
		long tid = GetValidCommanderTID(a_KeyValue);
		// In these slot callbacks a TID above 1 counts as an occupied slot. The Lock, BG and Icon
		// callbacks further down also handle TID 0 as a separate state, and a TID of exactly 1
		// matches neither branch there.
		if(tid > 1)	
			TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, "Squad_1001");
		else
			TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, string.Empty);
		
		return string.Empty;
	}
	
	IEnumerator TestCoroutine()
	{
		yield return null;
	}

	string Onxxx_g10_5_2_1_6_5_0_0_0_Deco(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		string imageName = string.Empty;
		
		long tid = GetValidCommanderTID(a_KeyValue);
		// An occupied slot shows this decoration fully and active; otherwise it is set to alpha 0
		// and inactive.
		if(tid > 1)
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO,1.0f, true);
		else
			TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO,0.0f, false);
		
		return imageName;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string imageName = string.Empty;
		
		long tid = GetValidCommanderTID(a_KeyValue);
		if(tid > 1)
			imageName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR",tid);
		
		return imageName;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_2_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string imageName = string.Empty;

		long tid = GetValidCommanderTID(a_KeyValue);
		if(tid > 1)
			imageName = CSCMDBasicInfo.Instance.GetCMDMOSIcon_TID(tid);
		
		return imageName;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_3_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string rtn = string.Empty;
		long cmdtid = GetValidCommanderTID(a_KeyValue);
		if(cmdtid > 1)
		{
		}
		return rtn;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		// Previous grade sprites are cleared before anything else, so an unoccupied slot ends with
		// no grade shown.
		TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);
		
		string rtn = string.Empty;
		long tid = GetValidCommanderTID(a_KeyValue);
		if(tid > 1)
		{
			UIGrid uIGrid = a_GO.GetComponent<UIGrid>();
			if(uIGrid != null)
			{
				long nGrade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(tid);
				long nCurrAwaken = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(tid);
				uIGrid.cellWidth = 10.0f;
				// Grade sprites are built under this grid and repositionNow lays them out at the
				// 10-unit cell width set above.
				TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, nGrade, nGrade, nCurrAwaken, new Vector2(12.0f, 12.0f),28, -1.0f);
				uIGrid.repositionNow = true;
			}
		}
		
		return rtn;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_6_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
        string rtn = string.Empty;
		long tid = GetValidCommanderTID(a_KeyValue);
		if(tid > 1)
		{
		    long lvl = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_LV",tid);
            // Produces text like "Lv.12" from CMD_LV; an unoccupied slot shows nothing.
            rtn = "Lv." + lvl;
		}
		return rtn;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_7_Lock(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
	    string rtn = string.Empty;
    
		UIWidget UIW = a_GO.GetComponent<UIWidget>();
		if (UIW != null)
		{
			// Hidden by default. It becomes visible either when the commander is both in the squad
			// formation and a VP general commander for this troop, or when the TID is 0. For
			// example, a TID of 1 leaves it hidden.
			UIW.alpha = 0.0f;
			long tid = GetValidCommanderTID(a_KeyValue);
			if (tid > 1)
			{
				if(CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(mCurSquad, a_KeyValue) 
				   && CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_GeneralCommander(m_TroopsTID, a_KeyValue))
				{
				    UIW.alpha = 1.0f;
				}
			}
			else if(tid == 0)
			{
			    UIW.alpha = 1.0f;
			}
		}
		return rtn;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_7_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
        string rtn = string.Empty;
        
        UISprite uisp = a_GO.GetComponent<UISprite>();
		long tid = GetValidCommanderTID(a_KeyValue);
		if(tid > 1)
		{
            if(CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(mCurSquad, a_KeyValue) 
               && CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_GeneralCommander(m_TroopsTID, a_KeyValue))
            {
                rtn = "Squad_1015";
            }
            // An occupied slot is drawn at depth 41 and a TID-0 slot at depth 31, so the occupied
            // state sits above it. An occupied slot that fails the check below keeps an empty
            // sprite name.
            uisp.depth = 41;
		}
		else if(tid == 0)
		{
			rtn = "Squad_1001";
            uisp.depth = 31;
		}
		return rtn;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_7_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
        string rtn = string.Empty;
        
		long tid = GetValidCommanderTID(a_KeyValue);
		if(tid > 1)
		{
		    if(CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(mCurSquad, a_KeyValue) 
               && CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_GeneralCommander(m_TroopsTID, a_KeyValue))
            {
                rtn = "Squad_1024";
            }
		}
		else if(tid == 0)
		{
			rtn = CSReadOnly.DEF_NAME_UI_1616;
		}

		// The sprite is applied here directly and sized to its pixels, even though the result type
		// is None. An empty name is also applied, which clears the icon.
		TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, rtn);
		
		UISprite sprpixel = a_GO.GetComponent<UISprite>();
		if(sprpixel)
			sprpixel.MakePixelPerfect();
		
		return rtn;
	}
	
	string Onxxx_g10_5_2_1_6_5_0_0_8_Ally(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
	    string rtn = string.Empty;
	    
		long tid = GetValidCommanderTID(a_KeyValue);
		if(tid > 1)
		{
		    // Any occupied slot gets the same local string; unoccupied slots get an empty label.
		    rtn = CSUtils.GetLocalString("CSG10_5__6");
		}
		
		return rtn;
	}
	#endregion
}
