/*
 * A detail panel for a single jewel item, keyed by the item UID that arrives through OnMsg2, plus
 * a small panel for cancelling auto reinforcement. On setup, CSG4_17 binds named controls to
 * handler methods, which the base UI manager calls to get a text or image name, and wires its
 * buttons. Those buttons open an abilities panel, request a jewel change when the player has
 * enough gold, or refresh the g4_13 jewel list. CSG4_18 shows two localized labels, and its cancel
 * button turns off auto reinforcement on the g4_15 panel and re-enables the "viewcollider" object.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSG4_17 : UIManager2
{
	/// <summary>
	/// UID of the item being shown; every handler that reads item data returns an empty result
	/// while this is zero or negative.
	/// </summary>
	private long m_ItemUID;

	private NGUIGridBuilder m_GridBuilder;


	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Each key is a control name in the prefab and each handler returns that control's content.
	/// The out ScriptNameType marks the result as display text or as an image name. The handler
	/// method names do not match the g4_17 control names, so the key string is what ties a control
	/// to its method.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g4_17_0_1_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_1_1_Name));
		SpecialControlHandler.Add("g4_17_0_1_1_Label", new ProcessSpecialControlFn(Onxxx_g4_11_1_1_2_Label));
		SpecialControlHandler.Add("g4_17_0_2_0_1_Rarity", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_1_0_BG_Rarity));
		SpecialControlHandler.Add("g4_17_0_2_0_2_Icon", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_1_1_Icon));
		SpecialControlHandler.Add("g4_17_0_2_1_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_2_1_Name));
		SpecialControlHandler.Add("g4_17_0_2_1_1_Value", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_2_2_Value));
		SpecialControlHandler.Add("g4_17_0_2_2_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_3_1_Name));
		SpecialControlHandler.Add("g4_17_0_2_2_1_Value", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_3_2_Value));
		SpecialControlHandler.Add("g4_17_0_2_3_0_0_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_4_1_1_1_Name));
		SpecialControlHandler.Add("g4_17_0_2_3_0_0_1_Value", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_4_1_1_2_Value));
		SpecialControlHandler.Add("g4_17_0_2_4_0_0_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_5_1_1_1_Name));
		SpecialControlHandler.Add("g4_17_0_2_5_0_2_Amount", new ProcessSpecialControlFn(Onxxx_g4_11_1_2_6_2_1_3_Amount));
		SpecialControlHandler.Add("g4_17_0_3_0_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_3_1_1_Name));
		SpecialControlHandler.Add("g4_17_0_3_1_0_Name", new ProcessSpecialControlFn(Onxxx_g4_11_1_3_2_1_Name));

		InitButtonHandler();
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// Only positive values replace the UID, so a message carrying zero keeps the item already
		// shown.
		if (VarKeyValue > 0) m_ItemUID = VarKeyValue;
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	/// <summary>
	/// Back and Cancel both refresh the g4_13 jewel list in NORMAL mode with the current item, and
	/// only when g4_13 is active.
	/// </summary>
	public override void OnBackButton()
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13") == true)
		{
			UIManager2 cUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
			if (cUIManager != null) ((CSG4_13)cUIManager).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
		}
	}

	protected void InitButtonHandler()
	{ 
		EventButtonAdder("g4_17_0_1_2_AbilitiesBtn", "OnClick_g4_17_0_1_2_AbilitiesBtn");
		EventButtonAdder_ParamGameObject("g4_17_0_3_0_TransformBtn", "OnClick_g4_17_0_3_0_TransformBtn");	// 변경하기
		EventButtonAdder_ParamGameObject("g4_17_0_3_1_CancelBtn", "OnClick_g4_11_1_3_2_CancelBtn");
	}

	/// <summary>
	/// The panel is opened with the item UID before its grid is updated, so the grid is built for
	/// that item.
	/// </summary>
	void OnClick_g4_17_0_1_2_AbilitiesBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g4_21", 0, m_ItemUID);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g4_21", "g4_21_0_2_0_0_Grid", 0);
	}

	/// <summary>
	/// Only gold is checked here. The request carries both the UID that GetEquipItemIDToChampion
	/// returns for this item and the item UID. When gold is short, a system message is shown and no
	/// request is sent.
	/// </summary>
	void OnClick_g4_17_0_3_0_TransformBtn(GameObject a_GO)
	{
		if (IsEnoughGold() == true)
		{
			long WarriorUID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(m_ItemUID);
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CHANGE_JEWEL_PAR2(WarriorUID, m_ItemUID);
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null);
		}
	}

	void OnClick_g4_11_1_3_2_CancelBtn(GameObject a_GO)
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13") == true)
		{
			UIManager2 cUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
			if (cUIManager != null) ((CSG4_13)cUIManager).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
		}
	}

	#region xxxPar

	/// <summary>
	/// Appends the enchant level only when it is above zero; for example, a name "Ruby" with level
	/// 3 becomes "Ruby +3", and level 0 leaves "Ruby".
	/// </summary>
	string Onxxx_g4_11_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;
		if (m_ItemUID > 0)
		{
			retStr = CSItemBasicInfo.Instance.GetItemName(m_ItemUID);
			long ItemEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
			if (ItemEnchantLV > 0) retStr = retStr + " +" + ItemEnchantLV.ToString();
		}
		return retStr;
	}

	string Onxxx_g4_11_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_11__1");
	}

	/// <summary>
	/// Maps the item's rarity to a background image name for the rarity frame.
	/// </summary>
	string Onxxx_g4_11_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string retStr = string.Empty;
		if (m_ItemUID > 0)
		{
			long ItemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
			retStr = CSItemBasicInfo.Instance.GetRarityBGString(ItemRarity);
		}
		return retStr;
	}

	string Onxxx_g4_11_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string retStr = string.Empty;
		if (m_ItemUID > 0)
		{
			retStr = CSItemBasicInfo.Instance.GetItemIconName(m_ItemUID);
		}
		return retStr;
	}

	string Onxxx_g4_11_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;
		if (m_ItemUID > 0)
		{
			retStr = CSUtils.GetLocalString("CSG4_11__2");
		}
		return retStr;
	}

	/// <summary>
	/// Builds rarity colour prefix + type text from the Item table + "[-]"; in NGUI markup "[-]"
	/// ends the colour the prefix started, so later text keeps its own colour.
	/// </summary>
	string Onxxx_g4_11_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder retStr = new StringBuilder();
		if (m_ItemUID > 0)
		{
			long ItemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
			long ItemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
			retStr.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(ItemRarity));
			retStr.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", ItemTID));
			retStr.Append("[-]");
		}
		return retStr.ToString();
	}

	string Onxxx_g4_11_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;
		if (m_ItemUID > 0)
		{
			retStr = CSUtils.GetLocalString("CSG4_11__3");
		}
		return retStr;
	}

	/// <summary>
	/// Same colour wrapping as the type value, but the text comes from the rarity column of the
	/// Item table.
	/// </summary>
	string Onxxx_g4_11_1_2_3_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder retStr = new StringBuilder();
		if (m_ItemUID > 0)
		{
			long ItemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
			long ItemRarity = CSItemBasicInfo.Instance.GetItemRarity(m_ItemUID);
			retStr.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(ItemRarity));
			retStr.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", ItemTID));
			retStr.Append("[-]");
		}
		return retStr.ToString();
	}

	string Onxxx_g4_11_1_2_4_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;
		if (m_ItemUID > 0)
		{
			string AbilName, AbilFormula;
			CSItemBasicInfo.Instance.GetItemBaseAbilityName(m_ItemUID, out AbilName, out AbilFormula);
			retStr = AbilName;
		}
		return retStr;
	}

	/// <summary>
	/// The displayed base ability value depends on the current enchant level, so it changes after
	/// enchanting while the name does not.
	/// </summary>
	string Onxxx_g4_11_1_2_4_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;
		if (m_ItemUID > 0)
		{
			string AbilStr, AbilFormula;
			long ItemEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(m_ItemUID, ItemEnchantLV, out AbilStr, out AbilFormula);
			retStr = AbilStr;
		}
		return retStr;
	}

	/// <summary>
	/// Always returns "?", whether or not an item is set.
	/// </summary>
	string Onxxx_g4_11_1_2_5_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;
		retStr = "?";
		return retStr;
	}

	/// <summary>
	/// Looks up the ability value of the template at ItemTID + 1 at the current enchant level. It
	/// returns empty when the TID is not positive or when that lookup gives no text.
	/// </summary>
	string Onxxx_g4_11_1_2_5_1_1_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;
		if (m_ItemUID > 0)
		{
			string AbilStr, AbilFormula;
			long ItemEnchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
			long ItemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
			if (ItemTID > 0)
			{
				CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(ItemTID + 1, ItemEnchantLV, out AbilStr, out AbilFormula);
				if (string.IsNullOrEmpty(AbilStr) == false)
				{
					retStr = AbilStr;
				}
			}
		}
		return retStr;
	}

	/// <summary>
	/// The price turns red when the player has less gold than the change price; equal amounts count
	/// as enough, matching IsEnoughGold. "{0:N0}" adds group separators, so 12500 shows as "12,500"
	/// under an English culture. When the price is zero or less, only the colour prefix is
	/// returned, without a number or closing tag.
	/// </summary>
	string Onxxx_g4_11_1_2_6_2_1_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder retStr = new StringBuilder();
		long PlayerGold = CSPlayer.Instance.GetMyGold();
		long ItemGold = CSItemBasicInfo.Instance.GetPriceJewelTransform();
		if (PlayerGold >= ItemGold)
		{
			retStr.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
		}
		else
		{
			retStr.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
		}
		if (ItemGold > 0)
		{
			retStr.Append(string.Format("{0:N0}", ItemGold));
			retStr.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
		}
		return retStr.ToString();
	}

	string Onxxx_g4_11_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_17__1");
	}

	string Onxxx_g4_11_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_17__2");
	}

	#endregion //xxxPar



	#region in UI

	/// <summary>
	/// Slot 1 is always included. Slots 2 to 4 are added when the ItemManagement row lists both a
	/// material TID and an amount above zero in column i (1 to 3). For example, if only column 1 is
	/// filled, the result is [1, 2]. With no management row, the result is [1].
	/// </summary>
	List<long> GetItemIndexList(long a_ItemUID)
	{
		List<long> OpendIndexList = new List<long>();
		for (int i = 0; i < 4; i++)
		{
			if (i == 0)
			{
				OpendIndexList.Add(i + 1);
			}
			else
			{
				long ItemManageMentTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
				if (ItemManageMentTID > 0)
				{
					long ReqMaterialCount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_AMOUNT_" + i.ToString(), ItemManageMentTID);
					long ReqMaterialTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_ITEM_" + i.ToString(), ItemManageMentTID);
					if (ReqMaterialTID > 0 && ReqMaterialCount > 0)
					{
						OpendIndexList.Add(i + 1);
					}
				}
			}
		}
		return OpendIndexList;
	}

	/// <summary>
	/// True when gold is at least the jewel change price, so a price of zero or less always passes.
	/// </summary>
	bool IsEnoughGold()
	{
		bool ret = false;
		long PlayerGold = CSPlayer.Instance.GetMyGold();
		long ItemGold = CSItemBasicInfo.Instance.GetPriceJewelTransform();
		if (PlayerGold >= ItemGold)
		{
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// Checks only the first material column; it returns false when the item has no management row
	/// or that column has no material.
	/// </summary>
	bool IsEnoughMaterial()
	{
		bool ret = false;
		long ItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
		if (ItemManagementTID > 0)
		{
			long ReqMaterialTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_ITEM_1", ItemManagementTID);
			if (ReqMaterialTID > 0)
			{
				long HaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(ReqMaterialTID);
				long ReqMaterialCount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SMT_REQ_AMOUNT_1", ItemManagementTID);
				if (HaveMaterialCount >= ReqMaterialCount)
				{
					ret = true;
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Returns true when the item has no management row. Otherwise it checks columns 1 to 3 in
	/// order and stops at the first material whose required amount exceeds the amount held. It then
	/// shows the message linked to that material TID, or no message for any other TID.
	/// </summary>
	bool CheckEnoughMaterial()
	{
		bool retFlag = true;
		long ItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
		if (ItemManagementTID > 0)
		{
			long MissingMaterialItemTID = 0;
			for (int i = 1; i <= 3; i++)
			{
				string ReqMaterialTIDstr = "ITEM_MNG_SMT_REQ_ITEM_" + i;
				string ReqMaterialCountstr = "ITEM_MNG_SMT_REQ_AMOUNT_" + i;
				long ReqMaterialTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", ReqMaterialTIDstr, ItemManagementTID);
				if (ReqMaterialTID > 0)
				{
					long HaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(ReqMaterialTID);
					long ReqMaterialCount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", ReqMaterialCountstr, ItemManagementTID);
					if (ReqMaterialCount > HaveMaterialCount)
					{
						MissingMaterialItemTID = ReqMaterialTID;
						retFlag = false;
						break;
					}
				}
			}

			if (retFlag == false)
			{
				if (MissingMaterialItemTID == 71027L)
				{
					MsgSystem2.Instance.OnMessage("SYS_LACK_ENCHANT_MATERIAL", 0, 0, null, null, null);
				}
				else if (MissingMaterialItemTID == 71011L)
				{
					MsgSystem2.Instance.OnMessage("SYS_LACK_REINFORCE_MATERIAL_NoSelect", 0, 0, null, null, null);

				}
				else if (MissingMaterialItemTID == 71031L)
				{
					MsgSystem2.Instance.OnMessage("SYS_LACK_ENCHANT_IRON", 0, 0, null, null, null);
				}
			}
		}

		return retFlag;
	}


	/// <summary>
	/// Opens the s4_6 panel for a positive item TID; OnReleaseSelectUI closes it again, so the two
	/// form a press/release pair.
	/// </summary>
	public void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
	{
		if (a_ItemTID > 0)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID);
		}
	}

	void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6") == true)
		{
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
	}

	#endregion //in UI
}


public class CSG4_18 : UIManager2
{
	private long m_ItemUID;

	private NGUIGridBuilder m_MaterialGridBuilder;

	private bool m_IsAuto;							// 자동
	private bool m_IsRunning;						// 강화 중

	/// <summary>
	/// Releases the manager's resources when the object is destroyed.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Binds the title and label controls to their localized strings, then wires the cancel button.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g4_18_1_0_Name", new ProcessSpecialControlFn(Onxxx_g4_18_1_0_Name));
		SpecialControlHandler.Add("g4_18_2_1_Label", new ProcessSpecialControlFn(Onxxx_g4_18_2_1_Label));

		InitButtonHandler();
	}

	/// <summary>
	/// Left empty, so the back button has no effect while this panel is the current one.
	/// </summary>
	public override void OnBackButton() { }

	protected void InitButtonHandler()
	{
		// The button name and the handler name differ; the handler string must match the method
		// name below for the button to call it.
		EventButtonAdder("g4_18_1_CancelBtn", "OnClick_g4_3_1_3_2_CancelBtn");
	}

	/// <summary>
	/// The cast of the g4_15 manager is null-checked so cancelling still works when that panel is
	/// not loaded. The "viewcollider" object is re-enabled whether or not auto reinforcement was
	/// turned off.
	/// </summary>
	void OnClick_g4_3_1_3_2_CancelBtn()
	{
		CSG4_15 cUIManager = (CSG4_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_15");
		if (cUIManager != null)
		{
			cUIManager.DisableAutoReinforce();
		}
		TSingleton<CS2DAssetManager>.Instance.SetActiveGO("viewcollider", true);
	}

	#region xxxPar

	string Onxxx_g4_18_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_3__6");
	}

	string Onxxx_g4_18_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_18__1");
	}


	#endregion //xxxPar
}
