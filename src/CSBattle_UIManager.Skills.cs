/*
 * Drives the battle screen's skill and tactics controls, the turn countdown and the commander HP
 * displays. MakeSkillIcons_Sub turns a commander's skill list into grid entries keyed by skill ID.
 * The sprite helpers and RePositioningSkillIcons then skin those entries and fly them out from the
 * commander's battle icon. OnSelectedSkill reads the skill's ASK_TARGET value and either sends the
 * use request at once or highlights battle icons for a pick. The parameterless RequestUseSkill
 * later sends the attacker, target and skill IDs stored on CSBattleUIUpdator. UpdateCommanderHP
 * animates bars and labels from the previous HP value cached on each CSBattleObject, then stores
 * the new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

///<summary>
///데이터 업데이트와 EventHandler-GUI간의 Adapter. 
///</summary>
public partial class CSBattle_UIManager : UIManager2
{
    /// <summary>
    /// Sets each skill's icon sprite inside the grid entry whose key is that skill's ID. An entry
    /// is skipped when it is missing from the grid or lacks the named icon child or a UISprite on
    /// it. The atlas is fetched with the same string used as the sprite name, so each name from
    /// GetSkillTypeToSpriteIcon has to work as both an atlas key and a sprite name.
    /// </summary>
    private void SetSpriteSkillIcon(NGUIGridBuilder a_GB, List<CSBattleObjectMgr.SkillListInfo> a_List )
	{
		// An empty list returns before any grid lookup is made.
		if (0 >= a_List.Count)
		{
			return;
		}
		
		GameObject	go		 = null;
        Transform	childTr  = null;
        UISprite	sp		 = null;  
        string		spriteName = null;

        for(int i=0; i < a_List.Count; i++ )
        {
			go = a_GB.GetChildByKeyValue(a_List[i].SkillID);
			if(go == null) continue;
			
			childTr = go.transform.Find("8201_3_3_1_1_4_Icon");
            if(childTr != null)
		    {
                sp = childTr.GetComponent<UISprite>();
                if(sp != null)
                {
                    spriteName = GetSkillTypeToSpriteIcon(a_List[i].SkillID);
                    sp.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas(spriteName);
                    sp.spriteName = spriteName;
                    // Skills 971 and 981 share one sprite. The icon transform is rotated for 971
                    // when the current attacker is not the left commander, and for 981 when it is.
                    // In every other case the rotation is not set here.
                    if( a_List[i].SkillID == 971 )
                    {
                        if(CSBattleObjectMgr.Instance.IsLeftCommander(CSBattleUIUpdator.Instance.nCurAttackerID) == false)
                        {
                            childTr.localRotation = new Quaternion(0, 180, 0, 0);
                        }
                    }
                    else if (a_List[i].SkillID == 981 )
                    {
                        if(CSBattleObjectMgr.Instance.IsLeftCommander(CSBattleUIUpdator.Instance.nCurAttackerID) == true)
                        {
                            childTr.localRotation = new Quaternion(0, 180, 0, 0);
                        }
                    }
                }
            }
		}
    }
	
    /// <summary>
    /// Uses the same per-skill grid lookup as SetSpriteSkillIcon, but reskins the UISprite on the
    /// first UIToggle found under each entry. The name comes from GetSkillTypeToSpriteBG. There is
    /// no early return, so an empty list just runs zero iterations.
    /// </summary>
    private void SetSpriteSkillIconBG(NGUIGridBuilder a_GB, List<CSBattleObjectMgr.SkillListInfo> a_List )
    {
         GameObject go		 = null;
        Transform childTr = null;
        UISprite  sp      = null;  
        string    spriteName = null;
        UIToggle toggle = null;

        for(int i=0; i < a_List.Count; i++ )
        {
            go = a_GB.GetChildByKeyValue(a_List[i].SkillID);
            if(go == null) continue;
            toggle = go.transform.GetComponentInChildren<UIToggle>();
            if(toggle != null)
		    {
                childTr = toggle.transform;
                sp = childTr.gameObject.GetComponent<UISprite>();
                if(sp != null)
                {
                    spriteName = GetSkillTypeToSpriteBG(a_List[i].SkillID);
                    sp.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas(spriteName);
                    sp.spriteName = spriteName;
                }
            }
        }
    }

    /// <summary>
    /// Returns the icon sprite name for a skill. IDs 1, 2, 971 and 981 map to fixed names, with 971
    /// and 981 sharing one. Any other ID takes the ASK_ICON column of the Skill_Active row for that
    /// ID.
    /// </summary>
    string GetSkillTypeToSpriteIcon( long a_SkillID )
    {
        long dTarget = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", a_SkillID);

        if( a_SkillID == 1)
        {
           return "UI_BATTLE_SKILL_POPUP_ICON_04";
        }
        else if( a_SkillID == 2 )
        {
           return "UI_BATTLE_SKILL_POPUP_ICON_03";
        }
        else if(a_SkillID == 971)
        {
           return "UI_BATTLE_SKILL_POPUP_ICON_02";
        }
        else if(a_SkillID == 981)
        {
           return "UI_BATTLE_SKILL_POPUP_ICON_02";
        }

        return CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_ICON", a_SkillID);
    }

    /// <summary>
    /// Picks the button background. The four fixed skill IDs are tested first, so their ASK_TARGET
    /// never matters. Otherwise ASK_TARGET values 1, 6, 7, 8 and 9 give BTN_1 and any other value
    /// gives BTN_2. For example, a skill whose ASK_TARGET is 3 ends on BTN_2.
    /// </summary>
    string GetSkillTypeToSpriteBG( long a_SkillID )
    {
        long dTarget = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", a_SkillID);

        if( a_SkillID == 1 || a_SkillID == 2 || a_SkillID == 971 || a_SkillID == 981)
        {
            return "UI_BATTLE_SKILL_POPUP_BTN_3";
        }
        else if( dTarget == 1 || dTarget == 6 || dTarget == 7 || dTarget == 8 || dTarget == 9 )
        {
            return "UI_BATTLE_SKILL_POPUP_BTN_1";
        }
        else
        {
            return "UI_BATTLE_SKILL_POPUP_BTN_2";
        }
    }

    /// <summary>
    /// Rebuilds the grid from the skill list. Old children are destroyed, one data row per positive
    /// skill ID is added with that ID as its key, and the table is remade. An empty list changes
    /// nothing, so the icons already shown stay on screen.
    /// </summary>
    private void MakeSkillIcons_Sub(List<CSBattleObjectMgr.SkillListInfo> skillList, NGUIGridBuilder gridBuilder)
    {
		if(skillList.Count>0)
		{
			LanvoTra.SortingData2 sortingData;

            gridBuilder.ClearAndDestroy(this);

            for(int i=0, max = skillList.Count; i<max; ++i)
            {
                long skillID = skillList[i].SkillID;
                // Skipped IDs still consume their list position, because AddData is given the loop
                // index i. A list with IDs 5, 0, 7 therefore adds rows at indices 0 and 2 only.
                if(skillID<=0)
                    continue;

                sortingData = new LanvoTra.SortingData2();
                sortingData.KeyValue = skillID;
                gridBuilder.AddData(i, sortingData);
            }

            gridBuilder.ReMakeTable(this, false);

            // This second pass runs after ReMakeTable, once the entries for these skill IDs have
            // been built. Unusable skills then lose touch input and are recoloured.
            for(int i=0, max = skillList.Count; i<max; ++i)
            {
                long	Skill_id	= skillList[i].SkillID;
                if(skillList[i].isUsable == false)
                {
        			SetDisableTouchEventSkillIcon( Skill_id );
        			SetDisableColorSkillIcon( Skill_id );
        		}
            }
        }
    }

    /// <summary>
    /// Animates every skill entry out from the commander's battle icon. Each entry found is first
    /// placed at the icon's world position. It is then moved with iTween to the local offset for
    /// its list index while scaling up from 0.1, over 0.5 s. If the commander has no battle icon,
    /// nothing moves.
    /// </summary>
    private void RePositioningSkillIcons(long commander_UID, List<CSBattleObjectMgr.SkillListInfo> skillList, NGUIGridBuilder gridBuilder)
    {
        float sec = 0.5f;
        float delay = 0.2f;
        bool isLeft;

        GameObject anchorIcon = GetBattleIcon(commander_UID, out isLeft);
        GameObject go = null;

        if(anchorIcon != null)
        {
            Vector3 startPos = anchorIcon.transform.position;

            // The slot comes from the list index i, so a missing entry leaves its slot empty. The
            // delay grows only for entries that exist: with three found entries they start after
            // 0.2, 0.22 and 0.24 s.
            for(int i=0, max = skillList.Count; i<max; ++i)
            {
                go = gridBuilder.GetChildByKeyValue(skillList[i].SkillID);

                if(go != null)
                {
                    if(isLeft)
                    {
                        go.transform.position = startPos;
                    }
                    else
                    {
                        go.transform.position = startPos;
                    }

                    float x, y;
                    GetSkillIconPosition(i, out x, out y);

                    iTween.MoveTo(go, 
                        iTween.Hash(
                            "isLocal", true,
                            "x", x, 
                            "y", y,
                            "easetype", "easeOutQuad",
                            "time", sec,
                            "delay", delay
                    ));

                    iTween.ScaleFrom(go,
                        iTween.Hash(
                            "isLocal", true,
                            "x", 0.1f, 
                            "y", 0.1f,
                            "easetype", "easeOutQuad",
                            "time", sec,
                            "delay", delay                            
                    ));

                    delay += 0.02f;
                }
            }
        }
    }

    /// <summary>
    /// Maps a slot index to a local offset around the centre (0, -60). Slots 0 to 3 form a
    /// two-by-two block at x -120 and 120 and y -100 and -220. Slots 4 to 7 repeat that shape at x
    /// 600 and 840. Any other index, including a negative one, returns the centre itself. For
    /// example, index 3 gives (120, -220) and index 6 gives (600, -220).
    /// </summary>
    private void GetSkillIconPosition(int index, out float dxPos, out float dyPos)
    {
        // 스킬 아이콘 위치 방식은 이것으로 한다 
        float cx = 0;
        float cy = - 60;

        switch(index)
        {
            case 0: dxPos = cx - 120;   dyPos = cy - 40;   break;
            case 1: dxPos = cx + 120;   dyPos = cy - 40;   break;
            case 2: dxPos = cx - 120;   dyPos = cy - 160;  break;
            case 3: dxPos = cx + 120;   dyPos = cy - 160;  break;

            // 차기 요청 
            case 4: dxPos = cx + 600;   dyPos = cy - 40;   break;
            case 5: dxPos = cx + 840;   dyPos = cy - 40;   break;
            case 6: dxPos = cx + 600;   dyPos = cy - 160;  break;
            case 7: dxPos = cx + 840;   dyPos = cy - 160;  break;

            default:    dxPos = cx; dyPos = cy; break;
        }
    }

    public void DeleteSkillList()
    {
		// The lookup result is stored in tr, which is not a local here, so it stays set after the
		// call. The list container is only deactivated, not destroyed.
		tr = GetUIGameObject("8201_3_3_1_SkillList");

		if( tr != null )
		{
			tr.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// Starts a skill chosen by the current attacker, with the Skill_Active ASK_TARGET value
    /// choosing the flow. Types 1, 7 and 9 send the request immediately and return false. Types 6
    /// and 8, and every other value, instead set up battle icon highlights and return true, leaving
    /// the target to be picked afterwards.
    /// </summary>
    public bool OnSelectedSkill(long SkillID)
    {
        long Attacker = CSBattleUIUpdator.Instance.nCurAttackerID;
        long TargetType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", SkillID);

        // 타겟 타입에 따른 스킬사용 방식 (자기 자신, 자신의 편 선택, 상대방 선택, 상태이상 제거 등..)
        // 1 : 자신
        // 2 : 이군  선택 
        // 3 : 적군 선택
        
        // 4 : 모든 아군
        // 5 : 모든 적군
        
        // 6 : 상대 전체
        // 7 : 아군 전체 
        // 8 : 아군 전체 (지휘관 제외)
        // 9 : 아군 전부랜덤

        if (TargetType == 1 || TargetType == 7)
        {
            // 타겟 자신
            // 타겟 아군 전체 
            
            // 사용 후 다른 모든 아이콘 비활성 
            DeleteEffectOfAllBattleIconExceptType(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);            

            // The attacker is passed as its own target for both type 1 and type 7.
            RequestUseSkill(Attacker, Attacker, SkillID);
            return false;
        }
        else if (TargetType == 6)
        {
            // For type 6, the attacker's side flag (true when it is the left commander) goes to
            // EnableAllBattleIcons and the opposite flag to DisableAllBattleIcons. MyTeamTarget is
            // then attached to every commander in the list for the attacker's side. The other
            // side's list is cleared through DeleteEffectToBattleIconExceptType with NONE as the
            // kept type.
            if(CSBattleObjectMgr.Instance.IsLeftCommander(Attacker))
            {
                EnableAllBattleIcons(true);
                DisableAllBattleIcons(false);

                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
                AttatchEffectToBattleIcon(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTarget);

                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
                DeleteEffectToBattleIconExceptType(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_NONE);
            }
            else
            {
                EnableAllBattleIcons(false);
                DisableAllBattleIcons(true);

                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
                AttatchEffectToBattleIcon(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTarget);

                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
                DeleteEffectToBattleIconExceptType(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_NONE);
            }
            
            return true;
        }        
        else if(TargetType == 8)
        {
            // 아군 전체 (지휘관 제외)
            if(CSBattleObjectMgr.Instance.IsLeftCommander(Attacker))
            {
                // Type 8 repeats the type 6 pattern, with two differences. Touch is turned off on
                // the attacker's own icon before the effects are attached. The attacker's side
                // list is also requested with Attacker as an extra argument.
                EnableAllBattleIcons(true);
                DisableAllBattleIcons(false);

                SetDisableTouchEventBattleIcon(Attacker);      // 내 자신은 
                
                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true, Attacker);
                AttatchEffectToBattleIcon(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTarget);

                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
                DeleteEffectToBattleIconExceptType(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_NONE);
            }
            else
            {
                EnableAllBattleIcons(false);
                DisableAllBattleIcons(true);

                SetDisableTouchEventBattleIcon(Attacker);
                
                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false,Attacker);
                AttatchEffectToBattleIcon(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTarget);

                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
                DeleteEffectToBattleIconExceptType(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_NONE);
            }
            
            return true;
        }
        else if(TargetType == 9)
        {
            // 아군 전체에 랜덤
            bool isLeft = false;

            // Type 9 picks the target on the client. A random entry is drawn from the attacker's
            // side list, built with Attacker as an extra argument, and the skill is requested on
            // it at once.
            if(CSBattleObjectMgr.Instance.IsLeftCommander(Attacker))
            {
                isLeft = true;
            }

            List<long> targetCMDList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(isLeft, Attacker);
            long targetCMD = CSUtils.Instance.GetRandomFromList(ref targetCMDList);

            if(targetCMD > 0)
            {
                RequestUseSkill(Attacker, targetCMD, SkillID);
            }
            else
            {
                // When the draw yields zero or less, an error is logged and skill ID 1 is
                // requested with the attacker as its own target, instead of the chosen skill.
                Debug.LogError("targettype = 9 cannot find random target.");
                RequestUseSkill(Attacker, Attacker, 1);
            }

            return false;
        }
        else 
        {
            // 기타
            if(CSBattleObjectMgr.Instance.IsLeftCommander(Attacker))
            {
                // Every remaining target type checks each commander on the side opposite the
                // attacker with IsSkillUsable. A usable target gets touch enabled and the
                // EnemyTarget effect; any other target gets both removed. Next,
                // DisableAllBattleIcons receives the attacker's side flag. The attacker side's
                // effects are cleared except the Turn marker, so the current-turn highlight
                // survives.
                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);

                for(int i=0, max = cmdList.Count; i<max; ++i)
                {
                    if(CSBattleObjectMgr.Instance.IsSkillUsable(Attacker, cmdList[i], SkillID))
                    {
                        SetEnableTouchEventBattleIcon(cmdList[i]);
                        AttatchEffectToBattleIcon(cmdList[i], CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTarget);
                    }
                    else
                    {
                        SetDisableTouchEventBattleIcon(cmdList[i]);
                        DeleteEffectToBattleIcon(cmdList[i], CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTarget);
                    }                    
                }

                DisableAllBattleIcons(true);

                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);
                DeleteEffectToBattleIconExceptType(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn ); 
            }
            else
            {
                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(true);

                for(int i=0, max = cmdList.Count; i<max; ++i)
                {
                    if(CSBattleObjectMgr.Instance.IsSkillUsable(Attacker, cmdList[i], SkillID))
                    {
                        SetEnableTouchEventBattleIcon(cmdList[i]);
                        AttatchEffectToBattleIcon(cmdList[i], CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTarget);
                    }
                    else
                    {
                        SetDisableTouchEventBattleIcon(cmdList[i]);
                        DeleteEffectToBattleIcon(cmdList[i], CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTarget);
                    }                    
                }
                
                DisableAllBattleIcons(false);                

                cmdList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(false);
                DeleteEffectToBattleIconExceptType(cmdList, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn ); 
            }            
        }

        // Only the final catch-all branch reaches this return; every other branch has already
        // returned.
        return true;
    }
    
    /// <summary>
    /// Records a tactics pick on CSBattleUIUpdator: the value under key 14504 becomes the selected
    /// tactics index and the selection type becomes Tactics. The icons are then enabled and
    /// disabled with the flags true and false. A null tactic returns first and leaves any earlier
    /// selection in place.
    /// </summary>
    public void OnSelectedTactics( LanvoTra.PlayerData.CSTactObject tactObject)
    {
        if (tactObject == null) return;

        long ID = tactObject.GetVarValue(14502);
        long ItemID = tactObject.GetVarValue(14503);
        long varInfo = tactObject.GetVarValue(14504);
        long TargetType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TACTICS_USE_AE", ItemID);

        // 특이사항 
        // varInfo는 인덱스 

        CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex = varInfo;
        CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.Tactics;

        EnableAllBattleIcons(true);
        DisableAllBattleIcons(false);
    }

    /// <summary>
    /// Sends the pending tactics use. The attacker is always the left account ID from GetLeftAID,
    /// and the target is whatever nCurTagetID holds. The item ID is re-read from the tactic object
    /// found by the stored index and stays 0 when no object is found.
    /// </summary>
    private void RequestUseTactics()
    {
        EnableAllBattleIcons(true);
        EnableAllBattleIcons(false);

        long attacker = CSBattleObjectMgr.Instance.GetLeftAID();
        long target = CSBattleUIUpdator.Instance.nCurTagetID;
        long itemID = 0, tacticsID = CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex;

        LanvoTra.PlayerData.CSTactObject tactObj = CSBattleObjectMgr.Instance.GetTactObject(attacker, tacticsID);
        if( tactObj != null)
        {
            itemID = tactObj.GetVarValue(14503);
        }

        // TACTICS_INDEX, ITEM_ID, TARGET_ID
        TSingleton<CSGamePacket>.Instance.RequestUseTactics(tacticsID, itemID, target);
        
        // The selection is reset only after the request has read the stored index. The toggle is
        // then switched off and a click sound plays.
        CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex = -1;
        CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.None;

        if(m_SelectedTactics)
        {
            TSingleton<CSUtilManager>.Instance.ToggleOff(m_SelectedTactics);
        }

        TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_ButtonClick_2", false);
    }

    /// <summary>
    /// Closes the "g5_2" prefab UI and sends the attacker, target and skill IDs stored on
    /// CSBattleUIUpdator, then plays the click sound. Unlike RequestUseTactics, it leaves the
    /// stored selection as it is.
    /// </summary>
    private void RequestUseSkill()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete("g5_2");
        
        EnableAllBattleIcons(true);
        EnableAllBattleIcons(false);

        long attacker = CSBattleUIUpdator.Instance.nCurAttackerID;
        long target = CSBattleUIUpdator.Instance.nCurTagetID;
        long skillID = CSBattleUIUpdator.Instance.nCurSelectedSkillID;

        CSGameConnector.Instance.RequestUseSkill(attacker, target, skillID);        
        TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI/sound_ui_ButtonClick_2", false);
    }

    /// <summary>
    /// The overload OnSelectedSkill uses when no pick is needed. It makes the same icon calls and
    /// request as the parameterless one but closes no prefab and plays no sound.
    /// </summary>
    private void RequestUseSkill(long a_AttackerID, long a_TargetID, long a_SkillID)
    {
        EnableAllBattleIcons(true);
        EnableAllBattleIcons(false);

        CSGameConnector.Instance.RequestUseSkill(a_AttackerID, a_TargetID, a_SkillID);        
    }

    /// <summary>
    /// Only ASK_TARGET types 2 to 5 are range-checked; every other type returns false. Both IDs
    /// need a battle object, because the GetBattleObject results are dereferenced directly.
    /// </summary>
    private bool IsInSkillRange(long a_AttackerID, long a_TargetID, long a_SkillID)
    {
        long Att_Pos = 0, Tar_Pos = 0;

        // Each position is key 14202 of its own commander's battle object.
        CSBattleObjectMgr.Instance.GetBattleObject(a_AttackerID).GetVarValue(14202, out Att_Pos);
        CSBattleObjectMgr.Instance.GetBattleObject(a_TargetID).GetVarValue(14202, out Tar_Pos);
        long Att_Min, Att_Max;

        Att_Min = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MIN_DIST", a_SkillID);
        Att_Max = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_DIST", a_SkillID);

        long Actual_pos = 0;
        long Att_Type = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", a_SkillID);
        if (Att_Type == 2 || Att_Type == 3 || Att_Type == 4 || Att_Type == 5)
        {
            // Each position's remainder mod 3 gives a step count: remainder 1 gives 3, remainder 2
            // gives 2, and 0 gives 1. A negative position also falls to 1, since C# remainders
            // keep the sign. The two counts are summed, minus one, so the distance runs from 1 to
            // 5. For example, attacker 4 and target 2 give 3 + 2 - 1 = 4, which is in range when
            // ASK_MIN_DIST ≤ 4 ≤ ASK_MAX_DIST.
            if (Att_Pos % 3 == 1)
                Actual_pos += 3;
            else if (Att_Pos % 3 == 2)
                Actual_pos += 2;
            else
                Actual_pos += 1;

            if (Tar_Pos % 3 == 1)
                Actual_pos += 3;
            else if (Tar_Pos % 3 == 2)
                Actual_pos += 2;
            else
                Actual_pos += 1;

            Actual_pos -= 1;

            if (Att_Min <= Actual_pos && Att_Max >= Actual_pos)
                return true;
            else
                return false;

        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Slides the explanation popup to x 0 when shown or to x 1000 when hidden, with a 0.3 s linear
    /// move. Showing first sends the popup an update message carrying the selected skill ID. The
    /// move is skipped only when the world x already equals the target exactly.
    /// </summary>
    public void MoveSkillExplanationPopup(bool a_Active)
    {
        GameObject explanationUI = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(CSBattleUIUpdator.BattlePrefabName, "8201_3_5_Explanation");
        if (null != explanationUI)
        {
            float posX = 0;
            float time = 0.3f;
            float delay = 0;
            if(a_Active)
            {
                long SkillID = CSBattleUIUpdator.Instance.nCurSelectedSkillID;
                TSingleton<UIPrefabManager>.Instance.SendMsg("Battle_2D", CSBattleUIUpdator.BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, SkillID, "8201_3_5_Explanation");
                posX = 0;
            }
            else
            {
                posX = 1000;
            }
            
            if(explanationUI.transform.position.x != posX)
            {
                TSingleton<CSActionManager>.Instance.MoveToX(explanationUI, posX, time, delay, true, iTween.EaseType.linear);
            }
        }
    }

	/// <summary>
	/// Sets the title label, then stops any TimerCoroutine started by name before starting a new
	/// one. A repeated call therefore replaces the running countdown rather than adding a second
	/// coroutine that updates the same digits.
	/// </summary>
	public void OnStartTimer()
	{
        OnOpenTimer();
		StopCoroutine("TimerCoroutine");
        StartCoroutine("TimerCoroutine");
	}

	public void OnEndedTimer()
	{
		// The coroutine is stopped before the digits are hidden, so it cannot redraw them
		// afterwards.
		StopCoroutine("TimerCoroutine");
		OnCloseTimer();
	}

    /// <summary>
    /// Counts m_TimerCount down from the battle's limit and draws every value down to 0. Between
    /// steps it waits the number of seconds returned by GetCurrGameSpeed. With a limit of 3 it
    /// shows 3, 2, 1 and 0, then reaches -1 and closes the timer. A negative limit skips the loop
    /// entirely.
    /// </summary>
    IEnumerator TimerCoroutine()
    {
        m_TimerCount = CSBattleObjectMgr.Instance.GetLimitTime();

        while( m_TimerCount >= 0 )
        {            
            OnUpdateTimer(m_TimerCount);
            yield return new WaitForSeconds( TSingleton<CSUtilManager>.Instance.GetCurrGameSpeed() );
            m_TimerCount--;
        }

        // Unless m_TimerCount is changed elsewhere during a wait, the loop always ends below zero,
        // so this closes the timer.
        if(m_TimerCount < 0)
            OnCloseTimer();

        yield return null;
    }

    /// <summary>
    /// Draws a_Time as digits on the UISprites under the counting anchor, inactive ones included.
    /// Characters are assigned left to right as "RedNumber_" plus the digit, and spare sprites are
    /// hidden. For example, 15 on three sprites shows RedNumber_1 and RedNumber_5 and hides the
    /// third. Each shown digit fades from alpha 1 to 0 over 0.8 s.
    /// </summary>
    void OnUpdateTimer(int a_Time)
    {
        GameObject goAnchor = GetGameObject("8201_1_5_2_Counting");

        if(null != goAnchor)
        {
            char[] array = a_Time.ToString().ToCharArray();

            if(array != null)
            {
                UISprite[] spriteArray = goAnchor.GetComponentsInChildren<UISprite>(true);

                for(int i = 0; i < spriteArray.Length; i++)
                {
                    GameObject goNum = GetGameObject(spriteArray[i].name);

                    if(null != goNum)
                    {
                        if(array.Length > i )
                        {
                            goNum.SetActive(true);
                            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(goNum, 1);
                            TSingleton<CSUtilManager>.Instance.SetUISprite(goNum, "RedNumber_" + array[i]);

                            LeanTween.value(goNum, 1, 0, 0.8f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float a_Value) =>
                            { 
                                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(goNum, a_Value);
                            });
                        }
                        else
                        {
                            goNum.SetActive(false);
                        }
                    }
                }
            }

            // The grid is asked to reposition after the set of active digit sprites has changed.
            UIGrid grid = goAnchor.GetComponent<UIGrid>();

            if(null != grid )
            {
                grid.repositionNow = true;
            }
        }
    }

    /// <summary>
    /// Fills the title label with the localized text for key "CSBattle_UIManager__21".
    /// </summary>
    void OnOpenTimer()
    {
        GameObject goName = GetGameObject("8201_1_5_1_Name");
    
        if(null != goName)
        {
            UILabel label = goName.GetComponent<UILabel>();

            if(null != label)
            {
                label.text = CSUtils.GetLocalString("CSBattle_UIManager__21");
            }
        }
    }

    /// <summary>
    /// Clears the title label and deactivates every digit sprite under the counting anchor,
    /// inactive ones included.
    /// </summary>
    void OnCloseTimer()
    {
        GameObject goName = GetGameObject("8201_1_5_1_Name");
        
        if(null != goName)
        {
            UILabel label = goName.GetComponent<UILabel>();
            
            if(null != label)
            {
                label.text = string.Empty;
            }
        }
        
        GameObject goAnchor = GetGameObject("8201_1_5_2_Counting");
        
        if(null != goAnchor)
        {
            UISprite[] spriteArray = goAnchor.GetComponentsInChildren<UISprite>(true);
            
            for(int i = 0; i < spriteArray.Length; i++)
            {
                spriteArray[i].gameObject.SetActive(false);
            }
        }
    }

    #region 이벤트 핸들러들 만든 함수 

    /// <summary>
    /// Turns on the helper toggle for the first reinforcement slot that exists. The side is the
    /// local player's: left when their account ID equals the left account ID. Slots 10 to 12 are
    /// tried in order, and slot % 10 picks the toggle, so slot 11 turns on the second toggle. With
    /// no reinforcement, baseIndex stays 0 and no toggle changes.
    /// </summary>
    public void InitReinforcementTarget()
    {
        bool isLeft = false;
        if(CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetLeftAID())
        {
            isLeft = true;
        }
        
        int baseIndex = 0;
        for(int i = 10 ; i <= 12 ; i++ )
        {
            CSBattleObject cBattleObj = GetReinforcement(i,  isLeft);
            if(cBattleObj != null)
            {
                baseIndex = i;
                break;
            }
        }
        
        string BattleHelperName = string.Empty;
        if(isLeft)
        {
            BattleHelperName = "8201_3_1_1_Helper";
        }
        else
        {
            BattleHelperName = "8201_3_2_1_Helper";
        }
        
        
        if(baseIndex>0)
        {
            baseIndex = baseIndex % 10;
            
            GameObject goHelper = GetGameObject(BattleHelperName);
            if(goHelper)
            {
                UIToggle[] toggleArray = goHelper.GetComponentsInChildren<UIToggle>();

                // With fewer toggles than index + 1, no toggle is turned on.
                if(toggleArray.Length > baseIndex)
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOn( toggleArray[baseIndex] );
                }
            }
        }
    }

    /// <summary>
    /// Cancels a pending tactics pick each frame once the selected NGUI object's name contains none
    /// of the three fragments. If the remembered toggle is on, it is switched off instantly, the
    /// selection is reset to -1 and None, and the UI selection is cleared. m_SelectedTactics is
    /// forgotten even when its toggle was already off.
    /// </summary>
    public void Update()
    {
        if( UICamera.selectedObject != null )
        {
            GameObject goAnchor = UICamera.selectedObject;

            if( goAnchor.name.Contains("8201_3_1_2") == false && 
                goAnchor.name.Contains("c7") == false && 
                goAnchor.name.Contains("8201_2_2_2") == false)
            {
                if( m_SelectedTactics != null )
                {
                    if(m_SelectedTactics.value)
                    {
                        TSingleton<CSUtilManager>.Instance.ToggleOff(m_SelectedTactics, 0f, 0f);

                        CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex = -1;
                        CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.None;

                        UICamera.selectedObject = null;
                    }

                    m_SelectedTactics = null;
                }
            }
        }       
    }

    /// <summary>
    /// Fills the tooltip through UpdateContents with the given index; a missing tooltip root does
    /// nothing.
    /// </summary>
    void UpdateTacticsTooltip(long index)
    {
        GameObject TacticsTipRoot = GetGameObject("8201_3_1_2_3_TacticsTip");

        if (TacticsTipRoot == null) return;

        UpdateContents(TacticsTipRoot, 0, index, null, false);
    }

    /// <summary>
    /// Fades the tooltip panel in over 0.3 s, marks it open and schedules
    /// ActTacticsTooltipWindowClose after 1.5 s. Both tweens are bound to the root object that
    /// ActTacticsTooltipCloseImmediate passes to CancelLeanTween. Calling this again before the
    /// close fires adds a second delayed close rather than replacing the first.
    /// </summary>
    void ActTacticsTooltipWindowOpen()
    {
        GameObject root = GetGameObject("8201_3_1_2_3_TacticsTip");

        if (root == null) return;

        UIPanel rootPanel = root.GetComponent<UIPanel>();

        if(rootPanel == null) return;

        LeanTween.value(rootPanel.gameObject, (float value) =>
        {
            if (rootPanel.gameObject != null)
                rootPanel.alpha = value;
        }, 0, 1, 0.3f);

        isClosedTacticsTip = false;

        LeanTween.delayedCall(rootPanel.gameObject, 1.5f, () =>
        {
            ActTacticsTooltipWindowClose();
        });
    }

    /// <summary>
    /// Fades the panel out over 2.5 s. isClosedTacticsTip stays false until that fade completes, so
    /// the tooltip counts as open while it is still partly visible.
    /// </summary>
    void ActTacticsTooltipWindowClose()
    {
        GameObject root = GetGameObject("8201_3_1_2_3_TacticsTip");

        if (root == null) return;

        UIPanel rootPanel = root.GetComponent<UIPanel>();

        if (rootPanel == null) return;

        LeanTween.value(rootPanel.gameObject, (float value) =>
        {
            if (rootPanel.gameObject != null)
            {
                rootPanel.alpha = value;
            }
        }, 1, 0, 2.5f)
        .setOnComplete(()=>{
            isClosedTacticsTip = true;
        });
    }

    /// <summary>
    /// The immediate counterpart of ActTacticsTooltipWindowClose: no fade, and isClosedTacticsTip
    /// is set right away instead of on tween completion.
    /// </summary>
    public void ActTacticsTooltipCloseImmediate()
    {
        GameObject root = GetGameObject("8201_3_1_2_3_TacticsTip");

        if (root == null) return;

        UIPanel rootPanel = root.GetComponent<UIPanel>();

        if (rootPanel == null) return;

        TSingleton<CSUtilManager>.Instance.CancelLeanTween(root, true);

        rootPanel.alpha = 0;

        isClosedTacticsTip = true;
    }

    protected override void OnDestroy()
	{
        // The "g5_4" prefab UI is removed before Release runs.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g5_4");

		Release();		
	}

    /// <summary>
    ///  서버 응답으로부터 받은 정보를 처리 
    /// </summary>
    public void UpdateCommanderHP_FromServer(float delayTime, long commander_UID, long skillID)
    {
        // Reads the commander's current value under key 123 of player info 0 and passes it on with
        // icon text enabled. A UID of zero or less is ignored.
        if (commander_UID > 0)
        {
            long Cur_Force = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData( commander_UID, 123 );
            UpdateCommanderHP(delayTime, commander_UID, Cur_Force, true, skillID );
        }
    }

    /// <summary>
    ///  서버 응답 없이, 현재 데이터 자체를 리프레쉬만 시킴 
    /// </summary>
    public void RefreshCommanderHP(float delayTime, long commander_UID)
    {
        // Zeroing the cached value makes UpdateCommanderHP animate from empty up to the current
        // value, with no delay.
        long Cur_Force = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData( commander_UID, 123 );

        CSBattleObject cBattleObject = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if(cBattleObject != null)
        {
            cBattleObject.LastUpdate_CurForce = 0L;
        }

        UpdateCommanderHP(0, commander_UID, Cur_Force, true, 0);
    }


    /// <summary>
    /// Animates a commander's HP from the value cached on its CSBattleObject to Cur_Force, with the
    /// maximum read from key 124 of player info 0. A commander without a battle object returns
    /// before anything changes. A cached -1 is replaced by the maximum before the ratios are taken.
    /// </summary>
    public void UpdateCommanderHP(float delayTime, long commander_UID, long Cur_Force, bool IsShowTextOnIcon, long skillID = 0)
    {
        long Max_Force = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData( commander_UID, 124 );
        
        long LastUpdate_CurForce = Cur_Force;
        
        CSBattleObject cBattleObject = CSBattleObjectMgr.Instance.GetBattleObject(commander_UID);
        if(cBattleObject != null)
        {
            LastUpdate_CurForce = cBattleObject.LastUpdate_CurForce;
            
            if(cBattleObject.LastUpdate_CurForce == -1)
            {
                LastUpdate_CurForce = Max_Force;
            }
        }
        else
        {
            return;
        }

        // The maximum is floored at 1 so the ratios cannot divide by zero. For example, a maximum
        // of 200 with values 150 then 100 gives ratios 0.75 and 0.5.
        Max_Force = System.Math.Max(1, Max_Force);

        float LastUpdate_LocalRatio = (float)LastUpdate_CurForce / (float)Max_Force;     //이전 체력 비율 
        float NewUpdate_LocalRatio = (float)Cur_Force / (float)Max_Force;                //최신 체력 비율       
        float _MaxForce = 1f;

        // Equal ratios with icon text off end here, without touching the UI or the cache.
        if (LastUpdate_LocalRatio == NewUpdate_LocalRatio && IsShowTextOnIcon == false)
        {
            return;
        }

        // A rising ratio that stays above zero attaches the HPRepairing effect. For example, 0.5
        // to 0.75 attaches it, while 0.75 to 0.5 does not.
        if(LastUpdate_LocalRatio - NewUpdate_LocalRatio < 0 && NewUpdate_LocalRatio > 0)
        {
            CSBattleUIUpdator.Instance.AttatchEffectToBattleIcon(commander_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_HPRepairing);
        }
        
        // Header bars exist only for the current left and right commanders; any other commander
        // updates only through its battle icon below.
        if(CSBattleObjectMgr.Instance.LeftCommanderID == commander_UID)
        {
            UpdateProgressBar("8201_2_2_1_1_ProgressBar", LastUpdate_LocalRatio, NewUpdate_LocalRatio, _MaxForce, delayTime);
        }
        else if(CSBattleObjectMgr.Instance.RightCommanderID == commander_UID)
        {
            UpdateProgressBar("8201_2_3_1_1_ProgressBar", LastUpdate_LocalRatio, NewUpdate_LocalRatio, _MaxForce, delayTime);
        }

        long skillHealType = 0;
        // Skill ID -1 forces heal type 1; any other ID reads ASK_HEAL_AMOUNT. Only heal type 1
        // with icon text on shows the floating value label.
        if(skillID == -1)
        {
            skillHealType = 1;
        }
        else
        {
            skillHealType = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_HEAL_AMOUNT", skillID);
        }

        // 상시 병사 
        bool isLeftIcon;
        GameObject goIcon = GetBattleIcon(commander_UID, out isLeftIcon);

        if(goIcon != null)
        {
            if(isLeftIcon)
            {
                GameObject goProgress = UIHelper.GetGameObjectInChilds(goIcon, "8201_2_2_2_2_HP");
                UpdateProgressBar(goProgress, LastUpdate_LocalRatio, NewUpdate_LocalRatio, _MaxForce, delayTime);

                // 텍스트 HP도 바꿔주자 
                GameObject TextHP = UIHelper.GetGameObjectInChilds(goIcon, "8201_2_2_2_3_TextHP");
                if(TextHP != null)
                {
                    // The HP text label gets both values cast to int, while the value label below
                    // receives the long values.
                    UpdateProgressNumberLabel(TextHP, (int)LastUpdate_CurForce, (int)Cur_Force, _MaxForce, delayTime);
                }

                if(IsShowTextOnIcon && skillHealType == 1 )
                {
                    GameObject goValue = UIHelper.GetGameObjectInChilds(goIcon, "8201_2_2_2_15_NumValue");
                    UpdateSkillValueLabel(goValue, LastUpdate_CurForce, Cur_Force, _MaxForce, delayTime);
                }
            }
            else
            {
                GameObject goProgress = UIHelper.GetGameObjectInChilds(goIcon, "8201_2_3_2_2_HP");

                UpdateProgressBar(goProgress, LastUpdate_LocalRatio, NewUpdate_LocalRatio, _MaxForce, delayTime);

                // 텍스트 HP도 바꿔주자 
                GameObject TextHP = UIHelper.GetGameObjectInChilds(goIcon, "8201_2_3_2_3_TextHP");
                if(TextHP != null)
                {
                    UpdateProgressNumberLabel(TextHP, (int)LastUpdate_CurForce, (int)Cur_Force, _MaxForce, delayTime);
                }

                if(IsShowTextOnIcon && skillHealType == 1)
                {
                    GameObject goValue = UIHelper.GetGameObjectInChilds(goIcon, "8201_2_3_2_15_NumValue");
                    UpdateSkillValueLabel(goValue, LastUpdate_CurForce, Cur_Force, _MaxForce, delayTime);
                }
            }
        }

        // The cache is written on every path past the early returns, so the next call animates
        // from this value.
        cBattleObject.LastUpdate_CurForce = Cur_Force;
    }

    // 특정 지휘관을 뺀 모두를 업데이트
    public void UpdateAllCMD_HPExceptCMD(float delay, long exceptCMDUID, long ActorCMDID, long skillID)
    {
		bool isLeft = false;
		// Refreshes, from player data, each commander in the actor's side list built with
		// exceptCMDUID, using the same delay and skill ID for all.
		if(CSBattleObjectMgr.Instance.IsLeftCommander(ActorCMDID))
		{
			isLeft = true;
		}

		List<long> UIDList = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList(isLeft, exceptCMDUID);

		for(int i = 0 , max = UIDList.Count ; i < max ; i++)
		{
			UpdateCommanderHP_FromServer(delay, UIDList[i], skillID );
		}
    }

    #endregion

    /// <summary>
    /// Shakes the commander's battle icon scale by 0.1 per axis for 1 s after a_Delay, without
    /// looping. A commander with no icon is ignored.
    /// </summary>
    public void UpdateActionIconShake(long a_ID, float a_Delay)
    {
        bool isLeft;
        GameObject icon = GetBattleIcon(a_ID, out isLeft);
        if( icon != null)
        {
            float time = 1;
            float delay = a_Delay;

            TSingleton<CSActionManager>.Instance.ShakeScale(icon, new Vector3(0.1f,0.1f,0.1f), time, delay, true, iTween.LoopType.none);
        }
    }

}
