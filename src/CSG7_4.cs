/*
 * Shows a timed effect overlay for the result of a commander, item or jewel action, then refreshes
 * the window that action belongs to. OnOpen blocks input, plays a sound and effect chosen by the
 * result type, sets a wait time and starts EffectStartCoroutine. The selected UID arrives
 * separately through OnMsg2 and is read only after that wait. The coroutine then updates g3_1,
 * g3_22, g4_1, g4_5, g39_1, g4_13 or g4_15, or opens g39_3. Every path of the coroutine ends in
 * OnClose, which destroys both effects, releases input and deletes this UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//------------------------------------------------------------------------
public class CSG7_4 : UIManager2
{
	//==========================================================
	// Private Variable
	//==========================================================
	private GameObject m_EffectGO;
	/// <summary>
	/// A second effect, spawned with no parent for the firework after evolution or synthesis at
	/// grade 5 or more. OnOpen's cleanup does not touch it; only OnClose destroys it.
	/// </summary>
	private GameObject m_CMDEffect;
	/// <summary>
	/// Starts at CSReadOnly.DEF_INIT_VALUE. While it still holds that value, the coroutine skips
	/// every window update and goes straight to OnClose.
	/// </summary>
	private long m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
	
	//==========================================================
	// Property
	//==========================================================

	//==========================================================
	// Unity Function
	//==========================================================
	// Destroy
	protected override void OnDestroy() { Release(); }
	// 컴포넌트 연동
	protected override void InitUIManager()
	{
		// Only the background control gets a text handler, and it returns an empty string with
		// result type None.
		SpecialControlHandler.Add("g7_4_0_BG", Onxxx_g7_4_0_BG);
		InitButtonHandler();
	}

	// 매세지 처리
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Stores the key value as the selected UID before normal message handling. The coroutine
		// reads it after its wait, so any message that arrives before the wait ends is used, and a
		// later one overwrites an earlier one.
		m_SelectUID = a_KeyValue;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	
	//==========================================================
	// Function
	//==========================================================
	
	protected void InitButtonHandler()
	{
		
	}
	
	private void OnClick_g7_4_0_BG(GameObject a_GO)
	{
		
	}
	
	private string Onxxx_g7_4_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		return string.Empty;
	}
	
	/// <summary>
	/// Waits a_Time seconds as set by OnOpen, refreshes the window that matches a_Type for
	/// m_SelectUID, and finally closes this overlay.
	/// </summary>
	private IEnumerator EffectStartCoroutine(CSEnum.ACT.RESULT_TYPE a_Type, float a_Time)
	{
		yield return new WaitForSeconds(a_Time);
		if (m_SelectUID != CSReadOnly.DEF_INIT_VALUE)
		{
			switch(a_Type)
			{
			case CSEnum.ACT.RESULT_TYPE.CMD_REINFORCE:
				UIManager2 g3_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
				if (g3_1 != null)
				{
					// Below the max enchant level, the reinforce window is reopened with its key
					// list reset. At the max level, the reinforce window closes and the info
					// window shows the commander instead.
					if (CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(m_SelectUID) < CSCMDBasicInfo.Instance.GetCMDMaxEnchantLV())
					{
						((CSG3_1)g3_1).OnResetSelectKeyList();
						((CSG3_1)g3_1).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);						
					}
					else
					{
						((CSG3_1)g3_1).OnResetSelectData();
						((CSG3_1)g3_1).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE);							
						((CSG3_1)g3_1).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
						((CSG3_1)g3_1).OnUpdateSelectUI(m_SelectUID);
					}
				}
				
				break;
			case CSEnum.ACT.RESULT_TYPE.CMD_EVOLUTION:
				UIManager2 g3_1_0 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
				if (g3_1_0 != null)
				{
					((CSG3_1)g3_1_0).OnResetSelectData();
					((CSG3_1)g3_1_0).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION);
					((CSG3_1)g3_1_0).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
					((CSG3_1)g3_1_0).OnUpdateSelectUI(m_SelectUID);
				}

				// Evolution removes the main effect here, ahead of OnClose and before the optional
				// firework plays.
				if(m_EffectGO)
					DestroyImmediate(m_EffectGO);

				long grade = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID);
				// At grade 5 or higher a firework plays and the coroutine waits 3 more seconds.
				// The overlay then lasts 4 + 3 = 7 seconds from OnOpen to OnClose.
				if(grade >= 5)
				{
                    TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection ("External/Sound/UI/sound_ui_firework_1", false);
					m_CMDEffect = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework_02", Vector3.zero, null);
					yield return new WaitForSeconds(3f);
				}
				
				break;
			case CSEnum.ACT.RESULT_TYPE.CMD_SYNTHESIS:
				{
					// Opens g3_22 with the selected UID only when it is not already open, so no
					// second UIValOpen call is made while it is up.
					if (!TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_22"))
					{
						TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_22", 0, m_SelectUID);
					}

                    long grade_0 = CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID);
				    // Same firework rule as evolution. With the 2.5s synthesis wait, the overlay
				    // lasts 5.5 seconds when the grade is 5 or more. Unlike evolution, the main
				    // effect is left for OnClose to destroy.
				    if(grade_0 >= 5)
				    {
					    TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection ("External/Sound/UI/sound_ui_firework_1", false);
					    m_CMDEffect = TSingleton<CSEffectManager>.Instance.OnPlay("FX_firework_02", Vector3.zero, null);
					    yield return new WaitForSeconds(3f);
				    }
				}
				break;
			case CSEnum.ACT.RESULT_TYPE.CMD_AWAKENING:
				UIManager2 g3_1_2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
				if (g3_1_2 != null)
				{
					// While the grade is above the current awakening, the awakening window is
					// reopened with a reset key list. Once awakening has caught up (for example
					// grade 4, awakening 4), that window closes and the info window is shown.
					if (CSCMDBasicInfo.Instance.GetCMDCurGrade(m_SelectUID) > CSCMDBasicInfo.Instance.GetCMDCurAwakening(m_SelectUID))
					{
						((CSG3_1)g3_1_2).OnResetSelectKeyList();
						((CSG3_1)g3_1_2).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);						
					}
					else
					{
						((CSG3_1)g3_1_2).OnResetSelectData();
						((CSG3_1)g3_1_2).OnCloseUI(CSEnum.COMMANDER.WINDOW_TYPE.AWAKENING);							
						((CSG3_1)g3_1_2).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
						((CSG3_1)g3_1_2).OnUpdateSelectUI(m_SelectUID);
					}
				}
				
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_REINFORCE:
				UIManager2 g4_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");			
				if (g4_1 != null)
				{
					// The IsStorageItemChampion result is passed through to OnSelectItemUI
					// alongside the window type.
					bool bCMD_0 = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_SelectUID);
					// If the item can still be reinforced, the reinforce window stays. Otherwise
					// the sort is reset and the equip window is shown.
					if (CSItemBasicInfo.Instance.IsItemReinforce(m_SelectUID))
					{
						((CSG4_1)g4_1).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE, m_SelectUID, bCMD_0);						
					}
					else
					{
						((CSG4_1)g4_1).OnResetSortUI();
						((CSG4_1)g4_1).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_SelectUID, bCMD_0);
					}
				}
				
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_PROMOTION:
				UIManager2 g4_1_0 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");			
				if (g4_1_0 != null)
				{
					// Promotion always returns to the equip window, with no check on the item's
					// state.
					bool bCMD0 = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_SelectUID);
					((CSG4_1)g4_1_0).OnResetSortUI();
					((CSG4_1)g4_1_0).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_SelectUID, bCMD0);
				}
				
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_ENCHANT:
				UIManager2 g4_1_2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");			
				if (g4_1_2 != null)
				{
					bool bCMD1 = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_SelectUID);
					if (CSItemBasicInfo.Instance.IsItemEnchant(m_SelectUID))
					{
						((CSG4_1)g4_1_2).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT, m_SelectUID, bCMD1);						
					}
					else
					{
						((CSG4_1)g4_1_2).OnResetSortUI();
						((CSG4_1)g4_1_2).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_SelectUID, bCMD1);
					}
				}
				
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_REMODEL:
	            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_5"))
	            {
	                // Only when g4_5 is open, it gets an update message carrying the UID, and its
	                // option grid is refreshed.
	                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_SelectUID, "g4_5");
	                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_5", "g4_5_1_2_6_2_Grid", 0);
	            }
				break;
			case CSEnum.ACT.RESULT_TYPE.ITEM_FABRICATION:
				// Input is released here, before g39_3 opens, rather than in OnClose; OnClose then
				// releases it again.
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

				UIManager2 g39_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g39_1");
				if (g39_1 != null)
				{
					((CSG39_1)g39_1).OnResetUI();
				}

				TSingleton<UIPrefabManager>.Instance.UIOpen("g39_3", true);
				break;
			case CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_SUCCESS:
				UIManager2 g4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
				if (g4_13 != null)
				{
					// Jewel reinforce success and failure share this refresh. It shows the
					// reinforce list if the jewel can still be reinforced, and the normal list
					// otherwise.
					if (CSItemBasicInfo.Instance.IsItemReinforce(m_SelectUID))
					{
						((CSG4_13)g4_13).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE, m_SelectUID);						
					}
					else
					{
						((CSG4_13)g4_13).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_SelectUID);
					}
				}

                CSG4_15 g4_15 = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
				if (g4_15 != null)
				{
					// In auto mode the next reinforce request is sent from here. Each result's
					// overlay therefore sets the pace of the following request by its wait.
					if (g4_15.IsAutoReinforce())
					{
						g4_15.RequestReinforce();
					}
				}

				break;
			case CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_FAIL:
				UIManager2 g4_13_0 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
				if (g4_13_0 != null)
				{
					if (CSItemBasicInfo.Instance.IsItemReinforce(m_SelectUID))
					{
						((CSG4_13)g4_13_0).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.REINFORCE, m_SelectUID);
					}
					else
					{
						((CSG4_13)g4_13_0).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_SelectUID);
					}
				}

				CSG4_15 g4_15_0 = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
				if (g4_15_0 != null)
				{
					if (g4_15_0.IsAutoReinforce())
					{
						g4_15_0.RequestReinforce();
					}
				}
				
				break;
			case CSEnum.ACT.RESULT_TYPE.JEWEL_ENCHANT:
				UIManager2 g4_13_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
				if (g4_13_1 != null)
				{
					// Uses IsJewelEnchant rather than an item check to choose between the enchant
					// list and the normal list.
					if (CSItemBasicInfo.Instance.IsJewelEnchant(m_SelectUID))
					{
						((CSG4_13)g4_13_1).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.ENCHANT, m_SelectUID);						
					}
					else
					{
						((CSG4_13)g4_13_1).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_SelectUID);
					}
				}

				break;
			case CSEnum.ACT.RESULT_TYPE.JEWEL_TRANSFORM:
				UIManager2 g4_13_3 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
				if (g4_13_3 != null)
				{
					((CSG4_13)g4_13_3).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.TRANSFORM, m_SelectUID);
				}

				break;
			case CSEnum.ACT.RESULT_TYPE.RANDOM_BOX:
				// Same as fabrication without the g39_1 reset: release input, then open g39_3.
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				TSingleton<UIPrefabManager>.Instance.UIOpen("g39_3", true);
				break;
			}
		}
		
		// Reached after every case, including result types with no case and an unset UID.
		OnClose();
	}
	
	public void OnOpen(CSEnum.ACT.RESULT_TYPE a_Type)
	{
		// Input stays blocked until OnClose, or until the fabrication and random-box cases release
		// it early in the coroutine.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		// Any previous main effect is removed first, so a repeated call replaces it rather than
		// stacking a second one; m_CMDEffect is left alone here.
		if(m_EffectGO != null)
			DestroyImmediate(m_EffectGO);
		
		// This is the wait before the coroutine refreshes windows. It stays 0 for types not
		// listed, and the coroutine then refreshes nothing and closes.
		float a_Time = 0;
		switch (a_Type)
		{
		case CSEnum.ACT.RESULT_TYPE.CMD_REINFORCE:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10007");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_commander", Vector3.zero, transform);
			a_Time = 4f;
			break;
		case CSEnum.ACT.RESULT_TYPE.CMD_EVOLUTION:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10008");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_evolve_cmd", Vector3.zero, transform);
			a_Time = 4f;
			break;
		case CSEnum.ACT.RESULT_TYPE.CMD_SYNTHESIS:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10009");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_fusion_cmd", Vector3.zero, transform);
			a_Time = 2.5f;
			break;
		case CSEnum.ACT.RESULT_TYPE.CMD_AWAKENING:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10007");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_commander", Vector3.zero, transform);
			a_Time = 4f;
			break;
		case CSEnum.ACT.RESULT_TYPE.ITEM_REINFORCE:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
			// Item effects are scaled to 270 on every axis after spawning; the commander effects
			// keep their spawned scale.
			m_EffectGO.transform.localScale = new Vector3(270,270,270);
			a_Time = 1.2f;
			break;
		case CSEnum.ACT.RESULT_TYPE.ITEM_PROMOTION:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
			m_EffectGO.transform.localScale = new Vector3(270,270,270);
			a_Time = 1.2f;
			break;
		case CSEnum.ACT.RESULT_TYPE.ITEM_ENCHANT:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
			m_EffectGO.transform.localScale = new Vector3(270,270,270);
			a_Time = 1.2f;
			break;
		case CSEnum.ACT.RESULT_TYPE.ITEM_REMODEL:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_item_remodel", Vector3.zero, transform);
			a_Time = 2f;
			UIManager2 g4_5 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_5");
			if (g4_5 != null )
			{
				Transform option = ((CSG4_5)g4_5).GetSelectOptionControl();
				if(option != null)
				{
					// Moves the remodel effect to the world position of the option selected in
					// g4_5 when that control exists. Otherwise it stays where it spawned.
					m_EffectGO.transform.position = option.position;
				}
			}
			break;
		case CSEnum.ACT.RESULT_TYPE.ITEM_FABRICATION:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_cmd_awakening", false);
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_Gathering_Iron_01", Vector3.zero, transform);
			a_Time = 2f;
			break;
		case CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_SUCCESS:
			CSG4_15 g4_15 = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
			// Without an open g4_15, no sound or effect plays and a_Time stays 0, so the overlay
			// goes straight to the refresh.
			if (g4_15 != null)
			{
				if (g4_15.IsAutoReinforce())
				{
					// Auto mode hides the viewcollider object and uses the auto effect with a 0.8s
					// wait instead of 1.2s.
					TSingleton<CS2DAssetManager>.Instance.SetActiveGO("viewcollider", false);
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_jewel_auto", Vector3.zero, transform);
					m_EffectGO.transform.localScale = new Vector3(270,270,270);
					a_Time = 0.8f;
				}
				else
				{
					TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
					m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
					m_EffectGO.transform.localScale = new Vector3(270,270,270);
					a_Time = 1.2f;
				}
			}
			break;
		case CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_FAIL:
			CSG4_15 g4_15_0 = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
			if (g4_15_0 != null)
			{
				if (g4_15_0.IsAutoReinforce())
				{
					TSingleton<CS2DAssetManager>.Instance.SetActiveGO("viewcollider", false);
				}
			}
			// A failure plays no effect. It sends g4_15 an update aimed at the fail label, with
			// key -1 and the UID, then waits 0.8s.
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g4_15", UIMessage.UI_UPDATE_IN_CHILDRENS, -1, m_SelectUID, "g4_15_0_2_0_3_FailLabel");
			a_Time = 0.8f;
			break;
		case CSEnum.ACT.RESULT_TYPE.JEWEL_ENCHANT:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
			m_EffectGO.transform.localScale = new Vector3(270,270,270);
			a_Time = 1.2f;
			break;
		case CSEnum.ACT.RESULT_TYPE.JEWEL_TRANSFORM:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10006");
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("eff_upgrade_item", Vector3.zero, transform);
			m_EffectGO.transform.localScale = new Vector3(270,270,270);
			a_Time = 1.2f;
			break;
		case CSEnum.ACT.RESULT_TYPE.RANDOM_BOX:
			TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_cmd_awakening", false);
			m_EffectGO = TSingleton<CSEffectManager>.Instance.OnPlay("FX_UI_Gathering_Iron_01", Vector3.zero, transform);
			a_Time = 2f;
			break;
		default:
			break;
		}

		// The result type and wait go to the coroutine. The selected UID is not passed but read
		// from the field after the wait.
		StartCoroutine(EffectStartCoroutine(a_Type, a_Time));
	}
	
	public void OnClose()
	{
		// Both effects are destroyed here, and either may already be null.
		if(m_EffectGO != null)
			DestroyImmediate(m_EffectGO);

		if(m_CMDEffect != null)
			DestroyImmediate(m_CMDEffect);
		
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		// Deletes this UI through the prefab manager, using the GameObject's name as the key.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}
}
