/*
 * Runs a battle skill-picking panel with two NGUI grids: one lists the non-empty active skill
 * slots of the commander whose UID arrives in OnMsg2, and the other lists four fixed public
 * skills. UpdateGridControls fills each grid with one row per skill, storing the skill TID as par1
 * under the row index, and the per-cell callbacks registered in InitUIManager read that TID back
 * from the row key to pick sprites, text and mask alpha. Usability is judged for
 * CSBattleUIUpdator's current attacker. Turning a grid toggle on writes the skill into
 * CSBattleUIUpdator's shared selection, tells the "g5_1" manager (cast to CSBattle_UIManager), and
 * slides in one of two description windows. Update and OnDestroy clear that shared selection
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every override calls its base first, so the base UIManager2 behaviour runs before this class
/// adds its selection and grid logic on top.
/// </summary>
public class CSG5_2 : UIManager2
{
    /// <summary>
    /// Selects which list GetSkillTIDList builds: ACTIVE reads the commander's skill slots and
    /// PUBLIC returns the fixed four-entry list.
    /// </summary>
    private enum SKILL_TYPE
    {
        ACTIVE = 0,
        PUBLIC
    }

    /// <summary>
    /// Commander UID taken from the VarKeyValue of the last OnMsg2 and read by
    /// GetActiveSkillTIDList. It is 0 until the first message arrives, and 0 is then what gets
    /// passed to GetCommander. It is also sent along when a description window is refreshed.
    /// </summary>
    private long m_CmdUID = 0;

    //액티브 스킬 / DEF_ACTIVE_SKILL_MAX_COUNT(6개) 
    private UIToggle m_SelectToggle = null;

    /// <summary>
    /// The builders are captured in UpdateGridControls, and the cell callbacks return empty results
    /// until then. m_SelectToggle, declared above, holds the last grid toggle turned on. Nothing in
    /// this class sets it back to null, so it still points at that toggle after ResetSelectSkill
    /// switches it off.
    /// </summary>
    private NGUIGridBuilder m_ActiveSkillGridBuilder = null;
    //기본 스킬 / DEF_PUBLIC_SKILL_MAX_COUNT(4개) 
    private NGUIGridBuilder m_PublicSkillGridBuilder = null;

    /// <summary>
    /// Control name of the description window currently in use. It starts empty, so the first
    /// OnUpdateSkillDescWindow call always counts as a change of window.
    /// </summary>
    private string m_SelectWindowName = string.Empty;

    /// <summary>
    /// Clears the shared selection first so the battle UI does not keep a skill chosen on a panel
    /// that no longer exists, and only then releases this manager.
    /// </summary>
    protected override void OnDestroy()
    {
        CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.None;
        CSBattleUIUpdator.Instance.nCurSelectedSkillID = 0;
        Release();
    }

    /// <summary>
    /// Each name maps a UI control to the callback that fills it. Both "Immediate" controls route
    /// to the same Onxxx_g5_2_4_4_Immediate method, so the two description windows always show the
    /// same badge for the same skill. Button handlers are wired last.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g5_2_1_2_1_0_BG_Sub", Onxxx_g5_2_1_2_1_0_BG_Sub);
        SpecialControlHandler.Add("g5_2_1_2_1_1_Name", Onxxx_g5_2_1_2_1_1_Name);
        SpecialControlHandler.Add("g5_2_1_2_1_2_AP", Onxxx_g5_2_1_2_1_2_AP);
        SpecialControlHandler.Add("g5_2_1_2_1_2_0_BG", Onxxx_g5_2_1_2_1_2_0_BG);
        SpecialControlHandler.Add("g5_2_1_2_1_3_Lock", Onxxx_g5_2_1_2_1_3_Lock);
        SpecialControlHandler.Add("g5_2_1_2_1_4_Mask", Onxxx_g5_2_1_2_1_4_Mask);
        SpecialControlHandler.Add("g5_2_2_2_1_0_BG_Sub", Onxxx_g5_2_2_2_1_0_BG_Sub);
        SpecialControlHandler.Add("g5_2_2_2_1_1_Name", Onxxx_g5_2_2_2_1_1_Name);
        SpecialControlHandler.Add("g5_2_2_2_1_2_AP", Onxxx_g5_2_2_2_1_2_AP);
        SpecialControlHandler.Add("g5_2_2_2_1_2_0_BG", Onxxx_g5_2_2_2_1_2_0_BG);
        SpecialControlHandler.Add("g5_2_2_2_1_4_Mask", Onxxx_g5_2_2_2_1_4_Mask);

        // The callbacks below ignore the grid row key and take the skill from the selected toggle
        // through GetSelectSkillTID; their keyValue argument only has to be positive.
        SpecialControlHandler.Add("g5_2_4_1_1_Name", Onxxx_g5_2_4_1_1_Name);
        SpecialControlHandler.Add("g5_2_4_1_2_AP", Onxxx_g5_2_4_1_2_AP);
        SpecialControlHandler.Add("g5_2_4_2_Explan", Onxxx_g5_2_4_2_Explan);
        SpecialControlHandler.Add("g5_2_4_4_0_Immediate", Onxxx_g5_2_4_4_Immediate);

        SpecialControlHandler.Add("g5_2_5_1_1_Name", Onxxx_g5_2_5_1_1_Name);
        SpecialControlHandler.Add("g5_2_5_1_2_AP", Onxxx_g5_2_5_1_2_AP);
        SpecialControlHandler.Add("g5_2_5_2_Explan", Onxxx_g5_2_5_2_Explan);
        SpecialControlHandler.Add("g5_2_5_4_1_Name", Onxxx_g5_2_5_4_1_Name);
        SpecialControlHandler.Add("g5_2_5_5_0_Immediate", Onxxx_g5_2_4_4_Immediate);

        InitButtonHandler();
    }

    /// <summary>
    /// Receives the commander to show and forwards the message to the base.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar = "")
    {
        // Stored before base.OnMsg2 runs, so any work the base does for this message already sees
        // the new commander.
        m_CmdUID = VarKeyValue;

        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);

        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(name); //@UISTACK
    }

    //스킬 그리드 이벤트 핸들러
    override protected void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        // Runs for every grid toggle change, but acts only when the toggle sits under an
        // NGUIGridBuilder, the "g5_1" manager is registered and returned, and the toggle has just
        // turned on.
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle UIT = a_GO.GetComponent<UIToggle>();
            if(UIT != null)
            {
                NGUIGridBuilder NGB = a_GO.GetComponentInParent<NGUIGridBuilder>();
                if (NGB != null && TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_1"))
                {
                    UIManager2 UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_1");
                    if(UI != null)
                    {
                        // The row key stored on the cell's UIContents equals the index used in
                        // AddData, so GetSortData_Par1 turns it back into the skill TID.
                        long index = a_GO.GetComponent<UIContents>().GetKeyValue();
                        long skillTID = NGB.GetSortData_Par1((int)index);

                        // Turning a toggle off does nothing here; deselection is handled by
                        // Update, OnClick_g5_2_3_1_StateBtn and ResetSelectSkill.
                        if (UIT.value)
                        {
                            m_SelectToggle = UIT;

                            CSBattleUIUpdator.Instance.nCurSelectedSkillID = skillTID;

                            // A skill that needs a target switches the shared mode to Skill and
                            // lets the battle manager handle the selection. A no-target skill only
                            // clears every battle icon effect except the Turn type and leaves
                            // nCurSelectedType as it was.
                            if (TSingleton<CSUIManagerUtils>.Instance.IsNoTargetActiveSkill(skillTID) == false)
                            {
                                CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.Skill;

                                ((CSBattle_UIManager)UI).OnSelectedSkill(skillTID);
                            }
                            else
                            {
                                ((CSBattle_UIManager)UI).DeleteEffectOfAllBattleIconExceptType(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
                            }

                            // OnUpdateSkillDescWindow applies the same no-target test to decide
                            // which of the two description windows to show.
                            OnUpdateSkillDescWindow(true, skillTID);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds a grid only when its object is one of the two skill grids; any other grid gets just
    /// the base handling.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if(a_GO.name == "g5_2_1_2_Grid")//액티브 스킬들...
        {
            if (a_GridBuilder != null)
            {
                m_ActiveSkillGridBuilder = a_GridBuilder;

                m_ActiveSkillGridBuilder.ClearAndDestroy(this);

                // Rows are numbered 0..Count-1 in list order, not by slot. For example, a
                // commander with skills only in slots 0, 2 and 5 gives three rows with keys 0, 1
                // and 2, and row 1 holds the slot-2 skill.
                List<long> skillTIDList = GetSkillTIDList(SKILL_TYPE.ACTIVE);//DEF_ACTIVE_SKILL_MAX_COUNT
                for (int i = 0; i < skillTIDList.Count; i++ )
                {
                    LanvoTra.SortingData2 SD = new LanvoTra.SortingData2();
                    SD.KeyValue = i;
                    SD.par1 = skillTIDList[i];
                    m_ActiveSkillGridBuilder.AddData(i, SD);
                }
                // ClearAndDestroy runs before AddData so a rebuild replaces the earlier rows
                // instead of appending to them.
                m_ActiveSkillGridBuilder.ReMakeTable(this);
            }
        }
        else if (a_GO.name == "g5_2_2_2_Grid")//기본 스킬들...
        {
            if (a_GridBuilder != null)
            {
                m_PublicSkillGridBuilder = a_GridBuilder;

                m_PublicSkillGridBuilder.ClearAndDestroy(this);

                // The public list is constant, so this grid always gets four rows in the order set
                // by GetPublicSkillTIDList.
                List<long> skillTIDList = GetSkillTIDList(SKILL_TYPE.PUBLIC);//DEF_PUBLIC_SKILL_MAX_COUNT
                for (int i = 0; i < skillTIDList.Count; i++)
                {
                    LanvoTra.SortingData2 SD = new LanvoTra.SortingData2();
                    SD.KeyValue = i;
                    SD.par1 = skillTIDList[i];
                    m_PublicSkillGridBuilder.AddData(i, SD);
                }
                m_PublicSkillGridBuilder.ReMakeTable(this);
            }
        }
    }

    //buttion
    protected void InitButtonHandler()
    {
        // The ParamGameObject variants pass the clicked object to the handler. Both mask controls
        // share OnClick_SkillMaskBtn, which reads the skill from the object itself rather than
        // from a grid.
        EventButtonAdder_ParamGameObject("g5_2_3_1_StateBtn", "OnClick_g5_2_3_1_StateBtn"); //상세정보보기

        EventButtonAdder("g5_2_5_4_SelectBtn", "OnClick_g5_2_5_4_SelectBtn"); //[지정하기]

        EventButtonAdder_ParamGameObject("g5_2_1_2_1_4_Mask", "OnClick_SkillMaskBtn"); //Active 스킬 버튼 Mask
        EventButtonAdder_ParamGameObject("g5_2_2_2_1_4_Mask", "OnClick_SkillMaskBtn"); //Public 스킬 버튼 Mask
    }

    /////////////////////////////////////////////////
    //이벤트 handler
    /////////////////////////////////////////////////
    void OnClick_g5_2_1_2_1_0_BG(GameObject a_GO)
    {
        // Clicking the background of the skill that is already selected hides its description and
        // clears the battle icon effects, but leaves the shared selection IDs set. A click on any
        // other skill does nothing here.
        NGUIGridBuilder NGB = a_GO.GetComponentInParent<NGUIGridBuilder>();
        if (NGB != null && TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_1"))
        {
            UIManager2 UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_1");
            if (UI != null)
            {
        long index = a_GO.GetComponent<UIContents>().GetKeyValue();
        long skillTID = NGB.GetSortData_Par1((int)index);

                if (CSBattleUIUpdator.Instance.nCurSelectedSkillID == skillTID)
                {
        OnUpdateSkillDescWindow(false, skillTID);
                    ((CSBattle_UIManager)UI).DeleteEffectOfAllBattleIconExceptType(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
            }
        }
    }
    }

    /// <summary>
    /// Switches the toggle off and hides the description, then swaps the two skill windows. Each
    /// call flips them, so a second call restores the first layout. The shared selected skill ID is
    /// not cleared.
    /// </summary>
    void OnClick_g5_2_3_1_StateBtn(GameObject a_GO)
    {
        ResetSelectSkill();

        OnUpdateSkillDescWindow(false, CSBattleUIUpdator.Instance.nCurSelectedSkillID);

        Transform left = GetUIGameObject("g5_2_1_Window");//액티브 스킬 들
        Transform center = GetUIGameObject("g5_2_2_Window");//기본 스킬 들
        if (left != null && center != null)
        {
            UIPanel leftWindow = left.GetComponent<UIPanel>();
            UIPanel centerWindow = center.GetComponent<UIPanel>();
            if (leftWindow != null && centerWindow != null)
            {
                // Swapping the panel depths moves whichever window was underneath to the front.
                int tmpDepth = leftWindow.depth;
                int centerWindowDepth = centerWindow.depth;

                leftWindow.depth = centerWindowDepth;
                centerWindow.depth = tmpDepth;

                // Both positions are captured before either is written, so the second assignment
                // still uses the other window's old position.
                Vector3 vLeft = new Vector3(left.localPosition.x, left.localPosition.y, left.localPosition.z);
                Vector3 vCenter = new Vector3(center.localPosition.x, center.localPosition.y, center.localPosition.z);

                left.localPosition = vCenter;
                center.localPosition = vLeft;
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_1"))
        {
            UIManager2 UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_1");
            if (UI != null)
            {
                ((CSBattle_UIManager)UI).DeleteEffectOfAllBattleIconExceptType(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
            }
        }
    }

    /// <summary>
    /// Confirms the shared selected skill; values of 0 or below mean nothing is selected and the
    /// click does nothing. The description closes only when OnSelectedSkill reports success, so on
    /// a refusal it stays open.
    /// </summary>
    void OnClick_g5_2_5_4_SelectBtn()
    {
        long skillTID = CSBattleUIUpdator.Instance.nCurSelectedSkillID;
        if (skillTID > 0)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_1"))
            {
                UIManager2 UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_1");
                if (UI != null)
                {
                    if (((CSBattle_UIManager)UI).OnSelectedSkill(skillTID))
                    {
                        OnUpdateSkillDescWindow(false, skillTID);
                    }
            }
        }
    }
    }

    /// <summary>
    /// Clicked mask cells take the skill TID from parameter 0 of their UIContents, not from the
    /// grid data. Only the troop-position check is made, and the refusal message appears only when
    /// that check fails.
    /// </summary>
    void OnClick_SkillMaskBtn(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long skillTID = contents.GetParam(0);
            if (skillTID > 0)
            {
                bool isUsable = CSBattleObjectMgr.Instance.m_Battledata.IsSkillUsableOnThisTroopPos(skillTID);
                if (isUsable == false)
                {
                    //스킬 사용 불가능임
                    MsgSystem2.Instance.OnMessage("TEXTBOX_BAN_SKILL");
                }
            }
        }
    }

    /////////////////////////////////////////////////
    //Special Control handler
    /////////////////////////////////////////////////
    string Onxxx_g5_2_1_1_Title(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG5_2__1");
    }

    /// <summary>
    /// Chooses one of four sprite names for the active skill cell background: the beneficial test
    /// picks the pair, and IsUsableSkill picks the usable or unusable member. A missing builder or
    /// a TID of 0 or below returns an empty name.
    /// </summary>
    string Onxxx_g5_2_1_2_1_0_BG_Sub(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string strIconPath = string.Empty;

        if (m_ActiveSkillGridBuilder != null)
        {
            long skillTID = m_ActiveSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if(skillTID > 0)
            {
                string usableActiveBGStr = string.Empty;
                string notUsableActiveBGStr = string.Empty;

                if (TSingleton<CSUIManagerUtils>.Instance.IsBeneficialActiveSkill(skillTID))
                {
                    usableActiveBGStr = "Battle_1013";
                    notUsableActiveBGStr = "Battle_1015";
                }
                else
                {
                    usableActiveBGStr = "Battle_1017";
                    notUsableActiveBGStr = "Battle_1019";
                }

                bool isUsableSkill = false;
                isUsableSkill = IsUsableSkill(skillTID);
                if (isUsableSkill)
                {
                    strIconPath = usableActiveBGStr;
                }
                else
                {
                    strIconPath = notUsableActiveBGStr;
                }
            }
        }

        return strIconPath;
    }

    /// <summary>
    /// The name comes from the Skill_Active table, trimmed by FirstPrevSTR at the first "Lv".
    /// </summary>
    string Onxxx_g5_2_1_2_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string strUIText = string.Empty;

        if (m_ActiveSkillGridBuilder != null)
        {
            long skillTID = m_ActiveSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                strUIText = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillTID);

                //이름에 레벨 제거 ex)하얀 공격Lv5 -> 하얀공격
                if (string.IsNullOrEmpty(strUIText) == false)
                {
                    strUIText = CSUtilManager.FirstPrevSTR(strUIText, "Lv");
                }

                //사용 불가능한 스킬
                bool isUsableSkill = false;
                isUsableSkill = IsUsableSkill(skillTID);
                if (!isUsableSkill)
                {
                    // Unusable skills keep their name but are wrapped in an NGUI colour tag, which
                    // "[-]" closes again.
                    strUIText = "[737373FF]" + strUIText + "[-]";
                }
            }  
        }

        return strUIText;
    }

    /// <summary>
    /// A negative ASK_USE_BACT value shows as "A"; otherwise the number is shown. For example, 3
    /// shows as "3", or as "3" in the unusable colour tag when the skill cannot be used now.
    /// </summary>
    string Onxxx_g5_2_1_2_1_2_AP(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string strUIText = string.Empty;

        if (m_ActiveSkillGridBuilder != null)
        {
            long skillTID = m_ActiveSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                long value = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", skillTID);
                if (value < 0)
                {
                    strUIText = "A";
                }
                else
                {
                    strUIText = value.ToString();
                }

                //잠긴 스킬
                CSCMDBasicInfo.SkillIndexDef type = CSCMDBasicInfo.Instance.GetSkillType(CSBattleUIUpdator.Instance.nCurAttackerID, skillTID);
                bool isOpenSkill = CSCMDBasicInfo.Instance.IsOpenSkill(CSBattleUIUpdator.Instance.nCurAttackerID, type);
                // A skill that is not open for the current attacker shows no value at all, so the
                // usability colouring is applied only to open skills.
                if (!isOpenSkill)
                {
                    strUIText = string.Empty;
                }
                else
                {
                    //사용 불가능한 스킬
                    bool isUsableSkill = false;
                    isUsableSkill = IsUsableSkill(skillTID);
                    if (!isUsableSkill)
                    {
                        strUIText = "[737373FF]" + strUIText + "[-]";
                    }
                }
            }
        }

        return strUIText;
    }

    /// <summary>
    /// Second background layer for the same cell, with its own four sprite names but the same
    /// beneficial and usable selection as Onxxx_g5_2_1_2_1_0_BG_Sub.
    /// </summary>
    string Onxxx_g5_2_1_2_1_2_0_BG(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string strIconPath = string.Empty;

        if (m_ActiveSkillGridBuilder != null)
        {
            long skillTID = m_ActiveSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                string usableActiveBGStr = string.Empty;
                string notUsableActiveBGStr = string.Empty;

                if (TSingleton<CSUIManagerUtils>.Instance.IsBeneficialActiveSkill(skillTID))
                {
                    usableActiveBGStr = "Battle_1014";
                    notUsableActiveBGStr = "Battle_1016";
                }
                else
                {
                    usableActiveBGStr = "Battle_1018";
                    notUsableActiveBGStr = "Battle_1020";
                }

                bool isUsableSkill = false;
                isUsableSkill = IsUsableSkill(skillTID);
                if (isUsableSkill)
                {
                    strIconPath = usableActiveBGStr;
                }
                else
                {
                    strIconPath = notUsableActiveBGStr;
                }
            }
        }

        return strIconPath;
    }

    /// <summary>
    /// Shows the lock sprite only when the skill is not open for nCurAttackerID. The grid itself
    /// lists the skills of m_CmdUID, so both IDs are involved in one cell.
    /// </summary>
    string Onxxx_g5_2_1_2_1_3_Lock(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string strIconPath = string.Empty;

        if (m_ActiveSkillGridBuilder != null)
        {
            long skillTID = m_ActiveSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if(skillTID > 0)
            {
                CSCMDBasicInfo.SkillIndexDef type = CSCMDBasicInfo.Instance.GetSkillType(CSBattleUIUpdator.Instance.nCurAttackerID, skillTID);
                bool isOpenSkill = CSCMDBasicInfo.Instance.IsOpenSkill(CSBattleUIUpdator.Instance.nCurAttackerID, type);
                if (!isOpenSkill)
                {
                    strIconPath = "UI_1274";
                }
                else
                {
                    strIconPath = string.Empty;
                }
            }
        }

        return strIconPath;
    }

    /// <summary>
    /// Returns an empty string with result type None. The visible effect is the alpha set as a side
    /// effect: 0 hides the mask over a usable skill and 1 shows it over an unusable one.
    /// </summary>
    string Onxxx_g5_2_1_2_1_4_Mask(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.None;

        string strIconPath = string.Empty;

        if (m_ActiveSkillGridBuilder != null)
        {
            long skillTID = m_ActiveSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                bool isUsableSkill = false;
                isUsableSkill = IsUsableSkill(skillTID);
                if (isUsableSkill)
                {
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
                }
            }
        }

            return strIconPath;
    }

    string Onxxx_g5_2_1_3_Label(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG5_2__2");
    }

    string Onxxx_g5_2_2_1_Title(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG5_2__3");
    }

    /// <summary>
    /// Public skills use a single pair of sprites and IsUsableBasicSkill, which skips the
    /// open-skill check made for active skills.
    /// </summary>
    string Onxxx_g5_2_2_2_1_0_BG_Sub(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string strIconPath = string.Empty;

        if (m_PublicSkillGridBuilder != null)
        {
            long skillTID = m_PublicSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                string usableActiveBGStr = string.Empty;
                string notUsableActiveBGStr = string.Empty;

                usableActiveBGStr = "Battle_1021";
                notUsableActiveBGStr = "Battle_1023";

                bool isUsableSkill = false;
                isUsableSkill = IsUsableBasicSkill(skillTID);
                if (isUsableSkill)
                {
                    strIconPath = usableActiveBGStr;
                }
                else
                {
                    strIconPath = notUsableActiveBGStr;
                }
            }
        }

        return strIconPath;
    }

    /// <summary>
    /// Unlike the active grid, the public name is shown without trimming at "Lv".
    /// </summary>
    string Onxxx_g5_2_2_2_1_1_Name(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string strUIText = string.Empty;

        if (m_PublicSkillGridBuilder != null)
        {
            long skillTID = m_PublicSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                strUIText = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillTID);

                //사용 불가능한 스킬
                bool isUsableSkill = false;
                isUsableSkill = IsUsableBasicSkill(skillTID);
                if (!isUsableSkill)
                {
                    strUIText = "[737373FF]" + strUIText + "[-]";
                }
            }
        }

        return strUIText;
    }

    /// <summary>
    /// Uses the same "A"-for-negative rule as the active AP cell, but with no lock branch, because
    /// public skills are never checked for being open.
    /// </summary>
    string Onxxx_g5_2_2_2_1_2_AP(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string strUIText = string.Empty;

        if (m_PublicSkillGridBuilder != null)
        {
            long skillTID = m_PublicSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                long value = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", skillTID);
                if (value < 0)
                {
                    strUIText = "A";
                }
                else
                {
                    strUIText = value.ToString();
                }

                //사용 불가능한 스킬
                bool isUsableSkill = false;
                isUsableSkill = IsUsableBasicSkill(skillTID);
                if (!isUsableSkill)
                {
                    strUIText = "[737373FF]" + strUIText + "[-]";
                }
            }  
        }

        return strUIText;
    }

    string Onxxx_g5_2_2_2_1_2_0_BG(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.ImageName;

        string strIconPath = string.Empty;

        if (m_PublicSkillGridBuilder != null)
        {
            long skillTID = m_PublicSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                string usableActiveBGStr = "Battle_1022";
                string notUsableActiveBGStr = "Battle_1024";

                bool isUsableSkill = false;
                isUsableSkill = IsUsableBasicSkill(skillTID);
                if (isUsableSkill)
                {
                    strIconPath = usableActiveBGStr;
                }
                else
                {
                    strIconPath = notUsableActiveBGStr;
                }
            }
        }

        return strIconPath;
    }

    /// <summary>
    /// Applies the same checks as IsUsableBasicSkill inline and shows the result only as mask
    /// alpha; the returned string is always empty.
    /// </summary>
    string Onxxx_g5_2_2_2_1_4_Mask(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;

        string strIconPath = string.Empty;

        if (m_PublicSkillGridBuilder != null)
        {
            long skillTID = m_PublicSkillGridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (skillTID > 0)
            {
                bool isUsable = false;
                CSBattleObjectMgr.SkillUsableReason isNotOK;
                if (CSBattleObjectMgr.Instance.IsSkillUsable(CSBattleUIUpdator.Instance.nCurAttackerID, skillTID, out isNotOK))
                {
                    isUsable = true;
                }
                else
                {
                    isUsable = false;
                }

                if (isUsable)
                {
                    isUsable = CSBattleObjectMgr.Instance.m_Battledata.IsSkillUsableOnThisTroopPos(skillTID);
                }

                if (isUsable)
                {
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0.0f);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1.0f);
                }
            }
        }

        return strIconPath;
    }

    string Onxxx_g5_2_2_3_Label(GameObject a_GO, long a_KeyVar, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG5_2__4");
    }

    /// <summary>
    /// Returns the untrimmed table name of the selected skill, or an empty string when keyValue is
    /// not positive or no toggle resolves to a skill.
    /// </summary>
    string Onxxx_g5_2_4_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;

        string strUIText = string.Empty;

        if (keyValue > 0)
        {
            long skillTID = GetSelectSkillTID();
            if (skillTID > 0)
            {
                strUIText = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillTID);
            }
        }

        return strUIText;
    }

    /// <summary>
    /// Joins a localized prefix, the raw ASK_REQ_AP text wrapped in a colour tag, and a localized
    /// suffix. Nothing is appended when no skill is selected, so the result is empty.
    /// </summary>
    string Onxxx_g5_2_4_1_2_AP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;

        System.Text.StringBuilder sbText = new System.Text.StringBuilder();

        if (keyValue > 0)
        {
            long skillTID = GetSelectSkillTID();
            if (skillTID > 0)
            {
                sbText.Append(CSUtils.GetLocalString("CSG5_2__5"));
                sbText.Append("[F6D551FF]");
                sbText.Append(CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_REQ_AP", skillTID));
                sbText.Append("[-]");
                sbText.Append(CSUtils.GetLocalString("CSG5_2__6"));
            }
        }

        return sbText.ToString();
    }

    /// <summary>
    /// Builds two coloured lines. The first holds the range label, ASK_MAX_DIST and the
    /// GetASK_USE_BACTStr part; for example, distance 3 and ASK_USE_BACT 2 give "label : 3, label :
    /// 2". The second holds the attacker-specific description. Every "{N}" is replaced afterwards,
    /// so placeholders in either part become line breaks.
    /// </summary>
    string Onxxx_g5_2_4_2_Explan(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;

        string strUIText = string.Empty;

        if (keyValue > 0)
        {
            long skillTID = GetSelectSkillTID();
            if (skillTID > 0)
            {
                long dist = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_DIST", skillTID);

                System.Text.StringBuilder sbText = new System.Text.StringBuilder();
                sbText.Append("[63F20Cff]");
                sbText.Append(CSUtils.GetLocalString("CSG5_2__10"));
                sbText.Append(" : ");
                sbText.Append(dist);
                sbText.Append(GetASK_USE_BACTStr(skillTID));
                sbText.Append("[-]\n[FFA800FF]");
                sbText.Append(GetSkillDescription(CSBattleUIUpdator.Instance.nCurAttackerID, skillTID));
                sbText.Append("[-]");

                strUIText = sbText.ToString().Replace("{N}", "\n");
            }
        }

        return strUIText;
    }

    /// <summary>
    /// Keeps the default image unless the skill's ASK_REQ_AP exceeds the 1000 cap. In that case
    /// keyValue is used as a battle object key for the acting unit, and the excess over 1000 is
    /// taken off the unit's variable. For example, needAP 1200 and a unit value of 500 give 300. If
    /// the second action-list entry has a value of at least 300 in the same variable, the alternate
    /// image is used.
    /// </summary>
    string Onxxx_g5_2_4_4_Immediate(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.ImageName;

        string imagename = "LOCALIZE_UI_1015";

        if (keyValue > 0)
        {
            long skillTID = GetSelectSkillTID();
            if (skillTID > 0)
            {
                long actionPoint = 1000;//최대 이니셔티브

                long needAP = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_AP", skillTID);
                if (needAP > actionPoint)
                {
                    long advancePoint;

                    CSBattleObject activeUnit = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
                    if (activeUnit != null)
                    {
                        long selfAdvancepoint;
                        activeUnit.GetVarValue(14206, out selfAdvancepoint);    // #define BSV_CURRENT_AP              14206//displayOrder

                        advancePoint = selfAdvancepoint - (needAP - actionPoint);

                        // Index 1 is the entry after the acting one, so at least two entries are
                        // required before it is read.
                        if (CSBattleObjectMgr.Instance.m_Battledata.m_ActionList.Count > 1)
                        {
                            long nextUnitKeyValue = CSBattleObjectMgr.Instance.m_Battledata.m_ActionList[1];

                            CSBattleObject nextUnit = CSBattleObjectMgr.Instance.GetBattleObject(nextUnitKeyValue);
                            if (nextUnit != null)
                            {
                                long nextUnitAdvancepoint;
                                nextUnit.GetVarValue(14206, out nextUnitAdvancepoint);

                                if (advancePoint <= nextUnitAdvancepoint)
                                {
                                    imagename = "LOCALIZE_UI_1016";
                                }
                            }
                        }
                    }
                }
            }
        }

        return imagename;
    }
    

    /// <summary>
    /// The three callbacks below simply forward to the Onxxx_g5_2_4_* methods, so both description
    /// windows show identical name, AP and explanation for the selected skill.
    /// </summary>
    string Onxxx_g5_2_5_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g5_2_4_1_1_Name(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g5_2_5_1_2_AP(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g5_2_4_1_2_AP(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g5_2_5_2_Explan(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        return Onxxx_g5_2_4_2_Explan(cgo, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Fixed localized label that does not depend on any skill.
    /// </summary>
    string Onxxx_g5_2_5_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar = null)
    {
        resultType = ScriptNameType.StringName;

        string strUIText = CSUtils.GetLocalString("CSG5_2__9");

        return strUIText;
    }

    /// <summary>
    /// Only switches the toggle off. The shared selection IDs and the m_SelectToggle reference are
    /// left as they are, so callers that need them cleared do that themselves.
    /// </summary>
    private void ResetSelectSkill()
    {
        if (m_SelectToggle != null)
        {
            TSingleton<CSUtilManager>.Instance.ToggleOff(m_SelectToggle);
        }
    }

    /// <summary>
    /// An unknown type falls through the switch and returns the empty list created first.
    /// </summary>
    private List<long> GetSkillTIDList(SKILL_TYPE a_Type)
    {
        List<long> skillTIDList = new List<long>();

        switch (a_Type)
        {
            case SKILL_TYPE.ACTIVE:
                skillTIDList = GetActiveSkillTIDList(m_CmdUID);
                break;
            case SKILL_TYPE.PUBLIC:
                skillTIDList = GetPublicSkillTIDList();
                break;
        }

        return skillTIDList;
    }

    /// <summary>
    /// Reads each active slot from 0 to DEF_ACTIVE_SKILL_MAX_COUNT-1 through the key that
    /// GetSkillEnumValue gives for it, and keeps only positive TIDs, so empty slots drop out and
    /// the list can be shorter than the slot count. An unknown commander gives an empty list and
    /// therefore an empty grid.
    /// </summary>
    private List<long> GetActiveSkillTIDList(long a_CmdUID)
    {
        List<long> skillTIDList = new List<long>();

        LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(a_CmdUID);
        if (cmd != null)
        {
            long skillTID = 0;
            long enumkey =  0;
            for (int i = 0; i < CSReadOnly.DEF_ACTIVE_SKILL_MAX_COUNT; ++i)//액티브 스킬 6개임
            {
                enumkey = CSBattleObjectMgr.Instance.GetSkillEnumValue(i);

                cmd.GetData(enumkey, out skillTID);

                if (skillTID > 0)
                {
                    skillTIDList.Add(skillTID);
                }
            }
        }

        return skillTIDList;
    }

    /// <summary>
    /// The order of these four constants becomes the row order of the public grid.
    /// </summary>
    private List<long> GetPublicSkillTIDList()
    {
        List<long> skillTIDList = new List<long>();

        //DEF_PUBLIC_SKILL_MAX_COUNT(대기, 후퇴, 전진, 후진)
        skillTIDList.Add(CSReadOnly.DEF_PUBLIC_SKILL_TID_WAIT);
        skillTIDList.Add(CSReadOnly.DEF_PUBLIC_SKILL_TID_RETIRE);
        skillTIDList.Add(CSReadOnly.DEF_PUBLIC_SKILL_TID_FORWARD);
        skillTIDList.Add(CSReadOnly.DEF_PUBLIC_SKILL_TID_BACKWARD);

        return skillTIDList;
    }

    /// <summary>
    /// Only an exact -1 selects the first localized text. Any other value, including other
    /// negatives, is shown as a number after the second label, whereas the grid AP cells show "A"
    /// for every negative value.
    /// </summary>
    string GetASK_USE_BACTStr(long SkillID)
    {
        long advance = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", SkillID);
        if (advance == -1)	// 행동 완료후 턴 종료
        {
            return ", " + CSUtils.GetLocalString("CSG5_2__11");
        }
        else
        {
            return ", " + CSUtils.GetLocalString("CSG5_2__12") + " : " + advance.ToString();
        }
    }

    /// <summary>
    /// Passes the table's description text to StringManager.MakeString together with a fixed
    /// numeric argument and the given attacker ID; the result type it reports is discarded.
    /// </summary>
    string GetSkillDescription(long CMDID, long SkillID)
    {
        string DescStr = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_DESC", SkillID);
        ScriptNameType ResultType;
        return LanvoTra.StringManager.Instance.MakeString(DescStr, null, 102, CMDID, out ResultType);
    }

    /// <summary>
    /// Chooses the window by the no-target test. When the choice differs from the current window,
    /// the old one is slid to x = 1000 before the name is replaced. For example, selecting a
    /// targeted skill after a no-target one moves g5_2_5_Window away and makes g5_2_4_Window
    /// current, which OnUpdateMoveWindow then shows or hides.
    /// </summary>
    void OnUpdateSkillDescWindow(bool a_IsActive, long a_SkillTID)
    {
        string strNextWindowName = string.Empty;
        bool isNoTargetActiveSkill = TSingleton<CSUIManagerUtils>.Instance.IsNoTargetActiveSkill(a_SkillTID);
        if (isNoTargetActiveSkill == false)
        {
            strNextWindowName = "g5_2_4_Window";
        }
        else
        {
            strNextWindowName = "g5_2_5_Window";
        }

        if (string.Equals(strNextWindowName, m_SelectWindowName) == false)
        {
            //이전 스킬설명창 닫기
            GameObject go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(name, m_SelectWindowName);
            if (go != null)
            {
                TSingleton<CSActionManager>.Instance.MoveToX(go, 1000.0f, 0.0f, 0.0f);
            }
        }
        m_SelectWindowName = strNextWindowName;

        OnUpdateMoveWindow(a_IsActive);
    }

    /// <summary>
    /// A skill counts as usable only if it is open for the current attacker, passes IsSkillUsable
    /// (whose failure reason is ignored), and then passes the troop-position check. The position
    /// check runs only after the first two have succeeded.
    /// </summary>
    bool IsUsableSkill(long skillTID)
    {
        bool isUsable = false;

        CSCMDBasicInfo.SkillIndexDef type = CSCMDBasicInfo.Instance.GetSkillType(CSBattleUIUpdator.Instance.nCurAttackerID, skillTID);
        bool isOpenSkill = CSCMDBasicInfo.Instance.IsOpenSkill(CSBattleUIUpdator.Instance.nCurAttackerID, type);

        CSBattleObjectMgr.SkillUsableReason isNotOK;
        if (CSBattleObjectMgr.Instance.IsSkillUsable(CSBattleUIUpdator.Instance.nCurAttackerID, skillTID, out isNotOK) && isOpenSkill)
        {
            isUsable = true;
        }
        else
        {
            isUsable = false;
        }

        if (isUsable)
        {
            isUsable = CSBattleObjectMgr.Instance.m_Battledata.IsSkillUsableOnThisTroopPos(skillTID);
        }

        return isUsable;
    }

    /// <summary>
    /// Same as IsUsableSkill but without the open-skill check, because public skills have no open
    /// state here.
    /// </summary>
    bool IsUsableBasicSkill(long skillTID)
    {
        bool isUsable = false;

        CSBattleObjectMgr.SkillUsableReason isNotOK;
        if (CSBattleObjectMgr.Instance.IsSkillUsable(CSBattleUIUpdator.Instance.nCurAttackerID, skillTID, out isNotOK))
        {
            isUsable = true;
        }
        else
        {
            isUsable = false;
        }

        if (isUsable)
        {
            isUsable = CSBattleObjectMgr.Instance.m_Battledata.IsSkillUsableOnThisTroopPos(skillTID);
        }

        return isUsable;
    }

    /// <summary>
    /// When a_IsActive is true, it first asks the g5_2 children to refresh, sending m_CmdUID and
    /// the window name, and then slides the window to x = -40. Otherwise the window goes to x =
    /// 1000. The move is skipped when transform.position.x already equals the target.
    /// </summary>
    public void OnUpdateMoveWindow(bool a_IsActive)
    {
        GameObject go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(name, m_SelectWindowName);
        if (go != null)
        {
            float posX = 0.0f;
            float eliTime = 0.0f;
            float eliDelTime = 0.0f;

            if (a_IsActive)
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g5_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_CmdUID, m_SelectWindowName);

                posX = -40.0f;
            }
            else
            {
                posX = 1000.0f;
            }

            if (go.transform.position.x != posX)
            {
                TSingleton<CSActionManager>.Instance.MoveToX(go, posX, eliTime, eliDelTime);
            }
        }
    }

    /// <summary>
    /// Resolves the skill through the toggle's parent grid and row key, in the same way as
    /// ToggleEventHandlerOnlyGrid. It returns 0 with no toggle or grid. It does not check whether
    /// the toggle is on, so after a reset it still returns the last skill.
    /// </summary>
    public long GetSelectSkillTID()
    {
        long skillTID = 0;

        if (m_SelectToggle != null)
        {
            NGUIGridBuilder NGB = m_SelectToggle.GetComponentInParent<NGUIGridBuilder>();
            if(NGB != null)
            {
                long index = m_SelectToggle.GetComponent<UIContents>().GetKeyValue();
                long skillTIDItem = NGB.GetSortData_Par1((int)index);
                skillTID = skillTIDItem;
            }
        }

        return skillTID;
    }

    /// <summary>
    /// Each frame, a selection on any NGUI object whose name contains none of the four substrings
    /// counts as a click outside the panel. For example, an object whose name contains "c7" keeps
    /// the selection.
    /// </summary>
    public void Update()
    {
        if (UICamera.selectedObject != null)
        {
            GameObject selectObject = UICamera.selectedObject;

            if (!selectObject.name.Contains("g5_2")
                && !selectObject.name.Contains("c7")
                && !selectObject.name.Contains("8201_2_2_2")
                && !selectObject.name.Contains("8201_2_3_2"))
            {
                if(m_SelectToggle != null)
                {
                    // Work happens only while the toggle is on. After the cleanup switches it off,
                    // later outside selections do nothing until a skill is chosen again.
                    if(m_SelectToggle.value)
                    {
                        ResetSelectSkill();

                        OnUpdateSkillDescWindow(false, CSBattleUIUpdator.Instance.nCurSelectedSkillID);

                        CSBattleUIUpdator.Instance.nCurSelectedSkillID = 0;
                        CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.None;

                        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_1"))
                        {
                            UIManager2 UI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_1");
                            if (UI != null)
                            {
                                ((CSBattle_UIManager)UI).DeleteEffectOfAllBattleIconExceptType(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
                            }
                        }

                        // Clears NGUI's selected object once the outside click has been handled.
                        UICamera.selectedObject = null;
                    }
                }
            }
        }
    }
}
