/*
 * Runs the enhancement screen for one item, chosen by its UID, whose table data comes from the
 * ItemManagement CSV with jewel-specific columns. OnMsg2 stores the UID, and the registered
 * control callbacks turn the item and table data into label text, icon names and colour-tagged
 * strings. UpdateGridControls fills the material grid, and the cell callbacks and the press
 * handler later read its rows back by cell index. RequestReinforce checks silver first, then
 * materials, and then sends one of two enhancement packets, chosen by where the item is stored. In
 * auto mode the toggle sets m_IsAuto, a successful check sets m_IsRunning and opens g4_18, and
 * DisableAutoReinforce undoes all of that.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;

///<summary>
/// I≪ ±≫ ¨ ¿«ºø°º ºíºÆ »« Øœ®È¿Â UI
///</summary>
public class CSG4_15 : UIManager2
{
	/// <summary>
	/// UID of the item on screen, taken from OnMsg2. The cost and slot helpers read it, while the
	/// label callbacks use the keyValue they are passed instead.
	/// </summary>
	protected long m_ItemUID 					   = 0;
	/// <summary>
	/// Null until UpdateGridControls sees the material grid. The cell callbacks guard on null
	/// before looking up a row by cell index.
	/// </summary>
	protected NGUIGridBuilder m_MaterialGridBuilder = null;

	/// <summary>
	/// Mirrors the auto toggle's value, set in OnChangeAutoState. It decides whether a request
	/// opens g4_18 and locks the enchant button.
	/// </summary>
	protected bool m_IsAuto  = false;
	/// <summary>
	/// Set once an auto request passes its checks and cleared by DisableAutoReinforce. The cancel
	/// button uses it to choose between stopping auto mode and leaving the screen.
	/// </summary>
	protected bool m_IsRunning  = false;

	#region ¡÷ø‰ «‘ºˆ
	////////////////////////////////////////////////////////////
	// ¡÷ø‰ «‘ºˆ
	////////////////////////////////////////////////////////////
	/// <summary>
	/// UIPrefabManagerø°º≠ 
	/// UIDestroyMF
	/// UIInitMF
	/// ∏¶ ¡¬øÏ ∆ƒ∂ÛπÃ≈Õ∑Œ Ω« «‡Ω√ º≥¡§ ¡ˆ∑–ºˆ
	/// UIManager ƒ¡≈Ÿ∆ÆøÕ ∏ﬁºº¡ˆ ¿¸¿ª III ( ªÏ≥‚ ∫Ø∞Ê ≈¨∑°º∫ )
	/// </summary>
	protected override void OnDestroy()
	{
		// Teardown is left to Release; this class adds nothing of its own here.
		Release();        
	}
	#endregion//¡÷ø‰«‘ºˆ

	public override void Reset()
	{
		// Dropping the builder makes the material cell callbacks return empty strings until the
		// grid is built again.
		m_ItemUID = 0;
		m_MaterialGridBuilder = null;

		// Also clears the running flag, the auto toggle, the enchant-button lock and g4_18, so a
		// reused screen starts out of auto mode.
		DisableAutoReinforce();
	}

	#region UI ContorlsInitialzie
	protected override void InitUIManager()
	{
		// UI ÷ ¿« ¿ ¿ÁøÎ¿ª ∏¯«œ¥¬ ≈©±‚∞° ¿⁄µø¿∏∑Œ ∞ËªÍµ⁄æÓ ¿÷¥¬ ∫Œ∫–¿ª √≥∏Æ «œ¥¬ «‘ºˆ±◊∑° Ω∫ ≈©∏≥∆Æ øÕ ø¨∞· Ω√≈£¥Ÿ
		SpecialControlHandler.Add("g4_15_0_1_0_Name", Onxxx_g4_15_0_1_0_Name);
		SpecialControlHandler.Add("g4_15_0_1_1_Label", Onxxx_g4_15_0_1_1_Label);
		// Several controls reuse callbacks whose names carry g4_3 numbering rather than g4_15.
		// Only the registered control name ties a callback to this screen.
		SpecialControlHandler.Add("g4_15_0_2_0_1_Rarity", Onxxx_g4_3_1_2_1_0_BG_Rarity);
		SpecialControlHandler.Add("g4_15_0_2_0_2_Icon", Onxxx_g4_3_1_2_1_1_Icon);
		SpecialControlHandler.Add("g4_15_0_2_0_3_FailLabel", Onxxx_g4_15_0_2_0_3_FailLabel);
		SpecialControlHandler.Add("g4_15_0_2_1_0_Name", Onxxx_g4_3_1_2_2_1_Name);
		SpecialControlHandler.Add("g4_15_0_2_1_1_Value", Onxxx_g4_3_1_2_2_2_Value);
		SpecialControlHandler.Add("g4_15_0_2_2_0_Name", Onxxx_g4_3_1_2_3_1_Name);
		SpecialControlHandler.Add("g4_15_0_2_2_1_Value", Onxxx_g4_3_1_2_3_2_Value);
		SpecialControlHandler.Add("g4_15_0_2_3_0_Label", Onxxx_g4_15_0_2_3_0_Label);
		SpecialControlHandler.Add("g4_15_0_2_3_1_0_0_Name", Onxxx_g4_3_1_2_4_1_1_1_Name);
		SpecialControlHandler.Add("g4_15_0_2_3_1_0_1_Value", Onxxx_g4_3_1_2_4_1_1_2_Value);
		SpecialControlHandler.Add("g4_15_0_2_4_0_Label", Onxxx_g4_15_0_2_4_0_Label);
		SpecialControlHandler.Add("g4_15_0_2_4_1_0_0_Name", Onxxx_g4_3_1_2_5_1_1_1_Name);
		SpecialControlHandler.Add("g4_15_0_2_4_1_0_1_Value", Onxxx_g4_3_1_2_5_1_1_2_Value);
		SpecialControlHandler.Add("g4_15_0_2_5_0_Name", Onxxx_g4_3_1_2_6_1_Name);
		SpecialControlHandler.Add("g4_15_0_2_5_1_0_0_BG", Onxxx_g4_3_1_2_6_2_1_0_BG);
		SpecialControlHandler.Add("g4_15_0_2_5_1_0_1_Rarity", Onxxx_g4_3_1_2_6_2_1_1_BG_Rarity);
		SpecialControlHandler.Add("g4_15_0_2_5_1_0_2_Icon", Onxxx_g4_3_1_2_6_2_1_2_Icon);
		SpecialControlHandler.Add("g4_15_0_2_5_1_0_3_Amount", Onxxx_g4_3_1_2_6_2_1_3_Amount);
		SpecialControlHandler.Add("g4_15_0_2_6_0_Label", Onxxx_g4_15_0_2_6_0_Label);
		SpecialControlHandler.Add("g4_15_0_2_6_1_Value", Onxxx_g4_15_0_2_6_1_Value);
		SpecialControlHandler.Add("g4_15_0_3_0_0_Label", Onxxx_g4_15_0_3_0_0_Label);
		SpecialControlHandler.Add("g4_15_0_3_1_0_Name", Onxxx_g4_3_1_3_1_1_Name);
		SpecialControlHandler.Add("g4_15_0_3_2_0_Name", Onxxx_g4_3_1_3_2_1_Name);

		// The button and toggle handlers are bound by method name as strings, so renaming those
		// methods breaks the binding without a compile error.
		InitButtonHandler();
		InitToggleHandler();
	}

	public override void OnBackButton()
	{
		// When the g4_13 manager exists, it is refreshed with the NORMAL jewel list and this
		// item's UID.
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_13"))
		{
			UIManager2 g4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");

			if(g4_13 != null)
			{
				(g4_13 as CSG4_13).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
			}
		}
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// The UID is stored before the base call, so anything reached from base.OnMsg2 that reads
		// m_ItemUID already sees the new item.
		m_ItemUID = VarKeyValue;

		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);

		// Only the material grid gets custom rows; other grids are left to the base handling.
		if(a_GO.name == "g4_15_0_2_5_1_Grid")
		{
			// Kept so that the cell callbacks and OnPressSelectUI can look up each row by cell
			// index later.
			m_MaterialGridBuilder = a_GridBuilder;

			m_MaterialGridBuilder.InitDataWithoutDelete(this);

			// Row i gets KeyValue i, and par1 holds 0 for the silver cell or a material item TID.
			// For example, [0, 1001, 1003] becomes rows 0, 1 and 2.
			List<long> listData = GetMaterialItemList();
			for(int i = 0; i < listData.Count; i++)
			{
				SortingData2 sortData = new SortingData2();
				sortData.KeyValue = i;

				if(listData.Count > i)
				{
					sortData.par1 = listData[i];
				}

				m_MaterialGridBuilder.AddData(i,sortData);
			}
			// Builds the table only after all rows are added.
			m_MaterialGridBuilder.AddMakeTable(this);

			// Centres the grid using the row count and the builder's cell width.
			SetGridSortingCenter(listData.Count, m_MaterialGridBuilder._OneWidth);
		}
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g4_15_0_3_1_EnchantBtn", "OnClick_g4_3_1_3_1_EnchantBtn");
		EventButtonAdder("g4_15_0_3_2_CancelBtn", "OnClick_g4_3_1_3_2_CancelBtn");
	}

	protected void InitToggleHandler()
	{
		EventToggleAdder("g4_15_0_3_0_Auto", "OnChangeAutoState");
	}
	#endregion//UI ContorlsInitialzie

	#region Button Delgate
	void OnClick_g4_3_1_3_1_EnchantBtn()
	{
		// The request itself may turn auto mode off, for example when silver or materials are
		// short.
		RequestReinforce();

		if(m_IsAuto)
		{
			GameObject gButton = GetGameObject("g4_15_0_3_1_EnchantBtn");
			// While auto is on, the enchant button is disabled; DisableAutoReinforce re-enables
			// it.
			TSingleton<CSUtilManager>.Instance.SetButtonState(gButton, false);
		}
	}

	void OnClick_g4_3_1_3_2_CancelBtn()
	{
		// While auto enhancement is running, Cancel only stops it. Otherwise it refreshes g4_13
		// the same way OnBackButton does.
		if(m_IsRunning)
		{
			DisableAutoReinforce();
		}
		else
		{
			if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_13"))
			{
				UIManager2 g4_13 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");

				if(g4_13 != null)
				{
					(g4_13 as CSG4_13).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
				}
			}
		}
	}

	void OnChangeAutoState(int a_Param, GameObject a_GO)
	{
		UIToggle UIToggle = a_GO.GetComponent<UIToggle>();

		if(UIToggle)
		{
			// The component's truthiness check skips objects without a UIToggle, which leaves
			// m_IsAuto unchanged.
			m_IsAuto = UIToggle.value;

			// Asks the UI to refresh the auto label after the state change.
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot","g4_15",UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_ItemUID, "g4_15_0_3_0_0_Label");
		}
	}
	#endregion//Button Delgate

	#region NGUI Controls Delegate
	string Onxxx_g4_15_0_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string itemName = string.Empty;

		// A keyValue of 0 or less leaves the name empty.
		if(keyValue > 0)
		{
			itemName = CSItemBasicInfo.Instance.GetItemName(keyValue);

			long EnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
			// The level suffix appears only above 0: a level of 3 gives "Name +3", while level 0
			// shows the bare name.
			if(EnchantLV > 0)
			{
				itemName = itemName + " +" + EnchantLV;
			}
		}
		
		return itemName;
	}

	string Onxxx_g4_15_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		// Static text with no dependence on the item.
		return CSUtils.GetLocalString("CSG4_3__1");
	}

	string Onxxx_g4_3_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		// Empty for keyValue of 0 or less, so no rarity background is drawn without an item.
		string itemEffectType = string.Empty;

		if(keyValue > 0)
		{
			long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(keyValue);

			itemEffectType = CSItemBasicInfo.Instance.GetRarityBGString(itemRarity);
		}

		return itemEffectType;
	}

	string Onxxx_g4_3_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string itemIcon = string.Empty;

		if(keyValue > 0)
		{
			itemIcon = CSItemBasicInfo.Instance.GetItemIconName(keyValue);
		}

		return itemIcon;
	}

	string Onxxx_g4_15_0_2_0_3_FailLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string failureText = string.Empty;

		// Only a negative KeyVar shows the failure text; 0 or any positive value clears the label.
		if(KeyVar < 0)
		{
			failureText = CSUtils.GetLocalString("CSG4_15__4");
		}

		return failureText;
	}

	string Onxxx_g4_3_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string itemOwnerName = string.Empty;

		if(keyValue > 0)
		{
			// Shows the label only when an item is present; the text itself does not depend on the
			// item.
			itemOwnerName = CSUtils.GetLocalString("CSG4_3__2");
		}

		return itemOwnerName;
	}

	string Onxxx_g4_3_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder stb = new StringBuilder();

		if(keyValue > 0)
		{
			long ItemTID = CSItemBasicInfo.Instance.GetItemTID(keyValue);
			long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(keyValue);

			// Wraps the CSV type string in the rarity colour prefix, and the NGUI "[-]" tag at the
			// end closes that colour.
			stb.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(itemRarity));

			// The lookup uses the item's template ID (TID), not its UID, because the text lives in
			// the Item CSV table.
			stb.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", ItemTID));

			stb.Append("[-]");
		}

		return stb.ToString();
	}

	string Onxxx_g4_3_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string itemPlaceName = string.Empty;

		if(keyValue > 0)
		{
			itemPlaceName = CSUtils.GetLocalString("CSG4_3__3");
		}

		return itemPlaceName;
	}

	string Onxxx_g4_3_1_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder stb = new StringBuilder();

		if(keyValue > 0)
		{
			long ItemTID = CSItemBasicInfo.Instance.GetItemTID(keyValue);
			long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(keyValue);

			stb.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(itemRarity));

			// Same pattern as the type value, but reads the ITEM_STR_RARITY column.
			stb.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", ItemTID));

			stb.Append("[-]");
		}

		return stb.ToString();
	}

	string Onxxx_g4_15_0_2_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string enchantLV = string.Empty;

		if(keyValue > 0)
		{
			long EnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
				
			// Unlike the name label, this shows "+0" for an unenhanced item.
			enchantLV = "+" + EnchantLV;
		}

		return enchantLV;
	}

	string Onxxx_g4_3_1_2_4_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string abilityName = string.Empty;

		if(keyValue > 0)
		{
			string Key;
			string Name;
			// Only the Key out-value is shown; Name is discarded.
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out Key, out Name);

			abilityName = Key;
		}

		return abilityName;
	}

	string Onxxx_g4_3_1_2_4_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string abilityValue = string.Empty;

		if(keyValue > 0)
		{
			string Key;
			string Name;

			// The value shown is for the current level; the next-level cell asks for level + 1.
			long currentEnchatLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);

			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, currentEnchatLV, out Key, out Name);

			abilityValue = Key;
		}

		return abilityValue;
	}

	string Onxxx_g4_15_0_2_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string enchantGauageLabel = string.Empty;

		if(keyValue > 0)
		{
			// The + 1 makes the gauge show the level being attempted. At level 4 with a maximum of
			// 10, the format gets 5 and 10.
			long currentEnchatLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue) + 1;
			
			long maxEnchatLV = CSItemBasicInfo.Instance.GetJewelMaxEnchantLV(keyValue);

			enchantGauageLabel = CSUtils.GetLocalString("CSG4_15__5");
			// The localized string is expected to hold the {0} and {1} placeholders for the level
			// being attempted and the maximum.
			enchantGauageLabel = string.Format(enchantGauageLabel, currentEnchatLV, maxEnchatLV);
		}
		
		return enchantGauageLabel;
	}

	string Onxxx_g4_3_1_2_5_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string abilityName = string.Empty;

		if(keyValue > 0)
		{
			string Key;
			string Name;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out Key, out Name);

			abilityName = Key;
		}

		return abilityName;
	}

	string Onxxx_g4_3_1_2_5_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string addAbilityValue = string.Empty;

		// Stays empty for items that cannot be enhanced, so no next-level value is shown.
		if(keyValue > 0 && CSItemBasicInfo.Instance.IsItemReinforce(keyValue))  //∞≠»≠∞°¥… æ∆¿Ã≈€«•Ω√¿œ ∂ß
		{
			string Key;
			string Name;
			// Asks for the ability value one level above the current one, which is the value a
			// success would give.
			long currentEnchatLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue) + 1;			
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, currentEnchatLV, out Key, out Name);

			addAbilityValue = Key;
		}

		return addAbilityValue;
	}

	string Onxxx_g4_3_1_2_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string materialNeedText = string.Empty;

		// The material heading appears only for items that can be enhanced.
		if(keyValue > 0 && CSItemBasicInfo.Instance.IsItemReinforce(keyValue))  //∞≠»≠∞°¥… æ∆¿Ã≈€«•Ω√¿œ ∂ß
		{
			materialNeedText = CSUtils.GetLocalString("CSG4_3__4");
		}

		return materialNeedText;
	}

	string Onxxx_g4_3_1_2_6_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns no image. Its job is to attach press and release events to the cell, using its
		// grid index as the key.
		resultType = ScriptNameType.None;

		string imageName = string.Empty;

		SortingData2 outSortData2 = null;

		if( (m_MaterialGridBuilder != null)
		 && m_MaterialGridBuilder.GetSortData((int)keyValue, out outSortData2))
		{
			// The handlers are registered by method name, which is why OnPressSelectUI and
			// OnReleaseSelectUI keep these exact names.
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
		}

		return imageName;
	}

	string Onxxx_g4_3_1_2_6_2_1_1_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string imageName = string.Empty;

		SortingData2 outSortData2 = null;

		// The par1 > 0 check skips the silver cell (par1 0), so that cell gets no rarity
		// background.
		if( (m_MaterialGridBuilder != null)
		 && m_MaterialGridBuilder.GetSortData((int)keyValue, out outSortData2)
		 && outSortData2.par1 > 0)
		{
			// The TID-based lookup is used because par1 holds a template ID, not an item UID.
			long itemRarity = CSItemBasicInfo.Instance.GetItemRarity_TID(outSortData2.par1);

			imageName = CSItemBasicInfo.Instance.GetRarityBGString(itemRarity);
		}

		return imageName;
	}

	string Onxxx_g4_3_1_2_6_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string itemIcon = string.Empty;

		SortingData2 outSortData2 = null;

		if((m_MaterialGridBuilder != null)
		 && m_MaterialGridBuilder.GetSortData((int)keyValue, out outSortData2))
		{
			// A par1 of 0 marks the silver cell from GetMaterialItemList; any positive value is a
			// material item TID.
			if(outSortData2.par1 == 0) //¿ÃæÁ
			{
				itemIcon = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.CASH);
			}
			else if(outSortData2.par1 > 0) //æ∆¿Ã≈€
			{
				itemIcon = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", outSortData2.par1);
			}
		}
		
		return itemIcon;
	}

	string Onxxx_g4_3_1_2_6_2_1_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string amountValue = string.Empty;

		SortingData2 outSortData2 = null;

		if((null != m_MaterialGridBuilder)
		   && m_MaterialGridBuilder.GetSortData((int)keyValue, out outSortData2))
		{
			// The default colour is used unless the player holds less than the amount asked for.
			string enoughColor = CSReadOnly.LBL_COLOR_HEX_DEFAULT;
			
			if(outSortData2.par1 == 0) //æÁ
			{
				// Silver shows only the required amount, e.g. 12500 as "12,500" in an English
				// culture, turned red when the player has less.
				long requestAmount = GetEnchantRequestSilver(m_ItemUID);
				long currentAmount = CSPlayer.Instance.GetPlayerData(0, (long)PTCON.CHAR_SILVER);

				if(requestAmount > currentAmount)
					enoughColor = CSReadOnly.LBL_COLOR_HEX_BASE_RED;

				// The N0 format adds group separators and no decimals, and "[-]" closes the colour
				// prefix.
				amountValue = string.Format("{0}{1:N0}[-]", enoughColor, requestAmount);
			}
			else if(outSortData2.par1 > 0) //æ∆¿Ã≈€
			{
				long currentAmount = 0;
				// The material slot number is found from the cell's item TID, since grid positions
				// need not match slot numbers.
				long requestAmount = GetEnchantItemAmount(m_ItemUID, GetEnchantItemSlot(outSortData2.par1));

				PlayerData.ItemComponent itemComponent = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(outSortData2.par1);
				if(itemComponent != null)
					currentAmount = itemComponent.GetVarValue((long)ITCOMPVAR.IM_ITEM_AMOUNT);

				// Both branches build "owned/required". Owning 3 of 5 gives red "3/5[-]", and
				// owning 7 of 5 gives the default colour. Only the colour differs.
				if(requestAmount > currentAmount)
				{
					enoughColor = CSReadOnly.LBL_COLOR_HEX_BASE_RED;
					amountValue = enoughColor;
					amountValue += CSUtils.Instance.GetString_Currency(currentAmount);
					amountValue += string.Format("/{0:N0}[-]", requestAmount);
				}
				else
				{
					amountValue = enoughColor;
					amountValue += CSUtils.Instance.GetString_Currency(currentAmount);
					amountValue += string.Format("/{0:N0}[-]", requestAmount);
				}


			}
		}

		return amountValue;
	}

	string Onxxx_g4_15_0_2_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string propertyTitle = string.Empty;

		// Static title; it shows even without an item.
		propertyTitle = CSUtils.GetLocalString("CSG4_15__1");

		return propertyTitle;
	}

	string Onxxx_g4_15_0_2_6_1_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string enchantSuccessPro = string.Empty;

		if(keyValue > 0)
		{
			long itemMngTID = CSItemBasicInfo.Instance.GetItemManagementTID(keyValue);

			float currentEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);

			// Base success chance for this management row, reduced by a fixed amount per current
			// enhancement level.
			float jewelSuccessProperty = CSVDataParser.Instance.GetfloatData("ItemManagement", "ITEM_MNG_JEWEL_PRO", itemMngTID);
			
			float jewelSuccessProGrowValueDepartmentLV = CSVDataParser.Instance.GetfloatData("ItemManagement", "ITEM_MNG_JEWEL_DEP_GROW", itemMngTID);
			
			// With a base of 80, a step of 5 and level 3, this gives 80 - 15 = 65, shown as
			// "65.0%". Nothing here stops the result from going negative.
			jewelSuccessProperty -= jewelSuccessProGrowValueDepartmentLV * (float)currentEnchantLV;

			enchantSuccessPro = jewelSuccessProperty.ToString("#,0.0") + "%";
		}

		return enchantSuccessPro;
	}

	string Onxxx_g4_15_0_3_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string autoLabelText = string.Empty;

		// Static label for the auto toggle, refreshed by OnChangeAutoState.
		autoLabelText = CSUtils.GetLocalString("CSG4_15__2");

		return autoLabelText;
	}

	string Onxxx_g4_3_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG4_3__5");
	}

	string Onxxx_g4_3_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG4_3__6");
	}
	#endregion//NGUI Controls Delegate

	#region Custom Function
	/// <summary>
	/// Shifts the grid left by half its span so the cells sit around x = 0. With 3 cells 100 apart,
	/// x = -((3-1)*100)/2 = -100, so the cells sit at -100, 0 and 100.
	/// </summary>
	void SetGridSortingCenter(long a_Count, float a_Interval)
	{
		// An empty list leaves the grid where it was.
		if(0 < a_Count)
		{
			Transform trans = GetUIGameObject("g4_15_0_2_5_1_Grid");
			if(trans != null)
			{
				trans.localPosition = new Vector3(-((a_Count-1) * a_Interval) / 2, trans.localPosition.y, 0f);
			}
		}
	}

	List<long> GetMaterialItemList()
	{
		// Order matters: the silver entry comes first, then the material slots in column order,
		// and grid indexes follow this order.
		List<long> list = new List<long>();

		//¿ÃæÁ¿ªº“πŸ∏Ì πË∞Ê¿∫ «Êæ◊ »ø∞˙∞° æ¯æÓ
		long requestSilver = GetEnchantRequestSilver(m_ItemUID);
		// A silver cell is added only when some silver is required.
		if(requestSilver > 0)
		{
			list.Add(0); //0¿∫ ¿ÃæÁø° ¥Î«— ≈∞∞™¿∫ æ∆¥œ¥Ÿ äó
		}

		// Slots are numbered from 1 to DEF_ITEM_MNG_COLUMN_COUNT, matching the CSV column
		// suffixes. Slots with no TID are skipped, so grid indexes can drift away from slot
		// numbers.
		for(int i = 1; i <= CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; i++)
		{
			long itemTID = GetEnchantItemTID(m_ItemUID, i);

			if(itemTID > 0)
			{
				list.Add(itemTID);
			}
		}

		return list;
	}

	long GetEnchantRequestSilver(long a_ItemUID)
	{
		long silverAmount = 0;

		// Returns 0 when there is no item or no management row, which also removes the silver cell
		// from the grid.
		if(a_ItemUID > 0)
		{
			long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);

			if(itemManagementTID > 0)
			{
				silverAmount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_IMP_REQ_SILVER", itemManagementTID);

				float currentEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_ItemUID);

				float factor = CSVDataParser.Instance.GetfloatData("ItemManagement", "ITEM_MNG_JEWEL_REO_FACTOR", itemManagementTID);

				// Cost grows geometrically with level: base × factor^level. A base of 1000, factor
				// 1.5 and level 2 give 1000 × 2.25 = 2250, and level 0 gives the base. The cast to
				// long drops any fraction.
				silverAmount = (long)((float)silverAmount * (Mathf.Pow(factor, (float)currentEnchantLV)));
			}
		}
		
		return silverAmount;
	}

	long GetEnchantItemTID(long a_ItemUID, long a_ItemKEY)
	{
		long itemTID = 0;

		// Items that cannot be enhanced get 0 for every slot, so they show no material cells and
		// pass the material check.
		if(CSItemBasicInfo.Instance.IsItemReinforce(a_ItemUID))
		{
			long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);

			if(itemManagementTID > 0)
			{
				// The slot number picks the CSV column, e.g. slot 2 reads ITEM_MNG_IMP_REQ_ITEM_2.
				string dbKey = "ITEM_MNG_IMP_REQ_ITEM_" + a_ItemKEY;

				itemTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", 
					                                           dbKey,
					                                           itemManagementTID);
			}
		}

		return itemTID;
	}

	long GetEnchantItemSlot(long a_ItemTID)
	{
		// Returns the first slot whose TID matches, or 0 when none does. If two slots name the
		// same TID, the earlier slot wins.
		for(int i = 1; i <= CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; i++)
		{
			if(GetEnchantItemTID(m_ItemUID, i) == a_ItemTID)
			{
				return i;
			}
		}

		return 0;
	}

	long GetEnchantItemAmount(long a_ItemUID, long a_ItemKEY)
	{
		long amount = 0;

		if(CSItemBasicInfo.Instance.IsItemReinforce(a_ItemUID))
		{
			long itemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);

			if(itemManagementTID > 0)
			{
				string dbKey = "ITEM_MNG_IMP_REQ_AMOUNT_" + a_ItemKEY;

				// Same column scheme as the TID lookup, using the ITEM_MNG_IMP_REQ_AMOUNT_
				// columns.
				amount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", 
					                                          dbKey,
					                                          itemManagementTID);

				float currentEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_ItemUID);

				float factor = CSVDataParser.Instance.GetfloatData("ItemManagement", "ITEM_MNG_JEWEL_REO_FACTOR", itemManagementTID);

				// Uses the same ITEM_MNG_JEWEL_REO_FACTOR scaling as silver, so each material's
				// amount grows by the same factor per level.
				amount = (long)((float)amount * (Mathf.Pow(factor, (float)currentEnchantLV)));
			}
		}

		return amount;
	}

	bool IsEnoughSilver()
	{
		long requestSilver = GetEnchantRequestSilver(m_ItemUID);
		long currentSilver = CSPlayer.Instance.GetPlayerData(0, (long)PTCON.CHAR_SILVER);

		// Holding exactly the required silver is enough.
		if(requestSilver > currentSilver)
			return false;

		return true;
	}

	bool IsEnoughMaterial()
	{
		for(int i = 1; i <= CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; i++)
		{
			//æÁ¿ª ¬—æ∆¡‚¥¬ ƒ⁄µÂ¥¬ ¿Ã ∫Œ∫–ø° º≠ √≥∏Æµ«¡ˆ æ Ω¿¥œ¥Ÿ. (ƒ⁄∂Û ≈◊¿Ã∫∫ ¿ÃæÁ¡∂ƒ°¥¬ ≥’¡ˆ∞° æ’π⁄ + æ∆¡ÿ¥Î «´ºˆ∞° æ∆¥œ¿œ ∞ÊøÏ ¥ıø± æ∆¡ÿ¥Î °º,  )

			long reqItemTID = GetEnchantItemTID(m_ItemUID, i);

			// Slots with no TID are skipped; silver is checked separately in IsEnoughSilver.
			if(reqItemTID > 0)
			{
				PlayerData.ItemComponent itemComponent = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(reqItemTID);

				if(itemComponent != null)
				{
					long reqItemAmount = GetEnchantItemAmount(m_ItemUID, i);
					long itemAmount = itemComponent.GetVarValue((long)ITCOMPVAR.IM_ITEM_AMOUNT);
					if(reqItemAmount > itemAmount)
					{
						return false;
					}
				}
				else //æ∆¿Ã≈€¿Ã æ¯¥Ÿ
				{
					// A required item that the player does not own fails the check, however small
					// the required amount.
					return false;
				}
			}
		}

		// An item with no material requirements passes.
		return true;
	}

	//TooltipManager ∞° √≥∏Æ«ÿ¡÷±‚ ∂ßπÆø° long ≈∏¿‘¿∏∑Œµµπﬁæ∆æﬂ «—¥Ÿ
	public void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		SortingData2 outSortData2 = null;

		// Only item cells open the s4_6 popup, with the item TID; the silver cell (par1 0) opens
		// nothing.
		if( m_MaterialGridBuilder.GetSortData((int)a_Index, out outSortData2) && 
			outSortData2.par1 > 0 )
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, outSortData2.par1, false);
		}
	}

	void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// Closes the popup only if it is open, so a release without a matching press does nothing.
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
	}

	public bool IsAutoReinforce()
	{
		// Reports the toggle state, not whether a request is actually running.
		return m_IsAuto;
	}

	public void RequestReinforce()
	{
		// Refreshes the fail label before any check runs, passing 0 and the item UID.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot","g4_15",UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_ItemUID, "g4_15_0_2_0_3_FailLabel");

		// Silver is checked before materials, so a player short on both sees only the silver
		// message.
		if(IsEnoughSilver())
		{
			if(IsEnoughMaterial())
			{
				//¿⁄µø√ºµ˚ ¿˚øÎ¿Ã µ«æ˙¥Ÿ∏È ¿⁄µø¿Ã ≈∏¿Ã∏”∏¶ ¿ß«— UI∏¶ ªÁøÎ«—¥Ÿ.
				if(m_IsAuto)
				{
					// Opens the auto screen only if it is not already active, so repeated auto
					// requests do not open it again.
					if(!TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_18"))
					{
						TSingleton<UIPrefabManager>.Instance.UIOpen("g4_18", true, false);
					}

					m_IsRunning = true;
				}

				// The packet depends on where the item is: an item in storage inventory is sent
				// with its own UID. If neither the storage nor the champion check matches, no
				// packet is sent.
				if(CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemInventory(m_ItemUID)) 
				{
					//¿Œ∫•≈‰∏Æø° ¿÷¥¬ æ∆¿Ã≈€¿∫ πŸ∑Œ √Î…‰µÀ¥œ¥Ÿ.
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_IMPROVE_ITEM_BIN_1(m_ItemUID);
				}
				else if(CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID))
				{
					//∫Ø∞Êø° ¿÷¥¬ æ∆¿Ã≈€¿∫ ¿Âƒ°ŒÆ¿Ã №Ÿ≤ÙøË (¿Ãµø¿ÃπÃ¡ˆ∏¶ µ⁄∑◊ØÊ¿Ω)
					long ChampionUID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(m_ItemUID);
					// An item equipped on a champion is sent together with that champion's UID,
					// looked up from the item.
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_IMPROVE_ITEMINCMD_BIN_2(ChampionUID, m_ItemUID);
				}
			}
			else
			{
				// A failed check always ends auto mode before the system message is shown.
				DisableAutoReinforce();

				MsgSystem2.Instance.OnMessage("SYS_JEWEL_UPGRADE_FAIL");
			}
		}
		else
		{
			DisableAutoReinforce();

			MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER");
		}
	}

	public void DisableAutoReinforce()
	{
		// Clearing this first makes the cancel button go back to leaving the screen.
		m_IsRunning = false;

		GameObject autoTg = GetGameObject("g4_15_0_3_0_Auto");

		// Turns the auto toggle off on screen.
		TSingleton<CSUtilManager>.Instance.ToggleOff(autoTg);

		GameObject cancelButton = GetGameObject("g4_15_0_3_2_CancelBtn");
		if(cancelButton)
		{
			UIPanel panel = cancelButton.GetComponent<UIPanel>();

			if(panel != null)
			{
				// DestroyImmediate removes the panel component at once rather than at the end of
				// the frame.
				Object.DestroyImmediate(panel);
			}
		}

		GameObject enchantButton = GetGameObject("g4_15_0_3_1_EnchantBtn");

		// Undoes the lock that the enchant click places while auto mode is on.
		TSingleton<CSUtilManager>.Instance.SetButtonState(enchantButton, true);

		// Removes the auto screen that RequestReinforce opened.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g4_18");

		// Hides the viewcollider object whenever auto mode stops.
		TSingleton<CS2DAssetManager>.Instance.SetActiveGO("viewcollider", false);
	}
	#endregion //Custom Fucntion
}
