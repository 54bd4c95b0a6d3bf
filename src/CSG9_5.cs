/*
 * Builds a detail panel for one shop entry and sends its purchase request. InitUIManager maps
 * control names to handler methods. Each handler looks up the shop item for KeyVar in the player's
 * nation and returns either display text or an image name, and sets resultType to say which one it
 * is. Entries of type Item use their product ID as an item ID. Entries of type Money cast the
 * product ID to LanvoTra.MoneyType. The exit button deletes this panel's prefab, and the purchase
 * button blocks input and then sends the clicked entry's key name to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG9_5 : UIManager2 {
    /// <summary>
    /// Calls base.Release() before switching off the toggle that UIToggle.GetActiveToggle(1)
    /// returns.
    /// </summary>
    protected override void OnDestroy() {
        base.Release();
        TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
    }
    /// <summary>
    /// Each string key must match a control name exactly, or that control gets no handler. Button
    /// bindings are set up after all the control handlers.
    /// </summary>
    protected override void InitUIManager() {
        SpecialControlHandler.Add("g9_5_1_1_1_Name", new ProcessSpecialControlFn(this.Onxxx_g9_5_1_1_1_Name));
        SpecialControlHandler.Add("g9_5_1_2_1_1_Icon", new ProcessSpecialControlFn(this.Onxxx_g9_5_1_2_1_1_Icon));
        SpecialControlHandler.Add("g9_5_1_2_1_1_1_Rarity", new ProcessSpecialControlFn(this.Onxxx_g9_5_1_2_1_1_1_Rarity));
        SpecialControlHandler.Add("g9_5_1_2_1_1_2_Discount", new ProcessSpecialControlFn(this.Onxxx_g9_5_1_2_1_1_2_Discount));
        SpecialControlHandler.Add("g9_5_1_2_1_2_Label", new ProcessSpecialControlFn(this.Onxxx_g9_5_1_2_1_2_Label));
        SpecialControlHandler.Add("g9_5_1_2_1_2_1_Label", new ProcessSpecialControlFn(this.Onxxx_g9_5_1_2_1_2_1_Label));

        SpecialControlHandler.Add("g9_5_1_2_3_2_Label", new ProcessSpecialControlFn(this.Onxxx_g9_5_1_2_3_2_Label));

        SpecialControlHandler.Add("g9_5_1_2_4_2_Label", new ProcessSpecialControlFn(Onxxx_g9_5_1_2_4_2_Label));


        // Button Handler Function
        InitButtonHandler();
    }

    /// <summary>
    /// Handlers are passed by method name as strings, so renaming a handler method means updating
    /// its string here as well.
    /// </summary>
    private void InitButtonHandler() {
        EventButtonAdder("g9_5_1_1_2_ExitBtn", "OnClick_g9_5_1_1_2_ExitBtn");
        // The ParamGameObject variant passes the clicked GameObject to the handler, and
        // OnClick_g9_5_1_2_3_Purchase reads UIContents from it.
        EventButtonAdder_ParamGameObject("g9_5_1_2_3_Purchase", "OnClick_g9_5_1_2_3_Purchase");
    }
    #region Ui Item Name

    /// <summary>
    /// Returns the entry's display name. For an Item entry, the product ID is read from the
    /// ITEM_STRING column of the "Item" CSV data. For a Money entry, the money name comes from the
    /// product ID cast to MoneyType. An unknown entry or any other item type returns an empty
    /// string.
    /// </summary>
    private string Onxxx_g9_5_1_1_1_Name(GameObject cgo,
                                         long KeyVar,
                                         long keyValue,
                                         out ScriptNameType resultType,
                                         List<long> xxxPar) {
        string value = string.Empty;
        resultType = ScriptNameType.StringName;

        // Every handler repeats this lookup by KeyVar, so all the controls for one KeyVar describe
        // the same entry.
        var nikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
        if (nikeShopItem != null) {
            switch (nikeShopItem.GetItemType()) {
                case LanvoTra.NikeShopItemType.NikeShopItemType_Item: {
                        long itemId = nikeShopItem.GetProductID();
                        value = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", itemId);
                    }
                    break;
                case LanvoTra.NikeShopItemType.NikeShopItemType_Money: {
                        long bucksType = nikeShopItem.GetProductID();
                        value = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((LanvoTra.MoneyType)bucksType);
                    }
                    break;
            }
        }

        return value;
    }
    /// <summary>
    /// Uses the same branching as the name handler but returns an icon. The ITEM_ICON column is
    /// used for items and the money icon string for currencies, and it falls back to an empty
    /// string.
    /// </summary>
    private string Onxxx_g9_5_1_2_1_1_Icon(GameObject cgo,
                                            long KeyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                             List<long> xxxPar) {
        string value = string.Empty;
        resultType = ScriptNameType.ImageName;
        var nikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (nikeShopItem != null) {
            switch (nikeShopItem.GetItemType()) {
                case LanvoTra.NikeShopItemType.NikeShopItemType_Item: {
                        long itemId = nikeShopItem.GetProductID();
                        value = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemId);
                    }
                    break;
                case LanvoTra.NikeShopItemType.NikeShopItemType_Money: {
                        long bucksType = nikeShopItem.GetProductID();
                        value = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)bucksType);
                    }
                    break;
            }
        }

        return value;
    }


    /// <summary>
    /// Only Item entries get a grade background image. Money entries and missing entries return an
    /// empty string, so they show no rarity frame.
    /// </summary>
    private string Onxxx_g9_5_1_2_1_1_1_Rarity(GameObject cgo,
                                              long KeyVar,
                                              long keyValue,
                                              out ScriptNameType resultType,
                                              List<long> xxxPar) {
        string value = string.Empty;
        resultType = ScriptNameType.ImageName;
        var nikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (nikeShopItem != null) {
            var itemType = nikeShopItem.GetItemType();
            if (itemType == LanvoTra.NikeShopItemType.NikeShopItemType_Item) {
                long itemId = nikeShopItem.GetProductID();
                value = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemId);
            }

        }

        return value;
    }

    /// <summary>
    /// Returns the entry's discount image name, or null when KeyVar matches no entry. The other
    /// handlers return an empty string in that case.
    /// </summary>
    private string Onxxx_g9_5_1_2_1_1_2_Discount(GameObject cgo,
                                        long KeyVar,
                                        long keyValue,
                                        out ScriptNameType resultType,
                                         List<long> xxxPar) {
        resultType = ScriptNameType.ImageName;
        var nikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (nikeShopItem != null) {
            return nikeShopItem.GetImg_DisCount();
        }
        return null;
    }




    /// <summary>
    /// Shows the product quantity formatted as currency. A missing entry still returns text,
    /// formatted from amount 0.
    /// </summary>
    private string Onxxx_g9_5_1_2_1_2_Label(GameObject cgo,
                                        long KeyVar,
                                        long keyValue,
                                        out ScriptNameType resultType,
                                         List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        long amount = 0;
        var nikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
        if (nikeShopItem != null) {
            amount = nikeShopItem.GetProductAmount();
        }
        return CSUtils.Instance.GetString_Currency(amount); 
    }

    /// <summary>
    /// Always returns an empty string, whatever the key.
    /// </summary>
    private string Onxxx_g9_5_1_2_1_2_1_Label(GameObject cgo,
                                        long KeyVar,
                                        long keyValue,
                                        out ScriptNameType resultType,
                                         List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        return string.Empty;
    }

    /// <summary>
    /// Shows the price and colors it by whether the player can pay. The price is compared with the
    /// player's balance in the entry's payment currency. For example, price 500 with balance 300
    /// turns the label bright red, while balance 500 keeps it white because equal is not less.
    /// </summary>
    private string Onxxx_g9_5_1_2_3_1_Label(GameObject cgo,
                                       long KeyVar,
                                       long keyValue,
                                       out ScriptNameType resultType,
                                        List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        long value = 0;
        var nikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
        if (nikeShopItem != null) {
            value = nikeShopItem.GetProductPrice();

            //현재 보유량 비교
            UILabel uiLabel = cgo.GetComponent<UILabel>();
            // The color is changed only when the entry exists and the control has a UILabel.
            // Otherwise the label keeps whatever color it had before.
            if (uiLabel != null) {
                LanvoTra.MoneyType moneyType = nikeShopItem.GetProductPayMentType();
                long curAmount = CSPlayer.Instance.GetMoneyByType(moneyType);

                if (curAmount < value) {                   
                    uiLabel.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
                }
                else {
                    uiLabel.color = Color.white;
                }
            }
        }
        // When no entry is found, the text is formatted from price 0.
        return CSUtils.Instance.GetString_Currency(value);
    }

    /// <summary>
    /// Returns the icon of the currency used to pay for the entry, or null when the entry is
    /// missing.
    /// </summary>
    private string Onxxx_g9_5_1_2_3_1_1_Icon(GameObject cgo,
                                      long KeyVar,
                                      long keyValue,
                                      out ScriptNameType resultType,
                                       List<long> xxxPar) {
        resultType = ScriptNameType.ImageName;

        var nikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (nikeShopItem != null) {
            return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(nikeShopItem.GetProductPayMentType());
        }
        return null;
    }


    private string Onxxx_g9_5_1_2_3_2_Label(GameObject cgo,
                                        long KeyVar,
                                        long keyValue,
                                        out ScriptNameType resultType,
                                         List<long> xxxPar) {
        resultType = ScriptNameType.StringName;

        // The text does not depend on the entry, because the key is a fixed localization ID.
        return CSUtils.GetLocalString("CSG9_5__1"); // 구매
    }



    /// <summary>
    /// Returns the entry's description. Items use their item description TID, and currencies use
    /// the money description for the product ID cast to MoneyType. It is empty when the entry is
    /// missing or has another type.
    /// </summary>
    private string Onxxx_g9_5_1_2_4_2_Label(GameObject cgo,
                                    long KeyVar,
                                    long keyValue,
                                    out ScriptNameType resultType,
                                    List<long> xxxPar) {
        resultType = ScriptNameType.StringName;
        string value = string.Empty;
        var nikeShopItem = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

        if (nikeShopItem != null) {
            switch (nikeShopItem.GetItemType()) {
                case LanvoTra.NikeShopItemType.NikeShopItemType_Item: {
                        long itemId = nikeShopItem.GetProductID();
                        value = CSItemBasicInfo.Instance.GetItemDesc_TID(itemId);
                    }
                    break;
                case LanvoTra.NikeShopItemType.NikeShopItemType_Money: {
                        long bucksType = nikeShopItem.GetProductID();
                        value = TSingleton<CSUIManagerUtils>.Instance.GetMoneyDesc((LanvoTra.MoneyType)bucksType);
                    }
                    break;
            }
        }

        return value;
    }
    #endregion


    #region Button Click
    private void OnClick_g9_5_1_1_2_ExitBtn(GameObject a_GO) {
        // Passes this GameObject's name as the key for deleting the panel.
        TSingleton<UIPrefabManager>.Instance.UIDelete(
            this.gameObject.name);
    }

    /// <summary>
    /// Input is blocked before the request is built, so further clicks are ignored while the
    /// purchase is sent. Nothing in this method turns input back on. The handler assumes the
    /// clicked object has a UIContents component, because contents is dereferenced in the log call.
    /// </summary>
    private void OnClick_g9_5_1_2_3_Purchase(GameObject a_GO) {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        UIContents contents = a_GO.GetComponent<UIContents>();
        Debug.LogWarning("<color=aqua> Clicked. "
                                                + contents.GetKeyname()
                                                + " "
                                                + contents.GetKeyValue()
                                                + " </color>");

        // The buffer has a fixed size of PACKETSIZE_64. Only send.Length() bytes of it, the part
        // actually written, are passed to SendSerialPacket.
        byte[] buffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
        DralaTec.COutputBuffer send = new DralaTec.COutputBuffer(buffer);
        // The key name from the clicked button's UIContents is the only field in the request.
        send.WriteVariant64(contents.GetKeyname());
        CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.CG_PROD_PRODUCTDATA_ITEM_REQ, send.Length(), buffer);
    }
    #endregion
 

    
}
