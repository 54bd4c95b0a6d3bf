/*
 * Drives a shop window with ten slots, where each slot holds an item bought with silver, is the
 * one slot that can be unlocked for a table-defined currency, or stays locked. Which case applies
 * comes from comparing the slot's zero-based index with the player-data value stored under key
 * 10127. InitUIManager maps control names to handlers that the UIManager2 base calls with a
 * one-based key value, and UpdateGridControls feeds the keys 1 to 10 into the slot grid. Refresh
 * and unlock clicks record the pending action in m_ConfirmType and then show a message;
 * OnUpdateConfirm later sends the matching request. A one-second repeating timer redraws the
 * countdown label, which requests a new list when the countdown reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSG34_1 : UIManager2
{
	/// <summary>
	/// The action waiting for confirmation. The click handlers set it before showing a cost
	/// message, and OnUpdateConfirm reads it and resets it to NONE.
	/// </summary>
	private CSG34_1.CONFIRM_TYPE m_ConfirmType;

	private enum CONFIRM_TYPE
	{
		NONE,
		LIST,
		SLOT
	}

	/// <summary>
	/// Stops the repeating countdown timer so OnTimerEvent no longer runs once the window is gone,
	/// then clears the player's IsRefreshedSpirit flag and asks the alarm manager to update its
	/// alarms.
	/// </summary>
	protected override void OnDestroy()
	{
		this.Release();
		base.CancelInvoke("OnTimerEvent");
		CSPlayer.Instance.IsRefreshedSpirit = false;
		TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
	}

	/// <summary>
	/// Each control name is bound to a handler that returns the control's text or image name. The
	/// base class passes the row's key value, which is 1 to 10 for grid rows, and handlers subtract
	/// one to get the slot index.
	/// </summary>
	protected override void InitUIManager()
	{
		base.SpecialControlHandler.Add("g34_1_1_1_0_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_1_0_Title));
		base.SpecialControlHandler.Add("g34_1_1_2_0_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_1_Icon));
		base.SpecialControlHandler.Add("g34_1_1_2_0_2_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_2_Name));
		base.SpecialControlHandler.Add("g34_1_1_2_0_3_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_3_Grade));
		base.SpecialControlHandler.Add("g34_1_1_2_0_5_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_5_Rarity));
		base.SpecialControlHandler.Add("g34_1_1_2_0_6_Lock", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_6_Lock));
		base.SpecialControlHandler.Add("g34_1_1_2_0_7_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_7_2_Icon));
		base.SpecialControlHandler.Add("g34_1_1_2_0_8_Amount", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_8_Amount));
		base.SpecialControlHandler.Add("g34_1_1_2_0_4_BuyBtn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_4_BuyBtn));
		base.SpecialControlHandler.Add("g34_1_1_2_0_4_0_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_4_0_Icon));
		base.SpecialControlHandler.Add("g34_1_1_2_0_4_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_1_2_0_4_1_Label));
		base.SpecialControlHandler.Add("g34_1_2_0_RefreshBtn", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_2_0_RefreshBtn));
		base.SpecialControlHandler.Add("g34_1_2_0_0_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_2_0_0_Label));
		base.SpecialControlHandler.Add("g34_1_2_0_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_2_0_1_Label));
		base.SpecialControlHandler.Add("g34_1_2_1_TimeName", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_2_1_TimeName));
		base.SpecialControlHandler.Add("g34_1_2_2_TimeValue", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_2_2_TimeValue));
		base.SpecialControlHandler.Add("g34_1_2_3_Desc", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g34_1_2_3_Desc));
		this.InitButtonHandler();
		// The IsInvoking guard makes sure only one repeating timer exists, so OnTimerEvent cannot
		// run twice per second if InitUIManager is called again.
		if (!base.IsInvoking("OnTimerEvent"))
		{
			base.InvokeRepeating("OnTimerEvent", 1f, 1f);
		}
	}

	/// <summary>
	/// Fills only the item-list grid. It adds one row per slot with the keys 1 through
	/// GetMaxSlotCount(), so row i gets key i + 1, and then builds the table.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if (a_GO.name == "g34_1_1_2_ItemList" && a_GridBuilder != null)
		{
			// Rows are added on top of existing data rather than deleting it first, and
			// AddMakeTable then creates the row objects.
			a_GridBuilder.InitDataWithoutDelete(this);
			long maxSlotCount = this.GetMaxSlotCount();
			for (int i = 0; i < maxSlotCount; i++)
			{
				LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
				sortingData.KeyValue = (long)(i + 1);
				a_GridBuilder.AddData(i, sortingData);
			}
			a_GridBuilder.AddMakeTable(this, false);
		}
	}

	protected void InitButtonHandler()
	{
		base.EventButtonAdder("g34_1_1_1_1_Close", "OnClick_CloseBtn");
		base.EventButtonAdder_ParamGameObject("g34_1_1_2_0_4_BuyBtn", "OnClick_BuyBtn");
		base.EventButtonAdder_ParamGameObject("g34_1_2_0_RefreshBtn", "OnClick_RefreshBtn");
		base.EventButtonAdder_ParamGameObject("g34_1_1_2_0_1_Icon", "OnClick_CmdIconBtn");
	}

	/// <summary>
	/// Closes the window by deleting its prefab instance by name, which leads to OnDestroy.
	/// </summary>
	private void OnClick_CloseBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
	}

	/// <summary>
	/// Costs a fixed 100, checked against GetMyGold. With enough, it marks LIST and shows the cost
	/// message, and the refresh itself waits for OnUpdateConfirm. Without enough, it only shows the
	/// lack message.
	/// </summary>
	private void OnClick_RefreshBtn(GameObject a_GO)
	{
		long myGold = CSPlayer.Instance.GetMyGold();
		long refreshCost = 100L;
		if (myGold >= refreshCost)
		{
			this.m_ConfirmType = CSG34_1.CONFIRM_TYPE.LIST;
			TSingleton<CSNoticeWrapper>.Instance.OnMessage(base.gameObject.name, a_GO.name, "SYS_CONSUM_GOLDMIX", 0L, refreshCost, null, null, null);
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0L, 0L, null, null, null);
		}
	}

	/// <summary>
	/// Handles three cases, based on how the slot index compares with the value under key 10127.
	/// When they are equal the slot can be unlocked and needs confirmation. When the slot index is
	/// lower the item is bought at once with silver. When it is higher the click does nothing.
	/// </summary>
	private void OnClick_BuyBtn(GameObject go)
	{
		UIContents contents = go.GetComponent<UIContents>();
		long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
		// Row keys are one-based, so key 3 becomes slot index 2.
		long slotIndex = contents.GetKeyValue() - 1L;
		long purchaseMoneyType = this.GetPurchaseMoneyType(slotIndex);
		long reqMoney = this.GetReqMoney(slotIndex);
		bool isEnoughMoney = this.IsEnoughMoneyPurchase(slotIndex);
		if (nextUnlockSlot == slotIndex)
		{
			if (isEnoughMoney)
			{
				this.m_ConfirmType = CSG34_1.CONFIRM_TYPE.SLOT;
				MsgSystem2.Instance.OnMessage("SYS_CONSUM_GOLDMIX", 0L, reqMoney, null, null, null);
			}
			else if (purchaseMoneyType == 120L)
			{
				MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0L, 0L, null, null, null);
			}
		}
		else if (nextUnlockSlot > slotIndex)
		{
			long mySilver = CSPlayer.Instance.GetMySilver();
			long itemPrice = 0L;
			// A missing item leaves the price at 0, so any silver balance passes the check and the
			// buy request is still sent.
			LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(slotIndex);
			if (spiritShopItem != null)
			{
				itemPrice = spiritShopItem.GetPrice();
			}
			if (mySilver >= itemPrice)
			{
				TSingleton<CSGamePacket>.Instance.OnReq_SpiritShopBuyItem(slotIndex);
			}
			else
			{
				MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0L, 0L, null, null, null);
			}
		}
	}

	/// <summary>
	/// Sends the request for the action recorded by the last click. LIST forces a shop refresh.
	/// SLOT re-reads the key 10127 value at this point and sends an unlock request for that slot,
	/// not the slot that was clicked. The type is then reset to NONE, so a repeated call sends
	/// nothing.
	/// </summary>
	public void OnUpdateConfirm()
	{
		switch (this.m_ConfirmType)
		{
		case CSG34_1.CONFIRM_TYPE.NONE:
			break;
		case CSG34_1.CONFIRM_TYPE.LIST:
			TSingleton<CSGamePacket>.Instance.OnReq_SpiritShopForcedUpdate();
			break;
		case CSG34_1.CONFIRM_TYPE.SLOT:
		{
			long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
			TSingleton<CSGamePacket>.Instance.OnReq_SpiritShopUnlock(nextUnlockSlot);
			break;
		}
		default:
			break;
		}
		this.m_ConfirmType = CSG34_1.CONFIRM_TYPE.NONE;
	}

	/// <summary>
	/// Opens the g34_3 popup for the item in the clicked slot, passing the command ID looked up
	/// from the item ID. Empty slots do nothing.
	/// </summary>
	private void OnClick_CmdIconBtn(GameObject go)
	{
		UIContents contents = go.GetComponent<UIContents>();
		long keyValue = contents.GetKeyValue() - 1L;
		LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue);
		if (spiritShopItem != null)
		{
			long itemID = spiritShopItem.GetItemID();
			long cmdID = CSItemBasicInfo.Instance.GetCMDIDFromSpirit(itemID);
			CSG34_3 itemPopup = (CSG34_3)TSingleton<UIPrefabManager>.Instance.UIOpen("g34_3", true, false);
			if (itemPopup != null)
			{
				itemPopup.InitUI(cmdID, itemID);
			}
		}
	}

	private string Onxxx_g34_1_1_1_0_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_1__1");
	}

	/// <summary>
	/// Sets the icon image on the button itself and returns null. Empty slots, and rows with key 0,
	/// get an empty icon name.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string iconName = string.Empty;
		if (keyValue > 0L)
		{
			LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue - 1L);
			if (spiritShopItem != null)
			{
				long itemID = spiritShopItem.GetItemID();
				iconName = CSItemBasicInfo.Instance.GetItemIconName_TID(itemID);
			}
		}
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, iconName, true);
		return null;
	}

	/// <summary>
	/// Shows the item name when the slot holds an item. Otherwise it shows the slot string from the
	/// SpiritShop table at the row equal to keyValue, which is the slot index plus one.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue - 1L);
			if (spiritShopItem != null)
			{
				long itemID = spiritShopItem.GetItemID();
				result = CSItemBasicInfo.Instance.GetItemName_TID(itemID);
			}
			else
			{
				long slotRow = keyValue;
				result = CSVDataParser.Instance.GetKoreanName("SpiritShop", "SS_SLOT_STRING", slotRow);
			}
		}
		return result;
	}

	/// <summary>
	/// Draws a row of stars. It first hides every child sprite, including inactive ones, then shows
	/// the first N sprites, where N is the item's spirit grade, and asks the grid to reposition
	/// them. The number of child sprites must be at least the highest grade, because starSprites[j]
	/// is indexed without a bound check. For grade 3, sprites 0 to 2 are shown and the rest stay
	/// hidden.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string result = string.Empty;
		// Inactive rows are skipped, so their stars keep their last state until the row is active
		// again.
		if (keyValue > 0L && cgo.activeInHierarchy)
		{
			UISprite[] starSprites = cgo.GetComponentsInChildren<UISprite>(true);
			if (starSprites != null)
			{
				for (int i = 0; i < starSprites.Length; i++)
				{
					starSprites[i].gameObject.SetActive(false);
				}
				LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue - 1L);
				if (spiritShopItem != null)
				{
					long itemID = spiritShopItem.GetItemID();
					if (itemID > 0L)
					{
						UIGrid grid = cgo.GetComponent<UIGrid>();
						if (grid != null)
						{
							long spiritGrade = CSItemBasicInfo.Instance.GetSpiritGrade(itemID);
							for (int j = 0; j < spiritGrade; j++)
							{
								starSprites[j].gameObject.SetActive(true);
								TSingleton<CSUtilManager>.Instance.SetUISprite(starSprites[j].gameObject, "Common_1033");
							}
							grid.repositionNow = true;
						}
					}
				}
			}
		}
		return result;
	}

	private string Onxxx_g34_1_1_2_0_5_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue - 1L);
			if (spiritShopItem != null)
			{
				long itemID = spiritShopItem.GetItemID();
				result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(itemID);
			}
		}
		return result;
	}

	/// <summary>
	/// Only empty slots get a lock image. The unlock slot gets Spirit_1011, any other empty slot
	/// gets Spirit_1012, and slots holding an item get an empty name.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_6_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue - 1L);
			if (spiritShopItem == null)
			{
				long slotIndex = keyValue - 1L;
				long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
				if (nextUnlockSlot == slotIndex)
				{
					result = "Spirit_1011";
				}
				else
				{
					result = "Spirit_1012";
				}
			}
		}
		return result;
	}

	private string Onxxx_g34_1_1_2_0_7_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue - 1L);
			if (spiritShopItem != null)
			{
				bool isPurchasable = spiritShopItem.IsPurchasable();
				if (!isPurchasable)
				{
					result = CSUtils.GetLocalString("CSG34_1__2");
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Shows the LOCALIZE_UI_1003 image only over items that report they cannot be bought.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_7_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue - 1L);
			if (spiritShopItem != null)
			{
				bool isPurchasable = spiritShopItem.IsPurchasable();
				if (!isPurchasable)
				{
					result = "LOCALIZE_UI_1003";
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Formats the text as owned/required, for example "3/10" when the item count is 3 and the
	/// required amount is 10.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_8_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(keyValue - 1L);
			if (spiritShopItem != null)
			{
				long itemID = spiritShopItem.GetItemID();
				long spiritReqAmount = CSItemBasicInfo.Instance.GetSpiritReqAmount(itemID);
				long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(itemID);
				result = itemAmountTID + "/" + spiritReqAmount;
			}
		}
		return result;
	}

	/// <summary>
	/// The button starts enabled for every slot index up to the key 10127 value, and is disabled
	/// only when an item there cannot be bought. Slots above that value are always disabled.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_4_BuyBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long slotIndex = keyValue - 1L;
			long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
			UIButton button = cgo.GetComponent<UIButton>();
			if (button != null)
			{
				button.isEnabled = true;
				if (nextUnlockSlot >= slotIndex)
				{
					LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(slotIndex);
					if (spiritShopItem != null)
					{
						bool isPurchasable = spiritShopItem.IsPurchasable();
						if (spiritShopItem.IsPurchasable())
						{
							button.isEnabled = true;
						}
						else
						{
							button.isEnabled = false;
						}
					}
				}
				else
				{
					button.isEnabled = false;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The unlock slot shows the icon of its table-defined currency, slots below it show the silver
	/// icon, and locked slots show no icon.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_4_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long slotIndex = keyValue - 1L;
			long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
			if (nextUnlockSlot == slotIndex)
			{
				long moneyType = CSVDataParser.Instance.GetCSVIntData("SpiritShop", "SS_MONEY_TYPE", slotIndex + 1L);
				result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)moneyType);
			}
			else if (nextUnlockSlot > slotIndex)
			{
				result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.Silver);
			}
		}
		return result;
	}

	/// <summary>
	/// Shows the price, and colors it red when the balance in the slot's currency is below the
	/// price. The currency code maps to a balance: 20 uses GetMySilver, 10 uses GetMySilverCheck,
	/// 100 uses GetMyGoldOnly and 120 uses GetMyGold. A price of 0 leaves the text empty, so locked
	/// slots are blank.
	/// </summary>
	private string Onxxx_g34_1_1_2_0_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			long slotIndex = keyValue - 1L;
			UILabel label = cgo.GetComponent<UILabel>();
			// The label is tested with Unity's object truth check, so a destroyed or missing label
			// skips the update.
			if (label)
			{
				long moneyType = 0L;
				long price = 0L;
				long balance = 0L;
				long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
				if (nextUnlockSlot == slotIndex)
				{
					price = this.GetSlotOpenPrice(slotIndex);
					moneyType = CSVDataParser.Instance.GetCSVIntData("SpiritShop", "SS_MONEY_TYPE", slotIndex + 1L);
				}
				else if (nextUnlockSlot > slotIndex)
				{
					price = this.GetSlotItemPrice(slotIndex);
					moneyType = 20L;
				}
				if (moneyType == 20L)
				{
					balance = CSPlayer.Instance.GetMySilver();
				}
				else if (moneyType == 10L)
				{
					balance = CSPlayer.Instance.GetMySilverCheck();
				}
				else if (moneyType == 100L)
				{
					balance = CSPlayer.Instance.GetMyGoldOnly();
				}
				else if (moneyType == 120L)
				{
					balance = CSPlayer.Instance.GetMyGold();
				}
				if (balance >= price)
				{
					label.color = Color.white;
				}
				else
				{
					label.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
				}
				if (price > 0L)
				{
					result = CSUtils.Instance.GetString_Currency(price);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the fixed name UI_1587 with result type None.
	/// </summary>
	private string Onxxx_g34_1_2_0_RefreshBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string text = string.Empty;
		return "UI_1587";
	}

	/// <summary>
	/// Always shows the fixed refresh cost of 100. It turns red when the gold balance from
	/// GetMoneyByType is below it.
	/// </summary>
	private string Onxxx_g34_1_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		long refreshCost = 100L;
		long moneyByType = CSPlayer.Instance.GetMoneyByType(LanvoTra.MoneyType.Gold);
		UILabel label = cgo.GetComponent<UILabel>();
		if (label != null)
		{
			if (moneyByType < refreshCost)
			{
				label.color = CSReadOnly.COLOR_RGBA_RED_BRIGHT;
			}
			else
			{
				label.color = Color.white;
			}
		}
		return refreshCost.ToString();
	}

	private string Onxxx_g34_1_2_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_1__4");
	}

	private string Onxxx_g34_1_2_1_TimeName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_1__5");
	}

	/// <summary>
	/// Shows the time left until the moment stored under key 10126 as "HH : mm : ss". For example,
	/// 3725 seconds gives "01 : 02 : 05". Because the text is a time of day counted from DateTime's
	/// zero point, 90000 seconds (25 hours) shows as "01 : 00 : 00". A stored value of 0 or less
	/// returns null.
	/// </summary>
	private string Onxxx_g34_1_2_2_TimeValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		long refreshTime = CSPlayer.Instance.GetPlayerData(0L, 10126L);
		if (refreshTime > 0L)
		{
			double remainSeconds = TSingleton<CSTimeManager>.Instance.GetRemainSeconds(refreshTime);
			// In every timer tick where less than one second remains, this closes g34_2 and asks
			// for a new shop list. It keeps doing so until the stored time changes.
			if (remainSeconds < 1.0)
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete("g34_2");
				TSingleton<CSGamePacket>.Instance.OnReq_SpiritShopList();
			}
			DateTime t = new DateTime().AddSeconds(remainSeconds);
			return string.Format("{0:HH : mm : ss}", t);
		}
		return null;
	}

	private string Onxxx_g34_1_2_3_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_1__6");
	}

	/// <summary>
	/// Reads the unlock price from the SpiritShop table. Table rows are one-based, so slot index 0
	/// reads row 1.
	/// </summary>
	private long GetSlotOpenPrice(long a_SlotNumber)
	{
		return CSVDataParser.Instance.GetCSVIntData("SpiritShop", "SS_PRICE", a_SlotNumber + 1L);
	}

	/// <summary>
	/// Returns the price of the item in the slot, or 0 when the slot holds no item.
	/// </summary>
	private long GetSlotItemPrice(long slotNumber)
	{
		long result = 0L;
		LanvoTra.PlayerData.CSSpiritShopItem spiritShopItem = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(slotNumber);
		if (spiritShopItem != null)
		{
			long itemID = spiritShopItem.GetItemID();
			result = spiritShopItem.GetPrice();
		}
		return result;
	}

	/// <summary>
	/// Runs every second through InvokeRepeating. It sends a UI update message aimed only at the
	/// countdown control, so that control's handler runs again.
	/// </summary>
	private void OnTimerEvent()
	{
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g34_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0L, 0L, "g34_1_2_2_TimeValue");
	}

	/// <summary>
	/// Reads and divides the player value under key 10030, but the result is always 10. This return
	/// value sets how many grid rows UpdateGridControls creates.
	/// </summary>
	private long GetMaxSlotCount()
	{
		long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 10030L);
		playerData /= 10L;
		return 10L;
	}

	/// <summary>
	/// Returns the table-defined currency for the unlock slot, 20 for slots below it, and 0 for
	/// locked slots.
	/// </summary>
	private long GetPurchaseMoneyType(long slotNumber)
	{
		long result = 0L;
		long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
		if (nextUnlockSlot == slotNumber)
		{
			result = CSVDataParser.Instance.GetCSVIntData("SpiritShop", "SS_MONEY_TYPE", slotNumber + 1L);
		}
		else if (nextUnlockSlot > slotNumber)
		{
			result = 20L;
		}
		return result;
	}

	/// <summary>
	/// Uses the same price and balance lookup as the price label. For a locked slot the price and
	/// balance are both 0, so the result is true, as it is for any unmatched currency code with a
	/// price of 0.
	/// </summary>
	private bool IsEnoughMoneyPurchase(long slotNumber)
	{
		bool isEnough = false;
		long moneyType = 0L;
		long price = 0L;
		long balance = 0L;
		long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
		if (nextUnlockSlot == slotNumber)
		{
			price = this.GetSlotOpenPrice(slotNumber);
			moneyType = CSVDataParser.Instance.GetCSVIntData("SpiritShop", "SS_MONEY_TYPE", slotNumber + 1L);
		}
		else if (nextUnlockSlot > slotNumber)
		{
			price = this.GetSlotItemPrice(slotNumber);
			moneyType = 20L;
		}
		if (moneyType == 20L)
		{
			balance = CSPlayer.Instance.GetMySilver();
		}
		else if (moneyType == 10L)
		{
			balance = CSPlayer.Instance.GetMySilverCheck();
		}
		else if (moneyType == 100L)
		{
			balance = CSPlayer.Instance.GetMyGoldOnly();
		}
		else if (moneyType == 120L)
		{
			balance = CSPlayer.Instance.GetMyGold();
		}
		if (balance >= price)
		{
			isEnough = true;
		}
		else
		{
			isEnough = false;
		}
		return isEnough;
	}

	/// <summary>
	/// Returns the unlock price, the item price or 0, using the same three-way slot comparison as
	/// the other helpers. OnClick_BuyBtn shows this amount in its cost message.
	/// </summary>
	private long GetReqMoney(long slotNum)
	{
		long result = 0L;
		long nextUnlockSlot = CSPlayer.Instance.GetPlayerData(0L, 10127L);
		if (nextUnlockSlot == slotNum)
		{
			result = this.GetSlotOpenPrice(slotNum);
		}
		else if (nextUnlockSlot > slotNum)
		{
			result = this.GetSlotItemPrice(slotNum);
		}
		return result;
	}
}
