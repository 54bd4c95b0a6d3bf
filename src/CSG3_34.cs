/*
 * Shows the details of one item and offers actions on it. OnMsg2 records a_KeyValue as the item
 * UID, and the registered handlers turn the UID they receive into a rarity background, an icon,
 * the name with its enchant level, colored rarity text, the equipping commander, the base ability
 * name and value, and fixed localized labels. The first action button sends an unequip request for
 * the item on the troop selected in g3_7. The second opens g4_1 in jewel mode, points g4_13 at the
 * item when that window is active, and closes this window. The exit button closes g3_33, g3_35 and
 * this window and resets g3_32.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG3_34 : UIManager2
{
    /// <summary>
    /// Holds the UID from the latest OnMsg2, and DEF_INIT_VALUE until a message arrives.
    /// </summary>
    private long m_ItemUID = CSReadOnly.DEF_INIT_VALUE;

    #region CallBack
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g3_34_0_1_1_Rarity", this.Onxxx_g3_14_2_1_0_BG_Rarity);
        SpecialControlHandler.Add("g3_34_0_1_2_Icon", this.Onxxx_g3_14_2_1_1_Icon);
        SpecialControlHandler.Add("g3_34_0_1_3_Name", this.Onxxx_g3_14_2_1_3_Name);
        SpecialControlHandler.Add("g3_34_0_1_4_Rarity", this.Onxxx_g3_14_2_1_4_Rarity);
        SpecialControlHandler.Add("g3_34_0_1_5_Equip", this.Onxxx_g3_14_2_1_5_Equip);
        SpecialControlHandler.Add("g3_34_0_1_6_0_0_Name", this.Onxxx_g3_14_2_1_6_1_1_Name);
        SpecialControlHandler.Add("g3_34_0_1_6_0_1_Value", this.Onxxx_g3_14_2_1_6_1_2_Value);
        SpecialControlHandler.Add("g3_34_0_2_1_Title", this.Onxxx_g3_14_2_2_1_Title);
        SpecialControlHandler.Add("g3_34_0_3_0_0_Label", this.Onxxx_g3_14_2_3_1_1_Label);
        SpecialControlHandler.Add("g3_34_0_3_1_0_Label", this.Onxxx_g3_14_2_3_2_1_Label);

        InitButtonHandler();
    }
    #endregion

    #region Message
    /// <summary>
    /// Stores the UID before calling base, so m_ItemUID is already set during that call and for the
    /// button handlers that read it.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        m_ItemUID = a_KeyValue;
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    #endregion

    #region Property
    public long ItemUID
    {
        get
        {
            return m_ItemUID;
        }
    }
    #endregion

    #region Function
    protected void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g3_34_0_2_3_ExitBtn", "OnClick_g3_14_2_2_3_ExitBtn");
        EventButtonAdder_ParamGameObject("g3_34_0_3_0_Btn", "OnClick_g3_14_2_3_1_Btn");
        EventButtonAdder_ParamGameObject("g3_34_0_3_1_Btn", "OnClick_g3_14_2_3_2_Btn");
    }

    /// <summary>
    /// Closes the related list windows, resets g3_32, then deletes this window by its GameObject
    /// name.
    /// </summary>
    private void OnClick_g3_14_2_2_3_ExitBtn(GameObject a_GO)
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_33");
        TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");

        UIManager2 mg3_32 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_32");
        if (null != mg3_32)
            ((CSG3_32)mg3_32).OnResetUI();

        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Sends the unequip request only when g3_7 exists and its selected troop UID is positive;
    /// otherwise nothing happens.
    /// </summary>
    private void OnClick_g3_14_2_3_1_Btn(GameObject a_GO)
    {
        long EquipTroopsUID = 0;
        UIManager2 mg3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
        if (null != mg3_7)
        {
            EquipTroopsUID = ((CSG3_7)mg3_7).SelectUID;
            if (EquipTroopsUID > 0)
            {
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_UNEQUIPITEM_BIN_VAR2(EquipTroopsUID, m_ItemUID);
            }
        }
    }

    /// <summary>
    /// Opens g4_1 in jewel mode and updates g4_13 only if that window is active after the open.
    /// This window is closed whether or not g4_1 opened.
    /// </summary>
    private void OnClick_g3_14_2_3_2_Btn(GameObject a_GO)
    {
        UIManager2 kWindow = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true, false);
        if (null != kWindow)
        {
            ((CSG4_1)kWindow).OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.JEWEL, false);
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13"))
            {
                UIManager2 mg4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
                if (null != mg4_13)
                {
                    ((CSG4_13)mg4_13).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
                }
            }
        }

        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    private string Onxxx_g3_14_2_1_0_BG_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue,
       out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        if (a_KeyValue > 0)
        {
            resultStr = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_KeyValue);
        }

        return resultStr;
    }

    private string Onxxx_g3_14_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;
        string resultStr = string.Empty;

        if (a_KeyValue > 0)
        {
            resultStr = CSItemBasicInfo.Instance.GetItemIconName(a_KeyValue);
        }

        return resultStr;
    }

    /// <summary>
    /// An item named X at enchant level 2 shows as "X +2"; at level 0 only the name is shown.
    /// </summary>
    private string Onxxx_g3_14_2_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
       out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        if (a_KeyValue > 0)
        {
            resultStr = CSItemBasicInfo.Instance.GetItemName(a_KeyValue);
            long enchantLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
            if (enchantLv > 0)
            {
                resultStr = resultStr + " +" + enchantLv.ToString();
            }
        }

        return resultStr;
    }

    /// <summary>
    /// Builds a color-tagged string from the rarity color code, the type text, and the rarity name
    /// in brackets taken from the Item table's ITEM_STR_RARITY column, then "[-]" to end the color.
    /// A UID of 0 or below gives an empty string.
    /// </summary>
    private string Onxxx_g3_14_2_1_4_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue,
       out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder resultString = new StringBuilder();

        if (a_KeyValue > 0)
        {
            long itemTID = CSItemBasicInfo.Instance.GetItemTID(a_KeyValue);
            long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(a_KeyValue);
            long itemType = CSItemBasicInfo.Instance.GetItemType(a_KeyValue);

            resultString.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(itemRarity));
            resultString.Append(CSItemBasicInfo.Instance.GetItemTypeString(itemType));
            resultString.Append("[");
            resultString.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", itemTID));
            resultString.Append("]");
            resultString.Append("[-]");
        }

            return resultString.ToString();
    }

    /// <summary>
    /// When the item is equipped to a commander (an ID above 0), shows a localized prefix followed
    /// by the commander's name; otherwise it is empty.
    /// </summary>
    private string Onxxx_g3_14_2_1_5_Equip(GameObject a_GO, long a_KeyName, long a_KeyValue,
       out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder resultString = new StringBuilder();

        if (a_KeyValue > 0)
        {
            long equippedCMDID = CSPlayer.Instance.GetPlayerNation().GetEquipItemIDToChampion(a_KeyValue);
            if (equippedCMDID > 0)
            {
                resultString.Append(CSUtils.GetLocalString("CSG3_14__1"));
                resultString.Append(CSCMDBasicInfo.Instance.GetCMDName(equippedCMDID));
            }
        }
        return resultString.ToString();
    }

    /// <summary>
    /// Appends " :" only when the name lookup returns text that is not empty.
    /// </summary>
    private string Onxxx_g3_14_2_1_6_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        if (a_KeyValue > 0)
        {
            string variableName;
            CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out resultStr, out variableName);

            if (!string.IsNullOrEmpty(resultStr))
                resultStr = resultStr + " :";
        }
        return resultStr;
    }

    /// <summary>
    /// Takes the value text from GetItemBaseAbilityValue at the item's current enchant level.
    /// </summary>
    private string Onxxx_g3_14_2_1_6_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        if (a_KeyValue > 0)
        {
            string variableName;
            long itemEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
            CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, itemEnchantLV, out resultStr, out variableName);
        }
        return resultStr;
    }

    private string Onxxx_g3_14_2_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG3_14__2");
    }

    private string Onxxx_g3_14_2_3_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string resultStr = string.Empty;

        resultStr = CSUtils.GetLocalString("CSG3_14__3");
        return resultStr;
    }

    private string Onxxx_g3_14_2_3_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue,
        out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG3_14__4");
    }

    /// <summary>
    /// Runs only when the item has a management entry (TID above 0). It compares the player's
    /// silver with the removal price from ItemManagement. If there is enough, it sends the same
    /// unequip request as the first action button, provided g3_7 has a positive selected troop. If
    /// there is not enough, it shows the lack-of-silver system message.
    /// </summary>
    public void OnUpdateReleaseBtn()
    {
        long itemTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
        if (itemTID > 0)
        {
            long mySilver = CSPlayer.Instance.GetMySilver();
            long Addsilver = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_REMOVE_PRICE", itemTID);
            if (mySilver >= Addsilver)
            {
                long EquipTroopsUID = 0;
                UIManager2 mg3_7 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
                if (null != mg3_7)
                {
                    EquipTroopsUID = ((CSG3_7)mg3_7).SelectUID;
                    if (EquipTroopsUID > 0)
                    {
                        TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_UNEQUIPITEM_BIN_VAR2(EquipTroopsUID, m_ItemUID);
                    }
                }
            }
            else
            {
                MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
            }
        }
    }
    #endregion
}
