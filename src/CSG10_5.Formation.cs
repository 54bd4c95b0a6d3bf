/*
 * Handles slot selection and placement on a formation screen for one troop position. There are
 * twelve left-side slot keys, 100 to 111. Choosing a slot or champion-list toggle marks which
 * slots can take the chosen commander. A pair of previous and current toggles becomes a placement
 * request through SendPacketCONFIRM. Placement and sort changes then call ResetFormationSetting,
 * which clears icons, toggles and the stored keys. Slot contents come from the dictionaries
 * m_LeftUID (slot key to commander UID) and m_LeftVID (slot key to request index), "Commander" and
 * "TroopsPosition" CSV rows, and the player's formation data. Highlights are child sprites named
 * with "FG" or "Check", found through the shared l_Sprite field.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class CSG10_5 : CSHUDController
{
    /// <summary>
    /// Slot keys 100 to 108 are the nine base slots and 109 to 111 are the three helper slots. 112
    /// is the exclusive end of every loop over all twelve slots, so a loop runs for 100 to 111.
    /// </summary>
    private enum eCMD_WINDOW_TYPE
    {
        NONE                = 0,
        FORMATION_WINDOW    = 100,   
        REINFORCEMENT_WINDOW= 100+9,
        CHAMPION_LIST_WINDOW= 100+(3*4),
    }

    /// <summary>
    /// Highlights the chosen commander and, when the same commander UID also sits under another key
    /// of m_LeftUID, moves the selection to that other key. Nothing happens for a null toggle or an
    /// empty slot (UID 0 or less).
    /// </summary>
    private void SelectChampionToggleItem(UIToggle a_Toggle)
    {
    	if(a_Toggle != null)
    	{
    		// The toggle must carry a UIContents whose key value exists in m_LeftUID, or the
    		// dictionary indexer throws.
    		long l_KeyValue = a_Toggle.GetComponent<UIContents>().GetKeyValue();
    		long l_SelectUID = m_LeftUID[l_KeyValue];
			if(l_SelectUID > 0)
			{
				// Finds another key holding the same UID. For example, with {100:5, 200:5} and key
				// 200, it returns 100. It returns 0 when the UID appears only once.
				long l_ChgSelectUID = GetUIDToVID(l_KeyValue, m_LeftUID);
				GameObject l_GO = null;
				
				if(l_ChgSelectUID > 0)
				{
                    // Champion-list toggle: the matching object is taken from
                    // m_ChampionGridBuilder, and check marks are computed for the selected UID.
                    if(a_Toggle.group == 2) //2 == GROUP_CHAMPIONSLOT
                    {
                        m_SelectVID = l_ChgSelectUID;
                        l_GO = m_ChampionGridBuilder.GetChildByKeyValue(l_ChgSelectUID);
                        SetChampionToggleState(l_SelectUID);
                    }
                    else if(a_Toggle.group == 4) // 4 == GROUP_LEFTITEM
                    {
                        m_SelectVID = l_ChgSelectUID;
                        // Left-slot toggle: the UID is read again under the other key. Because
                        // GetUIDToVID matched on equal values, it equals l_SelectUID.
                        long l_ChgSelectUID2 = m_LeftUID[l_ChgSelectUID];
                        l_GO = m_LeftGridBuilder.GetChildByKeyValue(l_ChgSelectUID);
                        l_GO = m_LeftObjects[l_ChgSelectUID];
                        SetChampionToggleState(l_ChgSelectUID2);
                    }
                    
                    // Only the matched duplicate gets its FG sprite shown. The chosen toggle's own
                    // object is left as it is.
                    if(l_GO != null)
				        SetSelectStateImageFG(l_GO, true);
				}		
				else
				{
					// No duplicate was found, so only the check marks are refreshed for this UID.
					SetChampionToggleState(l_SelectUID);
				}		
			} 
    	}	    	
    }
    
    /// <summary>
    /// Shows or hides the "Check" sprite on each usable slot and picks one of two sprite names for
    /// it, based on what a_UID could do there. Each later rule can override an earlier one. A
    /// champion follows its own rules. A non-champion whose CMD_FORM_ID is already placed may only
    /// target slots with the same form ID. Otherwise, a full formation limits marks to occupied
    /// slots. Protected slots always end with the check hidden.
    /// </summary>
    private void SetChampionToggleState(long a_UID)
    {
        if(a_UID > 0)
        {         
            long l_SquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(10);
            bool l_IsChampion = IsFormationChampion(a_UID);
            
            // True when the base formation already holds at least the maximum squad count.
            bool l_IsFormationCount = GetFormationSetCheckCount(l_SquadTID);
            bool l_IsFormationCMD = GetFormationSetCheckCMD(a_UID);
            
            // Entry n of this list belongs to slot key 100+n. A zero entry means the slot is
            // skipped, while a slot past the list's end is still processed.
            List<long> l_listTID = GetAllValidTIDList(m_TroopsTID);
            GameObject l_GO = null;
            for(long i =(long)eCMD_WINDOW_TYPE.FORMATION_WINDOW; i < (long)eCMD_WINDOW_TYPE.CHAMPION_LIST_WINDOW; i++)
            {
                int index = (int)i - (int)eCMD_WINDOW_TYPE.FORMATION_WINDOW;
                if (l_listTID.Count > index)
                {
                    long TID = l_listTID[index];

                    if (TID == 0)
                        continue;
                }
                if (i >= (long)eCMD_WINDOW_TYPE.REINFORCEMENT_WINDOW)
                {
                    // Helper keys 109, 110 and 111 map to helper slot numbers 1, 2 and 3 through i
                    // - 108. Slots that are not bought are skipped.
                    bool bHelperSlot = TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(i - ((long)eCMD_WINDOW_TYPE.FORMATION_WINDOW + 8));
                    if (!bHelperSlot)
                        continue;
                }
                
                long l_UID = i;
                long l_SelectUID = m_LeftUID[l_UID];

                l_GO = m_LeftGridBuilder.GetChildByKeyValue(l_UID);
                // The object used is the one in m_LeftObjects. The grid builder result on the line
                // above is overwritten.
                l_GO = m_LeftObjects[l_UID];
                if(l_GO != null)
                {
                    if(l_IsChampion)
                    {   
                        // With a full formation, a left-helper champion marks only occupied slots
                        // and hides the check on empty ones. Otherwise every slot is marked. In
                        // both cases the slot already holding a_UID gets the "Squad_1048" sprite
                        // and the others get "Squad_1032".
                        if(IsLeftHelper(a_UID))
                        {
                            if(l_IsFormationCount)
                            {
                                if(l_SelectUID > 0)
                                {
                                    if(a_UID == l_SelectUID)
                                    {
                                        ChangeSelectStateImage(l_GO, false);
                                        SetSelectStateImageCheck(l_GO, true);
                                    }
                                    else
                                    {
                                        ChangeSelectStateImage(l_GO, true);
                                        SetSelectStateImageCheck(l_GO, true);
                                    }
                                }
                                else
                                {
                                    SetSelectStateImageCheck(l_GO, false);
                                }
                            }
                            else
                            {
                                if(a_UID == l_SelectUID)
                                {
                                    ChangeSelectStateImage(l_GO, false);
                                    SetSelectStateImageCheck(l_GO, true);
                                }
                                else
                                {
                                    ChangeSelectStateImage(l_GO, true);
                                    SetSelectStateImageCheck(l_GO, true);
                                }                                
                            }
                            
                        }
                        else
                        {
                            if(a_UID == l_SelectUID)
                            {
                                ChangeSelectStateImage(l_GO, false);
                                SetSelectStateImageCheck(l_GO, true);
                            }
                            else
                            {
                                ChangeSelectStateImage(l_GO, true);
                                SetSelectStateImageCheck(l_GO, true);
                            }
                        }
                    }
                    else
                    {
                        // Another slot holds a commander with the same CMD_FORM_ID. Only slots
                        // whose commander shares that form ID are marked.
                        if(l_IsFormationCMD)
                        {   
                            if(GetFormationSetCheckSameCMD(a_UID, l_SelectUID))
                            {
                                ChangeSelectStateImage(l_GO, true);
                                SetSelectStateImageCheck(l_GO, true);
                            }
                            else
                            {
                                SetSelectStateImageCheck(l_GO, false);
                            }
                        }
                        else
                        {
                            // The formation is full. Occupied slots are marked and empty ones are
                            // hidden.
                            if(l_IsFormationCount)
                            {
                                if(l_SelectUID > 0)
                                {
                                    ChangeSelectStateImage(l_GO, true);
                                    SetSelectStateImageCheck(l_GO, true);
                                }
                                else
                                {
                                    SetSelectStateImageCheck(l_GO, false);
                                }
                                if(i >= (long)eCMD_WINDOW_TYPE.REINFORCEMENT_WINDOW)
								{
									// 1 + (i - 109) equals i - 108, the helper number that already
									// passed the check at the top of the loop. So a helper slot
									// reaching this point is marked even when empty.
									if(TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(1 + (i - ((long)eCMD_WINDOW_TYPE.REINFORCEMENT_WINDOW))))
									{
										ChangeSelectStateImage(l_GO, true);
                                		SetSelectStateImageCheck(l_GO, true);
									}
								}

                            }
                            else
                            {
                                ChangeSelectStateImage(l_GO, true);
                                SetSelectStateImageCheck(l_GO, true);                            
                            }                                         
                        }                                        
                    }
					
					// This runs last, so a protected slot (UID -1 or above 0) overrides every
					// earlier choice: it gets the "Squad_1032" sprite with its check hidden. The
					// protection lookup is given the slot key, not the commander UID.
					if(l_SelectUID == -1 || l_SelectUID > 0)
					{
						//Protect
						bool l_Check = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_ProtectCommander(m_TroopsTID, l_UID);

						if(l_Check == true)
						{
							ChangeSelectStateImage(l_GO, true);
                            SetSelectStateImageCheck(l_GO, false);
						}
					}                    
				}
            }
	    }
    }
    
    /// <summary>
    /// True when both IDs read the same CMD_FORM_ID from the "Commander" table.
    /// </summary>
    private bool GetFormationSetCheckSameCMD(long a_SelectUID, long a_TargetUID)
    {   
        long l_SelectCMDFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_SelectUID);
        long l_TargetCMDFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_TargetUID);
        
        if(l_SelectCMDFormID == l_TargetCMDFormID)
            return true;

        return false;
    }
    
    /// <summary>
    /// True when a_SelectUID has a positive CMD_FORM_ID and some slot from 100 to 111 holds a
    /// commander with that form ID. This includes a_SelectUID's own slot if it is already placed. A
    /// form ID of 0 or less returns false on the first pass. Every key from 100 to 111 must exist
    /// in m_LeftUID.
    /// </summary>
    private bool GetFormationSetCheckCMD(long a_SelectUID)
    {
        long l_SelectCMDFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_SelectUID);
        long l_TargetCMDFormID = 0;
        for(long i =(long)eCMD_WINDOW_TYPE.FORMATION_WINDOW; i < (long)eCMD_WINDOW_TYPE.CHAMPION_LIST_WINDOW; i++)
        {
            long l_UID = i;
            long l_SelectUID = m_LeftUID[l_UID];
            l_TargetCMDFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", l_SelectUID);
            
            if(l_SelectCMDFormID > 0)
            {
                if(l_SelectCMDFormID == l_TargetCMDFormID)
                    return true;
            }
            else
            {
                return false;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// True once the base formation of the squad holds at least GetMaxSquadCount() commanders. For
    /// example, with a maximum of 5, a count of 5 or 6 returns true.
    /// </summary>
    private bool GetFormationSetCheckCount(long a_squadTID)
    {
        long CMD_List_Count = CSPlayer.Instance.GetCMDCountOnFormationBase(a_squadTID);
        if(CMD_List_Count >= CSPlayer.Instance.GetMaxSquadCount())
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// True when at least one commander is in the squad's support formation.
    /// </summary>
    private bool GetFormationSetCheckSupportCount(long a_squadTID)
    {
        long CMD_List_Count = CSPlayer.Instance.GetCMDCountOnFormationSupport(a_squadTID);
        if(CMD_List_Count >= 1)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Returns the first other key, in dictionary enumeration order, whose value equals the value
    /// at a_VID, or 0 when there is none. a_VID must be a key, or the lookup throws.
    /// </summary>
    private long GetUIDToVID(long a_VID, Dictionary<long, long> a_dicData)
    {
        foreach(KeyValuePair<long, long> item in a_dicData)
        {
            if(item.Key != a_VID)
            {
                if(item.Value == a_dicData[a_VID])
                {
                    return item.Key;
                }
            }
        }
        
        return 0;
    }
    
    #region Toggle Effect Func
    /// <summary>
    /// Shows (alpha 1) or hides (alpha 0) the first child sprite whose name contains "FG". It does
    /// nothing when no such sprite is found.
    /// </summary>
    private void SetSelectStateImageFG(GameObject a_GO, bool a_IsEnable)
    {    
        l_Sprite = GetSpriteToggleItemName(a_GO, "FG");
        
        if(l_Sprite != null)
        {
            if(a_IsEnable)
            {
                l_Sprite.alpha = 1.0f;
            }
            else
            {
                l_Sprite.alpha = 0.0f;
            }
        }
    }
    
    /// <summary>
    /// Same as the FG variant, but for the child sprite whose name contains "Check".
    /// </summary>
    private void SetSelectStateImageCheck(GameObject a_GO, bool a_IsEnable)
    {    
        l_Sprite = GetSpriteToggleItemName(a_GO, "Check");
        
        if(l_Sprite != null)
        {
            if(a_IsEnable)
            {
                l_Sprite.alpha = 1.0f;
            }
            else
            {
                l_Sprite.alpha = 0.0f;
            }
        }
    }
    
    /// <summary>
    /// Swaps the "Check" sprite's image: "Squad_1032" when a_IsEnable is true and "Squad_1048" when
    /// false. Its alpha is not changed.
    /// </summary>
    private void ChangeSelectStateImage(GameObject a_GO, bool a_IsEnable)
    {
        l_Sprite = GetSpriteToggleItemName(a_GO, "Check");

        if(l_Sprite != null)
        {
            if(a_IsEnable)
            {      
                TSingleton<CSUtilManager>.Instance.SetUISprite(l_Sprite.gameObject, "Squad_1032");
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(l_Sprite.gameObject, "Squad_1048");
            }
        }
    }
    
    /// <summary>
    /// Searches a_GO and its active descendants in hierarchy order. It returns the first one whose
    /// name contains a_strName (a case-sensitive substring, so longer names also match) and that
    /// has a UISprite. As a side effect it writes the shared l_Sprite field, which the callers then
    /// overwrite with the result.
    /// </summary>
    private UISprite GetSpriteToggleItemName(GameObject a_GO, string a_strName)
    {
        GameObject go = a_GO;
        
        if(go != null)
        {
            Transform[] l_TF = go.transform.GetComponentsInChildren<Transform>();
            
            for(int i=0; i< l_TF.Length; i++)
            {
                string name = l_TF[i].name;
                
                if(name.Contains(a_strName))
                {                
                    l_Sprite = l_TF[i].GetComponent<UISprite>();
                    if(l_Sprite != null)
                        return l_Sprite;
                }
            }
        }
        
        return null;
    }    
    #endregion
    
    #region Send Func
    /// <summary>
    /// Turns a previous and a current toggle into placement requests, then always resets the
    /// selection. Both toggles must be non-null with UIContents keys present in m_LeftUID and
    /// m_LeftVID, and m_SelectVID must also be a key in m_LeftUID. An index of -1 is sent for the
    /// current slot's commander when both toggles hold the same UID. In all other sent cases the
    /// previous slot's commander goes to the current slot's m_LeftVID index.
    /// </summary>
    private void ToggleSendPacketState(UIToggle a_PrevToggle, UIToggle a_CurrToggle)
    {
        long l_PrevSelectKeyValue = a_PrevToggle.gameObject.GetComponent<UIContents>().GetKeyValue();
        long l_CurSelectKeyValue = a_CurrToggle.gameObject.GetComponent<UIContents>().GetKeyValue();
        long l_PrevSelectUID = m_LeftUID[l_PrevSelectKeyValue]; 
        long l_CurSelectUID = m_LeftUID[l_CurSelectKeyValue]; 
        long l_CurSelectUID2 = m_LeftUID[m_SelectVID]; 
        long l_SelectTID = m_LeftVID[l_PrevSelectKeyValue];
        long l_CurSelectTID = m_LeftVID[l_CurSelectKeyValue]; 
        
        long l_SquadTID = mCurSquad;

        if(a_PrevToggle.group == 2 && a_CurrToggle.group == 2)//group 2 == 내 부대 군단장
        {
            if(l_PrevSelectUID > 0 && l_CurSelectUID > 0)
            {
                if(l_PrevSelectUID == l_CurSelectUID)
                {
                    SendPacketCONFIRM(l_CurSelectUID, -1, l_SquadTID);
                }
                else
                {
                    SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID);
                }
            }
            else if(l_CurSelectUID2 > 0 && l_CurSelectUID <= 0)
            {
                if(l_SelectTID > 9)
                {
                    if(!GetFormationSetCheckCount(l_SquadTID))
                    {
                        SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID); 
                    }
                }
                else
                {
                    SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID); 
                }
            }
            
            
        }
        else if(a_PrevToggle.group == 4 && a_CurrToggle.group == 2)
        {
            if(l_PrevSelectUID > 0 && l_CurSelectUID > 0) // 둘 다 UID 값이 있으면
            {
                if(l_PrevSelectUID == l_CurSelectUID) // 둘의 UID 값이 같으면
                {
                    SendPacketCONFIRM(l_CurSelectUID, -1, l_SquadTID);
                }
                else if(IsFormationChampion(l_PrevSelectUID)) // 이전보낸 UID값이 군단장이면
                {     
                    SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID);
                }
                else if(GetFormationSetCheckCMD(l_PrevSelectUID))
                {
                    if(GetFormationSetCheckSameCMD(l_PrevSelectUID, l_CurSelectUID))
                    {
                        SendPacketCONFIRM(l_CurSelectUID, -1, l_SquadTID);
                        SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID);
                    }
                }
                else if(l_CurSelectUID2 == l_CurSelectUID)
                {
                    SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID);
                }
                else
                {
                    if(!GetFormationSetCheckSameCMD(l_PrevSelectUID, l_CurSelectUID))
                    {
                        SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID);
                    }
                }
            }
            else if(l_CurSelectUID2 > 0 && l_CurSelectUID <= 0) // 첫번째에 값이 있고 두번째가 비어있는 상태
            {
                if(IsFormationChampion(l_PrevSelectUID))
                {  
                    SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID);
                }
                else if(l_CurSelectTID < 10)
                {
                    if(!GetFormationSetCheckCount(l_SquadTID) && !GetFormationSetCheckCMD(l_PrevSelectUID))
                    {
                        SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID);
                    }
                }
                else
                {
                    SendPacketCONFIRM(l_PrevSelectUID, l_CurSelectTID, l_SquadTID); 
                }
            }
        }

        ResetFormationSetting(); // 셋팅 리셋
    }

	/// <summary>
	/// Shows a system message named a_strName and then resets the selection. An empty name does
	/// neither. A null name is not equal to string.Empty, so it is passed on.
	/// </summary>
	private void OnResetAndOpenPopup(string a_strName)
	{
		if(a_strName != string.Empty)
		{		
			MsgSystem2.Instance.OnMessage(a_strName,0,0,null,null,null);
			ResetFormationSetting();
		}		
	}
    #endregion
    
    #region Rest  Func
    /// <summary>
    /// Clears all selection state. Icons are reset first, while the toggle and key fields still
    /// hold their values. Then every stored toggle is turned off and nulled, and m_FirstVID,
    /// m_SecondVID and m_SelectVID are zeroed.
    /// </summary>
    public void ResetFormationSetting()
    {
       OnPlay_VPAct();
       ResetFormationCheckIcon();
       ResetFormationFGIcon();
       // The key is passed in before m_SelectVID is zeroed, but ResetScrollViewSetting ignores it
       // and clears every champion-list FG sprite.
       ResetScrollViewSetting(m_SelectVID);
        
       TSingleton<CSUtilManager>.Instance.ToggleOff(m_LeftToggle, 0.0f, 0.0f);
       TSingleton<CSUtilManager>.Instance.ToggleOff(m_ChampionToggle, 0.0f, 0.0f);        
        
       m_LeftToggle = null;
       m_ChampionToggle = null;
        
       m_FirstVID = 0;
       m_SecondVID = 0;
       m_SelectVID = 0;
        
       TSingleton<CSUtilManager>.Instance.ToggleOff(m_PrevToggle, 0.0f, 0.0f);        
       TSingleton<CSUtilManager>.Instance.ToggleOff(m_CurrToggle, 0.0f, 0.0f);        
       m_PrevToggle = null;
       m_CurrToggle = null;
    }
    
    /// <summary>
    /// Hides the check sprite on all twelve slot objects taken from m_LeftObjects. It returns early
    /// when m_LeftGridBuilder is null, even though the objects are not taken from it.
    /// </summary>
    private void ResetFormationCheckIcon()
    {
        if(m_LeftGridBuilder == null)
            return;
            
        GameObject l_GO = null;
        for(long i =(long)eCMD_WINDOW_TYPE.FORMATION_WINDOW; i < (long)eCMD_WINDOW_TYPE.CHAMPION_LIST_WINDOW; i++)
        {
            long l_UID = i;
            l_GO = m_LeftGridBuilder.GetChildByKeyValue(l_UID);
            l_GO = m_LeftObjects[l_UID];
            if(l_GO != null)
            {
                SetSelectStateImageCheck(l_GO , false);
            }
        }
    }
    
    /// <summary>
    /// Hides FG only on base slots 100 to 108 through m_LeftObjects. The three helper slots are
    /// reached by the names g10_5_2_1_6_4_1_Helper to g10_5_2_1_6_4_3_Helper.
    /// </summary>
    private void ResetFormationFGIcon()
    {
        if(m_LeftGridBuilder == null)
            return;
            
        GameObject l_GO = null;
        for(long i =(long)eCMD_WINDOW_TYPE.FORMATION_WINDOW; i < (long)eCMD_WINDOW_TYPE.REINFORCEMENT_WINDOW; i++)
        {
            long l_UID = i;
            l_GO = m_LeftGridBuilder.GetChildByKeyValue(l_UID);
            l_GO = m_LeftObjects[l_UID];
            if(l_GO != null)
            {
                SetSelectStateImageFG(l_GO , false);
            }            
        }
        
        for(int i=0; i<3; i++)
        {
            Transform l_TF = GetUIGameObject("g10_5_2_1_6_4_" + (i+1)+"_Helper");
            
            if(l_TF != null && l_TF.gameObject != null)
            {
                SetSelectStateImageFG(l_TF.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Hides the FG sprite on the single champion-list entry for a_VID, if it exists.
    /// </summary>
    private void ResetScrollViewFGIcon(long a_VID)
    {
        if(m_ChampionGridBuilder != null)
        {
            GameObject l_GO = m_ChampionGridBuilder.GetChildByKeyValue(a_VID);
            if(l_GO != null)
            {
                SetSelectStateImageFG(l_GO , false);
            }
        }
    }

    private void ResetScrollViewSetting(long a_VID)
    {
        OnResetScrollViewAllFG();    
    }
    
    /// <summary>
    /// Hides the FG sprite on every child of the champion grid, by position.
    /// </summary>
    private void OnResetScrollViewAllFG()
    {
        if(m_ChampionGridBuilder == null)
            return;
            
        for(int i=0; i<m_ChampionGridBuilder.GetChildCount(); i++)
        {
            GameObject l_GO = m_ChampionGridBuilder.GetChild(i);
            if(l_GO != null)
            {
                SetSelectStateImageFG(l_GO , false);
            }
        }        
    }
    #endregion
    
    #region Packet Func
    /// <summary>
    /// Sends a placement request unless the target slot is unusable. For a_Index above 0, list
    /// position a_Index - 1 is checked for a zero TID, and only while Count &gt; a_Index. For
    /// example, index 3 with 5 entries checks position 2, while index 5 with 5 entries is not
    /// checked. Indexes 10, 11 and 12 also need bought helper slots 1, 2 and 3. An index of -1
    /// skips both checks.
    /// </summary>
    private void SendPacketCONFIRM(long a_UID, long a_Index, long a_SquadTID)
	{
        if (a_Index > 0)
        {
            List<long> l_listTID = GetAllValidTIDList(m_TroopsTID);
            if (l_listTID.Count > a_Index)
            {
                long TID = l_listTID[(int)a_Index - 1];

                if (TID == 0)
                    return;
            }
        }

        if (a_Index >= 10)
        {
            bool bHelperSlot = TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(a_Index - 9);
            if (!bHelperSlot)
                return;
        }

        // Input is blocked before the request goes out, and this method never turns it back on. An
        // open "g3_5" UI is deleted first.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5") == true)
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");

		TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(a_Index, a_UID, a_SquadTID);
    }

    /// <summary>
    /// Mirrors a 1-based index within each group of three: 1↔3 and 4↔6, while 2 and 5 stay the
    /// same. Because C# remainders keep the sign, 0 gives -2 and -1 is returned unchanged.
    /// </summary>
    private long GetReversePositionIndex(long a_Index)
    {
        if((a_Index % 3) == 1 )
            return a_Index+2;
        else if((a_Index % 3) == 0 )
            return a_Index-2;
            
        return a_Index;
    }

    /// <summary>
    /// Returns data field 114 of the commander, the same field SortItemList reads as grade. It
    /// returns 0 when the commander is not found.
    /// </summary>
    private long GetGradeCount(long a_ID)
    {
        LanvoTra.PlayerData.Commander l_Commander = CSPlayer.Instance.GetCommander(a_ID);
        if(l_Commander != null)
        {
	        long l_Level;
	        l_Commander.GetData(114, out l_Level);
	        if(l_Level != 0)
				return l_Level;
        }

        return 0;
    }
    
    /// <summary>
    /// Counts how many of the nine formation positions of a_SquadTID hold a commander ID above 0.
    /// The result is 0 when the squad has no formation data.
    /// </summary>
    private long GetSquadCountLeft(long a_SquadTID)
    {
        long Ret = 0;
        LanvoTra.PlayerData.FormationPos l_FormPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
        
        if(l_FormPos != null)
        {
            for(int fp=0; fp<9; ++fp)
            {
                long CMDID = l_FormPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(fp));
                if(CMDID > 0)
                    Ret++;
            }
        }
        
        return Ret;
    }
    
    /// <summary>
    /// Same count as GetSquadCountLeft, but for the squad returned by GetCurrentSquadTID(10).
    /// </summary>
    private long GetFormationCountLeft()
    {
        long Ret = 0;
        long l_SquadTID = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(10);
        LanvoTra.PlayerData.FormationPos l_FormPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(l_SquadTID);
        if(l_FormPos != null)
        {
            for(int fp=0; fp<9; ++fp)
            {
                long CMDID = l_FormPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(fp));
                    
                if(CMDID > 0)
                    Ret++;
            }
        }
        
        return Ret;
    }
    
    /// <summary>
    /// Counts which of the columns TPOS_CORD_0 to TPOS_CORD_8 are positive in the TroopsPosition
    /// row of m_TroopsTID.
    /// </summary>
    private long GetFormationCountRight()
    {
        long Ret = 0;
        
        for(int i=0; i<9; i++)
        {
            string l_strTableKey = "TPOS_CORD_" + i.ToString();
            long l_UID = CSVDataParser.Instance.GetIntData("TroopsPosition", l_strTableKey, m_TroopsTID);
            
            if(l_UID > 0)
                Ret++;            
        }
        
        return Ret;
    }
    #endregion
    
    #region TweenAct Func
    /// <summary>
    /// Slides the g10_5_6_Mode object to m_EndedPos over 0.1 s with linear easing and no delay.
    /// OnCloseFormationMode reverses this toward m_StartPos.
    /// </summary>
    private void OnOpenFormationMode() //Open
    {
        Transform l_TF = GetUIGameObject("g10_5_6_Mode");
        
        if(l_TF != null)
        {
            float l_Time = 0.1f;
            float l_Delay_Time = 0.0f;
            
            TSingleton<CSActTweenManager>.Instance.ActMove(l_TF.gameObject, m_EndedPos, l_Time,  l_Delay_Time, true, LeanTweenType.linear);
        }
    }
    
    private void OnCloseFormationMode() //Close
    {
        Transform l_TF = GetUIGameObject("g10_5_6_Mode");
        
        if(l_TF != null)
        {
            float l_Time = 0.1f;
            float l_Delay_Time = 0.0f;
            
            TSingleton<CSActTweenManager>.Instance.ActMove(l_TF.gameObject, m_StartPos, l_Time,  l_Delay_Time, true, LeanTweenType.linear);
        }
    }    
    #endregion
    
    #region Custom Func
    /// <summary>
    /// Builds the drop-item list for m_TroopsTID, or returns it empty when m_TroopsTID is 0 or
    /// less. The three numbered TPOS_DROPITEM_n entries come first, then the items of the
    /// TPOS_DROPITEM group.
    /// </summary>
    private List<CSItemBasicInfo.DropItem> GetDropItemList()
    {
        List<CSItemBasicInfo.DropItem> ItemList = new List<CSItemBasicInfo.DropItem>();
        
        if(m_TroopsTID > 0)
        {
            long l_DropID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM", m_TroopsTID);
        
            for(int i = 0; i < 3; i++)
            {
                long dropItemPro = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_PRO_" + (i+1), m_TroopsTID);
                long dropItem = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_" + (i+1), m_TroopsTID);
                
                // An entry counts only when both its item and its probability column are positive.
                // The probability only gates inclusion and is not stored.
                if(dropItem > 0 && dropItemPro > 0)
                {
                    long l_dropCount = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_COUNT_" + (i+1), m_TroopsTID);
                    long l_itemType = CSItemBasicInfo.Instance.GetItemType_TID(dropItem);
                    
                    CSItemBasicInfo.DropItem item;
                    item = new CSItemBasicInfo.DropItem();

                    item.TID = dropItem;
                    item.count = l_dropCount;
                    item.m_MoneyType = (LanvoTra.MoneyType)80;
                    item.m_ItemSubType = (LanvoTra.ItemType)l_itemType;
                    ItemList.Add(item);
                }
            }      
            
            ItemList.AddRange(CSItemBasicInfo.Instance.GetDropItemList(l_DropID));
        }
        
        return ItemList;
    }
    
    private List<long> GetCommanderList()
    {
        List<long> l_RetList = new List<long>();
        // Keeps only commanders of the TRAINING or FORMATION material type. Champions and other
        // commanders are sorted separately, so champions always come first in the result.
        List<long> l_CMDIDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderIDList();
        List<long> l_HelperList = new List<long>();
        List<long> l_CommanderList = new List<long>();
        
        // 군단원 + 조련관만 필터링
        for( int i = 0; i < l_CMDIDList.Count; i++)
        {
            CSEnum.COMMANDER.MATERIAL_TYPE type = CSCMDBasicInfo.Instance.GetCMDMaterialType(l_CMDIDList[i]);
            if(type == CSEnum.COMMANDER.MATERIAL_TYPE.TRAINING || type == CSEnum.COMMANDER.MATERIAL_TYPE.FORMATION)
            {
                if(IsFormationChampion(l_CMDIDList[i]))
                    l_HelperList.Add(l_CMDIDList[i]);
                else
                    l_CommanderList.Add(l_CMDIDList[i]);
            }
        }

        l_HelperList = SortItemList(l_HelperList, mSortType, mReverse); 
            
        l_CommanderList = SortItemList(l_CommanderList, mSortType, mReverse); 

        l_RetList.AddRange(l_HelperList);
        l_RetList.AddRange(l_CommanderList);

        return l_RetList;
    }
    
    /// <summary>
    /// Sorts commander IDs by a three-part key. GRADE uses (field 114, field 105, field 109) and
    /// LEVEL uses (field 105, field 114, field 109). IDs of 0 and IDs without commander data are
    /// dropped. Any other sort type adds nothing, so the result is empty.
    /// </summary>
    private List<long> SortItemList(List<long> list, CSEnum.COMMANDER.SORT_TYPE sortType, bool reverse)
    {
        LanvoTra.StructSort l_Sort = new LanvoTra.StructSort();
        List<long> l_SortedBelkaItemList = new List<long>();
        
        for( int i = 0; i < list.Count; i++)
        {
            long key = list[i];
            if(key != 0)
            {
                LanvoTra.PlayerData.Commander d = CSPlayer.Instance.GetCommander(key);
                    
                if(d != null)
                {
                    long Level;
                    
                    long n;
                    
                    long grade = d.GetVarValue(114);
                    d.GetData(109, out n);
                    d.GetData(105, out Level);
                
                    if(sortType == CSEnum.COMMANDER.SORT_TYPE.GRADE)
                    {
                        l_Sort.AddData(key, grade, Level, n);
                    }
                    else if(sortType == CSEnum.COMMANDER.SORT_TYPE.LEVEL)
                    {
                        l_Sort.AddData(key, Level, grade, n);
                    }
                }
            }
        }
        
        // The same reverse flag is passed for all three key parts. The sorter is reset after
        // reading so no data carries over to the next call.
        l_Sort.Sort(reverse, reverse, reverse);
        
        
        for(int i=0; i<l_Sort.GetSize(); i++)
        {
            LanvoTra.LongSortingData l_data = new LanvoTra.LongSortingData();
            
            l_Sort.GetData(i, ref l_data);
                            
            long l_KeyValue = l_data.KeyValue;
            
            l_SortedBelkaItemList.Add(l_KeyValue);
        }
        
        l_Sort.Reset();
        
        return l_SortedBelkaItemList;
    }
    
    /// <summary>
    /// Stores the sort type, sends it to the g10_5_5_2_2_Label element, refreshes the commander
    /// grid and clears any selection.
    /// </summary>
    public void SetSortType(CSEnum.COMMANDER.SORT_TYPE sortType)
    {
        mSortType = sortType;
        
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_5", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, (int)sortType, "g10_5_5_2_2_Label");
        
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_5_1_1_Grid", 0);
        
        ResetFormationSetting();
    }

    /// <summary>
    /// Stores the direction, refreshes the grid and flips the sort button sprite vertically while
    /// reversed, then clears the selection. The local l_Sprite here hides the shared field of the
    /// same name.
    /// </summary>
    public void SetReverseSort(bool reverse)
    {    
        mReverse = reverse;
        
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_5_1_1_Grid", 0);
        
        UISprite l_Sprite = GetUIGameObject("g10_5_5_2_SortBtn").GetComponent<UISprite>();
        if(l_Sprite != null)
        {
            if(mReverse)
                l_Sprite.flip = UIBasicSprite.Flip.Vertically;
            else
                l_Sprite.flip = UIBasicSprite.Flip.Nothing;
        }
        
        ResetFormationSetting();
    }
    
    /// <summary>
    /// Sets the title from the TPOS_STRING column of m_TroopsTID and opens the default top HUD for
    /// this controller.
    /// </summary>
    public void OpenTopHUD()
    {
        string l_TroopsName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", m_TroopsTID);
        
        SetTitle(l_TroopsName);
        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }
    #endregion
    
}
