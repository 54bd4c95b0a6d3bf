/*
 * A shop screen that lists Billing table products by shop type. InitUI sets the shop list type and
 * the current shop type, rebuilds the tab grid, and selects a tab. Turning a tab on stores its
 * shop type in m_ShopType, rebuilds the paged item list and shows either a scrolling layout or a
 * paged layout. Grid cells are filled by name-keyed callbacks that each receive the cell's Billing
 * key and return text or an image name, reading shared state such as m_ShopType and m_GridBuilder.
 * Buy buttons route by the product's BILL_SHOP_TYPE to a store purchase request, a confirmation
 * dialog or a shortage message.
 */
using System.Collections.Generic;
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;
using UnityEngine;

public class CSG28_1 : CSHUDController
{
	/// <summary>
	/// Builder for the shop-type tab buttons, captured the first time the tab group grid is built;
	/// SelectUpdatedTab uses it, so the tab grid must be built before a tab is selected.
	/// </summary>
	private NGUIGridBuilder m_TabGridBuilder;

	/// <summary>
	/// Builder of whichever product grid was filled last. Only one product layout is shown at a
	/// time, and the cell callbacks treat a null value as "no product grid yet" and return empty
	/// output.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;

	/// <summary>
	/// Shop type whose products are listed. It starts as CASH, is overwritten by InitUI and by tab
	/// toggles, and is compared with the player's previous shop type when going back.
	/// </summary>
	private BillingShopType m_ShopType = BillingShopType.CASH;

	private ShopListType m_ShopListType;

	/// <summary>
	/// Sorted Billing keys for the current shop type, filled only by SetPage and sliced into pages
	/// by GetListCurrPage.
	/// </summary>
	private List<long> m_ItemList = new List<long>();

	private long m_pageMax;

	private long m_pageCurr;

	/// <summary>
	/// Items per page. SetPage sets it to 10, and it stays 0 until then.
	/// </summary>
	private long m_pageContentsCount;

	/// <summary>
	/// Product id of the last clicked buy button; OnUpdateConfirm sends it, so a click must come
	/// first.
	/// </summary>
	private string m_ProductID = string.Empty;

	/// <summary>
	/// Releases the manager's resources when Unity destroys the object.
	/// </summary>
	protected override void OnDestroy()
	{
		this.Release();
	}

	/// <summary>
	/// Before leaving, tells the other open screens to refresh so that currency and item counts
	/// changed here show up, then refreshes alarms. If the player came from a different shop that
	/// asked to be reopened, that shop is opened again instead of the normal back navigation.
	/// IsPrevOpenShop is cleared on every path, so it applies only once.
	/// </summary>
	public override void OnBackButton()
	{
		UIManager2 g29Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g29_1");
		if (g29Manager != null)
		{
			(g29Manager as CSG29_1).OnUpdateUI();
		}
		UIManager2 g9Manager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g9_1");
		if (g9Manager != null)
		{
			(g9Manager as CSG9_1).OnResetUI();
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g46_9"))
		{
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g46_9", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g46_9");
		}
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
		// When the current shop type equals the stored previous one, the previous shop is this
		// screen, so reopening it would loop; in that case the screen just closes.
		if (this.m_ShopType != CSPlayer.Instance.PrevShopType)
		{
			if (CSPlayer.Instance.IsPrevOpenShop)
			{
				CSPlayer.Instance.IsPrevOpenShop = false;
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(CSPlayer.Instance.PrevShopType, CSPlayer.Instance.PrevShopListType, false);
			}
			else
			{
				CSPlayer.Instance.IsPrevOpenShop = false;
				base.OnBackButton();
			}
		}
		else
		{
			CSPlayer.Instance.IsPrevOpenShop = false;
			base.OnBackButton();
		}
		TSingleton<CSSoundManager>.Instance.OnPlaySoundPrevBG();
	}

	protected override void InitUIManager()
	{
		// Maps control names to callbacks that produce each control's text or image name. Several
		// controls in the second and third layouts share handlers registered for the first layout,
		// because they show the same Billing fields.
		this.SpecialControlHandler.Add("g28_1_1_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_1_1_Title));
		this.SpecialControlHandler.Add("g28_1_1_2_0_0_2_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_1_2_0_0_2_Label));
		this.SpecialControlHandler.Add("g28_1_1_2_0_1_2_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_1_2_0_1_2_Label));
		this.SpecialControlHandler.Add("g28_1_1_2_0_2_2_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_1_2_0_2_2_Label));
		this.SpecialControlHandler.Add("g28_1_1_2_1_MessageBtn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_OnRegisterAlarm));
		this.SpecialControlHandler.Add("g28_1_2_0_0_0_0_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_CategoryBtnLabel));
		this.SpecialControlHandler.Add("g28_1_2_0_0_0_0_2_Alarm", new UIManager2.ProcessSpecialControlFn(this.Onxxx_CategoryBtnAlarm));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_1_Name));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_2_Sprite", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_2_Sprite));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_3_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_3_Desc));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_4_1_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_4_1_Value));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_4_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_4_2_Icon));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_4_3_Unit", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_4_3_Unit));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_5_Btn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_5_Btn));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_5_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_5_0_Label));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_6_Complete", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_6_Complete));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_7_FreeLabel", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_7_FreeLabel));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_0_0_8_ResetDesc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_8_ResetDesc));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_1_0_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_1_Name));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_1_0_3_Sprite", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_2_Sprite));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_1_0_4_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_1_0_4_Desc));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_1_0_5_Limit", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_1_0_5_Limit));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_1_0_6_Btn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_1_0_6_Btn));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_1_0_6_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_1_0_6_0_Label));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_1_0_7_Complete", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_6_Complete));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_1_Name));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_3_Sprite", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_2_Sprite));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_4_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_3_Desc));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_5_0_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_4_2_Icon));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_5_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_2_0_5_1_Label));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_5_Btn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_2_0_5_Btn));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_6_Complete", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_6_Complete));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_7_FreeLabel", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_7_FreeLabel));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_8_ResetDesc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_8_ResetDesc));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_9_0_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_0_0_4_2_Icon));
		this.SpecialControlHandler.Add("g28_1_2_1_0_1_2_0_9_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_0_1_2_0_9_1_Label));
		this.SpecialControlHandler.Add("g28_1_2_2_0_1_0_1_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_2_0_1_0_1_1_Icon));
		this.SpecialControlHandler.Add("g28_1_2_2_0_1_0_1_2_Amount", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_2_0_1_0_1_2_Amount));
		this.SpecialControlHandler.Add("g28_1_2_2_0_1_0_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_2_0_1_0_2_Name));
		this.SpecialControlHandler.Add("g28_1_2_2_0_1_0_3_BuyType", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_2_0_1_0_3_BuyType));
		this.SpecialControlHandler.Add("g28_1_2_2_0_1_0_4_Price", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_2_0_1_0_4_Price));
		this.SpecialControlHandler.Add("g28_1_2_2_0_1_0_5_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_2_0_1_0_5_0_Label));
		this.SpecialControlHandler.Add("g28_1_2_2_1_0_MyPoint", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_2_1_0_MyPoint));
		this.SpecialControlHandler.Add("g28_1_2_2_1_1_0_PageLabel", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_2_1_1_0_PageLabel));
		this.SpecialControlHandler.Add("g28_1_2_1_1_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_TipLabel));
		this.SpecialControlHandler.Add("g28_1_2_1_1_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_1_2_Icon));
		this.SpecialControlHandler.Add("g28_1_2_1_1_3_Amount", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_1_3_Amount));
		this.SpecialControlHandler.Add("g28_1_2_1_1_4_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g28_1_2_1_1_4_Desc));
		this.InitButtonHandler();
	}

	/// <summary>
	/// All four buy buttons, one per layout plus the paged list, go to one handler that takes the
	/// clicked GameObject and reads its Billing key.
	/// </summary>
	private void InitButtonHandler()
	{
		base.EventButtonAdder("g28_1_1_0_BackBtn", "OnClick_BackBtn");
		base.EventButtonAdder("g28_1_1_2_1_MessageBtn", "OnClickMail");
		base.EventButtonAdder("g28_1_1_2_2_OptionBtn", "OnClickOption");
		base.EventButtonAdder("g28_1_1_2_3_ChatBtn", "OnClickChatting");
		base.EventButtonAdder_ParamGameObject("g28_1_2_1_0_1_0_0_5_Btn", "OnClick_g28_1_2_1_0_1_0_0_5_Btn");
		base.EventButtonAdder_ParamGameObject("g28_1_2_1_0_1_1_0_6_Btn", "OnClick_g28_1_2_1_0_1_0_0_5_Btn");
		base.EventButtonAdder_ParamGameObject("g28_1_2_1_0_1_2_0_5_Btn", "OnClick_g28_1_2_1_0_1_0_0_5_Btn");
		base.EventButtonAdder_ParamGameObject("g28_1_2_2_0_1_0_5_BuyBtn", "OnClick_g28_1_2_1_0_1_0_0_5_Btn");
		base.EventButtonAdder("g28_1_2_2_1_1_1_PrevBtn", "OnClick_PrevPageBtn");
		base.EventButtonAdder("g28_1_2_2_1_1_2_NextBtn", "OnClick_NextPageBtn");
	}

	/// <summary>
	/// Called for each grid that needs data, dispatched by the grid object's name. The tab group is
	/// filled from GetTabList. The three scroll layouts are filled from the full sorted list, and
	/// the paged grid from the current page only. Each entry's KeyValue is a Billing key, and the
	/// cell callbacks later receive that key.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if (a_GO.name == "g28_1_2_0_0_ButtonGroup")
		{
			// Keeps the tab builder so that SelectUpdatedTab and later refreshes can reach the tab
			// toggles.
			a_GridBuilder.InitDataWithoutDelete(this);
			this.m_TabGridBuilder = a_GridBuilder;
			List<long> tabList = this.GetTabList();
			for (int i = 0; i < tabList.Count; i++)
			{
				SortingData2 sortingData = new SortingData2();
				sortingData.KeyValue = tabList[i];
				a_GridBuilder.AddData(i, sortingData);
			}
			a_GridBuilder.AddMakeTable(this, false);
		}
		else if (a_GO.name == "g28_1_2_1_0_1_0_Grid")
		{
			// Clears the data of the product grid that was active before, so that its cells do not
			// keep entries from another shop type once this grid takes over.
			if (this.m_GridBuilder != null)
			{
				this.m_GridBuilder.InitDataWithoutDelete(this);
			}
			a_GridBuilder.InitDataWithoutDelete(this);
			this.m_GridBuilder = a_GridBuilder;
			List<long> billingSortList = this.GetBillingSortList((long)this.m_ShopType);
			// Null is handled here although GetBillingSortList always returns a list; an empty
			// list still builds an empty table.
			if (billingSortList != null)
			{
				for (int j = 0; j < billingSortList.Count; j++)
				{
					SortingData2 sortingData = new SortingData2();
					sortingData.KeyValue = billingSortList[j];
					a_GridBuilder.AddData(j, sortingData);
				}
				a_GridBuilder.AddMakeTable(this, true);
			}
		}
		else if (a_GO.name == "g28_1_2_1_0_1_1_Grid")
		{
			if (this.m_GridBuilder != null)
			{
				this.m_GridBuilder.InitDataWithoutDelete(this);
			}
			a_GridBuilder.InitDataWithoutDelete(this);
			this.m_GridBuilder = a_GridBuilder;
			List<long> billingSortList = this.GetBillingSortList((long)this.m_ShopType);
			if (billingSortList != null)
			{
				for (int k = 0; k < billingSortList.Count; k++)
				{
					SortingData2 sortingData = new SortingData2();
					sortingData.KeyValue = billingSortList[k];
					a_GridBuilder.AddData(k, sortingData);
				}
				a_GridBuilder.AddMakeTable(this, true);
			}
		}
		else if (a_GO.name == "g28_1_2_1_0_1_2_Grid")
		{
			if (this.m_GridBuilder != null)
			{
				this.m_GridBuilder.InitDataWithoutDelete(this);
			}
			a_GridBuilder.InitDataWithoutDelete(this);
			this.m_GridBuilder = a_GridBuilder;
			List<long> billingSortList = this.GetBillingSortList((long)this.m_ShopType);
			if (billingSortList != null)
			{
				for (int l = 0; l < billingSortList.Count; l++)
				{
					SortingData2 sortingData = new SortingData2();
					sortingData.KeyValue = billingSortList[l];
					a_GridBuilder.AddData(l, sortingData);
				}
				a_GridBuilder.AddMakeTable(this, true);
			}
		}
		else if (a_GO.name == "g28_1_2_2_0_1_Grid")
		{
			if (this.m_GridBuilder != null)
			{
				this.m_GridBuilder.InitDataWithoutDelete(this);
			}
			a_GridBuilder.InitDataWithoutDelete(this);
			this.m_GridBuilder = a_GridBuilder;
			List<long> listCurrPage = this.GetListCurrPage();
			// GetListCurrPage returns null when the current page starts past the end of the list,
			// such as when a shop type has no items; the grid is then left cleared with no table
			// built.
			if (listCurrPage != null)
			{
				for (int m = 0; m < listCurrPage.Count; m++)
				{
					SortingData2 sortingData = new SortingData2();
					sortingData.KeyValue = listCurrPage[m];
					a_GridBuilder.AddData(m, sortingData);
				}
				a_GridBuilder.AddMakeTable(this, true);
			}
		}
		// After any grid update, refreshes the tip panel with the current shop type as the message
		// parameter. The tip callbacks receive that parameter as their keyValue.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", base.gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, (long)this.m_ShopType, "g28_1_2_1_1_TipUI");
	}

	/// <summary>
	/// Reacts only to a tab being turned on. The toggle's key value is a shop type, and keys of 0
	/// or less are ignored.
	/// </summary>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
		if (a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponentInChildren<UIToggle>();
			if (toggle != null && toggle.value)
			{
				long keyValue = a_GO.GetComponent<UIContents>().GetKeyValue();
				if (keyValue > 0L)
				{
					this.m_ShopType = (BillingShopType)keyValue;
					// SetPage must run before RefreshGrid, because the paged layout reads
					// m_ItemList and the page counters that SetPage resets.
					this.SetPage();
					this.RefreshGrid();
					if (this.m_GridBuilder != null)
					{
						// Scrolls the product list back to the top after the tab change, since the
						// previous scroll offset belongs to another shop type's list.
						UIScrollView scrollView = this.m_GridBuilder.GetComponentInParent<UIScrollView>();
						if (scrollView != null)
						{
							scrollView.ResetPosition();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Refreshes only when the page actually changed; on the first page the button does nothing.
	/// </summary>
	private void OnClick_PrevPageBtn()
	{
		bool moved = this.MovePrevPage();
		if (moved)
		{
			this.RefreshPage();
		}
	}

	private void OnClick_NextPageBtn()
	{
		bool moved = this.MoveNextPage();
		if (moved)
		{
			this.RefreshPage();
		}
	}

	private void OnClick_BackBtn()
	{
		this.OnBackButton();
	}

	/// <summary>
	/// Handles every buy button. The Billing row's BILL_SHOP_TYPE selects the path. Types 1 and 6
	/// start a store purchase. Types 2, 7, 10 and 13 spend currency after a confirmation dialog.
	/// Type 11 spends cash points. All other types spend an item named by BILL_REQ_CURRENT.
	/// </summary>
	private void OnClick_g28_1_2_1_0_1_0_0_5_Btn(GameObject a_GO)
	{
		UIContents component = a_GO.GetComponent<UIContents>();
		if (component != null)
		{
			long keyValue = component.GetKeyValue();
			if (keyValue > 0L)
			{
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
				string cSVData = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", keyValue);
				long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOP_TYPE", keyValue);
				long priceOnBilling = CSPlayer.Instance.GetPriceOnBilling(keyValue);
				// Stored before branching so that OnUpdateConfirm can send this product later.
				this.m_ProductID = cSVData;
				if (cSVIntData2 == 1L || cSVIntData2 == 6L)
				{
					bool flag = false;
					// With ONESTORE, a pending unconsumed purchase sets the flag and blocks a new
					// purchase start. With GOOGLE, the check runs but its result is not used, so
					// the start request is still sent.
					if (GlobalConfig.Instance.StoreType == StoreType.ONESTORE)
					{
						flag = TSingleton<SGOneStoreIapManager>.Instance.CheckNotConsumed();
					}
					else if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE)
					{
						TSingleton<SGGoogleManager>.Instance.CheckNotConsumed();
					}
					if (!flag)
					{
						TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_CASH_PURCHASE_START_REQ_BIN_VAR2(cSVData);
					}
				}
				else if (cSVIntData2 == 2L || cSVIntData2 == 7L || cSVIntData2 == 10L || cSVIntData2 == 13L)
				{
					// This product id skips the confirmation dialog and the balance check and
					// sends the buy request at once.
					if (cSVData == "shop_ap_1")
					{
						this.OnUpdateConfirm();
						return;
					}
					long num = 0L;
					string text = string.Empty;
					string text2 = string.Empty;
					// BILL_REQ_CURRENT is read as a money type here. Its values 10, 20, 100 and
					// 120 choose the confirmation and shortage message keys. Any other value
					// leaves both keys empty.
					num = TSingleton<CSUIManagerUtils>.Instance.GetMoneyAmount((MoneyType)cSVIntData);
					if (cSVIntData == 10L)
					{
						text = "SYS_CONSUM_SILVERCHECK";
						text2 = "TEXTBOX_LACK_GOLD";
					}
					else if (cSVIntData == 20L)
					{
						text = "SYS_CONSUM_SILVER";
						text2 = "TEXTBOX_LACK_SILVER";
					}
					else if (cSVIntData == 100L)
					{
						text = "SYS_CONSUM_GOLD";
						text2 = "TEXTBOX_LACK_GOLD";
					}
					else if (cSVIntData == 120L)
					{
						text = "SYS_CONSUM_GOLDMIX";
						text2 = "TEXTBOX_LACK_GOLD";
					}
					// Example: with a balance of 500 and a price of 300, the confirmation dialog
					// opens with the price. With a price of 600, the shortage text floats on
					// screen instead.
					if (num >= priceOnBilling)
					{
						TSingleton<CSNoticeWrapper>.Instance.OnMessage(base.gameObject.name, cSVData.ToString(), text, 0L, priceOnBilling, null, null, null);
					}
					else
					{
						string koreanName = CSVDataParser.Instance.GetKoreanName("MessageSystem", "MESGS_DESC_CONTENTS", text2);
						TSingleton<CSTextQueue>.Instance.AddQueue(koreanName, Vector3.zero, Color.white, 4f, 0f, 170f, 24, 0L);
						TSingleton<CSTextQueue>.Instance.PlayQueue();
					}
				}
				else if (cSVIntData2 == 11L)
				{
					long myCashPoint = CSPlayer.Instance.GetMyCashPoint();
					if (myCashPoint >= priceOnBilling)
					{
						TSingleton<CSNoticeWrapper>.Instance.OnMessage(base.gameObject.name, cSVData.ToString(), "SYS_CONSUM_CASHPOINT", 0L, priceOnBilling, null, null, null);
					}
					else
					{
						MsgSystem2.Instance.OnMessage("SYS_LACK_CASHPOINT", 0L, priceOnBilling, null, null, null);
					}
				}
				else
				{
					// This is the same BILL_REQ_CURRENT value as above, read again as an item key.
					// If it is 0 or less, the click does nothing.
					long cSVIntData3 = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
					if (cSVIntData3 > 0L)
					{
						long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(cSVIntData3);
						if (itemAmountTID >= priceOnBilling)
						{
							List<long> list = new List<long>();
							list.Add(cSVIntData3);
							list.Add(priceOnBilling);
							TSingleton<CSNoticeWrapper>.Instance.OnMessage(base.gameObject.name, cSVData.ToString(), "SYS_CONSUM_ITEM", 0L, 0L, null, list, null);
						}
						else if (cSVIntData2 == 3L)
						{
							MsgSystem2.Instance.OnMessage("SYS_LACK_GUILDMONEY_NoSelec", 0L, 0L, null, null, null);
						}
						else
						{
							List<long> list2 = new List<long>();
							list2.Add(cSVIntData3);
							MsgSystem2.Instance.OnMessage("TEXTBOX_NOINIT_NOTICKET", 0L, 0L, null, list2, null);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends the buy request for the product stored by the last buy click. It does nothing if no
	/// product has been clicked yet.
	/// </summary>
	public void OnUpdateConfirm()
	{
		if (!string.IsNullOrEmpty(this.m_ProductID))
		{
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1(this.m_ProductID);
		}
	}

	/// <summary>
	/// Returns the localized tab caption for a shop type key. Shop types not listed in the switch
	/// return an empty caption.
	/// </summary>
	private string Onxxx_CategoryBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			switch ((BillingShopType)keyValue)
			{
			case BillingShopType.CASH:
				result = CSUtils.GetLocalString("CSG28_1__1");
				break;
			case BillingShopType.GOLD:
				result = CSUtils.GetLocalString("CSG28_1__2");
				break;
			case BillingShopType.GUILD:
				result = CSUtils.GetLocalString("CSG28_1__4");
				break;
			case BillingShopType.COUPON:
				result = CSUtils.GetLocalString("CSG28_1__5");
				break;
			case BillingShopType.PACKAGE:
				result = CSUtils.GetLocalString("CSG28_1__6");
				break;
			case BillingShopType.CMD_MATERIAL:
				result = CSUtils.GetLocalString("CSG28_1__15");
				break;
			case BillingShopType.ITEM_MATERIAL:
				result = CSUtils.GetLocalString("CSG28_1__25");
				break;
			case BillingShopType.EVENT:
				result = CSUtils.GetLocalString("CSG28_1__16");
				break;
			case BillingShopType.SUPPORT:
				result = CSUtils.GetLocalString("CSG28_1__19");
				break;
			case BillingShopType.CASHPOINT:
				result = CSUtils.GetLocalString("CSG28_1__22");
				break;
			case BillingShopType.ETC:
				result = CSUtils.GetLocalString("CSG28_1__29");
				break;
			case BillingShopType.GOD_SPIRIT:
				result = CSUtils.GetLocalString("CSG28_1__30");
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Shows the tab's badge sprite and runs its pulsing scale tween while the shop type has
	/// something purchasable. Otherwise it hides both and resets the scale to the tween's start, so
	/// the badge does not stay frozen mid-pulse. It always returns the same image name.
	/// </summary>
	private string Onxxx_CategoryBtnAlarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string text = string.Empty;
		if (a_KeyValue > 0L)
		{
			bool isUpdated = this.IsUpdatedTab(a_KeyValue);
			TweenScale tweenScale = a_GO.GetComponent<TweenScale>();
			UISprite sprite = a_GO.GetComponent<UISprite>();
			if (isUpdated)
			{
				sprite.enabled = true;
				tweenScale.enabled = true;
			}
			else
			{
				sprite.enabled = false;
				tweenScale.enabled = false;
				tweenScale.transform.localScale = tweenScale.from;
			}
		}
		return "Common_1026";
	}

	/// <summary>
	/// Product name label, colored one way in the GUILD shop and another way in every other shop.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string productName = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			productName = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", keyValue);
			Color color = Color.white;
			string colorHex = string.Empty;
			if (this.m_ShopType == BillingShopType.GUILD)
			{
				colorHex = "#32F5F3FF";
			}
			else
			{
				colorHex = "#3AE80CFF";
			}
			ColorUtility.TryParseHtmlString(colorHex, out color);
			UILabel label = cgo.GetComponent<UILabel>();
			if (label)
			{
				label.color = color;
			}
		}
		return productName;
	}

	/// <summary>
	/// Product icon. Outside the PACKAGE shop, the cell's press and release handlers are removed
	/// and added again, so recycled cells do not pile up handlers. PACKAGE icons get a localized
	/// large-image name: for example, BILL_ICON_IMG "abc" becomes "LOCALIZE_abc_B".
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_2_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			if (this.m_ShopType != BillingShopType.PACKAGE)
			{
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
			iconName = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", keyValue);
			if (this.m_ShopType == BillingShopType.PACKAGE)
			{
				iconName = "LOCALIZE_" + iconName + "_B";
			}
		}
		return iconName;
	}

	/// <summary>
	/// Purchase-limit text. Rows whose BILL_MAX_COUNT is 500 or more show nothing. A count of 0 or
	/// less from GetPurchasableCount shows the product description. A count that has reached the
	/// maximum shows the limit-reached string. Otherwise it shows the remainder over the maximum:
	/// for example, max 5 with a count of 2 gives "3/5".
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_3_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string descText = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", keyValue);
			long purchasableCount = CSPlayer.Instance.GetPurchasableCount(keyValue);
			if (maxCount < 500L)
			{
				if (purchasableCount <= 0L)
				{
					descText = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_DESC", keyValue);
					// A description cell marked empty in the table is shown as an empty string.
					if (CSVDataParser.Instance.IsEmptyData(descText))
					{
						descText = string.Empty;
					}
				}
				else if (purchasableCount >= maxCount)
				{
					descText = CSUtils.GetLocalString("CSG28_1__7");
				}
				else
				{
					descText = string.Format("{0}/{1}", maxCount - purchasableCount, maxCount);
				}
			}
		}
		return descText;
	}

	/// <summary>
	/// Price text. In the EVENT shop the price is the number of the required item, shown
	/// unformatted and in red when the player holds fewer. Elsewhere a positive price is shown with
	/// thousands separators, such as 12500 as "12,500" under an English culture. A price of 0 shows
	/// nothing here, because the free label covers it.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_4_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string priceText = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long priceOnBilling = CSPlayer.Instance.GetPriceOnBilling(keyValue);
			if (this.m_ShopType == BillingShopType.EVENT)
			{
				long reqItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
				long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(reqItemTID);
				priceText = priceOnBilling.ToString();
				if (itemAmountTID < priceOnBilling)
				{
					// The NGUI color tag turns the number red, and the closing tag constant ends
					// the color.
					priceText = "[FF0000]" + priceOnBilling + CSReadOnly.LBL_COLOR_HEX_QUIT;
				}
			}
			else if (priceOnBilling > 0L)
			{
				priceText = string.Format("{0:N0}", priceOnBilling);
			}
		}
		return priceText;
	}

	/// <summary>
	/// Price label for the third layout. BILL_REQ_TYPE 2 means BILL_REQ_CURRENT is an item key and
	/// 3 means it is a money type. Any other type counts as holding 0, so a positive price then
	/// shows in red.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_2_0_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string priceText = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long priceOnBilling = CSPlayer.Instance.GetPriceOnBilling(keyValue);
			long reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", keyValue);
			long reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
			long heldAmount = 0L;
			if (reqType == 2L)
			{
				heldAmount = CSItemBasicInfo.Instance.GetItemAmountTID(reqCurrent);
			}
			else if (reqType == 3L)
			{
				heldAmount = TSingleton<CSUIManagerUtils>.Instance.GetMoneyAmount((MoneyType)reqCurrent);
			}
			priceText = priceOnBilling.ToString();
			if (heldAmount < priceOnBilling)
			{
				priceText = "[FF0000]" + priceOnBilling + CSReadOnly.LBL_COLOR_HEX_QUIT;
			}
		}
		return priceText;
	}

	/// <summary>
	/// Buy button state for the third layout. It is enabled unless the purchase count has reached
	/// BILL_MAX_COUNT, and then disabled if the held item or money is below the price. Only a
	/// disable follows the first call, so either failing condition wins.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_2_0_5_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", keyValue);
			long purchasableCount = CSPlayer.Instance.GetPurchasableCount(keyValue);
			if (purchasableCount > 0L && purchasableCount >= maxCount)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Market_1009", false);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Market_1009", true);
			}
			long priceOnBilling = CSPlayer.Instance.GetPriceOnBilling(keyValue);
			long reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", keyValue);
			long reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
			long heldAmount = 0L;
			if (reqType == 2L)
			{
				heldAmount = CSItemBasicInfo.Instance.GetItemAmountTID(reqCurrent);
			}
			else if (reqType == 3L)
			{
				heldAmount = TSingleton<CSUIManagerUtils>.Instance.GetMoneyAmount((MoneyType)reqCurrent);
			}
			if (heldAmount < priceOnBilling)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Market_1009", false);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Shows how much of the required item or money the player holds, or "0" when BILL_REQ_TYPE is
	/// neither 2 nor 3.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_2_0_9_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string heldAmountText = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long heldAmount = 0L;
			long reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", keyValue);
			long reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
			if (reqType == 2L)
			{
				heldAmount = CSItemBasicInfo.Instance.GetItemAmountTID(reqCurrent);
			}
			else if (reqType == 3L)
			{
				heldAmount = TSingleton<CSUIManagerUtils>.Instance.GetMoneyAmount((MoneyType)reqCurrent);
			}
			heldAmountText = heldAmount.ToString();
		}
		return heldAmountText;
	}

	/// <summary>
	/// Icon of the item or currency used for payment, chosen by BILL_REQ_TYPE 2 (item) or 3
	/// (money). Other types return an empty name.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long reqType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_TYPE", keyValue);
			long reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
			if (reqType == 2L)
			{
				iconName = CSItemBasicInfo.Instance.GetItemIconName_TID(reqCurrent);
			}
			else if (reqType == 3L)
			{
				iconName = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)reqCurrent);
			}
		}
		return iconName;
	}

	/// <summary>
	/// A currency unit label appears only when BILL_REQ_CURRENT is 90; it is taken from
	/// BILL_CASH_NATION.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_4_3_Unit(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string unitText = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
			if (reqCurrent == 90L)
			{
				unitText = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_CASH_NATION", keyValue);
			}
		}
		return unitText;
	}

	/// <summary>
	/// Buy button state for the first layout. It is disabled once the purchase count reaches
	/// BILL_MAX_COUNT, and in the EVENT shop also when the required item count is below the price.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_5_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", keyValue);
			long purchasableCount = CSPlayer.Instance.GetPurchasableCount(keyValue);
			if (purchasableCount > 0L && purchasableCount >= maxCount)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Market_1009", false);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Market_1009", true);
			}
			if (this.m_ShopType == BillingShopType.EVENT)
			{
				long priceOnBilling = CSPlayer.Instance.GetPriceOnBilling(keyValue);
				long reqItemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
				long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(reqItemTID);
				if (itemAmountTID < priceOnBilling)
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Market_1009", false);
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Overlays the completed image once the purchase count is positive and has reached
	/// BILL_MAX_COUNT. A count of 0 never marks the product complete, even when the maximum is 0.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_6_Complete(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string completeImage = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", keyValue);
			long purchasableCount = CSPlayer.Instance.GetPurchasableCount(keyValue);
			if (purchasableCount > 0L && purchasableCount >= maxCount)
			{
				completeImage = "LOCALIZE_UI_1021";
			}
		}
		return completeImage;
	}

	/// <summary>
	/// Shows the free-item text when the price is 0 or less.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_7_FreeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string freeText = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long priceOnBilling = CSPlayer.Instance.GetPriceOnBilling(keyValue);
			if (priceOnBilling <= 0L)
			{
				freeText = CSUtils.GetLocalString("CSG28_1__8");
			}
		}
		return freeText;
	}

	/// <summary>
	/// Reset-period text for products with a positive BILL_PRICE_ACCVAL. BILL_RESTRICT_TYPE 1, 2
	/// and 4 each map to their own string. Type 3 shows nothing here; IsAddableItem uses it to hide
	/// the product.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_8_ResetDesc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string resetText = string.Empty;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long priceAccVal = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE_ACCVAL", keyValue);
			if (priceAccVal > 0L)
			{
				long restrictType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RESTRICT_TYPE", keyValue);
				if (restrictType == 1L)
				{
					resetText = CSUtils.GetLocalString("CSG28_1__26");
				}
				else if (restrictType == 2L)
				{
					resetText = CSUtils.GetLocalString("CSG28_1__28");
				}
				else if (restrictType == 4L)
				{
					resetText = CSUtils.GetLocalString("CSG28_1__27");
				}
			}
		}
		return resetText;
	}

	private string Onxxx_g28_1_2_1_0_1_1_0_4_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			result = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_TOOLTIP_STR", keyValue);
		}
		return result;
	}

	/// <summary>
	/// Same limit text as the first layout's description, without the 500 cutoff and without
	/// requiring m_GridBuilder.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_1_0_5_Limit(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string limitText = string.Empty;
		if (keyValue > 0L)
		{
			long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", keyValue);
			long purchasableCount = CSPlayer.Instance.GetPurchasableCount(keyValue);
			if (purchasableCount <= 0L)
			{
				limitText = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_DESC", keyValue);
				if (CSVDataParser.Instance.IsEmptyData(limitText))
				{
					limitText = string.Empty;
				}
			}
			else if (purchasableCount >= maxCount)
			{
				limitText = CSUtils.GetLocalString("CSG28_1__7");
			}
			else
			{
				limitText = string.Format("{0}/{1}", maxCount - purchasableCount, maxCount);
			}
		}
		return limitText;
	}

	/// <summary>
	/// Enables the package buy button unless the purchase count has reached BILL_MAX_COUNT. There
	/// is no balance check because these products are bought through the store.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_1_0_6_Btn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", keyValue);
			long purchasableCount = CSPlayer.Instance.GetPurchasableCount(keyValue);
			if (purchasableCount > 0L && purchasableCount >= maxCount)
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
			}
			else
			{
				TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, true);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Package price text: the BILL_CASH_NATION unit, a space, then the formatted price, such as a
	/// unit followed by "4,900". A price of 0 or less shows the free-item text.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_1_0_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long priceOnBilling = CSPlayer.Instance.GetPriceOnBilling(keyValue);
			if (priceOnBilling > 0L)
			{
				string koreanName = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_CASH_NATION", keyValue);
				result = koreanName + " " + string.Format("{0:N0}", priceOnBilling);
			}
			else
			{
				result = CSUtils.GetLocalString("CSG28_1__8");
			}
		}
		return result;
	}

	/// <summary>
	/// Adds press and release tooltip handlers to a cell without removing earlier ones first.
	/// </summary>
	private string Onxxx_g28_1_2_1_0_1_0_0_7_Tooltip(GameObject a_GO, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (this.m_GridBuilder != null && keyValue > 0L)
		{
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
		}
		return string.Empty;
	}

	private string Onxxx_g28_1_2_1_0_1_0_0_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG28_1__9");
	}

	/// <summary>
	/// Always returns an empty string, leaving the tip label blank.
	/// </summary>
	private string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		return result;
	}

	/// <summary>
	/// Here keyValue is the shop type sent with the tip panel refresh. Only shop type 3 shows an
	/// icon, that of item 71026.
	/// </summary>
	private string Onxxx_g28_1_2_1_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue == 3L)
		{
			result = CSItemBasicInfo.Instance.GetItemIconName_TID(71026L);
		}
		return result;
	}

	/// <summary>
	/// For shop type 3, shows the player's held count of item 71026 with thousands separators. Any
	/// other shop type shows nothing.
	/// </summary>
	private string Onxxx_g28_1_2_1_1_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long itemAmount = 0L;
		if (keyValue == 3L)
		{
			itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(71026L);
			result = string.Format("{0:N0}", itemAmount);
		}
		return result;
	}

	/// <summary>
	/// Chooses the tip description by shop type. Types 1 and 6 share one string, and unlisted types
	/// get an empty description.
	/// </summary>
	private string Onxxx_g28_1_2_1_1_4_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue == 3L)
		{
			result = CSUtils.GetLocalString("CSG28_1__12");
		}
		else if (keyValue == 6L)
		{
			result = CSUtils.GetLocalString("CSG28_1__10");
		}
		else if (keyValue == 1L)
		{
			result = CSUtils.GetLocalString("CSG28_1__10");
		}
		else if (keyValue == 2L)
		{
			result = CSUtils.GetLocalString("CSG28_1__11");
		}
		else if (keyValue == 7L)
		{
			result = CSUtils.GetLocalString("CSG28_1__20");
		}
		else if (keyValue == 10L)
		{
			result = CSUtils.GetLocalString("CSG28_1__21");
		}
		else if (keyValue == 14L)
		{
			result = CSUtils.GetLocalString("CSG28_1__31");
		}
		else if (keyValue == 15L)
		{
			result = CSUtils.GetLocalString("CSG28_1__32");
		}
		return result;
	}

	/// <summary>
	/// Screen title chosen by shop list type: GUILD and SPECIAL have their own titles, and every
	/// other list type uses the default. The title is also pushed into the HUD.
	/// </summary>
	private string Onxxx_g28_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string title = string.Empty;
		if (this.m_ShopListType == ShopListType.GUILD)
		{
			title = CSUtils.GetLocalString("CSG28_1__18");
		}
		else if (this.m_ShopListType == ShopListType.SPECIAL)
		{
			title = CSUtils.GetLocalString("CSG28_1__24");
		}
		else
		{
			title = CSUtils.GetLocalString("CSG28_1__14");
		}
		base.SetTitle(title);
		return title;
	}

	/// <summary>
	/// A negative gold value shows an empty label.
	/// </summary>
	private string Onxxx_g28_1_1_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long myGold = CSPlayer.Instance.GetMyGold();
		if (myGold >= 0L)
		{
			result = string.Format("{0:N0}", myGold);
		}
		return result;
	}

	private string Onxxx_g28_1_1_2_0_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long mySilver = CSPlayer.Instance.GetMySilver();
		if (mySilver >= 0L)
		{
			result = string.Format("{0:N0}", mySilver);
		}
		return result;
	}

	private string Onxxx_g28_1_1_2_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		return CSPlayer.Instance.GetString_AllOrder();
	}

	/// <summary>
	/// Icon cell for the paged list. It always re-registers tooltip handlers, because every
	/// cash-point product shows a tooltip.
	/// </summary>
	private string Onxxx_g28_1_2_2_0_1_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if (keyValue > 0L)
		{
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			iconName = CSVDataParser.Instance.GetCSVData("Billing", "BILL_ICON_IMG", keyValue);
		}
		return iconName;
	}

	/// <summary>
	/// Shows a reward amount only when the first reward's BILL_ITEM_TYPE_1 is 2, formatted as
	/// currency from BILL_ITEM_COUNT_1.
	/// </summary>
	private string Onxxx_g28_1_2_2_0_1_0_1_2_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", keyValue);
			if (itemType == 2L)
			{
				long itemCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_1", keyValue);
				result = CSUtils.Instance.GetString_Currency(itemCount);
			}
		}
		return result;
	}

	private string Onxxx_g28_1_2_2_0_1_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			result = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", keyValue);
		}
		return result;
	}

	/// <summary>
	/// Name of the currency that pays for the product, read from BILL_REQ_CURRENT as a money type.
	/// </summary>
	private string Onxxx_g28_1_2_2_0_1_0_3_BuyType(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long reqCurrent = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_REQ_CURRENT", keyValue);
			result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)reqCurrent);
		}
		return result;
	}

	private string Onxxx_g28_1_2_2_0_1_0_4_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string priceText = string.Empty;
		if (keyValue > 0L)
		{
			long priceOnBilling = CSPlayer.Instance.GetPriceOnBilling(keyValue);
			if (priceOnBilling > 0L)
			{
				priceText = string.Format("{0:N0}", priceOnBilling);
			}
			else
			{
				priceText = CSUtils.GetLocalString("CSG28_1__8");
			}
		}
		return priceText;
	}

	private string Onxxx_g28_1_2_2_0_1_0_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string buyButtonText = string.Empty;
		buyButtonText = CSUtils.GetLocalString("CSG28_1__9");
		return buyButtonText;
	}

	/// <summary>
	/// Formats the cash points with separators, then puts them into the localized template's {0}
	/// slot.
	/// </summary>
	private string Onxxx_g28_1_2_2_1_0_MyPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string pointText = string.Empty;
		long myCashPoint = CSPlayer.Instance.GetMyCashPoint();
		pointText = string.Format("{0:N0}", myCashPoint);
		pointText = string.Format(CSUtils.GetLocalString("CSG28_1__23"), pointText);
		return pointText;
	}

	/// <summary>
	/// Page indicator such as "2/3". A shop type with no items shows "1/0", because SetPage sets
	/// the current page to 1 and the page count to 0.
	/// </summary>
	private string Onxxx_g28_1_2_2_1_1_0_PageLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		result = this.m_pageCurr + "/" + this.m_pageMax;
		return result;
	}

	/// <summary>
	/// Builds the display order for a shop type. It takes every Billing row whose BILL_SHOP_TYPE
	/// matches, drops rows whose BILL_SHOW_OPTION is 0 and rows that IsAddableItem rejects, and
	/// sorts the rest by BILL_PRINT_ORDER. The dictionary keeps the first entry for each key.
	/// List.Sort is not stable, so rows with equal print orders may come out in any order.
	/// </summary>
	private List<long> GetBillingSortList(long a_Type)
	{
		Dictionary<long, long> printOrderByProduct = new Dictionary<long, long>();
		List<long> columnSameList = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_SHOP_TYPE", a_Type.ToString());
		for (int i = 0; i < columnSameList.Count; i++)
		{
			long showOption = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", columnSameList[i]);
			if (showOption == 0L)
			{
				continue;
			}
			if (!printOrderByProduct.ContainsKey(columnSameList[i]))
			{
				bool dropProduct = false;
				long printOrder = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRINT_ORDER", columnSameList[i]);
				long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", columnSameList[i]);
				long purchasableCount = CSPlayer.Instance.GetPurchasableCount(columnSameList[i]);
				// A product whose count has reached its maximum gets 200 added to its order,
				// pushing it after the others: order 3 becomes 203 and then sorts after a product
				// with order 50. If it is key 105, it is dropped instead.
				if (purchasableCount > 0L && purchasableCount >= maxCount)
				{
					printOrder += 200L;
					if (columnSameList[i] == 105L)
					{
						dropProduct = true;
					}
				}
				if (!dropProduct && this.IsAddableItem(columnSameList[i]))
				{
					printOrderByProduct.Add(columnSameList[i], printOrder);
				}
			}
		}
		List<KeyValuePair<long, long>> sortedPairs = new List<KeyValuePair<long, long>>(printOrderByProduct);
		sortedPairs.Sort(delegate(KeyValuePair<long, long> firstPair, KeyValuePair<long, long> secondpair)
		{
			return firstPair.Value.CompareTo(secondpair.Value);
		});
		List<long> productIDs = new List<long>();
		foreach (KeyValuePair<long, long> current in sortedPairs)
		{
			productIDs.Add(current.Key);
		}
		return productIDs;
	}

	/// <summary>
	/// Rejects a product only when BILL_RESTRICT_TYPE is 3 and the player's bought count reaches
	/// BILL_MAX_COUNT. The count comes from variable 10604 of the player's log for that product,
	/// and is 0 when no log exists. A maximum of 0 hides such a product at once, since 0 &gt;= 0.
	/// </summary>
	private bool IsAddableItem(long a_BillingTID)
	{
		bool result = true;
		long restrictType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_RESTRICT_TYPE", a_BillingTID);
		if (restrictType == 3L)
		{
			long maxCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_MAX_COUNT", a_BillingTID);
			long boughtCount = 0L;
			PlayerData.BItemLog bItemLog = CSPlayer.Instance.GetPlayerNation().GetBItemLog(a_BillingTID);
			if (bItemLog != null)
			{
				boughtCount = bItemLog.GetVarValue(10604L);
			}
			if (boughtCount >= maxCount)
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Press handler named in the tooltip registrations, so it must keep this name and be public.
	/// In the SPECIAL list, a first reward of type 2 opens the text tooltip and type 1 opens the
	/// item tooltip for BILL_ITEM_1. Every other list always opens the text tooltip with
	/// BILL_TOOLTIP_STR.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long a_ProductTID)
	{
		if (a_ProductTID > 0L)
		{
			if (this.m_ShopListType == ShopListType.SPECIAL)
			{
				long itemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_1", a_ProductTID);
				if (itemType == 2L)
				{
					UIManager2 tooltipUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0L, 0L, false);
					if (tooltipUI != null)
					{
						string tooltipText = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_TOOLTIP_STR", a_ProductTID);
						(tooltipUI as CSS4_1).SetText(tooltipText);
					}
				}
				else if (itemType == 1L)
				{
					long itemTID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_1", a_ProductTID);
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0L, itemTID, false);
				}
			}
			else
			{
				UIManager2 tooltipUI = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0L, 0L, false);
				if (tooltipUI != null)
				{
					string tooltipText = CSVDataParser.Instance.GetKoreanName("Billing", "BILL_TOOLTIP_STR", a_ProductTID);
					(tooltipUI as CSS4_1).SetText(tooltipText);
				}
			}
		}
	}

	/// <summary>
	/// Closes whichever tooltip the press handler opened; a_Index is not read.
	/// </summary>
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("s4_1"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("s4_4"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}
	}

	/// <summary>
	/// Shows one of the scroll view's child layouts: index 1 for PACKAGE, 2 for ETC and GOD_SPIRIT,
	/// and 0 for every other type. The others are hidden first. Updating the shown layout's grid
	/// rebuilds it through UpdateGridControls, and the tab group is refreshed too so its badges
	/// stay current.
	/// </summary>
	private void RefreshScroll(BillingShopType type)
	{
		Transform scrollView = this.GetUIGameObject("g28_1_2_1_0_1_ScrollView");
		Transform layoutTransform = null;
		int layoutIndex = 0;
		if (type == BillingShopType.PACKAGE)
		{
			layoutIndex = 1;
		}
		else if (type == BillingShopType.ETC || type == BillingShopType.GOD_SPIRIT)
		{
			layoutIndex = 2;
		}
		else
		{
			layoutIndex = 0;
		}
		for (int i = 0; i < scrollView.childCount; i++)
		{
			if (i != layoutIndex)
			{
				Transform child = scrollView.GetChild(i);
				child.gameObject.SetActive(false);
			}
		}
		layoutTransform = scrollView.GetChild(layoutIndex);
		if (layoutTransform == null)
		{
			return;
		}
		GameObject layoutObject = layoutTransform.gameObject;
		layoutObject.SetActive(true);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g28_1", layoutObject.name, 0L);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g28_1", "g28_1_2_0_0_ButtonGroup", 0L);
	}

	/// <summary>
	/// Rebuilds the paged grid for m_pageCurr, redraws the page label and refreshes the tab badges.
	/// It relies on SetPage having filled m_ItemList.
	/// </summary>
	private void RefreshPage()
	{
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g28_1", "g28_1_2_2_0_1_Grid", 0L);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g28_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g28_1_2_2_1_1_0_PageLabel");
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g28_1", "g28_1_2_0_0_ButtonGroup", 0L);
	}

	/// <summary>
	/// Example: 23 items at 10 per page give (23 + 9) / 10 = 3 pages, and 20 items give 2. Integer
	/// division rounds up only through the added 9.
	/// </summary>
	private void SetPage()
	{
		this.m_ItemList = this.GetBillingSortList((long)this.m_ShopType);
		this.m_pageContentsCount = 10L;
		this.m_pageMax = ((long)this.m_ItemList.Count + (this.m_pageContentsCount - 1L)) / this.m_pageContentsCount;
		this.m_pageCurr = 1L;
	}

	/// <summary>
	/// Slices the current page out of m_ItemList. Example: with 23 items on page 3, the start index
	/// is 20, 3 items remain, and keys 20 to 22 are returned. It returns null when the start is at
	/// or past the end.
	/// </summary>
	private List<long> GetListCurrPage()
	{
		List<long> result = null;
		int count = this.m_ItemList.Count;
		int startIndex = (int)((this.m_pageCurr - 1L) * this.m_pageContentsCount);
		int takeCount = (int)this.m_pageContentsCount;
		int remaining = count - startIndex;
		if (remaining <= 0)
		{
			return null;
		}
		// The last page is shortened to the remaining count, so GetRange never reads past the end
		// of the list.
		if (remaining < 10)
		{
			takeCount = remaining;
		}
		result = this.m_ItemList.GetRange(startIndex, takeCount);
		return result;
	}

	/// <summary>
	/// Steps back one page, refusing to go below page 1. The caller refreshes only on true.
	/// </summary>
	private bool MovePrevPage()
	{
		long prevPage = this.m_pageCurr - 1L;
		if (prevPage < 1L)
		{
			return false;
		}
		this.m_pageCurr = prevPage;
		return true;
	}

	/// <summary>
	/// Steps forward, refusing to pass m_pageMax. With 0 pages, page 2 is above 0, so the move is
	/// refused.
	/// </summary>
	private bool MoveNextPage()
	{
		long nextPage = this.m_pageCurr + 1L;
		if (nextPage > this.m_pageMax)
		{
			return false;
		}
		this.m_pageCurr = nextPage;
		return true;
	}

	/// <summary>
	/// A tab counts as updated when the alarm manager reports something purchasable for that shop
	/// type; this drives both the badge and the automatic tab choice.
	/// </summary>
	private bool IsUpdatedTab(long type)
	{
		bool result = false;
		result = TSingleton<CSAlarmManager>.Instance.IsPurchasableShopType((BillingShopType)type);
		return result;
	}

	/// <summary>
	/// Only the CASHPOINT shop uses the paged list; every other shop type scrolls.
	/// </summary>
	private CSG28_1.ListStyle GetListStyle()
	{
		if (this.m_ShopType == BillingShopType.CASHPOINT)
		{
			return CSG28_1.ListStyle.Page;
		}
		return CSG28_1.ListStyle.Scroll;
	}

	/// <summary>
	/// Candidate tabs in display order for the shop list type. In the NORMAL list, the package tab
	/// 6 comes first and only when package shops are open. Each candidate is kept only if
	/// IsExistBillingItem finds a shown product for it, so empty shop types get no tab.
	/// </summary>
	private List<long> GetTabList()
	{
		List<long> tabList = new List<long>();
		List<long> candidateTabs = new List<long>();
		if (this.m_ShopListType == ShopListType.NORMAL)
		{
			long tabType = 0L;
			if (TSingleton<CSUIManagerUtils>.Instance.m_IsOpenShopPackage)
			{
				tabType = 6L;
				candidateTabs.Add(tabType);
			}
			tabType = 1L;
			candidateTabs.Add(tabType);
			tabType = 2L;
			candidateTabs.Add(tabType);
			tabType = 7L;
			candidateTabs.Add(tabType);
			tabType = 13L;
			candidateTabs.Add(tabType);
			tabType = 14L;
			candidateTabs.Add(tabType);
			tabType = 15L;
			candidateTabs.Add(tabType);
			tabType = 10L;
			candidateTabs.Add(tabType);
		}
		else if (this.m_ShopListType == ShopListType.GUILD)
		{
			long tabType = 0L;
			tabType = 3L;
			candidateTabs.Add(tabType);
		}
		else if (this.m_ShopListType == ShopListType.SPECIAL)
		{
			long tabType = 0L;
			tabType = 6L;
			candidateTabs.Add(tabType);
			tabType = 11L;
			candidateTabs.Add(tabType);
		}
		for (int i = 0; i < candidateTabs.Count; i++)
		{
			bool hasProduct = this.IsExistBillingItem(candidateTabs[i]);
			if (hasProduct)
			{
				tabList.Add(candidateTabs[i]);
			}
		}
		return tabList;
	}

	/// <summary>
	/// True when any Billing row of this shop type has BILL_SHOW_OPTION exactly 1.
	/// GetBillingSortList instead keeps every non-zero option, so a type whose rows all use another
	/// non-zero value gets no tab.
	/// </summary>
	private bool IsExistBillingItem(long type)
	{
		bool result = false;
		List<long> columnSameList = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_SHOP_TYPE", type.ToString());
		for (int i = 0; i < columnSameList.Count; i++)
		{
			long showOption = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_SHOW_OPTION", columnSameList[i]);
			if (showOption == 1L)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Without isUpdated, selects the tab for the current shop type. With it, selects the first tab
	/// whose shop type has an update, scanning as many builder entries as there are active
	/// children, and falls back to the current shop type when none has one. Selecting a toggle
	/// triggers ToggleEventHandlerOnlyGrid, which loads that shop.
	/// </summary>
	public void SelectUpdatedTab(bool isUpdated = false)
	{
		if (!isUpdated)
		{
			this.m_TabGridBuilder.SelectToggleByKeyValue(this, (int)this.m_ShopType, true);
		}
		else
		{
			List<long> keyList = this.m_TabGridBuilder.GetKeyList();
			List<long> activeKeys = new List<long>();
			for (int i = 0; i < keyList.Count; i++)
			{
				GameObject child = this.m_TabGridBuilder.GetChild(i);
				if (child != null && child.activeSelf)
				{
					activeKeys.Add(keyList[i]);
				}
			}
			bool selected = false;
			for (int j = 0; j < activeKeys.Count; j++)
			{
				GameObject child = this.m_TabGridBuilder.GetChild(j);
				if (child)
				{
					long sortData_KeyValue = this.m_TabGridBuilder.GetSortData_KeyValue(j);
					if (this.IsUpdatedTab(sortData_KeyValue))
					{
						selected = true;
						this.m_TabGridBuilder.SelectToggleByKeyValue(this, sortData_KeyValue, true);
						break;
					}
				}
			}
			if (!selected)
			{
				this.m_TabGridBuilder.SelectToggleByKeyValue(this, (int)this.m_ShopType, true);
			}
		}
	}

	/// <summary>
	/// Shows the panel for the current list style and hides the other, then fills it.
	/// </summary>
	public void RefreshGrid()
	{
		GameObject rightUI = this.GetGameObject("g28_1_2_1_RightUI");
		GameObject pageStyleUI = this.GetGameObject("g28_1_2_2_PageStyle");
		CSG28_1.ListStyle listStyle = this.GetListStyle();
		if (listStyle == CSG28_1.ListStyle.Scroll)
		{
			rightUI.SetActive(true);
			pageStyleUI.SetActive(false);
			this.RefreshScroll(this.m_ShopType);
		}
		else if (listStyle == CSG28_1.ListStyle.Page)
		{
			pageStyleUI.SetActive(true);
			rightUI.SetActive(false);
			this.RefreshPage();
		}
	}

	/// <summary>
	/// Entry point for opening the shop. It records the guild shop as the one to return to, then
	/// destroys both grids so their builders are captured again. If the requested shop type has no
	/// tab, it returns before refreshing the title or tabs. Otherwise it refreshes the title and
	/// the tab grid, then selects a tab; the tab grid must exist first because SelectUpdatedTab
	/// uses m_TabGridBuilder.
	/// </summary>
	public void InitUI(BillingShopType shopType, ShopListType listType, bool selectUpdate)
	{
		if (shopType == BillingShopType.GUILD)
		{
			CSPlayer.Instance.IsPrevOpenShop = true;
			CSPlayer.Instance.PrevShopType = BillingShopType.GUILD;
			CSPlayer.Instance.PrevShopListType = ShopListType.GUILD;
		}
		if (this.m_GridBuilder != null)
		{
			this.m_GridBuilder.ClearAndDestroy(this);
			this.m_GridBuilder = null;
		}
		if (this.m_TabGridBuilder != null)
		{
			this.m_TabGridBuilder.ClearAndDestroy(this);
			this.m_TabGridBuilder = null;
		}
		this.m_ShopListType = listType;
		this.m_ShopType = shopType;
		List<long> tabList = this.GetTabList();
		if (!tabList.Contains((long)this.m_ShopType))
		{
			return;
		}
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g28_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g28_1_1_1_Title");
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g28_1", "g28_1_2_0_0_ButtonGroup", 0L);
		this.SelectUpdatedTab(selectUpdate);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
		TSingleton<CSSoundManager>.Instance.OnPlaySoundBGDirectly("External/Sound/BGMHime/M06");
	}

	/// <summary>
	/// How products are listed: a scrolling layout, or ten per page.
	/// </summary>
	private enum ListStyle
	{
		Scroll,
		Page
	}
}
