/*
 * Runs a summon shop screen built on NGUI grids: a tab grid filled from the ChampTapButton table,
 * a commander grid filled from ChampSummon rows and an equipment grid filled from Billing rows.
 * Selecting a tab stores that tab's group and type, and UpdateUI then shows the matching grid. The
 * grid builder fills it through UpdateGridControls and turns each row key into an image name or
 * label text through the Onxxx callbacks registered in InitUIManager. A row click goes to
 * ProcessSummonRequest or the billing handler, which check CSV costs against held items, money,
 * purchase counts and the 300-commander cap, then send a packet, show a lack message or raise a
 * confirmation notice. m_SummonTID and m_SelectTID keep the clicked row so that OnUpdateConfirm
 * and the public check overloads can act on it later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG12_1 : CSHUDController
{
    /// <summary>
    /// Picks which grid UpdateUI shows and which request OnUpdateConfirm sends. The tab toggle
    /// handler overwrites it with the CHAMP_TAP_GROUP value of the selected tab, so the COMMANDER
    /// default only lasts until a tab is selected.
    /// </summary>
    public CSEnum.SUMMON.TAB_GROUP_TYPE m_TabGroupType = CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER;

    /// <summary>
    /// Holds the last row passed to ProcessSummonRequest. The parameterless GetResourceType,
    /// IsConditionEnoughResource, IsConditionEnoughSlot and IsConditionMileage overloads read it,
    /// as does the COMMANDER branch of OnUpdateConfirm, so it must be set before any of them runs.
    /// </summary>
    [HideInInspector] public long                           m_SummonTID     = 0;
    /// <summary>
    /// Holds the Billing row stored by the billing row click. OnUpdateConfirm reads it in the
    /// EQUIPMENT branch to look up the product ID to buy.
    /// </summary>
    [HideInInspector] public long                           m_SelectTID     = 0;

    /// <summary>
    /// Holds the commander grid builder, cached on its first fill. Whether it is already set
    /// decides if later fills clear old data first, and the mask callback reads sort data through
    /// it.
    /// </summary>
    private NGUIGridBuilder                                 m_GridBuilder   = null;

    /// <summary>
    /// Holds the ChampTapButton TID of the selected tab, written on each tab selection.
    /// </summary>
    public long                                             m_ChampTabTID   = 0;
    /// <summary>
    /// Holds the CHAMP_TAP_NAME value of the selected tab. It filters ChampSummon rows by
    /// CHAMP_SUMMON_SHOPTYPE and Billing rows by BILL_SHOP_TYPE, and it drives the bottom notice
    /// panel.
    /// </summary>
    public long                                             m_GroupType     = 0;

    protected override void OnDestroy()
    {
        // Hands teardown to Release when the component is destroyed.
        Release();
    }

    /// <summary>
    /// Binds each named control to a callback that the UI manager calls with that row's key value.
    /// Each callback returns a string plus a ScriptNameType that says whether the string is an
    /// image name, label text, or nothing to apply.
    /// </summary>
    protected override void InitUIManager()
    {        
        // These are the currency icons and amounts in the top bar.
        SpecialControlHandler.Add( "g12_1_1_2_1_1_Icon"     , this.Onxxx_g12_1_1_2_1_1_Icon );
        SpecialControlHandler.Add( "g12_1_1_2_1_2_Label"    , this.Onxxx_g12_1_1_2_1_2_Label );
        SpecialControlHandler.Add( "g12_1_1_2_2_1_Icon"     , this.Onxxx_g12_1_1_2_2_1_Icon );
        SpecialControlHandler.Add( "g12_1_1_2_2_2_Label"    , this.Onxxx_g12_1_1_2_2_2_Label );
        SpecialControlHandler.Add( "g12_1_1_2_3_1_Icon"     , this.Onxxx_g12_1_1_2_3_1_Icon );
        SpecialControlHandler.Add( "g12_1_1_2_3_2_Label"    , this.Onxxx_g12_1_1_2_3_2_Label );

        // These are the name and update alarm of a tab cell.
        SpecialControlHandler.Add( "g12_1_3_0_0_2_Name"     , this.Onxxx_g12_1_3_0_0_2_Name );
        SpecialControlHandler.Add( "g12_1_3_0_0_3_Alarm"    , this.Onxxx_g12_1_3_0_0_3_Alarm );
        
        // These are the parts of a commander summon cell: the button, the cost icon and label, the
        // caption, the name, the purchase limit, the cost item, the descriptions and the mask.
        SpecialControlHandler.Add( "g12_1_2_1_1_1_0_BG"         , this.Onxxx_g12_1_2_1_1_1_0_BG );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_0_1_Icon"     , this.Onxxx_g12_1_2_1_1_1_0_1_Icon );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_0_2_Label"    , this.Onxxx_g12_1_2_1_1_1_0_2_Label );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_0_3_Name"     , this.Onxxx_g12_1_2_1_1_1_0_3_Name );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_2_1_Label"    , this.Onxxx_g12_1_2_1_1_1_2_1_Label );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_3_BuyType"    , this.Onxxx_g12_1_2_1_1_1_3_BuyType );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_4_1_Icon"     , this.Onxxx_g12_1_2_1_1_1_4_1_Icon );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_4_2_Amount"   , this.Onxxx_g12_1_2_1_1_1_4_2_Amount );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_5_Desc"       , this.Onxxx_g12_1_2_1_1_1_5_Desc );
        SpecialControlHandler.Add( "g12_1_2_1_1_1_6_Desc"       , this.Onxxx_g12_1_2_1_1_1_6_Desc );
        SpecialControlHandler.Add("g12_1_2_1_1_1_7_1_Mask"      , this.Onxxx_g12_1_2_1_1_1_7_1_Mask);
        
        // These are the parts of a billing cell: the price icon and label, the name, the purchase
        // progress, the product image, and the owned cost item.
        SpecialControlHandler.Add( "g12_1_2_1_2_0_0_BG"         , this.Onxxx_g12_1_2_1_2_0_0_BG );
        SpecialControlHandler.Add( "g12_1_2_1_2_0_0_0_Icon"     , this.Onxxx_g12_1_2_1_2_0_0_0_Icon );
        SpecialControlHandler.Add( "g12_1_2_1_2_0_0_1_Label"    , this.Onxxx_g12_1_2_1_2_0_0_1_Label );
        SpecialControlHandler.Add( "g12_1_2_1_2_0_1_0_Label"    , this.Onxxx_g12_1_2_1_2_0_1_0_Label );
        SpecialControlHandler.Add( "g12_1_2_1_2_0_2_BuyType"    , this.Onxxx_g12_1_2_1_2_0_2_BuyType );
        SpecialControlHandler.Add( "g12_1_2_1_2_0_3_1_Icon"     , this.Onxxx_g12_1_2_1_2_0_3_1_Icon );
        SpecialControlHandler.Add( "g12_1_2_1_2_0_4_Desc"       , this.Onxxx_g12_1_2_1_2_0_4_Desc );
        SpecialControlHandler.Add( "g12_1_2_1_2_0_7_0_Icon"     , this.Onxxx_g12_1_2_1_2_0_7_0_Icon );
        SpecialControlHandler.Add( "g12_1_2_1_2_0_7_1_Label"    , this.Onxxx_g12_1_2_1_2_0_7_1_Label );

        SpecialControlHandler.Add( "g12_1_2_2_1_Label"          , this.Onxxx_g12_1_2_2_1_Label );

        // These are the bottom blocker and its text, used when the selected group has nothing
        // usable.
        SpecialControlHandler.Add( "g12_1_4_0_BG"               , this.Onxxx_g12_1_4_0_BG );
        SpecialControlHandler.Add( "g12_1_4_1_Desc"             , this.Onxxx_g12_1_4_1_Desc );
        // The message button is bound here as a special control and is also bound to a click in
        // InitButtonHandler.
        SpecialControlHandler.Add("g12_1_1_5_MessageBtn"        , this.Onxxx_OnRegisterAlarm);
        
        // Click handlers are wired after the control callbacks. The toggle setup adds nothing
        // here.
        this.InitButtonHandler();
        this.InitToggleHandler();
    }

    protected void InitButtonHandler()
    {
        // The back button routes to the OnBackButton override below.
        this.EventButtonAdder("g12_1_1_1_BackBtn", "OnBackButton");

        // Each currency plus button passes its own integer argument to OnClickMoneyPlus.
        this.EventButtonAdder("g12_1_1_2_1_3_Btn", "OnClickMoneyPlus", 100);
        this.EventButtonAdder("g12_1_1_2_2_3_Btn", "OnClickMoneyPlus", 20);
        this.EventButtonAdder("g12_1_1_2_3_3_Btn", "OnClickMoneyPlus", 40);
        
        // The chat, option and mail buttons take no argument.
        this.EventButtonAdder("g12_1_1_3_ChatBtn",  "OnClickChatting");
        this.EventButtonAdder("g12_1_1_4_OptionBtn", "OnClickOption");
        this.EventButtonAdder("g12_1_1_5_MessageBtn", "OnClickMail");

        // Row backgrounds and info buttons pass the clicked GameObject, so each handler can read
        // the row TID from its UIContents.
        this.EventButtonAdder_ParamGameObject("g12_1_2_1_1_1_0_BG", "OnClick_g12_1_2_1_1_1_0_BG");
        this.EventButtonAdder_ParamGameObject("g12_1_2_1_2_0_0_BG", "OnClick_g12_1_2_1_2_0_0_BG");

        this.EventButtonAdder_ParamGameObject("g12_1_2_1_1_1_8_InfoBtn", "OnClick_g12_1_2_1_1_1_8_InfoBtn");
        this.EventButtonAdder_ParamGameObject("g12_1_2_1_2_1_8_InfoBtn", "OnClick_g12_1_2_1_2_1_8_InfoBtn");
    }

    private void InitToggleHandler()
    {
    }

    /// <summary>
    /// Forwards every message unchanged to the base handler.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    /// <summary>
    /// Called by a grid builder to load its rows. The grid is chosen by GameObject name, and each
    /// branch adds one SortingData2 per TID, keyed by the loop index, then builds the table.
    /// </summary>
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // The tab grid reloads the list from GetTabList, which has already dropped disabled tabs
        // and an empty SILVER tab.
        if( a_GO.name == "g12_1_3_0_TabGrid" )
        {
            // Earlier tab data is cleared before the reload, so a refresh does not append the tabs
            // a second time.
            a_GridBuilder.InitDataWithoutDelete(this);

            List<long> tabTIDList = this.GetTabList();
            for( int i = 0; i < tabTIDList.Count; ++i )
            {
                SortingData2 sortingData = new SortingData2();
                sortingData.KeyValue = tabTIDList[i];

                a_GridBuilder.AddData( i, sortingData );
            }

            // The table is built only after every row has been added.
            a_GridBuilder.AddMakeTable(this, false);
        }
        else if( a_GO.name == "g12_1_2_1_1_Grid" )
        {
            if (a_GridBuilder != null)
            {
                // Data is cleared only when a builder was cached before, so the first fill goes
                // straight to AddData.
                if (m_GridBuilder != null)
                {
                    a_GridBuilder.InitDataWithoutDelete(this);
                }

                // The builder is cached for Onxxx_g12_1_2_1_1_1_7_1_Mask and for the clear check
                // on the next fill.
                m_GridBuilder = a_GridBuilder;

                // Rows come from the group in m_GroupType, already filtered and ordered by
                // GetSameGroupTIDList.
                List<long> sameGroupTIDList = this.GetSameGroupTIDList(m_GroupType);
                for (int i = 0; i < sameGroupTIDList.Count; ++i)
                {
                    long TID = sameGroupTIDList[i];
                    // Non-positive TIDs are skipped, but i still advances, so a skipped TID leaves
                    // its index unused.
                    if (TID <= 0) continue;

                    SortingData2 sortingData = new SortingData2();
                    sortingData.KeyValue = TID;

                    a_GridBuilder.AddData(i, sortingData);
                }

                a_GridBuilder.AddMakeTable(this, false);
            }
        }
        else if( a_GO.name == "g12_1_2_1_2_Grid" )
        {
            if (a_GridBuilder != null)
            {
                // The billing grid clears its data on every fill, unlike the commander grid.
                a_GridBuilder.InitDataWithoutDelete(this);

                // Rows come from the Billing table for the current m_GroupType, already filtered
                // and sorted.
                List<long> tidList = this.GetSummonListInBilling();
                for( int i = 0; i < tidList.Count; ++i )
                {
                    long TID = tidList[i];
                    if (TID <= 0) continue;

                    SortingData2 sortingData = new SortingData2();
                    sortingData.KeyValue = TID;

                    a_GridBuilder.AddData( i, sortingData );
                }

                a_GridBuilder.AddMakeTable(this, false);
            }            
        }
    }

    /// <summary>
    /// Acts only when a toggle in the SUMMON_TAP filter group turns on. Toggles turning off and
    /// toggles in other groups only reach the base handler.
    /// </summary>
    protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

        if ( a_GO != null )
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            // The toggle.value check leaves the toggle that is being switched off without any
            // action.
            if ( toggle != null && toggle.group == (int)GameDefine.UI_FILTER.SUMMON_TAP && toggle.value == true )
            {
                // The tab cell's key value is its ChampTapButton TID, and the tab group and group
                // type are read from that row.
                long tabTID = a_GO.GetComponent<UIContents>().GetKeyValue();
                long tabGroup = CSVDataParser.Instance.GetCSVIntData("ChampTapButton", "CHAMP_TAP_GROUP", tabTID);
                long groupType = CSVDataParser.Instance.GetCSVIntData("ChampTapButton", "CHAMP_TAP_NAME", tabTID);
                
                // All three fields must be set before UpdateUI, which picks the grid from
                // m_TabGroupType; the grid fill it triggers reads m_GroupType.
                m_ChampTabTID     = tabTID;
                m_TabGroupType  = (CSEnum.SUMMON.TAB_GROUP_TYPE)tabGroup;
                m_GroupType     = groupType;

                this.UpdateUI();

                // 스크롤 뷰 상단으로
                GameObject summonListGameObject = this.GetGameObject("g12_1_2_1_SummonList");
                // The scroll reset runs after UpdateUI, so it applies to the grid that was just
                // shown.
                if (summonListGameObject)
                {
                    UIScrollView scrollView = summonListGameObject.GetComponent<UIScrollView>();
                    if (scrollView != null)
                    {
                        scrollView.ResetPosition();
                    }
                }
            }
        }
    }   
    
    /// <summary>
    /// After the base back handling, alarms are recomputed and the previous background track is
    /// requested, pairing with the track InitUI plays when the screen opens.
    /// </summary>
    public override void OnBackButton()
    {
        base.OnBackButton();

        TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();

        TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();
    }
    
	/// <summary>
	/// Handles a click on a commander row. A positive key value from the row's UIContents starts
	/// the summon checks; a missing UIContents or a key of 0 does nothing.
	/// </summary>
	public void OnClick_g12_1_2_1_1_1_0_BG( GameObject a_GO )
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if ( contents != null )
        {
            long TID = contents.GetKeyValue();
            if ( TID > 0 )
            {
                this.ProcessSummonRequest( TID );
            }
        }
    }

    /// <summary>
    /// Handles a click on a billing row; only rows whose BILL_RETURN_PROCESSTYPE is 2 go further.
    /// The cost is compared with an item count when BILL_REQ_TYPE is 2 and with a money balance
    /// when it is 3; any other request type leaves the held amount at 0.
    /// </summary>
    public void OnClick_g12_1_2_1_2_0_0_BG(GameObject a_GO )
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if ( contents != null )
        {
            long TID = contents.GetKeyValue();
            if ( TID > 0 )
            {
                // The TID is stored before any check, so OnUpdateConfirm can later buy this
                // product by its BILL_PRODUCT_ID.
                m_SelectTID = TID;
                string productID  = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", TID);
                long billReturn = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RETURN_PROCESSTYPE", TID);
                // The price comes from the player object and not from the CSV row.
                long billPrice = CSPlayer.Instance.GetPriceOnBilling(TID);                
                if( billReturn == 2 )   //소환권
                {                    
                    long billingAmount = 0;
                    // BILL_REQ_CURRENT holds an item TID for request type 2 and a money type for
                    // request type 3.
                    long billing_reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", TID);
                    long billing_reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", TID);
                    if ( billing_reqType == 2 )
                    {
                        billingAmount = CSItemBasicInfo.Instance.GetItemAmountTID(billing_reqCurrent);
                    }
                    else if ( billing_reqType == 3 )
                    {                        
                        billingAmount = TSingleton<CSUIManagerUtils>.Instance.GetMoneyAmount( (LanvoTra.MoneyType)billing_reqCurrent );
                    }
                    
                    // Example: a price of 300 with 300 held passes and raises a confirmation
                    // notice, while 299 held shows a lack message instead.
                    if ( billingAmount >= billPrice )
                    {
                        if (billing_reqType == 2)
                        {
                            // For an item cost, the notice receives the item TID and the price as
                            // list parameters. Money costs pass the price as a numeric argument
                            // instead.
                            List<long> par1 = new List<long>();
                            par1.Add(billing_reqCurrent);
                            par1.Add(billPrice);
                            // The notice ID joins "SummonBtn", the item TID or money type, and the
                            // message key.
                            TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name, "SummonBtn" + billing_reqCurrent + "SYS_CONSUM_ITEM", "SYS_CONSUM_ITEM", 0, 0, null, par1);                            
                        }
                        else if ( billing_reqType == 3 )
                        {
                            // Money types other than the four listed here raise no notice.
                            if ( billing_reqCurrent == (long)CSEnum.MONEY_TYPE.SILVERCHECK )
                            {
                                TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name, "SummonBtn" + billing_reqCurrent + "SYS_CONSUM_SILVERCHECK", "SYS_CONSUM_SILVERCHECK", 0, billPrice);                                
                            }
                            else if ( billing_reqCurrent == (long)CSEnum.MONEY_TYPE.GOLD )
                            {
                                TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name, "SummonBtn" + billing_reqCurrent + "SYS_CONSUM_GOLD", "SYS_CONSUM_GOLD", 0, billPrice);
                            }
                            else if (billing_reqCurrent == (long)CSEnum.MONEY_TYPE.GOLDMIX)
                            {
                                TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name, "SummonBtn" + billing_reqCurrent + "SYS_CONSUM_GOLDMIX", "SYS_CONSUM_GOLDMIX", 0, billPrice);
                            }
                            else if ( billing_reqCurrent == (long)CSEnum.MONEY_TYPE.SILVER )
                            {
                                TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name, "SummonBtn" + billing_reqCurrent + "SYS_CONSUM_SILVER", "SYS_CONSUM_SILVER", 0, billPrice);
                            }
                        }
                    }
                    else
                    {
                        // An item shortfall names the missing item in the lack message.
                        if ( billing_reqType == 2 )
                        {
                            List<long> effectText = new List<long>();
                            effectText.Add(billing_reqCurrent);
                            MsgSystem2.Instance.OnMessage("TEXTBOX_NOINIT_NOTICKET", 0, 0, null, effectText);
                        }
                        else if ( billing_reqType == 3 )
                        {
                            // Money types other than the four listed here show no lack message
                            // either.
                            if ( billing_reqCurrent == (long)CSEnum.MONEY_TYPE.SILVERCHECK )
                            {
                                MsgSystem2.Instance.OnMessage("SYS_LACK_SILVERCHECK");
                            }
                            else if ( billing_reqCurrent == (long)CSEnum.MONEY_TYPE.GOLD )
                            {
                                MsgSystem2.Instance.OnMessage("SYS_LACK_GOLD");
                            }
                            else if (billing_reqCurrent == (long)CSEnum.MONEY_TYPE.GOLDMIX)
                            {
                                MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX");
                            }
                            else if ( billing_reqCurrent == (long)CSEnum.MONEY_TYPE.SILVER )
                            {
                                MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER");
                            }                            
                        }                        
                    }
                }
            }
        }
    }


	/// <summary>
	/// The commander row's info button opens the g12_3 screen with the current tab group and the
	/// row TID.
	/// </summary>
	public void OnClick_g12_1_2_1_1_1_8_InfoBtn( GameObject a_GO )
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if ( contents != null )
        {
            long TID = contents.GetKeyValue();
            if ( TID > 0 )
            {
                // The opened screen is cast to CSG12_3 and initialized at once.
                CSG12_3 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g12_3") as CSG12_3;
                ui.InitUI( this.m_TabGroupType, TID);              
            }
        }
    }

	/// <summary>
	/// Does the same for the billing row's info button, passing the Billing TID.
	/// </summary>
	public void OnClick_g12_1_2_1_2_1_8_InfoBtn( GameObject a_GO )
    {
        UIContents contents = a_GO.GetComponent<UIContents>();
        if ( contents != null )
        {
            long TID = contents.GetKeyValue();
            if ( TID > 0 )
            {
                CSG12_3 ui = TSingleton<UIPrefabManager>.Instance.UIOpen("g12_3") as CSG12_3;
                ui.InitUI( this.m_TabGroupType, TID );
            }            
        }
    }

    /// <summary>
    /// Sends a mileage use request without any local check.
    /// </summary>
    private void OnClick_MileageRewardBtn()
    {
        TSingleton<CSGamePacket>.Instance.OnReq_UseMileage();
    }

    /// <summary>
    /// Sends the pending request for the stored selection. In the COMMANDER group it sends a summon
    /// for m_SummonTID; in the EQUIPMENT group it sends a purchase by the BILL_PRODUCT_ID of
    /// m_SelectTID. A TID of 0 or any other group sends nothing.
    /// </summary>
    public void OnUpdateConfirm()
    {
        if ( this.m_TabGroupType == CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER )
        {
            if ( m_SummonTID > 0 )
            {
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1(m_SummonTID);
            }
        }
        else if ( this.m_TabGroupType == CSEnum.SUMMON.TAB_GROUP_TYPE.EQUIPMENT )
        {
            if ( m_SelectTID > 0 )
            {
                string productID = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", m_SelectTID);
                TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1(productID);
            }
        }
    }

	/// <summary>
	/// Returns a fixed image name for the first top bar slot.
	/// </summary>
	private string Onxxx_g12_1_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1012;
    }

	/// <summary>
	/// Formats the balance from GetMyGold with group separators, so 1234567 becomes "1,234,567" in
	/// an en-US culture. A negative balance gives an empty label.
	/// </summary>
	private string Onxxx_g12_1_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string politicalPoint = string.Empty;

        // This label reads GetMyGold, while the summon cost check reads GetMyGoldOnly.
        long gold = CSPlayer.Instance.GetMyGold();
        if (gold >= 0)
        {   
            politicalPoint = string.Format("{0:N0}", gold);
        }

        return politicalPoint;
    }

	private string Onxxx_g12_1_1_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1011;
    }

	/// <summary>
	/// Applies the same formatting and negative-value rule to the balance from GetMySilver.
	/// </summary>
	private string Onxxx_g12_1_1_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string ruby = string.Empty;

        long gold = CSPlayer.Instance.GetMySilver();
        if (gold >= 0)
        {
            ruby = string.Format("{0:N0}", gold);
        }

        return ruby;
    }

	private string Onxxx_g12_1_1_2_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;
        return CSReadOnly.DEF_NAME_UI_1010;
    }

	/// <summary>
	/// Returns the text from GetString_AllOrder unchanged.
	/// </summary>
	private string Onxxx_g12_1_1_2_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string energy = string.Empty;

        return CSPlayer.Instance.GetString_AllOrder();
    }

    /// <summary>
    /// Returns the summon row name from CHAMP_SUMMON_NAME, or an empty string when the key is 0.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_2_1_Label( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;

        if( a_KeyValue > 0 )
        {
            returnValue = CSVDataParser.Instance.GetKoreanName("ChampSummon", "CHAMP_SUMMON_NAME", a_KeyValue);
        }

        return returnValue;
    }

    /// <summary>
    /// Builds the purchase limit text for a summon row linked to a Billing row through
    /// CHAMP_RESTRICT_BILLING. Rows with no link get an empty string.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_3_BuyType( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;
        long TID = a_KeyValue;

        if ( TID > 0 )
        {
            // A link of 0 or less means the row has no purchase limit.
            long linkBillingTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_RESTRICT_BILLING", TID);
            if ( linkBillingTID > 0 )
            {
                long buyCountMax    = CSVDataParser.Instance.GetCSVIntData( "Billing", "BILL_MAX_COUNT", linkBillingTID );
                long buyCountRemain = CSPlayer.Instance.GetPurchasableCount( linkBillingTID );

                // A GetPurchasableCount result of 0 or less shows the product description. A
                // result at or above BILL_MAX_COUNT shows local string CSG28_1__7. Anything
                // between shows max minus count over max, so max 5 and count 2 give "3/5".
                if ( buyCountRemain <= 0 )
                {
                    returnValue = CSVDataParser.Instance.GetKoreanName( "Billing", "BILL_PRODUCT_DESC", linkBillingTID );
                    if ( CSVDataParser.Instance.IsEmptyData( returnValue ) )
                    {
                        returnValue = string.Empty;
                    }
                }
                else if ( buyCountRemain >= buyCountMax )
                {
                    returnValue = CSUtils.GetLocalString("CSG28_1__7");
                }
                else 
                {
                    returnValue = string.Format( "{0}/{1}", buyCountMax - buyCountRemain, buyCountMax );
                }
            }
        }

        return returnValue;
    }
    /// <summary>
    /// Returns the icon of the row's display item from CHAMP_SUMMON_ICON and wires its press and
    /// release tooltip events.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_4_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;
        long TID = a_KeyValue;

        if (TID > 0)
        {
            long itemTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ICON", TID);
            if (itemTID > 0)
            {
                // Existing tooltip events on the icon are removed before the press and release
                // handlers are added again for the current item.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);

                returnValue = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemTID);
            }
        }

        return returnValue;
    }
    /// <summary>
    /// Returns the required item amount, in the default color when IsConditionEnoughItem passes and
    /// in red otherwise, closed by the color end tag.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_4_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder label = new StringBuilder();
        long TID = a_KeyValue;

        if (TID > 0)
        {
            if (this.IsConditionEnoughItem(TID))
            {
                label.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);   // 색상이 있을 경우 전방에 붙임
            }
            else
            {
                label.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);   // 색상이 있을 경우 전방에 붙임
            }

            // The amount is inserted as the raw CSV text, with no number formatting.
            label.Append( CSVDataParser.Instance.GetCSVData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", TID) );
            label.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);            // 색상이 있던 경우만
        }

        return label.ToString();
    }

    /// <summary>
    /// Sets the look of the row button and returns no image or text. "Summon_1004" is set only when
    /// the resource check passes and the linked purchase limit has not been reached; every other
    /// positive TID gets "Summon_1005".
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_0_BG( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.None;

        string returnValue = string.Empty;
        long TID = a_KeyValue;

        if (TID > 0)
        {
            // The resource type decides which check IsConditionEnoughResource applies.
            CSEnum.SUMMON.REQUEST_TYPE type = this.GetResourceType(TID);
            if ( this.IsConditionEnoughResource(TID, type))
            {
                if (this.IsConditionEnoughBillingAmount(TID) == false)
                {
                    TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1005", true);
                }
                else
                {
                    TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1004", true);
                }
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Summon_1005", true);
            }
        }

        return returnValue;
    }
    /// <summary>
    /// Shows a money icon only when the cost item is not held in the required amount and the row's
    /// money type is not NONE.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;
        long TID = a_KeyValue;

        if (TID > 0)
        {
            if (this.IsConditionEnoughItem(TID) == false)
            {
                CSEnum.MONEY_TYPE type = this.GetMoneyType(TID);
                if ( type != CSEnum.MONEY_TYPE.NONE )
                {
                    returnValue = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)type);
                }
            }
        }

        return returnValue;
    }
    /// <summary>
    /// Returns the money cost label, shown under the same conditions as the money icon.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_0_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder label = new StringBuilder();
        long TID = a_KeyValue;

        if (TID > 0)
        {
            if (this.IsConditionEnoughItem(TID) == false)
            {
                CSEnum.MONEY_TYPE type = this.GetMoneyType(TID);
                if (type != CSEnum.MONEY_TYPE.NONE)
                {
                    // MONEY_TYPE is mapped onto REQUEST_TYPE for IsConditionEnoughMoney. Any other
                    // type stays FREE, for which the balance compared is 0, so the label turns red
                    // whenever the cost is above 0.
                    CSEnum.SUMMON.REQUEST_TYPE summonRequestType = CSEnum.SUMMON.REQUEST_TYPE.FREE;
                    if (CSEnum.MONEY_TYPE.SILVER == type)
                    {
                        summonRequestType = CSEnum.SUMMON.REQUEST_TYPE.SILVER;
                    }
                    else if (CSEnum.MONEY_TYPE.GOLD == type)
                    {
                        summonRequestType = CSEnum.SUMMON.REQUEST_TYPE.GOLD;
                    }
                    else if (CSEnum.MONEY_TYPE.SILVERCHECK == type)
                    {
                        summonRequestType = CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK;
                    }

                    if (IsConditionEnoughMoney(summonRequestType, TID))
                    {
                        label.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);   // 색상이 있을 경우 전방에 붙임
                    }
                    else
                    {
                        label.Append(CSReadOnly.LBL_COLOR_HEX_LACK_RED);   // 색상이 있을 경우 전방에 붙임
                    }

                    // Example: a cost of 5000 prints "5,000" inside the color tags in an en-US
                    // culture.
                    label.Append( string.Format("{0:N0}", CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", TID)) );
                    label.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);            // 색상이 있던 경우만
                }
            }
        }

        return label.ToString();
    }

    /// <summary>
    /// Builds the button caption. Rows with a money cost show CSG12_1__2 only while the cost item
    /// is held in the required amount, and nothing otherwise. Rows without a money cost show
    /// CSG12_1__3, in red when the item is short.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_0_3_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.StringName;

        StringBuilder label = new StringBuilder();
        long TID = a_KeyValue;

        if (TID > 0)
        {
            if ( IsConditionSummonMoney(TID) )
            {
                if ( IsConditionEnoughItem(TID) )
                {
                    label.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);   // 색상이 있을 경우 전방에 붙임
                    label.Append( CSUtils.GetLocalString("CSG12_1__2") );
                    label.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);            // 색상이 있던 경우만
                }
            }
            else 
            {
                if ( this.IsConditionEnoughItem(TID) )
                {
                    label.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);   // 색상이 있을 경우 전방에 붙임
                }
                else
                {
                    label.Append(CSReadOnly.LBL_COLOR_HEX_LACK_RED);   // 색상이 있을 경우 전방에 붙임
                }

                label.Append( CSUtils.GetLocalString("CSG12_1__3") );
                label.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);            // 색상이 있던 경우만
            }
        }

        return label.ToString();
    }
    /// <summary>
    /// Returns the description from CHAMP_SUMMON_DESC, where "-" means no text.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_5_Desc( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;
        long TID = a_KeyValue;

        if (TID > 0)
        {
            returnValue = CSVDataParser.Instance.GetKoreanName("ChampSummon", "CHAMP_SUMMON_DESC", TID);
            if( returnValue == "-" )
            {
                returnValue = string.Empty;
            }

            UILabel label = a_GO.GetComponent<UILabel>();
            if (label)
            {
                // The font size follows the row's CHAMP_SUMMON_SHOPTYPE: 16 for type 3 and 18 for
                // all others.
                long summonType = this.GetSummonGroupType(TID);
                if( summonType == 3 )   // 소환권
                {
                    label.fontSize = 16;
                }
                else 
                {
                    label.fontSize = 18;
                }
            }
        }

        return returnValue;
    }
    /// <summary>
    /// Returns the special text from CHAMP_SUMMON_SPECIAL_STRING, where "-" also means empty.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_6_Desc( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;
        long TID = a_KeyValue;

        if (TID > 0)
        {
            returnValue = CSVDataParser.Instance.GetKoreanName("ChampSummon", "CHAMP_SUMMON_SPECIAL_STRING", TID);
            if( string.Equals(returnValue, "-") )
            {
                returnValue = string.Empty;
            }
        }

        return returnValue;
    }
    /// <summary>
    /// Returns the mask image only when the cached builder yields a positive TID whose
    /// CHAMP_SUMMON_GRADE is above 0. Before the commander grid is first filled, it returns an
    /// empty string.
    /// </summary>
    private string Onxxx_g12_1_2_1_1_1_7_1_Mask(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;

        if( m_GridBuilder != null )
        {
            // The key value is cast to int and passed to GetSortData_Par1 to get the TID, instead
            // of being used as the TID directly.
            long TID = m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (TID > 0)
            {
                long grade = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_GRADE", TID);
                if (grade > 0)
                {
                    returnValue = CSReadOnly.DEF_NAME_UI_1572;
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// The billing row background needs no image or text.
    /// </summary>
    private string Onxxx_g12_1_2_1_2_0_0_BG( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.None;
        
        return string.Empty;
    }
    /// <summary>
    /// Returns the price icon of a billing row: the item icon when BILL_REQ_TYPE is 2, the money
    /// icon when it is 3, and an empty string otherwise.
    /// </summary>
    private string Onxxx_g12_1_2_1_2_0_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;

        if (keyValue > 0)
        {
            long billing_reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", keyValue);
            long billing_reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
            if (billing_reqType == 2)
            {
                returnValue = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", billing_reqCurrent);
            }
            else if ( billing_reqType == 3 )
            {
                returnValue = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString( (LanvoTra.MoneyType)billing_reqCurrent );
            }
        }

        return returnValue;
    }
    /// <summary>
    /// Colors the price with the same item or money check the billing click uses, so the color
    /// shows whether a click will raise a notice or a lack message. A price of 0 or less gives an
    /// empty label.
    /// </summary>
    private string Onxxx_g12_1_2_1_2_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder labelString = new StringBuilder();

        if (keyValue > 0)
        {
            long billPrice = CSPlayer.Instance.GetPriceOnBilling(keyValue);
            if ( billPrice > 0 )
            {
                long billingAmount = 0;
                long billing_reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", keyValue);
                long billing_reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
                if (billing_reqType == 2)
                {
                    billingAmount = CSItemBasicInfo.Instance.GetItemAmountTID(billing_reqCurrent);
                }
                else if (billing_reqType == 3)
                {
                    billingAmount = TSingleton<CSUIManagerUtils>.Instance.GetMoneyAmount((LanvoTra.MoneyType)billing_reqCurrent);
                }

                if (billingAmount >= billPrice)
                {
                    labelString.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                }
                else
                {
                    labelString.Append(CSReadOnly.LBL_COLOR_HEX_LACK_RED);
                }

                labelString.Append( string.Format("{0:N0}", billPrice) );
                labelString.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
            }
        }

        return labelString.ToString();
    }

    /// <summary>
    /// Returns the product name from BILL_PRODUCT_NAME.
    /// </summary>
    private string Onxxx_g12_1_2_1_2_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string returnValue = string.Empty;

        if (keyValue > 0)
        {
            returnValue = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", keyValue);
        }

        return returnValue;
    }
    /// <summary>
    /// Returns the product description with purchase progress. A count of 0 or less keeps the
    /// description alone, a count at or above BILL_MAX_COUNT replaces it with CSG28_1__7, and
    /// anything between appends the progress, so max 3 and count 1 append " (2/3)".
    /// </summary>
    private string Onxxx_g12_1_2_1_2_0_2_BuyType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string returnValue = string.Empty;
        long TID = keyValue;

        if( TID > 0 )
        {
            returnValue = CSVDataParser.Instance.GetKoreanName( "Billing", "BILL_PRODUCT_DESC", TID );
            if( CSVDataParser.Instance.IsEmptyData( returnValue ) )
            {
                returnValue = string.Empty;
            }

            long buyCountMax    = CSVDataParser.Instance.GetCSVIntData( "Billing", "BILL_MAX_COUNT", TID );
            long buyCountRemain = CSPlayer.Instance.GetPurchasableCount( TID );

            if( buyCountRemain > 0 )
            {
                if ( buyCountRemain >= buyCountMax )
                {
                    returnValue = CSUtils.GetLocalString("CSG28_1__7");
                }
                else
                {
                    returnValue += string.Format(" ({0}/{1})", buyCountMax - buyCountRemain, buyCountMax );
                }
            }
        }

        return returnValue;
    }

	/// <summary>
	/// Returns the product image. Pressing it shows the BILL_TOOLTIP_STR text through
	/// OnPressSelectBilling, and releasing it closes the tooltip through OnReleaseSelectUI.
	/// </summary>
	private string Onxxx_g12_1_2_1_2_0_3_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;

        if (keyValue > 0)
        {
            returnValue = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", keyValue);

            TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectBilling", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
        }

        return returnValue;
    }

    /// <summary>
    /// Always returns empty text.
    /// </summary>
    private string Onxxx_g12_1_2_1_2_0_4_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string returnValue = string.Empty;

        return returnValue;
    }

    /// <summary>
    /// Shows the owned cost item's icon, for item-cost billing rows only.
    /// </summary>
    private string Onxxx_g12_1_2_1_2_0_7_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;

        if (keyValue > 0)
        {
            long billing_reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", keyValue);
            long billing_reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
            if (billing_reqType == 2)
            {
                returnValue = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", billing_reqCurrent);
            }            
        }

        return returnValue;
    }

    /// <summary>
    /// Returns the held count of the cost item for item-cost rows, formatted with group separators,
    /// and empty text for money-cost rows.
    /// </summary>
    private string Onxxx_g12_1_2_1_2_0_7_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string returnValue = string.Empty;

        if (keyValue > 0)
        {
            long billingAmount = 0;
            long billing_reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", keyValue);
            long billing_reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
            if (billing_reqType == 2)
            {
                billingAmount = CSItemBasicInfo.Instance.GetItemAmountTID(billing_reqCurrent);
                returnValue = string.Format("{0:N0}", billingAmount);
            }            
        }

        return returnValue;
    }

    /// <summary>
    /// Returns the fixed local string CSG12_1__4.
    /// </summary>
    private string Onxxx_g12_1_2_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;

        returnValue = CSUtils.GetLocalString("CSG12_1__4");
        
        return returnValue;
    }

    /// <summary>
    /// Returns the tab caption from CHAMP_TAP_STRING.
    /// </summary>
    private string Onxxx_g12_1_3_0_0_2_Name( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;

        if( a_KeyValue > 0 )
        {
            returnValue = CSVDataParser.Instance.GetKoreanName("ChampTapButton", "CHAMP_TAP_STRING", a_KeyValue);
        }

        return returnValue;
    }
    /// <summary>
    /// Shows and animates the tab alarm while IsUpdatedTab is true. Otherwise it hides the alarm,
    /// stops the tween and snaps the scale back to the tween's start value, so a stopped animation
    /// does not leave the sprite half-scaled. A key of 0 leaves both components as they are.
    /// </summary>
    private string Onxxx_g12_1_3_0_0_3_Alarm( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.ImageName;

        if( a_KeyValue > 0 )
        {
            bool isUpdated = this.IsUpdatedTab( a_KeyValue );
            
            TweenScale ts = a_GO.GetComponent<TweenScale>();
            UISprite sp = a_GO.GetComponent<UISprite>();

            if (isUpdated)
            {
                sp.enabled          = true;
                ts.enabled          = true;
            }
            else
            {
                sp.enabled          = false;
                ts.enabled          = false;
                ts.transform.localScale = ts.from;
            }
        }

        return CSReadOnly.DEF_NAME_UI_1435;
    }

    /// <summary>
    /// Controls the bottom blocker for the selected group. When no row in the group is usable, the
    /// image is shown and the box collider enabled; otherwise the image name is empty and the
    /// collider is disabled.
    /// </summary>
    private string Onxxx_g12_1_4_0_BG( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.ImageName;

        string returnValue = string.Empty;

        bool isSameCondition = this.IsSameGroupSummonCondition(m_GroupType);
        TSingleton<CSUtilManager>.Instance.SetBoxColliderState( a_GO, !isSameCondition );
        if( isSameCondition == false )
        {
            returnValue = CSReadOnly.DEF_NAME_UI_1025;
        }
        
        return returnValue;
    }
    /// <summary>
    /// Returns the matching no-list text from GetSummonGroupDesc under the same condition.
    /// </summary>
    private string Onxxx_g12_1_4_1_Desc( GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par )
    {
        a_ResultType = ScriptNameType.StringName;

        string returnValue = string.Empty;

        if( this.IsSameGroupSummonCondition(m_GroupType) == false )
        {
            returnValue = this.GetSummonGroupDesc(m_GroupType);
        }
        
        return returnValue;
    }
    /// <summary>
    /// Maps a group type to its no-list message: NORMAL uses a local string, SPECIAL and FIXED use
    /// MessageSystem rows, and other values give an empty string.
    /// </summary>
    private string GetSummonGroupDesc( long a_GroupType )
    {
        CSEnum.SUMMON.GROUP_TYPE groupType = (CSEnum.SUMMON.GROUP_TYPE)a_GroupType;
        string returnValue = string.Empty;

        switch( groupType )
        {
        case CSEnum.SUMMON.GROUP_TYPE.NORMAL:
            returnValue = CSUtils.GetLocalString("CSG12_1__11");
            break;
        case CSEnum.SUMMON.GROUP_TYPE.SPECIAL:
            returnValue = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", "STR_SPECIALSUMMON_NOLIST");
            break;
        case CSEnum.SUMMON.GROUP_TYPE.FIXED:
            returnValue = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", "STR_CERTAINSUMMON_NOLIST");
            break;
        }

        return returnValue;
    }

    /// <summary>
    /// Checks whether the row's cost can be paid. FREE always passes, the three money types compare
    /// the balance with CHAMP_SUMMON_MONEY_AMOUNT, ITEM checks the cost item, and any other value
    /// fails.
    /// </summary>
    private bool IsConditionEnoughResource( long a_SummonTID, CSEnum.SUMMON.REQUEST_TYPE a_Type )
    {
        bool returnValue = false;

        switch (a_Type)
        {
        case CSEnum.SUMMON.REQUEST_TYPE.FREE:
            returnValue = true;
            break;
        case CSEnum.SUMMON.REQUEST_TYPE.GOLD:
            returnValue = IsConditionEnoughMoney(a_Type, a_SummonTID);
            break;
        case CSEnum.SUMMON.REQUEST_TYPE.SILVER:
            returnValue = IsConditionEnoughMoney(a_Type, a_SummonTID);
            break;
        case CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK:
            returnValue = IsConditionEnoughMoney(a_Type, a_SummonTID);
            break;
        case CSEnum.SUMMON.REQUEST_TYPE.ITEM:
            returnValue = IsConditionEnoughItem(a_SummonTID);
            break;
        }

        return returnValue;
    }

    /// <summary>
    /// Returns how many commanders one summon adds: count plus bonus, so 10 and 1 give 11. A
    /// non-positive TID gives 0.
    /// </summary>
    private long GetChampionAmount( long a_TID )
    {
        long returnValue = 0;

        if( a_TID > 0 )
        {
            long count = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_COUNT", a_TID);
            long bonus = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_BONUS", a_TID);

            returnValue = count + bonus;
        }

        return returnValue;
    }

    /// <summary>
    /// 탭 리스트
    /// </summary>
    /// <returns></returns>
    private List<long> GetTabList()
    {
        // Builds the visible tab TIDs. Rows with CHAMP_TAP_USE equal to 1 go to the sorting
        // controller as a priority and TID pair, and the pairs are sorted with a_Reverse and
        // stable both true.
        List<long> returnValue = new List<long>();

        CSSortingController sorting = new CSSortingController();
        List<object> parData = new List<object>();
        List<long> keyList = CSVDataParser.Instance.GetColumnKeyList( "ChampTapButton" );

        for (int i = 0; i < keyList.Count; ++i)
        {
            // The SILVER tab is kept only when GetSameGroupTIDList returns rows for its group, so
            // an empty silver list removes the tab.
            if (keyList[i] == (long)CSEnum.COMMANDER_TAB.SILVER)
            {
                long groupType = CSVDataParser.Instance.GetCSVIntData("ChampTapButton", "CHAMP_TAP_NAME", keyList[i]);

                List<long> tidList = this.GetSameGroupTIDList(groupType);
                if ( tidList.Count <= 0 )
                {
                    continue;
                }
            }

            long activation = CSVDataParser.Instance.GetCSVIntData("ChampTapButton", "CHAMP_TAP_USE", keyList[i]);
            if ( activation == 1 )
            {
                long priority = CSVDataParser.Instance.GetCSVIntData("ChampTapButton", "CHAMP_TAP_PRINT_ORDER", keyList[i]);
                // parData is cleared and reused for each row, holding CHAMP_TAP_PRINT_ORDER first
                // and the TID second.
                parData.Clear();
                parData.Add(priority); 
                parData.Add(keyList[i]); 
                sorting.AddSortingData<CSSortingData>(parData);
            }
        }

        sorting.OnSortingData(a_Reverse: true, stable: true);

        // The first element of each sorted item's data is cast to long and added to the result.
        List<ISorting> dataList = sorting.GetSortingDataList();
        for (int i = 0; i < dataList.Count; ++i)
        {
            ISorting iSortData = dataList[i];
            List<object> dataParList = iSortData.GetData();
            returnValue.Add((long)dataParList[0]);
        }

        return returnValue;
    }

    /// <summary>
    /// 소환 리스트
    /// </summary>
    /// <returns></returns>
    private List<long> GetSummonListInBilling()
    {
        // Builds the billing rows for the equipment grid. It keeps only rows with
        // BILL_RETURN_PROCESSTYPE 2, BILL_SHOP_TYPE equal to m_GroupType and BILL_SHOW_OPTION 1,
        // prioritized by BILL_PRINT_ORDER and sorted like the tab list.
        List<long> returnValue = new List<long>();

        CSSortingController sorting = new CSSortingController();
        List<object> parData = new List<object>();
        List<long> keyList = CSVDataParser.Instance.GetColumnKeyList("Billing");

        for (int i = 0; i < keyList.Count; ++i)
        {
            
            long billingReturnProcessType   = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RETURN_PROCESSTYPE", keyList[i]);
            long billingShopType            = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOP_TYPE", keyList[i]);
            long billingShowOption          = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", keyList[i]);
            if ( billingReturnProcessType == 2 && billingShopType == m_GroupType && billingShowOption == 1 )
            {
                long priority = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRINT_ORDER", keyList[i]);
                parData.Clear();
                parData.Add(priority); 
                parData.Add(keyList[i]);
                sorting.AddSortingData<CSSortingData>(parData);
            }
        }

        sorting.OnSortingData(a_Reverse: true, stable: true);

        List<ISorting> dataList = sorting.GetSortingDataList();
        for (int i = 0; i < dataList.Count; ++i)
        {
            ISorting iSortData = dataList[i];
            List<object> dataParList = iSortData.GetData();
            returnValue.Add((long)dataParList[0]);
        }

        return returnValue;
    }

    private List<long> GetSameGroupTIDList(long a_GroupType)
    {
        // Collects ChampSummon rows whose CHAMP_SUMMON_SHOPTYPE equals the group and that pass
        // IsConditionFixedItem. It then trims rows that share an arrange value and hands the list
        // to GetSameGroupTIDSortList for ordering.
        List<long> returnValue = new List<long>();

        List<long> oldList = CSVDataParser.Instance.GetColumnKeyList("ChampSummon");
        if (oldList != null)
        {
            for (int i = 0; i < oldList.Count; ++i)
            {
                long TID = oldList[i];

                if (a_GroupType == this.GetSummonGroupType(TID))
                {
                    if( this.IsConditionFixedItem(TID) == true )
                    {
                        // Each qualifying row is added first and may be removed again below.
                        returnValue.Add(TID);

                        long fixed_count = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ISFIXED", TID);
                        // Rows with CHAMP_SUMMON_ISFIXED above 1 compete with earlier rows that
                        // share CHAMP_SUMMON_ARRANGE. When the cost item is held, the first
                        // earlier row with the same arrange and a lower ISFIXED is removed; when
                        // it is not held, this row itself is removed.
                        if ( fixed_count > 1 )
                        {
                            if ( this.IsConditionEnoughItem(TID) == true )
                            {
                                long compare_arrange = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ARRANGE", TID);
                                // Example: row A, with arrange 5 and ISFIXED 1, is already in the
                                // list. Row B, with arrange 5, ISFIXED 3 and enough items, removes
                                // A and leaves B. If B's item is short, B is removed and A stays.
                                for ( int j = 0; j < returnValue.Count; ++j )
                                {
                                    // 체크 했으면 통과
                                    if ( TID == returnValue[j] )
                                    {
                                        continue;
                                    }

                                    // arrange 값
                                    long target_arrange = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ARRANGE", returnValue[j]);

                                    // 같은 종족Arrange인 경우만..
                                    if (compare_arrange == target_arrange)
                                    {
                                        long target_count = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ISFIXED", returnValue[j]);
                                        if ( fixed_count > target_count ) 
                                        {
                                            // The break limits the removal to one earlier row per
                                            // TID.
                                            returnValue.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Remove deletes this row's first occurrence, which is the entry
                                // just added.
                                returnValue.Remove(TID);    // 일단 추가는 하고 의뢰 불가능이면 제거시키는 프로세스
                            }
                        }
                    }                    
                }
            }
        }
        return GetSameGroupTIDSortList(a_GroupType, returnValue);
    }

    /// <summary>
    /// Orders the filtered rows and drops those with CHAMP_SUMMON_ARRANGE of 0 or less. For group
    /// 0, every remaining row is sorted by arrange ascending. For other groups, rows whose resource
    /// check passes come first by arrange, followed by the rest by arrange.
    /// </summary>
    private List<long> GetSameGroupTIDSortList(long a_GroupType, List<long> a_FixedList )
    {
        List<long> returnValue = new List<long>();

        List<long> fixList = a_FixedList;
        if (fixList != null)
        {
            Dictionary<long, long> tidList = new Dictionary<long, long>();
            Dictionary<long, long> tidBan = new Dictionary<long, long>();
            for (int i = 0; i < fixList.Count; ++i)
            {
                long key = fixList[i];
                long arrange = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ARRANGE", key);
                if (arrange > 0)
                {
                    if ( a_GroupType == 0 )
                    {
                        tidList.Add(fixList[i], arrange);
                    }
                    else
                    {
                        // Affordability is judged per row through GetResourceType and
                        // IsConditionEnoughResource.
                        CSEnum.SUMMON.REQUEST_TYPE type = this.GetResourceType(fixList[i]);
                        if ( this.IsConditionEnoughResource(fixList[i], type) == true )
                        {
                            tidList.Add(fixList[i], arrange);
                        }
                        else 
                        {
                            tidBan.Add(fixList[i], arrange);
                        }
                    }
                }
            }

            // Sorts by ascending arrange, so values 30, 10 and 20 come out in the order 10, 20,
            // 30.
            var TID = from pair in tidList
                      orderby pair.Value
                      select pair.Key;

            foreach (var data in TID)
            {
                returnValue.Add(data);
            }

            // Unaffordable rows are only collected for groups other than 0, so they always follow
            // the affordable ones.
            if ( a_GroupType != 0 )
            {
                var TIDBan = from pair in tidBan
                             orderby pair.Value
                             select pair.Key;

                foreach ( var data in TIDBan )
                {
                    returnValue.Add( data );
                }
            }
        }

        // When GetQuestIng returns the tutorial summon quest and its data 807 reads 1, the
        // tutorial summon row, if present, is moved to index 2.
        LanvoTra.PlayerData.QuestIng hero4Quest = CSPlayer.Instance.GetPlayerNation().GetQuestIng(CSReadOnly.DEF_QUEST_TID_TUTORIAL_SUMMON);
        if ( hero4Quest != null )
        {
            long value = 0;
            hero4Quest.GetData(807, out value);
            if ( value == 1 )
            {
                if ( returnValue.Contains(CSReadOnly.DEF_CHAMPSUMMON_TID_TUTORIAL_SUMMON) ) // 스킵을 누를 수 있기 때문
                {
                    returnValue.Remove(CSReadOnly.DEF_CHAMPSUMMON_TID_TUTORIAL_SUMMON);
                    returnValue.Insert(2, CSReadOnly.DEF_CHAMPSUMMON_TID_TUTORIAL_SUMMON);
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Returns CHAMP_SUMMON_SHOPTYPE, the column the group filters compare against, or 0 for a
    /// non-positive TID.
    /// </summary>
    private long GetSummonGroupType(long a_TID)
    {
        long returnValue = 0;

        if( a_TID > 0 )
        {
            returnValue = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_SHOPTYPE", a_TID);
        }

        return returnValue;
    }

    private bool IsConditionFixedItem(long TID)
    {
        bool returnValue = false;

        // 고정 리스트면 true, 랜덤 아이템이면 보유 여부로 체크
        long isFixed = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ISFIXED", TID);
        // A negative CHAMP_SUMMON_ISFIXED fails. A value of 0 defers to IsConditionEnoughItem, so
        // a row with no cost item is left out.
        if ( isFixed >= 1 )
        {
            returnValue = true;
        }
        else if ( isFixed == 0 )
        {
            returnValue = this.IsConditionEnoughItem(TID);
        }

        return returnValue;
    }

    /// <summary>
    /// Applies a commander cap of 300. For example, 295 owned plus 5 summoned gives 300 and passes,
    /// while 296 plus 5 fails.
    /// </summary>
    private bool IsConditionEnoughSlot(long a_Amount)
    {
        long deckMaxSlot = 300;
        long deckNow = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommanderCount();

        if (deckMaxSlot >= deckNow + a_Amount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Becomes true as soon as one row in the group has a money cost above 0 or has its cost item
    /// held in the required amount. An empty group gives false.
    /// </summary>
    private bool IsSameGroupSummonCondition(long a_GroupType)
    {
        bool returnValue = false;
        List<long> tidList = GetSameGroupTIDList(a_GroupType);
        for( int i = 0; i < tidList.Count; ++i )
        {
            if (this.IsConditionSummonMoney( tidList[i] ) == false)
            {
                if( IsConditionEnoughItem( tidList[i] ) )
                {
                    returnValue = true;
                    break;
                }
            }
            else
            {
                returnValue = true;
                break;
            }
        }
        
        return returnValue;
    }

    /// <summary>
    /// Compares the balance for the request type with CHAMP_SUMMON_MONEY_AMOUNT; gold uses
    /// GetMyGoldOnly here. ITEM and FREE leave the balance at 0, so they pass only when the cost is
    /// 0 or less. A non-positive TID fails.
    /// </summary>
    private bool IsConditionEnoughMoney(CSEnum.SUMMON.REQUEST_TYPE type, long tid)
    {
        bool result = false;
        if ( tid > 0 )
        {
            long compareValue = 0;

            if (type == CSEnum.SUMMON.REQUEST_TYPE.SILVER)
            {
                compareValue = CSPlayer.Instance.GetMySilver();
            }
            else if (type == CSEnum.SUMMON.REQUEST_TYPE.GOLD)
            {
                compareValue = CSPlayer.Instance.GetMyGoldOnly();
            }
            else if (type == CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK)
            {
                compareValue = CSPlayer.Instance.GetMySilverCheck();
            }

            long requireValue = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", tid);

            if (compareValue >= requireValue)
            {
                result = true;
            }
        }
        
        return result;
    }

    /// <summary>
    /// Requires a positive CHAMP_SUMMON_ITEM and a held amount that reaches
    /// CHAMP_SUMMON_NEED_AMOUNT. Needing 10 and holding 10 passes; holding 9 fails. Rows without a
    /// cost item fail.
    /// </summary>
    private bool IsConditionEnoughItem(long a_TID)
    {
        bool returnValue = false;

        if( a_TID > 0 )
        {
            long itemTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", a_TID);
            if (itemTID > 0)
            {
                long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                long requireAmount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", a_TID);
                if (itemAmount >= requireAmount)
                {
                    returnValue = true;
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Returns true when the row links to any Billing row.
    /// </summary>
    private bool IsConditionBillingAmount(long a_TID)
    {
        bool returnValue = false;

        if ( a_TID > 0 )
        {
            long linkBillingTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_RESTRICT_BILLING", a_TID);
            if ( linkBillingTID > 0 )
            {
                returnValue = true;
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Defaults to true. Only a linked row whose GetPurchasableCount result reaches BILL_MAX_COUNT
    /// gives false, for example max 1 and count 1.
    /// </summary>
    private bool IsConditionEnoughBillingAmount( long a_TID )
    {
        bool returnValue = true;

        if (a_TID > 0)
        {
            long linkBillingTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_RESTRICT_BILLING", a_TID);
            if ( linkBillingTID > 0 )
            {
                long buyCountMax    = CSVDataParser.Instance.GetCSVIntData( "Billing", "BILL_MAX_COUNT", linkBillingTID );
                long buyCountRemain = CSPlayer.Instance.GetPurchasableCount( linkBillingTID );

                if( buyCountRemain >= buyCountMax )
                {
                    returnValue = false;
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Casts CHAMP_SUMMON_MONEY_TYPE directly, with no TID check.
    /// </summary>
    private CSEnum.MONEY_TYPE GetMoneyType(long a_TID)
    {
        CSEnum.MONEY_TYPE returnValue = (CSEnum.MONEY_TYPE)CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_TYPE", a_TID);
        return returnValue;
    }

    /// <summary>
    /// A row counts as paid when CHAMP_SUMMON_MONEY_AMOUNT is above 0.
    /// </summary>
    private bool IsConditionSummonMoney( long a_TID )
    {
        bool returnValue = false;

        long summonAmount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", a_TID);
        if ( summonAmount > 0 )
        {
            returnValue = true;
        }

        return returnValue;
    }

    /// <summary>
    /// Applies the same above-0 test to CHAMP_SUMMON_GOLD_COST.
    /// </summary>
    private bool IsConditionSummonGold(long a_TID)
    {
        bool returnValue = false;

        long summonAmount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_GOLD_COST", a_TID);
        if (summonAmount > 0)
        {
            returnValue = true;
        }

        return returnValue;
    }

    /// <summary>
    /// Returns true when the row names a cost item in CHAMP_SUMMON_ITEM.
    /// </summary>
    private bool IsConditionSummonItem(long a_TID)
    {
        bool returnValue = false;

        if( a_TID > 0 )
        {
            long summonAmount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", a_TID);
            if (summonAmount > 0)
            {
                returnValue = true;
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Reads the MILEAGE player data of player 0.
    /// </summary>
    private long GetCurrentMileage()
    {
        long returnValue = 0;

        // 마일리지 현재값
        returnValue = CSPlayer.Instance.GetPlayerData( 0, (uint)CSEnum.PlayerData.MILEAGE );
        
        return returnValue;
    }

    private long GetMaxValueMileage()
    {
        long returnValue = 0;

        // 마일리지 MAX값
        returnValue = 10000;

        return returnValue;
    }

    /// <summary>
    /// Returns true only for rows with CHAMP_SUMMON_MILEAGE equal to 1, and only once mileage
    /// reaches the maximum of 10000. So 9999 fails and 10000 passes.
    /// </summary>
    private bool IsConditionMileage(long a_TID)
    {
        bool returnValue = false;

        if( a_TID > 0 )
        {
            long isActivationMileage = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MILEAGE", a_TID);
            if( isActivationMileage == 1 )
            {
                long curMileage = this.GetCurrentMileage();
                long maxMileage = this.GetMaxValueMileage();

                if( curMileage >= maxMileage )
                {
                    returnValue = true;
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Decides how a row is paid. A MONEY_TYPE of 0 means ITEM outright. Otherwise, holding at
    /// least CHAMP_SUMMON_NEED_AMOUNT of the cost item gives ITEM. Failing that, a positive money
    /// cost maps gold, silver and silvercheck to their request types, and anything else stays FREE.
    /// </summary>
    public CSEnum.SUMMON.REQUEST_TYPE GetResourceType(long a_TID)
    {
        CSEnum.SUMMON.REQUEST_TYPE returnValue = CSEnum.SUMMON.REQUEST_TYPE.FREE;

        if ( a_TID > 0 )
        {
            long money_Type = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_TYPE", a_TID);
            long money_Amount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", a_TID);
            if ( money_Type == 0 )  // 소환권(아이템)
            {
                returnValue = CSEnum.SUMMON.REQUEST_TYPE.ITEM;
            }
            else
            {
                CSEnum.MONEY_TYPE moneyType = (CSEnum.MONEY_TYPE)money_Type;

                long item_Amount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", a_TID);
                if ( item_Amount > 0 )
                {
                    long itemTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", a_TID);
                    // Here the held amount comes from the nation's ItemComponent AMOUNT data, not
                    // from CSItemBasicInfo as in the other item checks.
                    ItemComponent item = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(itemTID);
                    if ( item != null )
                    {
                        long ItemAmount;
                        item.GetData((uint)CSEnum.Item.AMOUNT, out ItemAmount);

                        if ( ItemAmount >= item_Amount )
                        {
                            returnValue = CSEnum.SUMMON.REQUEST_TYPE.ITEM;
                        }
                    }
                }

                // Example: money type GOLD, a cost of 500 and a need of 3 items. Holding 2 gives
                // GOLD, holding 3 gives ITEM, and a cost of 0 with 2 held gives FREE.
                if (returnValue == CSEnum.SUMMON.REQUEST_TYPE.FREE && money_Amount > 0 )
                {
                    if ( moneyType == CSEnum.MONEY_TYPE.GOLD )
                    {
                        returnValue = CSEnum.SUMMON.REQUEST_TYPE.GOLD;
                    }
                    else if (moneyType == CSEnum.MONEY_TYPE.SILVER)
                    {
                        returnValue = CSEnum.SUMMON.REQUEST_TYPE.SILVER;
                    }
                    else if (moneyType == CSEnum.MONEY_TYPE.SILVERCHECK)
                    {
                        returnValue = CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK;
                    }
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Each overload below applies the same check to m_SummonTID.
    /// </summary>
    public CSEnum.SUMMON.REQUEST_TYPE GetResourceType()
    {
        return GetResourceType(m_SummonTID);
    }

    public bool IsConditionEnoughResource()
    {
        return this.IsConditionEnoughResource(m_SummonTID, this.GetResourceType());
    }

    public bool IsConditionEnoughSlot()
    {
        return this.IsConditionEnoughSlot(this.GetChampionAmount(m_SummonTID));
    }
    
    public bool IsConditionMileage()
    {
        return IsConditionMileage(m_SummonTID);
    }
    
    /// <summary>
    /// This press handler is registered by the cost icon. It opens the s4_1 tooltip and fills it
    /// with the item description.
    /// </summary>
    public void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
    {
        if (a_ItemTID > 0)
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1");
            if (uiManager != null)
            {
                string str = CSItemBasicInfo.Instance.GetItemDesc_TID(a_ItemTID);
                (uiManager as CSS4_1).SetText(str);
            }
        }
    }
    /// <summary>
    /// This is the billing version, which fills the tooltip from BILL_TOOLTIP_STR.
    /// </summary>
    public void OnPressSelectBilling(GameObject a_GO, long billingID)
    {
        if (billingID > 0)
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1");
            if (uiManager != null)
            {
                string str = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_TOOLTIP_STR", billingID);
                (uiManager as CSS4_1).SetText(str);
            }
        }
    }

    /// <summary>
    /// This release handler serves both icons and closes s4_1 only when it is open.
    /// </summary>
    private void OnReleaseSelectUI( GameObject a_GO, long a_Index )
    {
        if( TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1") )
        {
            TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");         
        }
    }

    /// <summary>
    /// Flags a COMMANDER tab when any ChampSummon row of the tab's shop type has its cost item held
    /// in the required amount. Only rows with ISFIXED above 0 count, except for tabs of type FIXED,
    /// where any row counts. EQUIPMENT tabs and other groups are never flagged.
    /// </summary>
    private bool IsUpdatedTab( long tabTID )
    {
        bool returnValue = false;

        long tabGroup = CSVDataParser.Instance.GetCSVIntData("ChampTapButton", "CHAMP_TAP_GROUP", tabTID);
        if ( tabGroup == (long)CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER )
        {
            long group_type = CSVDataParser.Instance.GetCSVIntData("ChampTapButton", "CHAMP_TAP_NAME", tabTID);

            // 보유 아이템 개수 이상인가?
            List<long> keyList = CSVDataParser.Instance.GetColumnKeyList( "ChampSummon");
            if( keyList != null )
            {
                for( int i = 0; i < keyList.Count; ++i )
                {
                    long TID = keyList[i];

                    if ( TID > 0 )
                    {
                        long isFixedValue = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ISFIXED", TID);
                        // The FIXED tab type lifts the ISFIXED requirement for every row.
                        if (isFixedValue > 0 || group_type == (int)CSEnum.SUMMON.GROUP_TYPE.FIXED)
                        {
                            long groupTypeValue = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_SHOPTYPE", TID);
                            if ( groupTypeValue == group_type )
                            {
                                long itemTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", TID);
                                if (itemTID > 0)
                                {
                                    long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(itemTID);
                                    long requireAmount = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_NEED_AMOUNT", TID);
                                    if (itemAmount >= requireAmount)
                                    {
                                        // The loop keeps scanning after a match, but returnValue
                                        // only ever moves from false to true.
                                        returnValue = true;
                                    }
                                }
                            }                            
                        }
                    }
                }
            }
        }
        else if ( tabGroup == (long)CSEnum.SUMMON.TAB_GROUP_TYPE.EQUIPMENT )
        {
            
        }

        return returnValue;
    }

    /// <summary>
    /// Selects a tab. A non-negative index is selected directly; a negative one picks the first
    /// flagged tab among the builder's children, or index 0 when none is flagged.
    /// </summary>
    public void SelectUpdatedTab( long selectedIndex )
    {
        GameObject tabGrid = this.GetGameObject("g12_1_3_0_TabGrid");
        if( tabGrid == null )
        {
            return;
        }
        
        NGUIGridBuilder nGridBuilder = tabGrid.GetComponent<NGUIGridBuilder>();
        if( nGridBuilder == null )
        {
            return;
        }

        if (selectedIndex >= 0)
        {
            nGridBuilder.SelectToggleByIndex(this, (int)selectedIndex, true);
            return;
        }

        // Keys of tabs whose child object is active are collected first, and their count bounds
        // the flag search.
        List<long> tabKeyList = nGridBuilder.GetKeyList();
        List<long> activatedTabKeyList = new List<long>();
        for ( int i = 0; i < tabKeyList.Count; ++i )
        {
            GameObject tabContents = nGridBuilder.GetChild(i);
            if ( tabContents != null && tabContents.activeSelf == true )
            {
                activatedTabKeyList.Add( tabKeyList[i] );
            }
        }

        bool bSelected = false;
        for ( int i = 0; i < activatedTabKeyList.Count; ++i )
        {
            GameObject tabContents = nGridBuilder.GetChild(i);
            if( tabContents != null )
            {
                // The key value comes from the builder's sort data at position i.
                long kv = nGridBuilder.GetSortData_KeyValue(i);
                if( this.IsUpdatedTab(kv) == true )
                {
                    bSelected = true;
                    nGridBuilder.SelectToggleByKeyValue(this, kv, true);
                    break;
                }
            }
        }

        if( bSelected == false )
        {
            // Index 0 is the fallback when no tab is flagged.
            nGridBuilder.SelectToggleByIndex(this, 0, true);
        }
    }

    // 소환하기 버튼 처리 루틴
    public void ProcessSummonRequest(long TID)
    {
        // Runs the summon checks in order: the purchase limit, then the paid or free route, then
        // commander slots, then the cost. Each failing check shows one message. A row that passes
        // either sends the summon packet at once or, for a money cost, raises a confirmation
        // notice.
        if ( TID > 0 )
        {
            // The TID is stored first so that the public overloads and OnUpdateConfirm see this
            // row.
            m_SummonTID = TID;
            // 빌링 일일 구매 가능횟수
            if (IsConditionEnoughBillingAmount(m_SummonTID))
            {
                // Slot checks use the number of commanders this summon adds, so count 10 plus
                // bonus 1 needs room for 11 under the cap of 300.
                long championAmount = GetChampionAmount(m_SummonTID);
                // 유료
                if (IsConditionSummonMoney(m_SummonTID))
                {
                    // 아이템 보유
                    if (IsConditionEnoughItem(m_SummonTID))
                    {
                        // A paid row whose cost item is held is summoned directly, with no money
                        // confirmation.
                        if( IsConditionEnoughSlot(championAmount))
                        {
                            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1(m_SummonTID);
                        }
                        else
                        {
                            MsgSystem2.Instance.OnMessage("SYS_CMD_EXTRASLOT_MAX");
                        }
                    }
                    else
                    {
                        if (IsConditionEnoughSlot(championAmount))
                        {
                            // Otherwise the resource type decides. An ITEM result sends the packet
                            // only if the item check passes, and does nothing otherwise.
                            CSEnum.SUMMON.REQUEST_TYPE resourceType = this.GetResourceType(TID);
                            if (resourceType == CSEnum.SUMMON.REQUEST_TYPE.ITEM)
                            {
                                if (IsConditionEnoughItem(TID))
                                {
                                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1(TID);
                                }
                            }
                            else
                            {
                                // The money cost is read up front so it can be passed to the
                                // confirmation notice.
                                long requireValue = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_MONEY_AMOUNT", TID);

                                bool isEnough = true;
                                if ( IsConditionEnoughMoney( resourceType, TID ) == true )
                                {
                                    isEnough = true;
                                }
                                else
                                {
                                    isEnough = false;
                                }

                                // A shortfall shows the lack message for gold, silvercheck or
                                // silver. Other types show nothing.
                                if( isEnough == false )
                                {
                                    if( resourceType == CSEnum.SUMMON.REQUEST_TYPE.GOLD )
                                    {
                                        MsgSystem2.Instance.OnMessage("SYS_LACK_GOLD");
                                    }
                                    else if( resourceType == CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK )
                                    {
                                        MsgSystem2.Instance.OnMessage("SYS_LACK_SILVERCHECK");
                                    }
                                    else if( resourceType == CSEnum.SUMMON.REQUEST_TYPE.SILVER )
                                    {
                                        MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER");
                                    }
                                }
                                else
                                {
                                    // The notice ID joins "SummonBtn", the row TID and the message
                                    // key, and the notice carries the cost. A FREE resource type
                                    // shows nothing here.
                                    if (resourceType == CSEnum.SUMMON.REQUEST_TYPE.GOLD)
                                    {
                                        TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name, "SummonBtn" + TID + "SYS_CONSUM_GOLD", "SYS_CONSUM_GOLD", 0, requireValue);
                                    }
                                    else if (resourceType == CSEnum.SUMMON.REQUEST_TYPE.SILVER)
                                    {
                                        TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name, "SummonBtn" + TID + "SYS_CONSUM_SILVER", "SYS_CONSUM_SILVER", 0, requireValue);
                                    }
                                    else if (resourceType == CSEnum.SUMMON.REQUEST_TYPE.SILVERCHECK)
                                    {
                                        TSingleton<CSNoticeWrapper>.Instance.OnMessage(this.gameObject.name, "SummonBtn" + TID + "SYS_CONSUM_SILVERCHECK", "SYS_CONSUM_SILVERCHECK", 0, requireValue);
                                    }
                                }
                            }
                        }
                        else
                        {
                            MsgSystem2.Instance.OnMessage("SYS_CMD_EXTRASLOT_MAX");
                        }
                    }
                }
                else
                {
                    // 무료(아이템 소환)
                    if( IsConditionEnoughSlot(championAmount))
                    {
                        // Free rows need only the cost item.
                        if (IsConditionEnoughItem(TID))
                        {
                            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1(TID);
                        }
                        else
                        {
                            // A shortfall names that item in the lack message.
                            long consumItemTID = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_ITEM", TID);
                            List<long> param = new List<long>();
                            param.Add(consumItemTID);
                            MsgSystem2.Instance.OnMessage("TEXTBOX_LACK_MATERIAL_ITEM", 0, 0, null, param);
                        }
                    }
                    else
                    {
                        MsgSystem2.Instance.OnMessage("SYS_CMD_EXTRASLOT_MAX");
                    }
                }
            }
            else
            {
                // This message appears when the linked purchase limit has been reached.
                MsgSystem2.Instance.OnMessage("TEXTBOX_CANTBUY_DAY_RESTRICT_COUNT");
            }
        }        
    }

    /// <summary>
    /// Refreshes the screen for the current tab. It updates the right panel, rebuilds the tab grid,
    /// hides every child of the summon list, then shows and refreshes the one grid that matches
    /// m_TabGroupType.
    /// </summary>
    public void UpdateUI()
    {
        /// 리소스 갱신
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", this.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g12_1_4_RightUI");

        // 리스트 갱신
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g12_1", "g12_1_3_0_TabGrid", 0);

        Transform parTrans = this.GetUIGameObject("g12_1_2_1_SummonList");
        if (parTrans)
        {
            for (int i = 0; i < parTrans.childCount; ++i)
            {
                // Hiding every child first leaves only the current group's grid visible.
                parTrans.GetChild(i).gameObject.SetActive(false);
            }
        }

        string gridName = string.Empty;
        // Only COMMANDER and EQUIPMENT have a grid name.
        if ( m_TabGroupType == CSEnum.SUMMON.TAB_GROUP_TYPE.COMMANDER )
        {
            gridName = "g12_1_2_1_1_Grid";
        }
        else if( m_TabGroupType == CSEnum.SUMMON.TAB_GROUP_TYPE.EQUIPMENT )
        {
            gridName = "g12_1_2_1_2_Grid";
        }

        GameObject obj = this.GetGameObject(gridName);
        if ( obj )
        {
            obj.SetActive(true);

            // The refresh reaches UpdateGridControls, which fills the grid from m_GroupType.
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(this.gameObject.name, gridName, 0);
        }
    }

    /// <summary>
    /// Opening entry point for the screen. An index beyond the tab count falls back to -1, which
    /// lets SelectUpdatedTab choose a flagged tab.
    /// </summary>
    public void InitUI( long selectIndex )
    {
        List<long> tabTIDList = this.GetTabList();
        // Example: with 3 tabs, index 3 becomes -1, while index 2 is kept.
        if ( tabTIDList.Count <= selectIndex )
        {
            selectIndex = -1;
        }

		// The same tutorial check as in the list ordering forces index 1.
		LanvoTra.PlayerData.QuestIng hero4Quest = CSPlayer.Instance.GetPlayerNation().GetQuestIng(CSReadOnly.DEF_QUEST_TID_TUTORIAL_SUMMON);
		if ( hero4Quest != null )
		{
			long value = 0;
			hero4Quest.GetData(807, out value);
			if ( value == 1 )
			{
				selectIndex = 1;    // 스킵을 누를 수 있기 때문
			}
		}

        // The tab grid is rebuilt before selection, because SelectUpdatedTab reads its children
        // and keys.
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g12_1", "g12_1_3_0_TabGrid", 0);

        this.SelectUpdatedTab(selectIndex);

        string title = CSUtils.GetLocalString("CSG12_1__1");
        SetTitle(title);

        // The title, top HUD and background track are set after a tab has been chosen.
        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);

        TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M14");
    }
}
