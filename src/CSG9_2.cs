/*
 * Drives a purchase popup for one shop item. In InitUIManager each control name is mapped to a
 * callback. Each callback looks up the shop item by its KeyVar key in the player's nation data. It
 * returns a string and sets resultType to say whether that string is display text or an image
 * name. Item-type and money-type entries are resolved through different tables. The purchase
 * button locks input, runs type-dependent slot checks, and either sends a purchase packet carrying
 * the item key or unlocks input again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG9_2 : UIManager2
{
    /// <summary>
    /// Releases the base manager's resources first, then switches off the toggle that
    /// UIToggle.GetActiveToggle(1) reports as active.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
    }

    /// <summary>
    /// Control names do not always match handler names; for example "g9_2_1_2_1_1_4_Icon" is served
    /// by Onxxx_g9_2_1_2_1_1_Icon and "g9_2_1_2_3_1_2_Label" by Onxxx_g9_2_1_2_3_1_Label, so
    /// renaming a control means editing the key here. Buttons are wired last through
    /// InitButtonHandler.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g9_2_1_1_1_Name", Onxxx_g9_2_1_1_1_Name);
        SpecialControlHandler.Add("g9_2_1_2_1_1_4_Icon", Onxxx_g9_2_1_2_1_1_Icon);
        SpecialControlHandler.Add("g9_2_1_2_1_1_1_Rarity", Onxxx_g9_2_1_2_1_1_1_Rarity);
        SpecialControlHandler.Add("g9_2_1_2_1_1_2_Discount", Onxxx_g9_2_1_2_1_1_2_Discount);
        SpecialControlHandler.Add("g9_2_1_2_1_2_Label", Onxxx_g9_2_1_2_1_2_Label);
        SpecialControlHandler.Add("g9_2_1_2_1_2_1_Label", Onxxx_g9_2_1_2_1_2_1_Label);
        SpecialControlHandler.Add("g9_2_1_2_3_1_2_Label", Onxxx_g9_2_1_2_3_1_Label);
        SpecialControlHandler.Add("g9_2_1_2_3_1_1_Icon", Onxxx_g9_2_1_2_3_1_1_Icon);
        SpecialControlHandler.Add("g9_2_1_2_3_2_Label", Onxxx_g9_2_1_2_3_2_Label);

        InitButtonHandler();
    }

    /// <summary>
    /// Handlers are bound by method-name strings, so renaming an OnClick method breaks the binding
    /// silently; the ParamGameObject variant passes the clicked object, whose UIContents the
    /// purchase handler reads.
    /// </summary>
    void InitButtonHandler()
    {
        EventButtonAdder("g9_2_1_1_2_ExitBtn", "OnClick_g9_2_1_1_2_ExitBtn");
        EventButtonAdder_ParamGameObject("g9_2_1_2_3_Purchase", "OnClick_g9_2_1_2_3_Purchase");
    }

    /// <summary>
    /// ITEM_TYPE entries take their name from the Item table's ITEM_STRING column, and MONEY_TYPE
    /// entries cast the product ID to MoneyType for the money name; a missing item or any other
    /// type yields an empty string.
    /// </summary>
    string Onxxx_g9_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string strResult = string.Empty;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            LanvoTra.NikeShopItemType itemType = cNikeShopItem.GetItemType();

            switch (itemType)
            {
                case LanvoTra.NikeShopItemType.ITEM_TYPE:
                    {
                        long productID = cNikeShopItem.GetProductID();
                        strResult = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", productID);
                    }
                    break;

                case LanvoTra.NikeShopItemType.MONEY_TYPE:
                    {
                        long productID = cNikeShopItem.GetProductID();
                        strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((LanvoTra.MoneyType)productID);
                    }
                    break;
            }
        }

        return strResult;
    }

    /// <summary>
    /// Uses the same type split as the name callback: the Item table's ITEM_ICON for items and the
    /// money icon for currency, with an empty string otherwise.
    /// </summary>
    string Onxxx_g9_2_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string strResult = string.Empty;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            LanvoTra.NikeShopItemType itemType = cNikeShopItem.GetItemType();

            switch (itemType)
            {
                case LanvoTra.NikeShopItemType.ITEM_TYPE:
                    {
                        long productID = cNikeShopItem.GetProductID();
                        strResult = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", productID);
                    }
                    break;

                case LanvoTra.NikeShopItemType.MONEY_TYPE:
                    {
                        long productID = cNikeShopItem.GetProductID();
                        strResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)productID);
                    }
                    break;
            }
        }

        return strResult;
    }

    /// <summary>
    /// Only ITEM_TYPE entries get a grade background, so currency products and missing items return
    /// an empty image name.
    /// </summary>
    string Onxxx_g9_2_1_2_1_1_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string strResult = string.Empty;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            LanvoTra.NikeShopItemType itemType = cNikeShopItem.GetItemType();

            switch (itemType)
            {
                case LanvoTra.NikeShopItemType.ITEM_TYPE:
                    {
                        long productID = cNikeShopItem.GetProductID();
                        strResult = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(productID);
                    }
                    break;
            }
        }

        return strResult;
    }

    /// <summary>
    /// Returns null rather than an empty string when the shop item is not found.
    /// </summary>
    string Onxxx_g9_2_1_2_1_1_2_Discount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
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
    /// The amount is shown only when it is above 1: an amount of 1 (or 0 for a missing item)
    /// returns null, while 5 returns the currency-formatted 5.
    /// </summary>
    string Onxxx_g9_2_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        long productAmount = 0;

        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (cNikeShopItem != null)
        {
            productAmount = cNikeShopItem.GetProductAmount();
        }

        if (productAmount > 1)
        {
            return CSUtils.Instance.GetString_Currency(productAmount);
        }

        return null;
    }

    /// <summary>
    /// Always returns an empty string for this control.
    /// </summary>
    string Onxxx_g9_2_1_2_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return string.Empty;
    }

    /// <summary>
    /// Returns the formatted price and tints the label: a price of 500 paid in a currency the
    /// player holds 300 of turns it red, and a balance of 500 or more turns it white. A missing
    /// item returns the formatted 0 and leaves the colour unchanged, as does a control without a
    /// UILabel.
    /// </summary>
    string Onxxx_g9_2_1_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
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
    /// Shows the icon of the currency the product is paid in, not of the product itself; returns
    /// null when the item is missing.
    /// </summary>
    string Onxxx_g9_2_1_2_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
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
    /// Static text taken from the localisation key "CSG9_2__1".
    /// </summary>
    string Onxxx_g9_2_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG9_2__1");
    }

    /// <summary>
    /// Removes this popup through the prefab manager, using this GameObject's name as the key.
    /// </summary>
    void OnClick_g9_2_1_1_2_ExitBtn(GameObject a_GO)
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }

    /// <summary>
    /// Input is locked before any check, so every path that does not send a request must unlock it
    /// again in the else branch at the end. After a send, input stays locked here.
    /// </summary>
    void OnClick_g9_2_1_2_3_Purchase(GameObject a_GO)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents currentContents = a_GO.GetComponent<UIContents>();

        Debug.LogWarning("<color=aqua> Clicked. " + currentContents.GetKeyname() + " " + currentContents.GetKeyValue() + " </color>");

        bool bRequest = false;

        // The key name read from the clicked UIContents is both the lookup key and the value
        // written into the request packet.
        LanvoTra.PlayerData.CSNikeShopItem cNikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(currentContents.GetKeyname());

        if (cNikeShopItem != null)
        {
            LanvoTra.NikeShopItemType itemType = cNikeShopItem.GetItemType();

            switch (itemType)
            {
                case LanvoTra.NikeShopItemType.ITEM_TYPE:
                    {
                        long productID = cNikeShopItem.GetProductID();

                        // The item's category comes from the Item table's ITEM_TYPE column;
                        // material types are requested directly, without any slot check.
                        LanvoTra.ItemType eItemType = (LanvoTra.ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", productID);

                        if (CSItemBasicInfo.Instance.IsMaterialType(eItemType))
                        {
                            bRequest = true;
                        }
                        else
                        {
                            // For other items the count of equipped item UIDs is first compared
                            // with the fixed maximum, which shows SYS_ITEM_SLOT_MAX. It is then
                            // compared with the player's current slot limit read from player data,
                            // which offers a slot extension. For example, a count of 40 with a
                            // limit of 40 and a maximum of 100 gives the extension prompt.
                            long listEquipItemUIDCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID().Count;

                            long iMaxItemSlot = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 10005);
                            long unLockItemSlot = CSReadOnly.DEF_ITEM_SLOT_COUNT_MAX;

                            if (listEquipItemUIDCount >= unLockItemSlot)
                            {
                                MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_MAX", 0, 0, null);
                            }
                            else if (listEquipItemUIDCount >= iMaxItemSlot)
                            {
                                long expandPrice = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
                                long expandSize = CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;

                                // The message parameters are the extension price, then the
                                // extension unit, in that order.
                                List<long> listTableText = new List<long>();

                                listTableText.Add(expandPrice);
                                listTableText.Add(expandSize);

                                MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND", 0, 0, null, listTableText);
                            }
                            else
                            {
                                bRequest = true;
                            }
                        }
                    }
                    break;

                case LanvoTra.NikeShopItemType.MONEY_TYPE:
                    {
                        // Currency products are always requested, with no slot check.
                        bRequest = true;
                    }
                    break;
            }
        }

        // Writes the key name as a 64-bit variant into a PACKETSIZE_64 buffer and sends only the
        // written length, not the whole buffer.
        if (bRequest)
        {
            byte[] pbyte = new byte[LanvoTra.VarParser.PACKETSIZE_64];

            DralaTec.COutputBuffer cOutputBuffer = new DralaTec.COutputBuffer(pbyte);

            cOutputBuffer.WriteVariant64(currentContents.GetKeyname());

            CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.SP_GC_NIKE_STORE_PURCHASE_REQ, cOutputBuffer.Length(), pbyte);
        }
        else
        {
            // Reached when the item is missing, its type is unhandled, or a slot message was
            // shown; without this unlock the UI would stay blocked.
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }
    }
}
