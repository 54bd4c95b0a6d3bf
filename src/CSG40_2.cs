/*
 * Shows a paged list of cash-shop billing products and lets the player buy them with cash points.
 * InitUI builds a list of product ids that is filtered and sorted by print order, sets the page
 * count and refreshes the view. UpdateGridControls then fills the grid with the ids for the
 * current page. Each cell's labels and icon come from the handlers registered in InitUIManager,
 * which read the billing table using that row's key. Page buttons move m_pageCurr within
 * 1..m_pageMax and redraw. A buy click records the product id and raises a cash-point message, and
 * OnUpdateConfirm later sends the buy request for that recorded id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG40_2 : UIManager2 
{
    /// <summary>
    /// Builder of the product grid last filled by UpdateGridControls; it is kept so
    /// InitDataWithoutDelete can be called on it when a new builder arrives.
    /// </summary>
    NGUIGridBuilder	m_GridBuilder = null;

    /// <summary>
    /// Sorted billing ids for the whole cash shop, filled by SetPage; each page is a slice of this
    /// list.
    /// </summary>
    List<long>		m_ItemList = new List<long>();

    /// <summary>
    /// Page count, current page (1-based) and items per page; all three are set together in
    /// SetPage.
    /// </summary>
    long m_pageMax = 0;
    long m_pageCurr = 0;
    long m_pageContentsCount = 0;
    /// <summary>
    /// Product id of the last buy-button click, read by OnUpdateConfirm.
    /// </summary>
    string m_ProductID = string.Empty;

    //--------------------------------------------------------------------------------
    public CSG40_2() { }
    protected override void OnDestroy() { Release(); }
    public override void OnBackButton() { }
    protected override void InitUIManager()
    {
        // Each entry binds a control name to the handler that yields its text or image name. The
        // g40_2_1_1 names are cells inside the product grid and receive that row's billing id as
        // keyValue.
        SpecialControlHandler.Add("g40_2_0_0_2_0_Label", Onxxx_g40_2_0_0_2_0_Label);
        SpecialControlHandler.Add("g40_2_0_0_3_MyPoint", Onxxx_g40_2_0_0_3_MyPoint);
        SpecialControlHandler.Add("g40_2_1_1_0_1_1_Icon", Onxxx_g28_1_2_2_0_1_0_1_1_Icon);
        SpecialControlHandler.Add("g40_2_1_1_0_1_2_Amount", Onxxx_g28_1_2_2_0_1_0_1_2_Amount);
        SpecialControlHandler.Add("g40_2_1_1_0_2_Name", Onxxx_g28_1_2_2_0_1_0_2_Name);
        SpecialControlHandler.Add("g40_2_1_1_0_3_BuyType", Onxxx_g28_1_2_2_0_1_0_3_BuyType);
        SpecialControlHandler.Add("g40_2_1_1_0_4_Price", Onxxx_g28_1_2_2_0_1_0_4_Price);
        SpecialControlHandler.Add("g40_2_1_1_0_5_0_Label", Onxxx_g28_1_2_2_0_1_0_5_0_Label);
        SpecialControlHandler.Add("g40_2_1_2_0_0_PageLabel", Onxxx_g28_1_2_2_1_1_0_PageLabel);
        InitButtonHandler();
    }

    void InitButtonHandler()
    {
        // The buy button uses the GameObject variant, so its handler can read the row's billing id
        // from the clicked object's UIContents.
        EventButtonAdder("g40_2_0_0_2_GainBtn", "OnClick_g40_2_0_0_2_GainBtn");
        EventButtonAdder_ParamGameObject("g40_2_1_1_0_5_BuyBtn", "OnClick_g28_1_2_1_0_1_0_0_5_Btn");

        EventButtonAdder("g40_2_1_2_0_1_PrevBtn", "OnClick_PrevPageBtn");
        EventButtonAdder("g40_2_1_2_0_2_NextBtn", "OnClick_NextPageBtn");
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the product grid is filled here; other grids get just the base behaviour.
        if (a_GO.name == "g40_2_1_1_Grid")
        {
            if (m_GridBuilder != null) { m_GridBuilder.InitDataWithoutDelete(this); }
            a_GridBuilder.InitDataWithoutDelete(this);
            m_GridBuilder = a_GridBuilder;
            // Row index i is the position on the current page, and each row's KeyValue is a
            // billing id that later reaches the cell handlers as keyValue. When the current page
            // has no items, the list is null and no table is made.
            List<long> currList = GetListCurrPage();
            if (currList != null)
            {
                for (int i = 0; i < currList.Count; ++i)
                {
                    LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
                    sortingData.KeyValue = currList[i];
                    a_GridBuilder.AddData(i, sortingData);
                }
                a_GridBuilder.AddMakeTable(this, true);
            }
        }
    }

    void OnClick_PrevPageBtn()
    {
        // The page is redrawn only when the page number actually changed, so clicks at the first
        // or last page do nothing.
        bool ret = MovePrevPage();
        if (ret)
            RefreshPage();
    }

    void OnClick_NextPageBtn()
    {
        bool ret = MoveNextPage();
        if (ret)
            RefreshPage();
    }

    void OnClick_g40_2_0_0_2_GainBtn()
    {
        // Opens the cash store, where cash points are gained.
        TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT, false);
    }

    void OnClick_g28_1_2_1_0_1_0_0_5_Btn(GameObject a_GO)
    {
        UIContents object_contents = a_GO.GetComponent<UIContents>();
        if (object_contents != null)
        {
            long Key = object_contents.GetKeyValue();
            if (Key > 0)
            {
                // The product id is stored for every key above zero, but a message is raised only
                // for shop type 11. The consume message is sent when cash points cover the price,
                // and the lack message otherwise; for example, 500 points against a price of 500
                // gives the consume message.
                string product_id = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", Key);
                long shopType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOP_TYPE", Key);
                long price = CSPlayer.Instance.GetPriceOnBilling(Key);
                m_ProductID = product_id;
                if(shopType == 11)
                {
                    long cashPoint = CSPlayer.Instance.GetMyCashPoint();
                    if( cashPoint >= price)
                    {
                        MsgSystem2.Instance.OnMessage("SYS_CONSUM_CASHPOINT", 0, price, null);
                    }
                    else
                    {
                        MsgSystem2.Instance.OnMessage("SYS_LACK_CASHPOINT", 0, price, null);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Sends the buy request for the product id recorded by the last buy click, and does nothing
    /// until a click has stored one.
    /// </summary>
    public void OnUpdateConfirm()
    {
        if (!string.IsNullOrEmpty(m_ProductID))
        {
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1(m_ProductID);
        }
    }

    string Onxxx_g40_2_0_0_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;
        retText = CSUtils.GetLocalString("CSG40_2__2");
        return retText;
    }

    string Onxxx_g40_2_0_0_3_MyPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;
        long cashpoint = CSPlayer.Instance.GetMyCashPoint();
        // N0 adds group separators and no decimals, so 1234567 becomes "1,234,567" under an
        // English culture; the result then fills the localized template.
        retText = string.Format("{0:N0}",cashpoint);
        retText = string.Format(CSUtils.GetLocalString("CSG40_2__1"), retText);
        return retText;
    }

    string Onxxx_g28_1_2_2_0_1_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string retText = string.Empty;

        // Cells with a key of 0 or less get no tooltip events and an empty image name.
        if (keyValue > 0)
        {
            // Reset Event
            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);

            // On Press(Tooltip UI Open)
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS,this);

            // On Release(Tooltip UI Close)
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE,this);
            // The image name is the product's BILL_ICON_IMG value. The press and release names
            // above refer to OnPressSelectUI and OnReleaseSelectUI on this object.
            retText = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", keyValue);
        }
        return retText;
    }

    string Onxxx_g28_1_2_2_0_1_0_1_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (keyValue > 0)
        {
            long itemType1 = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", keyValue);
            if (itemType1 == 2) //Money
            {
                // Only money products show an amount, formatted by GetString_Currency; every other
                // item type leaves the label empty.
                long amount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_1", keyValue);
                retText = CSUtils.Instance.GetString_Currency(amount);
            }
        }
        return retText;
    }

    // Product Name
    string Onxxx_g28_1_2_2_0_1_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (keyValue > 0)
        {
            retText = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", keyValue);
        }
        return retText;
    }

    string Onxxx_g28_1_2_2_0_1_0_3_BuyType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (keyValue > 0)
        {
            // BILL_REQ_CURRENT holds a currency code, which is cast straight to MoneyType to get
            // its display name.
            long costMoneyType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
            retText = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((LanvoTra.MoneyType)costMoneyType);
        }
        return retText;
    }

    string Onxxx_g28_1_2_2_0_1_0_4_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;

        if (keyValue > 0)
        {
            long priceValue = CSPlayer.Instance.GetPriceOnBilling(keyValue);
            // A price of zero or less shows the localized text instead of a number.
            if (priceValue > 0)
            {
                retText = string.Format("{0:N0}", priceValue);
            }
            else
            {
                retText = CSUtils.GetLocalString("CSG28_1__8");
            }
        }
        return retText;
    }

    string Onxxx_g28_1_2_2_0_1_0_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;
        retText = CSUtils.GetLocalString("CSG28_1__9");
        return retText;
    }

    string Onxxx_g28_1_2_2_1_1_0_PageLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retText = string.Empty;
        // Shown as current page over total pages, for example "2/3" on the second of three pages.
        retText = m_pageCurr + "/" + m_pageMax;
        return retText;
    }

    #region SUB

    /// <summary>
    /// Returns the ids of visible rows of the given shop type, ordered by ascending
    /// BILL_PRINT_ORDER. A row whose purchase count is positive and has reached BILL_MAX_COUNT gets
    /// 200 added to its order, which moves it after the others (order 3 becomes 203). Id 105 in
    /// that state is dropped outright, and IsAddableItem can drop other rows. A duplicate id keeps
    /// its first entry.
    /// </summary>
    List<long> GetBillingSortList(long a_Type)
    {
        Dictionary<long, long> sortDict = new Dictionary<long, long>();
        List<long> tempList = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_SHOP_TYPE", a_Type.ToString());

        for (int i = 0; i < tempList.Count; i++)
        {
            long visibleOption = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", tempList[i]);
            // Rows with BILL_SHOW_OPTION 0 are left out of the shop.
            if (visibleOption == 0)
                continue;
            if (!sortDict.ContainsKey(tempList[i]))
            {
                bool bPurcIng = false;
                long printOrder = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRINT_ORDER", tempList[i]);
                long maxCnt = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", tempList[i]);
                long purChaseCnt = CSPlayer.Instance.GetPurchasableCount(tempList[i]);

                if (purChaseCnt > 0 && purChaseCnt >= maxCnt)
                {
                    printOrder += 200;
                    if (tempList[i] == 105)
                    {
                        bPurcIng = true;
                    }
                }
                if (!bPurcIng)
                {
                    bool bAddItem = this.IsAddableItem(tempList[i]);
                    if (bAddItem)
                        sortDict.Add(tempList[i], printOrder);
                }
            }
        }

        List<KeyValuePair<long, long>> sortedSkillList = new List<KeyValuePair<long, long>>(sortDict);
        // Sorts ascending by the adjusted print order. List.Sort is not stable, so ids with equal
        // order have no fixed relative position.
        sortedSkillList.Sort(delegate(KeyValuePair<long, long> firstPair, KeyValuePair<long, long> secondpair)
        {
            return firstPair.Value.CompareTo(secondpair.Value);
        });

        List<long> sortList = new List<long>();
        foreach (KeyValuePair<long, long> data in sortedSkillList)
        {
            sortList.Add(data.Key);
        }

        return sortList;
    }

    /// <summary>
    /// Only rows with the REMAIN_DAILY_COUNT restriction can be rejected, and they are dropped once
    /// the logged purchase count reaches BILL_MAX_COUNT. With no log the count is 0, so such a row
    /// is dropped only when its max count is 0 or less.
    /// </summary>
    bool IsAddableItem(long a_BillingTID)
    {
        bool isResult = true;
        long restrictType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RESTRICT_TYPE", a_BillingTID);
        if (restrictType == (long)RESTRICT_PURCHASABLE_TYPE.REMAIN_DAILY_COUNT)
        {
            long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", a_BillingTID);
            long buyCount = 0;
            LanvoTra.PlayerData.BItemLog bItemLog = CSPlayer.Instance.GetPlayerNation().GetBItemLog(a_BillingTID);
            if (bItemLog != null)
                buyCount = bItemLog.GetVarValue((long)PS_USER_VAR.CASHSHOP_PURCHASABLE_COUNT);

            if (buyCount >= maxCount)
                isResult = false;
        }
        return isResult;
    }

    /// <summary>
    /// Opens a tooltip on press. Money products (BILL_ITEM_TYPE_1 of 2) open s4_1 with the
    /// BILL_TOOLTIP_STR text, and item products (type 1) open s4_4 with the BILL_ITEM_1 id. Other
    /// types open nothing.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_ProductTID)
    {
        if (a_ProductTID > 0)
        {
            long itemType1 = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", a_ProductTID);
            if (itemType1 == 2) // BILL_ITEM_TYPE_1 == 2 : Not Has Item Info ==> Money
            {
                UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0, 0, false);
                if (uiManager != null)
                {
                    string retText = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_TOOLTIP_STR", a_ProductTID);
                    (uiManager as CSS4_1).SetText(retText);
                }
            }
            else if (itemType1 == 1)
            {
                long ITEM_ID_1 = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_1", a_ProductTID);
                TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, ITEM_ID_1, false);
            }
        }
    }

    /// <summary>
    /// Closes whichever tooltip view is open; the index is not used.
    /// </summary>
    void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("s4_1"))
        { TSingleton<UIPrefabManager>.Instance.UIClose("s4_1"); }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("s4_4"))
        { TSingleton<UIPrefabManager>.Instance.UIClose("s4_4"); }
    }

    void RefreshPage()
    {
        // Redraws the product grid for the current page and then the page label, the two views
        // that depend on m_pageCurr.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g40_2", "g40_2_1_1_Grid", 0);
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g40_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g40_2_1_2_0_0_PageLabel");
    }

    void SetPage()
    {
        // Shows 8 items per page, and the page count rounds up: 19 items give (19 + 7) / 8 = 3
        // pages, 16 give 2 and none give 0. The view always starts on page 1.
        m_ItemList = GetBillingSortList((long)BillingShopType.CASH);
        m_pageContentsCount = 8;
        m_pageMax = (m_ItemList.Count + (m_pageContentsCount - 1)) / m_pageContentsCount;
        m_pageCurr = 1;
    }

    /// <summary>
    /// Returns the slice of m_ItemList for the current page, or null when the page starts past the
    /// end. For 19 items on page 3 the offset is 16 and 3 items remain, so ids 16 to 18 are
    /// returned. When 9 or more items remain, the count stays at 8.
    /// </summary>
    List<long> GetListCurrPage()
    {
        List<long> retList = null;
        int listCount = m_ItemList.Count;
        int pageOffset = (int)((m_pageCurr - 1) * m_pageContentsCount);
        int pageContentsCount = (int)m_pageContentsCount;

        int cntCalc = listCount - pageOffset;
        if (cntCalc <= 0)
            return null;

        if (cntCalc < 9)
            pageContentsCount = cntCalc;

        retList = m_ItemList.GetRange(pageOffset, pageContentsCount);
        return retList;
    }

    /// <summary>
    /// Page moves stay within 1..m_pageMax; a move that would leave that range returns false and
    /// changes nothing.
    /// </summary>
    bool MovePrevPage()
    {
        long retGetColumnValue = m_pageCurr - 1;
        if (retGetColumnValue < 1)
        {
            return false;
        }
        m_pageCurr = retGetColumnValue;
        return true;
    }

    bool MoveNextPage()
    {
        long retGetColumnValue = m_pageCurr + 1;
        if (retGetColumnValue > m_pageMax)
        {
            return false;
        }
        m_pageCurr = retGetColumnValue;
        return true;
    }

    #endregion

    /// <summary>
    /// Redraws the grid, the page label and the player's cash-point label.
    /// </summary>
    public void RefreshUI()
    {
        RefreshPage();
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g40_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g40_2_0_0_3_MyPoint");
    }

    public void InitUI()
    {
        // SetPage must run first, because the refresh reads the list and page fields it sets.
        SetPage();
        
        RefreshUI();
    }
}
