/*
 * Lists the player's equipable items for one equipment slot in a grid, ranked by how their base
 * ability compares with the item already equipped in that slot on the commander selected in the
 * "g3_10" manager. InitUI stores the slot; OnOpenUI or OnRefreshUI then recompute m_DicItemStat
 * and ask the prefab manager to update the grid, which reaches UpdateGridControls, where the
 * builder is kept and filled with the sorted UIDs under index keys. The per-cell handlers
 * registered in InitUIManager map a cell's key back to its UID through GetSortData_Par1 and return
 * image or string names, or toggle child objects themselves. Clicking a cell runs SelectItem,
 * which moves the highlight and opens "g3_15" with the slot and UID, with m_SelectUID as the
 * shared selection state. While open, the right-top part of "g3_1" is disabled, and OnDestroy
 * enables it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG3_13 : UIManager2
{
    /// <summary>
    /// Builder passed in by UpdateGridControls; it is null before the first grid build and after
    /// UI_RELEASE. The cell handlers test it for null, while SelectItem and OnRefreshUI use it
    /// directly and so expect a grid to have been built.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder;
    /// <summary>
    /// Equipment slot given to InitUI; it selects the item list, the diff values and the "g3_15"
    /// call, so it has to be set before OnOpenUI.
    /// </summary>
    private long m_ItemSlot;
    /// <summary>
    /// UID of the highlighted cell. OnResetSelectUI sets it to DEF_INIT_VALUE, and SelectItem
    /// compares against that value to tell whether an earlier highlight has to be cleared.
    /// </summary>
    private long m_SelectUID = CSReadOnly.DEF_BASE_VALUE;
    /// <summary>
    /// Item UID to ability difference against the equipped item, filled by MakeItemDiffValue; it
    /// drives the sort order, the arrow visibility and the diff text.
    /// </summary>
    private Dictionary<long, float> m_DicItemStat = new Dictionary<long, float>();

    protected override void OnDestroy()
    {
        // Undoes the OnUpdateEnableOpenUI(false) issued by OnOpenUI and OnRefreshUI.
        OnUpdateEnableOpenUI(true);

        Release();
    }

    protected override void InitUIManager()
    {
        // Each handler is registered by control name and reads a_KeyValue as the index key that
        // UpdateGridControls passed to AddData.
        SpecialControlHandler.Add("g3_13_2_2_1_1_1_0_1_0_BG_Rarity", Onxxx_g3_13_2_2_1_1_1_0_1_0_BG_Rarity);
        SpecialControlHandler.Add("g3_13_2_2_1_1_1_0_1_1_Icon", Onxxx_g3_13_2_2_1_1_1_0_1_1_Icon);
        SpecialControlHandler.Add("g3_13_2_2_1_1_1_0_2_Enchant", Onxxx_g3_13_2_2_1_1_1_0_2_Enchant);
        SpecialControlHandler.Add("g3_13_2_2_1_1_1_0_3_Grade", Onxxx_g3_13_2_2_1_1_1_0_3_Grade);
        SpecialControlHandler.Add("g3_13_2_2_1_1_1_0_5_Arrow", Onxxx_g3_13_2_2_1_1_1_0_5_Arrow);
        SpecialControlHandler.Add("g3_13_2_2_1_1_1_0_6_StatDiff", Onxxx_g3_13_2_2_1_1_1_0_6_StatDiff);
        SpecialControlHandler.Add("g3_13_2_2_5_Label", Onxxx_g3_13_2_2_5_Label);

        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // On release the grid contents are destroyed and the reference dropped before base
        // handling, so later handlers see a null builder and return empty results.
        if (a_MessageID == UIMessage.UI_RELEASE &&
            m_GridBuilder != null)
        {
            m_GridBuilder.ClearAndDestroy(this);
            m_GridBuilder = null;
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if (a_GO != null)
        {
            UIToggle InputToggle = a_GO.GetComponent<UIToggle>();
            if (InputToggle != null &&
                InputToggle.value == true)
            {
                long ContentsKeyValue = a_GO.GetComponent<UIContents>().GetKeyValue();

            }
        }
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        // Only the item grid is handled here; other grids fall through to the base behaviour.
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if (a_GO.name == "g3_13_2_2_1_1_Grid" &&
            a_GridBuilder != null)
        {
            // Data is cleared on the previously kept builder and on the incoming one, without
            // deleting objects, so neither keeps stale key-to-UID rows.
            if (m_GridBuilder != null)
            {
                m_GridBuilder.InitDataWithoutDelete(this);
            }

            a_GridBuilder.InitDataWithoutDelete(this);
            m_GridBuilder = a_GridBuilder;

            List<long> Ranking = GetSortedItemUIDList();

            // Row i gets key i and par1 = UID; for a ranking of [501, 307], key 0 maps to 501 and
            // key 1 to 307, which is the mapping every handler reads back.
            for (int i = 0; i < Ranking.Count; i++)
            {
                LanvoTra.SortingData2 Data = new LanvoTra.SortingData2();
                Data.KeyValue = i;
                Data.par1 = Ranking[i];

                m_GridBuilder.AddData(i, Data);
            }

            m_GridBuilder.AddMakeTable(this, false);
        }
    }

    protected void InitButtonHandler()
    {
        // Clicks on a cell's background come back with that cell's GameObject, so its key can be
        // read.
        EventButtonAdder_ParamGameObject("g3_13_2_2_1_1_1_0_BG", "OnClick_g3_13_2_2_1_1_1_0_BG");
    }

    void OnClick_g3_13_2_2_1_1_1_0_BG(GameObject a_GO)
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long keyValue = contents.GetKeyValue();
            // The key is converted to the UID stored for that row; this needs m_GridBuilder to be
            // set.
            long itemUID = m_GridBuilder.GetSortData_Par1((int)keyValue);

            SelectItem(itemUID);
        }
    }

    public void SelectItem(long itemUID)
    {
        // Non-positive UIDs and a repeated click on the current item are ignored, so "g3_10" is
        // not refreshed and "g3_15" is not reopened for nothing.
        if (itemUID <= 0)
        {
            return;
        }

        if (m_SelectUID == itemUID)
        {
            return;
        }

        // Without a "g3_14" manager, "g3_10" is refreshed as a whole; otherwise only its grid is
        // updated by key value.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_14") == false)
        {
            UIManager2 g3_10_Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_10");
            if (g3_10_Manager != null)
            {
                ((CSG3_10)g3_10_Manager).OnUpdateUI();
            }
        }
        else
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_10", "g3_10_1_2_2_1_Grid", 0);
        }

        // After a reset there is no earlier highlight, so only the new cell is lit; in the other
        // branch the old cell is unlit first, and a null lookup is skipped.
        if (m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
        {
            GameObject FGSelectFrontGO = m_GridBuilder.GetChild_Par1(itemUID);
            if (FGSelectFrontGO != null)
            {
                OnUpdateCommanderUI_FG(FGSelectFrontGO, true);
            }

            // "g3_15" is opened with the slot and the chosen UID, and its list is updated right
            // away.
            CSG3_15 _g3_15_manager = (CSG3_15)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_15", m_ItemSlot, itemUID, false);
            _g3_15_manager.UpdateList();
        }
        else
        {
            GameObject OldFGSelectFrontGO = m_GridBuilder.GetChild_Par1(m_SelectUID);
            if (OldFGSelectFrontGO != null)
            {
                OnUpdateCommanderUI_FG(OldFGSelectFrontGO, false);
            }

            GameObject NewFGSelectFrontGO = m_GridBuilder.GetChild_Par1(itemUID);
            if (NewFGSelectFrontGO != null)
            {
                OnUpdateCommanderUI_FG(NewFGSelectFrontGO, true);
            }

            CSG3_15 _g3_15_manager = (CSG3_15)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_15", m_ItemSlot, itemUID, false);
            _g3_15_manager.UpdateList();
        }

        // Stored only after the swap, because the else branch needs the previous UID to find the
        // old cell.
        m_SelectUID = itemUID;
    }

    /// <summary>
    /// Scrolls the grid so the given item comes into view. It stops early when anything it needs is
    /// missing or the cell is already visible, and otherwise resets the scroll view and sets the
    /// vertical scrollbar from the item's grid position.
    /// </summary>
    public void OnUpdateScroll(long itemUID)
    {
        if(m_GridBuilder == null)
        {
            return;
        }

        if (itemUID <= 0)
        {
            return;
        }

        GameObject go = m_GridBuilder.GetChild_Par1(itemUID);
        if (go == null)
        {
            return;
        }

        UIWidget widget = go.GetComponentInChildren<UIWidget>();
        if (widget == null)
        {
            return;
        }

        UIPanel panel = m_GridBuilder.GetComponentInParent<UIPanel>();
        if (panel == null)
        {
            return;
        }

        if (panel.IsVisible(widget))
        {
            return;
        }

        UIScrollView scrollView = m_GridBuilder.GetComponentInParent<UIScrollView>();
        if (scrollView == null)
        {
            return;
        }

        scrollView.ResetPosition();

        // If no key matches, index 0 is kept and the first cell's position is used.
        int itemIndex = 0;
        List<long> keyList = m_GridBuilder.GetKeyList();
        int builderLength = m_GridBuilder.GetChildCount();
        // The loop runs to the child count and indexes keyList, so it expects at least that many
        // keys.
        for(int i = 0; i < builderLength; ++i)
        {
            long tempItemUID = m_GridBuilder.GetSortData_Par1((int)keyList[i]);
            if(tempItemUID == itemUID)
            {
                itemIndex = (int)keyList[i];
                break;
            }
        }

        int keyValueX;
        int keyValueY;
        // Only the X result is used to place the scrollbar.
        m_GridBuilder.IndexToPoint(itemIndex, out keyValueX, out keyValueY);

        // Integer division with a nonzero ColumnLimit. With 20 children and ColumnLimit 4, colNum
        // is 5, above 3, so scrollHeight = X / 4, and X = 2 gives 0.5. For colNum 2 or 3, or 1 or
        // less, it stays 0.0, the start of the bar.
        int colNum = builderLength / m_GridBuilder.ColumnLimit;
        float scrollHeight = 0.0f;
        if(colNum > 1)
        {
            if(colNum > 3)
            {
                scrollHeight = (float)keyValueX / (colNum - 1);
            }
            else
            {
                scrollHeight = 0.0f;
            }
        }

        //앞의 UI 연출 끝나고 움직이기 위해 딜레이 추가함
        LeanTween.delayedCall(gameObject, 0.1f, () =>
        {
            // Unity's null check on the object is used because the scroll view can be destroyed
            // during the delay.
            if (scrollView)
            {
                scrollView.verticalScrollBar.value = scrollHeight;
                scrollView.verticalScrollBar.ForceUpdate();
            }
            return;
        });
    }

    string Onxxx_g3_13_2_2_1_1_1_0_1_0_BG_Rarity(GameObject a_GO,
                                                 long a_KeyName,
                                                 long a_KeyValue,
                                                 out ScriptNameType a_ResultType,
                                                 List<long> a_Par)
    {
        // Returns an image name, left empty when there is no builder or no positive UID for the
        // row.
        a_ResultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if(m_GridBuilder != null)
        {
            long itemUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (itemUID > 0)
            {
                strResult = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(itemUID);
            }
        }

        return strResult;
    }

    string Onxxx_g3_13_2_2_1_1_1_0_1_1_Icon(GameObject a_GO,
                                            long a_KeyName,
                                            long a_KeyValue,
                                            out ScriptNameType a_ResultType,
                                            List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (m_GridBuilder != null)
        {
            long itemUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (itemUID > 0)
            {
                strResult = CSItemBasicInfo.Instance.GetItemIconName(itemUID);
            }
        }

        return strResult;
    }

    string Onxxx_g3_13_2_2_1_1_1_0_2_Enchant(GameObject a_GO,
                                             long a_KeyName,
                                             long a_KeyValue,
                                             out ScriptNameType a_ResultType,
                                             List<long> a_Par)
    {
        // Text is "+N" only for a level above 0, so level 3 gives "+3" and level 0 gives an empty
        // label.
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (m_GridBuilder != null)
        {
            long itemUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (itemUID > 0)
            {
                long curEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUID);
                if(curEnchantLV > 0)
                {
                    strResult = "+" + curEnchantLV;
                }
            }
        }

        return strResult;
    }

    string Onxxx_g3_13_2_2_1_1_1_0_3_Grade(GameObject a_GO,
                                           long a_KeyName,
                                           long a_KeyValue,
                                           out ScriptNameType a_ResultType,
                                           List<long> a_Par)
    {
        // Returns no name; it changes the cell's grade sprites directly, and only while the cell
        // is active in the hierarchy.
        a_ResultType = ScriptNameType.None;

        if (a_GO.activeInHierarchy == true)
        {
            // Inactive children are included so that every grade sprite is hidden first, then the
            // needed ones are enabled again.
            UISprite[] gradeList = a_GO.GetComponentsInChildren<UISprite>(true);
            if (gradeList != null)
            {
                for (int i = 0; i < gradeList.Length; ++i)
                {
                    gradeList[i].gameObject.SetActive(false);
                }

                if (m_GridBuilder != null)
                {
                    long itemUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
                    if (itemUID > 0)
                    {
                        UIGrid gridComponent = a_GO.GetComponent<UIGrid>();
                        if (gridComponent != null)
                        {
                            long curGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(itemUID);
                            long curAwakening = CSItemBasicInfo.Instance.GetItemAwakening(itemUID);

                            // With grade 5 and awakening 2, sprites 0 and 1 get DEF_NAME_UI_1309,
                            // sprites 2 to 4 get DEF_NAME_UI_1308, and the rest stay hidden. The
                            // grade may not exceed the number of child sprites.
                            for (int i = 0; i < curGrade; ++i)
                            {
                                gradeList[i].gameObject.SetActive(true);

                                if (curAwakening > i)
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(gradeList[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                                }
                                else
                                {
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(gradeList[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                                }
                            }

                            // Makes the UIGrid lay out the now-visible sprites again.
                            gridComponent.repositionNow = true;
                        }
                    }
                }
            }
        }

        return string.Empty;
    }

    string Onxxx_g3_13_2_2_1_1_1_0_5_Arrow(GameObject a_GO,
                                           long a_KeyName,
                                           long a_KeyValue,
                                           out ScriptNameType a_ResultType,
                                           List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string strResult = string.Empty;

        // Hidden first, so a row with no entry or a diff of 0 or less ends up with the arrow
        // invisible.
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0);

        if (m_GridBuilder != null)
        {
            long itemUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (itemUID > 0 && 
                m_DicItemStat.ContainsKey(itemUID) && 
                m_DicItemStat[itemUID] > 0)
            {
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1);
            }

        }

        return strResult;
    }

    string Onxxx_g3_13_2_2_1_1_1_0_6_StatDiff(GameObject a_GO,
                                              long a_KeyName,
                                              long a_KeyValue,
                                              out ScriptNameType a_ResultType,
                                              List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (m_GridBuilder != null)
        {
            long itemUID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (itemUID > 0)
            {
                if (m_DicItemStat.ContainsKey(itemUID) && 
                    m_DicItemStat[itemUID] > 0)
                {
                    // The diff is truncated to a whole number: 12.7 shows "12", and 0.4 passes the
                    // check but shows "0".
                    strResult = ((long)(m_DicItemStat[itemUID])).ToString();
                }
            }
        }

        return strResult;
    }

    string Onxxx_g3_13_2_2_5_Label(GameObject a_GO,
                                   long a_KeyName,
                                   long a_KeyValue,
                                   out ScriptNameType a_ResultType,
                                   List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        // A message appears only when a slot is set and the player has no equipable item for it;
        // in every other case the label is empty.
        if (m_ItemSlot > 0)
        {
            List<long> itemUIDList = CSPlayer.Instance.GetPlayerNation().GetHaveEquipableListBySlot(m_ItemSlot);
            if (itemUIDList.Count <= 0)
            {
                strResult = CSUtils.GetLocalString("CSG3_13__1");
            }
        }

        return strResult;
    }

    /// <summary>
    /// Builds one sorting row per owned equipable item as [diff truncated to long, detail type,
    /// UID] and returns element 1 of each sorted row in sorted order. Items without a diff entry
    /// get -999999 as the first key. Because of the truncation, diffs of 3.2 and 3.9 tie on that
    /// key.
    /// </summary>
    List<long> GetSortedItemUIDList()
    {
        List<long> resultList = new List<long>();
        CSSortingController _SortingController = new CSSortingController();

        // Ranking에 들어갈 모든 Data를 정렬 Container에 채워넣는다.
        List<object> parType = new List<object>();

        List<long> itemUIDList = CSPlayer.Instance.GetPlayerNation().GetHaveEquipableListBySlot(m_ItemSlot);

        for(int i = 0; i < itemUIDList.Count; ++i)
        {
            long itemUID = itemUIDList[i];
            long itemDetailType = CSItemBasicInfo.Instance.GetItemDetailType(itemUID);

            // One list is cleared and refilled for each item before it is passed to
            // AddSortingData.
            parType.Clear();

            if(m_DicItemStat.ContainsKey(itemUID))
            {
                parType.Add((long)m_DicItemStat[itemUID]);
            }
            else
            {
                parType.Add(-999999);
            }
            parType.Add(itemDetailType);
            parType.Add(itemUID);

            _SortingController.AddSortingData<CSSortingData>(parType);
        }

        // Must come after every row has been added, because the result is read from the sorted
        // list.
        _SortingController.OnSortingData(false, true);

        List<ISorting> sortingDataList = _SortingController.GetSortingDataList();

        int nMaxRank = sortingDataList.Count;

        // 순위권 Item Sorting
        for (int nIdx = 0; nIdx < nMaxRank; ++nIdx)
        {
            ISorting sortingData = sortingDataList[nIdx] as ISorting;
            List<object> dataList = sortingData.GetData();

            resultList.Add((long)dataList[1]);        
        }

        return resultList;
    }

    /// <summary>
    /// A cell is highlighted by setting its FG sprite's alpha to 1 and unhighlighted by setting it
    /// to 0; the object stays active either way.
    /// </summary>
    void OnUpdateCommanderUI_FG(GameObject a_GO, bool a_IsActive)
    {
        Transform trSmall_FG = GetControlTransform(a_GO, "g3_13_2_2_1_1_1_0_0_FG");
        if (trSmall_FG != null)
        {
            UISprite WidgetSmall_FG = trSmall_FG.GetComponent<UISprite>();
            if (WidgetSmall_FG != null)
            {
                if (a_IsActive == true)
                {
                    WidgetSmall_FG.alpha = 1.0f;
                }
                else
                {
                    WidgetSmall_FG.alpha = 0.0f;
                }
            }
        }
    }

    /// <summary>
    /// Looks up a_GO/…_BG/a_ControlName and returns null if any step of that path is missing.
    /// </summary>
    Transform GetControlTransform(GameObject a_GO, string a_ControlName)
    {
        Transform trResult = null;

        if (a_GO != null)
        {
            Transform trBG = a_GO.transform.Find("g3_13_2_2_1_1_1_0_BG");
            if (trBG != null)
            {
                Transform trResultTemp = trBG.Find(a_ControlName);
                if (trResultTemp != null)
                {
                    trResult = trResultTemp;
                }
            }
        }

        return trResult;
    }

    void OnResetScrollViewPosition()
    {
        Transform trScrollView = GetUIGameObject("g3_13_2_2_1_ScrollView");
        // Puts the item scroll view back at zero position and offset.
        TSingleton<CSUtilManager>.Instance.OnResetScrollViewPosition(trScrollView, Vector3.zero, Vector3.zero);
    }

    /// <summary>
    /// Recomputes m_DicItemStat against the item equipped in m_ItemSlot on the commander selected
    /// in "g3_10". The compare UID stays 0 when "g3_10", the commander or the equipped item is
    /// missing.
    /// </summary>
    void MakeItemDiffValue()
    {
        // Cleared first so that UIDs no longer owned drop out; repeated UIDs in the list just
        // overwrite their entry.
        m_DicItemStat.Clear();

        long compareItemUID = 0;

        CSG3_10 g3_10_Manager = (CSG3_10)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_10");
        if(g3_10_Manager != null)
        {
            LanvoTra.PlayerData.Commander commanderData = CSPlayer.Instance.GetCommander(g3_10_Manager.GetSelectedCmdUID());
            if(commanderData != null)
            {
                LanvoTra.PlayerData.ItemComponent itemComponent = commanderData.GetItemBySlot(m_ItemSlot);
                if(itemComponent != null)
                {
                    long itemUID = itemComponent.GetItemUID();
                    if (itemUID > 0)
                    {
                        compareItemUID = itemUID;
                    }
                }
            }
        }
        

        List<long> itemUIDList = CSPlayer.Instance.GetPlayerNation().GetHaveEquipableListBySlot(m_ItemSlot);

        for(int i = 0; i < itemUIDList.Count; ++i)
        {
            long itemUID = itemUIDList[i];
            float itemDiffValue = CSItemBasicInfo.Instance.GetItemBaseAbilityDiffValue(compareItemUID, itemUID);
            m_DicItemStat[itemUID] = itemDiffValue;
        }
    }

    /// <summary>
    /// Keeps the current selection. Diffs are rebuilt before the grid update because the grid's
    /// sort and cells read them, and the highlight is applied again afterwards.
    /// </summary>
    public void OnRefreshUI()
    {
        OnUpdateEnableOpenUI(false);
        MakeItemDiffValue();
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_13", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_13_2_2_5_Label");
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_13", "g3_13_2_2_1_1_Grid", 0);

        if(m_SelectUID > 0)
        {
            GameObject curGO = m_GridBuilder.GetChild_Par1(m_SelectUID);
            if (curGO != null)
            {
                OnUpdateCommanderUI_FG(curGO, true);
            }
        }
    }

    public void OnOpenUI()
    {
        OnUpdateEnableOpenUI(false);
        // Clears the selection before the grid is updated, while the current builder can still
        // find the old cell to unhighlight.
        OnResetSelectUI();
        OnResetScrollViewPosition();
        MakeItemDiffValue();
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_13", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_13_2_2_5_Label");
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_13", "g3_13_2_2_1_1_Grid", 0);
    }

    public void OnUpdateEnableOpenUI(bool a_IsEnable)
    {
        // The "g3_1" manager is only touched when that UI is active.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") == true)
        {
            UIManager2 g3_1_Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (g3_1_Manager != null)
            {
                ((CSG3_1)g3_1_Manager).OnUpdateRightTopUI(a_IsEnable);
            }
        }
        
    }

    public void OnResetSelectUI()
    {
        // The cell is unhighlighted only when a builder exists and a selection above
        // DEF_INIT_VALUE is set, but the selection is reset in every case.
        if (m_GridBuilder != null &&
            m_SelectUID > CSReadOnly.DEF_INIT_VALUE)
        {
            GameObject FGSelectFrontGO = m_GridBuilder.GetChild_Par1(m_SelectUID);
            if (FGSelectFrontGO != null)
            {
                OnUpdateCommanderUI_FG(FGSelectFrontGO, false);
            }
        }

        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    }

    public long GetItemUID()
    {
        // Returns m_SelectUID, which stays at its initial or reset value until an item is chosen.
        long itemUID = 0;

        itemUID = m_SelectUID;

        return itemUID;
    }

    public void InitUI(long a_ItemSlot)
    {
        // Only stores the slot; OnOpenUI is what computes diffs and rebuilds the grid for it.
        m_ItemSlot = a_ItemSlot;
    }
}
