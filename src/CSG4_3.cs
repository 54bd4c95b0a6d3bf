/*
 * Builds the enchant screen for one equipment item: its name, rarity frame, icon, grade, the two
 * base ability values at the current and the next enchant level, and a grid of what the enchant
 * costs. OnMsg2 stores the item UID. The handlers registered in InitUIManager are looked up by
 * control name and return either a label text or an image name for each control.
 * UpdateGridControls fills the cost grid from GetMaterialItemList and keeps the builder in
 * m_MaterialGridBuilder, which the cell handlers and the press/release tooltip handlers read. The
 * enchant button checks silver, then every material, before sending a request packet. Back and
 * cancel both return to the g4_1 window with this item selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG4_3 : UIManager2
{
    /// <summary>
    /// UID of the item being enchanted. It is set from VarKeyValue in OnMsg2 and used by the cost
    /// lookups, the enchant request and the return to g4_1.
    /// </summary>
    private long m_ItemUID;
    /// <summary>
    /// Builder for the cost grid. It stays null until UpdateGridControls handles
    /// "g4_3_1_2_6_2_Grid", so the cell handlers check it before reading cell data.
    /// </summary>
    private NGUIGridBuilder m_MaterialGridBuilder;

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Maps control names to the handlers that produce their content. The rows prefixed g4_3_1_2_4
    /// read ability values at the current enchant level, the g4_3_1_2_5 rows read them at the next
    /// level, and the g4_3_1_2_6_2_1 rows belong to one cell of the cost grid.
    /// </summary>
    protected override void InitUIManager()
    {
        // Label-Control handler
        {
            SpecialControlHandler.Add("g4_3_1_1_1_Name", Onxxx_g4_3_1_1_1_Name);
            SpecialControlHandler.Add("g4_3_1_1_2_Label", Onxxx_g4_3_1_1_2_Label);

            SpecialControlHandler.Add("g4_3_1_2_1_0_BG_Rarity", Onxxx_g4_3_1_2_1_0_BG_Rarity);
            SpecialControlHandler.Add("g4_3_1_2_1_1_Icon", Onxxx_g4_3_1_2_1_1_Icon);
            SpecialControlHandler.Add("g4_3_1_2_1_2_0_Grade", Onxxx_g4_3_1_2_1_2_Grade);

            SpecialControlHandler.Add("g4_3_1_2_2_1_Name", Onxxx_g4_3_1_2_2_1_Name);
            SpecialControlHandler.Add("g4_3_1_2_2_2_Value", Onxxx_g4_3_1_2_2_2_Value);

            SpecialControlHandler.Add("g4_3_1_2_3_1_Name", Onxxx_g4_3_1_2_3_1_Name);
            SpecialControlHandler.Add("g4_3_1_2_4_1_1_1_Name", Onxxx_g4_3_1_2_4_1_1_1_Name);
            SpecialControlHandler.Add("g4_3_1_2_4_1_1_2_Value", Onxxx_g4_3_1_2_4_1_1_2_Value);

            SpecialControlHandler.Add("g4_3_1_2_4_1_2_1_Name", Onxxx_g4_3_1_2_4_1_2_1_Name);
            SpecialControlHandler.Add("g4_3_1_2_4_1_2_2_Value", Onxxx_g4_3_1_2_4_1_2_2_Value);

            SpecialControlHandler.Add("g4_3_1_2_5_1_1_1_Name", Onxxx_g4_3_1_2_5_1_1_1_Name);
            SpecialControlHandler.Add("g4_3_1_2_5_1_1_2_Value", Onxxx_g4_3_1_2_5_1_1_2_Value);

            SpecialControlHandler.Add("g4_3_1_2_5_1_2_1_Name", Onxxx_g4_3_1_2_5_1_2_1_Name);
            SpecialControlHandler.Add("g4_3_1_2_5_1_2_2_Value", Onxxx_g4_3_1_2_5_1_2_2_Value);

            SpecialControlHandler.Add("g4_3_1_4_4_Arrow", Onxxx_g4_3_1_4_4_Arrow);

            SpecialControlHandler.Add("g4_3_1_2_6_1_Name", Onxxx_g4_3_1_2_6_1_Name);

            SpecialControlHandler.Add("g4_3_1_2_6_2_1_0_BG", Onxxx_g4_3_1_2_6_2_1_0_BG);
            SpecialControlHandler.Add("g4_3_1_2_6_2_1_1_BG_Rarity", Onxxx_g4_3_1_2_6_2_1_1_BG_Rarity);
            SpecialControlHandler.Add("g4_3_1_2_6_2_1_2_Icon", Onxxx_g4_3_1_2_6_2_1_2_Icon);
            SpecialControlHandler.Add("g4_3_1_2_6_2_1_3_Amount", Onxxx_g4_3_1_2_6_2_1_3_Amount);

            SpecialControlHandler.Add("g4_3_1_3_1_1_Name", Onxxx_g4_3_1_3_1_1_Name);
            SpecialControlHandler.Add("g4_3_1_3_2_1_Name", Onxxx_g4_3_1_3_2_1_Name);
        }

        InitButtonHandler();
        InitToggleHandler();
    }

    /// <summary>
    /// Uses the same steps as the cancel button: if the g4_1 window is registered, its sort is
    /// reset and this item is selected again as an EQUIP item. The champion flag tells g4_1 whether
    /// the item is held by a champion.
    /// </summary>
    public override void OnBackButton()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_1"))
        {
            UIManager2 mgr = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
            if (mgr != null)
            {
                bool isChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
                CSG4_1 g4_1 = (CSG4_1)mgr;
                g4_1.OnResetSortUI();
                g4_1.OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, isChampion);
            }
        }
    }

    /// <summary>
    /// The UID is stored before the base call, so it is already set for anything that call
    /// triggers.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        m_ItemUID = VarKeyValue;
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    /// <summary>
    /// The base update runs first; the extra work is only for the cost grid. Each cell's KeyValue
    /// is its index, and par1 holds the list entry: 0 stands for the silver cost and a positive
    /// value is a material item TID. For example, a silver cost plus materials in columns 1 and 3
    /// give three cells, indexed 0, 1 and 2, holding 0, TID1 and TID3.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);
        if (a_GO.name == "g4_3_1_2_6_2_Grid")
        {
            m_MaterialGridBuilder = a_GridBuilder;
            // The builder's data is reset here before the cells are added again, so a repeated
            // update does not stack cells on top of the old ones.
            m_MaterialGridBuilder.InitDataWithoutDelete(this);

            List<long> items = GetMaterialItemList();
            for (int index = 0; index < items.Count; ++index)
            {
                LanvoTra.SortingData2 curData = new LanvoTra.SortingData2();
                curData.KeyValue = index;
                if (items.Count > index)
                    curData.par1 = items[index];
                m_MaterialGridBuilder.AddData(index, curData);
            }

            // The table is built only after every cell has been added with AddData.
            m_MaterialGridBuilder.AddMakeTable(this, false);

            // Recenters the grid using the final cell count and the builder's per-cell width.
            SetGridSortingCenter(items.Count, m_MaterialGridBuilder._OneWidth);
        }
    }

    protected void InitButtonHandler()
    {
        // The handler names are passed as strings and must match the OnClick methods below.
        EventButtonAdder_ParamGameObject("g4_3_1_3_1_EnchantBtn", "OnClick_g4_3_1_3_1_EnchantBtn");
        EventButtonAdder_ParamGameObject("g4_3_1_3_2_CancelBtn", "OnClick_g4_3_1_3_2_CancelBtn");
    }
    protected void InitToggleHandler()
    {
    }

    #region Msg-Listener
    /// <summary>
    /// Runs the checks in order: silver first, then the materials column by column. Only when both
    /// pass is a request sent. An item in the inventory uses the single-UID packet. An item
    /// equipped on a champion also sends that champion's ID. An item that is in neither place sends
    /// nothing.
    /// </summary>
    private void OnClick_g4_3_1_3_1_EnchantBtn(GameObject a_GO)
    {
        if (IsEnoughSilver() == true)
        {
            // IsEnoughMaterial fills this with the TID of the first material that is missing or
            // short, so the right lack message can be chosen below.
            long materialID = 0;
            if (IsEnoughMaterial(ref materialID) == true)
            {
                bool isInventory = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemInventory(m_ItemUID);
                if (isInventory == true)
                {
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_IMPROVE_ITEM_BIN_1(m_ItemUID);
                }
                else
                {
                    bool isChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
                    if (isChampion == true)
                    {
                        long nChampionTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(m_ItemUID);
                        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_IMPROVE_ITEMINCMD_BIN_2(nChampionTID, m_ItemUID);
                    }
                }
            }
            else
            {
                // When fighting spirit is the missing material, a dedicated message is shown; any
                // other missing material gets the generic material message.
                if (materialID == CSReadOnly.DEF_ITEM_TID_FSPIRIT)
                    MsgSystem2.Instance.OnMessage("SYS_LACK_FIGHTINGSPIRIT", 0, 0, null, null, null);
                else
                    MsgSystem2.Instance.OnMessage("SYS_LACK_REINFORCE_MATERIAL_NoSelect", 0, 0, null, null, null);
            }
        }
        else
        {
            MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
        }
    }

    private void OnClick_g4_3_1_3_2_CancelBtn(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_1"))
        {
            UIManager2 mgr = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
            if (mgr != null)
            {
                bool isChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
                CSG4_1 g4_1 = (CSG4_1)mgr;
                g4_1.OnResetSortUI();
                g4_1.OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, isChampion);
            }
        }
    }
    #endregion

    #region Item-Information
    /// <summary>
    /// Returns the item name, with the enchant level appended when it is above zero. For example,
    /// an item at enchant level 3 gets " +3" added. A keyValue of 0 or less yields an empty label.
    /// </summary>
    private string Onxxx_g4_3_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;

        if (keyValue > 0)
        {
            strReturn = CSItemBasicInfo.Instance.GetItemName(keyValue);
            long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
            if (enchantLV > 0)
                strReturn += " +" + enchantLV.ToString();
        }

        return strReturn;
    }
    private string Onxxx_g4_3_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_3__1");
    }

    /// <summary>
    /// Treats keyValue as an item UID and returns the grade background image name for it, or an
    /// empty string when keyValue is not positive.
    /// </summary>
    private string Onxxx_g4_3_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strReturn = string.Empty;

        if (keyValue > 0)
        {
            strReturn = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(keyValue);
        }

        return strReturn;
    }
    private string Onxxx_g4_3_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            strReturn = CSItemBasicInfo.Instance.GetItemIconName(keyValue);
        }
        return strReturn;
    }
    /// <summary>
    /// Returns no text or image (ResultType None). The grade display is built on the control itself
    /// by UpdateItemGradeGrid.
    /// </summary>
    private string Onxxx_g4_3_1_2_1_2_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (a_KeyValue > 0)
        {
            TSingleton<CSUIManagerUtils>.Instance.UpdateItemGradeGrid(a_GO, a_KeyValue);
        }
        return string.Empty;
    }

    private string Onxxx_g4_3_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            strReturn = CSUtils.GetLocalString("CSG4_3__2");
        }
        return strReturn;
    }
    /// <summary>
    /// Looks up the type name through the item's TID and wraps it in the color of the item's
    /// current grade. The trailing "[-]" ends that NGUI color tag so later text is not colored.
    /// </summary>
    private string Onxxx_g4_3_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (keyValue > 0)
        {
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(keyValue);
            long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(keyValue);
            long itemGradeTID = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(itemTID);
            builder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemGradeTID));
            builder.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", itemTID));
            builder.Append("[-]");
        }
        return builder.ToString();
    }
    private string Onxxx_g4_3_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;

        if (keyValue > 0)
        {
            strReturn = CSUtils.GetLocalString("CSG4_3__3");
        }

        return strReturn;
    }
    /// <summary>
    /// GetItemBaseAbilityName yields two ability names; this handler takes the first and the one
    /// below takes the second. The same pairing repeats for the next-level row.
    /// </summary>
    private string Onxxx_g4_3_1_2_4_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            string ability1, ability2; 
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out ability1, out ability2);
            strReturn = ability1;
        }
        return strReturn;
    }
    /// <summary>
    /// The value is computed at the item's current enchant level, so this row shows what the item
    /// has now.
    /// </summary>
    private string Onxxx_g4_3_1_2_4_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            string value1, value2;
            long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, enchantLV, out value1, out value2);
            strReturn = value1;
        }
        return strReturn;
    }
    private string Onxxx_g4_3_1_2_4_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            string ability1, ability2;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out ability1, out ability2);
            strReturn = ability2;
        }
        return strReturn;
    }
    private string Onxxx_g4_3_1_2_4_1_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            string value1, value2;
            long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, enchantLV, out value1, out value2);
            strReturn = value2;
        }
        return strReturn;
    }

    private string Onxxx_g4_3_1_2_5_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            string ability1, ability2;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out ability1, out ability2);
            strReturn = ability1;
        }
        return strReturn;
    }
    /// <summary>
    /// Shows the first ability at enchant level current + 1; for example, an item at +4 shows its
    /// level 5 value. It stays empty for items that IsItemReinforce rejects.
    /// </summary>
    private string Onxxx_g4_3_1_2_5_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0 && CSItemBasicInfo.Instance.IsItemReinforce(keyValue))
        {
            string value1, value2;
            long nextEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue) + 1;
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, nextEnchantLV, out value1, out value2);
            strReturn = value1;
        }
        return strReturn;
    }
    private string Onxxx_g4_3_1_2_5_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            string ability1, ability2;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out ability1, out ability2);
            strReturn = ability2;
        }
        return strReturn;
    }
    /// <summary>
    /// Same as the handler above, but for the second ability value at the next level.
    /// </summary>
    private string Onxxx_g4_3_1_2_5_1_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;
        if (keyValue > 0 && CSItemBasicInfo.Instance.IsItemReinforce(keyValue))
        {
            string value1, value2;
            long nextEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue) + 1;
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, nextEnchantLV, out value1, out value2);
            strReturn = value2;
        }
        return strReturn;
    }
    /// <summary>
    /// Only moves the control and returns no content. The arrow's height depends on whether the
    /// second ability value at the current level is empty, which is the same value shown by the
    /// g4_3_1_2_4_1_2_2 row.
    /// </summary>
    private string Onxxx_g4_3_1_4_4_Arrow(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strReturn = string.Empty;
        if (keyValue > 0)
        {
            string value1, value2;
            long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, enchantLV, out value1, out value2);
            Vector3 localPosition = cgo.transform.localPosition;
            if (string.IsNullOrEmpty(value2) == true)
                localPosition.y = 55f;
            else
                localPosition.y = 45f;
            cgo.transform.localPosition = localPosition;
        }
        return strReturn;
    }
    #endregion

    #region Item-Enchant
    /// <summary>
    /// The heading for the cost section appears only for items that IsItemReinforce accepts, which
    /// is the same condition GetEnchantItemTID uses.
    /// </summary>
    private string Onxxx_g4_3_1_2_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;

        if (keyValue > 0 && CSItemBasicInfo.Instance.IsItemReinforce(keyValue))
            strReturn = CSUtils.GetLocalString("CSG4_3__4");

        return strReturn;
    }

    /// <summary>
    /// keyValue here is the cell index given in UpdateGridControls. Every cell that exists,
    /// including the silver cell, gets press and release events. The event strings name
    /// OnPressSelectUI and OnReleaseSelectUI below.
    /// </summary>
    private string Onxxx_g4_3_1_2_6_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string strReturn = string.Empty;

        LanvoTra.SortingData2 cData;
        if (m_MaterialGridBuilder != null && m_MaterialGridBuilder.GetSortData((int)keyValue, out cData) == true)
        {
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }

        return strReturn;
    }
    /// <summary>
    /// The silver cell (par1 0) gets no rarity frame; material cells get the frame for their TID.
    /// </summary>
    private string Onxxx_g4_3_1_2_6_2_1_1_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strReturn = string.Empty;

        LanvoTra.SortingData2 cData;
        if (m_MaterialGridBuilder != null && m_MaterialGridBuilder.GetSortData((int)keyValue, out cData) == true && cData.par1 > 0)
        {
            strReturn = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(cData.par1);
        }

        return strReturn;
    }
    /// <summary>
    /// par1 0 returns the gold money icon straight away, and a material returns the ITEM_ICON
    /// column from the Item CSV for its TID.
    /// </summary>
    private string Onxxx_g4_3_1_2_6_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strReturn = string.Empty;

        LanvoTra.SortingData2 cData;
        if (m_MaterialGridBuilder != null && m_MaterialGridBuilder.GetSortData((int)keyValue, out cData) == true)
        {
            if (cData.par1 == 0)
                return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.Gold);
            else if (cData.par1 > 0)
            {
                strReturn = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", cData.par1);
            }
        }

        return strReturn;
    }
    /// <summary>
    /// The silver cell shows only the required amount, in red when the player owns less. A material
    /// cell shows owned/required and turns red when owned is below required. For example, owning 3
    /// of a required 5 gives a red "3/5". Amounts use the N0 format, so they get group separators
    /// from the current culture.
    /// </summary>
    private string Onxxx_g4_3_1_2_6_2_1_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strReturn = string.Empty;

        LanvoTra.SortingData2 cData;
        if (m_MaterialGridBuilder != null && m_MaterialGridBuilder.GetSortData((int)keyValue, out cData) == true)
        {
            string colorHEX = CSReadOnly.LBL_COLOR_HEX_DEFAULT;

            if (cData.par1 == 0)
            {
                long reqSilverAmount = GetEnchantRequestSilver(m_ItemUID);
                long ownSilverAmount = CSPlayer.Instance.GetPlayerData(0, (long)LanvoTra.DataType.Gold);

                if (reqSilverAmount > ownSilverAmount)
                    colorHEX = CSReadOnly.LBL_COLOR_HEX_BASE_RED;
                strReturn = string.Format(colorHEX + "{0:N0}[-]", reqSilverAmount);
            }
            else if (cData.par1 > 0)
            {
                long ownItemAmount = 0;
                long reqItemAmount = 0;
                // The required amount is found by scanning the management columns for the first
                // one whose TID equals this cell's material. If no column matches, the required
                // amount stays 0.
                for (long column = 1; column <= CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; ++column)
                {
                    if (GetEnchantItemTID(m_ItemUID, column) == cData.par1)
                    {
                        reqItemAmount = GetEnchantItemAmount(m_ItemUID, column);
                        break;
                    }
                }
                // A material the player does not hold at all counts as owning 0.
                LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(cData.par1);
                if (item != null)
                {
                    ownItemAmount = item.GetVarValue((long)LanvoTra.ItemData.DataType.Amount);
                }
                if (reqItemAmount > ownItemAmount)
                {
                    colorHEX = CSReadOnly.LBL_COLOR_HEX_BASE_RED;

                    strReturn = colorHEX;
                    strReturn += CSUtils.Instance.GetString_Currency(ownItemAmount);
                    strReturn += string.Format("/{0:N0}[-]", reqItemAmount);
                }
                else
                {
                    strReturn = colorHEX;
                    strReturn += CSUtils.Instance.GetString_Currency(ownItemAmount);
                    strReturn += string.Format("/{0:N0}[-]", reqItemAmount);
                }
            }
        }

        return strReturn;
    }

    private string Onxxx_g4_3_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_3__5");
    }
    private string Onxxx_g4_3_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_3__6");
    }
    #endregion

    #region Grid Center Position
    /// <summary>
    /// Shifts the grid left by half its total span so the cells sit around x = 0. For example, 3
    /// cells 100 apart move the grid to x = -100, which puts the cells at -100, 0 and 100. A count
    /// of 0 leaves the grid where it is.
    /// </summary>
    private void SetGridSortingCenter(long a_Count, float a_Interval)
    {
        if (a_Count > 0)
        {
            Transform transform = GetUIGameObject("g4_3_1_2_6_2_Grid");
            if (transform != null)
                transform.localPosition = new Vector3(-(((float)a_Count - 1) * a_Interval / 2.0f), transform.localPosition.y, 0);
        }
    }
    #endregion

    #region Item-Meterial
    /// <summary>
    /// Builds the cost list in display order: a 0 entry for silver comes first when silver is
    /// needed, then each non-zero material TID from columns 1 through DEF_ITEM_MNG_COLUMN_COUNT, in
    /// column order. The silver entry does not depend on IsItemReinforce, but the material entries
    /// do, through GetEnchantItemTID.
    /// </summary>
    private List<long> GetMaterialItemList()
    {
        List<long> items = new List<long>();

        long silver = GetEnchantRequestSilver(m_ItemUID);
        if (silver > 0)
        {
            items.Add(0);
        }

        long materialCount = CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT;
        for (long index = 1; index <= materialCount; ++index)
        {
            long materialID = GetEnchantItemTID(m_ItemUID, index);
            if (materialID > 0)
            {
                items.Add(materialID);
            }
        }

        return items;
    }

    #region Service-Function
    /// <summary>
    /// Reads the silver cost from the ItemManagement row of the item's management TID. It returns 0
    /// when the UID is not positive or the item has no management TID.
    /// </summary>
    private long GetEnchantRequestSilver(long a_ItemUID)
    {
        long strReturn = 0;

        if (a_ItemUID > 0)
        {
            long mngTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
            if (mngTID > 0)
            {
                strReturn = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_IMP_REQ_SILVER", mngTID);
            }
        }

        return strReturn;
    }

    /// <summary>
    /// Returns the material TID for one column; for example, column 2 reads
    /// "ITEM_MNG_IMP_REQ_ITEM_2". It returns 0 when the item cannot be reinforced or has no
    /// management TID. Callers treat 0 as an empty column.
    /// </summary>
    private long GetEnchantItemTID(long a_ItemUID, long a_ItemKEY)
    {
        long strReturn = 0;

        if (CSItemBasicInfo.Instance.IsItemReinforce(a_ItemUID))
        {
            long mngTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
            if (mngTID > 0)
            {
                string key = "ITEM_MNG_IMP_REQ_ITEM_"+ ((int)a_ItemKEY).ToString();
                strReturn = CSVDataParser.Instance.GetCSVIntData("ItemManagement", key, mngTID);
            }
        }

        return strReturn;
    }
    /// <summary>
    /// Reads the matching "ITEM_MNG_IMP_REQ_AMOUNT_n" column, so the same column number ties a
    /// material TID to its required amount.
    /// </summary>
    private long GetEnchantItemAmount(long a_ItemUID, long a_ItemKEY)
    {
        long strReturn = 0;

        if (CSItemBasicInfo.Instance.IsItemReinforce(a_ItemUID))
        {
            long mngTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
            if (mngTID > 0)
            {
                string key = "ITEM_MNG_IMP_REQ_AMOUNT_" + ((int)a_ItemKEY).ToString();
                strReturn = CSVDataParser.Instance.GetCSVIntData("ItemManagement", key, mngTID);
            }
        }

        return strReturn;
    }

    /// <summary>
    /// Having exactly the required silver counts as enough. For example, with 1000 required and
    /// 1000 owned, the check passes.
    /// </summary>
    private bool IsEnoughSilver()
    {
        long reqSilverAmount = GetEnchantRequestSilver(m_ItemUID);
        long ownSilverAmount = CSPlayer.Instance.GetPlayerData(0, (long)LanvoTra.DataType.Gold);

        if (reqSilverAmount > ownSilverAmount)
            return false;
        return true;
    }
    /// <summary>
    /// Returns false at the first column whose material is either not held or held in a smaller
    /// amount than required, and reports that TID through materialID. Empty columns are skipped.
    /// When it returns true, materialID is left unchanged.
    /// </summary>
    private bool IsEnoughMaterial(ref long materialID)
    {
        long materialCount = CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT;
        for (long index = 1; index <= materialCount; ++index)
        {
            long material_TID = GetEnchantItemTID(m_ItemUID, index);
            if (material_TID > 0)
            {
                LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(material_TID);
                if (item != null)
                {
                    long reqItemAmount = GetEnchantItemAmount(m_ItemUID, index);
                    long ownItemAmount = item.GetVarValue((long)LanvoTra.ItemData.DataType.Amount);
                    if (reqItemAmount > ownItemAmount)
                    {
                        materialID = material_TID;
                        return false;
                    }
                }
                else
                {
                    materialID = material_TID;
                    return false;
                }
            }
        }
        return true;
    }
    #endregion
    #endregion

    #region Interface
    /// <summary>
    /// Opens the s4_6 window for the material in the pressed cell. The silver cell (par1 0) opens
    /// nothing.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_Index)
    {
        LanvoTra.SortingData2 sData;
        if (m_MaterialGridBuilder.GetSortData((int)a_Index, out sData) == true && sData.par1 > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, sData.par1, false);
        }
    }
    /// <summary>
    /// Closes s4_6 when the press is released, but only if that window is registered at the time.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
    }
    #endregion
}
