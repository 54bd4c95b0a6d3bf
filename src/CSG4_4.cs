/*
 * Runs an item enhancement panel: OnMsg2 stores the item's UID, and every display handler and
 * button reads that shared m_ItemUID. InitUIManager maps each control name to a handler that
 * returns text or an image name, or sets the control directly and returns None. UpdateGridControls
 * fills the material grid from the item's ItemManagement CSV row, putting silver first as a par1 0
 * entry, then caches the grid builder. The material-cell handlers read that cached builder, so
 * they show nothing until the grid has been built. The enhance button checks silver, then
 * materials, and sends an inventory or champion request; back and cancel return to the g4_1 panel
 * with the same item selected.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG4_4 : UIManager2 {
	/// <summary>
	/// Hands cleanup to Release when Unity destroys this object.
	/// </summary>
	protected override void OnDestroy() {
		Release();
	}

	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	protected override void InitUIManager() {
		// The key string must match the control's name; the method name does not matter. The grade
		// entry, for example, uses the key "g4_4_1_2_1_2_0_Grade" but calls
		// Onxxx_g4_4_1_2_1_2_Grade.
		SpecialControlHandler.Add("g4_4_1_1_1_Name", Onxxx_g4_4_1_1_1_Name);
		SpecialControlHandler.Add("g4_4_1_1_2_Label", Onxxx_g4_4_1_1_2_Label);
		SpecialControlHandler.Add("g4_4_1_2_1_0_BG_Rarity", Onxxx_g4_4_1_2_1_0_BG_Rarity);
		SpecialControlHandler.Add("g4_4_1_2_1_1_Icon", Onxxx_g4_4_1_2_1_1_Icon);
		SpecialControlHandler.Add("g4_4_1_2_1_2_0_Grade", Onxxx_g4_4_1_2_1_2_Grade);
		SpecialControlHandler.Add("g4_4_1_2_2_1_Name", Onxxx_g4_4_1_2_2_1_Name);
		SpecialControlHandler.Add("g4_4_1_2_2_2_Value", Onxxx_g4_4_1_2_2_2_Value);
		SpecialControlHandler.Add("g4_4_1_2_4_1_1_1_Name", Onxxx_g4_4_1_2_4_1_1_1_Name);
		SpecialControlHandler.Add("g4_4_1_2_4_1_1_2_Value", Onxxx_g4_4_1_2_4_1_1_2_Value);
		SpecialControlHandler.Add("g4_4_1_2_4_1_2_1_Name", Onxxx_g4_4_1_2_4_1_2_1_Name);
		SpecialControlHandler.Add("g4_4_1_2_4_1_2_2_Value", Onxxx_g4_4_1_2_4_1_2_2_Value);
		SpecialControlHandler.Add("g4_4_1_2_5_1_1_1_Name", Onxxx_g4_4_1_2_5_1_1_1_Name);
		SpecialControlHandler.Add("g4_4_1_2_5_1_1_2_Value", Onxxx_g4_4_1_2_5_1_1_2_Value);
		SpecialControlHandler.Add("g4_4_1_2_5_1_2_1_Name", Onxxx_g4_4_1_2_5_1_2_1_Name);
		SpecialControlHandler.Add("g4_4_1_2_5_1_2_2_Value", Onxxx_g4_4_1_2_5_1_2_2_Value);
		SpecialControlHandler.Add("g4_4_1_4_4_Arrow", Onxxx_g4_4_1_4_4_Arrow);
		SpecialControlHandler.Add("g4_4_1_2_6_1_Name", Onxxx_g4_4_1_2_6_1_Name);
		// The four g4_4_1_2_6_2_1_x handlers belong to material-grid cells, and they treat
		// keyValue as the cell index in m_MaterialGridBuilder, not as an item UID.
		SpecialControlHandler.Add("g4_4_1_2_6_2_1_0_BG", Onxxx_g4_4_1_2_6_2_1_0_BG);
		SpecialControlHandler.Add("g4_4_1_2_6_2_1_1_BG_Rarity", Onxxx_g4_4_1_2_6_2_1_1_BG_Rarity);
		SpecialControlHandler.Add("g4_4_1_2_6_2_1_2_Icon", Onxxx_g4_4_1_2_6_2_1_2_Icon);
		SpecialControlHandler.Add("g4_4_1_2_6_2_1_3_Amount", Onxxx_g4_4_1_2_6_2_1_3_Amount);
		SpecialControlHandler.Add("g4_4_1_3_1_1_Name", Onxxx_g4_4_1_3_1_1_Name);
		SpecialControlHandler.Add("g4_4_1_3_2_1_Name", Onxxx_g4_4_1_3_2_1_Name);

		// Button and toggle wiring runs after every control handler is registered.
		InitButtonHandler();
		InitToggleHandler();
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar) {
		// Every handler and the material list read m_ItemUID, so it takes VarKeyValue before the
		// base message handling runs.
		m_ItemUID = VarKeyValue;

		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue) {
		// The base update runs for every grid, and the material rebuild below only runs for the
		// material grid.
		base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);

		if (a_GO.name == "g4_4_1_2_6_2_Grid") {
			// Cached so the material-cell handlers and OnPressSelectUI can look up each cell's
			// SortingData2 by index later.
			m_MaterialGridBuilder = a_GridBuilder;

			// Clearing first stops an earlier item's materials from staying in the grid when the
			// panel is refreshed for a new UID.
			m_MaterialGridBuilder.ClearAndDestroy(this);

			// Each entry gets its list index as KeyValue and its TID (0 for silver) as par1. With
			// a silver cost and material TIDs 3001 and 3002, the list is [0, 3001, 3002], and
			// cells 0, 1 and 2 hold those values.
			List<long> materialList = GetMaterialItemList();
			for (int i = 0; i < materialList.Count; i++) {
				LanvoTra.SortingData2 sort = new LanvoTra.SortingData2();
				sort.KeyValue = i;
				if (materialList.Count > i) {
					sort.par1 = materialList[i];
				}
				m_MaterialGridBuilder.AddData(i, sort);
			}

			m_MaterialGridBuilder.ReMakeTable(this, false);

			// Called after the rebuild so the offset uses the final entry count and the builder's
			// cell width.
			SetGridSortingCenter(materialList.Count, m_MaterialGridBuilder._OneWidth);
		}
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	public override void OnBackButton() {
		// Only acts when a g4_1 manager exists. It resets that panel's sorting and reselects this
		// item in the EQUIP window, with a flag for whether a champion holds it.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_1")) {
			UIManager2 instance = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
			if (instance != null) {
				bool isChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
				((CSG4_1)instance).OnResetSortUI();
				((CSG4_1)instance).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, isChampion);
			}
		}
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	protected void InitButtonHandler() {
		// The handler is named by a string, so renaming OnClick_g4_4_1_3_1_EnchantBtn or
		// OnClick_g4_4_1_3_2_CancelBtn must be matched here.
		EventButtonAdder_ParamGameObject("g4_4_1_3_1_EnchantBtn", "OnClick_g4_4_1_3_1_EnchantBtn");
		EventButtonAdder_ParamGameObject("g4_4_1_3_2_CancelBtn", "OnClick_g4_4_1_3_2_CancelBtn");
	}
	protected void InitToggleHandler() {
	}

	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private void OnClick_g4_4_1_3_1_EnchantBtn(GameObject a_GO) {
		// 강화요청 처리 -> 재료수 체크 후 요청.
		if (IsEnoughSilver()) {
			// 재료 보유량 체크
			if (IsEnoughMaterial()) {
				// 인벤/챔프 분기하여 적용 -> 인벤의 경우.
				if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemInventory(m_ItemUID)) {
					// Silver is checked before materials, so a player short of both sees only the
					// silver message. An inventory item sends its UID and m_OptionKeep.
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_ENHANCE_ITEM_BIN_2(m_ItemUID, m_OptionKeep);
				}
				// 챔프의 경우.
				else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID)) {
					// A champion request also needs the champion that has the item equipped, found
					// from the item UID. An item in neither inventory nor champion storage sends
					// nothing and shows no message.
					long championId = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(m_ItemUID);

					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_ENHANCE_ITEMINCMD_BIN_3(championId, m_ItemUID, m_OptionKeep);
				}
			}
			else {
				// Shown when any required material is missing or short.
				MsgSystem2.Instance.OnMessage("SYS_LACK_PROMOTION_MATERIAL_NoSelect", 0, 0, null);
			}
		}
		else {
			// Shown when the silver cost is greater than the player's silver.
			MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null);
		}
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private void OnClick_g4_4_1_3_2_CancelBtn(GameObject a_GO) {
		// Same return path as OnBackButton: reset g4_1's sorting and reselect this item in its
		// EQUIP view.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_1")) {
			UIManager2 instance = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
			if (instance != null) {
				bool isChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
				((CSG4_1)instance).OnResetSortUI();
				((CSG4_1)instance).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, isChampion);
			}
		}
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Appends the current enchant level only when it is above zero. Name "Sword" at level 3
		// gives "Sword +3"; at level 0 it gives "Sword". A keyValue of zero or less gives an empty
		// string.
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			result = CSItemBasicInfo.Instance.GetItemName(keyValue);
			long currEnchant = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
			if (currEnchant > 0) {
				result = result + " +" + currEnchant;
			}
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;
		// Static localized label, shown whatever the key.
		return CSUtils.GetLocalString("CSG4_4__1");
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Background image name comes from the item UID; no UID means no image.
		resultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		if (keyValue > 0) {
			result = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(keyValue);
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.ImageName;

		string result = string.Empty;
		if (keyValue > 0) {
			result = CSItemBasicInfo.Instance.GetItemIconName(keyValue);
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_1_2_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		// Returns None and an empty string because it updates the grade grid on the GameObject
		// directly. It skips inactive objects and empty keys.
		a_ResultType = ScriptNameType.None;

		if (a_GO.activeInHierarchy && a_KeyValue > 0) {
			TSingleton<CSUIManagerUtils>.Instance.UpdateItemGradeGrid(a_GO, a_KeyValue);
		}
		return string.Empty;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			// The label appears only when there is an item, matching the value next to it.
			result = CSUtils.GetLocalString("CSG4_4__2");
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;

		// Produces color code + type name + "[-]". The "[-]" closes NGUI's color run so later text
		// keeps its own color. The color comes from the item's current grade TID, which is looked
		// up from the item's TID.
		StringBuilder result = new StringBuilder();
		if (keyValue > 0) {
			long tid = CSItemBasicInfo.Instance.GetItemTID(keyValue);
			long rarity = CSItemBasicInfo.Instance.GetItemRarity(keyValue);
			long gradetid = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tid);

			result.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(gradetid));
			result.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", tid));
			result.Append("[-]");
		}
		return result.ToString();
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_4_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// GetItemBaseAbilityName fills two names; this row keeps the first and the
		// g4_4_1_2_4_1_2_1 row keeps the second.
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			string szBaseAbilityName1, szBaseAbilityName2;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out szBaseAbilityName1, out szBaseAbilityName2);

			result = szBaseAbilityName1;
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_4_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// The value is computed at the item's current enchant level; the first of the two outputs
		// goes in this row.
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			string szBaseAbilityValue1, szBaseAbilityValue2;
			long enhanceLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, enhanceLv, out szBaseAbilityValue1, out szBaseAbilityValue2);

			result = szBaseAbilityValue1;
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_4_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			string szBaseAbilityName1, szBaseAbilityName2;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out szBaseAbilityName1, out szBaseAbilityName2);

			result = szBaseAbilityName2;
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_4_1_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Second ability value at the current enchant level; it is empty when the lookup gives no
		// second value.
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			string szBaseAbilityValue1, szBaseAbilityValue2;
			long enhanceLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, enhanceLv, out szBaseAbilityValue1, out szBaseAbilityValue2);

			result = szBaseAbilityValue2;
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_5_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Uses the same base-ability lookup as the rows above and keeps the first name.
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			string szEnhanceAbilityName1, szEnhanceAbilityName2;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out szEnhanceAbilityName1, out szEnhanceAbilityName2);

			result = szEnhanceAbilityName1;
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_5_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Shows "?" instead of a number whenever the first ability value is non-empty, and nothing
		// otherwise, so this row is blank for items without that value.
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			string szEnhanceAbilityValue1, szEnhanceAbilityValue2;
			long enhanceLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, enhanceLv, out szEnhanceAbilityValue1, out szEnhanceAbilityValue2);

			if (!string.IsNullOrEmpty(szEnhanceAbilityValue1)) {
				result = "?";
			}
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_5_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Second base-ability name, the partner of the "?" value row below.
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			string szEnhanceAbilityName1, szEnhanceAbilityName2;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(keyValue, out szEnhanceAbilityName1, out szEnhanceAbilityName2);

			result = szEnhanceAbilityName2;
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_5_1_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// "?" appears only when a second ability value exists, the same condition that moves the
		// arrow to y 45.
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		if (keyValue > 0) {
			string szEnhanceAbilityValue1, szEnhanceAbilityValue2;
			long enhanceLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, enhanceLv, out szEnhanceAbilityValue1, out szEnhanceAbilityValue2);

			if (!string.IsNullOrEmpty(szEnhanceAbilityValue2)) {
				result = "?";
			}
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_4_4_Arrow(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Positions the arrow instead of returning content. y becomes 55 when there is no second
		// ability value and 45 when there is one, while x and z stay unchanged. Nothing moves when
		// keyValue is zero or less.
		resultType = ScriptNameType.None;

		string result = string.Empty;
		if (keyValue > 0) {
			string szEnhanceAbilityValue1, szEnhanceAbilityValue2;
			long enhanceLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(keyValue, enhanceLv, out szEnhanceAbilityValue1, out szEnhanceAbilityValue2);

			Vector3 localPos = cgo.transform.localPosition;
			if (string.IsNullOrEmpty(szEnhanceAbilityValue2)) {
				localPos.y = 55f;
			}
			else {
				localPos.y = 45f;
			}
			cgo.transform.localPosition = localPos;
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Localized header for the material section; it does not depend on keyValue.
		resultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		result = CSUtils.GetLocalString("CSG4_4__4");
		
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_6_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Each cell starts transparent and becomes opaque only if the grid holds data for this
		// index. This keeps unused cells invisible. Press and release events are added only for
		// cells with data.
		resultType = ScriptNameType.None;

		string result = string.Empty;

		TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0f);

		LanvoTra.SortingData2 sort;
		if (m_MaterialGridBuilder != null &&
			m_MaterialGridBuilder.GetSortData((int)keyValue, out sort)) {

			// The handler names are passed as strings, and the press and release calls come back
			// into OnPressSelectUI and OnReleaseSelectUI with keyValue as the index.
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent(keyValue, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
			
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1f);
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_6_2_1_1_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// The silver entry (par1 0) gets no rarity background; only material TIDs above zero get
		// one, looked up by TID rather than UID.
		resultType = ScriptNameType.ImageName;

		string result = string.Empty;
		LanvoTra.SortingData2 sort;
		if (m_MaterialGridBuilder != null &&
			m_MaterialGridBuilder.GetSortData((int)keyValue, out sort)) {

			if (sort.par1 > 0) {
				result = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(sort.par1);
			}
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_6_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.ImageName;

		string result = string.Empty;
		LanvoTra.SortingData2 sort;
		if (m_MaterialGridBuilder != null &&
			m_MaterialGridBuilder.GetSortData((int)keyValue, out sort)) {

			// par1 0 marks the silver entry and gets the silver money icon; a positive par1 is an
			// item TID whose icon comes from the Item CSV's ITEM_ICON column.
			if (sort.par1 == 0) {
				result = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.SILVER);
			}
			else if (sort.par1 > 0) {
				result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", sort.par1);
			}
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_2_6_2_1_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;

		string result = string.Empty;
		LanvoTra.SortingData2 sort;
		if (m_MaterialGridBuilder != null &&
			m_MaterialGridBuilder.GetSortData((int)keyValue, out sort)) {

			// The text starts in the default label color and turns red when the player is short.
			string szColor = CSReadOnly.LBL_COLOR_HEX_DEFAULT;
			if (sort.par1 == 0) {
				// The silver cell shows only the cost, in N0 format. A cost of 1500 with 1000
				// owned shows "1,500" in red, using the current culture's digit grouping.
				long silver = GetEnchantRequestSilver(m_ItemUID);
				long mySilver = CSPlayer.Instance.GetPlayerData(0, PLAYER_DATA_SILVER);
				if (silver > mySilver) {
					szColor = CSReadOnly.LBL_COLOR_HEX_BASE_RED;
				}
				result = string.Format(szColor + "{0:N0}[-]", silver);
			}
			else if (sort.par1 > 0) {
				long bttValue = 0;
				// The required amount is found by TID, because empty slots are left out of the
				// list and a grid index may not match a CSV slot number.
				long requestItemAmount = GetEnchantItemAmountByTID(m_ItemUID, sort.par1);
				LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(sort.par1);
				// A material the player does not own counts as 0 owned, so a requirement of 5
				// shows "0/5" in red.
				if (item != null) {
					bttValue = item.GetVarValue(ITEM_VAR_AMOUNT);
				}

				// Shows owned/required, for example 2 owned of 5 required as red "2/5". The owned
				// part is formatted by GetString_Currency and the required part with N0.
				if (requestItemAmount > bttValue) {
					szColor = CSReadOnly.LBL_COLOR_HEX_BASE_RED;
					result = szColor;
					result += CSUtils.Instance.GetString_Currency(bttValue);
					result += string.Format("/{0:N0}[-]", requestItemAmount);
				}
				else {
					result = szColor;
					result += CSUtils.Instance.GetString_Currency(bttValue);
					result += string.Format("/{0:N0}[-]", requestItemAmount);
				}
			}
		}
		return result;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Static localized caption for the enhance button.
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_4__5");
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	private string Onxxx_g4_4_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Static localized caption for the cancel button.
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_4__6");
	}



	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	void SetGridSortingCenter(long a_Count, float a_Interval) {
		// Moves the grid left by half the span between the first and last cell. Three cells at
		// interval 100 put x at -(2*100/2) = -100, and one cell puts it at 0. A count of zero
		// leaves the grid where it is; y is kept and z is set to 0.
		if (a_Count > 0) {
			Transform trans = GetUIGameObject("g4_4_1_2_6_2_Grid");
			if (trans != null) {
				trans.localPosition = new Vector3(-(((float)a_Count - 1f) * a_Interval / 2f), trans.localPosition.y, 0f);
			}
		}
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	List<long> GetMaterialItemList() {
		// Index 0 holds the silver entry only when the cost is positive. Material TIDs follow in
		// slot order from 1 to DEF_ITEM_MNG_COLUMN_COUNT, and zero-TID slots are skipped.
		List<long> materialList = new List<long>();

		long requestSilver = GetEnchantRequestSilver(m_ItemUID);
		if (requestSilver > 0) {
			materialList.Add(0);
		}

		for (int i = 1, maxMatCount = (int)CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; i <= maxMatCount; i++) {
			long itemTid = GetEnchantItemTID(m_ItemUID, i);

			if (itemTid > 0) {
				materialList.Add(itemTid);
			}
		}
		return materialList;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	long GetEnchantRequestSilver(long a_ItemUID) {
		long silver = 0;
		// Returns 0 when the UID is zero or negative, or when the item has no ItemManagement row.
		// GetMaterialItemList then leaves out the silver entry, and IsEnoughSilver passes for any
		// balance of 0 or more.
		if (a_ItemUID > 0) {
			long itemManagementTid = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
			if (itemManagementTid > 0) {
				silver = CSVDataParser.Instance.GetCSVIntData(
					"ItemManagement",
					"ITEM_MNG_ENH_REQ_SILVER",
					itemManagementTid);
			}
		}
		return silver;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	long GetEnchantItemTID(long a_ItemUID, long a_ItemKEY) {
		long tid = 0;
		// A slot TID is read only for items where IsItemPromotion is true; otherwise every slot
		// reads as 0 and no materials are listed or required.
		if (CSItemBasicInfo.Instance.IsItemPromotion(a_ItemUID)) {
			long itemManagementTid = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
			if (itemManagementTid > 0) {
				// The slot number is appended to the column name, so slot 2 reads column
				// "ITEM_MNG_ENH_REQ_ITEM_2" from the item's ItemManagement row.
				string szColumnName = "ITEM_MNG_ENH_REQ_ITEM_" + a_ItemKEY;
				tid = CSVDataParser.Instance.GetCSVIntData(
							"ItemManagement",
							szColumnName,
							itemManagementTid);
			}
		}
		return tid;
	}
	/// <summary>
	/// Scans the slots in order and returns the amount of the first slot holding this TID. If two
	/// slots name the same TID, only the first slot's amount is returned. A TID in no slot gives 0.
	/// </summary>
	private long GetEnchantItemAmountByTID(long a_ItemUID, long a_ItemTID) {
		for (int i = 1, maxMatCount = (int)CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; i <= maxMatCount; i++) {
			if (GetEnchantItemTID(a_ItemUID, i) == a_ItemTID) {
				return GetEnchantItemAmount(a_ItemUID, i);
			}
		}
		return 0;
	}
	long GetEnchantItemAmount(long a_ItemUID, long a_ItemKEY) {
		long amount = 0;
		if (CSItemBasicInfo.Instance.IsItemPromotion(a_ItemUID)) {
			long itemManagementTid = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
			if (itemManagementTid > 0) {
				// Reads the amount column paired with the item column of the same slot number,
				// such as "ITEM_MNG_ENH_REQ_AMOUNT_2" for slot 2.
				string szColumnName = "ITEM_MNG_ENH_REQ_AMOUNT_" + a_ItemKEY;
				amount = CSVDataParser.Instance.GetCSVIntData(
							"ItemManagement",
							szColumnName,
							itemManagementTid);
			}
		}
		return amount;
	}

	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	bool IsEnoughSilver() {
		// An exact balance is enough: a cost of 1000 with 1000 owned passes, and only a cost above
		// the balance fails.
		long requestSilver = GetEnchantRequestSilver(m_ItemUID);
		long mySilver = CSPlayer.Instance.GetPlayerData(0, PLAYER_DATA_SILVER);
		if (requestSilver > mySilver) {
			return false;
		}
		return true;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	bool IsEnoughMaterial() {
		// Every non-empty slot must name an item the player owns with at least the required
		// amount. A missing item fails at once. An item with no slots, or one where
		// IsItemPromotion is false, passes.
		for (int i = 1, maxMatCount = (int)CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; i <= maxMatCount; i++) {
			long itemTid = GetEnchantItemTID(m_ItemUID, i);
			if (itemTid > 0) {
				LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(itemTid);
				if (item != null) {
					long requestItemAmount = GetEnchantItemAmount(m_ItemUID, i);
					long bttValue = item.GetVarValue(ITEM_VAR_AMOUNT);

					if (requestItemAmount > bttValue) {
						return false;
					}
				}
				else {
					return false;
				}
			}
		}
		return true;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	bool IsChangableOption(long a_ItemUID) {
		// True when the item's rarity is at or above ITEM_RARITY_UNIQUE.
		long ItemRarity = CSItemBasicInfo.Instance.GetItemRarity(a_ItemUID);
		if (ItemRarity >= ITEM_RARITY_UNIQUE) {
			return true;
		}
		return false;
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	public void OnPressSelectUI(GameObject a_GO, long a_Index) {
		LanvoTra.SortingData2 sort;
		// Opens the s4_6 view with the material TID while a material cell is pressed. The silver
		// cell (par1 0) opens nothing.
		if (m_MaterialGridBuilder.GetSortData((int)a_Index, out sort) && sort.par1 > 0) {
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, sort.par1, false);
		}
	}
	//-----------------------------------------------------------------------------------------------
	//##################################################
	//##################################################
	//-----------------------------------------------------------------------------------------------
	void OnReleaseSelectUI(GameObject a_GO, long a_Index) {
		// Closes s4_6 on release, but only if it is open.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6")) {
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
	}



	/// <summary>
	/// Player-data key used for every read of the player's silver.
	/// </summary>
	private const long PLAYER_DATA_SILVER = 10022;
	/// <summary>
	/// Item variable key read to get how many of an owned item the player holds.
	/// </summary>
	private const long ITEM_VAR_AMOUNT = 11;
	/// <summary>
	/// Rarity threshold for IsChangableOption; values at or above it pass.
	/// </summary>
	private const long ITEM_RARITY_UNIQUE = 20;

	// GlobalVals..
	private long m_ItemUID;
	/// <summary>
	/// Null until UpdateGridControls sees the material grid. The cell handlers check for null and
	/// show nothing before then.
	/// </summary>
	private NGUIGridBuilder m_MaterialGridBuilder = null;
	/// <summary>
	/// Option-keep flag sent with both the inventory and the champion enhance request; it starts at
	/// 0.
	/// </summary>
	private int m_OptionKeep = 0;
}
