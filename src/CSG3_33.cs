/*
 * Shows, in a reusable scroll grid, the equippable items the player owns for one slot and lets the
 * user pick one. InitUI stores the slot. OnOpenUI then clears the selection, refreshes the
 * empty-list label and rebuilds the grid from GetSortedItemUIDList, whose order follows m_SortType
 * and m_Reverse. Each grid cell carries an item UID as its key value and its list position as its
 * key name, and the registered handlers turn that UID into a rarity background, an icon, enchant
 * text and a highlight overlay. A click highlights the new cell, clears the old highlight through
 * OnUpdateUI_FG and opens g3_35 for the chosen item. SetSortType and SetSortReverse rebuild the
 * grid and scroll back to the selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG3_33 : UIManager2
{
    #region CallBack
    /// <summary>
    /// Restores the g3_1 top-right UI that OnOpenUI and OnRefreshUI disable, then releases the
    /// manager.
    /// </summary>
    protected override void OnDestroy()
    {
        OnUpdateEnableOpenUI(true);
        Release();
    }

    /// <summary>
    /// Binds grid-cell control names to the formatter methods below; each of those handlers treats
    /// a_KeyValue as an item UID, matching the key value UpdateList puts in every cell.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_33_0_2_0_0_0_0_Rarity", this.Onxxx_g3_13_2_2_1_1_1_0_1_0_BG_Rarity);
        SpecialControlHandler.Add("g3_33_0_2_0_0_0_1_Icon", this.Onxxx_g3_13_2_2_1_1_1_0_1_1_Icon);
        SpecialControlHandler.Add("g3_33_0_2_0_0_0_2_Enchant", this.Onxxx_g3_13_2_2_1_1_1_0_2_Enchant);

        SpecialControlHandler.Add("g3_33_0_2_0_0_0_4_FG", this.Onxxx_g3_33_0_2_0_0_0_4_FG);

        SpecialControlHandler.Add("g3_33_0_3_1_Name", this.Onxxx_g3_33_0_3_1_Name);
        SpecialControlHandler.Add("g3_33_0_6_Label", this.Onxxx_g3_33_0_6_Label);

        InitButtonHandler();
    }
    #endregion

    #region Message
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    #endregion

    #region Function
    /// <summary>
    /// Rebuilds the grid from scratch. It caches the grid in m_ItemGrid, initializes it only once,
    /// clears it, adds one cell per sorted UID with key value set to the UID and key name set to
    /// the position, then refreshes all cells together. It returns early without touching
    /// m_ItemGrid if the grid object or component is missing. Fresh cell data is created on each
    /// call, so a highlight flag set earlier is not carried over; OnRefreshUI sets the selected one
    /// again.
    /// </summary>
    private void UpdateList()
    {
        GameObject cScollViewGO = GetGameObject("g3_33_0_2_0_Grid");
        if (null == cScollViewGO)
            return;

        UIReuseGrid grid = cScollViewGO.GetComponent<UIReuseGrid>();
        if (null == grid)
            return;

        m_ItemGrid = grid;
        if (!grid.IsInit())
            grid.InitData(null);

        grid.ClearItem(false);

        List<long> itemList = GetItemList();
        for (int index = 0; index < itemList.Count; ++index)
        {
            UIReuseContentsData cell = new UIReuseContentsData();
            cell.SetKeyValue(itemList[index]);
            cell.SetKeyName(index);
            grid.AddItem(cell, false);
        }

        grid.UpdateAllCellData();
    }

    protected void InitButtonHandler()
    {
        // The cell collider handler receives the clicked GameObject so it can read that cell's
        // UIContents keys.
        EventButtonAdder_ParamGameObject("g3_33_0_2_0_0_0_5_Col", "OnClick_GridItemCol");
        EventButtonAdder("g3_33_0_3_SortBtn", "OnClick_g4_1_3_3_SortBtn");
        EventButtonAdder("g3_33_0_3_0_BG", "OnClick_SortTypeBtn");
    }

    /// <summary>
    /// Handles a click on a grid cell and ignores clicks on the already selected item or on a UID
    /// of zero or less. Otherwise it refreshes g3_32 when g3_34 is not open, clears the old
    /// highlight if there is one, highlights the new cell, and opens g3_35 with the slot and UID
    /// before telling it to update its list.
    /// </summary>
    private void OnClick_GridItemCol(GameObject _go)
    {
        UIContents uic = _go.GetComponent<UIContents>();
        if (null != uic)
        {
            long itemUID = uic.GetKeyValue();
            long index = uic.GetKeyname();
            
            if (m_SelectUID != itemUID && itemUID > 0)
            {
                if (false == TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_34"))
                {
                    UIManager2 mg3_32 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_32");
                    if (mg3_32 != null)
                    {
                        ((CSG3_32)mg3_32).OnUpdateUI();
                    }
                }

                // DEF_INIT_VALUE means nothing is selected yet, so there is no previous highlight
                // to clear.
                if(m_SelectUID == CSReadOnly.DEF_INIT_VALUE)
                {
                    OnUpdateUI_FG(itemUID, true);

                    CSG3_35 mg3_35 = (CSG3_35)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_35", m_ItemSlot, itemUID, false);
                    mg3_35.UpdateList();
                }
                else
                {
                    OnUpdateUI_FG(m_SelectUID, false);
                    OnUpdateUI_FG(itemUID, true);

                    CSG3_35 mg3_35 = (CSG3_35)TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_35", m_ItemSlot, itemUID, false);
                    mg3_35.UpdateList();
                }

                // Stored only after the UI calls, so the old UID is still available above for
                // removing its highlight.
                m_SelectUID = itemUID;
            }
        }
    }

    /// <summary>
    /// Each press toggles the order; SetSortReverse rebuilds the list and flips the button sprite.
    /// </summary>
    private void OnClick_g4_1_3_3_SortBtn()
    {
        SetSortReverse(!m_Reverse);
    }

    private void OnClick_SortTypeBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g4_20", true, false);
    }

    /// <summary>
    /// Sets the sprite fully opaque when the cell at position KeyVar has param 0 equal to 1, and
    /// fully transparent otherwise. KeyVar is cast to int and used directly as the grid index. It
    /// always returns an empty string with ScriptNameType.None.
    /// </summary>
    private string Onxxx_g3_33_0_2_0_0_2_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string resultStr = string.Empty;
        bool flag = false;

        if(null != m_ItemGrid)
        {
            UIReuseContentsData cdata = (UIReuseContentsData)m_ItemGrid.GetCellData((int)KeyVar);
            long param = cdata.GetParam(0);

            if (param == 1)
                flag = true;
        }

        if (true == flag)
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
        else
            TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);

        return resultStr;
    }

    /// <summary>
    /// Returns the rarity background sprite name for the UID, or an empty string when the UID is 0
    /// or below.
    /// </summary>
    private string Onxxx_g3_13_2_2_1_1_1_0_1_0_BG_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue,
       out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        long EquippedItemUID = a_KeyValue;
        if (EquippedItemUID > 0)
            resultStr = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(EquippedItemUID);

        return resultStr;
    }

    private string Onxxx_g3_13_2_2_1_1_1_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        long EquippedItemUID = a_KeyValue;
        if (0 < EquippedItemUID)
            resultStr = CSItemBasicInfo.Instance.GetItemIconName(EquippedItemUID);

        return resultStr;
    }

    /// <summary>
    /// For an item at enchant level 3 this produces "+3"; level 0 or a UID of 0 or below gives an
    /// empty string.
    /// </summary>
    private string Onxxx_g3_13_2_2_1_1_1_0_2_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue,
       out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        long itemUID = a_KeyValue;
        if (itemUID > 0)
        {
            long itemLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUID);
            if (itemLV > 0)
                resultStr = "+" + itemLV;
        }

        return resultStr;
    }

    /// <summary>
    /// Hides the overlay first so every refresh starts hidden, then shows it only when the first
    /// value in a_Par is 1, the same flag value that OnUpdateUI_FG writes.
    /// </summary>
    private string Onxxx_g3_33_0_2_0_0_0_4_FG(GameObject a_GO, long a_KeyName, long a_KeyValue,
       out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string resultStr = string.Empty;
        TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 0.0f);

        if (a_Par != null && a_Par.Count > 0)
        {

            long selectedUID = a_Par[0];
            if (selectedUID == 1)
                TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(a_GO, 1.0f);
        }

        return resultStr;
    }

    /// <summary>
    /// Turns the sort type sent by SetSortTypeText (arriving as keyValue) into a localized label.
    /// Values 1, 2 and 3 each pick their own string, and any other value falls back to the same
    /// string as 2.
    /// </summary>
    private string Onxxx_g3_33_0_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        if (keyValue == 1)
            return CSUtils.GetLocalString("CSG4_1__6");
        else if (keyValue == 2)
            return CSUtils.GetLocalString("CSG4_1__7");
        else if (keyValue == 3)
            return CSUtils.GetLocalString("CSG4_1__10");

        return CSUtils.GetLocalString("CSG4_1__7");
    }

    /// <summary>
    /// Shows a localized notice only when a slot is set and the player owns no equippable item for
    /// it; otherwise the label is empty. The update that OnOpenUI and OnRefreshUI send triggers
    /// this handler.
    /// </summary>
    private string Onxxx_g3_33_0_6_Label(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string Result = string.Empty;

        if (m_ItemSlot > 0)
        {
            List<long> ItemIDList = CSPlayer.Instance.GetPlayerNation().GetHaveEquipableListBySlot(m_ItemSlot);

            if (ItemIDList.Count <= 0)
                Result = CSUtils.GetLocalString("CSG3_33__1");
        }
        return Result;
    }

    /// <summary>
    /// Builds one sort record per owned equippable item of m_ItemSlot and hands the records to
    /// CSSortingController with a_Reverse. For RARITY a record holds rarity, enchant level and the
    /// negated detail type; for ITEMTYPE it holds the negated type, rarity and enchant level.
    /// Negating the type makes it order the opposite way from rarity and enchant under the same
    /// direction, so types 3 and 5 become -3 and -5.
    /// </summary>
    private List<long> GetSortedItemUIDList(CSEnum.INVENTORY.SORT_TYPE a_SortType, bool a_Reverse)
    {
        List<long> itemArray = new List<long>();
        CSSortingController sortController = new CSSortingController();
        List<object> objArray = new List<object>();

        List<long> itemList = CSPlayer.Instance.GetPlayerNation().GetHaveEquipableListBySlot(m_ItemSlot);
        for (int index = 0; index < itemList.Count; index++)
        {
            long itemUID = itemList[index];
            long itemType = CSItemBasicInfo.Instance.GetItemDetailType(itemUID);
            long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(itemUID);
            long itemEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUID);

            objArray.Clear();
            switch (a_SortType)
            {
                case CSEnum.INVENTORY.SORT_TYPE.RARITY:
                    {
                        long sortItemType = -itemType;
                        objArray.Add(itemRarity);
                        objArray.Add(itemEnchant);
                        objArray.Add(sortItemType);
                    }
                    break;

                case CSEnum.INVENTORY.SORT_TYPE.ITEMTYPE:
                    {
                        long sortItemType = -itemType;
                        objArray.Add(sortItemType);
                        objArray.Add(itemRarity);
                        objArray.Add(itemEnchant);
                    }
                    break;
            }

            // Added for every sort type, so a type other than RARITY or ITEMTYPE leaves the UID as
            // the record's only value.
            objArray.Add(itemUID);
            sortController.AddSortingData<CSSortingData>(objArray);
        }

        sortController.OnSortingData(a_Reverse, true);
        List<ISorting> resuleList = sortController.GetSortingDataList();
        for (int index = 0; index < resuleList.Count; ++index)
        {
            ISorting sortData = resuleList[index];
            List<object> dataList = sortData.GetData();
            itemArray.Add((long)dataList[2]);
        }

        return itemArray;
    }

    /// <summary>
    /// Writes the highlight flag into param 0 of the cell that holds a_UID (1 for active, 0 for
    /// inactive) and pushes that cell back to the grid. It does nothing if no grid is cached or the
    /// UID is not in the grid.
    /// </summary>
    private void OnUpdateUI_FG(long a_UID, bool a_IsActive)
    {
        if (null == m_ItemGrid)
            return;

        int index = GetIndexInGridByUID(a_UID);
        if (index < 0)
            return;

        long value = 0;
        if (a_IsActive == true)
            value = 1;

        UIReuseContentsData cdata = (UIReuseContentsData)m_ItemGrid.GetCellData(index);
        cdata.SetParam(value, 0);
        m_ItemGrid.UpdateCellData(index, cdata);
    }

    /// <summary>
    /// Looks up a_ControlName as a path under a_GO with Transform.Find; returns null when a_GO or
    /// the child is missing.
    /// </summary>
    private Transform GetControlTransform(GameObject a_GO, string a_ControlName)
    {
        Transform resultTran = null;

        if (null != a_GO)
        {
            Transform tran = a_GO.transform.Find(a_ControlName);
            if (null != tran)
                resultTran = tran;
        }

        return resultTran;
    }

    /// <summary>
    /// Calls ResetPosition on the scroll view; Unity's object truth tests skip the call when the
    /// object or component is absent or destroyed.
    /// </summary>
    private void OnResetScrollViewPosition()
    {
        GameObject cScrollViewGO = GetGameObject("g3_33_0_2_ScrollView");

        if (cScrollViewGO)
        {
            UIReuseScrollView cReuseScrollView = cScrollViewGO.GetComponent<UIReuseScrollView>();
            if (cReuseScrollView)
            {
                cReuseScrollView.ResetPosition();
            }
        }
    }

    /// <summary>
    /// 아이템스텟 차이값 계산
    /// </summary>
    private void MakeItemDiffValue()
    {
        // For each owned equippable item of m_ItemSlot, stores that item's stat value minus the
        // equipped item's value. A value is the base ability default plus every plus-effect in
        // slots 1 to 4 whose variable name matches the base ability's, each taken at the item's
        // current enchant level. For example, an equipped 10 + 2 = 12 against a candidate of 15
        // stores 3.
        m_DicItemStat.Clear();

        float EquippedItemValue = 0f;
        float TryingItemValue = 0f;

        // Equipped Commander's Item의 정보
        CSG3_32 mg3_32 = (CSG3_32)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_32");
        // If g3_32, its commander or the item in the slot is missing, EquippedItemValue stays 0
        // and each stored difference equals the candidate's own value.
        if (null != mg3_32)
        {
            LanvoTra.PlayerData.Commander kCMD = CSPlayer.Instance.GetCommander(mg3_32.GetSelectedCmdUID());
            if (null != kCMD)
            {
                LanvoTra.PlayerData.ItemComponent kEquippedItem = kCMD.GetItemBySlot(m_ItemSlot);
                if (null != kEquippedItem)
                {
                    long EquippedItemUID = kEquippedItem.GetItemUID();
                    if (EquippedItemUID > 0)
                    {
                        string variableName, variableDescription;
                        CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(EquippedItemUID, out variableName, out variableDescription);
                        float variableDefaultValue, variableAdditionalValue;
                        long itemEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(EquippedItemUID);
                        CSItemBasicInfo.Instance.GetItemBaseAbilityValue(EquippedItemUID, itemEnchantLV, out variableDefaultValue, out variableAdditionalValue);
                        if (variableDefaultValue != 0)
                            EquippedItemValue = variableDefaultValue;

                        for (int i = 1; i <= 4; i++)
                        {
                            string plusAbilityName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(kEquippedItem, i);
                            float plusAbilityValue = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(kEquippedItem, itemEnchantLV, i);
                            if (variableName == plusAbilityName)
                                EquippedItemValue = EquippedItemValue + plusAbilityValue;
                        }
                    }
                }
            }
        }

        // Try Item
        List<long> itemIDList = CSPlayer.Instance.GetPlayerNation().GetHaveEquipableListBySlot(m_ItemSlot);
        for (int index = 0; index < itemIDList.Count; index++)
        {
            long TryingItemUID = itemIDList[index];
            LanvoTra.PlayerData.ItemComponent kItem = CSPlayer.Instance.GetItemByUID(TryingItemUID);
            if (null != kItem)
            {
                if (TryingItemUID > 0)
                {
                    string variableName, variableDescription;
                    CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(TryingItemUID, out variableName, out variableDescription);
                    float variableDefaultValue, variableAdditionalValue;
                    long itemEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(TryingItemUID);
                    CSItemBasicInfo.Instance.GetItemBaseAbilityValue(TryingItemUID, itemEnchantLV, out variableDefaultValue, out variableAdditionalValue);
                    if (variableDefaultValue != 0)
                        TryingItemValue = variableDefaultValue;

                    for (int i = 1; i <= 4; i++)
                    {
                        string plusAbilityName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(kItem, i);
                        float plusAbilityValue = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(kItem, itemEnchantLV, i);
                        if (variableName == plusAbilityName)
                            TryingItemValue = TryingItemValue + plusAbilityValue;
                    }
                    m_DicItemStat[TryingItemUID] = TryingItemValue - EquippedItemValue;

                    // Reset so each candidate starts from zero; otherwise the previous total would
                    // carry into an item whose default value is 0.
                    TryingItemValue = 0f;
                }
            }
        }
    }

    private List<long> GetItemList()
    {
        return GetSortedItemUIDList(m_SortType, m_Reverse);
    }

    /// <summary>
    /// Scans the grid's data list in order for the first cell whose key value equals itemUID;
    /// returns that position, or -1 when the UID is absent or no grid is cached.
    /// </summary>
    private int GetIndexInGridByUID(long itemUID)
    {
        int index = -1;

        if (null != m_ItemGrid)
        {
            List<IReuseCellData> grids = m_ItemGrid.DataList;
            for (int i = 0; i < grids.Count; ++i)
            {
                UIReuseContentsData cell = (UIReuseContentsData)grids[i];
                if (cell.GetKeyValue() == itemUID)
                {
                    index = i;
                    break;
                }
            }
        }
        return index;
    }

    /// <summary>
    /// Sends the sort type as the key value to the g3_33_0_3_1_Name control, which
    /// Onxxx_g3_33_0_3_1_Name turns into text.
    /// </summary>
    private void SetSortTypeText(CSEnum.INVENTORY.SORT_TYPE a_SortType)
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_33", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, (int)a_SortType, "g3_33_0_3_1_Name");
    }

    /// <summary>
    /// Flips the sort button sprite vertically for the reversed order and clears the flip
    /// otherwise.
    /// </summary>
    private void SetSortReverseImage(bool a_IsReverse)
    {
        UISprite _Sprite = GetUIGameObject("g3_33_0_3_SortBtn").GetComponent<UISprite>();

        if(_Sprite != null)
        {
            if(a_IsReverse)
            {
                _Sprite.flip = UIBasicSprite.Flip.Vertically;
            }
            else
            {
                _Sprite.flip = UIBasicSprite.Flip.Nothing;
            }
        }
    }
    #endregion

    #region Public
    /// <summary>
    /// Moves the grid to the item's position only when none of the currently laid-out cells shows
    /// that position, so a selection already in view does not jump. It does nothing when the UID is
    /// not in the grid.
    /// </summary>
    public void OnUpdateScroll(long UID)
    {
        if (null == m_ItemGrid)
            return;

        long index = GetIndexInGridByUID(UID);
        if (index < 0)
            return;

        bool isVisible = false;

        UIReuseScrollViewCell[] cell = m_ItemGrid.CellListData;
        if (null != cell)
        {
            for (int i = 0; i < cell.Length; ++i)
            {
                int realIndex = cell[i].Index;
                if (realIndex == index)
                {
                    isVisible = true;
                    break;
                }
            }
        }

        if (false == isVisible)
            m_ItemGrid.SetPostion((int)index);
    }
    #endregion

    #region External Function
    /// <summary>
    /// Needs InitUI to have set the slot first. It disables the g3_1 top-right UI, clears the
    /// selection, refreshes the empty-list label, rebuilds the list and resets the scroll position.
    /// </summary>
    public void OnOpenUI()
    {
        OnUpdateEnableOpenUI(false);
        // Cleared before the rebuild, while the old cells that may hold the highlight are still in
        // the grid.
        OnResetSelectUI();

        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_33", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_33_0_6_Label");

        UpdateList();
        OnResetScrollViewPosition();
    }

    /// <summary>
    /// Works like OnOpenUI but keeps the selection and the scroll position; because UpdateList
    /// creates fresh cells, the selected item is highlighted again afterwards.
    /// </summary>
    public void OnRefreshUI()
    {
        OnUpdateEnableOpenUI(false);
        
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_33", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_33_0_6_Label");

        UpdateList();

        if (m_SelectUID > 0)
            OnUpdateUI_FG(m_SelectUID, true);
    }

    /// <summary>
    /// Acts only while g3_1 is active, passing the flag to its OnUpdateRightTopUI.
    /// </summary>
    public void OnUpdateEnableOpenUI(bool a_IsEnable)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
        {
            UIManager2 mg3_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
            if (null != mg3_1)
            {
                ((CSG3_1)mg3_1).OnUpdateRightTopUI(a_IsEnable);
            }
        }
    }

    /// <summary>
    /// Removes the highlight from the current selection if there is one, then marks nothing as
    /// selected.
    /// </summary>
    public void OnResetSelectUI()
    {
        if (null != m_ItemGrid && m_SelectUID > CSReadOnly.DEF_INIT_VALUE)
            OnUpdateUI_FG(m_SelectUID, false);

        m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    }

    /// <summary>
    /// Returns DEF_INIT_VALUE when nothing is selected.
    /// </summary>
    public long GetItemUID()
    {
        long itemUID = 0;
        itemUID = m_SelectUID;

        return itemUID;
    }

    /// <summary>
    /// Only stores the slot; it takes effect on the next OnOpenUI, OnRefreshUI or sort change.
    /// </summary>
    public void InitUI(long a_ItemSlot)
    {
        m_ItemSlot = a_ItemSlot;
    }

    /// <summary>
    /// Rebuilds the list in the new order, scrolls so the selection stays visible, then updates the
    /// sort label.
    /// </summary>
    public void SetSortType(CSEnum.INVENTORY.SORT_TYPE a_Type)
    {
        m_SortType = a_Type;
        UpdateList();
        OnUpdateScroll(m_SelectUID);
        SetSortTypeText(m_SortType);
    }

    /// <summary>
    /// Follows the same steps as SetSortType for the direction, then updates the button sprite.
    /// </summary>
    public void SetSortReverse(bool a_Reverse)
    {
        m_Reverse = a_Reverse;
        UpdateList();
        OnUpdateScroll(m_SelectUID);
        SetSortReverseImage(m_Reverse);
    }
    #endregion

    #region Field
    private long m_ItemSlot;
    private UIReuseGrid m_ItemGrid;

    /// <summary>
    /// DEF_INIT_VALUE marks that nothing is selected; OnClick_GridItemCol and OnResetSelectUI
    /// compare against it.
    /// </summary>
    private long m_SelectUID = CSReadOnly.DEF_INIT_VALUE;
    /// <summary>
    /// Filled by MakeItemDiffValue, mapping each candidate UID to its stat difference from the
    /// equipped item.
    /// </summary>
    private Dictionary<long, float> m_DicItemStat = new Dictionary<long, float>();
    private bool m_Reverse;
    private CSEnum.INVENTORY.SORT_TYPE m_SortType = CSEnum.INVENTORY.SORT_TYPE.RARITY;
    #endregion
}
