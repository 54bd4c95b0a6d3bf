/*
 * Drives the player panels of the battle screen. Toggle and group handlers react to input: they
 * save the left and right buff-panel states, request helper changes or tactic and skill use, and
 * copy a UV animation offset between two buttons. Each Onxxx_ method builds the widget named in
 * the comment above it. It gets the widget GameObject, a key value and an optional parameter list,
 * sets resultType and returns a text or image name, sometimes also setting position, width, alpha,
 * tweens or label effects directly. PlayerPrefsInfo links the two halves: the buff toggle handlers
 * write the buff state, and the Grid, BuffToggle, BG and FG builders read it back to restore the
 * same look. CSBattleUIUpdator's nCurSelectedType and nCurTagetID decide what a grid click does.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LanvoTra;
using LanvoTra.PlayerData;

using UnityEngine;

public partial class CSBattle_UIManager : UIManager2
{
    /// <summary>
    /// Takes one of the two button names and copies m_fOffsetX from the NcUvAnimation under the
    /// other button onto the named button's animations, then restarts them. Any other name returns
    /// at once. Example: a_Name "8201_2_1_1_AutoToggle" reads the offset from
    /// 8201_2_1_2_SpeedButton and writes it to the AutoToggle.
    /// </summary>
    private void OnUpdateEffectAttribute(string a_Name)
    {
        float targetOffsetX = 0f;
        string targetObjectName = string.Empty;

        string originObjectName = string.Empty;

        
         if (a_Name.Equals("8201_2_1_1_AutoToggle"))
         {
             targetObjectName = "8201_2_1_2_SpeedButton";
             originObjectName = "8201_2_1_1_AutoToggle";
         }
         else if (a_Name.Equals("8201_2_1_2_SpeedButton"))
         {
             targetObjectName = "8201_2_1_1_AutoToggle";
             originObjectName = "8201_2_1_2_SpeedButton";
         }
         else
         {
             return;
         }


         // isFound guards the write step, so if the other button has no matching animation, the
         // named button's offsets stay as they were.
         bool isFound = false;

        GameObject targetObj = GetGameObject(targetObjectName);
        if (targetObj != null)
        {
            CSUIEffectContents[] list = targetObj.GetComponentsInChildren<CSUIEffectContents>(true);
            if (list.Length > 0)
            {
                // If several effect children carry an animation, the last one visited supplies the
                // offset.
                foreach (CSUIEffectContents obj in list)
                {
                    if (obj.GetStrName() != null)
                    {
                        // GetStrName is used as a child path under the button's own transform;
                        // entries whose path does not resolve are skipped.
                        Transform parentTr = targetObj.transform.Find(obj.GetStrName());
                        if (parentTr != null)
                        {
                            NcUvAnimation findScript = (NcUvAnimation)parentTr.GetComponentInChildren<NcUvAnimation>();
                            if (findScript != null)
                            {
                                isFound = true;
                                targetOffsetX = findScript.m_fOffsetX;
                            }
                        }
                    }
                }
            }
        }

        if (isFound)
        {
            GameObject originObj = GetGameObject(originObjectName);
            if (originObj != null)
            {
                CSUIEffectContents[] list = originObj.GetComponentsInChildren<CSUIEffectContents>(true);
                if (list.Length > 0)
                {
                    foreach (CSUIEffectContents obj in list)
                    {
                        if (obj.GetStrName() != null)
                        {
                            Transform parentTr = originObj.transform.Find(obj.GetStrName());
                            if (parentTr != null)
                            {
                                NcUvAnimation findScript = (NcUvAnimation)parentTr.GetComponentInChildren<NcUvAnimation>();
                                if (findScript != null)
                                {
                                    // Every matching animation under the origin button gets the
                                    // same offset, and ResetAnimation restarts it from that
                                    // offset.
                                    findScript.m_fOffsetX = targetOffsetX;
                                    findScript.ResetAnimation();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Left buff toggle: saves the toggle's new value as the left buff state, which the 8201_1_2
    /// builders read on the next build. When the toggle turns on, it first calls Reposition on the
    /// UITable under 8201_1_2_2_Grid to recompute its layout.
    /// </summary>
    protected void ToggleEventHandler_8201_1_2_4_BuffToggle(int a_Param, GameObject a_go)
    {
        if (a_go != null)
        {
            UIToggle toggle = a_go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                // If the grid transform is not found, the state is not saved either.
                Transform gridTr = GetUIGameObject("8201_1_2_2_Grid");
                if (gridTr != null)
                {
                    UITable grid = gridTr.GetComponentInChildren<UITable>();
                    if (toggle.value)
                    {
                        grid.Reposition();

                        PlayerPrefsInfo.Instance.SetLeftBuffState(true);
                    }
                    else
                    {
                        PlayerPrefsInfo.Instance.SetLeftBuffState(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as the left handler, for the right panel: it uses 8201_1_3_2_Grid and the right buff
    /// state.
    /// </summary>
    protected void ToggleEventHandler_8201_1_3_4_BuffToggle(int a_Param, GameObject a_go)
    {
        if (a_go != null)
        {
            UIToggle toggle = a_go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                Transform gridTr = GetUIGameObject("8201_1_3_2_Grid");
                if (gridTr != null)
                {
                    UITable grid = gridTr.GetComponentInChildren<UITable>();
                    if (toggle.value)
                    {
                        grid.Reposition();

                        PlayerPrefsInfo.Instance.SetRightBuffState(true);
                    }
                    else
                    {
                        PlayerPrefsInfo.Instance.SetRightBuffState(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only when the local player's AID is the left AID, and only when the toggle turns on. It
    /// requests a support change for a_Param when GetReinforcement finds that entry for the left
    /// side (true). Turning the toggle off sends nothing.
    /// </summary>
    private void OnChange_8201_3_1_Group_Helper(int a_Param, GameObject a_GO)
    {
        if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetLeftAID())
        {
            UIToggle toggle_ = a_GO.GetComponent<UIToggle>();
            if (toggle_)
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("OnChange Left Helper : " + a_Param + toggle_.value);

                if (toggle_.value)
                {
                    if (GetReinforcement(a_Param, true) != null)
                        TSingleton<CSGamePacket>.Instance.RequestChangeSupportor(a_Param);
                }
            }
        }
    }

    /// <summary>
    /// Right-side version: requires the local AID to equal the right AID and passes false to
    /// GetReinforcement.
    /// </summary>
    private void OnChange_8201_3_2_Group_Helper(int a_Param, GameObject a_GO)
    {
        if (CSPlayer.Instance.GetMyAID() == CSBattleObjectMgr.Instance.GetRightAID())
        {
            UIToggle toggle_ = a_GO.GetComponent<UIToggle>();
            if (toggle_)
            {
                if (CSUtils.IsDebug())
                    Debug.LogError("OnChange Right Helper : " + a_Param + toggle_.value);

                if (toggle_.value)
                {
                    if (GetReinforcement(a_Param, false) != null)
                        TSingleton<CSGamePacket>.Instance.RequestChangeSupportor(a_Param);
                }
            }
        }
    }
    
    /// <summary>
    /// On select, remembers the toggle and looks up tactic a_Param under the left AID. If the
    /// tactic exists, it selects it and closes the tactics tooltip at once, reopening it with the
    /// new content when isClosedTacticsTip is true. An active g5_9 tooltip is closed as well.
    /// </summary>
    private void OnChange_TacticsGroup(int a_Param, GameObject a_GO)
    {
        UIToggle toggle_ = a_GO.GetComponent<UIToggle>();
        if (toggle_)
        {
            if (CSUtils.IsDebug())
                Debug.LogError("OnChange Right Tactics : " + a_Param + toggle_.value);

            if (toggle_.value)
            {
                m_SelectedTactics = toggle_;

                long leftAID = CSBattleObjectMgr.Instance.GetLeftAID();
                CSTactObject tactics = CSBattleObjectMgr.Instance.GetTactObject(leftAID, a_Param);
                if (tactics != null)
                {
                    OnSelectedTactics(tactics);

                    ActTacticsTooltipCloseImmediate();

                    if (isClosedTacticsTip == true)
                    {
                        UpdateTacticsTooltip(a_Param);
                        ActTacticsTooltipWindowOpen();
                    }

                    if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g5_9"))
                    {
                        // The direct cast throws if the g5_9 manager is not a CSG5_9.
                        CSG5_9 tooltipManager = (CSG5_9)TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_9");
                        tooltipManager.ActTooltipCloseImmediate();
                    }
                }
            }
            else
            {
                // Resetting only when a tactic is remembered means a deselect with nothing
                // selected leaves CSBattleUIUpdator's selection alone; otherwise the index goes to
                // -1 and the type to None.
                if (m_SelectedTactics != null)
                {
                    CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex = -1;
                    CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.None;

                    ActTacticsTooltipCloseImmediate();
                    m_SelectedTactics = null;
                }
            }
        }
    }

    /// <summary>
    /// Runs after the base grid handling. When the clicked item's toggle is on, its UIContents key
    /// value becomes nCurTagetID. With Skill selected, only toggles whose name contains one of the
    /// two BG names call RequestUseSkill; with Tactics selected, any item calls RequestUseTactics.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (a_go != null)
        {
            // a_Param is the toggle group here, so the name and value checked below come from the
            // group's active toggle, not from a_go itself.
            UIToggle toggle = UIToggle.GetActiveToggle(a_Param);
            if (toggle != null)
            {
                if (CSUtils.IsDebug())
                    Debug.LogWarning("ToggleEventHandler toggle.value :" + toggle.value + " toggleName " + toggle.name);

                UIContents obj = a_go.GetComponent<UIContents>();
                
                if (obj != null)
                {
                    if (toggle.value)
                    {
                        if (CSBattleUIUpdator.Instance.nCurSelectedType == CSBattleUIUpdator.SelectType.Skill)
                        {
                            long KeyValue = obj.GetKeyValue();

                            if (CSUtils.IsDebug())
                                Debug.LogWarning("GetContents :" + KeyValue);

                            if (toggle.name.Contains("8201_2_2_2_0_BG"))
                            {
                                if (CSUtils.IsDebug())
                                    Debug.LogWarning("select target left" + KeyValue);

                                CSBattleUIUpdator.Instance.nCurTagetID = KeyValue;
                                RequestUseSkill();

                                TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
                            }

                            else if (toggle.name.Contains("8201_2_3_2_0_BG"))
                            {
                                if (CSUtils.IsDebug())
                                    Debug.LogWarning("select target right" + KeyValue);

                                CSBattleUIUpdator.Instance.nCurTagetID = KeyValue;
                                RequestUseSkill();

                                TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
                            }
                        }
                        else if (CSBattleUIUpdator.Instance.nCurSelectedType == CSBattleUIUpdator.SelectType.Tactics)
                        {
                            long KeyValue = obj.GetKeyValue();

                            CSBattleUIUpdator.Instance.nCurTagetID = KeyValue;
                            RequestUseTactics();
                            TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
                        }

                        // Runs for any toggle that is on, even when neither skill nor tactics is
                        // selected, so a grid item never stays selected after a click.
                        TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0f, 0f);
                    }
                }
                else
                {
                    if (CSUtils.IsDebug())
                        Debug.LogError("cannot find UIContents a");
                }
            }
        }

    }

    #region 8201_1_2 함수
    //8201_1_2_1_Name ( UILabel )
    string Onxxx_8201_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Left commander name. In PVP or auto PVP the label moves to x 24 with width 120;
        // otherwise it sits at x 1 with width 143. The text is the player name for the left AID.
        resultType = ScriptNameType.StringName;

        if (CSBattleObjectMgr.Instance.IsPVP() || CSBattleObjectMgr.Instance.IsAutoPVP())
        {
            cgo.transform.localPosition = new Vector3(24, -22, 0);

            UILabel label = cgo.GetComponent<UILabel>();
            if (label)
            {
                label.width = 120;
            }
        }
        else
        {
            cgo.transform.localPosition = new Vector3(1, -22, 0);

            UILabel label = cgo.GetComponent<UILabel>();
            if (label)
            {
                label.width = 143;
            }
        }


        long commanderID = CSBattleObjectMgr.Instance.GetLeftAID();
        string name = CSUsersInfo.Instance.GetPlayerName(commanderID);
        return name;
    }


    //8201_1_2_3_Level ( UIWidget )
    string Onxxx_8201_1_2_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns null with None; its only effect is the alpha. The level widget is shown (alpha
        // 1) only in PVP or auto PVP. Alpha is set to 0 first, so other modes always end hidden.
        resultType = ScriptNameType.None;

        UIWidget GongGan = cgo.GetComponent<UIWidget>();
        if (GongGan)
        {
            GongGan.alpha = 0;

            if (CSBattleObjectMgr.Instance.IsPVP() || CSBattleObjectMgr.Instance.IsAutoPVP())
            {
                GongGan.alpha = 1;
            }
        }

        return null;
    }

    //8201_1_2_3_1_Label ( UILabel )
    string Onxxx_8201_1_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        long commanderID = CSBattleObjectMgr.Instance.GetLeftAID();
        string level = string.Empty;
        // The level text stays empty when the left AID is not positive.
        if (commanderID > 0)
        {
            level = CSUsersInfo.Instance.GetPlayerLevel(commanderID).ToString();
        }

        return level;
    }

    //8201_1_2_3_2_Label ( UILabel )
    string Onxxx_8201_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Fixed text, independent of any battle state.
        resultType = ScriptNameType.StringName;
        return "level";
    }

    //8201_1_2_2_Grid ( Grid )
    string Onxxx_8201_1_2_2_Grid(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Restores the saved left buff state at build time: when the state is off, it plays the
        // TweenScale forward; when on, it leaves the grid as it is. The object must carry a
        // TweenScale, as the result is used unchecked.
        resultType = ScriptNameType.None;
        string imgName = string.Empty;

        // 사용자 로컬 값 받아오기
        bool state = PlayerPrefsInfo.Instance.GetLeftBuffState();

        if (state == false)
        {
            TweenScale tweener = cgo.GetComponent<TweenScale>();
            tweener.PlayForward();
        }

        return null;
    }

    //8201_1_2_4_BuffToggle ( Toggle )
    string Onxxx_8201_1_2_4_BuffToggle(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Sets the toggle to the saved state, so the toggle and the grid tween start out
        // consistent.
        resultType = ScriptNameType.None;
        string imgName = string.Empty;

        bool state = PlayerPrefsInfo.Instance.GetLeftBuffState();

        UIToggle toggle = cgo.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = state;
        }

        return null;
    }

    //8201_1_2_4_0_BG ( UITweener )
    string Onxxx_8201_1_2_4_0_BG(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Plays forward when the saved left state is on and in reverse when it is off; the FG
        // builder below uses the same rule, so BG and FG move together.
        resultType = ScriptNameType.None;
        string imgName = string.Empty;

        bool state = PlayerPrefsInfo.Instance.GetLeftBuffState();

        if (state == false)
        {
            UITweener tweener = cgo.GetComponent<UITweener>();
            tweener.PlayReverse();
        }
        else
        {
            UITweener tweener = cgo.GetComponent<UITweener>();
            tweener.PlayForward();
        }

        return null;
    }

    //8201_1_2_4_1_FG ( UITweener )
    string Onxxx_8201_1_2_4_1_FG(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Same rule as the BG builder above; a UITweener must be present on the object.
        resultType = ScriptNameType.None;
        string imgName = string.Empty;

        bool state = PlayerPrefsInfo.Instance.GetLeftBuffState();

        if (state == false)
        {
            UITweener tweener = cgo.GetComponent<UITweener>();
            tweener.PlayReverse();
        }
        else
        {
            UITweener tweener = cgo.GetComponent<UITweener>();
            tweener.PlayForward();
        }

        return null;
    }

    //8201_1_3_2_Grid ( Grid )
    string Onxxx_8201_1_3_2_Grid(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Right-panel version of the grid restore, reading the right buff state.
        resultType = ScriptNameType.None;
        string imgName = string.Empty;

        // 사용자 로컬 값 받아오기
        bool state = PlayerPrefsInfo.Instance.GetRightBuffState();

        if (state == false)
        {
            TweenScale tweener = cgo.GetComponent<TweenScale>();
            tweener.PlayForward();
        }

        return null;
    }

    //8201_1_3_4_BuffToggle ( Toggle )
    string Onxxx_8201_1_3_4_BuffToggle(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Right-panel version: the toggle takes the saved right buff state.
        resultType = ScriptNameType.None;
        string imgName = string.Empty;

        bool state = PlayerPrefsInfo.Instance.GetRightBuffState();

        UIToggle toggle = cgo.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = state;
        }

        return null;
    }

    //8201_1_3_4_0_BG ( UITweener )
    string Onxxx_8201_1_3_4_0_BG(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Right-panel BG: forward when the right state is on, reverse when off.
        resultType = ScriptNameType.None;
        string imgName = string.Empty;

        bool state = PlayerPrefsInfo.Instance.GetRightBuffState();

        if (state == false)
        {
            UITweener tweener = cgo.GetComponent<UITweener>();
            tweener.PlayReverse();
        }
        else
        {
            UITweener tweener = cgo.GetComponent<UITweener>();
            tweener.PlayForward();
        }

        return null;
    }

    //8201_1_3_4_1_FG ( UITweener )
    string Onxxx_8201_1_3_4_1_FG(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Right-panel FG: same rule as the right BG.
        resultType = ScriptNameType.None;
        string imgName = string.Empty;

        bool state = PlayerPrefsInfo.Instance.GetRightBuffState();

        if (state == false)
        {
            UITweener tweener = cgo.GetComponent<UITweener>();
            tweener.PlayReverse();
        }
        else
        {
            UITweener tweener = cgo.GetComponent<UITweener>();
            tweener.PlayForward();
        }

        return null;
    }


    /// <summary>
    /// keyValue is a BBuffinfoType and xxxPar[0] is the battle object ID. Returns null for a null
    /// list, and an empty name for _SPECIAL or when no battle object is found. Returns the DOWN
    /// line only when buff info exists and its total is negative; otherwise it returns UP. Example:
    /// total -5 gives DOWN, total 0 or no buff info gives UP.
    /// </summary>
    string Onxxx_8201_1_2_2_1_0_BG(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;

        if (xxxPar == null)
            return null;

        if (keyValue == (long)BTLBuff.BBuffinfoType._SPECIAL)
            return ImgName;


        BTLBuff.BBuffinfoType curType = (BTLBuff.BBuffinfoType)keyValue;

        CSBattleObject BattleObject = CSBattleObjectMgr.Instance.GetBattleObject(xxxPar[0]);
        if (BattleObject == null)
            return ImgName;

        BTLBuff.BBuffInfo XXXBuffInfo = BattleObject.GetBBuffInfo(curType);

        if (XXXBuffInfo != null && XXXBuffInfo.GetTotlaValueByBuffType() < 0)
        {
            ImgName = CSReadOnly.DEF_NAME_BUFF_LINE_DOWN;
        }
        else
        {
            ImgName = CSReadOnly.DEF_NAME_BUFF_LINE_UP;
        }

        return ImgName;
    }

    /// <summary>
    /// For _SPECIAL, an icon comes from AE_Commander CAE_ICON for xxxPar[0], but only when the list
    /// contains a 0 entry. Other types use the buff type's icon. Both paths are prefixed "Img/" and
    /// reduced by LastNextSTR with "/" to the returned name. Because of the prefix, the non-special
    /// path is never empty, so the empty check only skips a _SPECIAL key without a 0 entry.
    /// </summary>
    string Onxxx_8201_1_2_2_1_1_FG(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;

        if (xxxPar == null)
            return null;

        string strPathName = string.Empty;

        if (keyValue == (long)BTLBuff.BBuffinfoType._SPECIAL)
        {
            //0이면 커맨더
            if (xxxPar.Contains(0) == true)
            {
                strPathName = "Img/"
                                        + CSVDataParser.Instance.GetCSVData("AE_Commander", "CAE_ICON", xxxPar[0]);
            }
        }
        else
        {
            BTLBuff.BBuffinfoType curType = (BTLBuff.BBuffinfoType)keyValue;

            strPathName = "Img/"
                            + CSBuffBasicManager.Instance.GetIconOfBBuffinfoType(curType);
        }

        if (string.IsNullOrEmpty(strPathName) == false)
            ImgName = CSUtilManager.LastNextSTR(strPathName, "/");

        return ImgName;
    }

    /// <summary>
    /// Buff value text. Returns null for a null list, for _SPECIAL, for a list without a 0 entry,
    /// and when no battle object or buff info is found. Otherwise it returns the total value string
    /// with "%" and "x" removed; for example "15%" becomes "15".
    /// </summary>
    string Onxxx_8201_1_2_2_1_2_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        if (xxxPar == null)
            return null;

        BTLBuff.BBuffinfoType curType = (BTLBuff.BBuffinfoType)keyValue;

        if (curType == BTLBuff.BBuffinfoType._SPECIAL)
            return null;

        if (xxxPar.Contains(0) == false)
            return null;

        CSBattleObject BattleObject = CSBattleObjectMgr.Instance.GetBattleObject(xxxPar[0]);
        if (BattleObject == null)
            return null;

        BTLBuff.BBuffInfo XXXBuffInfo = BattleObject.GetBBuffInfo(curType);
        if (XXXBuffInfo == null)
            return null;

        string value = XXXBuffInfo.GetString_TotlaValueByBuffType();

        //% 가 들어올 경우 제거해야함.
        value = value.Replace("%", string.Empty);
        // Replace removes every lowercase x anywhere in the string, not only a leading or trailing
        // one.
        value = value.Replace("x", string.Empty);        

        return value;
    }

    //8201_1_3_1_Name ( UILabel )
    string Onxxx_8201_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Right commander name: in PVP or auto PVP the label moves to x -24 with width 120,
        // otherwise to x -1 with width 143, mirroring the left label.
        resultType = ScriptNameType.StringName;

        if (CSBattleObjectMgr.Instance.IsPVP() || CSBattleObjectMgr.Instance.IsAutoPVP())
        {
            cgo.transform.localPosition = new Vector3(-24, -22, 0);

            UILabel label = cgo.GetComponent<UILabel>();
            if (label)
            {
                label.width = 120;
            }
        }
        else
        {
            cgo.transform.localPosition = new Vector3(-1, -22, 0);

            UILabel label = cgo.GetComponent<UILabel>();
            if (label)
            {
                label.width = 143;
            }
        }

        long commanderID = CSBattleObjectMgr.Instance.GetRightAID();
        string name = string.Empty;

        // With a positive right AID, the player name is shown. Otherwise the name comes from the
        // TroopsPosition table, keyed by the battle variable acvar_102_14_TroopsPosition_.
        if (commanderID > 0)
        {
            name = CSUsersInfo.Instance.GetPlayerName(commanderID);
        }
        else
        {
            long troopsPosition = 0;
            CSBattleObjectMgr.Instance.GetVarValue((long)data.acvar_102_14_TroopsPosition_, out troopsPosition);
            name = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", troopsPosition);
        }

        return name;
    }


    //8201_1_3_3_Level ( UIWidget )
    string Onxxx_8201_1_3_3_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Right-side level widget: alpha 1 only in PVP or auto PVP, 0 otherwise.
        resultType = ScriptNameType.None;

        UIWidget GongGan = cgo.GetComponent<UIWidget>();
        if (GongGan)
        {
            GongGan.alpha = 0;

            if (CSBattleObjectMgr.Instance.IsPVP() || CSBattleObjectMgr.Instance.IsAutoPVP())
            {
                GongGan.alpha = 1;
            }
        }

        return null;
    }

    //8201_1_3_3_1_Label ( UILabel )
    string Onxxx_8201_1_3_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        // The level text stays empty when the right AID is not positive.
        long commanderID = CSBattleObjectMgr.Instance.GetRightAID();
        string level = string.Empty;
        if (commanderID > 0)
        {
            level = CSUsersInfo.Instance.GetPlayerLevel(commanderID).ToString();
        }

        return level;
    }

    //8201_1_3_3_2_Label ( UILabel )
    string Onxxx_8201_1_3_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return "level";
    }

    //8201_1_4_AI ( UITexure )
    string Onxxx_8201_1_4_AI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Shows the "Battle_1063" image only in free-war AI battles; otherwise it returns an empty
        // name.
        resultType = ScriptNameType.ImageName;

        string imagename = string.Empty;

        if (CSBattleObjectMgr.Instance.IsFreeWarAI())
        {
            imagename = "Battle_1063";
        }

        return imagename;
    }
    #endregion

    #region 8201_2 함수
    //8201_2_1_3_1_2_NAME	 (UILabel)
    string Onxxx_8201_2_1_3_1_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns an empty name unless m_centerLeftBattleIconGridBuilder exists; otherwise it
        // gives the commander name for keyValue.
        resultType = ScriptNameType.StringName;
        string ChangeName = string.Empty;
        if (this.m_centerLeftBattleIconGridBuilder != null)
        {
            ChangeName = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
        }
        return ChangeName;
    }

    //8201_2_1_3_2_2_NAME	 (UILabel)
    string Onxxx_8201_2_1_3_2_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Needs m_centerRightBattleIconGridBuilder. In PVP it uses GetCMDName; otherwise it uses
        // GetConvertCMDName. IsAutoPVP is not checked here, so auto PVP takes the
        // GetConvertCMDName path.
        resultType = ScriptNameType.StringName;
        string ChangeName = string.Empty;

        if (this.m_centerRightBattleIconGridBuilder != null)
        {
            if (CSBattleObjectMgr.Instance.IsPVP())
            {
                ChangeName = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
            }
            else
            {
                ChangeName = GetConvertCMDName(keyValue);
            }
        }

        return ChangeName;
    }
    //8201_2_2_1_2_Level	 (UILabel)
    string Onxxx_8201_2_2_1_2_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Prefixes the commander level; for example, level 12 gives "Lv.12".
        resultType = ScriptNameType.StringName;
        string Level = "Lv." + CSCMDBasicInfo.Instance.GetCMDLevel(keyValue);
        return Level;
    }
    //8201_2_2_1_3_Name	 (UILabel)
    string Onxxx_8201_2_2_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // The name is always wrapped as color + name + LBL_COLOR_HEX_QUIT. The normal grade color
        // counts as no color, so normal grades get LBL_COLOR_HEX_BASE_BLACK and no outline, while
        // other grades get their own color with an Outline effect. The object must carry a
        // UILabel, as curLabel is used unchecked.
        resultType = ScriptNameType.StringName;
        StringBuilder strBuilder = new StringBuilder();
        string Name = string.Empty;
        Name = CSCMDBasicInfo.Instance.GetCMDName(keyValue);
        UILabel curLabel = cgo.GetComponent<UILabel>();

        string gradeColor = string.Empty;
        gradeColor = CSCMDBasicInfo.Instance.GetCMDGradeColor(keyValue);
        if (gradeColor == CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL)
        {
            gradeColor = string.Empty;
        }

        if (string.IsNullOrEmpty(gradeColor) == false)
        {
            strBuilder.Append(gradeColor);
            strBuilder.Append(Name);
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

            curLabel.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLACK);
            strBuilder.Append(Name);
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

            curLabel.effectStyle = UILabel.Effect.None;
        }

        return strBuilder.ToString();
    }
    //8201_2_2_1_5_Portrait	 (UITexure)
    string Onxxx_8201_2_2_1_5_Portrait(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // keyValue is mapped to a commander TID through CSPlayer, and CMD_PORTRAIT_FR is read for
        // it. The name stays empty unless both keyValue and the TID are positive.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;

        if (keyValue > 0)
        {
            long cmdTID = CSPlayer.Instance.GetCMD_TID(keyValue);

            if (cmdTID > 0)
            {
                ImgName = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", cmdTID);
            }
        }

        return ImgName;
    }
    //8201_2_2_1_6_Mos	 (UITexture)
    string Onxxx_8201_2_2_1_6_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Two lookups: TID to CMD_CUR_TMOS in CommanderTID, then that value to MOS_ICON in Mos.
        // The name stays empty unless both keyValue and the TID are positive.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;
        if (keyValue > 0)
        {
            long cmdTID = CSPlayer.Instance.GetCMD_TID(keyValue);

            if (cmdTID > 0)
            {
                long mosValue = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", cmdTID);
                ImgName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosValue);
            }
        }

        return ImgName;
    }
    //8201_2_1_4_1_Label	 (UILabel)
    string Onxxx_8201_2_1_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Formats the turn counter through the localized format CSBattle_UIManager__5, filling in
        // the current turn and the WAYPOINT_NOW_MAX total.
        resultType = ScriptNameType.StringName;
        string show = string.Empty;

        long waveAll = 0;
        CSBattleObjectMgr.Instance.m_Battledata.GetVarValue((long)BATTLEDATA.WAYPOINT_NOW_MAX, out waveAll);

        // keyValue counts turns remaining (var 14011), so the shown turn is total minus remaining plus one.
        // With 5 turns in all: keyValue 5 gives "1/5", keyValue 1 gives "5/5". A keyValue of 0
        // would give a count above the total.
        long waveCurrent = waveAll - keyValue + 1;

        show = string.Format(CSUtils.GetLocalString("CSBattle_UIManager__5"), waveCurrent, waveAll);

        return show;
    }

    //8201_4_1_1_SkillName	 (UILabel)
    string Onxxx_8201_4_1_1_SkillName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Skill banner for a positive keyValue: the name comes from Skill_Active, and the label
        // gradient depends on whether the skill is beneficial. It then runs a timed sequence.
        // After a 0.5 s delay the slider fills from 0 to 1 over 0.5 s with easeInOutQuart. On
        // completion the label waits 2.3 s and fades from 1 to 0 over 0.2 s, about 3.5 s after the
        // call in total.
        resultType = ScriptNameType.StringName;
        string skillName = string.Empty;

        if (keyValue > 0)
        {
            skillName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);

            UILabel label = cgo.GetComponent<UILabel>();

            if (label)
            {
                // Beneficial skills get a yellow top and green bottom gradient; others get an
                // orange top and yellow bottom.
                bool isBeneficial = TSingleton<CSUIManagerUtils>.Instance.IsBeneficialActiveSkill(keyValue);

                if (isBeneficial == true)
                {
                    label.gradientTop = new Color32(255, 230, 84, 255);
                    label.gradientBottom = new Color32(38, 255, 115, 255);
                }
                else
                {
                    label.gradientTop = new Color32(255, 118, 31, 255);
                    label.gradientBottom = new Color32(255, 230, 84, 255);
                }
            }

            // Cancelling tweens on both the label and the slider first lets a new skill restart
            // the sequence, instead of an earlier fade hiding the new name partway through.
            LeanTween.cancel(cgo);

            UIWidget maTESTLabel = cgo.GetComponent<UIWidget>();
            maTESTLabel.alpha = 1f;

            GameObject GongGanGameObj = GetGameObject("8201_4_2_Slider");
            // The slider GameObject is used unchecked; only the UISlider component is tested for
            // null.
            UISlider GongGanSlider = GongGanGameObj.GetComponent<UISlider>();

            LeanTween.cancel(GongGanGameObj);

            if (GongGanSlider != null)
            {
                GongGanSlider.value = 0;

                LTDescr processDescr = LeanTween.value(GongGanGameObj, (float value) =>
                {
                    GongGanSlider.value = value;

                }, 0f, 1f, 0.5f).setEase(LeanTweenType.easeInOutQuart).setDelay(0.5f);

                processDescr.setOnComplete(() =>
                {
                    LeanTween.value(cgo, 1f, 0f, 0.2f).setDelay(2.3f).setOnUpdate((float a_Value) =>
                    {
                        maTESTLabel.alpha = a_Value;
                    });
                });
            }
        }

        return skillName;
    }

    //8201_4_1_1_0_BG	 (UITexture)
    string Onxxx_8201_4_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Always the same image, whatever the key.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;

        ImgName = "UI_1976";

        return ImgName;
    }

    //8201_4_1_2_SkillName	 (UILabel)
    string Onxxx_8201_4_1_2_SkillName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Shows the local string CSBattle_UIManager__1 only for a positive keyValue while
        // CurSkillSuccessType equals NOLMAL_STANDARD; otherwise it returns an empty string.
        resultType = ScriptNameType.StringName;
        string skillName = string.Empty;

        if (keyValue > 0 && CSBattleObjectMgr.Instance.CurSkillSuccessType == (long)ERESULTFLAG.NOLMAL_STANDARD)
        {
            skillName = CSUtils.GetLocalString("CSBattle_UIManager__1");
        }

        return skillName;
    }

    //8201_2_2_2_9_SkillName
    string Onxxx_8201_2_2_2_9_SkillName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Passive skill name of commander keyValue, looked up in Skill_Passive. It is empty when
        // no commander is found, the passive ID is not positive, or the lookup gives nothing.
        resultType = ScriptNameType.StringName;

        Commander commander = CSPlayer.Instance.GetCommander(keyValue);

        string skillName = string.Empty;

        if (commander != null)
        {
            long passiveSkillID = 0;
            commander.GetData((int)COMMANDER.PassiveSkill, out passiveSkillID);

            if (passiveSkillID > 0)
            {
                skillName = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", passiveSkillID);
            }
        }

        // Turns a null lookup result into an empty string.
        if (string.IsNullOrEmpty(skillName) == true)
        {
            return string.Empty;
        }

        return skillName;
    }


    string Onxxx_8201_2_2_2_6_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // The MOS icon name for commander keyValue, left empty unless keyValue is positive.
        resultType = ScriptNameType.ImageName;
        string ImgName = string.Empty;
        if (keyValue > 0)
        {
            ImgName = CSCMDBasicInfo.Instance.GetCMDMOSIcon(keyValue);
        }
        return ImgName;
    }

    /// <summary>
    /// Same grade-color rule as the 8201_2_2_1_3 name builder: a normal grade gives black text and
    /// no outline, any other grade its own color and an outline. The object must carry a UILabel.
    /// </summary>
    string Onxxx_8201_2_2_2_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();
        string Name = string.Empty;

        Name = CSCMDBasicInfo.Instance.GetCMDName(keyValue);

        string gradeColor = string.Empty;
        gradeColor = CSCMDBasicInfo.Instance.GetCMDGradeColor(keyValue);
        if (gradeColor == CSReadOnly.LBL_COLOR_HEX_CMD_NORMAL)
        {
            gradeColor = string.Empty;
        }

        UILabel curLabel = cgo.GetComponent<UILabel>();
        if (string.IsNullOrEmpty(gradeColor) == false)
        {
            strBuilder.Append(gradeColor);
            strBuilder.Append(Name);
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

            curLabel.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_BLACK);
            strBuilder.Append(Name);
            strBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

            curLabel.effectStyle = UILabel.Effect.None;
        }

        return strBuilder.ToString();
    }
    #endregion
}
