/*
 * Drives a UI panel for one item, chosen by the UID received in OnMsg2. The panel shows the item's
 * current values next to values read from the item table row whose key is one past the item's TID.
 * It also lists the silver and up to three materials that the item's management row asks for.
 * Named controls are bound in InitUIManager to handler methods; each handler reads m_ItemUID and
 * returns either label text or a sprite name. The requirement list is built as a grid in
 * UpdateGridControls. Each grid row stores an index (1 for silver, n for material n-1) that the
 * cell handlers read back through m_GridBuilder. The enchant button checks silver, then materials,
 * then where the item is stored before sending a request; back and cancel both hand the item to
 * the "g4_1" panel if it is active.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG4_11 : UIManager2
{

    /// <summary>
    /// UID of the item on show; 0 means none, and most item handlers return an empty string unless
    /// it is positive. Only OnMsg2 sets it, and only with a positive value, so it keeps the last
    /// item until another positive UID arrives.
    /// </summary>
    private long m_ItemUID = 0;
    /// <summary>
    /// Builder of the requirement grid, kept from the last UpdateGridControls pass for that grid.
    /// It is null before then, and every grid cell handler returns nothing while it is null. Each
    /// row's par1 holds a requirement index from GetItemIndexList.
    /// </summary>
    private NGUIGridBuilder m_GridBuilder;

    public CSG4_11()
    {

    }

    /// <summary>
    /// Hands teardown to Release when Unity destroys this panel.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Returns to the "g4_1" panel only if it is active: it resets that panel's sorting and
    /// reselects this item in the EQUIP window. The flag passed with it says whether the item sits
    /// in champion storage. If "g4_1" is not active, nothing happens here.
    /// </summary>
    public override void OnBackButton()
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1") == true)
        {
            UIManager2 oUIManager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

            if (oUIManager2 != null)
            {
                bool bIsCapsuleItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);

                ((CSG4_1)oUIManager2).OnResetSortUI();
                ((CSG4_1)oUIManager2).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, bIsCapsuleItem);
            }
        }
    }

    /// <summary>
    /// Handlers are keyed by control name, so a control renamed in the prefab needs its key renamed
    /// here too. Each handler sets resultType: StringName when the string is label text, ImageName
    /// when it is a sprite name, and None when the handler changes the control itself and returns
    /// an empty string.
    /// </summary>
    protected override void InitUIManager()
    {
        // Title line (item name with its level) and the fixed caption.
        SpecialControlHandler.Add("g4_11_1_1_1_Name", Onxxx_g4_11_1_1_1_Name);
        SpecialControlHandler.Add("g4_11_1_1_2_Label", Onxxx_g4_11_1_1_2_Label);

        // Rarity background, icon and grade sprites of the item itself.
        SpecialControlHandler.Add("g4_11_1_2_1_0_BG_Rarity", Onxxx_g4_11_1_2_1_0_BG_Rarity);
        SpecialControlHandler.Add("g4_11_1_2_1_1_Icon", Onxxx_g4_11_1_2_1_1_Icon);
        SpecialControlHandler.Add("g4_11_1_2_1_2_Grade", Onxxx_g4_11_1_2_1_2_Grade);

        SpecialControlHandler.Add("g4_11_1_2_2_1_Name", Onxxx_g4_11_1_2_2_1_Name);
        SpecialControlHandler.Add("g4_11_1_2_2_2_Value", Onxxx_g4_11_1_2_2_2_Value);

        // _3_2 shows rarity text taken from the item's own TID, and _3_4 shows it from the row one
        // past that TID.
        SpecialControlHandler.Add("g4_11_1_2_3_1_Name", Onxxx_g4_11_1_2_3_1_Name);
        SpecialControlHandler.Add("g4_11_1_2_3_2_Value", Onxxx_g4_11_1_2_3_2_Value);
        SpecialControlHandler.Add("g4_11_1_2_3_4_Value", Onxxx_g4_11_1_2_3_4_Value);

        // The _4_ group shows the item's current base ability and sub-ability slots 1 to 4. The
        // _5_ group uses the same layout, but its value rows and slots come from the row one past
        // the item's TID.
        SpecialControlHandler.Add("g4_11_1_2_4_1_1_1_Name", Onxxx_g4_11_1_2_4_1_1_1_Name);
        SpecialControlHandler.Add("g4_11_1_2_4_1_1_2_Value", Onxxx_g4_11_1_2_4_1_1_2_Value);
        SpecialControlHandler.Add("g4_11_1_2_4_1_2_1_Name", Onxxx_g4_11_1_2_4_1_2_1_Name);
        SpecialControlHandler.Add("g4_11_1_2_4_1_2_2_Value", Onxxx_g4_11_1_2_4_1_2_2_Value);

        SpecialControlHandler.Add("g4_11_1_2_4_2_1_Ability", Onxxx_g4_11_1_2_4_2_1_Ability);
        SpecialControlHandler.Add("g4_11_1_2_4_2_2_Ability", Onxxx_g4_11_1_2_4_2_2_Ability);
        SpecialControlHandler.Add("g4_11_1_2_4_2_3_Ability", Onxxx_g4_11_1_2_4_2_3_Ability);
        SpecialControlHandler.Add("g4_11_1_2_4_2_4_Ability", Onxxx_g4_11_1_2_4_2_4_Ability);

        SpecialControlHandler.Add("g4_11_1_2_5_1_1_1_Name", Onxxx_g4_11_1_2_5_1_1_1_Name);
        SpecialControlHandler.Add("g4_11_1_2_5_1_1_2_Value", Onxxx_g4_11_1_2_5_1_1_2_Value);
        SpecialControlHandler.Add("g4_11_1_2_5_1_2_1_Name", Onxxx_g4_11_1_2_5_1_2_1_Name);
        SpecialControlHandler.Add("g4_11_1_2_5_1_2_2_Value", Onxxx_g4_11_1_2_5_1_2_2_Value);

        SpecialControlHandler.Add("g4_11_1_2_5_2_1_Ability", Onxxx_g4_11_1_2_5_2_1_Ability);
        SpecialControlHandler.Add("g4_11_1_2_5_2_2_Ability", Onxxx_g4_11_1_2_5_2_2_Ability);
        SpecialControlHandler.Add("g4_11_1_2_5_2_3_Ability", Onxxx_g4_11_1_2_5_2_3_Ability);
        SpecialControlHandler.Add("g4_11_1_2_5_2_4_Ability", Onxxx_g4_11_1_2_5_2_4_Ability);

        // Cells of the requirement grid. Their handlers treat keyValue as the row key and use it
        // to fetch the index stored in that row's par1.
        SpecialControlHandler.Add("g4_11_1_2_6_1_Name", Onxxx_g4_11_1_2_6_1_Name);
        SpecialControlHandler.Add("g4_11_1_2_6_2_1_0_BG", Onxxx_g4_11_1_2_6_2_1_0_BG);
        SpecialControlHandler.Add("g4_11_1_2_6_2_1_1_BG_Rarity", Onxxx_g4_11_1_2_6_2_1_1_BG_Rarity);
        SpecialControlHandler.Add("g4_11_1_2_6_2_1_2_Icon", Onxxx_g4_11_1_2_6_2_1_2_Icon);
        SpecialControlHandler.Add("g4_11_1_2_6_2_1_3_Amount", Onxxx_g4_11_1_2_6_2_1_3_Amount);

        SpecialControlHandler.Add("g4_11_1_3_1_1_Name", Onxxx_g4_11_1_3_1_1_Name);
        SpecialControlHandler.Add("g4_11_1_3_2_1_Name", Onxxx_g4_11_1_3_2_1_Name);

        InitButtonHandler();
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        // A VarKeyValue of 0 or less leaves the previous UID in place, so a message without an
        // item key does not clear the item. The base call still runs either way.
        if (VarKeyValue > 0)
        {
            m_ItemUID = VarKeyValue;
        }

        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    // NGUITABLE
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the requirement grid gets rows here; other grids are left to the base call above.
        if (a_GO.name == "g4_11_1_2_6_2_Grid")
        {
            if (a_GridBuilder != null)
            {
                // The earlier builder is reset with InitDataWithoutDelete before the field is
                // overwritten, because after that this class keeps no reference to it.
                if (m_GridBuilder != null)
                {
                    m_GridBuilder.InitDataWithoutDelete(this);
                }

                m_GridBuilder = a_GridBuilder;

                // Row i gets key i and par1 = requirement index. For example, the list [1, 2, 4]
                // gives rows 0, 1, 2 with indexes 1, 2, 4, which the cell handlers show as silver,
                // material 1 and material 3.
                List<long> vItemIndexList = GetItemIndexList(m_ItemUID);

                for (int i = 0; i < vItemIndexList.Count; i++)
                {
                    SortingData2 soritingData = new SortingData2();
                    soritingData.KeyValue = i;
                    soritingData.par1 = vItemIndexList[i];
                    m_GridBuilder.AddData(i, soritingData);
                }

                // The table is made only after every row is added. Setting repositionNow then asks
                // NGUI's UIGrid to lay the new children out on its next update.
                m_GridBuilder.AddMakeTable(this);

                a_GO.GetComponent<UIGrid>().repositionNow = true;
            }
        }
    }

    /// <summary>
    /// Buttons are bound by the handler's method name given as a string. Renaming either OnClick_
    /// method means changing these strings too.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g4_11_1_3_1_EnchantBtn", "OnClick_g4_11_1_3_1_EnchantBtn");
        EventButtonAdder_ParamGameObject("g4_11_1_3_2_CancelBtn", "OnClick_g4_11_1_3_2_CancelBtn");
    }

    private void OnClick_g4_11_1_3_1_EnchantBtn(GameObject a_GO)
    {
        // The checks run in order: silver, then materials, then storage location. Only a silver
        // failure shows its message here, since CheckEnoughMaterial shows its own. IsEnoughSilver
        // is also false when the item has no management row, so that case shows the lack-of-silver
        // message as well.
        if (IsEnoughSilver() == true)
        {
            if (CheckEnoughMaterial() == true)
            {
                // An inventory item is requested by its UID alone. An item in champion storage
                // also needs the UID of the champion that has it equipped. An item found in
                // neither place sends no request.
                if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemInventory(m_ItemUID))
                {
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_SMT_ITEM_BIN_1(m_ItemUID);
                }
                else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID))
                {
                    long ChampionUID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(m_ItemUID);
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_SMT_ITEMINCMD_BIN_1(ChampionUID, m_ItemUID);
                }
            }
        }
        else
        {
            MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER");
        }
    }

    /// <summary>
    /// Same handling as OnBackButton: reselects the item in the "g4_1" panel if that panel is
    /// active.
    /// </summary>
    private void OnClick_g4_11_1_3_2_CancelBtn(GameObject a_GO)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1") == true)
        {
            UIManager2 oUIManager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");

            if (oUIManager2 != null)
            {
                bool bIsCapsuleItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);

                ((CSG4_1)oUIManager2).OnResetSortUI();
                ((CSG4_1)oUIManager2).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, bIsCapsuleItem);
            }
        }
    }

    /// <summary>
    /// Item name for the title, or empty when no item is set.
    /// </summary>
    private string Onxxx_g4_11_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            result = CSItemBasicInfo.Instance.GetItemName(m_ItemUID);
            long EnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
            // The level is appended only when it is above 0. A name "Blade" at level 3 becomes
            // "Blade +3"; at level 0 it stays "Blade".
            if (EnchantLV > 0)
            {
                result = result + " +" + EnchantLV.ToString();
            }
        }

        return result;
    }

    /// <summary>
    /// Fixed localized caption, shown whether or not an item is set.
    /// </summary>
    private string Onxxx_g4_11_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_11__1");
    }

    private string Onxxx_g4_11_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            result = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(m_ItemUID);
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            result = CSItemBasicInfo.Instance.GetItemIconName(m_ItemUID);
        }

        return result;
    }

    /// <summary>
    /// Changes the grade sprites directly instead of returning a sprite name, so resultType is None
    /// and the result is always empty. If the control is inactive, nothing is touched. Otherwise
    /// every child sprite, inactive ones included, is hidden first, and sprites are shown again
    /// only when a_KeyValue is positive and the object has a UIGrid.
    /// </summary>
    private string Onxxx_g4_11_1_2_1_2_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        if (a_GO.activeInHierarchy == true)
        {
            UISprite[] vSprite = a_GO.GetComponentsInChildren<UISprite>(true);
            if (vSprite != null)
            {
                for (Int32 i = 0; i < vSprite.Length; ++i)
                {
                    vSprite[i].gameObject.SetActive(false);
                }

                if (0 < a_KeyValue)
                {
                    UIGrid cUIGrid = a_GO.GetComponent<UIGrid>();
                    if (cUIGrid != null)
                    {
                        long temp_grade = CSItemBasicInfo.Instance.GetItemCurrGrade(m_ItemUID);
                        long temp_awake_grade = CSItemBasicInfo.Instance.GetItemAwakening(m_ItemUID);
                        // The first temp_grade sprites are shown. Of those, the first
                        // temp_awake_grade use DEF_NAME_UI_1309 and the rest use DEF_NAME_UI_1308.
                        // For example, grade 4 with awakening 1 gives one 1309 sprite followed by
                        // three 1308 sprites.
                        for (int i = 0; i < temp_grade; ++i)
                        {
                            vSprite[i].gameObject.SetActive(true);
                            if (temp_awake_grade > i)
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(vSprite[i].gameObject, CSReadOnly.DEF_NAME_UI_1309);
                            }
                            else
                            {
                                TSingleton<CSUtilManager>.Instance.SetUISprite(vSprite[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                            }
                        }

                        // The grid is repositioned so the shown sprites are laid out again after
                        // some were hidden.
                        cUIGrid.repositionNow = true;
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// The _2_1 and _3_1 captions appear only when an item is set.
    /// </summary>
    private string Onxxx_g4_11_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            result = CSUtils.GetLocalString("CSG4_11__2");
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder tempStringBuilder = new StringBuilder();

        if (m_ItemUID > 0)
        {
            long ItemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);

            long ItemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
            long temp_value = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(ItemTID);
            // The color tag from the grade of the item's template opens, the ITEM_STRTYPE text
            // follows, and "[-]" closes NGUI's color markup. With no item, the result is empty.
            tempStringBuilder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(temp_value));
            tempStringBuilder.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", ItemTID));
            tempStringBuilder.Append("[-]");
        }

        return tempStringBuilder.ToString();
    }

    private string Onxxx_g4_11_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            result = CSUtils.GetLocalString("CSG4_11__3");
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder tempStringBuilder = new StringBuilder();

        if (m_ItemUID > 0)
        {
            long ItemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);

            // 아이템 등급
            long ItemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
            // Colored by the item's own rarity, then closed with "[-]" like the type text above.
            tempStringBuilder.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(ItemRarity));
            tempStringBuilder.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", ItemTID));
            tempStringBuilder.Append("[-]");
        }

        return tempStringBuilder.ToString();
    }

    private string Onxxx_g4_11_1_2_3_4_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder tempStringBuilder = new StringBuilder();

        if (m_ItemUID > 0)
        {
            // Reads the row whose key is one past the item's TID. Here the rarity color comes from
            // that row's ITEM_RARITY column, not from the item; for example, TID 5000 takes both
            // the color and the text from row 5001.
            long ItemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID) + 1;

            // 아이템 등급
            long ItemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", ItemTID);
            tempStringBuilder.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(ItemRarity));
            tempStringBuilder.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", ItemTID));
            tempStringBuilder.Append("[-]");
        }

        return tempStringBuilder.ToString();
    }

    /// <summary>
    /// Current base ability name from GetItemBaseAbilityName. _4_1_2_1 shows the value output of
    /// the same call.
    /// </summary>
    private string Onxxx_g4_11_1_2_4_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            string strEffectName;
            string strEffectValue;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(m_ItemUID, out strEffectName, out strEffectValue);

            result = strEffectName;
        }

        return result;
    }

    /// <summary>
    /// Passes the item's current enchant level to GetItemBaseAbilityValue and shows that call's
    /// name output. _4_1_2_2 shows the value output of the same call.
    /// </summary>
    private string Onxxx_g4_11_1_2_4_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            string strEffectName;
            string strEffectValue;

            long EnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);

            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(m_ItemUID, EnchantLV, out strEffectName, out strEffectValue);

            result = strEffectName;
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_4_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            string strEffectName;
            string strEffectValue;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(m_ItemUID, out strEffectName, out strEffectValue);

            result = strEffectValue;
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_4_1_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            string strEffectName;
            string strEffectValue;

            long EnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);

            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(m_ItemUID, EnchantLV, out strEffectName, out strEffectValue);

            result = strEffectValue;
        }

        return result;
    }

    /// <summary>
    /// Sub-ability slots 1 to 4 of the current item all go through Onxxx_Group_SubAbilitys_Curr
    /// with their slot number.
    /// </summary>
    private string Onxxx_g4_11_1_2_4_2_1_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys_Curr(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g4_11_1_2_4_2_2_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys_Curr(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g4_11_1_2_4_2_3_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys_Curr(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g4_11_1_2_4_2_4_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys_Curr(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Returns the item's plus effect for slot a_Index. It is empty when no UID is set or when
    /// GetItemByUID finds no item for it.
    /// </summary>
    private string Onxxx_Group_SubAbilitys_Curr(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            ItemComponent cItem = CSPlayer.Instance.GetItemByUID(m_ItemUID);

            if (cItem != null)
            {
                result = CSItemBasicInfo.Instance.GetItemPlusEffect(cItem, a_Index);
            }
        }


        return result;
    }

    /// <summary>
    /// The _5_ name rows repeat the _4_ name rows, showing the item's own base ability name and
    /// value.
    /// </summary>
    private string Onxxx_g4_11_1_2_5_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            string strEffectName;
            string strEffectValue;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(m_ItemUID, out strEffectName, out strEffectValue);

            result = strEffectName;
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_5_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            string strEffectName;
            string strEffectValue;

            long EnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
            // Looks up the row one past the item's TID, using the item's current enchant level.
            // The result stays empty if the TID is not positive or if the returned name is null or
            // empty.
            long temp_tid = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
            if (temp_tid > 0)
            {
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(temp_tid + 1, EnchantLV, out strEffectName, out strEffectValue);
                if (!String.IsNullOrEmpty(strEffectName))
                {
                    result = strEffectName;
                }
            }
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_5_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            string strEffectName;
            string strEffectValue;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(m_ItemUID, out strEffectName, out strEffectValue);

            result = strEffectValue;
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_5_1_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            string strEffectName;
            string strEffectValue;

            long EnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
            long temp_tid = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
            if (temp_tid > 0)
            {
                // Same lookup as _5_1_1_2, but keeps the value output, and only when it is not
                // null or empty.
                CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(temp_tid + 1, EnchantLV, out strEffectName, out strEffectValue);
                if (!String.IsNullOrEmpty(strEffectValue))
                {
                    result = strEffectValue;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Slots 1 to 4 of the _5_ group go through Onxxx_Group_SubAbilitys_Next with their slot
    /// number.
    /// </summary>
    private string Onxxx_g4_11_1_2_5_2_1_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys_Next(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g4_11_1_2_5_2_2_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys_Next(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g4_11_1_2_5_2_3_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys_Next(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    private string Onxxx_g4_11_1_2_5_2_4_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys_Next(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Decides each slot by comparing it with two option counts: one for the item's rarity, one for
    /// the ITEM_RARITY of the row one past its TID. Slots within the current count show the item's
    /// effect, slots only the next count reaches show "?", and the rest stay empty. For example,
    /// counts 2 and 3 give effects in slots 1–2, "?" in slot 3 and an empty slot 4.
    /// </summary>
    private string Onxxx_Group_SubAbilitys_Next(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        if (m_ItemUID > 0)
        {
            // 아이템 TID
            long ItemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
            if (ItemTID > 0)
            {
                long nxxItem_Rarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
                long nxxItemNext_Rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", ItemTID + 1);

                long ItemCount_Curr = CSItemBasicInfo.Instance.GetItemPlusOptionCount(nxxItem_Rarity);
                long ItemCount_Next = CSItemBasicInfo.Instance.GetItemPlusOptionCount(nxxItemNext_Rarity);

                // 아이템에 세팅된 값일경우 현재값을 표시
                if (ItemCount_Curr >= a_Index)
                {
                    ItemComponent cItem = CSPlayer.Instance.GetItemByUID(m_ItemUID);
                    if (cItem != null)
                    {
                        result = CSItemBasicInfo.Instance.GetItemPlusEffect(cItem, a_Index);
                    }
                }
                else if (ItemCount_Next >= a_Index)
                {
                    result = "?";
                }
            }
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        // The requirement heading appears only when an item is set and IsItemEnchant is true for
        // it.
        if (m_ItemUID > 0 && CSItemBasicInfo.Instance.IsItemEnchant(m_ItemUID) == true)
        {
            result = CSUtils.GetLocalString("CSG4_11__4");
        }

        return result;
    }

    /// <summary>
    /// Attaches tooltip handlers to a material cell instead of returning text. The silver row
    /// (index 1), items without a management row, and rows whose material TID is not positive get
    /// none.
    /// </summary>
    private string Onxxx_g4_11_1_2_6_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (m_GridBuilder != null)
        {
            long index = m_GridBuilder.GetSortData_Par1((int)keyValue);

            if (index > 1)
            {
                // 아이템 키
                long temp_TID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);

                if (temp_TID > 0)
                {
                    // 조합에 필요한 아이템 TID
                    string strItemIndex = string.Empty;

                    // Row index n maps to column ITEM_MNG_SMT_REQ_ITEM_(n-1), so index 2 reads
                    // ITEM_MNG_SMT_REQ_ITEM_1 and index 4 reads ITEM_MNG_SMT_REQ_ITEM_3.
                    strItemIndex = "ITEM_MNG_SMT_REQ_ITEM_" + (index - 1);

                    long nxx_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strItemIndex, temp_TID);

                    // 아이템 TID가 0보다 큰 경우에만 툴팁이 동작해야하기 때문에
                    if (nxx_ItemTID > 0)
                    {
                        // Events on the cell are cleared with OnDelEvent before the press and
                        // release pair is added. Both handlers are named by string, so
                        // OnPressSelectUI and OnReleaseSelectUI must keep these exact names.
                        TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent(nxx_ItemTID, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, (CSG4_11)this);
                        TSingleton<CSTooltipManager>.Instance.OnAddEvent(nxx_ItemTID, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, (CSG4_11)this);
                    }
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Rarity background of the material in this row, looked up by the material's TID. It is empty
    /// for the silver row.
    /// </summary>
    private string Onxxx_g4_11_1_2_6_2_1_1_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (m_GridBuilder != null)
        {
            long index = m_GridBuilder.GetSortData_Par1((int)keyValue);

            if (index > 1)
            {
                // 아이템 키
                long nxxItem_MngIndex = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);

                if (nxxItem_MngIndex > 0)
                {
                    long nxxItem_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_ITEM_" + (index - 1), nxxItem_MngIndex);

                    if (nxxItem_ItemTID > 0)
                    {
                        result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(nxxItem_ItemTID);
                    }
                }
            }
        }

        return result;
    }

    private string Onxxx_g4_11_1_2_6_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        if (m_GridBuilder != null)
        {
            long index = m_GridBuilder.GetSortData_Par1((int)keyValue);

            // Index 1 is the silver row and shows the silver money icon. Higher indexes show the
            // ITEM_ICON of the material in column ITEM_MNG_SMT_REQ_ITEM_(index-1).
            if (index == 1)
            {
                result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.SILVER);
            }
            else if (index > 1)
            {
                // 아이템 키
                long nxxItem_MngIndex = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);

                if (nxxItem_MngIndex > 0)
                {
                    string strItemIndex = string.Empty;

                    if (index >= 2)
                    {
                        strItemIndex = "ITEM_MNG_SMT_REQ_ITEM_" + (index - 1);
                    }

                    long nxxItem_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strItemIndex, nxxItem_MngIndex);

                    if (nxxItem_ItemTID > 0)
                    {
                        result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", nxxItem_ItemTID);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Builds the amount text for a row, colored red when the player holds less than is needed and
    /// in the default color otherwise. Nothing is built when the item has no management row.
    /// </summary>
    private string Onxxx_g4_11_1_2_6_2_1_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();

        if (m_GridBuilder != null)
        {
            // 아이템 키
            long nxxItem_MngIndex = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);

            if (nxxItem_MngIndex > 0)
            {
                long nxxUser_Item_Count = 0;
                long nxxNeed_Item_Count = 0;

                long index = m_GridBuilder.GetSortData_Par1((int)keyValue);

                // The silver row shows only the required amount, grouped by {0:N0}; for example,
                // 12500 appears as "12,500" under a culture that uses comma separators. No number
                // is added when the requirement is 0 or less.
                if (index == 1)
                {
                    // 캐릭터가 가지고 있는 실버
                    nxxUser_Item_Count = CSPlayer.Instance.GetMySilver();
                    nxxNeed_Item_Count = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_SILVER", nxxItem_MngIndex);

                    // 필요한 개수가 보유하고 있는 개수보다 많다면 붉은색으로 표시
                    if (nxxUser_Item_Count >= nxxNeed_Item_Count)
                    {
                        sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                    }
                    else
                    {
                        sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                    }

                    if (nxxNeed_Item_Count > 0)
                    {
                        sb.Append(String.Format("{0:N0}", nxxNeed_Item_Count));
                        sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                    }
                }
                else if (index > 1)
                {
                    string strItemIndex = string.Empty;
                    string strAmountIndex = string.Empty;
                    string strItemTID = string.Empty;

                    // Material rows show held/needed; holding 3 of 5 gives a red "3/5". If the
                    // material TID is not positive, both counts stay 0 and nothing numeric is
                    // added.
                    if (index >= 2)
                    {
                        strItemIndex = "ITEM_MNG_SMT_REQ_ITEM_" + (index - 1).ToString();
                        strAmountIndex = "ITEM_MNG_SMT_REQ_AMOUNT_" + (index - 1).ToString();
                    }

                    long nxxItem_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strItemIndex, nxxItem_MngIndex);
                    if (nxxItem_ItemTID > 0)
                    {
                        // 캐릭터가 가지고 있는 개수
                        nxxUser_Item_Count = CSItemBasicInfo.Instance.GetItemAmountTID(nxxItem_ItemTID);

                        // 필요한 개수
                        nxxNeed_Item_Count = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strAmountIndex, nxxItem_MngIndex);
                    }

                    string strColor = string.Empty;

                    // 필요한 개수가 보유하고 있는 개수보다 많다면 붉은색으로 표시
                    if (nxxUser_Item_Count >= nxxNeed_Item_Count)
                    {
                        strColor = CSReadOnly.LBL_COLOR_HEX_DEFAULT;
                    }
                    else
                    {
                        strColor = CSReadOnly.LBL_COLOR_HEX_BASE_RED;
                    }

                    if (nxxNeed_Item_Count > 0)
                    {
                        if (nxxNeed_Item_Count > nxxUser_Item_Count)
                        {
                            sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                        }
                        else
                        {
                            sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                        }
                        sb.Append(String.Format("{0:N0}/", nxxUser_Item_Count));
                        sb.Append(String.Format("{0:N0}", nxxNeed_Item_Count));
                        sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                    }
                }
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Button captions, shown regardless of the item.
    /// </summary>
    private string Onxxx_g4_11_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_11__5");
    }

    private string Onxxx_g4_11_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG4_11__6");
    }

    /// <summary>
    /// Lists the requirement indexes to show. Index 1 (silver) is always first, then i+1 for each
    /// material slot i from 1 to 3 whose item TID and amount are both positive. For example, only
    /// slots 1 and 3 filled gives [1, 2, 4]; with no management row, the list is just [1].
    /// </summary>
    private List<long> GetItemIndexList(long a_ItemUID)
    {
        List<long> vList = new List<long>();

        for (int i = 0; i < 4; ++i)
        {
            if (i == 0)
            {
                vList.Add(i + 1);
            }
            else
            {
                long nxxItem_MngIndex = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
                if (nxxItem_MngIndex > 0)
                {
                    long amount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_AMOUNT_" + i.ToString(), nxxItem_MngIndex);
                    long item = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_ITEM_" + i.ToString(), nxxItem_MngIndex);

                    if (item > 0 && amount > 0)
                    {
                        vList.Add(i + 1);
                    }
                }
            }
        }

        return vList;
    }

    /// <summary>
    /// True only when the item has a management row and the player's silver is at least that row's
    /// ITEM_MNG_SMT_REQ_SILVER. A management TID of 0 or less gives false.
    /// </summary>
    private Boolean IsEnoughSilver()
    {
        Boolean result = false;

        // 아이템 키
        long nxxItem_MngIndex = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);

        if (nxxItem_MngIndex > 0)
        {

            // 캐릭터가 가지고 있는 실버
            long user = CSPlayer.Instance.GetMySilver();

            // 필요한 실버
            long need = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_SILVER", nxxItem_MngIndex);

            if (user >= need)
            {
                result = true;
            }

        }
        return result;
    }

    /// <summary>
    /// Checks the first material slot only. True when slot 1 has a positive TID and the player
    /// holds at least ITEM_MNG_SMT_REQ_AMOUNT_1 of it; false otherwise, including when there is no
    /// management row.
    /// </summary>
    private Boolean IsEnoughMaterial()
    {
        Boolean result = false;

        // 아이템 키
        long nxxItem_MngIndex = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);

        if (nxxItem_MngIndex > 0)
        {
            // 강화에 필요한 재료의 TID
            long nxxItemIndex_1 = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_ITEM_1", nxxItem_MngIndex);

            if (nxxItemIndex_1 > 0)
            {
                // 캐릭터가 가지고 있는 개수
                long nxxUser_Item_Count_1 = CSItemBasicInfo.Instance.GetItemAmountTID(nxxItemIndex_1);
                // 필요한 개수
                long nxxNeed_Item_Count_1 = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_AMOUNT_1", nxxItem_MngIndex);

                if (nxxUser_Item_Count_1 >= nxxNeed_Item_Count_1)
                {
                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Unlike IsEnoughSilver, this returns true when there is no management row, and slots with a
    /// TID of 0 or less are skipped. The loop stops at the first slot whose required amount exceeds
    /// what the player holds, so nxxItem_ItemTID then holds that material's TID.
    /// </summary>
    private Boolean CheckEnoughMaterial()
    {
        Boolean result = true;

        // 아이템 키
        long nxxItem_MngIndex = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
        if (nxxItem_MngIndex > 0)
        {
            long nxxItem_ItemTID = 0;
            for (int i = 1; i <= 3; i++)
            {
                // 강화에 필요한 재료의 TID
                string strItemIndex = "ITEM_MNG_SMT_REQ_ITEM_" + i;
                string strAmountIndex = "ITEM_MNG_SMT_REQ_AMOUNT_" + i;

                nxxItem_ItemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strItemIndex, nxxItem_MngIndex);
                if (nxxItem_ItemTID > 0)
                {
                    // 캐릭터가 가지고 있는 개수
                    long nxxUser_Item_Count_1 = CSItemBasicInfo.Instance.GetItemAmountTID(nxxItem_ItemTID);
                    // 필요한 개수
                    long nxxNeed_Item_Count_1 = CSVDataParser.Instance.GetCSVIntData("ItemManagement", strAmountIndex, nxxItem_MngIndex);

                    if (nxxNeed_Item_Count_1 > nxxUser_Item_Count_1)
                    {
                        result = false;
                        break;
                    }
                }
            }

            // The message depends on which material ran short. For a TID other than the three
            // listed, false is still returned but no message is shown.
            if (result == false)
            {
                if (nxxItem_ItemTID == 71027)
                    MsgSystem2.Instance.OnMessage("SYS_LACK_ENCHANT_MATERIAL");
                else if (nxxItem_ItemTID == 71011)
                    MsgSystem2.Instance.OnMessage("SYS_LACK_REINFORCE_MATERIAL_NoSelect");
                else if (nxxItem_ItemTID == 71031)
                    MsgSystem2.Instance.OnMessage("SYS_LACK_ENCHANT_IRON");
            }
        }

        return result;
    }

    /// <summary>
    /// Tooltip press handler, bound by name in the material cell handler. It opens "s4_6" with the
    /// material TID; a TID of 0 or less opens nothing.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
    {
        if (a_ItemTID > 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID);
        }
    }

    /// <summary>
    /// Tooltip release handler, bound by name alongside the press handler. It closes "s4_6" only if
    /// that UI is present; a_Index is not used.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
        }
    }
}
