/*
 * Runs a two-tab trade market screen. The buy tab searches, filters, sorts and pages other
 * players' listings. The sell tab pages the player's own registrations and shows slot usage.
 * InitUIManager maps control names to callbacks that return label text or image names, then wires
 * the buttons, tab toggles and popup lists. User actions change the page, sort, grade, rarity,
 * category and search fields, then call RequestList or RequestTraadeMyList, and UpdateGridControls
 * rebuilds the category and listing grids from TradeManager's current data. Most actions first
 * call CloseInfoUI so the "g17_4" detail popup never outlives a list change.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;
using LanvoTra.PlayerData;

public class CSG17_1 : UIManager2
{
	/// <summary>
	/// Category key from the group-2 grid. It stays 0 until a positive key is picked and is sent as
	/// the type filter by RequestList.
	/// </summary>
	long	mSelectedItemType = 0;
	/// <summary>
	/// Trade key from the group-3 buy listing. OnClickBuyBtn acts only while this is positive.
	/// </summary>
	long	mSelectedTradeItem = 0;
	/// <summary>
	/// Own-listing key from the group-5 grid. Search, refresh, paging and sorting reset it to -1,
	/// and OnClickCancelBtn sends whatever value it holds.
	/// </summary>
	long	mSelectedMyItem = 0;
	/// <summary>
	/// Rebuilt from scratch each time the category grid refreshes, so its order is the row order.
	/// </summary>
	List<long> mItemType = new List<long>();
	/// <summary>
	/// 1 is the buy tab and 2 is the sell tab. Only OnChangeTabs writes it, and UpdateList and
	/// ReceiveList branch on it.
	/// </summary>
	long	mCurrTab = 1;

	/// <summary>
	/// Buy-list page, 1-based. It moves only between 1 and mTotalPage through the paging buttons,
	/// and ReceiveList pulls it back when the total shrinks.
	/// </summary>
	long	mCurrPage = 1;
	long	mTotalPage = 1;
	/// <summary>
	/// Sort code sent with each buy request. The column buttons toggle between 1/2 (price arrow),
	/// 9/10 (grade arrow) and 11/12 (rarity arrow), and the second code of each pair shows its
	/// arrow flipped.
	/// </summary>
	long	mSortColumn = 1;
	long	mRegistSortColumn = 1;
	/// <summary>
	/// Sell-tab paging mirrors the buy tab but is requested through RequestTraadeMyList.
	/// mRegistCount is shown as the used part of the slot label.
	/// </summary>
	long	mRegistCurrPage = 1;
	long	mRegistCount = 0;
	long	mRegistTotalPage = 1;

	/// <summary>
	/// Starts at 1. OnChangeMinGrade stores the 1-based popup position, or 0 when the last entry is
	/// chosen.
	/// </summary>
	long	mMinGrade = 1;
	long	mMaxGrade = 6;
	/// <summary>
	/// Replaced by OnChangeMinRarity through GetItemRarityByIndex and sent as the rarity floor.
	/// </summary>
	long	mMinRarity = (long)ItemRarityGlobalInfo.COMMON;
	long	mMaxRarity = (long)ItemRarityGlobalInfo.HEROIC;

	/// <summary>
	/// The icon toggle whose detail popup is open. Clicking the same icon again closes the popup
	/// instead of reopening it.
	/// </summary>
	UIToggle mSelectedIconToggle = null;

	List<long> mCurrentSearchList = new List<long>();
	/// <summary>
	/// Search state sent with each request. Each search sets it to 0 first and leaves it at 0 when
	/// the input box is missing or empty. A non-empty keyword gives the match count, or -1 when
	/// there is no match or the keyword is shorter than two characters.
	/// </summary>
	long		mCurrentSearchCount = -1;


	/// <summary>
	/// SpecialControl의 GameData 에서 가져다 쓰는 Property 는 여기 추가(-_-)
	/// </summary>
	public long CurrPage { get { return mCurrPage; } set { mCurrPage = value; } }
	/// <summary>
	/// TotalPage and RegistTotalPage are written from outside this class, and ReceiveList compares
	/// the current pages against them.
	/// </summary>
	public long TotalPage { get { return mTotalPage; } set { mTotalPage = value; } }
	public long RegistCurrPage { get { return mRegistCurrPage; } set { mRegistCurrPage = value; } }
	public long RegistTotalPage { get { return mRegistTotalPage; } set { mRegistTotalPage = value; } }
	public long SortColumn { get { return mSortColumn; } }
	public long CurrTab { get { return mCurrTab; } }
	public long RegistCount { get { return mRegistCount; } set { mRegistCount = value; } }

	protected override void OnDestroy()
	{
		this.Release();
	}

	/// <summary>
	/// Providers are registered before the handlers are wired. Each key is a control name, and its
	/// callback returns a string plus a ScriptNameType telling whether it is text or an image name.
	/// The many static labels share Onxxx_StaticStringUI, which returns an empty string with
	/// ScriptNameType.None.
	/// </summary>
	protected override void InitUIManager() 
	{
		base.InitUIManager();

		SpecialControlHandler.Add("g17_1_1_1_Title", 			Onxxx_g17_1_1_1_Title);
		
		SpecialControlHandler.Add("g17_1_2_1_0_1_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_1_1_1_Label", 		Onxxx_StaticStringUI);

		SpecialControlHandler.Add("g17_1_2_2_0_0_1_Label", 		Onxxx_StaticStringUI);		
		SpecialControlHandler.Add("g17_1_2_2_0_3_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_2_0_4_0_Label", 		Onxxx_StaticStringUI);

		SpecialControlHandler.Add("g17_1_2_3_0_ColumnName", 	Onxxx_StaticStringUI);

		SpecialControlHandler.Add("g17_1_2_3_1_0_0_0_Name", 	Onxxx_g17_1_2_3_1_0_0_0_Name);

		SpecialControlHandler.Add("g17_1_2_2_0_1_0_Label", 		Onxxx_StaticStringUI);

		SpecialControlHandler.Add("g17_1_2_2_0_2_0_Label", 		Onxxx_StaticStringUI);

		SpecialControlHandler.Add("g17_1_2_4_0_0_0_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_0_0_1_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_0_0_2_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_0_0_3_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_0_0_4_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_0_0_5_0_Label", 		Onxxx_StaticStringUI);

		SpecialControlHandler.Add("g17_1_2_4_0_1_0_1_Icon", 	Onxxx_g17_1_2_4_0_1_0_1_Icon);
		SpecialControlHandler.Add("g17_1_2_4_0_1_0_2_Name", 	Onxxx_g17_1_2_4_0_1_0_2_Name);
		SpecialControlHandler.Add("g17_1_2_4_0_1_0_3_Rarity", 	Onxxx_g17_1_2_4_0_1_0_3_Rarity);
		SpecialControlHandler.Add("g17_1_2_4_0_1_0_4_Grade", 	Onxxx_g17_1_2_4_0_1_0_4_Grade);
		SpecialControlHandler.Add("g17_1_2_4_0_1_0_5_Seller", 	Onxxx_g17_1_2_4_0_1_0_5_Seller);
		SpecialControlHandler.Add("g17_1_2_4_0_1_0_6_Price", 	Onxxx_g17_1_2_4_0_1_0_6_Price);
		SpecialControlHandler.Add("g17_1_2_4_0_1_0_9_RarityBG", Onxxx_g17_1_2_4_0_1_0_9_RarityBG);

		SpecialControlHandler.Add("g17_1_2_4_0_2_0_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_0_2_1_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_0_2_2_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_0_2_5_PageLabel", 		Onxxx_g17_1_2_4_0_2_5_PageLabel);

		SpecialControlHandler.Add("g17_1_2_2_1_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_2_1_1_Value", 		Onxxx_g17_1_2_2_1_1_Value);

		SpecialControlHandler.Add("g17_1_2_4_1_0_0_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_0_1_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_0_2_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_0_3_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_0_4_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_0_5_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_0_6_0_Label", 		Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_0_7_0_Label", 		Onxxx_StaticStringUI);

		SpecialControlHandler.Add("g17_1_2_4_1_1_0_1_Icon", 	Onxxx_g17_1_2_4_1_1_0_1_Icon);
		SpecialControlHandler.Add("g17_1_2_4_1_1_0_2_Name", 	Onxxx_g17_1_2_4_1_1_0_2_Name);
		SpecialControlHandler.Add("g17_1_2_4_1_1_0_3_Rarity", 	Onxxx_g17_1_2_4_1_1_0_3_Rarity);
		SpecialControlHandler.Add("g17_1_2_4_1_1_0_4_Grade", 	Onxxx_g17_1_2_4_1_1_0_4_Grade);
		SpecialControlHandler.Add("g17_1_2_4_1_1_0_5_Type", 	Onxxx_g17_1_2_4_1_1_0_5_Type);
		SpecialControlHandler.Add("g17_1_2_4_1_1_0_6_Time", 	Onxxx_g17_1_2_4_1_1_0_6_Time);
		SpecialControlHandler.Add("g17_1_2_4_1_1_0_7_Price", 	Onxxx_g17_1_2_4_1_1_0_7_Price);
		SpecialControlHandler.Add("g17_1_2_4_1_1_0_8_State", 	Onxxx_g17_1_2_4_1_1_0_8_State);
		// The sell-list rarity background reuses the buy-list handler, because both only need the
		// trade key to find the item and its TID.
		SpecialControlHandler.Add("g17_1_2_4_1_1_0_9_RarityBG", Onxxx_g17_1_2_4_0_1_0_9_RarityBG);

		SpecialControlHandler.Add("g17_1_2_4_1_2_0_0_Label", 	Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_2_1_0_Label", 	Onxxx_StaticStringUI);
		SpecialControlHandler.Add("g17_1_2_4_1_2_4_PageLabel", 	Onxxx_g17_1_2_4_1_2_4_PageLabel);

		// Control events are wired after every provider has been added.
		this.InitToggleHandler();
		this.InitButtonHandler();
		this.InitPopupListHandler();
	}

	protected void InitButtonHandler() {
		// Handlers are passed by method name as a string, so renaming any of the private OnClick
		// methods below means changing the matching string here too.
		EventButtonAdder("g17_1_1_0_BackBtn", "OnClickBackBtn");

		EventButtonAdder("g17_1_2_4_0_2_0_FilterBtn", "OnClickFilterBtn");
		EventButtonAdder("g17_1_2_4_0_2_2_BuyBtn", "OnClickBuyBtn");
		EventButtonAdder("g17_1_2_2_0_1_SearchBtn", "OnClickSearchBtn");
		EventButtonAdder("g17_1_2_4_0_2_3_NextPageBtn", "OnClickNextBtn");
		EventButtonAdder("g17_1_2_4_0_2_4_PrevPageBtn", "OnClickPrevBtn");
		EventButtonAdder("g17_1_2_4_0_0_2_Column", "OnClickRaritySortBtn");
		EventButtonAdder("g17_1_2_4_0_0_3_Column", "OnClickGradeSortBtn");
		EventButtonAdder("g17_1_2_4_0_0_4_Column", "OnClickPriceSortBtn");
		EventButtonAdder("g17_1_2_2_0_2_RefreshBtn", "OnClickRefreshBtn");
		EventButtonAdder("g17_1_2_2_1_2_AddBtn", "OnClickSlotAddBtn");
		EventButtonAdder("g17_1_2_4_1_2_0_RegistBtn", "OnClickRegisterBtn");
		EventButtonAdder("g17_1_2_4_1_2_1_CancelBtn", "OnClickCancelBtn");
		EventButtonAdder("g17_1_2_4_1_2_2_NextPageBtn", "OnClickMyListNext");
		EventButtonAdder("g17_1_2_4_1_2_3_PrevPageBtn", "OnClickMyListPrev");
	}
	
	protected void InitToggleHandler() {
		// The trailing number arrives as a_Param in OnChangeTabs and becomes mCurrTab, so these
		// two values must stay 1 and 2.
		EventToggleAdder("g17_1_2_1_0_Tab", "OnChangeTabs", 1);
		EventToggleAdder("g17_1_2_1_1_Tab", "OnChangeTabs", 2);
	}
	
	protected void InitPopupListHandler() {
		EventPopupListAdder("g17_1_2_2_0_3_Grade", "OnChangeMinGrade");
		EventPopupListAdder("g17_1_2_2_0_4_Rarity", "OnChangeMinRarity");
	}


	/// <summary>
	/// Reacts only to a toggle that has just turned on, and branches on its NGUI group number: 2 is
	/// categories, 3 is buy listings, 4 is item icons and 5 is own listings. In each group a key of
	/// 0 or less is ignored, apart from closing the popup where that happens first.
	/// </summary>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

		if (a_go != null)
		{
			UIToggle toggle = a_go.GetComponent<UIToggle>();

			if (toggle != null && toggle.value == true)
			{
				UIContents content = toggle.GetComponent<UIContents>();		
				// The key is the SortingData2.KeyValue set in UpdateGridControls, so it is a
				// category constant or a trade key.
				long keyvalue = content.GetKeyValue();				
				
				if (toggle.group == 2)
				{
					CloseInfoUI();
					if (keyvalue > 0)
					{
						mSelectedItemType = keyvalue;
					}
				}
				else if (toggle.group == 3)
				{
					CloseInfoUI();
					if (keyvalue > 0)
					{
						mSelectedTradeItem = keyvalue;
						long state = 0;
						// Reading the trade's state here lets the buy button be disabled right
						// away for a sold listing.
						Trade item = TradeManager.Instance.FindTrade(keyvalue);
						item.GetData((int)Trade.INDEX.STATE, out state);
						UpdateBuyButtonState(state);
					}
				}
				else if (toggle.group == 4)
				{
					if (keyvalue > 0)
					{
						// The icon toggle is forced back off, so the icon never stays highlighted.
						// Open or closed is tracked by mSelectedIconToggle instead.
						TSingleton<CSUtilManager>.Instance.ToggleOff(toggle);

						if (toggle == mSelectedIconToggle)
						{
							CloseInfoUI();
							mSelectedIconToggle = null;
						}
						else
						{
							mSelectedIconToggle = toggle;
							long state = 0;
							ItemComponent item = TradeManager.Instance.FindTradeItem(keyvalue);
							item.GetData((int)ItemComponent.INDEX_ITEM.AID, out state);

							// Opens the detail popup with the trade key. This is the popup that
							// CloseInfoUI closes.
							TSingleton<UIPrefabManager>.Instance.UIValOpen("g17_4", 0, keyvalue, false);
						}
					}
				}
				else if (toggle.group == 5)
				{
					CloseInfoUI();
					if (keyvalue > 0)
					{
						mSelectedMyItem = keyvalue;
					}
				}
			}
		}
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// The grid is matched by object name. Each branch clears the old rows before adding new
		// ones so rows never pile up across refreshes.
		if (a_GO.name == "g17_1_2_3_1_0_Categories")
		{
			a_GridBuilder.ClearAndDestroy(this);
			mItemType.Clear();

			// 헉, 이순서대로 출력해야... 작업 순서는 작업한 순서대로, 순서가 바뀌어 출력된다면, TBL 을 바꾸자
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_ALL);
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_COSTUME);
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_WEAPON);
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_ACCESSORY);
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_POTION);
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_MATERIAL);
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_PIECES);
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_GOLD);
			mItemType.Add((long)ItemType.GLOBAL_SIMPLE_TYPE_ETC);

			// Each row's key is the category constant itself, so a group-2 click hands the
			// constant straight to mSelectedItemType.
			for (int i = 0; i < mItemType.Count; i++)
			{
				SortingData2 sd = new SortingData2();
				sd.KeyValue = mItemType[i];
				a_GridBuilder.AddData(i, sd);
			}

			a_GridBuilder.ReMakeTable(this, false);

			// Asks the NGUI UITable to lay out its children again after the rows were rebuilt.
			a_GO.GetComponent<UITable>().repositionNow = true;
		}
		else if (a_GO.name == "g17_1_2_4_0_1_ItemList")
		{
			a_GridBuilder.ClearAndDestroy(this);

			List<long> addDataList = new List<long>();
			// The list comes from TradeManager's data from the last reply. The same call also
			// feeds the sell-tab grid below.
			addDataList = LanvoTra.PlayerData.TradeManager.Instance.GetTradeTypeList(default(TRADE_TYPE));

			for (int i = 0; i < addDataList.Count; i++)
			{
				SortingData2 sd = new SortingData2();
				sd.KeyValue = addDataList[i];
				a_GridBuilder.AddData(i, sd);
			}

			a_GridBuilder.ReMakeTable(this, false);

			long data = 0;
			// Runs after ReMakeTable, because the child objects exist only after the rebuild. It
			// assumes child i matches addDataList[i].
			for(int i=0; i<addDataList.Count; i++)
			{
				GameObject gObj = a_GridBuilder.GetChild(i);
				UIWidget widget = gObj.GetComponent<UIWidget>();
				long keyValue = a_GridBuilder.GetSortData_KeyValue(i);

				Trade trade = LanvoTra.PlayerData.TradeManager.Instance.FindTrade(addDataList[i]);
				trade.GetData((int)Trade.INDEX.STATE, out data);
				if (data == 0) // 판매 완료
				{
					widget.alpha = 0.5f; // 판매된 거 표시
				}
				else
				{
					widget.alpha = 1.0f;
				}
			}
		}
		else if( a_GO.name == "g17_1_2_4_1_1_ItemList" )
		{
			a_GridBuilder.ClearAndDestroy(this);

			List<long> addDataList = new List<long>();
			addDataList = LanvoTra.PlayerData.TradeManager.Instance.GetTradeTypeList(default(TRADE_TYPE));

			for (int i = 0; i < addDataList.Count; i++)
			{
				SortingData2 sd = new SortingData2();
				sd.KeyValue = addDataList[i];
				a_GridBuilder.AddData(i, sd);
			}

			a_GridBuilder.ReMakeTable(this, false);
			// g17_1_2_4_0_1_ItemList와는 달리 판매 중인 아이템은 State 를 1로 표시 중이므로 수정할 필요 업ㅇ서
		}
	}

	/// <summary>
	/// Removes both this screen and the detail popup, so the popup is not left behind without its
	/// parent.
	/// </summary>
	private void OnClickBackBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete( gameObject.name);
		TSingleton<UIPrefabManager>.Instance.UIDelete("g17_4");
	}
	private void OnClickFilterBtn()
	{
		// The filter screen is opened before GetUIManager is called, so the lookup finds it. Its
		// values are saved before its option grids refresh.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g17_2", true, false);

		CSG17_2 ui = (CSG17_2) TSingleton<UIPrefabManager>.Instance.GetUIManager("g17_2");
		ui.SaveCurrentValue();
		ui.UpdatePopupListUI();

		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_2", "g17_2_1_3_2_0_OptionList");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_2", "g17_2_1_3_6_0_OptionList");
	}

	private void OnClickBuyBtn()
	{
		// Like the other list actions, this does nothing while IsSendableReqSearchTrade is false.
		if (TradeManager.Instance.IsSendableReqSearchTrade() == false)
			return ;

		if (mSelectedTradeItem > 0)
		{
			CloseInfoUI();
			long myAID = CSPlayer.Instance.GetMyAID();
			long sellAID = 0;
			Trade item = TradeManager.Instance.FindTrade(mSelectedTradeItem);
			item.GetData((int)Trade.INDEX.SELL_ID, out sellAID);
			// A buy is refused when the seller's account id equals the player's. The log appears
			// only in debug builds.
			if (myAID == sellAID)
			{
				if ( CSUtils.IsDebug() )
				{
					Debug.Log("My Item");
				}
				return;
			}

			TradeManager.Instance.RequestTraadeBuy(mSelectedTradeItem);
		}
	}

	void OnClickRegisterBtn()
	{
		CloseInfoUI();
		TSingleton<UIPrefabManager>.Instance.UIOpen("g17_3", true, false);
		// The register screen is opened, its left side is initialised, and then its grid is
		// refreshed, in that order.
		CSG17_3 uiManager = (CSG17_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g17_3");
		uiManager.InitLeftUI();

		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_3", "g17_3_1_3_1_0_Grid");
	}

	private void OnClickSearchBtn()
	{
		if (TradeManager.Instance.IsSendableReqSearchTrade() == false)
			return;

		// Clears the own-listing pick so a later cancel cannot use a key from before the list
		// changed.
		mSelectedMyItem			= -1;

		CloseInfoUI();
		Transform search1_Trans = GetUIGameObject("g17_1_2_2_0_0_Input");
		mCurrentSearchCount		= 0;
		if (search1_Trans != null)
		{
			UIInput input = search1_Trans.GetComponent<UIInput>();
			string str = input.value;
			if (!string.IsNullOrEmpty(str))
			{
				// A two-word keyword is cut to its first word by GetSearchItemList. For example,
				// "iron sword" searches "iron".
				mCurrentSearchList = GetSearchItemList(str);
				if (mCurrentSearchList != null)
				{
					if (mCurrentSearchList.Count > 0)
					{
						mCurrentSearchCount = mCurrentSearchList.Count;
					}
					else
					{
						mCurrentSearchCount = -1;
					}
				}
				else
				{
					mCurrentSearchCount = -1;
				}
			}
		}

		// A new search always starts at page 1 with sort code 1, and the price arrow is shown
		// unflipped.
		mSortColumn = 1;
		mCurrPage = 1;
		UpdateSortState(mSortColumn);

		RequestList();
	}

	private void OnClickRefreshBtn()
	{
		if (TradeManager.Instance.IsSendableReqSearchTrade() == false)
			return;

		mSelectedMyItem			= -1;

		CloseInfoUI();
		// Refresh re-requests the same page, sort and filters.
		RequestList();
	}

	private void OnClickNextBtn()
	{
		if (TradeManager.Instance.IsSendableReqSearchTrade() == false)
			return ;

		mSelectedMyItem			= -1;

		// Paging stops at mTotalPage. The own-listing pick is still reset when the button does
		// nothing.
		if (mCurrPage < mTotalPage)
		{
			CloseInfoUI();
			mCurrPage++;
			RequestList();
		}
	}
	private void OnClickPrevBtn()
	{
		if (TradeManager.Instance.IsSendableReqSearchTrade() == false)
			return ;

		mSelectedMyItem			= -1;

		if (mCurrPage > 1)
		{
			CloseInfoUI();
			mCurrPage--;
			RequestList();
		}
	}

	private void OnClickPriceSortBtn()
	{
		if (TradeManager.Instance.IsSendableReqSearchTrade() == false)
			return ;

		mSelectedMyItem			= -1;

		CloseInfoUI();
		// Trace: 1 goes to 2, 2 goes to 1, and any other code goes to 1, so coming from a grade
		// sort of 9 starts at price code 1.
		if (mSortColumn > 2)
		{
			mSortColumn = 1;
		}
		else if (mSortColumn == 1)
		{
			mSortColumn = 2;
		}
		else
		{
			mSortColumn = 1;
		}
		
		UpdateSortState(mSortColumn);
		RequestList();
	}

	// 등급
	private void OnClickGradeSortBtn()
	{
		if (TradeManager.Instance.IsSendableReqSearchTrade() == false)
			return ;

		mSelectedMyItem			= -1;

		CloseInfoUI();
		// Any non-grade code becomes 9, and after that each click alternates between 9 and 10.
		if (mSortColumn != 9 && mSortColumn != 10)
		{
			mSortColumn = 9;
		}
		else if (mSortColumn == 9)
		{
			mSortColumn = 10;
		}
		else
		{
			mSortColumn = 9;
		}

		UpdateSortState(mSortColumn);
		RequestList();
	}

	private void OnClickRaritySortBtn()
	{
		if (TradeManager.Instance.IsSendableReqSearchTrade() == false)
			return ;

		mSelectedMyItem			= -1;

		CloseInfoUI();
		// Any non-rarity code becomes 11, and after that each click alternates between 11 and 12.
		if (mSortColumn != 11 && mSortColumn != 12)
		{
			mSortColumn = 11;
		}
		else if (mSortColumn == 11)
		{
			mSortColumn = 12;
		}
		else
		{
			mSortColumn = 11;
		}

		UpdateSortState(mSortColumn);
		RequestList();
	}

	void OnClickSlotAddBtn()
	{
		// Number of extra slots already bought. From 5 upward only a system message is shown and
		// no request is sent.
		long slotCount = CSPlayer.Instance.GetPlayerData(0, PlayerData.INDEX.TRADE_ADDSLOT);
		if (slotCount >= 5)
		{
			// 슬롯은 최대 5 까지
			MsgSystem2.Instance.OnMessage("SYS_NOT_YET", 0, 0, null, null, null);
		}
		else
		{
			// The gold cost follows AddTradeSlotGold. For example, with 2 slots bought it returns
			// 400.
			long needGold = AddTradeSlotGold(slotCount);
			TradeManager.Instance.RequestTraadeAddSlot();
		}
	}

	void OnClickCancelBtn()
	{
		// Sends the key last picked in the group-5 grid, as held in mSelectedMyItem.
		TradeManager.Instance.RequestTraadeCancel(mSelectedMyItem);
	}

	void OnClickMyListNext()
	{
		// Own-list paging is bounded by mRegistTotalPage and requests the page directly, without
		// going through UpdateList.
		if (mRegistCurrPage < mRegistTotalPage)
		{
			mSelectedMyItem = -1;
			CloseInfoUI();
			mRegistCurrPage++;
			TradeManager.Instance.RequestTraadeMyList(mRegistCurrPage);
		}
	}

	void OnClickMyListPrev()
	{
		if (mRegistCurrPage > 1)
		{
			mSelectedMyItem = -1;
			CloseInfoUI();
			mRegistCurrPage--;
			TradeManager.Instance.RequestTraadeMyList(mRegistCurrPage);
		}
	}

	void OnChangeTabs(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{
			Transform leftTrans 			= GetUIGameObject("g17_1_2_3_Left");
			Transform buyContentsTrans 		= GetUIGameObject("g17_1_2_2_0_BuyGroup");
			Transform buyListTrans 			= GetUIGameObject("g17_1_2_4_0_BuyGroup");
			Transform sellContentsTrans 	= GetUIGameObject("g17_1_2_2_1_SellGroup");
			Transform sellListTrans 		= GetUIGameObject("g17_1_2_4_1_SellGroup");

			// All five panels must be found, otherwise the switch is skipped and the current tab
			// stays visible.
			if( leftTrans == null || buyContentsTrans == null || buyListTrans == null || sellContentsTrans == null || sellListTrans == null)
				return;

			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if (toggle != null && toggle.value == true)
			{
				CloseInfoUI();
				// The buy tab shows the category column and does not send a new request. The sell
				// tab hides that column and requests the own list at the remembered page.
				if (a_Param == 1)
				{
					mCurrTab = a_Param;
					sellContentsTrans.gameObject.SetActive(false);
					sellListTrans.gameObject.SetActive(false);

					leftTrans.gameObject.SetActive(true);
					buyContentsTrans.gameObject.SetActive(true);
					buyListTrans.gameObject.SetActive(true);
				}
				else if (a_Param == 2)
				{
					mCurrTab = a_Param;
					buyContentsTrans.gameObject.SetActive(false);
					buyListTrans.gameObject.SetActive(false);
					leftTrans.gameObject.SetActive(false);

					sellContentsTrans.gameObject.SetActive(true);
					sellListTrans.gameObject.SetActive(true);

					TradeManager.Instance.RequestTraadeMyList(mRegistCurrPage);
				}
			}
		}
	}

	void OnChangeMinGrade(GameObject a_GO)
	{
		UIPopupList comp = a_GO.GetComponent<UIPopupList>();
		string strValue = comp.value;
		// The popup value is matched back to its position in items. A value that is not found
		// leaves mMinGrade unchanged.
		int index = comp.items.IndexOf(strValue);
		if (index >= 0)
		{
			// Trace: with 7 entries, picking the third gives index 3. Picking the seventh gives 7,
			// which equals Count, so mMinGrade becomes 0.
			index = index + 1;
			mMinGrade = index;

			if (comp.items.Count == index)
			{
				mMinGrade = 0;
			}
		}
	}

	void OnChangeMinRarity(GameObject a_GO)
	{
		UIPopupList comp = a_GO.GetComponent<UIPopupList>();
		string strValue = comp.value;
		int index = comp.items.IndexOf(strValue);
		if (index >= 0)
		{
			// Positions 0 to 3 map to rising rarities and 4 maps to NONE. Any other position falls
			// back to COMMON.
			mMinRarity = (int)GetItemRarityByIndex(index);
		}
	}

	string Onxxx_g17_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Only the title and the item-related providers return real content. The static labels
		// return an empty string through Onxxx_StaticStringUI.
		return CSUtils.GetLocalString("CSG17_1__1"); 
	}
	string Onxxx_StaticStringUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		return string.Empty;
	}
	string Onxxx_g17_1_2_3_1_0_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		// keyValue is the category constant set as the row key in UpdateGridControls.
		label = GetNameItemType(keyValue);
		return label;
	}
	string Onxxx_g17_1_2_4_0_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			// The icon name comes from the Item table's ITEM_ICON column for the item's original
			// id. Keys of 0 or less give an empty string.
			long originalID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
			label = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", originalID);
		}
		return label;
	}
	string Onxxx_g17_1_2_4_0_1_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			ItemComponent item = TradeManager.Instance.FindTradeItem(keyValue);
			long originalID;
			item.GetData((int)ItemComponent.INDEX_ITEM.ORIGINALID, out originalID);
			long enhance;
			item.GetData((int)ItemComponent.INDEX_ITEM.S_ENHANCE, out enhance);

			// A remodeled item gets a colored prefix written in NGUI color markup ahead of its
			// name.
			bool remodled = IsRemodeled(item);
			if (remodled)
			{
				label += "[C10000](改)[-]";
			}

			label += CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", originalID);

			// Enhancement is appended only when positive. For example, an enhance of 3 gives "Name
			// +3".
			if (enhance > 0)
			{
				label = label + " +" + enhance.ToString();
			}
		}
		return label;
	}
	string Onxxx_g17_1_2_4_0_1_0_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			long originalID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
			label = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", originalID);
		}

		return label;
	}
	string Onxxx_g17_1_2_4_0_1_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{


		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			long originalID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
			long grade = CSVDataParser.Instance.GetIntData("Item", "ITEM_GRADE", originalID);
			// The grade number is joined to a localized suffix. For example, grade 4 becomes "4"
			// followed by that suffix.
			label = grade + CSUtils.GetLocalString("CSG17_1__2");
		}
		return label;
	}
	string Onxxx_g17_1_2_4_0_1_0_5_Seller(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns empty text with None and fills the label later. The seller name may not be
		// loaded yet, so GetPlayerName sets it when it arrives.
		resultType = ScriptNameType.None;
		string label = string.Empty;
		if (keyValue > 0)
		{
			Trade item = TradeManager.Instance.FindTrade(keyValue);
			long sellAID;
			item.GetData((int)Trade.INDEX.SELL_ID, out sellAID);

			long myAID = CSPlayer.Instance.GetMyAID();
			UILabel comp = cgo.GetComponent<UILabel>();
			// The player's own listings show the seller in green and all others in white, so
			// reused rows are always recolored.
			if (myAID == sellAID)
			{
				comp.color = Color.green;
			}
			else
			{
				comp.color = Color.white;
			}
			object[] param = { comp, sellAID };			
			// The coroutine is started by name with one object array, which carries the label and
			// the seller id to GetPlayerName.
			StartCoroutine("GetPlayerName", param);
		}
		return label;
	}
	string Onxxx_g17_1_2_4_0_1_0_6_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			Trade item = TradeManager.Instance.FindTrade(keyValue);
			long price = item.GetVarValue((int)Trade.INDEX.SELL_PRICE);
			// The raw sell price is formatted by the shared currency helper.
			label = CSUtils.Instance.GetString_Currency(price);
		}
		return label;
	}
	string Onxxx_g17_1_2_4_0_1_0_9_RarityBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			ItemComponent item = TradeManager.Instance.FindTradeItem(keyValue);
			// The background sprite is chosen from the item's TID rather than its original id.
			label = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(item.GetItemTID());
		}
		return label;
	}
	string Onxxx_g17_1_2_4_1_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			long originalID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
			label = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", originalID);
		}
		return label;
	}
	string Onxxx_g17_1_2_4_1_1_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			// Same as the buy-list name, but without the remodel prefix.
			ItemComponent item = TradeManager.Instance.FindTradeItem(keyValue);
			long originalID;
			item.GetData((int)ItemComponent.INDEX_ITEM.ORIGINALID, out originalID);
			long enhance;
			item.GetData((int)ItemComponent.INDEX_ITEM.S_ENHANCE, out enhance);
			label = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", originalID);
			if (enhance > 0)
			{
				label = label + " +" + enhance.ToString();
			}
		}
		return label;
	}
	string Onxxx_g17_1_2_4_1_1_0_3_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			long originalID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
			label = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", originalID);
		}
		return label;
	}
	string Onxxx_g17_1_2_4_1_1_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			long originalID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
			long grade = CSVDataParser.Instance.GetIntData("Item", "ITEM_GRADE", originalID);
			label = grade + CSUtils.GetLocalString("CSG17_1__3");
		}
		return label;
	}
	string Onxxx_g17_1_2_4_1_1_0_5_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			long originalID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
			// The type text comes from the Item table's ITEM_STR_TYPE column.
			label = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_TYPE", originalID);
		}
		return label;
	}
	string Onxxx_g17_1_2_4_1_1_0_6_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			Trade item = TradeManager.Instance.FindTrade(keyValue);
			long state;
			item.GetData((int)Trade.INDEX.STATE, out state);
			// State 0 and the DELETED, CANCELED and EXPIRED states show fixed texts. Only SELL
			// works out a remaining time.
			if (state == 0)
			{
				label = CSUtils.GetLocalString("CSG17_1__4");
			}
			else if (state == (int)Trade.TRADE_STATE.DELETED)
			{
				// 협의 (account delete 시) 2016-05-30 (8025로 이동
				// 판매취소
				label = LanvoTra.StringManager.Instance.GetString_KR(3900552);
			}
			else if (state == (int)Trade.TRADE_STATE.CANCELED)
			{
				// 판매취소
				label = LanvoTra.StringManager.Instance.GetString_KR(3900553);
			}
			else if (state == (int)Trade.TRADE_STATE.EXPIRED)
			{
				// 판매 종료 3900201
				label = LanvoTra.StringManager.Instance.GetString_KR(3900201);
			}
			else if (state == (int)Trade.TRADE_STATE.SELL)
			{
				long expiredTime;
				item.GetData((int)Trade.INDEX.EXPIRED_TIME, out expiredTime);
				// The remaining time is measured against the synced clock from CSTimeManager, not
				// the device clock.
				DateTime currentTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
				DateTime expiredDateTime = CSUtils.GetConvertedDateTimeFromLong(expiredTime);
				TimeSpan? remain = expiredDateTime.Subtract(currentTime);
				if (remain != null)
				{
					// Trace: 30 hours left shows Days = 1 with the day suffix, 45 minutes shows
					// "45" with the minute suffix, and a zero or past time shows the same text as
					// the canceled state.
					if (remain.Value.TotalHours > 24)
					{
						// 1.2 일
						label = remain.Value.Days.ToString() + CSUtils.GetLocalString("CSG17_1__5");
					}
					else if (remain.Value.TotalHours < 1)
					{
						if(remain.Value.TotalSeconds <= 0)
						{
							label = LanvoTra.StringManager.Instance.GetString_KR(3900553);
						}
						else
						{
							label = remain.Value.Minutes.ToString() + CSUtils.GetLocalString("CSG17_1__6");
						}						
					}
					else
					{
						//3 : 58
						label = remain.Value.Hours.ToString() + ":" + remain.Value.Minutes.ToString();
					}
				}
			}
		}

		return label;
	}
	string Onxxx_g17_1_2_4_1_1_0_7_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			Trade item = TradeManager.Instance.FindTrade(keyValue);
			long price = item.GetVarValue((int)Trade.INDEX.SELL_PRICE);
			label = CSUtils.Instance.GetString_Currency(price);
		}
		return label;
	}
	string Onxxx_g17_1_2_4_1_1_0_8_State(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			Trade item = TradeManager.Instance.FindTrade(keyValue);
			long state;
			item.GetData((int)Trade.INDEX.STATE, out state);
			// Only states 1, 0, DELETED and CANCELED get a text. Any other state, such as EXPIRED,
			// leaves the label empty.
			if (state == 1) // 판매 중
			{
				label = CSUtils.GetLocalString("CSG17_1__7");
			}
			else if (state == (int)Trade.TRADE_STATE.DELETED)
			{
				label = CSUtils.GetLocalString("CSG48_5__5");
			}
			else if (state == (int)Trade.TRADE_STATE.CANCELED)
			{
				label = CSUtils.GetLocalString("CSG17_1__21");
			}
			else if (state == 0) // 판매완료
			{
				label = CSUtils.GetLocalString("CSG17_1__8");
			}
		}
		return label;
	}
	string Onxxx_g17_1_2_4_0_2_5_PageLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Shows the buy-tab position. For example, page 2 of 5 reads "2/5".
		string label = mCurrPage.ToString() + "/" + mTotalPage.ToString();
		return label;
	}
	string Onxxx_g17_1_2_4_1_2_4_PageLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Same format for the sell tab, from the registered-list page fields.
		string label = mRegistCurrPage.ToString() + "/" + mRegistTotalPage.ToString();
		return label;
	}
	string Onxxx_g17_1_2_2_1_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		// Capacity is the default plus 2 per bought slot. With 3 slots bought, it is
		// CONST_TRADESLOT_DEFAULT + 6.
		long maxItem = GlobalVar.CONST_TRADESLOT_DEFAULT + (2 * CSPlayer.Instance.GetPlayerData(0, PlayerData.INDEX.TRADE_ADDSLOT));
		long currentItem = mRegistCount;

		label = currentItem + "/" + maxItem.ToString();
		return label;
	}

	/// <summary>
	/// Maps a category constant to its localized name. Any unmatched value gives an empty string.
	/// </summary>
	string GetNameItemType(long type)
	{
		string name = string.Empty;
		if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_WEAPON)
		{
			name = CSUtils.GetLocalString("CSG17_1__9"); // 무기
		}
		else if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_COSTUME)
		{
			name = CSUtils.GetLocalString("CSG17_1__10");
		}
		else if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_ACCESSORY)
		{
			name = CSUtils.GetLocalString("CSG17_1__11");
		}
		else if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_PIECES)
		{
			name = CSUtils.GetLocalString("CSG17_1__12");
		}
		else if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_MATERIAL)
		{
			name = CSUtils.GetLocalString("CSG17_1__13");
		}
		else if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_POTION)
		{
			name = CSUtils.GetLocalString("CSG17_1__14");
		}
		else if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_GOLD)
		{
			name = CSUtils.GetLocalString("CSG17_1__15"); // 골드
		}
		else if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_ETC)
		{
			name = CSUtils.GetLocalString("CSG17_1__16");
		}
		else if (type == (int)ItemType.GLOBAL_SIMPLE_TYPE_ALL)
		{
			name = CSUtils.GetLocalString("CSG17_1__17"); // 전체
		}
		return name;
	}

	public void RequestList()
	{
		// Every filter is read from the fields at call time, so callers must update the page,
		// sort, search and filter fields before calling this. The two zeros are passed as fixed
		// values.
		TradeManager.Instance.SendRequestItemList(mCurrentSearchList, mCurrentSearchCount, 0, 0,
			mMinRarity, mMinGrade, mSelectedItemType, mCurrPage, mSortColumn);
	}

	/// <summary>
	/// Re-requests whichever list the current tab shows, keeping its page.
	/// </summary>
	public void UpdateList()
	{
		if(mCurrTab == 1)
		{
			RequestList();
		}
		else if(mCurrTab == 2)
		{
			TradeManager.Instance.RequestTraadeMyList(mRegistCurrPage);
		}
	}

	IEnumerator GetPlayerName(object[] param)
	{
		UILabel label = (UILabel)param[0];
		long aid = (long)param[1];
		string strData = string.Empty;
		// Polls the name cache every 0.2 seconds until it returns a non-empty name. Even when the
		// first lookup succeeds, it waits once before setting the label.
		while (string.IsNullOrEmpty(strData))
		{
			strData = CSUsersInfo.Instance.GetPlayerName(aid);
			yield return new WaitForSeconds(0.2f);
		}
		label.text = strData;
		yield return null;
	}

	ItemRarityGlobalInfo GetItemRarityByIndex(int index)
	{
		// COMMON is both the value for index 0 and the fallback for any unmapped index.
		ItemRarityGlobalInfo rarity = ItemRarityGlobalInfo.COMMON;
		switch (index)
		{
			case 0:
				rarity = ItemRarityGlobalInfo.COMMON;
				break;
			case 1:
				rarity = ItemRarityGlobalInfo.RARE;
				break;
			case 2:
				rarity = ItemRarityGlobalInfo.EPIC;
				break;
			case 3:
				rarity = ItemRarityGlobalInfo.HEROIC;
				break;
			case 4:
				rarity = ItemRarityGlobalInfo.NONE;
				break;

			default:
				break;
		}
		return rarity;
	}

	/// <summary>
	/// An item counts as remodeled when its REMODEL_LOCK_COUNT is above 0.
	/// </summary>
	bool IsRemodeled(LanvoTra.PlayerData.ItemComponent item)
	{
		long nRemodelLockCnt = 0;
		item.GetData((int)ItemComponent.INDEX_ITEM.REMODEL_LOCK_COUNT, out nRemodelLockCnt);
	
		if (nRemodelLockCnt > 0)
		{
			return true;
		}
		return false;
	}

	List<long> GetSearchItemList(string keyword)
	{
		// 최소 2글자 이상
		if (keyword != null && keyword.Length > 1)
		{
			string[] str = keyword.Split(' ');
			if (str != null)
			{
				// 두단어 까지만 입력한다고 가정함
				if (str.Length > 1)
				{
					keyword = str[0];
				}

				// Only the first space-separated word is searched.
				return CSVDataSearch.Instance.SearchItemNameByItemList(keyword);
			}
		}

		return null;
	}

	private long AddTradeSlotGold(long slotCount)
	{
		// Cost doubles from 100: 0 gives 100, 1 gives 200, 2 gives 400 and 3 gives 800. Any count
		// outside 0 to 3 gives 0.
		if (slotCount >= 0 && slotCount <= 3)
		{
			switch ((int)slotCount)
			{
				case 0:
					return 100;
				case 1:
					return 200;
				case 2:
					return 400;
				case 3:
					return 800;
			}
		}

		return 0;
	}

	public void UpdateSortState(long sort)
	{
		//전체 정렬 방식에 대한 스프라이트 가져오기
		UISprite priceArrow = GetUIGameObject("g17_1_2_4_0_0_4_1_Arrow").GetComponent<UISprite>();
		UISprite gradeArrow = GetUIGameObject("g17_1_2_4_0_0_3_1_Arrow").GetComponent<UISprite>();
		UISprite rarityArrow = GetUIGameObject("g17_1_2_4_0_0_2_1_Arrow").GetComponent<UISprite>();

		if (sort == 1)
		{

			priceArrow.enabled = true;
			gradeArrow.enabled = false;
			rarityArrow.enabled = false;

			priceArrow.flip = UIBasicSprite.Flip.Nothing;
			//Price Arrow
		}
		else if (sort == 2)
		{

			priceArrow.enabled = true;
			gradeArrow.enabled = false;
			rarityArrow.enabled = false;

			// The second code of each pair shows its arrow flipped vertically, marking the reverse
			// order.
			priceArrow.flip = UIBasicSprite.Flip.Vertically;
			//Price Arrow
		}
		else if (sort == 9)
		{
			priceArrow.enabled = false;
			gradeArrow.enabled = true;
			rarityArrow.enabled = false;
			gradeArrow.flip = UIBasicSprite.Flip.Nothing;
		}
		else if (sort == 10)
		{
			priceArrow.enabled = false;
			gradeArrow.enabled = true;
			rarityArrow.enabled = false;
			gradeArrow.flip = UIBasicSprite.Flip.Vertically;
		}
		else if (sort == 11)
		{
			priceArrow.enabled = false;
			gradeArrow.enabled = false;
			rarityArrow.enabled = true;
			rarityArrow.flip = UIBasicSprite.Flip.Nothing;
		}
		else if (sort == 12)
		{
			priceArrow.enabled = false;
			gradeArrow.enabled = false;
			rarityArrow.enabled = true;
			rarityArrow.flip = UIBasicSprite.Flip.Vertically;
		}
	}

	void UpdateBuyButtonState(long state)
	{
		Transform buyBtnTrans = GetUIGameObject("g17_1_2_4_0_2_2_BuyBtn");
		if (buyBtnTrans == null)
		{
			return;
		}
		UIButton buyBtn = buyBtnTrans.GetComponent<UIButton>();
		UILabel btnLabel = buyBtnTrans.GetComponentInChildren<UILabel>();
		// State 0 disables the button and relabels it. SELL enables it. Any other state leaves the
		// button as it was.
		if (state == 0)
		{
			// 예매종료
			buyBtn.isEnabled = false;
			btnLabel.text = CSUtils.GetLocalString("CSG17_1__18");
		}
		else if (state == (int)Trade.TRADE_STATE.SELL)
		{
			buyBtn.isEnabled = true;
			btnLabel.text = CSUtils.GetLocalString("CSG17_1__19");
		}
	}

	void CloseInfoUI()
	{
		// Closing by name is used everywhere a list or selection changes, so no detail popup stays
		// open for an item that may be gone.
		TSingleton<UIPrefabManager>.Instance.UIClose("g17_4");
	}

	public void ReceiveList()
	{
		if (mCurrTab == 1)
		{
			// Called after a list arrives. If the total shrank below the current page, the page is
			// clamped and requested again. For example, page 5 with a new total of 3 becomes page
			// 3 and triggers UpdateList.
			if (mCurrPage > mTotalPage)
			{
				mCurrPage = mTotalPage;
				UpdateList();
			}
		}
		else if (mCurrTab == 2)
		{
			if (mRegistCurrPage > mRegistTotalPage)
			{
				mRegistCurrPage = mRegistTotalPage;
				UpdateList();
			}
		}
	}
}
