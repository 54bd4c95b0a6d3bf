/*
 * Shows two fixed boost-shop billing products side by side, each with its item count,
 * struck-through original price, current price and cash-point bonus, and starts a purchase when
 * its button is pressed. InitUI must run first: it picks the two products from the BOOST rows by
 * print order, stores them in mBilling10ID and mBilling130ID, and asks the product controls to
 * redraw. Until then both ids are 0, so every handler returns an empty string and both buttons do
 * nothing. The handlers ignore the keyValue they receive and read only these two fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG40_4 : UIManager2 
{
    /// <summary>
    /// Billing ids of the BOOST rows with print order 1 and 2; a value of 0 means no such row was
    /// found.
    /// </summary>
    private long mBilling10ID = 0;
    private long mBilling130ID = 0;

    public CSG40_4() { }
    protected override void OnDestroy() { Release(); }
    public override void OnBackButton() { }
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g40_4_0_0_1_Sprite", Onxxx_g40_4_0_0_1_Sprite);
        SpecialControlHandler.Add("g40_4_0_0_2_Label", Onxxx_g40_4_0_0_2_Label);
        SpecialControlHandler.Add("g40_4_0_0_3_0_0_Label", Onxxx_g40_4_0_0_3_0_0_Label);
        SpecialControlHandler.Add("g40_4_0_0_3_0_1_OriginPrice", Onxxx_g40_4_0_0_3_0_1_OriginPrice);
        SpecialControlHandler.Add("g40_4_0_0_3_1_1_Price", Onxxx_g40_4_0_0_3_1_1_Price);
        SpecialControlHandler.Add("g40_4_0_0_3_1_2_Label", Onxxx_g40_4_0_0_3_1_2_Label);
        SpecialControlHandler.Add("g40_4_0_0_4_0_0_Label", Onxxx_g40_4_0_0_4_0_0_Label);
        SpecialControlHandler.Add("g40_4_0_0_4_0_1_OriginPrice", Onxxx_g40_4_0_0_4_0_1_OriginPrice);
        SpecialControlHandler.Add("g40_4_0_0_4_1_1_Price", Onxxx_g40_4_0_0_4_1_1_Price);
        SpecialControlHandler.Add("g40_4_0_0_4_1_2_Label", Onxxx_g40_4_0_0_4_1_2_Label);

        InitButtonHandler();
    }

    void InitButtonHandler()
    {
        EventButtonAdder("g40_4_0_0_3_Buy10Btn", "OnClick_Buy10Btn");
        EventButtonAdder("g40_4_0_0_4_Buy130Btn", "OnClick_Buy130Btn");
    }

    void OnClick_Buy10Btn()
    {
        // A purchase starts only after InitUI has found a row with print order 1.
        if (mBilling10ID > 0)
        {
            TSingleton<SGBillingManager>.Instance.PurchaseStart(mBilling10ID);
        }
    }

    void OnClick_Buy130Btn()
    {
        if (mBilling130ID > 0)
        {
            TSingleton<SGBillingManager>.Instance.PurchaseStart(mBilling130ID);
        }
    }

    string Onxxx_g40_4_0_0_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string retText = string.Empty;

        if (mBilling10ID > 0)
        {
            retText = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", mBilling10ID);
            // The suffix "_B" is added to the icon name, so "abc" becomes "abc_B".
            retText = retText + "_B";
        }
        return retText;
    }

    string Onxxx_g40_4_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;
        // This title uses a string key from the CSG40_3 group.
        retText = CSUtils.GetLocalString("CSG40_3__1");
        return retText;
    }

    string Onxxx_g40_4_0_0_3_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (mBilling10ID > 0)
        {
            retText = CSUtils.GetLocalString("CSG40_4__1");
            long count = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_1", mBilling10ID);
            // Template argument 0 is the yellow color constant, and argument 1 is the item count
            // from BILL_ITEM_COUNT_1.
            retText = string.Format(retText, CSReadOnly.COLOR_HEX_NUMBER_YELLOW, count);
        }
        return retText;
    }

    string Onxxx_g40_4_0_0_3_0_1_OriginPrice(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (mBilling10ID > 0)
        {
            // The original price is stored as text in BILL_TOOLTIP_STR. If it does not parse as a
            // whole number the label stays empty; otherwise it is formatted with currency and
            // struck through.
            string originPriceStr = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_TOOLTIP_STR", mBilling10ID);
            long originPrice = 0;
            if( long.TryParse(originPriceStr,out originPrice))
            {
                retText = CSUtils.Instance.GetString_WithCurrency(originPrice);
                retText = LanvoTra.StringManager.Instance.MakeStrikeString(retText);
            }
        }
        return retText;
    }

    string Onxxx_g40_4_0_0_3_1_1_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (mBilling10ID > 0)
        {
            // The current price comes straight from BILL_PRICE, not from
            // CSPlayer.GetPriceOnBilling as in the list view.
            long price = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", mBilling10ID);
           
            retText = CSUtils.Instance.GetString_WithCurrency(price);
        }
        return retText;
    }

    string Onxxx_g40_4_0_0_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (mBilling10ID > 0)
        {
            retText = CSUtils.GetLocalString("CSG40_4__2");
            // Bonus cash points from BILL_ITEM_CASHPOINT are formatted before they fill argument
            // 1.
            long count = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_CASHPOINT", mBilling10ID);
            retText = string.Format(retText, CSReadOnly.COLOR_HEX_NUMBER_YELLOW, CSUtils.Instance.GetString_Currency(count));
        }
        return retText;
    }

    string Onxxx_g40_4_0_0_4_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        // Uses the same layout as the first product, but reads from mBilling130ID.
        if (mBilling130ID > 0)
        {
            retText = CSUtils.GetLocalString("CSG40_4__1");
            long count = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_1", mBilling130ID);
            retText = string.Format(retText, CSReadOnly.COLOR_HEX_NUMBER_YELLOW, count);
        }
        return retText;
    }

    string Onxxx_g40_4_0_0_4_0_1_OriginPrice(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (mBilling130ID > 0)
        {
            string originPriceStr = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_TOOLTIP_STR", mBilling130ID);
            long originPrice = 0;
            if( long.TryParse(originPriceStr,out originPrice))
            {
                retText = CSUtils.Instance.GetString_WithCurrency(originPrice);
                retText = LanvoTra.StringManager.Instance.MakeStrikeString(retText);
            }
        }
        return retText;
    }

    string Onxxx_g40_4_0_0_4_1_1_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (mBilling130ID > 0)
        {
            long price = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", mBilling130ID);
            retText = CSUtils.Instance.GetString_WithCurrency(price);
        }
        return retText;
    }

    string Onxxx_g40_4_0_0_4_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (mBilling130ID > 0)
        {
            retText = CSUtils.GetLocalString("CSG40_4__2");
            long count = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_CASHPOINT", mBilling130ID);
            retText = string.Format(retText, CSReadOnly.COLOR_HEX_NUMBER_YELLOW, CSUtils.Instance.GetString_Currency(count));
        }
        return retText;
    }

    public void InitUI()
    {
        // Scans every BOOST row: print order 1 fills mBilling10ID and print order 2 fills
        // mBilling130ID. A later row with the same order replaces an earlier one, and rows with
        // other orders are ignored.
        List<long> tempList = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_SHOP_TYPE", ((long)BillingShopType.BOOST).ToString());
        for (int i = 0; i < tempList.Count; i++)
        {
            long tid = tempList[i];
            long printOrder = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRINT_ORDER", tid);
            if (printOrder == 1)
                mBilling10ID = tid;
            else if (printOrder == 2)
                mBilling130ID = tid;
        }

        // Asks the product controls to redraw now that both ids are set.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g40_4", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g40_4_0_0_Product");
    }
}
