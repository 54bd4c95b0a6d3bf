/*
 * Shows one inventory item's details and offers four upgrade actions for it. InitUIManager maps
 * control names to binder methods. Each binder receives the item UID as keyValue, treats zero or a
 * negative value as no item, and returns a string whose out result type marks it as a StringName,
 * an ImageName or None. OnMsg2 stores the UID in m_ItemUID, which the OnClick_ handlers read.
 * Every upgrade action, once its own checks pass, looks up the g4_1 panel and calls its
 * OnSelectItemUI with a window type, the UID and a champion-storage flag; a failed check shows a
 * message box instead.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG4_2 : UIManager2
{
    /// <summary>
    /// UID of the item delivered by the last OnMsg2 call; it stays 0 until then, and the link
    /// button acts only when it is positive.
    /// </summary>
    private long m_ItemUID = 0;



    public CSG4_2()
    {

    }

    /// <summary>
    /// Returns the panel's resources through the base class's Release when Unity destroys the
    /// object.
    /// </summary>
    protected override void OnDestroy()
    {
        this.Release();
    }

    protected override void InitUIManager()
    {
        // Base setup runs first, and the handlers registered below are added on top of it.
        base.InitUIManager();

        // Each key is the name of a control in the panel. The key must match the control, not the
        // binder's name: for example "g4_2_1_2_1_2_0_Grade" maps to Onxxx_g4_2_1_2_1_2_Grade and
        // "g4_2_1_2_6_0_Desc" maps to Onxxx_g4_2_1_2_6_Desc.
        this.SpecialControlHandler.Add("g4_2_1_1_1_Name", Onxxx_g4_2_1_1_1_Name);
        this.SpecialControlHandler.Add("g4_2_1_1_2_LinkBtn", Onxxx_g4_2_1_1_2_LinkBtn);
        this.SpecialControlHandler.Add("g4_2_1_1_3_EquipName", Onxxx_g4_2_1_1_3_EquipName);
        
        // Controls of the item slot: the slot itself, its two background layers, the icon and its
        // background, the grade grid and the enchant badge.
        this.SpecialControlHandler.Add("g4_2_1_2_1_Item", Onxxx_g4_2_1_2_1_Item);
        this.SpecialControlHandler.Add("g4_2_1_2_1_0_BG_Rarity", Onxxx_g4_2_1_2_1_0_BG_Rarity);
        this.SpecialControlHandler.Add("g4_2_1_2_1_0_BG_Grade", Onxxx_g4_2_1_2_1_0_BG_Grade);
        this.SpecialControlHandler.Add("g4_2_1_2_1_1_Icon", Onxxx_g4_2_1_2_1_1_Icon);
        this.SpecialControlHandler.Add("g4_2_1_2_1_1_0_BG", Onxxx_g4_2_1_2_1_1_0_BG);
        this.SpecialControlHandler.Add("g4_2_1_2_1_2_0_Grade", Onxxx_g4_2_1_2_1_2_Grade);
        this.SpecialControlHandler.Add("g4_2_1_2_1_3_Enchant", Onxxx_g4_2_1_2_1_3_Enchant);

        this.SpecialControlHandler.Add("g4_2_1_2_2_1_Name", Onxxx_g4_2_1_2_2_1_Name);
        this.SpecialControlHandler.Add("g4_2_1_2_2_2_Value", Onxxx_g4_2_1_2_2_2_Value);

        this.SpecialControlHandler.Add("g4_2_1_2_3_1_Name", Onxxx_g4_2_1_2_3_1_Name);

        this.SpecialControlHandler.Add("g4_2_1_2_4_1_1_Name", Onxxx_g4_2_1_2_4_1_1_Name);
        this.SpecialControlHandler.Add("g4_2_1_2_4_1_2_Value", Onxxx_g4_2_1_2_4_1_2_Value);
        this.SpecialControlHandler.Add("g4_2_1_2_4_2_1_Name", Onxxx_g4_2_1_2_4_2_1_Name);
        this.SpecialControlHandler.Add("g4_2_1_2_4_2_2_Value", Onxxx_g4_2_1_2_4_2_2_Value);

        // The four sub-ability rows all go through Onxxx_Group_SubAbilitys with a slot index from
        // 1 to 4.
        this.SpecialControlHandler.Add("g4_2_1_2_5_1_Ability", Onxxx_g4_2_1_2_5_1_Ability);
        this.SpecialControlHandler.Add("g4_2_1_2_5_2_Ability", Onxxx_g4_2_1_2_5_2_Ability);
        this.SpecialControlHandler.Add("g4_2_1_2_5_3_Ability", Onxxx_g4_2_1_2_5_3_Ability);
        this.SpecialControlHandler.Add("g4_2_1_2_5_4_Ability", Onxxx_g4_2_1_2_5_4_Ability);

        this.SpecialControlHandler.Add("g4_2_1_2_6_0_Desc", Onxxx_g4_2_1_2_6_Desc);
        
        // These binders set the visual state of the four action buttons; the four entries after
        // them only fill the buttons' captions.
        this.SpecialControlHandler.Add("g4_2_1_3_1_ReinforceBtn", Onxxx_g4_2_1_3_1_ReinforceBtn);
        this.SpecialControlHandler.Add("g4_2_1_3_2_PromotionBtn", Onxxx_g4_2_1_3_2_PromotionBtn);
        this.SpecialControlHandler.Add("g4_2_1_3_3_EnchantBtn", Onxxx_g4_2_1_3_3_EnchantBtn);
        this.SpecialControlHandler.Add("g4_2_1_3_4_RemodelBtn", Onxxx_g4_2_1_3_4_RemodelBtn);

        this.SpecialControlHandler.Add("g4_2_1_3_1_1_Name", Onxxx_g4_2_1_3_1_1_Name);
        this.SpecialControlHandler.Add("g4_2_1_3_2_1_Name", Onxxx_g4_2_1_3_2_1_Name);
        this.SpecialControlHandler.Add("g4_2_1_3_3_1_Name", Onxxx_g4_2_1_3_3_1_Name);
        this.SpecialControlHandler.Add("g4_2_1_3_4_1_Name", Onxxx_g4_2_1_3_4_1_Name);

        this.InitButtonHandler();
    }

    /// <summary>
    /// The second argument names one of the OnClick_ methods below as a string, so renaming a
    /// handler means changing its string here too.
    /// </summary>
    protected void InitButtonHandler()
    {
        this.EventButtonAdder("g4_2_1_1_2_LinkBtn", "OnClick_g4_2_1_1_2_LinkBtn");
        this.EventButtonAdder("g4_2_1_3_1_ReinforceBtn", "OnClick_g4_2_1_3_1_ReinforceBtn");
        this.EventButtonAdder("g4_2_1_3_2_PromotionBtn", "OnClick_g4_2_1_3_2_PromotionBtn");
        this.EventButtonAdder("g4_2_1_3_3_EnchantBtn", "OnClick_g4_2_1_3_3_EnchantBtn");
        this.EventButtonAdder("g4_2_1_3_4_RemodelBtn", "OnClick_g4_2_1_3_4_RemodelBtn");
    }

    /// <summary>
    /// Records the item UID from VarKeyValue, removes this panel from the UI stack by its object
    /// name, and then forwards the message to the base handler.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        m_ItemUID = VarKeyValue;
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    private void OnClick_g4_2_1_1_2_LinkBtn()
    {
        // A UID of 0 means no item has been delivered, so no chat link request is sent.
        if (0 < m_ItemUID)
        {
            CSChatManager.Instance.Request_ChatLink_Item(m_ItemUID);
        }
    }

    /// <summary>
    /// Refuses when the current enchant level is already at or above the maximum. For example, with
    /// a maximum of 10, levels 10 and above show TEXTBOX_ITEM_NO_IMPROVE, while level 9 opens g4_1
    /// in REINFORCE mode.
    /// </summary>
    private void OnClick_g4_2_1_3_1_ReinforceBtn()
    {
        long currEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
        if (currEnchantLV >= CSItemBasicInfo.Instance.GetItemMaxEnchantLV())
        {
            // 강화 최고
            MsgSystem2.Instance.OnMessage("TEXTBOX_ITEM_NO_IMPROVE", 0, 0, null);
        }
        else
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
            if (uiManager != null)
            {
                // Whether the item sits in the nation's champion storage is passed on to g4_1
                // together with the UID.
                bool IsChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
                (uiManager as CSG4_1).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.REINFORCE, m_ItemUID, IsChampion);

                // The quest event fires only when the g4_1 panel was found and the reinforce
                // window was requested, and it carries this button's control name.
                TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, "g4_2_1_3_1_ReinforceBtn");
            }
        }
    }

    /// <summary>
    /// Promotion passes three checks in order. The enchant level must already be at its maximum,
    /// otherwise TEXTBOX_ITEM_NO_UPGRADE is shown. The grade must be below its maximum, otherwise
    /// TEXTBOX_ITEM_NO_MORE_UPGRADE is shown. The rarity must be below 60, otherwise
    /// TEXTBOX_ITEM_NO_UPGRADE_MYTHIC is shown.
    /// </summary>
    private void OnClick_g4_2_1_3_2_PromotionBtn()
    {
        long currEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
        if (currEnchantLV >= CSItemBasicInfo.Instance.GetItemMaxEnchantLV())
        {
            long currGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(m_ItemUID);
            if (currGrade >= CSItemBasicInfo.Instance.GetItemMaxGrade())
            {
                // 승급 완료 되었습니다.
                MsgSystem2.Instance.OnMessage("TEXTBOX_ITEM_NO_MORE_UPGRADE", 0, 0, null);
            }
            else
            {
                long myRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
                // Rarity 59 opens the promotion window; 60 and above fall through to the message.
                if (myRarity < 60)
                {
                    UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
                    if (uiManager != null)
                    {
                        bool IsChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
                        (uiManager as CSG4_1).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.PROMOTION,m_ItemUID, IsChampion);
                    }
                }
                else
                {
                    // 낙인은 승급이 불가능합니다.
                    MsgSystem2.Instance.OnMessage("TEXTBOX_ITEM_NO_UPGRADE_MYTHIC", 0, 0, null);
                }
            }            
        }
        else
        {
            MsgSystem2.Instance.OnMessage("TEXTBOX_ITEM_NO_UPGRADE", 0, 0, null);
        }
    }
    private void OnClick_g4_2_1_3_3_EnchantBtn()
    {
        // Enchant is allowed only while the item's rarity is strictly below the maximum rarity
        // reported by CSItemBasicInfo.
        long myRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
        long maxRarity = CSItemBasicInfo.Instance.GetItemRarityMax();
        if (myRarity < maxRarity)
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
            if (uiManager != null)
            {
                bool IsChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
                (uiManager as CSG4_1).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.ENCHANT, m_ItemUID, IsChampion);
            }
        }
        else
        {
            // 등급이 최고입니다
            MsgSystem2.Instance.OnMessage("TEXTBOX_ITEM_NO_SMT_MAX", 0, 0, null);
        }
    }
    private void OnClick_g4_2_1_3_4_RemodelBtn()
    {
        // The remodel click applies the same IsItemRemodel check that Onxxx_g4_2_1_3_4_RemodelBtn
        // uses to pick the button's look.
        if (CSItemBasicInfo.Instance.IsItemRemodel(m_ItemUID))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
            if (uiManager != null)
            {
                bool IsChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
                (uiManager as CSG4_1).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.REMODEL, m_ItemUID, IsChampion);
            }
        }
        else
        {
            // 개조가 불가능 합니다
            MsgSystem2.Instance.OnMessage("TEXTBOX_ITEM_NO_REMODEL", 0, 0, null);
        }

    }

    /// <summary>
    /// Builds the title from the item name and adds " +N" when the enchant level N is positive. For
    /// example, an item at level 3 shows its name followed by " +3", and at level 0 only the name.
    /// With no item it returns an empty string.
    /// </summary>
    string Onxxx_g4_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            ret = CSItemBasicInfo.Instance.GetItemName(keyValue);

            long curEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
            if (0 < curEnchantLV)
            {
                ret += (" +" + curEnchantLV);
            }
        }
        return ret;
    }

    /// <summary>
    /// Shows or hides the link button by setting its UIWidget alpha to 1 or 0. A control without a
    /// UIWidget is left as it is. It returns None, so the empty string is not used as text.
    /// </summary>
    string Onxxx_g4_2_1_1_2_LinkBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        UIWidget widget = cgo.GetComponent<UIWidget>();
        if (widget != null)
        {
            if (0 < keyValue)
            {
                widget.alpha = 1f;
            }
            else
            {
                widget.alpha = 0f;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Fills the label only for an item held in the nation's champion storage. It looks up the
    /// champion's command TID for that item and appends a localized suffix to the command name. In
    /// every other case the label is empty.
    /// </summary>
    string Onxxx_g4_2_1_1_3_EquipName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if((0 < keyValue) && (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(keyValue)))
        {
            long cmdTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(keyValue);

            ret = CSCMDBasicInfo.Instance.GetCMDName(cmdTID) + CSUtils.GetLocalString("CSG4_2__1");
        }

        return ret;
    }

    /// <summary>
    /// Hides the whole item slot through alpha 0 when there is no item, and shows it with alpha 1
    /// otherwise.
    /// </summary>
    string Onxxx_g4_2_1_2_1_Item(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1f);
        }
        else
        {
            TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0f);
        }
        
        return ret;
    }

    /// <summary>
    /// The rarity background image name comes from the item itself, while the grade background
    /// below uses a fixed image constant.
    /// </summary>
    string Onxxx_g4_2_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            ret = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(keyValue);
        }
        return ret;
    }

    string Onxxx_g4_2_1_2_1_0_BG_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            ret = CSReadOnly.DEF_NAME_UI_1064;
        }
        return ret;
    }

    string Onxxx_g4_2_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            ret = CSItemBasicInfo.Instance.GetItemIconName(keyValue);
        }
        return ret;
    }

    string Onxxx_g4_2_1_2_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            ret = CSReadOnly.DEF_NAME_UI_1072;
        }
        return ret;
    }

    /// <summary>
    /// Updates the grade grid directly on the game object and returns None, so the base gets no
    /// text or image back from this binder.
    /// </summary>
    string Onxxx_g4_2_1_2_1_2_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if(0 < a_KeyValue)
        {
            TSingleton<CSUIManagerUtils>.Instance.UpdateItemGradeGrid(a_GO, a_KeyValue);
        }

        return string.Empty;
    }

    /// <summary>
    /// The badge shows "+N" only when the enchant level N is positive; level 0 leaves it blank.
    /// </summary>
    string Onxxx_g4_2_1_2_1_3_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            long curEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
            if (0 < curEnchant)
            {
                ret = "+" + curEnchant;
            }
        }
        return ret;
    }

    /// <summary>
    /// A static localized heading that appears only while an item is shown.
    /// </summary>
    string Onxxx_g4_2_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (0 < keyValue)
        {
            ret = CSUtils.GetLocalString("CSG4_2__2");
        }

        return ret;
    }

    string Onxxx_g4_2_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        
        // The builder stays empty when there is no item, so the label is cleared rather than
        // filled with a bare "[-]".
        StringBuilder builder = new StringBuilder();

        if (0 < keyValue)
        {
            long tid = CSItemBasicInfo.Instance.GetItemTID(keyValue);
            long rarity = CSItemBasicInfo.Instance.GetItemRarity(keyValue);
            // The grade TID is derived from the item's template TID, not from its UID, and it
            // selects the color prefix added next.
            long itemCurLvTID = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tid);
            builder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemCurLvTID));
            // The type text is read from the "Item" data table's ITEM_STRTYPE column for the
            // template TID. It sits between the color prefix and the closing "[-]".
            builder.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", tid));
            builder.Append("[-]");
        }

        return builder.ToString();
    }

    string Onxxx_g4_2_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        if (0 < keyValue)
        {
            ret = CSUtils.GetLocalString("CSG4_2__3");
        }

        return ret;
    }

    /// <summary>
    /// Returns the first out value (name) of GetItemBaseAbilityName.
    /// </summary>
    string Onxxx_g4_2_1_2_4_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            string name, value;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out name, out value);
            ret = name;
        }

        return ret;
    }

    /// <summary>
    /// Returns the plain value of the base ability, computed at the item's current enchant level.
    /// </summary>
    string Onxxx_g4_2_1_2_4_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            string value;
            string enchantValue;

            long curEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, curEnchantLV, out value, out enchantValue);
            ret = value;
        }

        return ret;
    }

    /// <summary>
    /// Returns the second out value (value) of GetItemBaseAbilityName, the one the first-row name
    /// binder discards.
    /// </summary>
    string Onxxx_g4_2_1_2_4_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            string name, value;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out name, out value);
            ret = value;
        }

        return ret;
    }

    /// <summary>
    /// Returns the enchantValue out value, computed at the current enchant level, which the
    /// first-row value binder discards.
    /// </summary>
    string Onxxx_g4_2_1_2_4_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            string value;
            string enchantValue;

            long curEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, curEnchantLV, out value, out enchantValue);
            ret = enchantValue;
        }
        return ret;
    }

    string Onxxx_g4_2_1_2_5_1_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g4_2_1_2_5_2_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g4_2_1_2_5_3_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g4_2_1_2_5_4_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }

    /// <summary>
    /// Reads the player's live item component for the UID and asks CSItemBasicInfo for the extra
    /// effect at a_Index, from 1 to 4. If the player holds no component for that UID, the row stays
    /// empty.
    /// </summary>
    string Onxxx_Group_SubAbilitys(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if (0 < keyValue)
        {
            LanvoTra.PlayerData.ItemComponent oItemComponent = CSPlayer.Instance.GetItemByUID(keyValue);
            if (oItemComponent != null)
            {
                ret = CSItemBasicInfo.Instance.GetItemPlusEffect(oItemComponent, a_Index);
            }   
        }
        return ret;
    }

    /// <summary>
    /// Unlike the other item binders, which blank their control when there is no item, this one
    /// fills the description with a localized fallback text.
    /// </summary>
    string Onxxx_g4_2_1_2_6_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string ret = string.Empty;
        if(0 < keyValue)
        {
            ret = CSItemBasicInfo.Instance.GetItemDesc(keyValue);
        }
        else
        {
            ret = CSUtils.GetLocalString("CSG4_2__4");
        }

        return ret;
    }

    /// <summary>
    /// Chooses one of two button state names depending on IsItemReinforce. The state is always
    /// applied with true, and without an item the button is left unchanged.
    /// </summary>
    string Onxxx_g4_2_1_3_1_ReinforceBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (0 < keyValue)
        {
            bool ReinforceState = CSItemBasicInfo.Instance.IsItemReinforce(keyValue);
            if (ReinforceState == true)
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Inventory_1010", true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Inventory_1022", true);
            }
        }
        else
        {
        }
        return string.Empty;
    }

    /// <summary>
    /// Same pattern as the reinforce button, decided by IsItemPromotion.
    /// </summary>
    string Onxxx_g4_2_1_3_2_PromotionBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        if (0 < keyValue)
        {
            if (CSItemBasicInfo.Instance.IsItemPromotion(keyValue))
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Inventory_1010", true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Inventory_1022", true);
            }
        }
        else
        {
        }
        return string.Empty;
    }

    /// <summary>
    /// Same pattern, decided by IsItemEnchant, except that the two state names come from CSReadOnly
    /// constants.
    /// </summary>
    string Onxxx_g4_2_1_3_3_EnchantBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (0 < keyValue)
        {
            if (CSItemBasicInfo.Instance.IsItemEnchant(keyValue))
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1568, true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, CSReadOnly.DEF_NAME_UI_1569, true);
            }
        }
        else
        {
        }
        return string.Empty;
    }

    /// <summary>
    /// Same pattern, decided by IsItemRemodel.
    /// </summary>
    string Onxxx_g4_2_1_3_4_RemodelBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (0 < keyValue)
        {
            if (CSItemBasicInfo.Instance.IsItemRemodel(keyValue))
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Inventory_1010", true);
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Inventory_1022", true);
            }
        }
        else
        {
        }
        return string.Empty;
    }

    /// <summary>
    /// The button captions are fixed localized strings and ignore keyValue, so they show even when
    /// no item is present.
    /// </summary>
    string Onxxx_g4_2_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_2__5");
    }

    string Onxxx_g4_2_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_2__6");
    }

    string Onxxx_g4_2_1_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_2__7");
    }

    string Onxxx_g4_2_1_3_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_2__8");
    }
}
