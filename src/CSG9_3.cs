/*
 * Drives a detail-and-purchase popup for one equipment item sold in the shop. The callbacks read
 * two different keys. Those keyed by keyValue treat it as an Item table ID and build the name,
 * grade art, icon, type, ability and passive-skill display, doing nothing when it is not positive.
 * Those keyed by KeyVar look up the shop item for the discount, price, payment icon, option lines
 * and description. Option callbacks also hide a matching decoration object when their option is
 * empty. The purchase button always runs the equipment-slot checks and locks input only just
 * before it sends the purchase packet.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG9_3 : UIManager2
{
    /// <summary>
    /// Same teardown order as the other shop popup: release the base resources, then switch off the
    /// active toggle.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
    }

    /// <summary>
    /// The key "g9_3_1_2_3_1_1_Icon" is served by the payment-currency icon handler, and the
    /// purchase price label is "g9_3_1_2_5_1_Label"; buttons are wired after all the display
    /// callbacks.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g9_3_1_1_1_Name", Onxxx_g9_3_1_1_1_Name);
        SpecialControlHandler.Add("g9_3_1_2_1_1_1_Rarity", Onxxx_g9_3_1_2_1_1_1_Rarity);
        SpecialControlHandler.Add("g9_3_1_2_1_1_Icon", Onxxx_g9_3_1_2_1_1_Icon);
        SpecialControlHandler.Add("g9_3_1_2_1_1_2_Discount", Onxxx_g9_3_1_2_1_1_2_Discount);
        SpecialControlHandler.Add("g9_3_1_2_1_2_Grid", Onxxx_g9_3_1_2_1_2_Grid);
        SpecialControlHandler.Add("g9_3_1_2_2_1_Type", Onxxx_g9_3_1_2_2_1_Type);
        SpecialControlHandler.Add("g9_3_1_2_3_1_Ability", Onxxx_g9_3_1_2_3_1_Ability);
        SpecialControlHandler.Add("g9_3_1_2_3_2_Ability", Onxxx_g9_3_1_2_3_2_Ability);
        SpecialControlHandler.Add("g9_3_1_2_4_0_BG", Onxxx_g9_3_1_2_4_0_BG);
        SpecialControlHandler.Add("g9_3_1_2_4_1_Icon", Onxxx_g9_3_1_2_4_1_Icon);
        SpecialControlHandler.Add("g9_3_1_2_4_2_Name", Onxxx_g9_3_1_2_4_2_Name);
        SpecialControlHandler.Add("g9_3_1_2_5_1_Label", Onxxx_g9_3_1_2_5_1_Label);
        SpecialControlHandler.Add("g9_3_1_2_3_1_1_Icon", Onxxx_g9_3_1_2_3_1_1_Icon);
        SpecialControlHandler.Add("g9_3_1_2_5_2_Label", Onxxx_g9_3_1_2_5_2_Label);
        SpecialControlHandler.Add("g9_3_1_2_6_1_Option", Onxxx_g9_3_1_2_6_1_Option);
        SpecialControlHandler.Add("g9_3_1_2_6_2_Option", Onxxx_g9_3_1_2_6_2_Option);
        SpecialControlHandler.Add("g9_3_1_2_6_3_Option", Onxxx_g9_3_1_2_6_3_Option);
        SpecialControlHandler.Add("g9_3_1_2_6_4_Option", Onxxx_g9_3_1_2_6_4_Option);
        SpecialControlHandler.Add("g9_3_1_2_7_2_Label", Onxxx_g9_3_1_2_7_2_Label);

        InitButtonHandler();
    }

    void InitButtonHandler()
    {
        EventButtonAdder("g9_3_1_1_2_ExitBtn", "OnClick_g9_3_1_1_2_ExitBtn");
        EventButtonAdder_ParamGameObject("g9_3_1_2_5_Purchase", "OnClick_g9_3_1_2_5_Purchase");
    }

    /// <summary>
    /// Returns text only when keyValue is positive and the control has a UILabel. The item name is
    /// wrapped between the grade's colour-hex prefix and a closing "[-]" tag, so the name is drawn
    /// in its grade colour. Otherwise an empty string is returned.
    /// </summary>
    string Onxxx_g9_3_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();

        if (keyValue > 0)
        {
            UILabel label = cgo.GetComponent<UILabel>();

            if (label != null)
            {
                long itemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", keyValue);
                long itemGradeTid = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(keyValue);

                strBuilder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemGradeTid)).Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", keyValue)).Append("[-]");
            }
        }

        return strBuilder.ToString();
    }

    /// <summary>
    /// Grade background image for the item ID in keyValue; empty when keyValue is not positive.
    /// </summary>
    string Onxxx_g9_3_1_2_1_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string strResult = string.Empty;

        if (keyValue > 0)
        {
            strResult = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(keyValue);
        }

        return strResult;
    }

    /// <summary>
    /// Item icon from the Item table's ITEM_ICON column, looked up by keyValue.
    /// </summary>
    string Onxxx_g9_3_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string strResult = string.Empty;

        if (keyValue > 0)
        {
            strResult = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", keyValue);
        }

        return strResult;
    }

    /// <summary>
    /// Unlike the neighbouring callbacks this one uses the shop key KeyVar, returning null when no
    /// shop item exists.
    /// </summary>
    string Onxxx_g9_3_1_2_1_1_2_Discount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            return cNikeShopItem.GetImg_DisCount();
        }

        return null;
    }

    /// <summary>
    /// Returns no displayable value (resultType None) and instead fills the UIGrid with grade
    /// sprites as a side effect. The grade from ITEM_GRADE is passed twice together with the
    /// awakening level, a 14x14 size and 8. The 10-unit cell width is set first, and repositionNow
    /// makes the grid lay the new sprites out.
    /// </summary>
    string Onxxx_g9_3_1_2_1_2_Grid(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            UIGrid label = cgo.GetComponent<UIGrid>();

            if (label != null)
            {
                long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", keyValue);

                long cmdAwakening = CSCMDBasicInfo.Instance.GetCMDCurAwakening(keyValue);

                label.cellWidth = 10f;

                TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, itemGrade, itemGrade, cmdAwakening, new Vector2(14f, 14f), 8);

                label.repositionNow = true;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Built like the name callback, using the same grade-colour wrapping, but it reads the
    /// ITEM_STRTYPE column, so this shows the item's type text.
    /// </summary>
    string Onxxx_g9_3_1_2_2_1_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder strBuilder = new StringBuilder();

        if (keyValue > 0)
        {
            UILabel label = cgo.GetComponent<UILabel>();

            if (label != null)
            {
                long itemRarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", keyValue);
                long itemGradeTid = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(keyValue);

                strBuilder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(itemGradeTid)).Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", keyValue)).Append("[-]");
            }
        }

        return strBuilder.ToString();
    }

    /// <summary>
    /// Queries the first power entry (index 0) and returns its first out value, strIconName, as the
    /// result for this control.
    /// </summary>
    string Onxxx_g9_3_1_2_3_1_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            string strIconName;
            string strLabelName;

            CSItemBasicInfo.Instance.GetStringNameOfTableItemPower(keyValue, 0, out strIconName, out strLabelName);

            strResult = strIconName;
        }

        return strResult;
    }

    /// <summary>
    /// Same query as the previous ability callback, but it returns the label-name out value for the
    /// second ability control.
    /// </summary>
    string Onxxx_g9_3_1_2_3_2_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            string strIconName;
            string strLabelName;

            CSItemBasicInfo.Instance.GetStringNameOfTableItemPower(keyValue, 0, out strIconName, out strLabelName);

            strResult = strLabelName;
        }

        return strResult;
    }

    /// <summary>
    /// The three passive-skill callbacks share one test, a positive ITEM_GET_PS value, so the
    /// background, icon and heading appear together or stay empty together. The background is a
    /// fixed UI image constant.
    /// </summary>
    string Onxxx_g9_3_1_2_4_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            long unPassiveID = CSVDataParser.Instance.GetIntData("Item", "ITEM_GET_PS", keyValue);

            if (unPassiveID > 0)
            {
                strResult = CSReadOnly.DEF_NAME_UI_1403;
            }
        }

        return strResult;
    }

    /// <summary>
    /// Icon of the passive skill, read from the Skill_Passive table's PSK_ICON column using the ID
    /// from ITEM_GET_PS.
    /// </summary>
    string Onxxx_g9_3_1_2_4_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            long unPassiveID = CSVDataParser.Instance.GetIntData("Item", "ITEM_GET_PS", keyValue);

            if (unPassiveID > 0)
            {
                strResult = CSVDataParser.Instance.GetCSVData("Skill_Passive", "PSK_ICON", unPassiveID);
            }
        }

        return strResult;
    }

    /// <summary>
    /// Shows the localised heading "CSG9_3__1" only when the item has a passive skill.
    /// </summary>
    string Onxxx_g9_3_1_2_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        if (keyValue > 0)
        {
            long unPassiveID = CSVDataParser.Instance.GetIntData("Item", "ITEM_GET_PS", keyValue);

            if (unPassiveID > 0)
            {
                strResult = CSUtils.GetLocalString("CSG9_3__1");
            }
        }

        return strResult;
    }

    /// <summary>
    /// Formats the price and colours the label red when the player's balance in the payment
    /// currency is below it. For example, a price of 200 with a balance of 150 gives red, and
    /// otherwise white. A missing item yields a formatted 0 with the colour untouched.
    /// </summary>
    string Onxxx_g9_3_1_2_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long productPrice = 0;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            productPrice = cNikeShopItem.GetProductPrice();

            UILabel label = cgo.GetComponent<UILabel>();

            if (label != null)
            {
                LanvoTra.MoneyType productPayMentType = cNikeShopItem.GetProductPayMentType();

                long paidCash = CSPlayer.Instance.GetMoneyByType(productPayMentType);

                if (paidCash < productPrice)
                {
                    label.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
                }
                else
                {
                    label.color = Color.white;
                }
            }
        }

        return CSUtils.Instance.GetString_Currency(productPrice);
    }

    /// <summary>
    /// Icon of the currency used to pay for the shop item, or null when it is not found.
    /// </summary>
    string Onxxx_g9_3_1_2_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(cNikeShopItem.GetProductPayMentType());
        }

        return null;
    }

    /// <summary>
    /// Fixed localised text "CSG9_3__2".
    /// </summary>
    string Onxxx_g9_3_1_2_5_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG9_3__2");
    }

    /// <summary>
    /// The four option callbacks differ only in the option index (1 to 4) and the matching
    /// "g9_3_1_2_6_5_DecoN" object. When an option string is null or empty its decoration is
    /// deactivated. Nothing here reactivates it, so once hidden it stays hidden for the life of
    /// this popup.
    /// </summary>
    string Onxxx_g9_3_1_2_6_1_Option(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            strResult = cNikeShopItem.GetOptionType(1);

            if (string.IsNullOrEmpty(strResult))
            {
                Transform trOption = this.GetUIGameObject("g9_3_1_2_6_5_Deco1");

                if (trOption != null)
                {
                    trOption.gameObject.SetActive(false);
                }
            }
        }

        return strResult;
    }

    /// <summary>
    /// Option index 2, hiding Deco2 when empty.
    /// </summary>
    string Onxxx_g9_3_1_2_6_2_Option(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            strResult = cNikeShopItem.GetOptionType(2);

            if (string.IsNullOrEmpty(strResult))
            {
                Transform trOption = this.GetUIGameObject("g9_3_1_2_6_5_Deco2");

                if (trOption != null)
                {
                    trOption.gameObject.SetActive(false);
                }
            }
        }

        return strResult;
    }

    /// <summary>
    /// Option index 3, hiding Deco3 when empty.
    /// </summary>
    string Onxxx_g9_3_1_2_6_3_Option(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            strResult = cNikeShopItem.GetOptionType(3);

            if (string.IsNullOrEmpty(strResult))
            {
                Transform trOption = this.GetUIGameObject("g9_3_1_2_6_5_Deco3");

                if (trOption != null)
                {
                    trOption.gameObject.SetActive(false);
                }
            }
        }

        return strResult;
    }

    /// <summary>
    /// Option index 4, hiding Deco4 when empty.
    /// </summary>
    string Onxxx_g9_3_1_2_6_4_Option(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string strResult = string.Empty;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            strResult = cNikeShopItem.GetOptionType(4);

            if (string.IsNullOrEmpty(strResult))
            {
                Transform trOption = this.GetUIGameObject("g9_3_1_2_6_5_Deco4");

                if (trOption != null)
                {
                    trOption.gameObject.SetActive(false);
                }
            }
        }

        return strResult;
    }

    /// <summary>
    /// Takes the product ID from the shop item rather than from keyValue before reading the item
    /// description; empty when the shop item is missing.
    /// </summary>
    string Onxxx_g9_3_1_2_7_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strResult = string.Empty;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            long productID = cNikeShopItem.GetProductID();

            strResult = CSItemBasicInfo.Instance.GetItemDesc_TID(productID);
        }

        return strResult;
    }

    /// <summary>
    /// Closes the popup by deleting the prefab registered under this GameObject's name.
    /// </summary>
    void OnClick_g9_3_1_1_2_ExitBtn(GameObject a_GO)
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    /// <summary>
    /// There is no item-type branch here, so the slot checks always apply. Input is locked only on
    /// the sending path, which leaves the message paths with input unlocked.
    /// </summary>
    void OnClick_g9_3_1_2_5_Purchase(GameObject a_GO)
    {
        UIContents currentContents = a_GO.GetComponent<UIContents>();

        Debug.LogWarning("<color=aqua> Clicked. " + currentContents.GetKeyname() + " " + currentContents.GetKeyValue() + " </color>");

        long listEquipItemUIDCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID().Count;

        long iMaxItemSlot = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);
        long unLockItemSlot = CSReadOnly.DEF_ITEM_SLOT_COUNT_MAX;

        // The fixed maximum is tested before the player's current limit, so at the cap the player
        // sees SYS_ITEM_SLOT_MAX rather than an extension offer that could not be fulfilled.
        if (listEquipItemUIDCount >= unLockItemSlot)
        {
            MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_MAX", 0, 0, null);
        }
        else if (listEquipItemUIDCount >= iMaxItemSlot)
        {
            long expandPrice = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
            long expandSize = CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;

            // The message parameters are the extension price followed by the extension unit.
            List<long> listTableText = new List<long>();

            listTableText.Add(expandPrice);
            listTableText.Add(expandSize);

            MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND", 0, 0, null, listTableText);
        }
        else
        {
            // Locks input just before sending; it is not unlocked in this method.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

            // The packet carries only the key name from UIContents as a 64-bit variant, sent with
            // its written length.
            byte[] pbyte = new byte[LanvoTra.VarParser.PACKETSIZE_64];

            DralaTec.COutputBuffer cOutputBuffer = new DralaTec.COutputBuffer(pbyte);

            cOutputBuffer.WriteVariant64(currentContents.GetKeyname());

            CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.SP_GC_NIKE_STORE_PURCHASE_REQ, cOutputBuffer.Length(), pbyte);
        }
    }
}
