/*
 * Runs the troop formation screen for one troop and squad. OnMsg2 picks the nation and troop ids
 * when the screen opens. UpdateGridControls rebuilds each named grid from player formation data
 * and the TroopsPosition and ValidPosition tables. Click and toggle handlers then change the squad
 * tab, repeat battles, formation mode or the battle start. The handlers share mCurSquad,
 * m_TroopsTID and the m_LeftVID/m_LeftUID maps, which use client ids 100..108 for the nine
 * formation cells and 112 and up for the commander list. Reset undoes this state, stops the named
 * coroutines and closes the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public partial class CSG10_5 : CSHUDController
{
    /// <summary>
    /// Wires drag and drop callbacks, given as method-name strings, back to this controller: the
    /// squad background and the helper items use OnDropItem, and the commander list background uses
    /// OnDropItemList, so a drop back onto the list is handled apart from a drop onto the
    /// formation.
    /// </summary>
    protected void InitEventHandler()
    {
        GameObject go = GetGameObject("g10_5_2_1_6_3_0_0_BG");
        if (go != null)
        {
            UIReuseDragDropItem ddi = go.GetComponent<UIReuseDragDropItem>();
            if (ddi)
            {
                ddi.SetTarget(this);
                ddi.SetDropFn("OnDropItem");
                ddi.SetDragStartFn("OnDragStartItem");
                ddi.SetDragDropStartFn("OnDragDropStartItem");
            }
        }

        GameObject helper = GetGameObject("g10_5_2_1_6_4_Helper");
        // The parameterless GetComponentsInChildren returns only active objects, including the
        // helper itself if it carries the component, so items that are inactive now get no
        // callbacks.
        UIReuseDragDropItem[] array = helper.GetComponentsInChildren<UIReuseDragDropItem>();
        for (int i = 0; i < array.Length; i++)
        {
            array[i].SetTarget(this);
            array[i].SetDropFn("OnDropItem");
            array[i].SetDragStartFn("OnDragStartItem");
            array[i].SetDragDropStartFn("OnDragDropStartItem");
        }

        // List
        go = GetGameObject("g10_5_5_1_1_1_0_BG");
        if (go != null)
        {
            UIReuseDragDropItem ddi = go.GetComponent<UIReuseDragDropItem>();
            if (ddi != null)
            {
                // 드랍시 핸들러
                ddi.SetTarget(this);
                ddi.SetDropFn("OnDropItemList");
                ddi.SetDragStartFn("OnDragStartItem");
                ddi.SetDragDropStartFn("OnDragDropStartItem");
            }
        }
    }

    public override void OnMsg2( string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        // Ids are chosen only on the first message after a Reset. Later messages while the screen
        // is open keep the current nation and troop.
        if (isOpen == false)
        {
            // OpenNextRaid를 위함
            if (VarKeyName == 0 && VarKeyValue == 0)
            {
                // 현재 진행 가능한 부대 아이디
                long nextTroopsTID = TSingleton<CSUtilManager>.Instance.GetOpenNextTroopsTID();
                // The nation id is read from the TPOS_NAT column of the troop's TroopsPosition
                // row.
                long nextNationTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", nextTroopsTID);
                // 어떤 이유로 인해서 최소대 아이디가 정상적으로 검색되지 않는 경우 안전 코드
                if (nextNationTID < 100)
                {
                    nextNationTID = CSReadOnly.DEF_FIRST_NATION_TID;
                }
                m_NationTID = nextNationTID;
                m_TroopsTID = nextTroopsTID;
            }
            else
            {
                // 부대선택에서 전달받은 정보
                m_NationTID = VarKeyName;
                // When a troop was chosen elsewhere, VarKeyName carries the nation id and
                // VarKeyValue the troop id.
                m_TroopsTID = VarKeyValue;
            }
        }

        // Set before the base call, so the ids above are already assigned when the base handler
        // runs.
        isOpen = true;
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// Closes the related popups, stops this screen's coroutines, slides the panels back, clears
    /// every selection, map and grid reference, and last closes this UI by its own object name.
    /// </summary>
    public override void Reset()
    {
        // 부전장수창 
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_5")) TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");       // 보내기, 용병을 선택하는 경우 (T-Mercenary Summon Interface)
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_6")) TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");       // 교체하기를 선택하는 경우 (T-Mercenary Exchange Interface)

        // 출병 가능 알림창
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_12")) TSingleton<UIPrefabManager>.Instance.UIDelete("g10_12"); // Tutorial - Unit formation entry window

        // 용병 사용하기 설명
        TSingleton<UIPrefabManager>.Instance.UIDelete("g10_15");// 용병사용하기 설명

        CloseChampionInfoWindow();

        // StopCoroutine with a string only stops runs started with the string overload, as
        // OnCheckSquadFormationStateConfirm does for the battle coroutine.
        StopCoroutine("OnClickStartBattleCoroutine");
        StopCoroutine("NotifyVPCoroutine");     // 용병 사용하기 설명 확인 코루틴
        StopCoroutine("OnUpdateOrderTimeCoroutine");// 군령 시간 갱신 코루틴

        // formationMode
        ResetFormationSetting();

        Transform trans = GetUIGameObject("g10_5_5_ChampionList");
        if (trans != null)
        {
            LeanTween.cancel(trans.gameObject);
            // A zero-duration move snaps the commander list to its hidden y of -300.
            // OnClick_g10_5_4_3_SquadBtn slides it up to 0.
            LeanTween.moveLocalY(trans.gameObject, -300f, 0);
        }

        //  game 버튼
        trans = GetUIGameObject("g10_5_4_2_InGameBtn");
        if (trans != null)
        {
            UIButton btn = trans.GetComponent<UIButton>();
            if (btn != null)
            {
                // Formation mode turns isEnabled off on this button, so it is turned back on here
                // along with the component itself.
                btn.isEnabled = true;
                btn.enabled = true;
            }
        }

        // 진형버튼
        trans = GetUIGameObject("g10_5_6_Mode");
        if (trans != null)
        {
            LeanTween.moveLocal(trans.gameObject, m_StartPos, 0);
        }

        // member 
        m_IsFormationMode = false;

        // gridbuilder
        m_ChampionGridBuilder = null;
        // Champion Toggle
        TSingleton<CSUtilManager>.Instance.ToggleOff(m_ChampionToggle);
        // Each toggle is switched off before its reference is dropped, so no toggle stays visually
        // selected on the next open.
        m_ChampionToggle = null;
        // Curr Toggle
        TSingleton<CSUtilManager>.Instance.ToggleOff(m_CurrToggle);
        m_CurrToggle = null;
        // prev toggle
        TSingleton<CSUtilManager>.Instance.ToggleOff(m_PrevToggle);
        m_PrevToggle = null;

        m_FirstVID = 0;
        m_SecondVID = 0;
        m_SelectVID = 0;
        m_LeftGridBuilder = null;

        m_ChampionGridBuilder = null;

        m_IsFormationMode = false;

        // 편성된 진형 소대번호
        mCurSquad = 0;
        mSquadType = 0;                                    // 1 : 1대대, 2 : 2대대 ...

        mDropItemList.Clear();
        mSortType = CSEnum.COMMANDER.SORT_TYPE.GRADE;
        mReverse = false;

        m_IsVPNotify = true;
        m_IsInit = false;

        m_DicLeftHelper.Clear();
        m_DicRightHelper.Clear();

        // Clearing isOpen lets the next OnMsg2 choose the nation and troop again.
        isOpen = false;

        m_NationTID = 0;
        m_TroopsTID = 0;
        l_Sprite = null;

        m_LeftVID.Clear();
        m_LeftUID.Clear();

        m_RightVID.Clear();
        m_RightUID.Clear();

        m_LeftObjects.Clear();

        m_ValidGridBuilder = null;

        trans = GetUIGameObject("g10_5_4_2_InGameBtn");
        if (trans != null)
        {
            // Restores the start button's label and enabled state. The click flag is cleared only
            // when the button exists, and it must be false before the battle cooldown coroutine
            // can start again.
            TSingleton<CSUtilManager>.Instance.SetButtonState(trans.gameObject, CSReadOnly.DEF_NAME_UI_1601, true);
            m_IsClickInGameBtn = false;
        }

        SetStarRank(0);

        TSingleton<UIPrefabManager>.Instance.UIDelete("g10_19");
        TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);
    }

 
    /// <summary>
    /// Makes each occupied valid-position slot blink. The tween runs val from 0 to 1.4 over 2
    /// seconds and repeats forever, and a slot counts as on when val is above 0.7, which is about
    /// the second half of each cycle. A locked slot is shown in the second half. A helper slot is
    /// shown in the second half if protected, else in the first half, so the two kinds blink in
    /// opposite phase (at val 0.35 a protected helper is hidden and an unprotected one shown).
    /// </summary>
    void OnPlay_VPAct()
    {
        if (m_ValidGridBuilder != null)
        {
            // The loop index is used both as the grid child index and as the slot number passed to
            // the nation queries.
            for (int slot = 0; slot < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; slot++)
            {
                GameObject obj = m_ValidGridBuilder.GetChild(slot);

                if (obj != null)
                {
                    // Any earlier tween is cancelled first so repeated calls do not stack blinking
                    // tweens on the same object.
                    LeanTween.cancel(obj);
                    obj.transform.localScale = Vector3.one;

                    // 해당 슬롯에 데이터가 있는 경우
                    if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(mCurSquad, slot) == true)
                    {
                        if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(m_TroopsTID, slot) == true)
                        {
                            LeanTween.value(obj, 0, 1.4f, 2f).setRepeat(-1).setOnUpdate(
                            (float val) =>
                            {
                                bool active = (val > 0.7f);
                                if (obj.activeSelf != active)
                                {
                                    obj.SetActive(active);
                                }
                            });
                        }
                        else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_HelperCommander(m_TroopsTID, slot) == true)
                        {
                            bool isProtect = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_ProtectCommander(m_TroopsTID, slot);

                            LeanTween.value(obj, 0, 1.4f, 2f).setRepeat(-1).setOnUpdate(
                            (float val) =>
                            {
                                bool active = false;
                                if (isProtect == true)
                                {
                                    active = (val > 0.7f) ? true : false;
                                }
                                else
                                {
                                    active = (val > 0.7f) ? false : true;
                                }

                                if (obj.activeSelf != active)
                                {
                                    obj.SetActive(active);
                                }
                            });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops the blinking and makes every slot object active at normal scale again. An occupied
    /// slot that holds a general commander is then hidden by scale zero rather than by
    /// deactivation.
    /// </summary>
    void OnStop_VPAct()
    {
        if (m_ValidGridBuilder != null)
        {
            GameObject obj = null;

            for (int slot = 0; slot < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; slot++)
            {
                obj = m_ValidGridBuilder.GetChild(slot);

                if (obj != null)
                {
                    LeanTween.cancel(obj);
                    obj.transform.localScale = Vector3.one;
                    obj.SetActive(true);

                    // 해당 슬롯에 데이터가 있는 경우
                    if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(mCurSquad, slot) == true)
                    {
                        if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_GeneralCommander(m_TroopsTID, slot) == true)
                        {
                            obj.transform.localScale = Vector3.zero;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the helper-use popup only when some occupied slot is locked or has a helper, and
    /// closes it otherwise.
    /// </summary>
    void OnNotifyVP()
    {
        if (IsExistVP() == true)
        {
            UIManager2 manager2 = TSingleton<UIPrefabManager>.Instance.UIOpen("g10_15", true);
        }
        else
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("g10_15");
        }
    }

    /// <summary>
    /// Shows the helper-use popup for three seconds and then deletes it. Reset stops this coroutine
    /// by name.
    /// </summary>
    IEnumerator NotifyVPCoroutine()
    {
        // 용병 사용하기 설명 팝업 생성
        TSingleton<UIPrefabManager>.Instance.UIOpen("g10_15", true);

        yield return new WaitForSeconds(3f);

        TSingleton<UIPrefabManager>.Instance.UIDelete("g10_15");
    }

    /// <summary>
    /// Returns true if any occupied slot in the valid-position grid is locked or holds a helper
    /// commander. It returns false when that grid has not been built yet. The loop does not stop at
    /// the first match, but the result is the same.
    /// </summary>
    bool IsExistVP()
    {
        bool result = false;

        if (m_ValidGridBuilder != null)
        {
            for (int slot = 0; slot < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; slot++)
            {
                GameObject obj = m_ValidGridBuilder.GetChild(slot);

                if (obj != null)
                {
                    // 해당 슬롯에 데이터가 있는 경우
                    if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistSquadFormation(mCurSquad, slot) == true)
                    {
                        if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(m_TroopsTID, slot) == true)    // 잠겨있는 경우
                        {
                            result = true;
                        }
                        else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_HelperCommander(m_TroopsTID, slot) == true)   // 대신싸워줄 용병이 있는 경우
                        {
                            result = true;
                        }
                    }
                }
            }
        }

        return result;
    }

    public long CurSquad { get { return mCurSquad; } }

    /// <summary>
    /// Fills whichever grid is being rebuilt, chosen by the UI object's name. The base update runs
    /// first.
    /// </summary>
    public override void UpdateGridControls( GameObject uigo, NGUIGridBuilder gridBuilder, long keyValue)
    {
        base.UpdateGridControls(uigo, gridBuilder, keyValue);

        if (uigo.name == "g10_5_2_1_6_3_Squad")							// 장수
        {
            // Cleared first because the loop below uses Add, which throws on a key left over from
            // the last build.
            m_LeftVID.Clear();
            m_LeftUID.Clear();
            m_LeftObjects.Clear();

            // 진영 편성 데이터 모드인 경우
            FormationPos pFpos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
            if (pFpos != null)
            {
                gridBuilder.InitDataWithoutDelete(this);

                // Cell i gets client id 100+i and view id i+1, and its uid is the commander at
                // formation position i; for example, cell 0 is client 100, view 1.
                for (int i = 0; i < 9; ++i)
                {
                    long viewid = i + 1;
                    long clientid = i + 100;

                    long uid = pFpos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));

                    m_LeftVID.Add(clientid, viewid);
                    m_LeftUID.Add(clientid, uid);

                    SortingData2 opt = new SortingData2();
                    opt.KeyValue = clientid;
                    opt.par1 = uid;
                    opt.par2 = viewid;
                    gridBuilder.AddData(i, opt);
                }

                gridBuilder.AddMakeTable(this, false);

                m_LeftGridBuilder = gridBuilder;

                // 생성된 게임 오브젝트 리스트 보관함
                for (int pos = 0; pos < 9; ++pos)
                {
                    long clientid = pos + 100;
                    GameObject childObj = gridBuilder.GetChildByKeyValue(clientid);
                    m_LeftObjects.Add(clientid, childObj);
                }

                // Left 용병 
                UpdateLeftHelper();

                UpdateLeftPower();
            }
        }
        else if (uigo.name == "g10_5_2_1_6_5_Party")                    // 유효 진형
        {
            // Valid-position grid: row i carries the i-th valid position id in par1. If the troop
            // has no valid-position entry, the list is empty and no rows are added.
            m_ValidGridBuilder = gridBuilder;
            m_ValidGridBuilder.InitDataWithoutDelete(this);


            List<long> list = GetValidTIDList(m_TroopsTID);
            for (int i = 0; i < list.Count; ++i)
            {
                SortingData2 opt = new SortingData2();
                opt.KeyValue = i;
                opt.par1 = list[i];
                gridBuilder.AddData(i, opt);
            }

            gridBuilder.AddMakeTable(this, false);

            m_LeftGridBuilder = gridBuilder;

            // Runs after the table is built and m_ValidGridBuilder is set, so OnPlay_VPAct can
            // reach the slot objects through GetChild.
            OnPlay_VPAct();
        }
        else if (uigo.name == "g10_5_2_2_6_3_Squad")                    // 진형에 배치된 오른쪽 장수
        {
            // Enemy-side grid: cell i reads its uid from column TPOS_CORD_(i+1) of the troop's
            // row; for example, i=2 reads TPOS_CORD_3. The rows carry only the client id, and the
            // uid and view id are kept in m_RightUID and m_RightVID.
            m_RightVID.Clear();
            m_RightUID.Clear();

            gridBuilder.InitDataWithoutDelete(this);

            for (int i = 0; i < 9; ++i)
            {
                long viewid = i + 1;
                string pos = "TPOS_CORD_" + viewid.ToString();
                long fixed_viewid = viewid;
                long clientid = i + 100;

                long uid = CSVDataParser.Instance.GetIntData("TroopsPosition", pos, m_TroopsTID);

                m_RightVID.Add(clientid, fixed_viewid);
                m_RightUID.Add(clientid, uid);

                SortingData2 opt = new SortingData2();
                opt.KeyValue = clientid;
                gridBuilder.AddData(i, opt);
            }

            gridBuilder.AddMakeTable(this, false);

            // Right 용병 
            UpdateRightHelper();
        }
        else if (uigo.name == "g10_5_5_1_1_Grid")						// 장수목록 그리드
        {
            if (gridBuilder != null)
            {
                if (gridBuilder != null)
                {                   
                    gridBuilder.InitDataWithoutDelete(this);
                }

                // The grid builder from a previous build is reset too before it is replaced by the
                // one passed in.
                if (m_ChampionGridBuilder != null)
                {
                    m_ChampionGridBuilder.InitDataWithoutDelete(this);
                }

                m_ChampionGridBuilder = gridBuilder;

                // count 
                List<long> clist = GetCommanderList();
                // With an empty commander list, AddMakeTable is not called for this grid.
                if (clist.Count > 0)
                {
                    for (int i = 0; i < clist.Count; ++i)
                    {
                        // Commander client ids start at 112, so they share m_LeftVID/m_LeftUID
                        // with the formation cells (100..108) without clashing. The indexer is
                        // used instead of Add, so a rebuild overwrites the old entries.
                        long clientid = 112 + i;

                        // 일반장수 UID 
                        long uid = clist[i];

                        // 결과 우측 편성된 유닛 표시, 아닌 경우 -1
                        long viewid = -1;

                        // 기본으로 편성 자리 오픈
                        m_LeftVID[clientid] = viewid;
                        m_LeftUID[clientid] = uid;

                        FormationPos pFpos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
                        // Nine positions are scanned here, matching the left grid. The loop is
                        // skipped when there is no formation data.
                        for (int pos = 0; pFpos != null && pos < 9; ++pos)
                        {
                            long compvalue = pFpos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(pos));

                            // 편성되어 있는 소대의 TID가 되면
                            if (compvalue == uid)
                            {
                                m_LeftVID[clientid] = pos + 1;
                                break;
                            }
                        }

                        SortingData2 opt = new SortingData2();
                        opt.KeyValue = clientid;
                        opt.par1 = uid;
                        m_ChampionGridBuilder.AddData(i, opt);
                    }

                    m_ChampionGridBuilder.AddMakeTable(this, false);
                }
            }
        }
        else if (uigo.name == "g10_5_4_8_2_0_Grid")						// 정렬의 Grid
        {
            // Sort grid: rows 0 and 1 are fixed entries with VarName 1 and 2, then one row per
            // drop item at grid position i+2. Three drop items give five rows in all.
            gridBuilder.InitDataWithoutDelete(this);

            mDropItemList.Clear();
            mDropItemList = GetDropItemList();

            SortingData2 data = new SortingData2();
            data.KeyValue = 1;
            data.VarName = 1;
            gridBuilder.AddData(0, data);

            data = new SortingData2();
            data.KeyValue = 1;
            data.VarName = 2;
            gridBuilder.AddData(1, data);

            // 등급별 정렬 기능
            for (int i = 0; i < mDropItemList.Count; ++i)
            {
                data = new SortingData2();
                data.KeyValue = i;
                gridBuilder.AddData(i + 2, data);
            }

            gridBuilder.AddMakeTable(this, false);

            UIScrollView scrollView = uigo.GetComponentInParent<UIScrollView>();
            if (scrollView != null)
            {
                // The scroll view is reset after the rows are rebuilt, so the list starts from its
                // first position.
                scrollView.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Looks up the troop's ValidPosition id and reads columns VP_MAIN_POS1 up to the formation
    /// slot count. It returns an empty list if either id is not positive. Each column value is
    /// added as read, even when it is zero.
    /// </summary>
    List<long> GetValidTIDList(long a_TroopsTID)
    {
        List<long> list = new List<long>();

        if (a_TroopsTID > 0)
        {
            long validTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);
            if (validTID > 0)
            {
                string key = "VP_MAIN_POS";
                for (int i = 0; i < CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; ++i)
                {
                    long index = CSVDataParser.Instance.GetCSVIntData("ValidPosition", key + (i + 1), validTID);
                    list.Add(index);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Reads the same columns as GetValidTIDList but continues through the reinforcement slots as
    /// well; for example, 9 formation and 3 reinforcement slots would read VP_MAIN_POS1 through
    /// VP_MAIN_POS12.
    /// </summary>
    List<long> GetAllValidTIDList(long a_TroopsTID)
    {
        List<long> list = new List<long>();

        if (a_TroopsTID > 0)
        {
            long validTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", a_TroopsTID);

            if (validTID > 0)
            {
                int maxCount = (int)(CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + CSReadOnly.DEF_SQUAD_REINFORCE_COUNT_MAX);
                string key = "VP_MAIN_POS";
                for (int i = 0; i < maxCount; ++i)
                {
                    long index = CSVDataParser.Instance.GetCSVIntData("ValidPosition", key + (i + 1), validTID);
                    list.Add(index);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// After the base handling, the toggle group is synced to the toggle that raised the event,
    /// whatever its value.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

        if (a_go != null)
        {
            UIToggle toggle = a_go.GetComponent<UIToggle>();

            if (toggle != null)
            {
                SetToggleGroupState(toggle);
            }
        }
    }

    void OnHelperToggle(int a_Param, GameObject a_go)
    {
        if (a_go != null)
        {
            UIToggle toggle = a_go.GetComponent<UIToggle>();

            if (toggle != null)
            {
                // value가 참이런 경우에만.
                if (toggle.value == true)
                {
                    SetToggleGroupState(toggle);
                }
            }
        }
    }

    void OnChangeTabs(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();

            if (toggle != null)
            {
                // value가 참이런 경우에만.
                if (toggle.value == true)
                {
                    Debug.Log("탭 전환 " + a_Param);

                    // Tab 전환
                    long searchSquad = mSquadType + a_Param;
                    mCurSquad = searchSquad;

                    // 강제로 전환시킴
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(searchSquad);

                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_2_1_6_3_Squad", 0);
                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_5_1_1_Grid", 0);
                    TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_5", "g10_5_2_1_6_5_Party", 0);

                    // 포메이션 inter
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_5", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g10_5_2_1_4_3_2_Count");

                    // 출병 포메이션 UI 갱신
                    UpdateFormationUI();

                    CloseChampionInfoWindow();

                }
            }
        }
    }

    /// <summary>
    /// Stores the repeat flag. When it is on, the number of repeats is the player's current order
    /// points divided by the troop's TPOS_NEED_ORDER, using integer division, so 25 points at 6 per
    /// battle allows 4 repeats. When it is off, both counts are set to zero.
    /// </summary>
    void OnChangeRepeatToggle(int a_Param, GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();

            if (toggle != null)
            {
                CSBattleObjectMgr.Instance.IsRepeat = toggle.value;
                if (toggle.value == true)           // ON
                {
                    long needOrder = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", m_TroopsTID);
                    long currOrder = CSPlayer.Instance.GetMyOrder();
                    long maxOrder = currOrder / needOrder;
                    CSBattleObjectMgr.Instance.RepeatRemain = maxOrder;
                    CSBattleObjectMgr.Instance.MaxRepeat = maxOrder;
                }
                else                                // OFF
                {
                    CSBattleObjectMgr.Instance.RepeatRemain = 0;
                    CSBattleObjectMgr.Instance.MaxRepeat = 0;
                }
            }
        }
    }

    /// <summary>
    /// Sets the repeat toggle to match whether any repeats remain, without calling
    /// OnChangeRepeatToggle's logic.
    /// </summary>
    public void OnUpdateCheckRepeat()
    {
        GameObject toggle = GetGameObject("g10_5_4_7_0_RepeatToggle");

        if (toggle != null)
        {
            if (CSBattleObjectMgr.Instance.RepeatRemain > 0)
            {
                TSingleton<CSUtilManager>.Instance.ToggleOn(toggle, 0, 0);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.ToggleOff(toggle, 0, 0);
            }
        }
    }

    /// <summary>
    /// Stores the squad type and the current squad, then selects one of three tab toggles from the
    /// squad id's last digit; for example, 32 selects the second tab. Any other last digit leaves
    /// the toggles unchanged.
    /// </summary>
    public void InitCurrentSquadTab(long type)
    {
        long currSquad = CSPlayer.Instance.GetPlayerNation().GetCurrentSquadTID(type);
        long currIndex = currSquad % 10;

        // Redefine
        mSquadType = type;
        mCurSquad = currSquad;

        Transform trans0 = GetUIGameObject("g10_5_4_4_FirstBtn");
        Transform trans1 = GetUIGameObject("g10_5_4_5_SecondBtn");
        Transform trans2 = GetUIGameObject("g10_5_4_6_ThirdBtn");

        UIToggle toggle0 = null;
        UIToggle toggle1 = null;
        UIToggle toggle2 = null;

        if (trans0 != null) toggle0 = trans0.GetComponent<UIToggle>();
        if (trans1 != null) toggle1 = trans1.GetComponent<UIToggle>();
        if (trans2 != null) toggle2 = trans2.GetComponent<UIToggle>();

        if (currIndex == 1)
        {
            toggle0.value = true;
            toggle1.value = false;
            toggle2.value = false;
        }
        else if (currIndex == 2)
        {
            toggle0.value = false;
            toggle1.value = true;
            toggle2.value = false;
        }
        else if (currIndex == 3)
        {
            toggle0.value = false;
            toggle1.value = false;
            toggle2.value = true;
        }
    }

    void UpdateTypeText()
    {
        // 사이드 대대 이름표시
        Transform type = GetUIGameObject("g10_5_2_1_6_7_0_Label");
        if (type != null)
        {
            UILabel label = type.GetComponent<UILabel>();
            if (label != null)
            {
                // The label shows the group name for mSquadType, so it is only correct after
                // InitCurrentSquadTab has set the type.
                label.text = TSingleton<CSUIManagerUtils>.Instance.GetSquadGroupName(mSquadType);
            }
        }
    }

    void OnClick_g10_5_1_1_BackBtn()
    {
        OnExitUI();
    }

    void OnClick_g10_5_2_1_6_4_3_1_ChangeBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("8082_1_FormationUI", true);
        // Opens the formation UI and fills its grid using the current squad id as the key.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("8082_1_FormationUI", "8082_1_2_1_0_Grid", mCurSquad);
    }

    void OnClick_g10_5_1_2_4_ChatBtn()
    {
        CSChatManager.Instance.Set_Active_ChatUI(true);
    }

    void OnClick_g10_5_1_2_5_PlusBtn()
    {
        MsgSystem2.Instance.OnMessage("SYS_NOT_YET");
    }

    void OnClick_g10_5_4_1_2_AdviceBtn()
    {
        // The advice window receives the troop id both when it opens and as the key for its grid.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g10_16", 0, m_TroopsTID, false);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g10_16", "g10_16_2_1_1_Grid", m_TroopsTID);
    }

    /// <summary>
    /// Checks are made in order: a startable formation with at least one unit placed on the
    /// enemy-side count, then enough order points, then positive nation and troop ids, then the
    /// shared squad check for battles. Only if all pass does the battle start. If an id is zero,
    /// nothing happens and no message is shown.
    /// </summary>
    void OnClick_g10_5_4_2_InGameBtn()
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("OnClick_g10_5_4_2_InGameBtn  == " + m_NationTID + " : " + m_TroopsTID);
        }

        // 전투 시작
        if (IsBattleStartState() == false || GetFormationCountRight() <= 0)
        {
            // 1명도 편성이 되어 있지 않을 때
            MsgSystem2.Instance.OnMessage("SYS_FORMATION_MINIMUM");
        }
        else
        {
            long needOrder = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", m_TroopsTID);
            long currOrder = CSPlayer.Instance.GetMyOrder();
            if (currOrder < needOrder)
            {
                MsgSystem2.Instance.OnMessage("SYS_LACK_MILITARY");
            }
            else if (m_NationTID > 0 && m_TroopsTID > 0)
            {
                if (TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationState((long)CSEnum.STATISTICS_TYPE.BATTLE, m_TroopsTID) == true)
                {
                    OnCheckSquadFormationStateConfirm();
                }
            }
        }
    }

    /// <summary>
    /// Collects the formation positions that hold a positive uid (the loop variable named uid
    /// actually holds the position index), then discounts locked positions and positions with a
    /// protect commander. With 3 filled, 1 locked and 1 protected, 1 remains and the result is
    /// true.
    /// </summary>
    bool IsBattleStartState()
    {
        bool result = false;

        List<long> fin_pos_cmd = new List<long>();
        FormationPos pFpos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(mCurSquad);
        if (pFpos != null)
        {
            long MAX = CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX;
            for (int i = 0; i < MAX; ++i)
            {
                long compvalue = pFpos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                if (compvalue > 0)
                {
                    fin_pos_cmd.Add(i);
                }
            }
        }

        if (fin_pos_cmd.Count > 0)
        {
            long formationCount = fin_pos_cmd.Count;

            foreach (long uid in fin_pos_cmd)
            {
                // 잠김 상태
                if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsVP_LockSlotState(m_TroopsTID, uid) == true)
                {
                    formationCount--;
                }
                // 보호대?
                else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsExistVP_ProtectCommander(m_TroopsTID, uid) == true)
                {
                    formationCount--;
                }
            }

            if (formationCount > 0)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Starts the scenario battle, closes the commander popups and moves the camera. The cooldown
    /// coroutine is started by name so that Reset can stop it, and only when it is not already
    /// running.
    /// </summary>
    public void OnCheckSquadFormationStateConfirm()
    {
        CSBattleObjectMgr.Instance.GoToWarOnScenario(m_NationTID, m_TroopsTID, 0);
        CloseChampionInfoWindow();
        // 카메라 위치 이동처리
        BattleViewForDesign.Instance.Init_CameraForBattleStartPosition();
        if (m_IsClickInGameBtn == false)
        {
            StopCoroutine("OnClickStartBattleCoroutine");
            StartCoroutine("OnClickStartBattleCoroutine");
        }
    }

    /// <summary>
    /// Disables the start button for five seconds. m_IsClickInGameBtn stays true for that time,
    /// which keeps OnCheckSquadFormationStateConfirm from starting a second run.
    /// </summary>
    IEnumerator OnClickStartBattleCoroutine()
    {
        m_IsClickInGameBtn = true;

        float delayTime = 5f;

        Transform trans = GetUIGameObject("g10_5_4_2_InGameBtn");
        if (trans != null)
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(trans.gameObject, false);

            yield return new WaitForSeconds(delayTime);

            TSingleton<CSUtilManager>.Instance.SetButtonState(trans.gameObject, true);

            m_IsClickInGameBtn = false;
        }
    }

    void CloseChampionInfoWindow()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6")) TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");       // 교체하기를 선택하는 경우 (T-Mercenary Exchange Interface)
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5")) TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");       // 보내기, 용병을 선택하는 경우 (T-Mercenary Summon Interface)
    }

    /// <summary>
    /// Enters formation mode only once: it resets the formation and slides the commander list up
    /// over 0.3 seconds. Input is blocked during the slide, and m_IsFormationMode becomes true only
    /// when the slide completes. The start button stays disabled until Reset enables it again.
    /// </summary>
    void OnClick_g10_5_4_3_SquadBtn()           // 포메이션 모드
    {
        if (m_IsFormationMode == false)
        {
            CloseChampionInfoWindow();

            ResetFormationSetting();        // 초기화

            Transform trans = GetUIGameObject("g10_5_5_ChampionList");
            if (trans != null)
            {
                UIScrollView scrollView = trans.GetComponentInChildren<UIScrollView>();
                if (scrollView)
                {
                    scrollView.ResetPosition();
                }

                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

                LeanTween.cancel(trans.gameObject);
                LeanTween.moveLocalY(trans.gameObject, 0f, 0.3f)
                    .setOnComplete(() =>
                    {
                        m_IsFormationMode = true;
                        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                    });
            }


            //  game 버튼
            trans = GetUIGameObject("g10_5_4_2_InGameBtn");
            if (trans != null)
            {
                UIButton btn = trans.GetComponent<UIButton>();
                if (btn != null)
                {
                    btn.isEnabled = false;
                }
            }

            OnOpenFormationMode();
        }
    }

    void OnClick_g10_5_4_4_ConstellationBtn()
    {
        // The constellation window is always opened with id 10, and its grid is filled with the
        // same key.
        long constid = 10;
        if (constid > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("g10_10", 0, constid, false);
            TSingleton<UIPrefabManager>.Instance.UpdateGrid("g10_10", "g10_10_1_2_1_1_Grid", constid);
        }
    }

    void OnClick_g10_5_4_5_PurposeBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g10_11", 0, m_TroopsTID, false);
    }

    void OnClick_g10_5_5_2_SortBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g10_14", true);
    }

    void OnClick_SortReverseBtn()
    {
        // Flips the current sort direction and applies it through SetReverseSort.
        SetReverseSort(!mReverse);
    }
}
