/*
 * Backs an item detail popup that shows an item's art, grade, name, base abilities and up to four
 * bonus effects, and offers equip and item-management buttons. OnMsg2 stores the item UID and
 * target slot, and named controls are then filled by handlers registered in InitUIManager.
 * UpdateList rebuilds the stat and effect collections through MakeEquipEffectDic. It picks a
 * Normal view when the "g3_14" popup is inactive and a Compare view when it is active, then
 * refreshes the ability and option grids. Those grids feed row indices back into the per-row name
 * and value handlers. In Compare mode the value handlers read per-stat differences from
 * m_DicEffect and delete each one after showing it, so UpdateList must run again before a
 * difference can appear a second time.
 */
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps its state in fields that UpdateList rebuilds and the control handlers read. Button
/// handlers talk to sibling popups ("g3_7", "g3_13", "g3_33", "g4_1", "g3_10") through
/// UIPrefabManager by name.
/// </summary>
public class CSG3_15 : UIManager2
{
	/// <summary>
	/// Selects how value handlers render. None is the default until UpdateList first runs, and in
	/// that state the main-stat and option value handlers return empty strings.
	/// </summary>
	private enum ViewType
	{
		None,
		Normal,
		Compare
	}

	/// <summary>
	/// Assigned only in UpdateList, so it reflects whether "g3_14" was active at the last refresh.
	/// </summary>
	private CSG3_15.ViewType m_ViewType;

	/// <summary>
	/// Set from a_KeyValue in OnMsg2. Until then it holds CSReadOnly.DEF_INIT_VALUE, and every
	/// handler that tests for a positive UID treats it as no item.
	/// </summary>
	private long m_ItemUID = CSReadOnly.DEF_INIT_VALUE;

	/// <summary>
	/// Set from a_KeyName in OnMsg2 and passed to equip requests and slot lookups on the selected
	/// commander.
	/// </summary>
	private long m_SelectedItemSlot = CSReadOnly.DEF_INIT_VALUE;

	/// <summary>
	/// After MakeEquipEffectDic in Compare mode, maps each stat or effect name to (this item's
	/// value minus the compared item's value). Value handlers remove an entry once they have
	/// rendered it.
	/// </summary>
	private Dictionary<string, float> m_DicEffect = new Dictionary<string, float>();

	private Dictionary<long, string> m_DicGridValue = new Dictionary<long, string>();

	/// <summary>
	/// Holds this item's own per-stat totals, base value plus bonus-effect amounts, filled only by
	/// SetEquipEffectCompareData and shown as the absolute value column in Compare mode.
	/// </summary>
	private Dictionary<string, float> m_DicItemStat = new Dictionary<string, float>();

	/// <summary>
	/// Base-ability names gathered from both items, without duplicates because every add is guarded
	/// by Contains. In Compare mode the view list points at this same object.
	/// </summary>
	private List<string> m_MainStatList = new List<string>();

	/// <summary>
	/// Bonus-effect names that are not already base stats, gathered from both items as bare names
	/// without a "/slot" suffix.
	/// </summary>
	private List<string> m_OptionList = new List<string>();

	/// <summary>
	/// Row sources for the two grids. UpdateGridControls creates one row per entry, and the row
	/// index is passed back to handlers as a_KeyValue.
	/// </summary>
	private List<string> m_ViewMainStatList = new List<string>();

	private List<string> m_ViewOptionList = new List<string>();

	/// <summary>
	/// Expected to hold "name/slot" strings. The Normal-view main stat value handler adds the bonus
	/// amount of every matching entry to that stat.
	/// </summary>
	private List<string> m_DupOptionList = new List<string>();

	protected override void OnDestroy()
	{
		this.Release();
	}

	/// <summary>
	/// Binds each named UI control to a handler that returns its display text or image name. The
	/// out ScriptNameType tells the base class how to apply that string: ImageName, StringName, or
	/// None when the handler changed the control itself.
	/// </summary>
	protected override void InitUIManager()
	{
		base.SpecialControlHandler.Add("g3_15_2_1_0_BG_Rarity", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_0_BG_Rarity));
		base.SpecialControlHandler.Add("g3_15_2_1_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_1_Icon));
		base.SpecialControlHandler.Add("g3_15_2_1_2_1_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_2_1_Grade));
		base.SpecialControlHandler.Add("g3_15_2_1_3_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_3_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_5_Equip", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_5_Equip));
		base.SpecialControlHandler.Add("g3_15_2_1_6_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_1_1_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_6_1_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_1_2_Value));
		base.SpecialControlHandler.Add("g3_15_2_1_6_2_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_2_1_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_6_2_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_2_2_Value));
		base.SpecialControlHandler.Add("g3_15_2_1_6_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_0_0_0_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_6_0_0_1_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_0_0_1_Value));
		base.SpecialControlHandler.Add("g3_15_2_1_6_1_Options", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_1_Options));
		base.SpecialControlHandler.Add("g3_15_2_1_6_1_0_0_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_1_0_0_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_6_1_0_1_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_6_1_0_1_Value));
		base.SpecialControlHandler.Add("g3_15_2_1_7_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_7_1_1_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_7_2_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_7_2_1_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_7_3_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_7_3_1_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_7_4_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_7_4_1_Name));
		base.SpecialControlHandler.Add("g3_15_2_1_7_1_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_7_1_2_Value));
		base.SpecialControlHandler.Add("g3_15_2_1_7_2_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_7_2_2_Value));
		base.SpecialControlHandler.Add("g3_15_2_1_7_3_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_7_3_2_Value));
		base.SpecialControlHandler.Add("g3_15_2_1_7_4_2_Value", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_1_7_4_2_Value));
		base.SpecialControlHandler.Add("g3_15_2_2_1_Title", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_2_1_Title));
		base.SpecialControlHandler.Add("g3_15_2_3_1_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_3_1_1_Label));
		base.SpecialControlHandler.Add("g3_15_2_3_2_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_15_2_3_2_1_Label));
		this.InitButtonHandler();
	}

	/// <summary>
	/// Captures the item UID (a_KeyValue) and the target equipment slot (a_KeyName) before the base
	/// processes the message. Handlers that run during base handling can then already read the new
	/// values.
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		this.m_ItemUID = a_KeyValue;
		this.m_SelectedItemSlot = a_KeyName;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		// Only the two stat grids are rebuilt here. Each row's KeyValue is just its index, for
		// example 0 and 1 for an item with two base stats, and the row handlers use it to index
		// the view lists.
		if (a_GO.name == "g3_15_2_1_6_0_Abilities")
		{
			// Resets grid data without deleting existing row objects before the rows are re-added
			// and the table is rebuilt with AddMakeTable.
			a_GridBuilder.InitDataWithoutDelete(this);
			for (int i = 0; i < this.m_ViewMainStatList.Count; i++)
			{
				SortingData2 sortingData = new SortingData2();
				sortingData.KeyValue = (long)i;
				a_GridBuilder.AddData(i, sortingData);
			}
			a_GridBuilder.AddMakeTable(this, false);
		}
		else if (a_GO.name == "g3_15_2_1_6_1_Options")
		{
			a_GridBuilder.InitDataWithoutDelete(this);
			for (int j = 0; j < this.m_ViewOptionList.Count; j++)
			{
				SortingData2 sortingData = new SortingData2();
				sortingData.KeyValue = (long)j;
				a_GridBuilder.AddData(j, sortingData);
			}
			a_GridBuilder.AddMakeTable(this, false);
		}
	}

	public long ItemUID
	{
		get
		{
			return this.m_ItemUID;
		}
	}

	protected void InitButtonHandler()
	{
		base.EventButtonAdder_ParamGameObject("g3_15_2_2_3_ExitBtn", "OnClick_g3_15_2_2_3_ExitBtn");
		base.EventButtonAdder_ParamGameObject("g3_15_2_3_1_Btn", "OnClick_g3_15_2_3_1_Btn");
		base.EventButtonAdder_ParamGameObject("g3_15_2_3_2_Btn", "OnClick_g3_15_2_3_2_Btn");
	}

	/// <summary>
	/// Tells the "g3_13" and "g3_33" popups, when present, to clear their selection. It then
	/// deletes this popup by its GameObject name and refreshes the "g3_10" grid so the underlying
	/// list redraws.
	/// </summary>
	private void OnClick_g3_15_2_2_3_ExitBtn(GameObject a_GO)
	{
		UIManager2 uIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_13");
		if (uIManager != null)
		{
			((CSG3_13)uIManager).OnResetSelectUI();
		}
		UIManager2 uIManager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_33");
		if (uIManager2 != null)
		{
			((CSG3_33)uIManager2).OnResetSelectUI();
		}
		TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
		TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g3_10", "g3_10_1_2_2_1_Grid", 0L);
	}

	/// <summary>
	/// Sends an equip request only when "g3_7" exists, its selected commander UID is positive and
	/// CSPlayer knows that commander. Otherwise the click does nothing.
	/// </summary>
	private void OnClick_g3_15_2_3_1_Btn(GameObject a_GO)
	{
		long selectUID = 0L;
		UIManager2 uIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
		if (uIManager != null)
		{
			selectUID = ((CSG3_7)uIManager).SelectUID;
			if (selectUID > 0L)
			{
				PlayerData.Commander commander = CSPlayer.Instance.GetCommander(selectUID);
				if (commander != null)
				{
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(selectUID, this.m_ItemUID, this.m_SelectedItemSlot);
				}
			}
		}
	}

	/// <summary>
	/// Used when the slot may already be occupied. If the selected commander has an item in
	/// m_SelectedItemSlot, that item's UID is first sent in a single-element list through the DMT
	/// item request, followed by the equip request.
	/// </summary>
	public void RequestEquipItemAlready()
	{
		UIManager2 uIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
		if (uIManager != null)
		{
			long selectUID = ((CSG3_7)uIManager).SelectUID;
			PlayerData.Commander commander = CSPlayer.Instance.GetCommander(selectUID);
			if (commander != null)
			{
				PlayerData.ItemComponent itemBySlot = commander.GetItemBySlot(this.m_SelectedItemSlot);
				if (itemBySlot != null)
				{
					List<long> list = new List<long>();
					list.Add(itemBySlot.GetItemUID());
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(list);
				}
			}
			// Sits outside the commander check, so it is sent whenever "g3_7" exists, even if
			// GetCommander returned null.
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(selectUID, this.m_ItemUID, this.m_SelectedItemSlot);
		}
	}

	/// <summary>
	/// Opens "g4_1", resets its sorting, then preselects this item in the equipment inventory
	/// window.
	/// </summary>
	private void OnClick_g3_15_2_3_2_Btn(GameObject a_GO)
	{
		UIManager2 uIManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true, false);
		if (uIManager != null)
		{
			((CSG4_1)uIManager).OnResetSortUI();
			((CSG4_1)uIManager).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, this.m_ItemUID, false);
		}
	}

	/// <summary>
	/// Returns the grade background image name for the item UID in a_KeyValue, or an empty image
	/// name when the UID is zero or negative.
	/// </summary>
	private string Onxxx_g3_15_2_1_0_BG_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (a_KeyValue > 0L)
		{
			result = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_KeyValue);
		}
		return result;
	}

	private string Onxxx_g3_15_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (a_KeyValue > 0L)
		{
			result = CSItemBasicInfo.Instance.GetItemIconName(a_KeyValue);
		}
		return result;
	}

	/// <summary>
	/// Draws grade stars directly into the control's UIGrid rather than returning text, which is
	/// why the result type is None and the return value is empty.
	/// </summary>
	private string Onxxx_g3_15_2_1_2_1_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		// Old sprites are removed first and unconditionally, so a zero UID leaves the grid empty
		// instead of showing the previous item's grade.
		TSingleton<CSUtilManager>.Instance.RemoveUIGridSprite(a_GO.transform);
		if (a_KeyValue > 0L)
		{
			UIGrid component = a_GO.GetComponent<UIGrid>();
			if (component != null)
			{
				long itemCurrGrade = CSItemBasicInfo.Instance.GetItemCurrGrade(a_KeyValue);
				long itemAwakening = CSItemBasicInfo.Instance.GetItemAwakening(a_KeyValue);
				// Cells 8 units wide with 12x12 sprites produce an overlapping row of grade icons.
				// repositionNow asks the grid to lay them out on its next update.
				component.cellWidth = (float)8;
				TSingleton<CSUtilManager>.Instance.SetGradeSprite(a_GO.transform, itemCurrGrade, itemCurrGrade, itemAwakening, new Vector2(12f, 12f), 15, -1f);
				component.repositionNow = true;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Builds the display name with the enchant level as a suffix. For example, a name "Blade" at
	/// level 3 becomes "Blade +3", and level 0 leaves the name unchanged.
	/// </summary>
	private string Onxxx_g3_15_2_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string itemName = string.Empty;
		if (a_KeyValue > 0L)
		{
			itemName = CSItemBasicInfo.Instance.GetItemName(a_KeyValue);
			long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
			if (itemCurEnchantLV > 0L)
			{
				itemName = itemName + " +" + itemCurEnchantLV.ToString();
			}
		}
		return itemName;
	}

	/// <summary>
	/// Shows a localized prefix plus the commander name when the nation reports a commander wearing
	/// this item, and an empty string otherwise.
	/// </summary>
	private string Onxxx_g3_15_2_1_5_Equip(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder stringBuilder = new StringBuilder();
		if (a_KeyValue > 0L)
		{
			long equipItemIDToChampion = CSPlayer.Instance.GetPlayerNation().GetEquipItemIDToChampion(a_KeyValue);
			if (equipItemIDToChampion > 0L)
			{
				stringBuilder.Append(CSUtils.GetLocalString("CSG3_15__1"));
				stringBuilder.Append(CSCMDBasicInfo.Instance.GetCMDName(equipItemIDToChampion));
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns the first base-ability name with " :" appended. The second name from the same call
	/// is ignored, and an empty name stays empty.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string firstName = string.Empty;
		if (a_KeyValue > 0L)
		{
			string secondName;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out firstName, out secondName);
			if (!string.IsNullOrEmpty(firstName))
			{
				firstName += " :";
			}
		}
		return firstName;
	}

	/// <summary>
	/// Returns the first base-ability value at the item's current enchant level, already formatted
	/// as text by GetItemBaseAbilityValue.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (a_KeyValue > 0L)
		{
			string secondValue;
			long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, itemCurEnchantLV, out result, out secondValue);
		}
		return result;
	}

	/// <summary>
	/// Mirrors the first-ability name handler but returns the second ability name, again with " :"
	/// only when it is non-empty.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string secondName = string.Empty;
		if (a_KeyValue > 0L)
		{
			string firstName;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(a_KeyValue, out firstName, out secondName);
			if (!string.IsNullOrEmpty(secondName))
			{
				secondName += " :";
			}
		}
		return secondName;
	}

	/// <summary>
	/// Mirrors the first-ability value handler but returns the second value.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string secondValue = string.Empty;
		if (a_KeyValue > 0L)
		{
			string firstValue;
			long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(a_KeyValue, itemCurEnchantLV, out firstValue, out secondValue);
		}
		return secondValue;
	}

	/// <summary>
	/// Renders a grid row's stat label. The ability colour tag wraps the localized stat name and "
	/// :".
	/// </summary>
	private string Onxxx_g3_15_2_1_6_0_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string label = string.Empty;
		// a_KeyValue here is the row index assigned in UpdateGridControls, not an item UID. The
		// count check keeps it inside m_ViewMainStatList.
		if (this.m_ViewMainStatList != null && (long)this.m_ViewMainStatList.Count > a_KeyValue)
		{
			string statName = this.m_ViewMainStatList[(int)a_KeyValue];
			label = CSReadOnly.LBL_COLOR_HEX_ABILITY;
			label += CSItemBasicInfo.Instance.GetItemAbilityVariableName(statName);
			if (!string.IsNullOrEmpty(label))
			{
				label += " :";
			}
			label += CSReadOnly.LBL_COLOR_HEX_QUIT;
		}
		return label;
	}

	/// <summary>
	/// Renders a main-stat row's value. Normal mode computes it from item data, while Compare mode
	/// reads the absolute value and the difference precomputed by MakeEquipEffectDic.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_0_0_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder stringBuilder = new StringBuilder();
		string valueText = string.Empty;
		if (this.m_ViewMainStatList != null && (long)this.m_ViewMainStatList.Count > a_KeyValue)
		{
			if (this.m_ViewType == CSG3_15.ViewType.Normal)
			{
				string statName = this.m_ViewMainStatList[(int)a_KeyValue];
				long itemTID = CSItemBasicInfo.Instance.GetItemTID(this.m_ItemUID);
				long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(this.m_ItemUID);
				// Starts from the table value for the item's template ID at its current enchant
				// level, independent of any comparison data.
				float statValue = CSItemBasicInfo.Instance.GetItemAbilityResultValue(itemTID, itemCurEnchantLV, statName);
				float bonusTotal = 0f;
				// Each dup entry is "name/slot". The slot number selects which bonus effect of
				// this item to add when the name equals the row's stat.
				for (int i = 0; i < this.m_DupOptionList.Count; i++)
				{
					string optionName = this.m_DupOptionList[i];
					int slot = 0;
					string separator = "/";
					// A missing suffix leaves slot at 0. A suffix that is not an integer makes
					// int.Parse throw.
					string[] parts = optionName.Split(new char[]
					{
						separator[0]
					});
					if (parts != null)
					{
						if (parts.Length > 0)
						{
							optionName = parts[0];
						}
						if (parts.Length > 1)
						{
							slot = int.Parse(parts[1]);
						}
					}
					// Double negation of "!=" is a plain equality test between the row stat and
					// the entry's bare name.
					if (!(statName != optionName))
					{
						PlayerData.ItemComponent itemByUID = CSPlayer.Instance.GetItemByUID(this.m_ItemUID);
						if (itemByUID != null)
						{
							if (CSItemBasicInfo.Instance.IsItemPlusEffect(itemByUID, slot))
							{
								long enhanceLV;
								itemByUID.GetData((int)PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out enhanceLV);
								float itemPlusEffectAmount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemByUID, enhanceLV, slot);
								if (itemPlusEffectAmount > 0f)
								{
									string itemPlusEffectVariableName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(itemByUID, slot);
									itemPlusEffectAmount = CSItemBasicInfo.Instance.GetItemAbilityValue(itemPlusEffectVariableName, itemPlusEffectAmount);
									bonusTotal += itemPlusEffectAmount;
								}
							}
						}
					}
				}
				// The bonus sum is truncated toward zero before it is added. For example, a base
				// value of 40 with bonuses summing to 2.7 shows as 42.
				statValue += (float)((long)bonusTotal);
				// Zero or negative totals produce an empty cell. Percent stats get a "%" suffix
				// and everything is wrapped in the ability colour tags.
				if (statValue > 0f)
				{
					if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
					{
						valueText += statValue;
						valueText += "%";
					}
					else
					{
						valueText += statValue;
					}
					if (!string.IsNullOrEmpty(valueText))
					{
						stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_ABILITY);
						stringBuilder.Append(valueText);
						stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
						valueText = string.Empty;
					}
				}
			}
			else if (this.m_ViewType == CSG3_15.ViewType.Compare)
			{
				// Compare rows show this item's own total first, then a space and the coloured
				// difference against the item shown in "g3_14".
				string statName = this.m_ViewMainStatList[(int)a_KeyValue];
				if (this.m_DicItemStat.ContainsKey(statName))
				{
					float itemStat = this.m_DicItemStat[statName];
					float num6 = itemStat;
					if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
					{
						// Percent stats use one decimal with thousands grouping. For example,
						// 12.345 becomes "12.3%", while other stats print the raw float.
						valueText = num6.ToString("#,0.0");
						valueText += "%";
					}
					else
					{
						valueText += itemStat;
					}
					stringBuilder.Append(valueText);
					valueText = string.Empty;
				}
				if (this.m_DicEffect.ContainsKey(statName))
				{
					stringBuilder.Append(" ");
					float difference = this.m_DicEffect[statName];
					// A zero difference leaves valueText empty, so only the default colour tag and
					// its closing tag are appended.
					if (difference != 0f)
					{
						if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
						{
							valueText = string.Format("{0:F1}", difference);
						}
						else
						{
							// Non-percent differences are truncated to whole numbers. For example,
							// 3.9 shows as "+3" and -3.9 as "-3", with the sign coming from the
							// number itself.
							valueText = ((long)difference).ToString();
						}
					}
					// Positive means this item is higher, because SetEquipEffectCompareData ends
					// with this-minus-other. Green gets an explicit "+", while red relies on the
					// minus sign already in the text.
					if (difference > 0f)
					{
						stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
						stringBuilder.Append("+");
						stringBuilder.Append(valueText);
					}
					else if (difference < 0f)
					{
						stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
						stringBuilder.Append(valueText);
					}
					else
					{
						stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
					}
					if (difference != 0f && CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(statName))
					{
						stringBuilder.Append("%");
					}
					stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
					// Removing the entry means a repeated call for the same row prints no
					// difference until UpdateList rebuilds m_DicEffect.
					this.m_DicEffect.Remove(statName);
				}
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Moves the options grid below the main-stat rows instead of returning text. If the view list
	/// is empty, it counts this item's base stats instead.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_1_Options(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		List<string> statNameList = this.m_ViewMainStatList;
		if (statNameList != null)
		{
			if (statNameList.Count <= 0)
			{
				statNameList = this.GetMainStatNameList(this.m_ItemUID);
			}
		}
		else
		{
			statNameList = this.GetMainStatNameList(this.m_ItemUID);
		}
		if (statNameList.Count > 0)
		{
			Vector3 localPosition = a_GO.transform.localPosition;
			// Each main-stat row takes 14 units under a 44-unit header. For example, two stats put
			// the options grid at y = -72.
			localPosition.y = -44 - 14 * statNameList.Count;
			a_GO.transform.localPosition = localPosition;
		}
		return null;
	}

	/// <summary>
	/// Labels an option row. Normal-view entries carry a "/slot" suffix that is stripped, while
	/// Compare-view entries are bare names that pass through Split unchanged.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_1_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (this.m_ViewOptionList != null && (long)this.m_ViewOptionList.Count > a_KeyValue)
		{
			string optionName = this.m_ViewOptionList[(int)a_KeyValue];
			string separator = "/";
			string[] parts = optionName.Split(new char[]
			{
				separator[0]
			});
			if (parts != null && parts.Length > 0)
			{
				optionName = parts[0];
				label = CSItemBasicInfo.Instance.GetItemAbilityVariableName(optionName);
				if (!string.IsNullOrEmpty(label))
				{
					label += " :";
				}
			}
		}
		return label;
	}

	/// <summary>
	/// Renders an option row's value. Normal mode looks up the bonus effect in the slot encoded in
	/// the entry, and Compare mode uses the precomputed per-name totals and differences.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_1_0_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		StringBuilder stringBuilder = new StringBuilder();
		string valueText = string.Empty;
		if (this.m_ViewOptionList != null && (long)this.m_ViewOptionList.Count > a_KeyValue)
		{
			if (this.m_ViewType == CSG3_15.ViewType.Normal)
			{
				// In Normal view the text comes from the slot number alone. The name part is split
				// off but not used to find the effect.
				string optionName = this.m_ViewOptionList[(int)a_KeyValue];
				int slot = 0;
				string separator = "/";
				string[] parts = optionName.Split(new char[]
				{
					separator[0]
				});
				if (parts != null)
				{
					if (parts.Length > 0)
					{
						optionName = parts[0];
					}
					if (parts.Length > 1)
					{
						slot = int.Parse(parts[1]);
					}
				}
				// The raw bonus amount, computed at the item's S_ENHANCE level, is converted by
				// GetItemAbilityValue for its variable. It is shown with one decimal only when the
				// amount is positive.
				PlayerData.ItemComponent itemByUID = CSPlayer.Instance.GetItemByUID(this.m_ItemUID);
				if (itemByUID != null && CSItemBasicInfo.Instance.IsItemPlusEffect(itemByUID, slot))
				{
					long enhanceLV;
					itemByUID.GetData((int)PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out enhanceLV);
					float itemPlusEffectAmount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemByUID, enhanceLV, slot);
					if (itemPlusEffectAmount > 0f)
					{
						string itemPlusEffectVariableName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(itemByUID, slot);
						itemPlusEffectAmount = CSItemBasicInfo.Instance.GetItemAbilityValue(itemPlusEffectVariableName, itemPlusEffectAmount);
						valueText = itemPlusEffectAmount.ToString("#,0.0");
						if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(itemPlusEffectVariableName))
						{
							valueText += "%";
						}
						stringBuilder.Append(valueText);
						valueText = string.Empty;
					}
				}
			}
			else if (this.m_ViewType == CSG3_15.ViewType.Compare)
			{
				string optionName = this.m_ViewOptionList[(int)a_KeyValue];
				if (this.m_DicItemStat.ContainsKey(optionName))
				{
					float itemStat = this.m_DicItemStat[optionName];
					// Unlike main stats, option totals and differences are both passed through
					// GetItemAbilityValue. Both always print with one decimal, whether or not the
					// option is a percent.
					valueText = CSItemBasicInfo.Instance.GetItemAbilityValue(optionName, itemStat).ToString("#,0.0");
					if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(optionName))
					{
						valueText += "%";
					}
					stringBuilder.Append(valueText);
					valueText = string.Empty;
				}
				if (this.m_DicEffect.ContainsKey(optionName))
				{
					stringBuilder.Append(" ");
					float itemAbilityValue = CSItemBasicInfo.Instance.GetItemAbilityValue(optionName, this.m_DicEffect[optionName]);
					if (itemAbilityValue != 0f)
					{
						valueText = string.Format("{0:F1}", itemAbilityValue);
					}
					if (itemAbilityValue > 0f)
					{
						stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
						stringBuilder.Append("+");
						stringBuilder.Append(valueText);
					}
					else if (itemAbilityValue < 0f)
					{
						stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
						stringBuilder.Append(valueText);
					}
					else
					{
						stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
					}
					if (itemAbilityValue != 0f && CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(optionName))
					{
						stringBuilder.Append("%");
					}
					stringBuilder.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
					// As with main stats, each difference is shown once per rebuild and then
					// removed.
					this.m_DicEffect.Remove(optionName);
				}
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// The four fixed effect rows forward to one shared handler with slots 1 to 4. Here a_KeyValue
	/// is an item UID, not a row index.
	/// </summary>
	private string Onxxx_g3_15_2_1_7_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_15_2_1_7_Group_Name(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_15_2_1_7_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_15_2_1_7_Group_Name(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_15_2_1_7_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_15_2_1_7_Group_Name(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_15_2_1_7_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_15_2_1_7_Group_Name(a_GO, 4L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns the effect name for the given slot with " :" appended. It returns empty when the UID
	/// is not positive, the item is unknown or that slot has no bonus effect.
	/// </summary>
	private string Onxxx_g3_15_2_1_7_Group_Name(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (a_KeyValue > 0L)
		{
			PlayerData.ItemComponent itemByUID = CSPlayer.Instance.GetItemByUID(a_KeyValue);
			if (itemByUID != null)
			{
				if (CSItemBasicInfo.Instance.IsItemPlusEffect(itemByUID, a_Index))
				{
					result = CSItemBasicInfo.Instance.GetItemPlusEffectName(itemByUID, a_Index);
					if (!string.IsNullOrEmpty(result))
					{
						result += " :";
					}
				}
			}
		}
		return result;
	}

	private string Onxxx_g3_15_2_1_7_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_15_2_1_7_Group_Value(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_15_2_1_7_2_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_15_2_1_7_Group_Value(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_15_2_1_7_3_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_15_2_1_7_Group_Value(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_15_2_1_7_4_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_15_2_1_7_Group_Value(a_GO, 4L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	/// <summary>
	/// Returns the bonus amount for the given slot at the item's S_ENHANCE level, converted and
	/// formatted with one decimal plus "%" for percent variables. Amounts of zero or less give an
	/// empty string.
	/// </summary>
	private string Onxxx_g3_15_2_1_7_Group_Value(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (a_KeyValue > 0L)
		{
			PlayerData.ItemComponent itemByUID = CSPlayer.Instance.GetItemByUID(a_KeyValue);
			if (itemByUID != null)
			{
				if (CSItemBasicInfo.Instance.IsItemPlusEffect(itemByUID, a_Index))
				{
					long enhanceLV;
					itemByUID.GetData((int)PlayerData.ItemComponent.INDEX_ITEM.S_ENHANCE, out enhanceLV);
					float itemPlusEffectAmount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemByUID, enhanceLV, a_Index);
					if (itemPlusEffectAmount > 0f)
					{
						string itemPlusEffectVariableName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(itemByUID, a_Index);
						itemPlusEffectAmount = CSItemBasicInfo.Instance.GetItemAbilityValue(itemPlusEffectVariableName, itemPlusEffectAmount);
						result = itemPlusEffectAmount.ToString("#,0.0");
						if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(itemPlusEffectVariableName))
						{
							result += "%";
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Static texts come from localization keys. They do not depend on the item.
	/// </summary>
	private string Onxxx_g3_15_2_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_15__2");
	}

	private string Onxxx_g3_15_2_3_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_15__3");
	}

	private string Onxxx_g3_15_2_3_2_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_15__4");
	}

	/// <summary>
	/// Rebuilds every comparison collection from scratch. It fills them only when a "g3_14" manager
	/// exists, first from that popup's item and then from this popup's item.
	/// </summary>
	private void MakeEquipEffectDic()
	{
		// Clearing also empties the view lists whenever they share objects with m_MainStatList or
		// m_OptionList from a previous Compare refresh.
		this.m_DicEffect.Clear();
		this.m_DicGridValue.Clear();
		this.m_MainStatList.Clear();
		this.m_OptionList.Clear();
		this.m_DicItemStat.Clear();
		// The direct cast assumes the "g3_14" manager is a CSG3_14. A null result simply leaves
		// all collections empty.
		CSG3_14 compareUI = (CSG3_14)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_14");
		if (compareUI != null)
		{
			long itemUID = compareUI.ItemUID;
			if (itemUID > 0L)
			{
				PlayerData.ItemComponent itemByUID = CSPlayer.Instance.GetItemByUID(itemUID);
				if (itemByUID != null)
				{
					// The other item must be loaded first. SetEquipEffectCompareData treats every
					// key already in m_DicEffect as belonging to the compared item.
					this.SetEquipEffectData(itemByUID);
				}
			}
			itemUID = this.m_ItemUID;
			itemUID = this.m_ItemUID;
			if (itemUID > 0L)
			{
				PlayerData.ItemComponent itemByUID2 = CSPlayer.Instance.GetItemByUID(itemUID);
				if (itemByUID2 != null)
				{
					this.SetEquipEffectCompareData(itemByUID2);
				}
			}
		}
	}

	/// <summary>
	/// Adds one item's base abilities and four bonus-effect slots into m_DicEffect, summing values
	/// under the same name. For example, a base "atk" of 10 plus a slot-2 "atk" bonus of 5 stores
	/// 15.
	/// </summary>
	private void SetEquipEffectData(PlayerData.ItemComponent a_Item)
	{
		PlayerData.ItemComponent itemComponent = a_Item;
		if (itemComponent != null)
		{
			long itemUID = itemComponent.GetItemUID();
			string firstStat;
			string secondStat;
			CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUID, out firstStat, out secondStat);
			float firstValue;
			float secondValue;
			long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUID);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(itemUID, itemCurEnchantLV, out firstValue, out secondValue);
			if (!string.IsNullOrEmpty(firstStat))
			{
				// Repeated names accumulate rather than overwrite, so a name used by both base
				// abilities counts both values.
				if (this.m_DicEffect.ContainsKey(firstStat))
				{
					float storedValue = this.m_DicEffect[firstStat];
					firstValue += storedValue;
					this.m_DicEffect[firstStat] = firstValue;
				}
				else
				{
					this.m_DicEffect.Add(firstStat, firstValue);
				}
				if (!this.m_MainStatList.Contains(firstStat))
				{
					this.m_MainStatList.Add(firstStat);
				}
			}
			if (!string.IsNullOrEmpty(secondStat))
			{
				if (this.m_DicEffect.ContainsKey(secondStat))
				{
					float storedValue = this.m_DicEffect[secondStat];
					secondValue += storedValue;
					this.m_DicEffect[secondStat] = secondValue;
				}
				else
				{
					this.m_DicEffect.Add(secondStat, secondValue);
				}
				if (!this.m_MainStatList.Contains(secondStat))
				{
					this.m_MainStatList.Add(secondStat);
				}
			}
			// Bonus slots are numbered 1 to 4, and empty effect names are skipped. The amounts use
			// the current enchant level.
			for (int i = 1; i <= 4; i++)
			{
				string itemPlusEffectVariableName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(itemComponent, i);
				float effectAmount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemComponent, itemCurEnchantLV, i);
				if (!string.IsNullOrEmpty(itemPlusEffectVariableName))
				{
					if (this.m_DicEffect.ContainsKey(itemPlusEffectVariableName))
					{
						float storedValue = this.m_DicEffect[itemPlusEffectVariableName];
						effectAmount += storedValue;
						this.m_DicEffect[itemPlusEffectVariableName] = effectAmount;
					}
					else
					{
						this.m_DicEffect.Add(itemPlusEffectVariableName, effectAmount);
					}
					// A bonus whose name is already a base stat is counted in m_DicEffect but not
					// listed as an option, so its value appears in the main-stat row.
					if (!this.m_MainStatList.Contains(itemPlusEffectVariableName) && !this.m_OptionList.Contains(itemPlusEffectVariableName))
					{
						this.m_OptionList.Add(itemPlusEffectVariableName);
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns m_DicEffect into this-minus-other differences and fills m_DicItemStat with this item's
	/// own totals. It requires SetEquipEffectData to have run first for the compared item.
	/// </summary>
	private void SetEquipEffectCompareData(PlayerData.ItemComponent a_Item)
	{
		PlayerData.ItemComponent itemComponent = a_Item;
		if (itemComponent != null)
		{
			long itemUID = itemComponent.GetItemUID();
			string firstStat;
			string secondStat;
			CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUID, out firstStat, out secondStat);
			float firstValue;
			float secondValue;
			long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUID);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(itemUID, itemCurEnchantLV, out firstValue, out secondValue);
			// Snapshots the compared item's names before any change. Only these keys end up
			// holding (other - this), which the final loop negates.
			List<string> comparedKeys = new List<string>();
			Dictionary<string, float>.KeyCollection.Enumerator enumerator = this.m_DicEffect.Keys.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string current = enumerator.Current;
				comparedKeys.Add(current);
			}
			if (!string.IsNullOrEmpty(firstStat))
			{
				if (this.m_DicEffect.ContainsKey(firstStat))
				{
					float difference = 0f;
					// For a shared base stat the entry becomes other minus this. For example,
					// other atk 10 and this atk 14 give -4, which the final negation turns into
					// +4.
					if (this.m_DicEffect[firstStat] != firstValue)
					{
						difference = this.m_DicEffect[firstStat] - firstValue;
					}
					this.m_DicEffect[firstStat] = difference;
				}
				else
				{
					this.m_DicEffect.Add(firstStat, firstValue);
				}
				if (this.m_DicItemStat.ContainsKey(firstStat))
				{
					float difference = 0f;
					if (this.m_DicItemStat[firstStat] != firstValue)
					{
						difference = this.m_DicItemStat[firstStat] - firstValue;
					}
					this.m_DicItemStat[firstStat] = difference;
				}
				else
				{
					this.m_DicItemStat.Add(firstStat, firstValue);
				}
				if (!this.m_MainStatList.Contains(firstStat))
				{
					this.m_MainStatList.Add(firstStat);
				}
			}
			if (!string.IsNullOrEmpty(secondStat))
			{
				if (this.m_DicEffect.ContainsKey(secondStat))
				{
					float difference = 0f;
					if (this.m_DicEffect[secondStat] != secondValue)
					{
						difference = this.m_DicEffect[secondStat] - secondValue;
					}
					this.m_DicEffect[secondStat] = difference;
				}
				else
				{
					this.m_DicEffect.Add(secondStat, secondValue);
				}
				if (this.m_DicItemStat.ContainsKey(secondStat))
				{
					float difference = 0f;
					if (this.m_DicItemStat[secondStat] != secondValue)
					{
						difference = this.m_DicItemStat[secondStat] - secondValue;
					}
					this.m_DicItemStat[secondStat] = difference;
				}
				else
				{
					this.m_DicItemStat.Add(secondStat, secondValue);
				}
				if (!this.m_MainStatList.Contains(secondStat))
				{
					this.m_MainStatList.Add(secondStat);
				}
			}
			for (int i = 1; i <= 4; i++)
			{
				string itemPlusEffectVariableName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(itemComponent, i);
				float effectAmount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemComponent, itemCurEnchantLV, i);
				if (!string.IsNullOrEmpty(itemPlusEffectVariableName))
				{
					if (this.m_DicEffect.ContainsKey(itemPlusEffectVariableName))
					{
						float mergedValue = 0f;
						// For names the other item had, each bonus from this item is subtracted.
						// This keeps the entry as other minus this item's base-plus-bonus total.
						if (comparedKeys.Contains(itemPlusEffectVariableName))
						{
							mergedValue = this.m_DicEffect[itemPlusEffectVariableName] - effectAmount;
						}
						else if (this.m_DicEffect[itemPlusEffectVariableName] != 0f)
						{
							mergedValue = this.m_DicEffect[itemPlusEffectVariableName] + effectAmount;
						}
						else
						{
							// Names new to this item simply accumulate its own amounts. Starting
							// from a zero entry, the result is just this amount.
							mergedValue = effectAmount;
						}
						this.m_DicEffect[itemPlusEffectVariableName] = mergedValue;
					}
					else
					{
						this.m_DicEffect.Add(itemPlusEffectVariableName, effectAmount);
					}
					// Bonus amounts add onto this item's running total, so m_DicItemStat holds
					// base plus bonus for each name.
					if (this.m_DicItemStat.ContainsKey(itemPlusEffectVariableName))
					{
						float itemStat = this.m_DicItemStat[itemPlusEffectVariableName];
						itemStat += effectAmount;
						this.m_DicItemStat[itemPlusEffectVariableName] = itemStat;
					}
					else
					{
						this.m_DicItemStat.Add(itemPlusEffectVariableName, effectAmount);
					}
					if (!this.m_MainStatList.Contains(itemPlusEffectVariableName) && !this.m_OptionList.Contains(itemPlusEffectVariableName))
					{
						this.m_OptionList.Add(itemPlusEffectVariableName);
					}
				}
			}
			// Flips the sign on the compared item's names. Stats only the other item had end
			// negative, for example def 6 becomes -6. Stats only this item has were never negated,
			// for example hp 20 stays +20.
			for (int j = 0; j < comparedKeys.Count; j++)
			{
				if (this.m_DicEffect.ContainsKey(comparedKeys[j]))
				{
					this.m_DicEffect[comparedKeys[j]] = -this.m_DicEffect[comparedKeys[j]];
				}
			}
		}
	}

	/// <summary>
	/// Returns this item's non-empty base-ability names in order, at most two.
	/// </summary>
	private List<string> GetMainStatNameList(long itemUID)
	{
		List<string> result = new List<string>();
		string firstStat;
		string secondStat;
		CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUID, out firstStat, out secondStat);
		if (!string.IsNullOrEmpty(firstStat))
		{
			result.Add(firstStat);
		}
		if (!string.IsNullOrEmpty(secondStat))
		{
			result.Add(secondStat);
		}
		return result;
	}

	/// <summary>
	/// Returns the comparison main stats that this item lacks. They are copied from m_MainStatList
	/// with this item's base names removed.
	/// </summary>
	private List<string> GetMainStatNameExceptList(long itemUID)
	{
		List<string> result = new List<string>();
		List<string> mainStatNameList = this.GetMainStatNameList(itemUID);
		result = new List<string>(this.m_MainStatList);
		for (int i = 0; i < mainStatNameList.Count; i++)
		{
			result.Remove(mainStatNameList[i]);
		}
		return result;
	}

	/// <summary>
	/// Orders this item's own base stats first, followed by stats only the compared item had.
	/// </summary>
	private List<string> GetMainStatNameFullList(long itemUID)
	{
		List<string> result = new List<string>();
		List<string> mainStatNameList = this.GetMainStatNameList(itemUID);
		List<string> mainStatNameExceptList = this.GetMainStatNameExceptList(itemUID);
		result.AddRange(mainStatNameList);
		result.AddRange(mainStatNameExceptList);
		return result;
	}

	/// <summary>
	/// Encodes each of this item's bonus effects as "name/slot". For example, an effect in slot 3
	/// becomes "crit/3", and the option handlers later parse the slot back out.
	/// </summary>
	private List<string> GetEffectNameList(long itemUID)
	{
		List<string> result = new List<string>();
		PlayerData.ItemComponent itemByUID = CSPlayer.Instance.GetItemByUID(itemUID);
		if (itemByUID != null)
		{
			long itemCurEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUID);
			for (int i = 1; i <= 4; i++)
			{
				string effectName = CSItemBasicInfo.Instance.GetItemPlusEffectVariableName(itemByUID, i);
				float effectAmount = CSItemBasicInfo.Instance.GetItemPlusEffectAmount(itemByUID, itemCurEnchantLV, i);
				if (!string.IsNullOrEmpty(effectName))
				{
					effectName = effectName + "/" + i;
					result.Add(effectName);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns bare option names from the comparison that are not among this item's bonus effect
	/// names. The "/slot" suffix is stripped before each removal.
	/// </summary>
	private List<string> GetEffectNameExceptList(long itemUID)
	{
		List<string> result = new List<string>();
		List<string> effectNameList = this.GetEffectNameList(itemUID);
		result = new List<string>(this.m_OptionList);
		string separator = "/";
		for (int i = 0; i < effectNameList.Count; i++)
		{
			string[] parts = effectNameList[i].Split(new char[]
			{
				separator[0]
			});
			if (parts != null)
			{
				if (parts.Length > 0)
				{
					result.Remove(parts[0]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Places this item's "name/slot" entries first, followed by bare names that only the compared
	/// item contributed.
	/// </summary>
	private List<string> GetEffectNameFullList(long itemUID)
	{
		List<string> result = new List<string>();
		List<string> effectNameList = this.GetEffectNameList(itemUID);
		List<string> effectNameExceptList = this.GetEffectNameExceptList(itemUID);
		result.AddRange(effectNameList);
		result.AddRange(effectNameExceptList);
		return result;
	}

	/// <summary>
	/// Keeps the option entries whose bare name is not also one of the main stat names.
	/// </summary>
	private List<string> GetEffectNameDupRemoveList(long itemUID)
	{
		List<string> result = new List<string>();
		List<string> effectNameFullList = this.GetEffectNameFullList(itemUID);
		List<string> mainStatNameFullList = this.GetMainStatNameFullList(itemUID);
		string separator = "/";
		for (int i = 0; i < effectNameFullList.Count; i++)
		{
			string[] parts = effectNameFullList[i].Split(new char[]
			{
				separator[0]
			});
			if (parts != null)
			{
				if (parts.Length > 0)
				{
					if (!mainStatNameFullList.Contains(parts[0]))
					{
						result.Add(effectNameFullList[i]);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the complement, the option entries whose bare name matches a main stat, in their
	/// original order.
	/// </summary>
	private List<string> GetEffectNameDupList(long itemUID)
	{
		List<string> result = new List<string>();
		List<string> effectNameFullList = this.GetEffectNameFullList(itemUID);
		List<string> effectNameDupRemoveList = this.GetEffectNameDupRemoveList(itemUID);
		for (int i = 0; i < effectNameFullList.Count; i++)
		{
			if (!effectNameDupRemoveList.Contains(effectNameFullList[i]))
			{
				result.Add(effectNameFullList[i]);
			}
		}
		return result;
	}

	/// <summary>
	/// Public refresh entry point. It recomputes data, chooses the view, then redraws the layout,
	/// grids and scroll position, in that order.
	/// </summary>
	public void UpdateList()
	{
		this.MakeEquipEffectDic();
		// Compare mode depends on "g3_14" being active, not merely existing. MakeEquipEffectDic
		// may therefore have filled the lists even when the Normal view is chosen.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_14"))
		{
			this.m_ViewType = CSG3_15.ViewType.Compare;
			// The view lists alias the working lists here, so the next MakeEquipEffectDic clears
			// them along with the working lists.
			this.m_ViewMainStatList = this.m_MainStatList;
			this.m_ViewOptionList = this.m_OptionList;
		}
		else
		{
			this.m_ViewType = CSG3_15.ViewType.Normal;
			// Normal view lists this item's stats first, then names only the comparison
			// contributed. Effect entries carry the "/slot" suffix the Normal value handlers
			// parse.
			this.m_ViewMainStatList = this.GetMainStatNameFullList(this.m_ItemUID);
			this.m_ViewOptionList = this.GetEffectNameFullList(this.m_ItemUID);
		}
		// Triggers a child update targeted at the options control, passing the slot and item UID,
		// so its position is recalculated before the grids rebuild.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_15", UIMessage.UI_UPDATE_IN_CHILDRENS, this.m_SelectedItemSlot, this.m_ItemUID, "g3_15_2_1_6_1_Options");
		// The abilities grid is refreshed before the options grid, matching the layout where
		// options sit beneath the ability rows.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_15", "g3_15_2_1_6_0_Abilities", 0L);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_15", "g3_15_2_1_6_1_Options", 0L);
		GameObject scrollViewGO = this.GetGameObject("g3_15_2_1_6_ScrollView");
		if (scrollViewGO != null)
		{
			UIScrollView component = scrollViewGO.GetComponent<UIScrollView>();
			if (component)
			{
				// Returns the scroll view to its starting position so the new content is shown
				// from the top.
				component.ResetPosition();
			}
		}
	}
}
