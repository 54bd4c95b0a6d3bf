/*
 * Shows one billing product, identified by the key value the controls receive, with its icon, its
 * localized price and a description. When its buy button is clicked, it starts a purchase through
 * SGBillingManager for that key.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG40_3 : UIManager2 
{
    public CSG40_3() { }
    protected override void OnDestroy() { Release(); }
    public override void OnBackButton() { }
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g40_3_0_1_0_Sprite", Onxxx_g40_3_0_1_0_Sprite);
        SpecialControlHandler.Add("g40_3_0_1_1_0_Label", Onxxx_g40_3_0_1_1_0_Label);
        SpecialControlHandler.Add("g40_3_0_2_1_Desc", Onxxx_g40_3_0_2_1_Desc);

        InitButtonHandler();
    }

    void InitButtonHandler()
    {
        EventButtonAdder_ParamGameObject("g40_3_0_1_1_BuyBtn", "OnClick_BuyBtn");
    }

    /// <summary>
    /// The button's UIContents carries the billing id that is passed to PurchaseStart.
    /// </summary>
    void OnClick_BuyBtn(GameObject a_GO)
    {
        UIContents content = a_GO.GetComponent<UIContents>();
        long keyValue = content.GetKeyValue();
        TSingleton<SGBillingManager>.Instance.PurchaseStart( keyValue);
    }

    string Onxxx_g40_3_0_1_0_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string retText = string.Empty;

        if (keyValue > 0)
        {
            retText = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", keyValue);
            // The icon name gets a prefix and a suffix, so a BILL_ICON_IMG value of "abc" becomes
            // "LOCALIZE_abc_B".
            retText = "LOCALIZE_" + retText + "_B";
        }
        return retText;
    }

    string Onxxx_g40_3_0_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (keyValue > 0)
        {
            string retGetColumnValue = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_CASH_NATION", keyValue);
            long priceValue = CSPlayer.Instance.GetPriceOnBilling(keyValue);
            // The label is BILL_CASH_NATION, a space, then the formatted price; without a positive
            // price it stays empty.
            if (priceValue > 0)
            {
                retText = retGetColumnValue + " " + CSUtils.Instance.GetString_Currency(priceValue);
            }
        }
        return retText;
    }

    string Onxxx_g40_3_0_2_1_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;
        retText = CSUtils.GetLocalString("CSG40_3__2");
        return retText;
    }
}
