/*
 * Shows the player's material items in a grid on the right and the selected item's details and a
 * use button on the left. InitUIManager maps control names to callbacks that return a text or
 * image name along with its ScriptNameType. The grid callbacks get a row index and read the item
 * UID from that row's SortingData2.par1, while the left-panel callbacks get an item UID as
 * keyValue. Selecting a row stores m_SelectItemUID and sends that UID to "g4_9_1_LeftUI" through
 * UI_UPDATE_IN_CHILDRENS. The state toggle switches between the usable-only list and the full
 * material list, clears the selection and rebuilds the grid.
 */
using UnityEngine;
using System.Collections.Generic;

//------------------------------------------------------------------------------
public class CSG4_9 : UIManager2
{
    // member Variables -------------------------------------------------------
    private long m_SelectItemUID;
    /// <summary>
    /// Null until UpdateGridControls first sees the material grid, and the grid callbacks return an
    /// empty string while it is null.
    /// </summary>
    private NGUIGridBuilder m_MaterialGridBuilder;
    /// <summary>
    /// Copied from the state toggle; true builds the grid from the usable material list, false from
    /// the full material list.
    /// </summary>
    private bool m_IsUsableItemState;
    // public function --------------------------------------------------------
    //------------------------------------------------------------------------------
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// The base setup runs first, then the control-name handlers are registered, then the button
    /// and toggle events are wired.
    /// </summary>
    protected override void InitUIManager()
    {
        base.InitUIManager();
        //--------------------------------------------------------------------
        // Left
        SpecialControlHandler.Add("g4_9_1_1_1_Name", Onxxx_g4_9_1_1_1_Name);

        SpecialControlHandler.Add("g4_9_1_2_1_0_BG_Rarity", Onxxx_g4_9_1_2_1_0_BG_Rarity);
        SpecialControlHandler.Add("g4_9_1_2_1_1_Icon", Onxxx_g4_9_1_2_1_1_Icon);

        SpecialControlHandler.Add("g4_9_1_2_2_1_Name", Onxxx_g4_9_1_2_2_1_Name);
        SpecialControlHandler.Add("g4_9_1_2_2_2_Value", Onxxx_g4_9_1_2_2_2_Value);

        SpecialControlHandler.Add("g4_9_1_2_5_1_Label", Onxxx_g4_9_1_2_5_1_Label);

        SpecialControlHandler.Add("g4_9_1_3_0_UseBtn", Onxxx_g4_9_1_3_0_UseBtn);
        SpecialControlHandler.Add("g4_9_1_3_0_0_Label", Onxxx_g4_9_1_3_0_0_Label);

        //--------------------------------------------------------------------
        // Right
        SpecialControlHandler.Add("g4_9_2_1_1_1_1_0_BG_Rarity", Onxxx_g4_9_2_1_1_1_1_0_BG_Rarity);
        SpecialControlHandler.Add("g4_9_2_1_1_1_1_1_Icon", Onxxx_g4_9_2_1_1_1_1_1_Icon);
        SpecialControlHandler.Add("g4_9_2_1_1_1_2_Amount", Onxxx_g4_9_2_1_1_1_2_Amount);
        SpecialControlHandler.Add("g4_9_2_1_1_1_3_New", Onxxx_g4_9_2_1_1_1_3_New);

        SpecialControlHandler.Add("g4_9_2_6_1_Label", Onxxx_g4_9_2_6_1_Label);

        // Connects the use button to OnClick_UseBtn and the state toggle to OnChange_StateToggle
        // by method name.
        InitEventButtonAdder();
        InitEventToggleAdder();
    }

    protected void InitEventButtonAdder()
    {
        EventButtonAdder("g4_9_1_3_0_UseBtn", "OnClick_UseBtn");
    }

    protected void InitEventToggleAdder()
    {
        EventToggleAdder("g4_9_2_6_0_StateToggle", "OnChange_StateToggle");
    }

    /// <summary>
    /// On every message, this screen's name is removed from the UI stack before the base class
    /// handles the message.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(gameObject.name);

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    //  이벤트핸들러
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        // Reacts only to a toggle turning on, so the off event from the previously selected row is
        // ignored.
        if (a_GO != null)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();

            if (toggle != null && toggle.value == true && m_MaterialGridBuilder != null)
            {
                // Index
                LanvoTra.SortingData2 sortData;
                // The row's key value is the index i assigned in UpdateGridControls, so
                // GetSortData returns the SortingData2 whose par1 holds the item UID.
                long Index = a_GO.GetComponent<UIContents>().GetKeyValue();
                m_MaterialGridBuilder.GetSortData((int)Index, out sortData);
                long itemUID = sortData.par1;
                // A row without a positive UID is switched back off, so an empty slot never
                // becomes the selection.
                if (itemUID > 0)
                {
                    m_SelectItemUID = itemUID;

                    // Selecting an item is what clears its NEW mark.
                    OnUpdateNewIcon(a_GO);

                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, itemUID, "g4_9_1_LeftUI");
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);
                }
            }
        }
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);

        // 리셋
        if (a_GO.name == "g4_9_2_1_1_Grid")
        {
            // Only the material grid is rebuilt, and its builder is kept so the grid callbacks and
            // selection helpers can read the row data.
            m_MaterialGridBuilder = a_GridBuilder;
            m_MaterialGridBuilder.InitDataWithoutDelete(this);

            List<long> itemList = null;
            // The state toggle decides which list of item UIDs fills the grid.
            if (m_IsUsableItemState == true)
                itemList = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListUsabletMaterialItem();
            else
                itemList = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListMaterialItem();

            // Each row stores its index and its UID, so for a list [501, 502] the rows are
            // KeyValue 0 with par1 501 and KeyValue 1 with par1 502.
            for (int i = 0; i < itemList.Count; ++i)
            {
                LanvoTra.SortingData2 sortData = new LanvoTra.SortingData2();
                sortData.KeyValue = i;
                sortData.par1 = itemList[i];

                m_MaterialGridBuilder.AddData(i, sortData);
            }

            // Builds the grid children from the data added above, which is why selection is
            // restored only after this call.
            m_MaterialGridBuilder.AddMakeTable(this);

            // Tries to keep the earlier selection after the rebuild, otherwise it selects row 0.
            if (m_SelectItemUID > 0)
            {
                // A null result means the player no longer owns the item, so the selection falls
                // back to row 0.
                LanvoTra.PlayerData.ItemComponent itemInfo = CSPlayer.Instance.GetItemByUID(m_SelectItemUID);
                if (itemInfo == null)
                {
                    // 이경우는 아예 보유하지 않은 경우이기에 처음으로 되돌림.
                    OnUpdateSelectItem(0);
                }
                else
                {
                    // The row is found by UID rather than by the old index, because the index can
                    // shift when the list changes. If no row matches, nothing is reselected and
                    // m_SelectItemUID keeps its value.
                    GameObject keyGameobject = m_MaterialGridBuilder.GetChild_Par1(m_SelectItemUID);
                    if (keyGameobject)
                    {
                        UIContents keyContent = keyGameobject.GetComponent<UIContents>();
                        if (keyContent != null)
                        {
                            long keyValue2 = keyContent.GetKeyValue();

                            OnUpdateSelectItem(keyValue2);
                        }
                    }
                }
            }
            else
            {
                OnUpdateSelectItem(0);
            }
        }
    }
    // private function -------------------------------------------------------
    //------------------------------------------------------------------------------
    void OnClick_()
    {

    }

    /// <summary>
    /// Turns the selected UID into a TID and acts on its use type. Name-change cards open g11_4
    /// with InitUI(1), and guild-name cards open g1_38. Summon cards do nothing. Random and gift
    /// boxes both send the same use-item request with the UID.
    /// </summary>
    void OnClick_UseBtn()
    {
        long itemTID = CSItemBasicInfo.Instance.GetItemTID(m_SelectItemUID);

        switch (CSItemBasicInfo.Instance.GetItemUseType(itemTID))
        {
            case CSEnum.ITEM.USE_TYPE.NONE:
                break;

            // 이름 변경 카드
            case CSEnum.ITEM.USE_TYPE.USER_NAME:
                {
                    CSG11_4 ui = (CSG11_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g11_4");
                    ui.InitUI(1);
                }
                break;

            // 길드명 변경 카드
            case CSEnum.ITEM.USE_TYPE.GUILD_NAME:
                {
                    CSG1_38 ui = (CSG1_38)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_38");
                }
                break;

            // 영웅 소환 카드
            case CSEnum.ITEM.USE_TYPE.CMD_SUMMON:
                break;

            // 아이템 소환 카드
            case CSEnum.ITEM.USE_TYPE.ITEM_SUMMON:
                break;

            // 랜덤 상자
            case CSEnum.ITEM.USE_TYPE.RANDOM_BOX:
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_USE_ITEM_VAR1(m_SelectItemUID);
                break;
            
            // 선택 상자
            case CSEnum.ITEM.USE_TYPE.GIFT_BOX:
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_USE_ITEM_VAR1(m_SelectItemUID);
                break;
        }
    }

    /// <summary>
    /// The order matters here. OnUpdateSelectItem(0) sets m_SelectItemUID to row 0's UID from the
    /// old list, so the UID must be zeroed afterwards or the rebuild would try to restore that
    /// item. The state is then changed, the grid rebuilt, and the scroll view reset so the new list
    /// starts at the top.
    /// </summary>
    void OnChange_StateToggle(int a_Param, GameObject a_GO)
    {
        UIToggle toggle = a_GO.GetComponent<UIToggle>();
        if (toggle != null)
        {
            OnUpdateSelectItem(0);
            m_SelectItemUID = 0;

            m_IsUsableItemState = toggle.value;

            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_9", "g4_9_2_1_1_Grid");

            GameObject scrollItems = GetGameObject("g4_9_2_1_1_Grid");
            if (scrollItems)
            {
                UIScrollView scrollView = scrollItems.GetComponent<UIScrollView>();
                if (scrollView)
                {
                    scrollView.ResetPosition();
                }
            }
        }
    }

    // 좌측 Left
    string Onxxx_g4_9_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns the item name only when the grid exists and an item UID is given, and an empty
        // string otherwise.
        resultType = ScriptNameType.StringName;
        string ResultValue = string.Empty;

        if (m_MaterialGridBuilder != null && keyValue > 0)
        {
            ResultValue = CSItemBasicInfo.Instance.GetItemName(keyValue);
        }

        return ResultValue;
    }

    string Onxxx_g4_9_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Like the other left-panel callbacks, this one treats keyValue as the selected item UID
        // and leaves the image empty when it is 0.
        resultType = ScriptNameType.ImageName;
        string ResultValue = string.Empty;

        // usableUID
        if (keyValue > 0)
        {
            ResultValue = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(keyValue);
        }

        return ResultValue;
    }

    string Onxxx_g4_9_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ResultValue = string.Empty;

        // usableUID
        if (keyValue > 0)
        {
            ResultValue = CSItemBasicInfo.Instance.GetItemIconName(keyValue);
        }

        return ResultValue;
    }

    string Onxxx_g4_9_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ResultValue = string.Empty;

        // usableUID
        if (keyValue > 0)
        {
            // A fixed localized caption, shown only while an item is selected.
            ResultValue = CSUtils.GetLocalString("CSG4_9__1");
        }

        return ResultValue;
    }

    string Onxxx_g4_9_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        // Builds NGUI colored text: the colour code for the TID's current grade, then the type
        // name from the CSV "Item" table's ITEM_STRTYPE column, then "[-]", which ends that colour
        // in NGUI markup.
        System.Text.StringBuilder ResultValue = new System.Text.StringBuilder();

        // usableUID
        if (keyValue > 0)
        {
            long tid = CSItemBasicInfo.Instance.GetItemTID(keyValue);
            long rarity = CSItemBasicInfo.Instance.GetItemRarity(keyValue);

            long ActGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tid);

            ResultValue.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(ActGrade));

            ResultValue.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", tid));

            ResultValue.Append("[-]");
        }

        return ResultValue.ToString();
    }

    string Onxxx_g4_9_1_2_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ResultValue = string.Empty;

        // usableUID
        if (keyValue > 0)
        {
            // When no item is selected, a localized placeholder replaces the description.
            ResultValue = CSItemBasicInfo.Instance.GetItemDesc(keyValue);
        }
        else
        {
            ResultValue = CSUtils.GetLocalString("CSG4_9__3");
        }

        return ResultValue;
    }

    string Onxxx_g4_9_1_3_0_UseBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // Returns no display value; its only effect is to enable the use button for consumable
        // item TIDs and disable it for all others.
        resultType = ScriptNameType.None;
        string ResultValue = string.Empty;

        UIButton button = cgo.GetComponent<UIButton>();
        if ((bool)button)
        {
            // 아이템TID
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(keyValue);

            if(CSItemBasicInfo.Instance.IsConsumeItem(itemTID) == true)
            {
                button.isEnabled = true;
            }
            else
            {
                button.isEnabled = false;
            }
        }
        return ResultValue;
    }

    string Onxxx_g4_9_1_3_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ResultValue = string.Empty;

        // A fixed localized button caption, whatever the selection.
        ResultValue = CSUtils.GetLocalString("CSG4_9__5");

        return ResultValue;
    }

    // 우측 Right
    string Onxxx_g4_9_2_1_1_1_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // For grid controls keyValue is the row index, which is cast to int to read that row's
        // SortingData2.
        resultType = ScriptNameType.ImageName;
        string ResultValue = string.Empty;

        if (m_MaterialGridBuilder != null)
        {
            LanvoTra.SortingData2 sortData;
            m_MaterialGridBuilder.GetSortData((int)keyValue, out sortData);
            if (sortData.par1 > 0)
            {
                ResultValue = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(sortData.par1);
            }
            else
                ResultValue = CSReadOnly.DEF_NAME_UI_1063;
        }

        return ResultValue;
    }

    string Onxxx_g4_9_2_1_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ResultValue = string.Empty;

        if (m_MaterialGridBuilder != null)
        {
            LanvoTra.SortingData2 sortData;
            m_MaterialGridBuilder.GetSortData((int)keyValue, out sortData);
            // The icon stays empty for rows without a positive UID.
            if (sortData.par1 > 0)
            {
                ResultValue = CSItemBasicInfo.Instance.GetItemIconName(sortData.par1);
            }
        }

        return ResultValue;
    }

    string Onxxx_g4_9_2_1_1_1_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ResultValue = string.Empty;

        if (m_MaterialGridBuilder != null)
        {
            LanvoTra.SortingData2 sortData;
            m_MaterialGridBuilder.GetSortData((int)keyValue, out sortData);
            if (sortData.par1 > 0)
            {
                long actualAmount = CSItemBasicInfo.Instance.GetItemAmount(sortData.par1);

                // N0 gives a whole number with group separators and no decimals, so 12345 becomes
                // "12,345" in cultures that use commas.
                ResultValue = string.Format("{0:N0}", actualAmount);
            }
        }

        return ResultValue;
    }

    string Onxxx_g4_9_2_1_1_1_3_New(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string ResultValue = string.Empty;

        if (m_MaterialGridBuilder != null)
        {
            // GetSortData_Par1 returns the row's UID directly, without copying out the whole
            // SortingData2.
            long itemUID = m_MaterialGridBuilder.GetSortData_Par1((int)keyValue);
            if (itemUID > 0)
            {
                // The NEW badge image is set only for items that the dictionary manager still
                // marks as new, and the image name stays empty otherwise.
                if (TSingleton<CSDicDataManager>.Instance.IsNewItem(itemUID) == true)
                {
                    ResultValue = CSReadOnly.DEF_NAME_UI_1490;
                }
            }
        }

        return ResultValue;
    }

    string Onxxx_g4_9_2_6_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ResultValue = string.Empty;

        // A fixed localized caption for the state toggle.
        ResultValue = CSUtils.GetLocalString("CSG4_9__6");

        return ResultValue;
    }

    /// <summary>
    /// Here a_KEY is a grid row index, not a UID. The method turns that row's toggle on, sends the
    /// row's UID to the left panel and stores it as the selection.
    /// </summary>
    void OnUpdateSelectItem( long a_KEY)
    {
        if (m_MaterialGridBuilder != null)
        {
            m_MaterialGridBuilder.SelectToggleByKeyValue(this, a_KEY);

            // The UID is read after the toggle is selected, and it becomes the new
            // m_SelectItemUID.
            long itemUID = m_MaterialGridBuilder.GetSortData_Par1((int)a_KEY);
            TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, itemUID, "g4_9_1_LeftUI");

            m_SelectItemUID = itemUID;
        }
    }

    /// <summary>
    /// Clears the NEW flag for the item on the clicked row and hides that row's badge at once,
    /// without waiting for the grid to be rebuilt.
    /// </summary>
    void OnUpdateNewIcon(GameObject a_GO)
    {
        UIContents ForceNameContent = a_GO.GetComponent<UIContents>();
        if (ForceNameContent != null)
        {
            long Key = ForceNameContent.GetKeyValue();

            // The same row-index-to-UID lookup used by the grid callbacks.
            long itemUID = m_MaterialGridBuilder.GetSortData_Par1((int)Key);
            if (itemUID > 0)
            {
                if (TSingleton<CSDicDataManager>.Instance.IsNewItem(itemUID) == true)
                {
                    // 서버로 이상태를 전송
                    TSingleton<CSDicDataManager>.Instance.OnRemoveNewItem(itemUID);

                    // NEW 안보이게 하자.
                    OnUpdateItemUI_New(Key, false);
                }
            }
        }        
    }

    /// <summary>
    /// Changes the NEW badge on a single row: true sets the badge sprite, false clears the atlas so
    /// nothing is drawn.
    /// </summary>
    void OnUpdateItemUI_New(long a_Key, bool a_IsNew)
    {
        if (m_MaterialGridBuilder != null)
        {
            GameObject childObject = m_MaterialGridBuilder.GetChildByKeyValue(a_Key);

            if (childObject != null)
            {
                // The badge is found by its child name under the row, and nothing happens if the
                // row or the child is missing.
                Transform newIcon = childObject.transform.Find("g4_9_2_1_1_1_3_New");
                if (newIcon != null)
                {
                    UISprite newSprite = newIcon.GetComponent<UISprite>();
                    if (newSprite != null)
                    {
                        if (a_IsNew)
                            TSingleton<CSUtilManager>.Instance.SetUISprite(newIcon.gameObject, CSReadOnly.DEF_NAME_UI_1490);
                        else
                            newSprite.atlas = null;
                    }
                }
            }
        }
    }
};
