/*
 * Drives one spirit-shop slot panel. InitUIManager maps control names to handler methods, and each
 * handler returns a string plus a ScriptNameType: text, an image name, or None when the handler
 * styles the control itself. Slot handlers treat KeyVar as the slot number and look the item up
 * through the player's nation on every call. They return empty output when keyValue is not
 * positive or the slot has no item. The purchase button checks silver against the slot price
 * before sending a buy request, and the icon button opens the g34_3 detail panel with the
 * commander and spirit IDs taken from the slot's item.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;
public class CSG34_2 : UIManager2
{
	protected override void OnDestroy()
	{
		Release();
	}
	protected override void InitUIManager()
	{
		// The Purchase and Icon keys appear here and again in InitButtonHandler: the entry here
		// fills the control, the one there wires its click.
		SpecialControlHandler.Add("g34_1_1_1_0_Title",new ProcessSpecialControlFn(Onxxx_g34_1_1_1_0_Title));
		SpecialControlHandler.Add("g34_2_1_2_0_0_Icon",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_0_0_Icon));
		SpecialControlHandler.Add("g34_2_1_2_0_0_2_Name",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_0_0_2_Name));
		SpecialControlHandler.Add("g34_2_1_2_0_0_3_Grade",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_0_0_3_Grade));
		SpecialControlHandler.Add("g34_2_1_2_0_0_1_Rarity",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_0_0_1_Rarity));
		SpecialControlHandler.Add("g34_2_1_2_0_1_1_Label",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_0_1_1_Label));
		SpecialControlHandler.Add("g34_2_1_2_0_1_2_Count",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_0_1_2_Count));
		SpecialControlHandler.Add("g34_2_1_2_1_Purchase",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_1_Purchase));
		SpecialControlHandler.Add("g34_2_1_2_1_0_Label",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_1_0_Label));
		SpecialControlHandler.Add("g34_2_1_2_1_1_Icon",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_1_1_Icon));
		SpecialControlHandler.Add("g34_2_1_2_1_2_Label",new ProcessSpecialControlFn(Onxxx_g34_2_1_2_1_2_Label));
		InitButtonHandler();
	}
	// ================================ Event Key
	protected void InitButtonHandler()
	{
		// The second argument names a handler method below by string, so it must change along with
		// any rename. The purchase and icon buttons pass their GameObject so the handler can read
		// the slot number from its UIContents.
		EventButtonAdder("g34_2_1_1_1_ExitBtn", "OnClick_CloseBtn");
		EventButtonAdder_ParamGameObject("g34_2_1_2_1_Purchase", "OnClick_PurchaseBtn");
		EventButtonAdder_ParamGameObject("g34_2_1_2_0_0_Icon", "OnClick_CmdIconBtn");
	}
	/// <summary>
	/// UI Close
	/// </summary>
	void OnClick_CloseBtn()
	{
		// The GameObject's name is the key UIPrefabManager uses for this panel.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}
	void OnClick_PurchaseBtn(GameObject a_GO)
	{
		UIContents c = a_GO.GetComponent<UIContents>();
		// GetKeyname on the button's UIContents holds the slot number this slot was filled with.
		long slotNumber = c.GetKeyname();
		long money = CSPlayer.Instance.GetMySilver();
		// An empty slot leaves price at 0, so the check passes for any non-negative balance. For
		// example, 500 silver against a price of 800 shows the lack-of-silver message, while 800
		// against 800 sends the request.
		long price = 0;
		CSSpiritShopItem item = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(slotNumber);
		if (item != null)
		{
			long spritID = item.GetItemID();
			price = item.GetPrice();
		}
		if(money >= price)
		{
			// The balance check happens only here; the request carries the slot number, not the
			// item ID.
			TSingleton<CSGamePacket>.Instance.OnReq_SpiritShopBuyItem(c.GetKeyname());
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
		}
	}
	/// <summary>
	/// Opens the detail panel for the slot's item: the spirit ID is mapped to a commander TID, and
	/// both go to InitUI. An empty slot does nothing, and the cast expects the g34_3 prefab to
	/// carry CSG34_3.
	/// </summary>
	void OnClick_CmdIconBtn(GameObject go)
	{
		UIContents c = go.GetComponent<UIContents>();
		long slotNumber = c.GetKeyname();
		CSSpiritShopItem item = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(slotNumber);
		if(item != null)
		{
			long spritID = item.GetItemID();
			long cmdTID = CSItemBasicInfo.Instance.GetCMDIDFromSpirit(spritID);
			CSG34_3 ui = (CSG34_3)TSingleton<UIPrefabManager>.Instance.UIOpen("g34_3",true,false);
			if (ui != null)
			{
				ui.InitUI(cmdTID, spritID);
			}
		}
	}
	string Onxxx_g34_1_1_1_0_Title(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG34_2__1");
	}
	string Onxxx_g34_2_1_2_0_0_Icon(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		// keyValue only gates whether the slot is filled; the lookup itself uses KeyVar as the
		// slot number.
		if (keyValue > 0)
		{
			CSSpiritShopItem item = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(KeyVar);
			if (item != null)
			{
				long spritID = item.GetItemID();
				str = CSItemBasicInfo.Instance.GetItemIconName_TID(spritID);
			}
		}
		return str;
	}
	string Onxxx_g34_2_1_2_0_0_2_Name(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		string name = string.Empty;
		if(keyValue > 0)
		{
			CSSpiritShopItem item = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(KeyVar);
			if (item != null)
			{
				long spritID = item.GetItemID();
				name = CSItemBasicInfo.Instance.GetItemName_TID(spritID);
			}
		}
		return name;
	}
	string Onxxx_g34_2_1_2_0_0_3_Grade(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		// Returns None because it draws the grade as a row of sprites instead of returning a name.
		resultType = ScriptNameType.None;
		string str = string.Empty;
		if (keyValue > 0)
		{
            // Skipped while the control is inactive in the hierarchy, so the stars keep their
            // previous state.
            if (cgo.activeInHierarchy == true)
            {
                UISprite[] sprites = cgo.GetComponentsInChildren<UISprite>(true);
                if (sprites != null)
                {
                    // Every child sprite is hidden first, so a lower grade than last time leaves
                    // no stale stars.
                    for (int i = 0; i < sprites.Length; ++i)
                    {
                        sprites[i].gameObject.SetActive(false);
                    }
                    CSSpiritShopItem item = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(KeyVar);
                    if (item != null)
                    {
                        long spiritID = item.GetItemID();
                        if (spiritID > 0)
                        {
                            UIGrid grid = cgo.GetComponent<UIGrid>();
                            if (grid != null)
                            {
                                long grade = CSItemBasicInfo.Instance.GetSpiritGrade(spiritID);
                                // Shows the first grade children with the same sprite, e.g. grade
                                // 3 with five children shows children 0 to 2. sprites[i] is
                                // indexed directly, so grade must not exceed the child sprite
                                // count.
                                for (int i = 0; i < grade; ++i)
                                {
                                    sprites[i].gameObject.SetActive(true);
                                    TSingleton<CSUtilManager>.Instance.SetUISprite(sprites[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
                                }
                                // Asks the UIGrid to lay the visible stars out again after their
                                // count changed.
                                grid.repositionNow = true;
                            }
                        }
                    }
                }
            }
		}
		return str;
	}
	string Onxxx_g34_2_1_2_0_0_1_Rarity(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			CSSpiritShopItem item = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(KeyVar);
			if (item != null)
			{
				long spiritID = item.GetItemID();
				str = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(spiritID);
			}
		}
		return str;
	}
	string Onxxx_g34_2_1_2_0_1_1_Label(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		str = CSUtils.GetLocalString("CSG34_2__2");
		return str;
	}
	string Onxxx_g34_2_1_2_0_1_2_Count(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			CSSpiritShopItem item = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(KeyVar);
			if (item != null)
			{
				long spiritID = item.GetItemID();
				long maxAmount = CSItemBasicInfo.Instance.GetSpiritReqAmount(spiritID);
				long currAmount = CSItemBasicInfo.Instance.GetItemAmountTID(spiritID);
				// Shows owned over required amount for the spirit, e.g. "3 / 10".
				str = currAmount + " / " + maxAmount;
			}
		}
		return str;
	}
	string Onxxx_g34_2_1_2_1_Purchase(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		// Gives the purchase control no content; its click is wired in InitButtonHandler.
		resultType = ScriptNameType.None;
		string str = string.Empty;
		return str;
	}
	string Onxxx_g34_2_1_2_1_0_Label(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		str = CSUtils.GetLocalString("CSG34_2__3");
		return str;
	}
	string Onxxx_g34_2_1_2_1_1_Icon(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		if (keyValue > 0)
		{
			// Any filled slot shows the silver icon, since the price is always in silver here.
			str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.SILVER);
		}
		return str;
	}
	string Onxxx_g34_2_1_2_1_2_Label(GameObject cgo,long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar =  null)
	{
		resultType = ScriptNameType.StringName;
		// Builds an NGUI colour-tagged price. The opening tag is "[-]" when silver covers the
		// price and the bright red hex colour when it does not, and "[-]" always closes it. For
		// example, price 1200 with 1500 silver gives "[-]", the formatted 1200, then "[-]".
		StringBuilder sb = new StringBuilder();
		if (keyValue > 0)
		{
			long slotNumber = KeyVar;
			long curMoney = CSPlayer.Instance.GetMySilver();
			long itemPrice = GetSlotItemPrice(slotNumber);
			sb.Append("[");
			if (curMoney >= itemPrice)
			{
				sb.Append("-");
			}
			else
			{
				sb.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
			}
			sb.Append("]");
			sb.Append(CSUtils.Instance.GetString_Currency(itemPrice));
			sb.Append("[-]");
		}
		return sb.ToString();
	}
	/// <summary>
	/// Price lookup for the label; it returns 0 for an empty slot, which makes the label read as
	/// affordable.
	/// </summary>
	long GetSlotItemPrice(long slotNumber)
	{
		long price = 0;
		CSSpiritShopItem item = CSPlayer.Instance.GetPlayerNation().GetSpiritShopItem(slotNumber);
		if (item != null)
		{
			long spiritID = item.GetItemID();
			price = item.GetPrice();
		}
		return price;
	}
}
