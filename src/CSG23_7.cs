/*
 * Shows the reward tiers of one reward group from the "FreewarReward" CSV table in a reusable
 * scroll grid. For each tier it shows a rank caption and up to ten reward slots, each with a
 * rarity frame, an icon, an amount and grade stars. InitUI stores the group in mFreewarRewardType
 * and calls UpdateList, which collects every FreewarReward row whose FREEWARREWARD_GROUP matches
 * and adds each row TID to the grid as a key value. The control handlers registered in
 * InitUIManager treat keyValue as that row TID. They follow its FREEWARREWARD_TYPE into the
 * "Billing" table and read the slot's numbered columns there. Pressing an icon opens a tooltip
 * window that depends on the kind of reward, and releasing it closes any open tooltip.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;

public class CSG23_7 : UIManager2
{
	/// <summary>
	/// Reward group chosen by InitUI and matched against the FREEWARREWARD_GROUP column; it stays 0
	/// until InitUI runs.
	/// </summary>
	private long mFreewarRewardType;

	//=======================================================
	// 기본함수
	//=======================================================

	// 소멸자
	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	// UI 초기화
	protected override void InitUIManager()
	{
		// The two fixed labels take no data and only return localized strings, so they never
		// depend on keyValue.
		SpecialControlHandler.Add("g23_7_1_1_0_Label", new ProcessSpecialControlFn(Onxxx_g46_10_1_1_0_Label));

		SpecialControlHandler.Add("g23_7_1_2_1_2_Label", new ProcessSpecialControlFn(Onxxx_g46_10_1_2_1_2_Label));

		// 고정 참조
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_1_Name", new ProcessSpecialControlFn(Onxxx_RewardName));
		// Each of the ten reward slots (0–9 in the control name) gets a wrapper that forwards a
		// 1-based index (1–10), because the Billing columns are suffixed _1 to _10. For example,
		// control "..._3_3_1_Rarity" goes to Onxxx_RewardItem3Rarity, which passes index 4 and so
		// reads BILL_ITEM_TYPE_4 and BILL_ITEM_4.
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_0_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem0Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_1_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem1Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_2_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem2Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_3_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem3Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_4_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem4Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_5_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem5Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_6_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem6Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_7_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem7Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_8_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem8Rarity));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_9_1_Rarity", new ProcessSpecialControlFn(Onxxx_RewardItem9Rarity));
		// Icon controls use the same slot-to-index mapping; the icon handler also attaches the
		// press/release tooltip events for that slot.
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_0_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem0Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_1_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem1Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_2_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem2Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_3_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem3Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_4_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem4Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_5_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem5Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_6_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem6Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_7_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem7Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_8_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem8Icon));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_9_2_Icon", new ProcessSpecialControlFn(Onxxx_RewardItem9Icon));
		// Amount labels for slots 0–9, mapped to Billing count columns 1–10.
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_0_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem0Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_1_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem1Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_2_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem2Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_3_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem3Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_4_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem4Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_5_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem5Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_6_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem6Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_7_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem7Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_8_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem8Amount));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_9_3_Label", new ProcessSpecialControlFn(Onxxx_RewardItem9Amount));
		// Grade star containers for slots 0–9; these handlers return no text and instead switch
		// child sprites on and off directly.
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_0_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem0Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_1_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem1Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_2_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem2Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_3_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem3Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_4_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem4Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_5_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem5Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_6_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem6Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_7_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem7Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_8_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem8Grade));
		SpecialControlHandler.Add("g23_7_1_2_0_1_0_0_3_9_4_Grade", new ProcessSpecialControlFn(Onxxx_RewardItem9Grade));

		// Button wiring is done after the control handlers are registered.
		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// The close button is bound by the method name string "OnBackButton", so renaming that
		// override would break the binding silently.
		EventButtonAdder("g23_7_1_1_1_CloseBtn", "OnBackButton");
	}

	public void UpdateList()
	{
		// If the grid object or its UIReuseGrid component is missing, UpdateList returns without
		// touching anything, and the list stays as it was.
		GameObject listPanel = GetGameObject("g23_7_1_2_0_1_0_Grid");
		if (listPanel == null) {
			return;
		}

		UIReuseGrid reuse = listPanel.GetComponent<UIReuseGrid>();
		if (reuse == null) {
			return;
		}

		// The grid is initialized only the first time, so repeated UpdateList calls reuse the same
		// grid setup.
		if (!reuse.IsInit()) {
			reuse.InitData(null);
		}

		// Clearing first means that calling InitUI again with another group replaces the rows
		// instead of adding to them.
		reuse.ClearItem(false);
		// An empty result (no row with this group, or group 0 before InitUI) leaves the grid
		// empty, and the scroll is still reset.
		List<long> list = GetRewardTIDList(mFreewarRewardType);
		for (int i = 0; i < list.Count; ++i) {
			UIReuseContentsData data = new UIReuseContentsData();
			// The FreewarReward row TID becomes the cell's key value, which the handlers below
			// receive as keyValue.
			data.SetKeyValue(list[i]);
			reuse.AddItem(data, false);
		}

		// Items are added with false and the cells are refreshed once here, after all rows are in.
		reuse.UpdateAllCellData();

		// The scroll view is looked up on the grid's parents; resetting it shows a newly built
		// list from its start position.
		UIReuseScrollView scroll = reuse.GetComponentInParent<UIReuseScrollView>();
		if (scroll) {
			scroll.ResetPosition();
		}
	}

	private string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Plain localized caption; resultType StringName marks the return value as text rather
		// than a sprite name.
		resultType = ScriptNameType.StringName;
		string str = CSUtils.GetLocalString("CSG23_7__1");
		return str;
	}

	private string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string str = CSUtils.GetLocalString("CSG23_7__4");
		return str;
	}

	private string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// Cells with keyValue 0 or less show an empty name rather than looking up a row.
		resultType = ScriptNameType.StringName;
		string strValue = string.Empty;

		if (keyValue > 0) {
			strValue = GetRewardName(keyValue);
		}

		return strValue;
	}

	private string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem1Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem2Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem3Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem4Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem5Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem6Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem7Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem8Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem9Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemRarity(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem1Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem2Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem3Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem4Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem5Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem6Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem7Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem8Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem9Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemIcon(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem1Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem2Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem3Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem4Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem5Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem6Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem7Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem8Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem9Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemAmount(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem0Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 1, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem1Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 2, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem2Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 3, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem3Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 4, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem4Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 5, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem5Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 6, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem6Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 7, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem7Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 8, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem8Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 9, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItem9Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		return Onxxx_RewardItemGrade(cgo, 10, KeyVar, keyValue, out resultType, par1);
	}

	private string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// ImageName marks the return value as a sprite name; an empty string is returned whenever
		// the lookups below do not reach an item.
		resultType = ScriptNameType.ImageName;
		string strValue = string.Empty;

		if (keyValue > 0) {
			// Two-step lookup: the FreewarReward row's FREEWARREWARD_TYPE is used as the row key
			// in the Billing table. A value of 0 or less means no Billing row, and the frame stays
			// empty.
			long rewardType = CSVDataParser.Instance.GetCSVIntData("FreewarReward", "FREEWARREWARD_TYPE", keyValue);
			if (rewardType > 0) {
				// The slot's column suffix comes from index. For example, index 1 reads
				// BILL_ITEM_TYPE_1 and BILL_ITEM_1 from the Billing row.
				long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), rewardType);
				long billItemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), rewardType);
				// Only ordinary items get a grade background sprite; cash and card rewards leave
				// the rarity frame empty.
				if (billItemType == (int)SGMail.ATTACH_ITEM.ItemType) {
					//아이템
					strValue = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(billItemID);
				}
			}
		}

		return strValue;
	}

	private string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// Same Billing lookup as the rarity handler, but here each of the three reward kinds
		// supplies its own icon source.
		resultType = ScriptNameType.ImageName;
		string strValue = string.Empty;

		if (keyValue > 0) {
			long rewardType = CSVDataParser.Instance.GetCSVIntData("FreewarReward", "FREEWARREWARD_TYPE", keyValue);
			if (rewardType > 0) {
				long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), rewardType);
				long billItemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), rewardType);
				if (billItemType == (int)SGMail.ATTACH_ITEM.ItemType) {
					//아이템
					strValue = CSItemBasicInfo.Instance.GetItemIconName_TID(billItemID);
				}

				// For cash rewards the Billing item ID is cast straight to MoneyType, so the ID
				// column must hold a MoneyType value for this slot.
				if (billItemType == (int)SGMail.ATTACH_ITEM.CashType) {
					//캐쉬
					strValue = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)billItemID);
				}

				if (billItemType == (int)SGMail.ATTACH_ITEM.CmdType) {
					//카드
					strValue = CSCMDBasicInfo.Instance.GetCMDIconName_TID(billItemID);
				}

				// Existing events on this control are removed before the press/release pair is
				// added. This runs whenever the Billing row exists, even if the slot's type
				// matches none of the three kinds. The slot index is stored with the events so
				// that OnPressSelectUI reads the same Billing columns.
				TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			}
		}

		return strValue;
	}

	private string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// The amount is read from BILL_ITEM_COUNT_<index> and formatted the same way for items,
		// cash and cards; any other type shows an empty label.
		resultType = ScriptNameType.StringName;
		string strValue = string.Empty;

		if (keyValue > 0) {
			long rewardType = CSVDataParser.Instance.GetCSVIntData("FreewarReward", "FREEWARREWARD_TYPE", keyValue);
			if (rewardType > 0) {
				long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), rewardType);
				long billItemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), rewardType);
				// Count is read before the type is checked, so it is fetched even for slots that
				// end up blank.
				long billItemCount = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_COUNT_" + index.ToString(), rewardType);
				if (billItemType == (int)SGMail.ATTACH_ITEM.ItemType) {
					strValue = CSUtils.Instance.GetString_Currency(billItemCount);
				}

				if (billItemType == (int)SGMail.ATTACH_ITEM.CashType) {
					//캐쉬
					strValue = CSUtils.Instance.GetString_Currency(billItemCount);
				}

				if (billItemType == (int)SGMail.ATTACH_ITEM.CmdType) {
					//카드
					strValue = CSUtils.Instance.GetString_Currency(billItemCount);
				}
			}
		}

		return strValue;
	}

	private string Onxxx_RewardItemGrade(GameObject a_GO, long index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// None tells the caller that no text or sprite name is returned; this handler edits the
		// star sprites itself.
		a_ResultType = ScriptNameType.None;
		// Inactive containers are skipped entirely, so their stars keep whatever state they had.
		if (a_GO.activeInHierarchy) {
			// The true argument includes inactive children, so stars hidden earlier are found
			// again and can be re-enabled.
			UISprite[] spriteChild = a_GO.GetComponentsInChildren<UISprite>(true);
			if (spriteChild != null) {
				for (int i = 0; i < spriteChild.Length; ++i) {
					// Every star is hidden first, so a cell reused for a lower-grade reward does
					// not keep extra stars from before.
					spriteChild[i].gameObject.SetActive(false);
				}

				if (a_KeyValue > 0) {
					long gradeValue = 0;
					long gradeCurrValue = 0;
					long rewardType = CSVDataParser.Instance.GetCSVIntData("FreewarReward", "FREEWARREWARD_TYPE", a_KeyValue);
					if (rewardType > 0) {
						long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), rewardType);
						long billItemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), rewardType);

						// Only non-material items and cards set a star count; cash, material items
						// and unknown types leave gradeValue at 0 and show no stars.
						if (billItemType == (int)SGMail.ATTACH_ITEM.ItemType) {
							//아이템
							long itemType = CSItemBasicInfo.Instance.GetItemType_TID(billItemID);
							if (!CSItemBasicInfo.Instance.IsMaterialType(billItemID)) {
								gradeValue = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(billItemID);
							}
						} else if (billItemType == (int)SGMail.ATTACH_ITEM.CmdType) {
							//카드
							gradeValue = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(billItemID);
						}
					}

					// Stars are only turned on when the container also has a UIGrid.
					UIGrid grid = a_GO.GetComponent<UIGrid>();
					if (grid != null) {
						// The first gradeValue child sprites are shown in order, so gradeValue
						// must not exceed the number of child sprites. For example, a grade of 3
						// turns on children 0, 1 and 2.
						for (int i = 0; i < gradeValue; ++i) {
							spriteChild[i].gameObject.SetActive(true);
							if (gradeCurrValue > i) {
								TSingleton<CSUtilManager>.Instance.SetUISprite(spriteChild[i].gameObject, "Common_1034"); // (i + 1) <= gradeCurrValue
							}
							else {
								TSingleton<CSUtilManager>.Instance.SetUISprite(spriteChild[i].gameObject, "Common_1033");
							}
						}

						// Asks the grid to lay out again, so only the active stars are packed
						// together.
						grid.repositionNow = true;
					}
				}
			}
		}

		return string.Empty;
	}

	//=======================================================
	// Event 함수
	//=======================================================
	private void OnPressSelectUI(GameObject a_GO, long index)
	{
		// The pressed icon's key value is read from its UIContents, which holds the same
		// FreewarReward row TID the cell was filled with. The index argument is the slot number
		// stored when the events were added.
		UIContents pressContents = a_GO.GetComponent<UIContents>();
		long pressKeyName = pressContents.GetKeyname();
		long pressKeyValue = pressContents.GetKeyValue();
		if (pressKeyValue > 0) {
			long rewardType = CSVDataParser.Instance.GetCSVIntData("FreewarReward", "FREEWARREWARD_TYPE", pressKeyValue);
			if (rewardType > 0) {
				long billItemType = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_TYPE_" + index.ToString(), rewardType);
				long billItemID = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_ITEM_" + index.ToString(), rewardType);

				// Cash opens the generic text window "s4_1" and fills in a description only for
				// cash, pass cash and gold; any other money ID opens the window with its text
				// unset.
				if (billItemType == (int)SGMail.ATTACH_ITEM.CashType) {
					//캐쉬는 캐쉬설명 
					CSS4_1 S4_1ui = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
					if (S4_1ui != null) {
						if (billItemID == (int)MoneyType.MONEY_CASH) {
							S4_1ui.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.MONEY_CASH));
						} else if (billItemID == (int)MoneyType.MONEY_PASSCASH) {
							S4_1ui.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.MONEY_PASSCASH));
						} else if (billItemID == (int)MoneyType.MONEY_GOLD) {
							S4_1ui.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc(MoneyType.MONEY_GOLD));
						}
					}
				} else if (billItemType == (int)SGMail.ATTACH_ITEM.ItemType) {
					//아이템은 아이템팁 
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, billItemID, false);
				} else if (billItemType == (int)SGMail.ATTACH_ITEM.CmdType) {
					//카드(캐릭터)도 캐릭슬롯의 정보팁 
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, billItemID, false);
				}
			}
		}
	}

	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// Release does not know which kind of tooltip the press opened, so it checks all three
		// windows and closes any that are open.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_4")) {
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_4");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6")) {
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}

		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_1")) {
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
		}
	}

	private List<long> GetRewardTIDList(long rewardType)
	{
		List<long> list = new List<long>();
		// Returns the TIDs of all rows whose FREEWARREWARD_GROUP text equals the group number as a
		// string, for example "2" for group 2.
		list = CSVDataParser.Instance.GetColumnSameList("FreewarReward", "FREEWARREWARD_GROUP", rewardType.ToString());
		return list;
	}

	private string GetRewardName(long rewardTID)
	{
		string str = string.Empty;

		// The generic format string is the fallback for groups that are neither SINGLE nor REPEAT.
		str = CSUtils.GetLocalString("CSG1_41__2");
		// The row's group decides the caption: SINGLE and REPEAT groups each have their own
		// localized format.
		long rewardType = CSVDataParser.Instance.GetCSVIntData("FreewarReward", "FREEWARREWARD_GROUP", rewardTID);
		if (rewardType == (long)eFREEWARREWARD.SINGLE) {
			str = CSUtils.GetLocalString("CSG23_7__2");
		} else if (rewardType == (long)eFREEWARREWARD.REPEAT) {
			str = CSUtils.GetLocalString("CSG23_7__3");
		}

		long rankFrom = CSVDataParser.Instance.GetCSVIntData("FreewarReward", "FREEWARREWARD_RANK_FROM", rewardTID);
		long rankTo = CSVDataParser.Instance.GetCSVIntData("FreewarReward", "FREEWARREWARD_RANK_TO", rewardTID);
		string strRank = string.Empty;
		// A single rank prints as one number and a range prints with a tilde. For example, from 1
		// to 1 gives "1", and from 4 to 10 gives "4~10".
		if (rankFrom == rankTo) {
			strRank = rankFrom.ToString();
		} else {
			strRank = rankFrom.ToString() + "~" + rankTo.ToString();
		}

		// The rank text is passed to the chosen localized format as argument 0.
		str = string.Format(str, strRank);

		return str;
	}

	/// <summary>
	/// Entry point: stores the group and then rebuilds the list; the handlers read no other state,
	/// so calling it again fully switches the displayed group.
	/// </summary>
	public void InitUI(long type)
	{
		mFreewarRewardType = type;
		UpdateList();
	}
}
