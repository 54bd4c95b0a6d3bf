/*
 * Drives a jewel enhancement popup for one item UID. OnMsg2 stores the UID, and InitUIManager
 * binds named controls to handlers that return label text or image names. UpdateGridControls fills
 * the cost grid with one row per slot from GetItemIndexList: slot 1 is silver, and slots 2 to 4
 * map to the ItemManagement columns ITEM_MNG_SMT_REQ_ITEM_1 to _3. The grid cell handlers read
 * each row's slot back from m_GridBuilder to pick icons, counts and tooltips. The enchant button
 * checks silver, then materials, and sends a request chosen by where the item is stored. Back and
 * cancel both refresh the g4_13 list with the same UID.
 */
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using UnityEngine;

public class CSG4_16 : UIManager2 {
    /// <summary>
    /// Set only by OnMsg2, and only from a positive value; the item detail handlers return empty
    /// text while it is 0 or less.
    /// </summary>
    private long m_ItemUID;             // 보석 UID.
    /// <summary>
    /// Grid builder of the cost grid, kept so the cell handlers can read each row's slot number;
    /// null until UpdateGridControls meets the grid, and the cell handlers return empty text until
    /// then.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder;

    public CSG4_16()
        : base() {
    }

    protected override void OnDestroy() {
        Release();
    }

    protected override void InitUIManager() {
        // Each key is a control object name paired with the handler that supplies its content;
        // every handler sets resultType to say whether its string is label text, an image name or
        // nothing to draw.
        SpecialControlHandler.Add("g4_16_0_1_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_1_1_Name));
        SpecialControlHandler.Add("g4_16_0_1_1_Label", new ProcessSpecialControlFn(Onxxx_g4_11_1_1_2_Label));
        SpecialControlHandler.Add("g4_16_0_2_0_1_Rarity", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_1_0_BG_Rarity));
        SpecialControlHandler.Add("g4_16_0_2_0_2_Icon", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_1_1_Icon));
        SpecialControlHandler.Add("g4_16_0_2_1_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_2_1_Name));
        SpecialControlHandler.Add("g4_16_0_2_1_1_Value", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_2_2_Value));
        SpecialControlHandler.Add("g4_16_0_2_2_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_3_1_Name));
        SpecialControlHandler.Add("g4_16_0_2_2_1_Value", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_3_2_Value));
        SpecialControlHandler.Add("g4_16_0_2_3_0_Label", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_3_2_Value));
        SpecialControlHandler.Add("g4_16_0_2_4_0_Label", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_3_4_Value));
        SpecialControlHandler.Add("g4_16_0_2_3_1_0_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_4_1_1_1_Name));
        SpecialControlHandler.Add("g4_16_0_2_3_1_0_1_Value", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_4_1_1_2_Value));
        SpecialControlHandler.Add("g4_16_0_2_4_1_0_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_5_1_1_1_Name));
        SpecialControlHandler.Add("g4_16_0_2_4_1_0_1_Value", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_5_1_1_2_Value));
        SpecialControlHandler.Add("g4_11_1_2_6_1_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_6_1_Name));
        SpecialControlHandler.Add("g4_16_0_2_5_1_0_0_BG", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_6_2_1_0_BG));
        SpecialControlHandler.Add("g4_16_0_2_5_1_0_1_Rarity", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_6_2_1_1_BG_Rarity));
        SpecialControlHandler.Add("g4_16_0_2_5_1_0_2_Icon", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_6_2_1_2_Icon));
        SpecialControlHandler.Add("g4_16_0_2_5_1_0_3_Amount", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_6_2_1_3_Amount));
        SpecialControlHandler.Add("g4_16_0_3_0_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_3_1_1_Name));
        SpecialControlHandler.Add("g4_16_0_3_1_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_3_2_1_Name));

        // Button handlers are registered by method name after the control handlers are in place.
        InitButtonHandler();
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar) {
        // A message carrying 0 or a negative value keeps the previously shown item; the UID is
        // updated before the base handling runs.
        if (VarKeyValue > 0) {
            m_ItemUID = VarKeyValue;
        }

        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue) {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the cost grid is filled here; other grids get just the base behaviour, and a null
        // builder is ignored.
        if (a_GO.name == "g4_16_0_2_5_1_Grid" && null != a_GridBuilder) {
            // The data of the previous builder is cleared before it is replaced, so rebuilding the
            // grid does not keep rows from an earlier fill.
            if (null != m_GridBuilder) {
                m_GridBuilder.InitDataWithoutDelete(this);
            }

            m_GridBuilder = a_GridBuilder;
            List<long> indexList = GetItemIndexList(m_ItemUID);

            // KeyValue is the row position and par1 the cost slot; for slots [1, 2, 4], row 2 gets
            // par1 4, which the cell handlers turn into column ITEM_MNG_SMT_REQ_ITEM_3.
            for (int i = 0; i < indexList.Count; i++) {
                SortingData2 sortingData = new SortingData2();
                sortingData.KeyValue = i;
                sortingData.par1 = indexList[i];

                m_GridBuilder.AddData(i, sortingData);
            }

            // Rows are built only after all data is added, and the grid is then flagged to lay out
            // its children again for the new row count.
            m_GridBuilder.AddMakeTable(this, false);
            a_GO.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    public override void OnBackButton() {
        // Returning to the jewel list refreshes g4_13 with this UID, but only when that UI is
        // active; otherwise nothing is refreshed.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13")) {
            UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
            if (null != ui) {
                CSG4_13 ui4_13 = ui as CSG4_13;
                ui4_13.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
            }
        }
    }

    #region Touch_Handler

    protected void InitButtonHandler() {
        // Both buttons pass their GameObject to handlers found by name, so renaming a handler
        // breaks the binding silently.
        EventButtonAdder_ParamGameObject("g4_16_0_3_0_EnchantBtn", "OnClick_g4_11_1_3_1_EnchantBtn");
        EventButtonAdder_ParamGameObject("g4_16_0_3_1_CancelBtn", "OnClick_g4_11_1_3_2_CancelBtn");
    }

    private void OnClick_g4_11_1_3_1_EnchantBtn(GameObject a_GO) {
        // Silver is checked first, so a player short of both sees only the silver message; the
        // request is sent only after both checks pass.
        if (IsEnoughSilver()) {
            if (CheckEnoughMaterial()) {
                LanvoTra.PlayerData.PlayerInfoManager csPlayerInfoManager = CSPlayer.Instance.myPlayerInfoManager;
                // The request depends on where the item sits: an inventory item is sent by its UID
                // alone, while an item held by a champion also needs the equip item ID the nation
                // data gives for it; if neither storage holds the UID, nothing is sent.
                if (csPlayerInfoManager.GetMyNation().IsStorageItemInventory(m_ItemUID)) {
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_SMT_ITEM_BIN_1(m_ItemUID);
                } else if (csPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID)) {
                    long equipItemID = csPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(m_ItemUID);
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_SMT_ITEMINCMD_BIN_1(equipItemID, m_ItemUID);
                }
            } else {
                // CheckEnoughMaterial may already have posted a message for specific material
                // TIDs, and this general shortage message follows it.
                MsgSystem2.Instance.OnMessage("SYS_JEWEL_PIECE_LACK", 0, 0, null, null, null);
            }
        } else {
            MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
        }
    }

    private void OnClick_g4_11_1_3_2_CancelBtn(GameObject a_GO) {
        // Same refresh as OnBackButton, so cancelling and going back leave the g4_13 list in the
        // same state.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13")) {
            UIManager2 ui = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
            if (null != ui) {
                CSG4_13 ui4_13 = ui as CSG4_13;
                ui4_13.UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
            }
        }
    }

    #endregion

    #region Ui_Handler

    /// <summary>
    /// 이름
    /// </summary>
    private string Onxxx_g4_11_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string returnStrVal = string.Empty;

        // For UID 0 or less the label stays empty.
        if (m_ItemUID > 0) {
            returnStrVal = CSItemBasicInfo.Instance.GetItemName(m_ItemUID);

            long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
            // The level suffix appears only above 0: a name "Ruby" at level 3 gives "Ruby +3",
            // while level 0 gives just "Ruby".
            if (itemCurEnchantLV > 0) {
                returnStrVal = returnStrVal + " +" + itemCurEnchantLV.ToString();
            }
        }

        return returnStrVal;
    }

    /// <summary>
    /// 이름
    /// </summary>
    private string Onxxx_g4_11_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_11__1");
    }

    /// <summary>
    /// 보석 레어도 Bg
    /// </summary>
    private string Onxxx_g4_11_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string returnStrVal = string.Empty;

        // The rarity is read from the owned item and then turned into a background image name.
        if (m_ItemUID > 0) {
            long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
            returnStrVal = CSItemBasicInfo.Instance.GetRarityBGString(itemRarity);
        }

        return returnStrVal;
    }

    /// <summary>
    /// 아이템 리소스ID
    /// </summary>
    private string Onxxx_g4_11_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string returnStrVal = string.Empty;

        if (m_ItemUID > 0) {
            returnStrVal = CSItemBasicInfo.Instance.GetItemIconName(m_ItemUID);
        }

        return returnStrVal;
    }

    /// <summary>
    /// 보석 유형
    /// </summary>
    private string Onxxx_g4_11_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string returnStrVal = string.Empty;

        if (m_ItemUID > 0) {
            returnStrVal = CSUtils.GetLocalString("CSG4_11__2");
        }

        return returnStrVal;
    }

    /// <summary>
    /// 보석유형 스트링
    /// </summary>
    private string Onxxx_g4_11_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder sbValue = new StringBuilder();

        // The text is wrapped as colour prefix, type name, "[-]"; in NGUI label markup "[-]"
        // closes the colour opened by the hex prefix.
        if (m_ItemUID > 0) {
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
            long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
            sbValue.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(itemRarity));
            sbValue.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", itemTID));
            sbValue.Append("[-]");
        }

        return sbValue.ToString();
    }

    /// <summary>
    /// 아이템 이름
    /// </summary>
    private string Onxxx_g4_11_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string returnStrVal = string.Empty;

        if (m_ItemUID > 0) {
            returnStrVal = CSUtils.GetLocalString("CSG4_11__3");
        }

        return returnStrVal;
    }

    /// <summary>
    /// 아이템 레어도
    /// </summary>
    private string Onxxx_g4_11_1_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder sbValue = new StringBuilder();

        // Same colour wrapping as the type value, but the text comes from the ITEM_STR_RARITY
        // column of the item's TID.
        if (m_ItemUID > 0) {
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
            long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
            sbValue.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(itemRarity));
            sbValue.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", itemTID));
            sbValue.Append("[-]");
        }

        return sbValue.ToString();
    }

    /// <summary>
    /// 강화 후 아이템 레어도
    /// </summary>
    private string Onxxx_g4_11_1_2_3_4_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder sbValue = new StringBuilder();

        if (m_ItemUID > 0) {
            // Looks at the Item table row 100 above the item's own TID, e.g. TID 5001 reads row
            // 5101.
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID) + 100;
            // The rarity for that row comes straight from the Item table by TID rather than from
            // the owned item, and sets the colour prefix.
            long itemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", itemTID);
            sbValue.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(itemRarity));
            sbValue.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", itemTID));
            sbValue.Append("[-]");
        }

        return sbValue.ToString();
    }

    /// <summary>
    /// 속성 이름
    /// </summary>
    private string Onxxx_g4_11_1_2_4_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string returnStrVal = string.Empty;

        if (m_ItemUID > 0) {
            string name = string.Empty;
            string value = string.Empty;
            // Only the first out string is shown; the second is discarded.
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(m_ItemUID, out name, out value);
            returnStrVal = name;
        }

        return returnStrVal;
    }

    /// <summary>
    /// 속성 값
    /// </summary>
    private string Onxxx_g4_11_1_2_4_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string returnStrVal = string.Empty;

        if (m_ItemUID > 0) {
            string name = string.Empty;
            string value = string.Empty;
            // The current enchant level is passed, so the shown value follows the item's present
            // level; the text again comes from the first out string.
            long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);

            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(m_ItemUID, itemCurEnchantLV, out name, out value);
            returnStrVal = name;
        }

        return returnStrVal;
    }

    /// <summary>
    /// 강화된 속성 이름
    /// </summary>
    private string Onxxx_g4_11_1_2_5_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string returnStrVal = string.Empty;

        if (m_ItemUID > 0) {
            string name = string.Empty;
            string value = string.Empty;
            // Same lookup as the current ability name, so both name labels show the same text.
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(m_ItemUID, out name, out value);
            returnStrVal = name;
        }

        return returnStrVal;
    }

    /// <summary>
    /// 강화된 속성 값
    /// </summary>
    private string Onxxx_g4_11_1_2_5_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string returnStrVal = string.Empty;

        if (m_ItemUID > 0) {
            string name = string.Empty;
            string value = string.Empty;
            // Uses the same TID + 100 row as the rarity after enchant, passing level 0; an empty
            // first out string leaves the label empty.
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID) + 100;

            if (itemTID > 0) {
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(itemTID, 0, out name, out value);
                if (false == string.IsNullOrEmpty(name)) {
                    returnStrVal = name;
                }
            }
        }

        return returnStrVal;
    }

    /// <summary>
    /// 보석의 강화에 필요한 재료
    /// </summary>
    private string Onxxx_g4_11_1_2_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string returnStrVal = string.Empty;

        if (m_ItemUID > 0) {
            // The material heading is shown only when the item reports that it can be enchanted;
            // otherwise the label is empty.
            if (CSItemBasicInfo.Instance.IsItemEnchant(m_ItemUID) == true) {
                returnStrVal = CSUtils.GetLocalString("CSG4_11__4");
            }
        }

        return returnStrVal;
    }

    /// <summary>
    /// 보석의 강화에 필요한 재료 BG
    /// </summary>
    private string Onxxx_g4_11_1_2_6_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        // Draws nothing itself (resultType None); its work is wiring the tooltip on the cell.
        resultType = ScriptNameType.None;
        string returnStrVal = string.Empty;

        if (null != m_GridBuilder) {
            long index = m_GridBuilder.GetSortData_Par1((int)keyValue);
            // Only material rows (slot 2 and up) get a tooltip; the silver row at slot 1 does not.
            if (index > 1) {
                long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
                if (itemManagementTID > 0) {
                    string strReqItemColName = string.Empty;
                    // Slot n maps to material column n - 1, e.g. slot 2 reads
                    // ITEM_MNG_SMT_REQ_ITEM_1.
                    strReqItemColName = "ITEM_MNG_SMT_REQ_ITEM_" + (index - 1);

                    long itemMaterilalTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strReqItemColName, itemManagementTID);
                    if (itemMaterilalTID > 0) {
                        // Earlier events on this cell are removed first, so each redraw replaces
                        // the press and release pair instead of adding another.
                        TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemMaterilalTID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemMaterilalTID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                    }
                }
            }
        }

        return returnStrVal;
    }

    /// <summary>
    /// 보석의 강화에 필요한 재료 Bg
    /// </summary>
    private string Onxxx_g4_11_1_2_6_2_1_1_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string returnStrVal = string.Empty;

        if (null != m_GridBuilder) {
            // Like the tooltip handler, only material slots get a rarity background; the silver
            // row stays empty.
            long index = m_GridBuilder.GetSortData_Par1((int)keyValue);
            if (index > 1) {
                long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
                if (itemManagementTID > 0) {
                    long itemMaterilalTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_ITEM_" + (index - 1), itemManagementTID);
                    if (itemMaterilalTID > 0) {
                        returnStrVal = CSItemBasicInfo.Instance.GetItemRarityBGNameTID(itemMaterilalTID);
                    }
                }
            }
        }

        return returnStrVal;
    }

    /// <summary>
    /// 보석의 강화에 필요한 재료 아이템 리소스ID
    /// </summary>
    private string Onxxx_g4_11_1_2_6_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.ImageName;
        string returnStrVal = string.Empty;

        if (null != m_GridBuilder) {
            long index = m_GridBuilder.GetSortData_Par1((int)keyValue);
            // Slot 1 shows the silver currency icon; higher slots show the ITEM_ICON of the
            // material in column slot - 1.
            if (index == 1) {
                returnStrVal = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.Silver);
            } else if (index > 1) {     //1:실버 2~: 재료
                long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
                if (itemManagementTID > 0) {
                    string strReqItemColName = string.Empty;
                    if (index >= 2) {
                        strReqItemColName = "ITEM_MNG_SMT_REQ_ITEM_" + (index - 1);
                    }

                    long itemMaterilalTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strReqItemColName, itemManagementTID);
                    if (itemMaterilalTID > 0) {
                        returnStrVal = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemMaterilalTID);
                    }
                }
            }
        }

        return returnStrVal;
    }

    /// <summary>
    /// 보석의 강화에 필요한 재료 재료 갯수
    /// </summary>
    private string Onxxx_g4_11_1_2_6_2_1_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        StringBuilder sbValue = new StringBuilder();

        if (null != m_GridBuilder) {
            long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
            if (itemManagementTID > 0) {
                long itemCount = 0;
                long reqCount = 0;

                long index = m_GridBuilder.GetSortData_Par1((int)keyValue);
                // The silver row compares current silver with ITEM_MNG_SMT_REQ_SILVER and picks
                // the default or red colour.
                if (index == 1) {
                    itemCount = CSPlayer.Instance.GetMySilver();
                    reqCount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_SILVER", itemManagementTID);
                    if (itemCount >= reqCount) {
                        sbValue.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                    } else {
                        sbValue.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                    }

                    // With 5,000 required and 12,000 owned the text is "5,000" in the default
                    // colour; owning 3,000 gives red. Grouping follows the current culture's N0
                    // format.
                    if (reqCount > 0) {
                        sbValue.Append(string.Format("{0:N0}", reqCount));
                        sbValue.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                    }
                } else if (index > 1) {
                    string strReqItemColName = string.Empty;
                    string strReqAmountColName = string.Empty;

                    strReqItemColName = string.Empty;
                    strReqAmountColName = string.Empty;

                    if (index >= 2) {
                        strReqItemColName = "ITEM_MNG_SMT_REQ_ITEM_" + (index - 1);
                        strReqAmountColName = "ITEM_MNG_SMT_REQ_AMOUNT_" + (index - 1);
                    }

                    // If the material column is missing or 0, both counts stay 0, and the reqCount
                    // check below leaves the text empty.
                    long itemMaterilalTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strReqItemColName, itemManagementTID);
                    if (itemMaterilalTID > 0) {
                        itemCount = CSItemBasicInfo.Instance.GetItemAmountTID(itemMaterilalTID);
                        reqCount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strReqAmountColName, itemManagementTID);
                    }

                    string strValueColor = string.Empty;
                    if (itemCount >= reqCount) {
                        strValueColor = CSReadOnly.LBL_COLOR_HEX_DEFAULT;
                    } else {
                        strValueColor = CSReadOnly.LBL_COLOR_HEX_BASE_RED;
                    }

                    // Shows owned/required, e.g. 3 owned of 10 required gives red "3/10", while 12
                    // of 10 gives default "12/10".
                    if (reqCount > 0) {
                        if (reqCount > itemCount) {
                            sbValue.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                        } else {
                            sbValue.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                        }

                        sbValue.Append(string.Format("{0:N0}/", itemCount));
                        sbValue.Append(string.Format("{0:N0}", reqCount));
                        sbValue.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                    }
                }
            }
        }

        return sbValue.ToString();
    }

    /// <summary>
    /// 강화
    /// </summary>
    private string Onxxx_g4_11_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_11__5");
    }

    /// <summary>
    /// 취소
    /// </summary>
    private string Onxxx_g4_11_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_11__6");
    }

    /// <summary>
    /// 추가할 KeyValue 리스트 얻기
    /// </summary>
    private List<long> GetItemIndexList(long a_ItemUID) {
        List<long> indexList = new List<long>();

        /// 첫 번째 인덱스는 무조건 추가.
        for (int i = 0; i < 4; i++) {
            if (0 == i) {
                indexList.Add(i + 1);
            } else {
                long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
                if (itemManagementTID > 0) {
                    long amount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_AMOUNT_" + i.ToString(), itemManagementTID);
                    long itemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_ITEM_" + i.ToString(), itemManagementTID);
                    // If materials 1 and 3 are set but 2 is not, the result is [1, 2, 4], so row
                    // positions and slot numbers can differ.
                    if (itemTID > 0 && amount > 0) {
                        indexList.Add(i + 1);
                    }
                }
            }
        }

        return indexList;
    }

    /// <summary>
    /// 실버 충분한지 판단하기.
    /// </summary>
    /// <returns></returns>
    private bool IsEnoughSilver() {
        bool bEnough = false;
        long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
        // Returns false when the item has no management TID; a required silver of 0 always passes.
        if (itemManagementTID > 0) {
            long itemCount = CSPlayer.Instance.GetMySilver();                                                                                   // 보유 수량.
            long reqCount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_SILVER", itemManagementTID);               // 요구 수량.
            if (itemCount >= reqCount) {
                bEnough = true;
            }
        }
        return bEnough;
    }

    /// <summary>
    /// 재료 아이템 충분한지 판단하기.
    /// </summary>
    /// <returns></returns>
    private bool IsEnoughMaterial() {
        bool bEnough = false;
        long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
        // Checks only the first material slot.
        if (itemManagementTID > 0) {
            long itemMaterilalTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_ITEM_1", itemManagementTID);
            if (itemMaterilalTID > 0) {
                long itemCount = CSItemBasicInfo.Instance.GetItemAmountTID(itemMaterilalTID);                                                   // 보유 수량.
                long reqCount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_AMOUNT_1", itemManagementTID);         // 요구 수량.
                if (itemCount >= reqCount) {
                    bEnough = true;
                }
            }
        }
        return bEnough;
    }

    /// <summary>
    /// 재료 충분한 지 원하는 단계 까지 체크하기.
    /// </summary>
    private bool CheckEnoughMaterial() {
        // Starts true, so an item with no management TID passes this check.
        bool bResult = true;

        long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
        if (itemManagementTID > 0) {
            long lackTid = 0;

            // Slots with no material TID are skipped; the loop stops at the first slot where the
            // owned count is below the required count.
            for (int i = 1; i <= 3; i++) {
                string strItemCol = "ITEM_MNG_SMT_REQ_ITEM_" + i;
                string strAmountCol = "ITEM_MNG_SMT_REQ_AMOUNT_" + i;

                long itemMaterilalTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strItemCol, itemManagementTID);
                if (itemMaterilalTID > 0) {
                    long itemCount = CSItemBasicInfo.Instance.GetItemAmountTID(itemMaterilalTID);                                   // 보유 수량.
                    long reqCount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strAmountCol, itemManagementTID);        // 요구 수량.

                    if (reqCount > itemCount) {
                        lackTid = itemMaterilalTID;
                        bResult = false;
                        break;
                    }
                }
            }

            // A message is posted only for these three material TIDs; a shortage of any other
            // material returns false with no message from here.
            if (false == bResult) {
                if (lackTid == 71027) {
                    MsgSystem2.Instance.OnMessage("SYS_LACK_ENCHANT_MATERIAL", 0, 0, null, null, null);
                } else if (lackTid == 71011) {
                    MsgSystem2.Instance.OnMessage("SYS_LACK_REINFORCE_MATERIAL_NoSelect", 0, 0, null, null, null);
                } else if (lackTid == 71031) {
                    MsgSystem2.Instance.OnMessage("SYS_LACK_ENCHANT_IRON", 0, 0, null, null, null);
                }
            }
        }

        return bResult;
    }

    /// <summary>
    /// Called by the tooltip manager when a material cell is pressed, with the material TID; opens
    /// s4_6 for it when the TID is positive.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_ItemTID) {
        if (a_ItemTID > 0) {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID, false);
        }
    }

    private void OnReleaseSelectUI(GameObject a_GO, long a_Index) {
        // Closes s4_6 on release only if it is present, so a release without a prior press does
        // nothing.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6")) {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
    }

    #endregion
}
