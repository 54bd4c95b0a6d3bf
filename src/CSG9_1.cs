/*
 * Drives a slot-based shop screen. It registers binding callbacks and button handlers, builds a
 * ten-row grid, and each callback looks up the shop item for its row's slot to choose sprites,
 * labels, colours and button states. Slots with no item are shown as locked or unlockable by
 * comparing the slot with player data key 10128. Their price and currency come from the NikeShop
 * CSV row one past the slot. Button clicks store a CONFIRM_TYPE and raise a cost notice, and
 * OnUpdateConfirm later acts on that stored type. After the first message, a one-second repeating
 * timer refreshes the countdown label.
 */
using UnityEngine;
using System.Collections.Generic;
using DralaTec;
using LanvoTra;

public class CSG9_1 : UIManager2
{
	/// <summary>
	/// Records which action the last click asked to confirm, so OnUpdateConfirm knows whether to
	/// send a renewal packet, a random renewal packet or a slot unlock request.
	/// </summary>
	private enum CONFIRM_TYPE
	{
		NONE = 0,
		PRICE = 1,
		LIST = 2,
		SLOT = 3,
	}

	/// <summary>
	/// Set to zero in InitUIManager and to the selected slot minus four when OnOpenSlot sends an
	/// unlock request.
	/// </summary>
	public int OpenSlotCount { get; set; }

	private CONFIRM_TYPE m_ConfirmType;
	/// <summary>
	/// Slot number saved by OnClick_BuyBtn when the clicked slot has no item. OnOpenSlot reads it
	/// after confirmation and acts only when it is positive.
	/// </summary>
	private long m_SelectSlot;
	public REFRESH_TYPE RefreshType { get; set; }

	public enum REFRESH_TYPE
	{
		None = 0,
		Price = 1,
		List = 2
	}

	/// <summary>
	/// Cancels the repeating timer first, so OnTimerEvent cannot fire on a destroyed object. It
	/// then clears the player's refreshed flag and has the alarm manager recompute its alarms.
	/// </summary>
	protected override void OnDestroy()
	{
		base.Release();
		CancelInvoke("OnTimerEvent");
		CSPlayer.Instance.IsRefreshedNike = false;
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}

	/// <summary>
	/// Maps control names to the binding callbacks below, so the base manager can fill each control
	/// by name. A control whose name is not listed here gets no special binding. It also resets
	/// OpenSlotCount and RefreshType each time the UI initialises.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g9_1_2_0_1_Title", Onxxx_g9_1_2_0_1_Title);
		SpecialControlHandler.Add("g9_1_3_4_TimeName", Onxxx_g9_1_1_1_TimeName);
		SpecialControlHandler.Add("g9_1_3_5_TimeValue", Onxxx_g9_1_1_2_TimeValue);
		SpecialControlHandler.Add("g9_1_3_6_Desc", Onxxx_g9_1_3_6_Desc);
		SpecialControlHandler.Add("g9_1_3_7_Desc", Onxxx_g9_1_3_7_Desc);

		SpecialControlHandler.Add("g9_1_2_1_1_1_0_BG", Onxxx_g9_1_2_1_1_1_0_BG);
		SpecialControlHandler.Add("g9_1_2_1_1_1_1_Icon", Onxxx_g9_1_2_1_1_1_1_Icon);
		SpecialControlHandler.Add("g9_1_2_1_1_1_2_Discount", Onxxx_g9_1_2_1_1_1_2_Discount);
		SpecialControlHandler.Add("g9_1_2_1_1_2_Price", Onxxx_g9_1_2_1_1_2_Price);
		SpecialControlHandler.Add("g9_1_2_1_1_2_1_Icon", Onxxx_g9_1_2_1_1_2_1_Icon);
		SpecialControlHandler.Add("g9_1_2_1_1_2_2_Label", Onxxx_g9_1_2_1_1_2_2_Label);
		SpecialControlHandler.Add("g9_1_2_1_1_0_LockIcon", Onxxx_g9_1_2_1_1_0_LockIcon);
		SpecialControlHandler.Add("g9_1_2_1_1_3_Name", Onxxx_g9_1_2_1_1_3_Name);
		SpecialControlHandler.Add("g9_1_2_1_1_4_LVorVL", Onxxx_g9_1_2_1_1_4_LVorVL);
		SpecialControlHandler.Add("g9_1_2_1_1_6_Grade", Onxxx_g9_1_2_1_1_6_Grade);
		SpecialControlHandler.Add("g9_1_2_1_1_7_Mos", Onxxx_g9_1_2_1_1_7_Mos);
		SpecialControlHandler.Add("g9_1_2_1_1_8_Mask", Onxxx_g9_1_2_1_1_8_Mask);
		SpecialControlHandler.Add("g9_1_2_1_1_9_1_Icon", Onxxx_g9_1_2_1_1_9_1_Icon);
		SpecialControlHandler.Add("g9_1_2_1_1_10_Label", Onxxx_g9_1_2_1_1_10_Label);
		SpecialControlHandler.Add("g9_1_2_1_1_10_1_Label", Onxxx_g9_1_2_1_1_10_1_Label);
		SpecialControlHandler.Add("g9_1_2_1_1_11_Label", Onxxx_g9_1_2_1_1_11_Label);
		
		SpecialControlHandler.Add("g9_1_3_1_1_Label",Onxxx_g9_1_3_1_1_Label);
		SpecialControlHandler.Add("g9_1_3_1_2_Label",Onxxx_g9_1_3_1_2_Label);
		SpecialControlHandler.Add("g9_1_3_2_1_Label",Onxxx_g9_1_3_2_1_Label);
		SpecialControlHandler.Add("g9_1_3_2_2_Label",Onxxx_g9_1_3_2_2_Label);

		InitButtonHandler();

		OpenSlotCount = 0;
		RefreshType = REFRESH_TYPE.None;
	}

	/// <summary>
	/// Starts the countdown timer on the first message and no later than that. The IsInvoking check
	/// keeps repeated messages from stacking several one-second timers.
	/// </summary>
	public override void OnMsg2(string uiObjectName,UIMessage msgID,long VarKeyName,long VarKeyValue,string a_strPar)
	{
		base.OnMsg2(uiObjectName,msgID, VarKeyName, VarKeyValue,a_strPar);
		if (!IsInvoking("OnTimerEvent"))
			InvokeRepeating("OnTimerEvent", 1f, 1f);
	}

	/// <summary>
	/// Responds only when a grid toggle has been switched on, and uses the toggle's key name as the
	/// slot number. Material items and money open the g9_5 detail view, and other items open g9_3.
	/// Commander entries and empty slots open nothing here.
	/// </summary>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		if (a_GO != null)
		{
			UIToggle t = a_GO.GetComponent<UIToggle>();
			if (t != null && t.value == true)
			{
				long keyValue = a_GO.GetComponent<UIContents>().GetKeyname();

				LanvoTra.PlayerData.CSNikeShopItem shopItemInfo = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(keyValue);
				if (shopItemInfo != null)
				{
					LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
					switch (itemType)
					{
						case NikeShopItemType.NSIT_ITEM:
							{
								long ItemUID = shopItemInfo.GetProductID();

								// The item's type comes from the Item CSV, looked up by product
								// id, and decides which of the two views opens.
								LanvoTra.ItemType type =  (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", ItemUID);
								if(CSItemBasicInfo.Instance.IsMaterialType(type))
								{
									TSingleton<UIPrefabManager>.Instance.UIValOpen("g9_5",keyValue,ItemUID);
								}
								else
								{
									TSingleton<UIPrefabManager>.Instance.UIValOpen("g9_3",keyValue,ItemUID);
								}
							}
							break;
						case NikeShopItemType.NSIT_MONEY:
							{
								long MoneyType = shopItemInfo.GetProductID();

								TSingleton<UIPrefabManager>.Instance.UIValOpen("g9_5",keyValue,MoneyType);
							}
							break;
					}
				}
			}
		}		
	}

	/// <summary>
	/// Rebuilds only the item list grid: it clears the old rows and adds one row per slot from
	/// GetMaxSlotCount. Row i gets KeyValue i+1 and VarName i, so with ten slots the key values run
	/// from 1 to 10. ReMakeTable must run after every AddData call, or the new rows are not shown.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		if (a_GO.name == "g9_1_2_1_ItemList" && a_GridBuilder != null)
		{
			a_GridBuilder.ClearAndDestroy(this);

			long maxSlotCount = GetMaxSlotCount();

			for (int i = 0; i < maxSlotCount; i++)
			{
				SortingData2 data = new SortingData2();
				data.KeyValue = i + 1;
				data.VarName = i;
				a_GridBuilder.AddData(i, data);
			}
			a_GridBuilder.ReMakeTable(this, false);
		}
	}

	/// <summary>
	/// Each string names a handler method in this class, so renaming any handler below breaks its
	/// button. Three of the handlers take the clicked GameObject as their parameter.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g9_1_2_0_1_Close", "OnClick_g9_1_2_0_1_Close");
		EventButtonAdder_ParamGameObject("g9_1_3_1_Btn", "OnClick_g9_1_3_1_Btn");
		EventButtonAdder_ParamGameObject("g9_1_3_2_Btn", "OnClick_g9_1_3_2_Btn");
		EventButtonAdder_ParamGameObject("g9_1_2_1_1_2_Price", "OnClick_BuyBtn");
	}

	#region Button Handler
	/// <summary>
	/// Deletes this UI by its own GameObject name, and OnDestroy then stops the timer.
	/// </summary>
	private void OnClick_g9_1_2_0_1_Close()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(name);
	}

	/// <summary>
	/// The cost of 30 shown in the notice must match the constant in Onxxx_g9_1_3_1_1_Label, or the
	/// label and the notice show different prices. Nothing is sent here; the request goes out only
	/// when OnUpdateConfirm runs with PRICE stored.
	/// </summary>
	private void OnClick_g9_1_3_1_Btn(GameObject a_GO)
	{
		m_ConfirmType = CONFIRM_TYPE.PRICE;
		RefreshType = REFRESH_TYPE.Price;

		long DEF_NIKESHOP_ADD_PRICE = 30;

		TSingleton<CSNoticeWrapper>.Instance.OnMessage(name, 
		                                               a_GO.name, "SYS_CONSUM_GOLDMIX", 0L, DEF_NIKESHOP_ADD_PRICE);
	}

	/// <summary>
	/// Works like the handler above but stores LIST, and its cost of 50 must match
	/// Onxxx_g9_1_3_2_1_Label.
	/// </summary>
	private void OnClick_g9_1_3_2_Btn(GameObject a_GO)
	{
		m_ConfirmType = CONFIRM_TYPE.LIST;
		RefreshType = REFRESH_TYPE.List;

		long DEF_NIKESHOP_REFRESH_PRICE = 50;
		TSingleton<CSNoticeWrapper>.Instance.OnMessage(name,
		                                               a_GO.name, "SYS_CONSUM_GOLDMIX", 0L, DEF_NIKESHOP_REFRESH_PRICE);
	}

	/// <summary>
	/// A slot that holds an item goes straight to the purchase checks. An empty slot is treated as
	/// an unlock request and needs a confirmation notice in the slot's unlock currency.
	/// </summary>
	private void OnClick_BuyBtn(GameObject go)
	{
		UIContents content = go.GetComponent<UIContents>();
		long keyValue = content.GetKeyValue();

		// A control whose key value is zero or negative is ignored before any lookup is made.
		if (keyValue <= 0)
			return;

		long keyName = go.GetComponent<UIContents>().GetKeyname();

		LanvoTra.PlayerData.CSNikeShopItem item = CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(keyName);
		if (item != null)
		{
			OnSelectedShopProduct(keyName);
		}
		else
		{
			// Open Slot을 눌렀음을 의미.
			m_SelectSlot = keyName;

			// Slots past the value read from key 10128 cannot be unlocked yet. For example, if
			// that value is 5, clicking slot 7 returns here and does nothing.
			long currOpenSlot = CSPlayer.Instance.GetPlayerData(0L, 10128L);
			if (keyName > currOpenSlot)
				return; 

			// The NikeShop row used is one past the slot, so slot 5 reads its currency and price
			// from row 6. OnOpenSlot and the price and icon bindings use the same offset.
			long moneyType = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_MONEY_TYPE", keyName + 1);
			long openPrice = GetSlotOpenPrice(keyName + 1);

			// When the price is zero or negative, no notice appears and m_ConfirmType keeps its
			// earlier value.
			if (openPrice <= 0)
			{
				return;
			}

			// Only these four currencies raise a notice. Any other currency value sets no confirm
			// type and shows nothing.
			switch ((MoneyType)(int)moneyType)
			{
				case MoneyType.MT_SILVER_BOUND:
					m_ConfirmType = CONFIRM_TYPE.SLOT;
					TSingleton<CSNoticeWrapper>.Instance.OnMessage(name, go.name, "SYS_CONSUM_SILVER", 0L, openPrice);
					break;

				case MoneyType.MT_GOLD:
					m_ConfirmType = CONFIRM_TYPE.SLOT;
					TSingleton<CSNoticeWrapper>.Instance.OnMessage(name, go.name, "SYS_CONSUM_GOLD", 0L, openPrice);
					break;

				case MoneyType.MT_CHECK_SILVER_BOUND:
					m_ConfirmType = CONFIRM_TYPE.SLOT;
					TSingleton<CSNoticeWrapper>.Instance.OnMessage(name, go.name, "SYS_CONSUM_SILVERCHECK", 0L, openPrice);
					break;

				case MoneyType.MT_SILVER_GOLD:
					m_ConfirmType = CONFIRM_TYPE.SLOT;
					TSingleton<CSNoticeWrapper>.Instance.OnMessage(name, go.name, "SYS_CONSUM_GOLDMIX", 0L, openPrice);
					break;

			}
		}
	}

	/// <summary>
	/// Runs the step stored by the last click. PRICE and LIST each clear their notice flag, send an
	/// empty 64-byte packet and block input while the reply is awaited. SLOT hands over to
	/// OnOpenSlot, which runs its own money check.
	/// </summary>
	public void OnUpdateConfirm()
	{
		switch (m_ConfirmType)
		{
			case CONFIRM_TYPE.NONE:
				break;
			case CONFIRM_TYPE.PRICE:
				CSPlayer.Instance._IsNoticeState_g9_1__1 = false;
				byte[] PacketBuf1 = new byte[VarParser.PACKETSIZE_64];
				COutputBuffer OutputBuf1 = new COutputBuffer(PacketBuf1);

				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CMD_REQ_NIKESHOP_RENEWAL, OutputBuf1.Length(), PacketBuf1);
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
				break;
			case CONFIRM_TYPE.LIST:
				CSPlayer.Instance._IsNoticeState_g9_1__2 = false;
				byte[] PacketBuf2 = new byte[VarParser.PACKETSIZE_64];
				COutputBuffer OutputBuf2 = new COutputBuffer(PacketBuf2);

				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CMD_REQ_NIKESHOP_RENEWAL_RANDOM, OutputBuf2.Length(), PacketBuf2);
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
				break;
			case CONFIRM_TYPE.SLOT:
				OnOpenSlot();
				break;
		}
	}
	#endregion

	#region UI7
	#region g9_1 Special Binding
	/// <summary>
	/// The binding callbacks below share one signature: they return a string and set resultType to
	/// say whether it is a sprite name, a localised string or nothing to apply. In most of them
	/// KeyVar is the slot number.
	/// </summary>
	string Onxxx_g9_1_1_1_TimeName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_1__1");
	}

	/// <summary>
	/// Called again each second through OnTimerEvent. Returns null when the renewal time from key
	/// 10125 is not positive.
	/// </summary>
	string Onxxx_g9_1_1_2_TimeValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		long RenewalTime = CSPlayer.Instance.GetPlayerData(0L, 10125L);
		if (RenewalTime > 0)
		{
			double remainingTime = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(RenewalTime);
			// When under one second remains, it closes the detail views g9_2 to g9_5 and requests
			// a new shop list, so no view stays open on items that are about to be replaced.
			if (remainingTime < 1)
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete("g9_2");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g9_3");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g9_4");
				TSingleton<UIPrefabManager>.Instance.UIDelete("g9_5");
				CSGameConnector.Instance.RequestNikeShopList();
			}

			// Adding the seconds to a default DateTime and printing HH, mm and ss shows the
			// remaining time as a clock reading. For example, 3725 seconds becomes 01 : 02 : 05,
			// and a span of 24 hours or more wraps around.
			System.DateTime time= new System.DateTime();
			time = time.AddSeconds(remainingTime);
			return string.Format("{0:HH : mm : ss}", time);
		}
		return null;
	}

	string Onxxx_g9_1_3_6_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_1__2");
	}

	string Onxxx_g9_1_3_7_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_1__10");
	}

	string Onxxx_g9_1_2_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_1__3");
	}
	#endregion

	#region Item
	/// <summary>
	/// Picks the background frame for a slot. Items use their grade background from the item
	/// template id. Commanders, money and empty slots all use the box sprite, while a control whose
	/// key value is not positive gets an empty string.
	/// </summary>
	string Onxxx_g9_1_2_1_1_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.NSIT_CMD:
						str = "g3_box_5";
						break;
					case NikeShopItemType.NSIT_ITEM:
						{
							long ItemUID = shopItemInfo.GetProductID();
							str = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(ItemUID);
						}
						break;
					case NikeShopItemType.NSIT_MONEY:
						str = "g3_box_5";
						break;
				}
			}
			else
			{
				str = "g3_box_5";
			}
		}

		return str;
	}

	/// <summary>
	/// Picks the portrait, item icon or currency icon for a slot, depending on what the product id
	/// refers to. An empty slot gets no icon.
	/// </summary>
	string Onxxx_g9_1_2_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.NSIT_CMD:
						{
							long productID = shopItemInfo.GetProductID();
							str = CSVDataParser.Instance.GetStringData("Commander", "CMD_PORTRAIT_MR", productID);
						}
						break;
					case NikeShopItemType.NSIT_ITEM:
						{
							long ItemUID = shopItemInfo.GetProductID();
							str = CSVDataParser.Instance.GetStringData("Item", "ITEM_ICON", ItemUID);
						}
						break;
					case NikeShopItemType.NSIT_MONEY:
						{
							long productID = shopItemInfo.GetProductID();
							str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)(int)productID);
						}
						break;
				}
			}
		}

		return str;
	}

	string Onxxx_g9_1_2_1_1_1_2_Discount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				return shopItemInfo.GetImg_DisCount();
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns no text and sets only whether the buy button is enabled. It is disabled for slots
	/// past the value from key 10128, and for item slots whose GetBuyPossible returns 1. An empty
	/// slot at or below that value stays enabled, so it can be clicked to unlock.
	/// </summary>
	string Onxxx_g9_1_2_1_1_2_Price(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string str = string.Empty;
		if (keyValue > 0)
		{
			UIButton btn = cgo.GetComponent<UIButton>();
			if (btn)
			{
				btn.isEnabled = true;

				// The button is enabled first, so a reused row that was disabled before is turned
				// back on when it no longer meets either condition.
				long currOpenSlot = CSPlayer.Instance.GetPlayerData(0L, 10128L);
				if (currOpenSlot < KeyVar)
				{
					btn.isEnabled = false;
				}
				else
				{
					LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
						CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
	
					if (shopItemInfo != null)
					{
						long limit = shopItemInfo.GetBuyPossible();
						if (limit == 1)
						{
							btn.isEnabled = false;
						}
					}
				}
			}
		}

		return str;
	}

	/// <summary>
	/// An item slot shows the icon of its payment currency. An empty slot shows a currency icon
	/// only when its number equals the value from key 10128, taking the currency from the NikeShop
	/// row one past the slot. Other empty slots show none.
	/// </summary>
	string Onxxx_g9_1_2_1_1_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				LanvoTra.MoneyType moneyType = shopItemInfo.GetProductPayMentType();
				str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(moneyType);
			}
			else 
			{
				long currOpenSlot= CSPlayer.Instance.GetPlayerData(0L, 10128L);
				if (currOpenSlot == KeyVar)
				{
					long moneyType = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_MONEY_TYPE", KeyVar + 1);
					str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)(int)moneyType);
				}
			}
		}

		return str;
	}

	/// <summary>
	/// Shows the item's price, or the unlock price for the slot equal to the value from key 10128,
	/// and turns the label red when the player has less of that currency than the price. For
	/// example, a price of 100 with 80 on hand shows red, and with 100 on hand shows white.
	/// </summary>
	string Onxxx_g9_1_2_1_1_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				long productPrice = shopItemInfo.GetProductPrice();
				UILabel lb = cgo.GetComponent<UILabel>();
				if (lb != null)
				{
					LanvoTra.MoneyType moneyType = shopItemInfo.GetProductPayMentType();
					long money = CSPlayer.Instance.GetMoneyByType(moneyType);
					if (money < productPrice)
					{
						lb.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
					}
					else
					{
						lb.color = Color.white;
					}
				}
				str = CSUtils.Instance.GetString_Currency(productPrice);
			}
			else
			{
				long currOpenSlot = CSPlayer.Instance.GetPlayerData(0L, 10128L);
				if (currOpenSlot == KeyVar)
				{
					long moneyType = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_MONEY_TYPE", KeyVar + 1);
					long price = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_PRICE", KeyVar + 1);
					UILabel lb = cgo.GetComponent<UILabel>();
					if (lb != null)
					{
						long money = CSPlayer.Instance.GetMoneyByType((MoneyType)(int)moneyType);
						if (money < price)
						{
							lb.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
						}
						else
						{
							lb.color = Color.white;
						}
					}
					str = CSUtils.Instance.GetString_Currency(price);
				}

			}
		}

		return str;
	}

	/// <summary>
	/// Hides the control when the slot has an item and shows it when the slot is empty. It returns
	/// no text.
	/// </summary>
	string Onxxx_g9_1_2_1_1_0_LockBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
			}
		}

		return string.Empty;
	}
	/// <summary>
	/// Empty slots show sprite Peddling_1011 when the slot equals the value from key 10128 and
	/// Peddling_1012 otherwise, and slots holding an item hide the icon entirely.
	/// </summary>
	string Onxxx_g9_1_2_1_1_0_LockIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
				long currOpenSlot = CSPlayer.Instance.GetPlayerData(0L, 10128L);
				if (currOpenSlot == KeyVar)
				{
					if (CSUtils.IsDebug() == true)
		                Debug.Log("Unlockable");
					str = ("Peddling_1011");
				}
				else
				{
					if (CSUtils.IsDebug() == true)
		                Debug.Log("Locked");
					str = ("Peddling_1012");
				}
			}
		}

		return str;
	}

	/// <summary>
	/// Resolves the display name from the commander table, the item table or the currency name,
	/// depending on what kind of product the slot holds.
	/// </summary>
	string Onxxx_g9_1_2_1_1_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.NSIT_CMD:
						{
							long productID = shopItemInfo.GetProductID();
							str = CSCMDBasicInfo.Instance.GetCMDName_BYTID(productID);
						}
						break;
					case NikeShopItemType.NSIT_ITEM:
						{
							long ItemUID = shopItemInfo.GetProductID();
							str = CSItemBasicInfo.Instance.GetItemName_TID(ItemUID);
						}
						break;
					case NikeShopItemType.NSIT_MONEY:
						str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName((MoneyType)(int)shopItemInfo.GetProductID());
						break;
				}
			}
		}

		return str;
	}

	/// <summary>
	/// Commanders always show level 1, because the level is fixed here rather than read from data.
	/// Other kinds show nothing.
	/// </summary>
	string Onxxx_g9_1_2_1_1_4_LVorVL(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.NSIT_CMD:
						{
							long level = 1;
							str = "Lv " + level;
						}
						break;
					default:
						str = string.Empty;
						break;
				}
			}
		}

		return str;
	}

	/// <summary>
	/// Grade sprites are rebuilt only for commanders and items with a grade above zero, and money
	/// entries keep grade 0. Old sprites are removed first so a reused row does not gain
	/// duplicates, and repositionNow lays out the grid again after the cell width of 12 is set.
	/// </summary>
	string Onxxx_g9_1_2_1_1_6_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			
			if (shopItemInfo != null)
			{
				LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
				long grade = 0;
                long Awaken = 0;
				switch (itemType)
				{
					case NikeShopItemType.NSIT_CMD:
						{
							long productID = shopItemInfo.GetProductID();
							grade = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(productID);
							Awaken = CSCMDBasicInfo.Instance.GetCMDCurrAwakenTID(productID);
						}
						break;
					case NikeShopItemType.NSIT_ITEM:
						{
							long productID = shopItemInfo.GetProductID();
							grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(productID);
							Awaken = CSItemBasicInfo.Instance.GetItemAwakening_TID(productID);
						}
						break;
				}

				UIGrid grid = cgo.GetComponent<UIGrid>();
				if (grid != null && grade > 0)
				{
					TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(cgo.transform);
					grid.cellWidth = 12;
					TSingleton<CSUtilManager>.Instance.SetGradeSprite(cgo.transform, grade, grade, Awaken, new Vector2(18f, 18f), 9);
                    grid.repositionNow = true;
				}
			}
		}

		return string.Empty;
	}


	/// <summary>
	/// Only commanders get a sprite. The commander table gives an id, and that id's MOS_ICON entry
	/// in the Mos CSV is the sprite returned.
	/// </summary>
	string Onxxx_g9_1_2_1_1_7_Mos(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);

			if (shopItemInfo != null)
			{
				LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.NSIT_CMD:
						{
							long productID = shopItemInfo.GetProductID();
							long mos = CSVDataParser.Instance.GetIntData("Commander", "CMD_CUR_TMOS", productID);
							str = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mos);
						}
						break;
					default:
						str = string.Empty;
						break;
				}
			}
		}

		return str;
	}

	/// <summary>
	/// For item slots the first child is shown when GetBuyPossible is nonzero and hidden when it is
	/// zero. Empty slots hide the whole control. GetChild(0) expects the control to have at least
	/// one child.
	/// </summary>
	string Onxxx_g9_1_2_1_1_8_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
	
			if (shopItemInfo != null)
			{
				Transform tr = cgo.transform.GetChild(0);
				if (tr != null)
				{
					GameObject callbackGo = tr.gameObject;
					if (callbackGo != null)
					{
						long purchasedNum = shopItemInfo.GetBuyPossible();
						if (purchasedNum == 0)
						{
							callbackGo.SetActive(false);
						}
						else
						{
							callbackGo.SetActive(true);
						}
					}
				}
			}
			else
			{
				long currOpenSlot = CSPlayer.Instance.GetPlayerData(0L, 10128L);
				cgo.SetActive(false);
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Writes straight into the child label and returns no text. The label gets the CSG9_1__4
	/// string only when GetBuyPossible returns 1.
	/// </summary>
	string Onxxx_g9_1_2_1_1_9_Select(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (keyValue > 0)
		{
			UILabel Label = cgo.GetComponentInChildren<UILabel>();
			if(Label != null)
			{
				LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
				if(shopItemInfo != null)
					{
						long limit = shopItemInfo.GetBuyPossible();
						if(limit == 1)
						{
							Label.text = CSUtils.GetLocalString("CSG9_1__4");
						}
						else
						{
							Label.text = string.Empty;
						}
					}
				else
					{
						Label.text = string.Empty;
					}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns the CSG9_1__5 string for item slots whose GetBuyPossible returns 1, and an empty
	/// string otherwise.
	/// </summary>
	string Onxxx_g9_1_2_1_1_9_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			
			if (shopItemInfo != null)
			{
				long limit = shopItemInfo.GetBuyPossible();
				if (limit == 1)
				{
					str = CSUtils.GetLocalString("CSG9_1__5");
				}
			}
		}
		return str;
	}

	/// <summary>
	/// Returns the LOCALIZE_UI_1003 sprite name under the same condition as the label above.
	/// </summary>
	string Onxxx_g9_1_2_1_1_9_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			
			if (shopItemInfo != null)
			{
				long limit = shopItemInfo.GetBuyPossible();
				if (limit == 1)
				{
					str = "LOCALIZE_UI_1003";
				}
			}
		}

		return str;
	}

	/// <summary>
	/// Shows a quantity only for money and material items, formatted as currency. Commanders and
	/// other items leave the amount at 0, and a zero amount gives an empty string.
	/// </summary>
	string Onxxx_g9_1_2_1_1_10_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		long amount = 0;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			
			if (shopItemInfo != null)
			{
				LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.NSIT_CMD:					{
						}
						break;
					case NikeShopItemType.NSIT_ITEM:
						{
							long ItemUID = shopItemInfo.GetProductID();
							LanvoTra.ItemType type =  (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", ItemUID);
							if(CSItemBasicInfo.Instance.IsMaterialType(type))
							{
								amount = shopItemInfo.GetProductAmount();
							}
						}
						break;
					case NikeShopItemType.NSIT_MONEY:
						amount = shopItemInfo.GetProductAmount();
						break;
				}
			}
		}

		if (amount > 0)
		{
			return CSUtils.Instance.GetString_Currency(amount);
		}
		return string.Empty;
	}

	/// <summary>
	/// str starts empty and every branch either leaves it so or sets it to empty again, so this
	/// binding returns an empty string for every slot.
	/// </summary>
	string Onxxx_g9_1_2_1_1_10_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string str = string.Empty;
		if (keyValue > 0)
		{
			LanvoTra.PlayerData.CSNikeShopItem shopItemInfo =
				CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(KeyVar);
			
			if (shopItemInfo != null)
			{
				LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
				switch (itemType)
				{
					case NikeShopItemType.NSIT_CMD:					{
					}
					break;
					case NikeShopItemType.NSIT_ITEM:
					{
						long ItemUID = shopItemInfo.GetProductID();
						LanvoTra.ItemType type =  (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", ItemUID);
						if(CSItemBasicInfo.Instance.IsMaterialType(type))
						{
							str = string.Empty;
						}
					}
					break;
					case NikeShopItemType.NSIT_MONEY:
						str = string.Empty ;
						break;
				}
			}
		}

		return str;
	}

	/// <summary>
	/// Hints apply only to slots at or past the value from key 10128. The slot equal to it gets
	/// CSG9_1__6, higher slots get CSG9_1__7, and lower slots get no text.
	/// </summary>
	string Onxxx_g9_1_2_1_1_11_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			long currOpenSlot = CSPlayer.Instance.GetPlayerData(0L, 10128L);
			if (currOpenSlot == KeyVar)
			{
				// "다음 슬롯 개방"
				str = CSUtils.GetLocalString("CSG9_1__6");
			}
			else if (currOpenSlot < KeyVar)
			{
				// "이전 슬롯을 개방하면 개방가능"
				str = CSUtils.GetLocalString("CSG9_1__7");
			}
		}
	
		return str;
	}

	/// <summary>
	/// The colour turns red when the player's MT_SILVER_GOLD balance is below 30, the same figure
	/// the click handler puts in its notice.
	/// </summary>
	string Onxxx_g9_1_3_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long DEF_NIKESHOP_ADD_PRICE = 30;
		long money = CSPlayer.Instance.GetMoneyByType(MoneyType.MT_SILVER_GOLD);

		UILabel lb = cgo.GetComponent<UILabel>();
		if (lb != null)
		{
			if (money < DEF_NIKESHOP_ADD_PRICE)
			{
				lb.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
			}
			else
			{
				lb.color = Color.white;
			}
		}

		return CSUtils.Instance.GetString_Currency(DEF_NIKESHOP_ADD_PRICE);
	}

	string Onxxx_g9_1_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_1__8");
	}

	/// <summary>
	/// Same check as the binding above, against the random refresh cost of 50.
	/// </summary>
	string Onxxx_g9_1_3_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long DEF_NIKESHOP_REFRESH_PRICE = 50;
		long money = CSPlayer.Instance.GetMoneyByType(MoneyType.MT_SILVER_GOLD);

		UILabel lb = cgo.GetComponent<UILabel>();
		if (lb != null)
		{
			if (money < DEF_NIKESHOP_REFRESH_PRICE)
			{
				lb.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
			}
			else
			{
				lb.color = Color.white;
			}
		}
		
		return CSUtils.Instance.GetString_Currency(DEF_NIKESHOP_REFRESH_PRICE);
	}
	
	string Onxxx_g9_1_3_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType,List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG9_1__9");
	}


	#endregion
	#endregion

	/// <summary>
	/// UI 구매 처리 관련
	/// </summary>
	private void OnSelectedShopProduct(long a_slotNumber)
	{
		// Checks capacity before sending a buy request. A commander or non-material item is
		// refused with a message when the player's count has reached the fixed maximum, and the
		// player is offered an expansion when the count has reached the opened capacity. Material
		// items and money skip these checks.
		LanvoTra.PlayerData.CSNikeShopItem shopItemInfo = 
			CSPlayer.Instance.GetPlayerNation().GetNikeShopItem(a_slotNumber);
		
		if (shopItemInfo != null)
		{	
			bool canSend=false;
			if (CSUtils.IsDebug() == true)
				Debug.Log(a_slotNumber + " Slot Touch");
			
			LanvoTra.NikeShopItemType itemType = shopItemInfo.GetItemType();
			switch (itemType)
			{
				case NikeShopItemType.NSIT_CMD:
				 	{
						long totalCount = CSPlayer.Instance.GetPlayerNation().GetCommanderIDList().Count;
						long openCount = CSPlayer.Instance.GetPlayerInfo( 0L ).GetPlayerData( 0L, 10006L );
						long maxCount = CSReadOnly.DEF_CMD_SLOT_COUNT_MAX;
						// The maximum is tested first, so a full roster gets the no-more message
						// rather than the expansion offer. For example, 20 commanders with 20
						// slots opened and a higher maximum leads to the expansion prompt, which
						// carries the expand price and unit.
						if (totalCount >= maxCount)
						{
							MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_MAX"); // 지휘관을 더이상 가질 수 없습니다.
						}
						else if (totalCount >= openCount)
						{
							long priceMax = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
							long priceUnit = CSReadOnly.DEF_CMD_SLOT_EXPAND_UNIT;
							List<long> dataList = new List<long>();
							dataList.Add(priceMax);
							dataList.Add(priceUnit);

							MsgSystem2.Instance.OnMessage("SYS_CMD_SLOT_EXTEND", 0L, 0L, null, dataList); // 그러나 확장하면 더가질수 있다.
						}
						else
						{
							canSend=true;
						}
					}
					break;
				case NikeShopItemType.NSIT_ITEM:
					{
						long ItemUID = shopItemInfo.GetProductID();

						LanvoTra.ItemType type =  (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", ItemUID);
						if(CSItemBasicInfo.Instance.IsMaterialType(type))
						{
							canSend=true;
						}
						else
						{
							// Only equipment items count toward this limit, and the opened
							// capacity comes from player data key 10005 instead of 10006.
							long totalCount = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetListEquipItemUID().Count;
							long openCount = CSPlayer.Instance.GetPlayerInfo( 0L ).GetPlayerData( 0L, 10005L );
							long maxCount = CSReadOnly.DEF_ITEM_SLOT_COUNT_MAX;
							if (totalCount >= maxCount)
							{
								MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_MAX"); // 아이템을 더이상 가질 수 없습니다.
							}
							else if (totalCount >= openCount)
							{
								long priceMax = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
								long priceUnit = CSReadOnly.DEF_ITEM_SLOT_EXPAND_UNIT;
								List<long> dataList = new List<long>();
								dataList.Add(priceMax);
								dataList.Add(priceUnit);
								MsgSystem2.Instance.OnMessage("SYS_ITEM_SLOT_EXTEND", 0L, 0L, null, dataList); // 그러나 확장하면 더가질수 있다.
							}
							else
							{
								canSend=true;
							}
						}
					}
					break;
				case NikeShopItemType.NSIT_MONEY:
					{
						canSend=true;
					}
					break;
			}


			// The slot number is written as a variable-length 64-bit value, and the packet is sent
			// with the written length. When no request is sent, input is unblocked so the screen
			// does not stay locked.
			if(canSend == true)
			{
				byte[] PacketBuf = new byte[VarParser.PACKETSIZE_64];
				COutputBuffer OutputBuf = new COutputBuffer(PacketBuf);
				OutputBuf.WriteVariant64(a_slotNumber);
				
				CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CMD_REQ_NIKESHOP_BUY, OutputBuf.Length(), PacketBuf);
			}
			else
			{
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
		}
	}

	/// <summary>
	/// Callers pass the slot plus one, so this reads the NikeShop row one past the slot.
	/// </summary>
	long GetSlotOpenPrice(long a_SlotNumber)
	{
		return CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_PRICE", a_SlotNumber);
	}

	/// <summary>
	/// Asks the root UI to refresh only the countdown control of g9_1, which runs
	/// Onxxx_g9_1_1_2_TimeValue once a second.
	/// </summary>
	void OnTimerEvent()
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g9_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g9_1_3_5_TimeValue");
	}

	/// <summary>
	/// Reads the level from key 10030 and divides it by ten, but the count returned is always 10,
	/// so the grid always has ten rows.
	/// </summary>
	long GetMaxSlotCount()
	{
		long NikeShopLevel = CSPlayer.Instance.GetPlayerInfo( 0L ).GetPlayerData( 0L, 10030L );
		long defaultSlot = NikeShopLevel / 10 ;
		return 10;
	}

	/// <summary>
	/// Returns twice the key, so key 3 gives 6.
	/// </summary>
	long GetReqLevel(long key)
	{
		long result = (key * 2);
		return result;
	}

	/// <summary>
	/// Checks the money again when the unlock is confirmed, because the balance may have changed
	/// since the notice was shown. If the balance covers the price, it sends the unlock request for
	/// m_SelectSlot and blocks input. For example, slot 6 sets OpenSlotCount to 2. If the balance
	/// is short, it shows the shortage message for that currency and unblocks input.
	/// </summary>
	public void OnOpenSlot()
	{
		if (m_SelectSlot > 0)
		{
			long moneyType = CSVDataParser.Instance.GetCSVIntData("NikeShop", "NS_MONEY_TYPE", m_SelectSlot + 1);
			
			long playerMoney = CSPlayer.Instance.GetMoneyByType((MoneyType)(int)moneyType);
			long reqOpenPrice = GetSlotOpenPrice(m_SelectSlot + 1);

			if (playerMoney >= reqOpenPrice)
			{
				CSGameConnector.Instance.RequestNikeShopUnlock(m_SelectSlot);
				OpenSlotCount = (int)m_SelectSlot - 4;
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			}
			else
			{
				// 돈이 부족처리
				switch ((MoneyType)(int)moneyType)
				{
					case MoneyType.MT_SILVER_BOUND:
						MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER");
						break;
					case MoneyType.MT_CHECK_SILVER_BOUND:
						MsgSystem2.Instance.OnMessage("SYS_LACK_SILVERCHECK");
						break;
					case MoneyType.MT_GOLD:
						MsgSystem2.Instance.OnMessage("SYS_LACK_GOLD");
						break;
					case MoneyType.MT_SILVER_GOLD:
						MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX");
						break;
				}
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
			}
		}
	}

	/// <summary>
	/// Switches off whichever toggle is active in group 1, so no slot stays selected when the UI is
	/// reset.
	/// </summary>
	public void OnResetUI()
	{
		// 탭 초기화
		TSingleton<CSUtilManager>.Instance.ToggleOff(UIToggle.GetActiveToggle(1));
	}
}
