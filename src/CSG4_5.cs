/*
 * Drives an item remodel screen: it fills named UI controls with text and sprites for one item,
 * builds a row of cost cells for silver and materials, and sends a remodel request once the player
 * confirms. The item UID arrives through OnMsg2 and is kept in m_ItemUID. When the UID changes,
 * m_OptionIndex is reloaded from the remodel effect the item already stores. Option toggles and
 * remodel buttons set m_OptionIndex, m_CashType and m_RemodelType, and OnUpdateConfirm reads all
 * four fields to build the request, so they must be set before it runs. Whether the chosen option
 * is special (a row other than the one the item stores) decides whether ItemManagement lookups
 * read the RMD or the SPR columns for gold, silver and materials.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG4_5 : UIManager2
{
	// Declaration & Definition
	#region User Define Enum
	private enum OPTION_STATE
	{
		/// <summary>
		/// NONE is the state for an option row when the item already stores a different remodel
		/// option. The row stays clickable, but it gets its own sprite and is toggled off; see
		/// SetOptionState.
		/// </summary>
		NONE = 0,
		DEFAULT,
		SELECT,
		DISABLE,
	}
	#endregion
	/// <summary>
	/// UID of the item on screen, taken from the key value of OnMsg2. 0 means no item, and the
	/// lookups below return empty or 0 while it is not positive.
	/// </summary>
	private long m_ItemUID = 0;
	/// <summary>
	/// Builder for the material cost grid, adopted in UpdateGridControls and dropped on UI_UPDATE.
	/// The grid cell handlers read rows from it by index, so they return empty while it is null.
	/// </summary>
	private NGUIGridBuilder m_MaterialGridBuilder = null;
	/// <summary>
	/// Selected option row: 1 to 4 from the toggles, 1 or 2 from the remodel buttons, or 0 when
	/// nothing is selected. It is compared with the item's stored remodel effect to decide the
	/// special state, so changing it changes every cost lookup below.
	/// </summary>
	private long m_OptionIndex = 0;
	/// <summary>
	/// Payment mode sent with the request: 0 pays with material and 1 pays with gold.
	/// OnUpdateConfirm clears notice flags only when it is 1.
	/// </summary>
	private long m_CashType = 0;
	/// <summary>
	/// Request kind sent with the request: 0 for the full remodel button, which reads RMD columns,
	/// and 1 for the value-only button, which reads SPR columns.
	/// </summary>
	private long m_RemodelType = 0;
	//=====================================================

	//	Unity Call Back Function
	//=====================================================
	#region Unity Call Back Function
	protected override void OnDestroy()
	{
		Release();
	}
	#endregion
	//=====================================================

	//	UIManager
	//=====================================================
	protected override void InitUIManager()
	{
		// Each key is a control name, and its handler returns the text or sprite name for that
		// control. The out result type marks the string as a label, an image name or nothing to
		// apply.
		SpecialControlHandler.Add("g4_5_1_1_1_Name", Onxxx_g4_5_1_1_1_Name);
		SpecialControlHandler.Add("g4_5_1_1_2_Label", Onxxx_g4_5_1_1_2_Label);

		SpecialControlHandler.Add("g4_5_1_2_1_0_BG_Rarity", Onxxx_g4_5_1_2_1_0_BG_Rarity);
		SpecialControlHandler.Add("g4_5_1_2_1_1_Icon", Onxxx_g4_5_1_2_1_1_Icon);
		SpecialControlHandler.Add("g4_5_1_2_1_2_0_Grade", Onxxx_g4_5_1_2_1_2_Grade);
		SpecialControlHandler.Add("g4_5_1_2_2_1_Name", Onxxx_g4_5_1_2_2_1_Name);
		SpecialControlHandler.Add("g4_5_1_2_2_2_Value", Onxxx_g4_5_1_2_2_2_Value);
		SpecialControlHandler.Add("g4_5_1_2_3_1_Name", Onxxx_g4_5_1_2_3_1_Name);

		SpecialControlHandler.Add("g4_5_1_2_8_0_Icon", Onxxx_g4_5_1_2_8_0_Icon);
		SpecialControlHandler.Add("g4_5_1_2_8_1_Label", Onxxx_g4_5_1_2_8_1_Label);
		SpecialControlHandler.Add("g4_5_1_2_8_2_Label", Onxxx_g4_5_1_2_8_2_Label);
		// Options
		SpecialControlHandler.Add("g4_5_1_2_4_1_Label", Onxxx_g4_5_1_2_4_1_Label);
		SpecialControlHandler.Add("g4_5_1_2_4_2_Label", Onxxx_g4_5_1_2_4_2_Label);
		SpecialControlHandler.Add("g4_5_1_2_4_3_Label", Onxxx_g4_5_1_2_4_3_Label);

		// Remodel rows _0_ and _1_ map to option indices 1 and 2. That is why the row _0_ label is
		// bound to the index-1 handler and the row _1_ label to the index-2 handler.
		SpecialControlHandler.Add("g4_5_1_2_4_5_0_1_Label", Onxxx_g4_5_1_2_4_1_1_Label);
		SpecialControlHandler.Add("g4_5_1_2_4_5_0_1_0_Label", Onxxx_g4_5_1_2_4_5_0_1_0_Label);
		// The icon and amount handlers are shared by both rows because their values depend only on
		// m_ItemUID and the ItemManagement columns, not on the row.
		SpecialControlHandler.Add("g4_5_1_2_4_5_0_3_1_Icon", Onxxx_Group_Options_ReqIconForValue);
		SpecialControlHandler.Add("g4_5_1_2_4_5_0_4_1_Icon", Onxxx_Group_Options_ReqIcon);
		SpecialControlHandler.Add("g4_5_1_2_4_5_0_3_0_Name", Onxxx_Group_Options_ReqAmountForValue);
		SpecialControlHandler.Add("g4_5_1_2_4_5_0_4_0_Name", Onxxx_Group_Options_ReqAmount);

		SpecialControlHandler.Add("g4_5_1_2_4_5_1_1_Label", Onxxx_g4_5_1_2_4_2_1_Label);
		SpecialControlHandler.Add("g4_5_1_2_4_5_1_1_0_Label", Onxxx_g4_5_1_2_4_5_1_1_0_Label);
		SpecialControlHandler.Add("g4_5_1_2_4_5_1_3_1_Icon", Onxxx_Group_Options_ReqIconForValue);
		SpecialControlHandler.Add("g4_5_1_2_4_5_1_4_1_Icon", Onxxx_Group_Options_ReqIcon);
		SpecialControlHandler.Add("g4_5_1_2_4_5_1_3_0_Name", Onxxx_Group_Options_ReqAmountForValue);
		SpecialControlHandler.Add("g4_5_1_2_4_5_1_4_0_Name", Onxxx_Group_Options_ReqAmount);

		SpecialControlHandler.Add("g4_5_1_2_4_3_1_Label", Onxxx_g4_5_1_2_4_3_1_Label);
		SpecialControlHandler.Add("g4_5_1_2_4_4_1_Label", Onxxx_g4_5_1_2_4_4_1_Label);


		SpecialControlHandler.Add("g4_5_1_2_4_1_3_1_Name", Onxxx_g4_5_1_2_4_1_3_1_Name);
		SpecialControlHandler.Add("g4_5_1_2_4_2_3_1_Name", Onxxx_g4_5_1_2_4_2_3_1_Name);
		SpecialControlHandler.Add("g4_5_1_2_4_3_3_1_Name", Onxxx_g4_5_1_2_4_3_3_1_Name);
		SpecialControlHandler.Add("g4_5_1_2_4_4_3_1_Name", Onxxx_g4_5_1_2_4_4_3_1_Name);

		SpecialControlHandler.Add("g4_5_1_3_1_1_Name", Onxxx_g4_5_1_3_1_1_Name);
		SpecialControlHandler.Add("g4_5_1_3_2_1_Name", Onxxx_g4_5_1_3_2_1_Name);

		// Button & Toggle
		InitButtonHandler();
		InitToggleHandler();
	}
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// A full refresh drops the old material grid. UpdateGridControls must run again before the
		// grid cell handlers return anything.
		if (a_MessageID == UIMessage.UI_UPDATE)
		{
			if (m_MaterialGridBuilder != null)
			{
				m_MaterialGridBuilder.ClearAndDestroy(this);
				m_MaterialGridBuilder = null;
			}
		}
		// Only a change of item reloads the option. A repeated message for the same UID keeps the
		// player's current toggle choice.
		if (m_ItemUID != a_KeyValue)
		{
			m_ItemUID = a_KeyValue;   // UID
			OnResetOption(m_ItemUID);
		}
		// The fields are updated before the base call, so they already hold the new item and
		// option when it runs.
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);
		// Only the material grid is rebuilt here; every other grid is left to the base
		// implementation.
		if (a_GO.name == "g4_5_1_2_6_2_Grid")
		{
			if (m_MaterialGridBuilder != null)
			{
				// A previously adopted builder is cleared, and the incoming one is cleared too
				// before it is refilled, so no cells from an earlier item or option remain.
				m_MaterialGridBuilder.ClearAndDestroy(this);
			}
			// 기존 grid 가 있으면 넘어 주고 삭제한다.
			a_GridBuilder.ClearAndDestroy(this);
			m_MaterialGridBuilder = a_GridBuilder;
			// Option 에 맞춰서 Grid를 구성한다.
			List<long> tmpItemList = GetMaterialItemList();
			// Row i gets KeyValue i and par1 set to the list entry: 0 for the silver cost,
			// otherwise a material TID. The cell handlers branch on par1 to choose the silver or
			// the material display.
			for (int i = 0; i < tmpItemList.Count; i++)
			{
				LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
				sortingData.KeyValue = i;
				if (tmpItemList.Count > i)
				{
					sortingData.par1 = tmpItemList[i];
				}
				m_MaterialGridBuilder.AddData(i, sortingData);
			}
			m_MaterialGridBuilder.ReMakeTable(this, false);

			// Centres the row from the row count and cell width; see SetGridSortingCenter for the
			// numbers.
			SetGridSortingCenter(tmpItemList.Count, m_MaterialGridBuilder._OneWidth);
		}
	}
	public override void OnBackButton()
	{
		// While the inventory screen g4_1 is open, going back reselects the same item in its equip
		// window. It also passes whether the item sits in champion storage. Nothing happens when
		// that screen is not open.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_1"))
		{
			UIManager2 tmpManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
			if (tmpManager != null)
			{
				bool tmpState = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
				((CSG4_1)tmpManager).OnResetSortUI();
				((CSG4_1)tmpManager).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, tmpState);
			}
		}
	}
	/// <summary>
	/// Handlers are given by name as strings that match the methods below, so renaming a method
	/// needs its string changed too.
	/// </summary>
	protected void InitButtonHandler()
	{
		// Ability
		EventButtonAdder_ParamGameObject("g4_5_1_1_3_AbilitiesBtn", "OnClick_g4_5_1_1_3_AbilitiesBtn");
		// Cancel
		EventButtonAdder_ParamGameObject("g4_5_1_3_2_CancelBtn", "OnClick_g4_5_1_3_2_CancelBtn");

		// Options
		EventButtonAdder("g4_5_1_2_4_5_0_3_Btn", "OnClick_RemodelValueBtn", 1);
		// Rows _0_ and _1_ each have a value-only button and a full remodel button. The trailing 1
		// or 2 is the option index each handler receives.
		EventButtonAdder("g4_5_1_2_4_5_0_4_Btn", "OnClick_RemodelBtn", 1);
		EventButtonAdder("g4_5_1_2_4_5_1_3_Btn", "OnClick_RemodelValueBtn", 2);
		EventButtonAdder("g4_5_1_2_4_5_1_4_Btn", "OnClick_RemodelBtn", 2);
	}
	protected void InitToggleHandler()
	{
		// Each toggle passes its option index, 1 to 4, to OnTouch_Options.
		EventToggleAdder("g4_5_1_2_4_1_2_Toggle", "OnTouch_Options", 1);
		EventToggleAdder("g4_5_1_2_4_2_2_Toggle", "OnTouch_Options", 2);
		EventToggleAdder("g4_5_1_2_4_3_2_Toggle", "OnTouch_Options", 3);
		EventToggleAdder("g4_5_1_2_4_4_2_Toggle", "OnTouch_Options", 4);
	}
	private void OnClick_g4_5_1_1_3_AbilitiesBtn(GameObject a_GO)
	{
		// Opens the abilities screen for the same item, then asks that screen to rebuild its grid.
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g4_6", 0, m_ItemUID, false);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g4_6", "g4_6_1_2_1_1_Grid");
	}
	private void OnClick_g4_5_1_3_1_EnchantBtn(GameObject a_GO)
	{
		// Checks run in order: silver, then materials, then option choice. The first shortage
		// found decides the message. Both the silver cost and the material needs follow the
		// special state of m_OptionIndex.
		if (IsEnoughSilver())
		{
			if (IsEnoughMaterial())
			{
				// m_OptionIndex is 0 only when no toggle was picked and the item stores no option.
				if (0 < m_OptionIndex)
				{
					// Cash를 통한 구매는 아니다.
					m_CashType = 0;
					LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(m_ItemUID);
					if (tmpItem != null)
					{
						long tmpSelectOption;
						tmpItem.GetData((long)LanvoTra.ItemAbilities.ITEMABILITYTID_REMODELEFFECT, out tmpSelectOption);
						// If the item already stores an option, the request goes out at once.
						// Otherwise only the confirm message is shown.
						if (0 < tmpSelectOption)
						{
							OnUpdateConfirm();
						}
						else
						{
							MsgSystem2.Instance.OnMessage("SYS_ITEM_REMODEL_CONFIRM", 0, 0, null, null, null);
						}
					}
				}
				else
				{
					MsgSystem2.Instance.OnMessage("SYS_ITEM_REMODEL_NEED_SELECT", 0, 0, null, null, null);
				}
			}
			else
			{
				// The shortage message names special material when the chosen option differs from
				// the one the item stores.
				if (IsRemodelSpecialState(m_OptionIndex))
				{
					MsgSystem2.Instance.OnMessage("SYS_LACK_REMODEL_SPECIAL_MATERIAL", 0, 0, null, null, null);
				}
				else
				{
					MsgSystem2.Instance.OnMessage("SYS_LACK_REMODEL_MATERIAL_NoSelect", 0, 0, null, null, null);
				}
			}
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_LACK_SILVER", 0, 0, null, null, null);
		}
	}
	private void OnClick_g4_5_1_3_2_CancelBtn(GameObject a_GO)
	{
		// 이전 상태로 되돌린다.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_1"))
		{
			UIManager2 tmpManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
			if (tmpManager != null)
			{
				bool tmpState = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID);
				((CSG4_1)tmpManager).OnResetSortUI();
				((CSG4_1)tmpManager).OnSelectItemUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, m_ItemUID, tmpState);
			}
		}
	}
	private void OnClick_g4_5_1_2_4_GoldBtn(long a_Index)
	{
		// Gold is checked against the cost for this index, so a special row is checked against the
		// SPR gold column and a normal row against the RMD one.
		if (IsEnoughGold(m_ItemUID, a_Index))
		{
			m_OptionIndex = a_Index;
			// Cash 구매는 아니다.
			m_CashType = 1;
			LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(m_ItemUID);
			if(tmpItem != null)
			{
				long tmpSelectOption;
				tmpItem.GetData((long)LanvoTra.ItemAbilities.ITEMABILITYTID_REMODELEFFECT, out tmpSelectOption);
				// With no stored option, only the CONFIRM2 message is shown and no request is made
				// here.
				if (0 < tmpSelectOption)
				{
					long tmpNeedGold = GetEnchantRequestGold(tmpItem.GetItemUID(), a_Index);
					// The same index as the stored option is a normal remodel and uses notice flag
					// 1; a different index is special and uses flag 2. Once OnUpdateConfirm clears
					// a flag, later clicks of that kind send the request without the cost popup.
					if(tmpSelectOption == a_Index)
					{
						// 일반 Option 재설정
						if(CSPlayer.Instance._IsNoticeState_g4_5__1)
						{
							MsgSystem2.Instance.OnMessage("SYS_REMODEL_ITEM_GOLD", 0, tmpNeedGold, null, null, null);
						}
						else
						{
							// popup 없이 바로 보낸다.
							OnUpdateConfirm();
						}						
					}
					else
					{
						if (CSPlayer.Instance._IsNoticeState_g4_5__2)
						{
							MsgSystem2.Instance.OnMessage("SYS_REMODEL_ITEM_GOLD_SPECIAL", 0, tmpNeedGold, null, null, null);
						}
						else
						{
							// notice를 popup 없이 바로 보낸다.
							OnUpdateConfirm();
						}						
					}
				}
				else
				{
					MsgSystem2.Instance.OnMessage("SYS_ITEM_REMODEL_CONFIRM2", 0, 0, null, null, null);
				}				
			}			
		}
		else
		{
			// 골드가 부족합니다.
			MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null);
		}
	}

	private void OnClick_RemodelValueBtn(long a_Index)
	{
		// The value-only remodel reads the SPR material and gold columns. Material is preferred:
		// with 3 owned and 3 required it pays with material. With 2 owned it falls back to gold if
		// the player's gold covers the SPR gold cost; otherwise it shows the shortage message.
		long tmpMaterialTID = GetMaterialTIDForValue();
		long tmpHaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(tmpMaterialTID);
		long tmpUserGold = CSPlayer.Instance.GetMyGold();
		long tmpReqMaterialCount = GetReqMaterialForValue();
		long tmpReqGold = GetReqGoldForValue();
		// 초기화
		bool tmpCheck = true;
		// Type and index are set before the checks, so they keep the new values even when the
		// checks fail and no notice is raised.
		m_RemodelType = 1;
		m_OptionIndex = a_Index;

		if (tmpHaveMaterialCount >= tmpReqMaterialCount)
		{
			// Material
			m_CashType = 0;
		}
		else if (tmpUserGold >= tmpReqGold)
		{
			// Gold
			m_CashType = 1;
		}
		else
		{
			tmpCheck = false;
			// 재료가 부족합니다
			MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null);
		}

		if(tmpCheck)
		{
			// Only the notice is raised here, using this object's name. The request itself is
			// built later from the fields set above.
			TSingleton<CSNoticeWrapper>.Instance.OnMessage(gameObject.name, "SYS_ITEM_REMODEL_VALUEONLY", "SYS_ITEM_REMODEL_VALUEONLY", 0, 0, null, null, null);
		}
	}

	private void OnClick_RemodelBtn(long a_Index)
	{
		// Mirrors the value-only path, but reads the RMD columns and sets request type 0.
		long tmpMaterialTID = GetMaterialTID();
		long tmpHaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(tmpMaterialTID);
		long tmpUserGold = CSPlayer.Instance.GetMyGold();
		long tmpReqMaterialCount = GetReqMaterial();
		long tmpReqGold = GetReqGold();
		// 초기화
		bool tmpCheck = true;
		m_RemodelType = 0;
		m_OptionIndex = a_Index;

		if (tmpHaveMaterialCount >= tmpReqMaterialCount)
		{
			// Material
			m_CashType = 0;
		}
		else if(tmpUserGold >= tmpReqGold)
		{
			// Gold
			m_CashType = 1;
		}
		else
		{
			tmpCheck = false;
			// 재료가 부족합니다
			MsgSystem2.Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null);
		}

		if(tmpCheck)
		{
			TSingleton<CSNoticeWrapper>.Instance.OnMessage(gameObject.name, "SYS_ITEM_REMODEL", "SYS_ITEM_REMODEL", 0, 0, null, null, null);
		}
	}

	//	Toggle
	//=====================================================
	private void OnTouch_Options(int a_Param, GameObject a_GO)
	{
		// Only a toggle turning on has an effect. Turning one off leaves m_OptionIndex as it was.
		UIToggle tmpToggle = a_GO.GetComponent<UIToggle>();
		if (tmpToggle != null)
		{
			if (tmpToggle.value)
			{
				// A new index can change the special state, which changes the ItemManagement
				// columns read by the material grid and by the enchant button label. That is why
				// both the grid and the bottom UI are refreshed here.
				if (m_OptionIndex != a_Param)
				{
					// 선택 적용
					m_OptionIndex = a_Param;
					// Material Update
					TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_5", "g4_5_1_2_6_2_Grid", 0);
					// Check UI
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, m_ItemUID, "g4_5_1_3_BottomUI");
				}
				if(CSUtils.IsDebug())
				{
					Debug.LogError("Select Toggle : " + m_OptionIndex);
				}
			}
		}
	}
	//=====================================================
	//	Special Control OnFuction
	//=====================================================
	#region [Special Control]
	// g4_5_1_1_1_Name
	private string Onxxx_g4_5_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		// Param-1 = Item UID
		if (0 < keyValue)
		{
			// The enchant level is appended when it is positive, e.g. level 5 gives the name
			// followed by " +5". Level 0 shows the name alone.
			tmpResult = CSItemBasicInfo.Instance.GetItemName(keyValue);
			long tmpLevel = CSItemBasicInfo.Instance.GetItemCurEnchantLV(keyValue);
			if(0 < tmpLevel)
			{
				tmpResult = tmpResult + " +" + tmpLevel.ToString();
			}
		}
		return tmpResult;
	}
	// g4_5_1_1_2_Label
	private string Onxxx_g4_5_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG4_5__1");
	}

	// g4_5_1_2_1_0_BG_Rarity
	private string Onxxx_g4_5_1_2_1_0_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		// Param-1 = Item UID
		string tmpResult = string.Empty;
		if(0 < keyValue)
		{
			// Sprite for the item's grade background, looked up by UID; empty when no item is
			// shown.
			tmpResult = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(keyValue);
		}
		return tmpResult;
	}
	private string Onxxx_g4_5_1_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		// Param-1 = Item UID
		string tmpResult = string.Empty;
		if(0 < keyValue)
		{
			tmpResult = CSItemBasicInfo.Instance.GetItemIconName(keyValue);
		}
		return tmpResult;
	}
	private string Onxxx_g4_5_1_2_1_2_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;

		// Only active controls are updated. The grade is drawn as a side effect, and the returned
		// string is empty with result type None, so nothing else is applied.
		if (a_GO.activeInHierarchy && 0 < a_KeyValue)
		{
			// 등급 표시
			TSingleton<CSUIManagerUtils>.Instance.UpdateItemGradeGrid(a_GO, a_KeyValue);
		}
		return string.Empty;
	}
	private string Onxxx_g4_5_1_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		// Param-1 = Item UID
		if(0 < keyValue)
		{
			tmpResult = CSUtils.GetLocalString("CSG4_5__2");			
		}

		return tmpResult;
	}
	private string Onxxx_g4_5_1_2_2_2_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Param-1 = Item UID
		System.Text.StringBuilder tmpBuilder = new System.Text.StringBuilder();
		if (0 < keyValue)
		{
			// The type name is wrapped in the colour hex for the item's current grade and closed
			// with [-], the NGUI tag that ends a colour span.
			long tmpItemTID = CSItemBasicInfo.Instance.GetItemTID(keyValue);
			long tmpItemRarity = CSItemBasicInfo.Instance.GetItemRarity(keyValue);
			long tmpCurGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tmpItemTID);
			// Item Name Color
			tmpBuilder.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(tmpCurGrade));
			tmpBuilder.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", tmpItemTID));

			tmpBuilder.Append("[-]");
		}
		return tmpBuilder.ToString();
	}
	private string Onxxx_g4_5_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		if(0 < keyValue)
		{
			tmpResult = CSUtils.GetLocalString("CSG4_5__3");
		}

		return tmpResult;
	}
	// [ Options ]
	private string Onxxx_g4_5_1_2_4_1_Option(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Each wrapper binds an option index, 1 to 4, to the shared handler below.
		return Onxxx_Group_Options_Root(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_2_Option(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Root(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_3_Option(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Root(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_4_Option(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Root(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_Group_Options_Root(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		// 처음 등장시 보이지 앟아야 한다.
		TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0.0f);
		if (0 < keyValue)
		{
			// Param-1 = Item UID
			// 선택된 아이템의 재련가능 리스트를 받아온다.
			if(IsRemodelOption(keyValue, a_Index))
			{
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f);
			}
		}
		return string.Empty;
	}
	private string Onxxx_g4_5_1_2_8_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		// Param-1 = Item UID
		string tmpResult = string.Empty;
		if(0 < keyValue)
		{
			// Icon of the value-only material, read from SPR material column 1.
			long tmpMaterialTID = GetMaterialTIDForValue();
			long tmpHaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(tmpMaterialTID);
			tmpResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tmpMaterialTID);
		}
		return tmpResult;
	}

	private string Onxxx_g4_5_1_2_8_1_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string tmpResult = string.Empty;
		if (0 < keyValue)
		{
			// Separator shown between the material icon and the owned count.
			tmpResult = ":";
		}
		return tmpResult;
	}

	private string Onxxx_g4_5_1_2_8_2_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string tmpResult = string.Empty;
		if (0 < keyValue)
		{
			// Owned count of the value-only material, formatted with the currency formatter.
			long tmpMaterialTID = GetMaterialTIDForValue();
			long tmpHaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(tmpMaterialTID);
			tmpResult = CSUtils.Instance.GetString_Currency(tmpHaveMaterialCount);				
		}
		return tmpResult;
	}

	// g4_5_1_2_4_1_Label
	private string Onxxx_g4_5_1_2_4_1_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;

		tmpResult = CSUtils.GetLocalString("CSG4_5__10");

		return tmpResult;
	}
	// g4_5_1_2_4_2_Label
	private string Onxxx_g4_5_1_2_4_2_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;

		tmpResult = CSUtils.GetLocalString("CSG4_5__11");

		return tmpResult;
	}
	// g4_5_1_2_4_3_Label
	private string Onxxx_g4_5_1_2_4_3_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;

		tmpResult = CSUtils.GetLocalString("CSG4_5__12");

		return tmpResult;
	}

	private string Onxxx_g4_5_1_2_4_1_1_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Label(cgo, 1, keyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_g4_5_1_2_4_2_1_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Label(cgo, 2, keyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_3_1_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Label(cgo, 3, keyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_4_1_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Label(cgo, 4, keyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_Group_Options_Label(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Param-1 = Item UID
		string tmpResult = string.Empty;
		if (0 < keyValue)
		{
			// Text of the item's plus effect at this index. It is empty when the item is not
			// found.
			LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(keyValue);
			if (tmpItem != null)
			{
				tmpResult = CSItemBasicInfo.Instance.GetItemPlusEffect(tmpItem, a_Index);
			}
		}
		return tmpResult;
	}

	// g4_5_1_2_4_5_0_1_0_Label
	private string Onxxx_g4_5_1_2_4_5_0_1_0_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_MaxLabel(cgo, 1, keyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_5_1_1_0_Label(GameObject cgo, long keyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_MaxLabel(cgo, 2, keyVar, keyValue, out resultType, xxxPar);
	}

	private string Onxxx_Group_Options_MaxLabel(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// Param-1 = Item UID
		string tmpResult = string.Empty;
		if (0 < keyValue)
		{
			LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(keyValue);
			if (tmpItem != null)
			{
				// The local string is a format string with {0}, filled with the effect's maximum
				// value. When no positive property TID is found, the string is returned as it is.
				tmpResult = CSUtils.GetLocalString("CSG4_5__9");
				float tmpValue = CSItemBasicInfo.Instance.GetItemPlusMaxValue(tmpItem, a_Index);
				long tmpValuePropertyTID = CSItemBasicInfo.Instance.GetItemPlusPropertyTID(tmpItem, a_Index);
				if(0 < tmpValuePropertyTID)
				{
					string tmpAbiliyValue = string.Empty;
					// 능력치 속성을 받아온다.
					string tmpAbilityPropType = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", tmpValuePropertyTID);
					
					// 백분율 속성인지 체크
					if(CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(tmpAbilityPropType))
					{
						// Percent properties use one decimal, e.g. 12.34 gives "+12.3%". Other
						// properties use grouped whole numbers, e.g. 1234 gives "+1,234" where
						// comma grouping applies.
						tmpAbiliyValue = string.Format("+{0:F1}%", tmpValue);
					}
					else
					{					
						tmpAbiliyValue = string.Format("+{0:N0}", tmpValue);
					}
					tmpResult = string.Format(tmpResult, tmpAbiliyValue);
				}
			}
		}
		return tmpResult;
	}

	private string Onxxx_Group_Options_ReqIconForValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string tmpResult = string.Empty;
		if(0 < keyValue)
		{
			// 특정조각으로 
			long tmpMaterialTID = GetMaterialTIDForValue();
			long tmpHaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(tmpMaterialTID);

			long tmpReqMaterialCount = GetReqMaterialForValue();
			// When fewer are owned than required, the KRY money icon replaces the material icon.
			// This is the same rule OnClick_RemodelValueBtn uses to choose gold over material.
			if(tmpReqMaterialCount > tmpHaveMaterialCount)
			{
				// 돈으로 대체
				tmpResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.KRY);
			}
			else
			{
				tmpResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tmpMaterialTID);
			}
		}
		return tmpResult;
	}
	private string Onxxx_Group_Options_ReqAmountForValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		if(0 < keyValue)
		{
			// 특정조각으로 
			long tmpMaterialTID = GetMaterialTIDForValue();
			long tmpHaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(tmpMaterialTID);

			long tmpReqMaterialCount = GetReqMaterialForValue();
			// With 2 owned and 3 required, the SPR gold cost is shown instead of the count 3,
			// matching the icon chosen above.
			if (tmpReqMaterialCount > tmpHaveMaterialCount)
			{
				// 돈으로 대체
				tmpReqMaterialCount = GetReqGoldForValue();
			}
			tmpResult = CSUtils.Instance.GetString_Currency(tmpReqMaterialCount);
		}
		return tmpResult;
	}
	private string Onxxx_Group_Options_ReqIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string tmpResult = string.Empty;
		if(0 < keyValue)
		{
			// Full remodel counterpart of the value-only icon, reading RMD column 1 and the RMD
			// gold cost.
			long tmpMaterialTID = GetMaterialTID();
			long tmpHaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(tmpMaterialTID);

			long tmpReqMaterialCount = GetReqMaterial();
			if(tmpReqMaterialCount > tmpHaveMaterialCount)
			{
				// 돈으로 대체
				tmpResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.KRY);
			}
			else
			{
				tmpResult = CSItemBasicInfo.Instance.GetItemIconName_TID(tmpMaterialTID);
			}
			
		}
		return tmpResult;
	}

	private string Onxxx_Group_Options_ReqAmount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		if(0 < keyValue)
		{
			long tmpMaterialTID = GetMaterialTID();
			long tmpHaveMaterialCount = CSItemBasicInfo.Instance.GetItemAmountTID(tmpMaterialTID);

			long tmpReqMaterialCount = GetReqMaterial();
			if (tmpReqMaterialCount > tmpHaveMaterialCount)
			{
				// 돈으로 대체
				tmpReqMaterialCount = GetReqGold();
			}
			tmpResult = CSUtils.Instance.GetString_Currency(tmpReqMaterialCount);
		}
		return tmpResult;
	}
	// Toggle
	// g4_5_1_2_4_1_2_Toggle
	private string Onxxx_g4_5_1_2_4_1_2_Toggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Toggle(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_2_2_Toggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Toggle(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_3_2_Toggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Toggle(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_4_2_Toggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_Toggle(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_Group_Options_Toggle(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// State
		resultType = ScriptNameType.None;
		if (0 < keyValue)
		{
			// 버튼 타입
			UIWidget tmpWidget = cgo.GetComponent<UIWidget>();
			if(tmpWidget != null)
			{
				if(IsRemodelOption(keyValue, a_Index))
				{
					tmpWidget.alpha = 1.0f;
					LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(keyValue);
					if(tmpItem != null)
					{
						long tmpSelectKey;
						tmpItem.GetData((long)LanvoTra.ItemAbilities.ITEMABILITYTID_REMODELEFFECT, out tmpSelectKey);
						if (0 != tmpSelectKey)
						{
							if(tmpSelectKey != a_Index)
							{
								// Disable
								SetOptionState(cgo, OPTION_STATE.NONE);
							}
							else
							{
								// Option-Y
								SetOptionState(cgo, OPTION_STATE.SELECT);
							}
						}
						else
						{
							// Option-N
							SetOptionState(cgo, OPTION_STATE.DEFAULT);
						}
					}
				}
				else
				{
					// Disable
					SetOptionState(cgo, OPTION_STATE.DISABLE);
					tmpWidget.alpha = 0.0f;
				}
			}
		}
		return string.Empty;
	}
	private string Onxxx_g4_5_1_2_4_1_2_0_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_FG(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_2_2_0_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_FG(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_3_2_0_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_FG(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_4_2_0_FG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_FG(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_Group_Options_FG(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string tmpResult = string.Empty;
		// Param-1 = Item UID
		if (0 < keyValue)
		{
			if(IsRemodelOption(keyValue, a_Index))
			{
				LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(keyValue);
				if(tmpItem != null)
				{
					long tmpSelectKey;
					tmpItem.GetData((long)LanvoTra.ItemAbilities.ITEMABILITYTID_REMODELEFFECT, out tmpSelectKey);
					// Sprite 1425 is used for a row other than the stored option. Sprite 1423 is
					// used for the stored row, or when nothing is stored. A row the item lacks
					// returns empty.
					if(0 != tmpSelectKey)
					{
						if(tmpSelectKey != a_Index)
						{
							// Disable
							tmpResult = CSReadOnly.DEF_NAME_UI_1425;
						}
						else
						{
							// Option-Y
							tmpResult = CSReadOnly.DEF_NAME_UI_1423;
						}
					}
					else
					{
						// Option-N
						tmpResult = CSReadOnly.DEF_NAME_UI_1423;
					}
				}
			}
		}
		return tmpResult;
	}
	private string Onxxx_g4_5_1_2_4_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_GoldAmount(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_GoldAmount(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_GoldAmount(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_g4_5_1_2_4_4_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_Group_Options_GoldAmount(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	private string Onxxx_Group_Options_GoldAmount(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		// Param-1 = Item UID
		if (0 < keyValue)
		{
			if(IsRemodelOption(keyValue, a_Index))
			{
				LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(keyValue);
				if(tmpItem != null)
				{
					// The cost is shown as a plain number without grouping, e.g. 15000. A zero
					// cost leaves the label empty.
					long tmpReqGold = GetEnchantRequestGold(keyValue, a_Index);
					if(0 < tmpReqGold)
					{
						tmpResult = tmpReqGold.ToString();
					}
				}
			}
		}
		return tmpResult;
	}

	private string Onxxx_g4_5_1_2_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		// Param-1 = Item UID
		if (0 < keyValue)
		{
			tmpResult = CSUtils.GetLocalString("CSG4_5__4");
		}
		return tmpResult;
	}

	private string Onxxx_g4_5_1_2_6_2_1_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		//	Param-1 = Grid Index
		string tmpResult = string.Empty;
		LanvoTra.SortingData2 tmpData;
		if (m_MaterialGridBuilder != null && m_MaterialGridBuilder.GetSortData((int)keyValue, out tmpData))
		{
			// Earlier press and release events are removed first, so a reused cell does not keep
			// handlers from a previous row. New handlers are added only for material rows, not for
			// the silver row.
			TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
			if (0 < tmpData.par1)
			{
				// The handlers are named by string. OnPressSelectUI and OnReleaseSelectUI below
				// receive the material TID.
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(tmpData.par1, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
				TSingleton<CSTooltipManager>.Instance.OnAddEvent(tmpData.par1, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
				tmpResult = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", tmpData.par1);
			}

			tmpResult = CSReadOnly.DEF_NAME_UI_1061;
		}

		return tmpResult;
	}
	private string Onxxx_g4_5_1_2_6_2_1_1_BG_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string tmpResult = string.Empty;
		LanvoTra.SortingData2 tmpData;
		if (m_MaterialGridBuilder != null && m_MaterialGridBuilder.GetSortData((int)keyValue, out tmpData))
		{
			if (0 < tmpData.par1)
			{
				// Grade background for the material TID; the silver row, with par1 0, gets none.
				tmpResult = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(tmpData.par1);
			}
		}
		return tmpResult;
	}
	private string Onxxx_g4_5_1_2_6_2_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string tmpResult = string.Empty;
		LanvoTra.SortingData2 tmpData;
		if (m_MaterialGridBuilder != null && m_MaterialGridBuilder.GetSortData((int)keyValue, out tmpData))
		{
			// par1 0 is the silver row added by GetMaterialItemList; a positive par1 is a material
			// TID.
			if (0 == tmpData.par1)
			{
				tmpResult = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.Silver);
			}
			else if (0 < tmpData.par1)
			{
				tmpResult = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", tmpData.par1);
			}
		}
		return tmpResult;
	}
	private string Onxxx_g4_5_1_2_6_2_1_3_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		LanvoTra.SortingData2 tmpData;
		if (m_MaterialGridBuilder != null && m_MaterialGridBuilder.GetSortData((int)keyValue, out tmpData))
		{
			string tmpConvertHex = CSReadOnly.LBL_COLOR_HEX_DEFAULT;
			if (0 == tmpData.par1)
			{
				// Silver
				long tmpNeedAmount = GetEnchantRequestSilver(m_ItemUID);
				long tmpHaveAmount = CSPlayer.Instance.GetPlayerData(0, (long)LanvoTra.MyStatus.MyStatus_Silver);

				if (tmpNeedAmount > tmpHaveAmount)
				{
					tmpConvertHex = CSReadOnly.LBL_COLOR_HEX_BASE_RED;
				}
				tmpResult = string.Format("{0}{1:N0}[-]", tmpConvertHex, tmpNeedAmount);
			}
			else if (0 < tmpData.par1)
			{
				// Material
				long tmpHaveAmount = 0;
				// keyValue here is the grid row index, not the material column number, so the
				// column is found by matching the row's TID.
				long tmpNeedAmount = 0;
				for (int i = 1; i <= (int)CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT; i++)
				{
					if (GetEnchantItemTID(m_ItemUID, i) == tmpData.par1)
					{
						tmpNeedAmount = GetEnchantItemAmount(m_ItemUID, i);
						break;
					}
				}

				LanvoTra.PlayerData.ItemComponent tmpMaterialItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(tmpData.par1);
				if (tmpMaterialItem != null)
				{
					tmpHaveAmount = tmpMaterialItem.GetVarValue((long)LanvoTra.ItemAmount.ITEMAMOUNTTID_COUNT);
				}

				// A material cell shows owned over needed, e.g. 3 owned of 5 gives the red prefix,
				// then 3/5, then [-]. A material the player has no item for counts as 0 owned.
				if (tmpNeedAmount > tmpHaveAmount)
				{
					tmpConvertHex = CSReadOnly.LBL_COLOR_HEX_BASE_RED;
				}
				tmpResult = tmpConvertHex;
				tmpResult += CSUtils.Instance.GetString_Currency(tmpHaveAmount);
				tmpResult += string.Format("/{0:N0}[-]", tmpNeedAmount);
			}
		}
		return tmpResult;
	}
	private string Onxxx_g4_5_1_2_7_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;
		if (0 < keyValue)
		{
			tmpResult = CSUtils.GetLocalString("CSG4_5__8");
		}
		return tmpResult;
	}


	//	g4_5_1_3_1_EnchantBtn
	private string Onxxx_g4_5_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;

		// The label follows the special state of the current option. OnTouch_Options refreshes the
		// bottom UI so the label changes with the toggle.
		if (IsRemodelSpecialState(m_OptionIndex))
		{
			tmpResult = CSUtils.GetLocalString("CSG4_5__5");
		}
		else
		{
			tmpResult = CSUtils.GetLocalString("CSG4_5__6");
		}
		return tmpResult;
	}
	//	g4_5_1_3_2_CancelBtn
	private string Onxxx_g4_5_1_3_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string tmpResult = string.Empty;

		tmpResult = CSUtils.GetLocalString("CSG4_5__7");

		return tmpResult;
	}
	#endregion
	//=====================================================

	//	Button DelegateFunction
	//=====================================================
	#region Material



	private long GetReqGold()
	{
		// GetReqGold and the three methods after it each read one ItemManagement column for the
		// item's management TID: RMD for full remodel and SPR for value-only. Each returns 0 when
		// the UID or the management TID is not positive.
		long tmpNeed = 0;
		//	Param-1 = Item UID
		if (0 < m_ItemUID)
		{
			// Item Managemant TID 확보
			long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
			if (0 < tmpItemManagementTID)
			{
				tmpNeed = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_RMD_REQ_GOLD", tmpItemManagementTID);
			}
		}
		return tmpNeed;
	}
	private long GetReqGoldForValue()
	{
		long tmpNeed = 0;
		//	Param-1 = Item UID
		if (0 < m_ItemUID)
		{
			// Item Managemant TID 확보
			long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
			if (0 < tmpItemManagementTID)
			{
				tmpNeed = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SPR_REQ_GOLD", tmpItemManagementTID);
			}
		}
		return tmpNeed;
	}
	private long GetReqMaterial()
	{
		long tmpNeed = 0;
		//	Param-1 = Item UID
		if (0 < m_ItemUID)
		{
			// Item Managemant TID 확보
			long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
			if (0 < tmpItemManagementTID)
			{
				tmpNeed = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_RMD_REQ_AMOUNT_1", tmpItemManagementTID);
			}
		}
		return tmpNeed;
	}
	private long GetReqMaterialForValue()
	{
		long tmpNeed = 0;
		//	Param-1 = Item UID
		if (0 < m_ItemUID)
		{
			// Item Managemant TID 확보
			long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
			if (0 < tmpItemManagementTID)
			{
				tmpNeed = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SPR_REQ_AMOUNT_1", tmpItemManagementTID);
			}
		}
		return tmpNeed;
	}
	private long GetMaterialTID()
	{
		// Only material column 1 is read here, so the remodel buttons and their icons consider a
		// single material.
		long tmpMaterialTID = 0;
		//	Param-1 = Item UID
		if (0 < m_ItemUID)
		{
			// Item Managemant TID 확보
			long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
			if (0 < tmpItemManagementTID)
			{
				tmpMaterialTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_RMD_REQ_ITEM_1", tmpItemManagementTID);
			}
		}
		return tmpMaterialTID;
	}

	private long GetMaterialTIDForValue()
	{
		long tmpMaterialTID = 0;
		//	Param-1 = Item UID
		if (0 < m_ItemUID)
		{
			// Item Managemant TID 확보
			long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
			if (0 < tmpItemManagementTID)
			{
				tmpMaterialTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SPR_REQ_ITEM_1", tmpItemManagementTID);
			}
		}
		return tmpMaterialTID;
	}




	/// <param name="a_Index">Material Index</param>
	/// <returns>Material Item TID</returns>
	private long GetEnchantItemTID(string a_ColumnName, int a_Index)
	{
		// The column name is the prefix followed by the index, e.g. prefix ITEM_MNG_RMD_REQ_ITEM_
		// with index 2 gives ITEM_MNG_RMD_REQ_ITEM_2.
		long tmpMaterialTID = 0;
		// Item Management TID
		long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(m_ItemUID);
		if (0 < tmpItemManagementTID)
		{
			string tmpKeyColumn = string.Empty;
			tmpKeyColumn = a_ColumnName + a_Index.ToString();
			tmpMaterialTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", tmpKeyColumn, tmpItemManagementTID);
		}
		return tmpMaterialTID;
	}

	private void SetGridSortingCenter(long a_Count, float a_Interval)
	{
		// Moves the grid left by half its span so the cells centre on the parent. For example, 3
		// cells 100 wide give x = -(2 * 100 / 2) = -100, and one cell gives 0. Nothing moves for
		// an empty list.
		if (0 < a_Count)
		{
			Transform tmpGrid = GetUIGameObject("g4_5_1_2_6_2_Grid");
			if (tmpGrid != null)
			{
				tmpGrid.localPosition = new Vector3(-((a_Count - 1) * a_Interval / 2), tmpGrid.localPosition.y, 0);
			}
		}
	}

	private List<long> GetMaterialItemList()
	{
		// The order fixes the grid rows: silver first when its cost is positive, then each
		// material column from 1 to DEF_ITEM_MNG_COLUMN_COUNT that has a positive TID. With silver
		// and materials in columns 1 and 3, the list is 0, tid1, tid3.
		List<long> tmpResult = new List<long>();

		// The silver cost and the material columns follow m_OptionIndex, so the list changes when
		// the selected option changes.
		long tmpNeedAmount = GetEnchantRequestSilver(m_ItemUID);
		if(0 < tmpNeedAmount)
		{
			tmpResult.Add(0);
		}
		int Count = (int)CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT;
		for (int i = 1; i <= Count; i++)
		{
			long tmpItemTID = GetEnchantItemTID(m_ItemUID, i);
			if (0 < tmpItemTID)
			{
				tmpResult.Add(tmpItemTID);
			}
		}

		return tmpResult;
	}

	private long GetEnchantRequestGold(long a_ItemUID, long a_Index)
	{
		long tmpResult = 0;
		if (0 < a_ItemUID)
		{
			// Item Management TID
			long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
			if (0 < tmpItemManagementTID)
			{
				//	특정 아이템을 주력으로 사용하지 않음
				if(!IsRemodelSpecialState(a_Index))
				{
					tmpResult = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_RMD_REQ_GOLD", tmpItemManagementTID);
				}
				else
				{
					// 특정 아이템 사용중
					tmpResult = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SPR_REQ_GOLD", tmpItemManagementTID);
				}
			}
		}
		return tmpResult;
	}

	private long GetEnchantRequestSilver(long a_ItemUID)
	{
		long tmpResult = 0;
		if(0 < a_ItemUID)
		{
			// Item Management TID
			long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
			if (0 < tmpItemManagementTID)
			{
				//	특정 아이템을 주력으로 사용하지 않음
				if (!IsRemodelSpecialState(m_OptionIndex))
				{
					tmpResult = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_RMD_REQ_SILVER", tmpItemManagementTID);
				}
				else
				{
					// 특정 아이템 사용중
					tmpResult = CSVDataParser.Instance.GetCSVIntData("ItemManagement", "ITEM_MNG_SPR_REQ_SILVER", tmpItemManagementTID);
				}
				
			}
		}
		return tmpResult;
	}

	private long GetEnchantItemTID(long a_ItemUID, long a_ItemKEY)
	{
		long tmpMaterialTID = 0;
		// Item Management TID
		long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
		if (0 < tmpItemManagementTID)
		{
			string tmpKEY = string.Empty;

			// The column prefix follows the special state, e.g. key 2 gives
			// ITEM_MNG_SPR_REQ_ITEM_2 when the option is special and ITEM_MNG_RMD_REQ_ITEM_2
			// otherwise.
			if (!IsRemodelSpecialState(m_OptionIndex))
			{
				tmpKEY = "ITEM_MNG_RMD_REQ_ITEM_" + a_ItemKEY.ToString();
			}
			else
			{
				tmpKEY = "ITEM_MNG_SPR_REQ_ITEM_" + a_ItemKEY.ToString();
			}
			tmpMaterialTID = CSVDataParser.Instance.GetCSVIntData("ItemManagement", tmpKEY, tmpItemManagementTID);
		}
		return tmpMaterialTID;
	}

	private long GetEnchantItemAmount(long a_ItemUID, long a_ItemKEY)
	{
		long tmpAmount = 0;
		// Item Management TID
		long tmpItemManagementTID = CSItemBasicInfo.Instance.GetItemManagementTID(a_ItemUID);
		if (0 < tmpItemManagementTID)
		{
			string tmpKEY = string.Empty;

			if (!IsRemodelSpecialState(m_OptionIndex))
			{
				tmpKEY = "ITEM_MNG_RMD_REQ_AMOUNT_" + a_ItemKEY.ToString();
			}
			else
			{
				tmpKEY = "ITEM_MNG_SPR_REQ_AMOUNT_" + a_ItemKEY.ToString();
			}
			tmpAmount = CSVDataParser.Instance.GetCSVIntData("ItemManagement", tmpKEY, tmpItemManagementTID);
		}
		return tmpAmount;
	}
	private bool IsRemodelOption(long a_ItemUID, long a_Index)
	{
		LanvoTra.PlayerData.ItemComponent tmpItemC = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(a_ItemUID);
		if (tmpItemC != null)
		{
			// An index at which the item has no plus effect is not a remodel option, and a missing
			// item gives false.
			return CSItemBasicInfo.Instance.IsItemPlusEffect(tmpItemC, a_Index);
		}
		return false;
	}
	private bool IsRemodelSpecialState(long a_OptionIndex)
	{
		// True only when the item stores a positive option and a_OptionIndex differs from it. With
		// 2 stored, index 3 is special and index 2 is not; with 0 stored, no index is special.
		bool tmpResult = false;
		if (0 < m_ItemUID)
		{
			LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(m_ItemUID);
			if (tmpItem != null)
			{
				long tmpItemSelectOption;
				tmpItem.GetData((long)LanvoTra.ItemAbilities.ITEMABILITYTID_REMODELEFFECT, out tmpItemSelectOption);
				if(0 < tmpItemSelectOption)
				{
					// Select 상태임
					if(a_OptionIndex != tmpItemSelectOption)
					{
						// 특수한 Option
						tmpResult = true;
					}
				}
			}
		}
		return tmpResult;
	}
	private void SetOptionState(GameObject a_GO, OPTION_STATE a_State)
	{
		if (a_GO != null)
		{
			// DISABLE only turns the collider off and leaves the sprite and toggle as they were.
			// The other three states keep the collider on.
			switch (a_State)
			{
				case OPTION_STATE.NONE:
					TSingleton<CSUtilManager>.Instance.SetBoxColliderState(a_GO, true);
					TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, CSReadOnly.DEF_NAME_UI_1424);
					TSingleton<CSUtilManager>.Instance.ToggleOff(a_GO, 0.0f, 0.0f);
					break;
				case OPTION_STATE.DEFAULT:
					TSingleton<CSUtilManager>.Instance.SetBoxColliderState(a_GO, true);
					TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, CSReadOnly.DEF_NAME_UI_1056);
					TSingleton<CSUtilManager>.Instance.ToggleOff(a_GO, 0.0f, 0.0f);
					break;
				case OPTION_STATE.SELECT:
					TSingleton<CSUtilManager>.Instance.SetBoxColliderState(a_GO, true);
					TSingleton<CSUtilManager>.Instance.SetUISprite(a_GO, CSReadOnly.DEF_NAME_UI_1056);
					TSingleton<CSUtilManager>.Instance.ToggleOn(a_GO, 0.0f, 0.0f);
					break;
				case OPTION_STATE.DISABLE:
					TSingleton<CSUtilManager>.Instance.SetBoxColliderState(a_GO, false);
					break;
				default:
					break;
			}
		}
	}
	private long GetSelectOptionKEY(long a_UID)
	{
		// Returns the item's stored remodel effect key, or 0 when the UID is not positive or the
		// item is missing.
		long tmpResult = 0;
		long tmpItemUID = a_UID;
		if (0 < tmpItemUID)
		{
			LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(tmpItemUID);
			if (tmpItem != null)
			{
				long tmpItemSelectOption;
				tmpItem.GetData((long)LanvoTra.ItemAbilities.ITEMABILITYTID_REMODELEFFECT, out tmpItemSelectOption);
				tmpResult = tmpItemSelectOption;
			}
		}
		return tmpResult;
	}
	private void OnResetOption(long a_UID)
	{
		// An item with a stored option opens with that row chosen; otherwise the selection is 0.
		m_OptionIndex = GetSelectOptionKEY(a_UID);
	}
	private bool IsEnoughGold(long a_ItemUID, long a_Index)
	{
		// Equal amounts count as enough; only a cost above the player's gold fails.
		long tmpItemGold = GetEnchantRequestGold(a_ItemUID, a_Index);
		long tmpPlayerGold = CSPlayer.Instance.GetMyGold();
		if (tmpItemGold > tmpPlayerGold)
		{
			return false;
		}
		return true;
	}
	private bool IsEnoughSilver()
	{
		// The cost follows the special state of m_OptionIndex, and equal amounts pass.
		long tmpNeedAmount = GetEnchantRequestSilver(m_ItemUID);
		long tmpHaveAmount = CSPlayer.Instance.GetPlayerData(0, (long)LanvoTra.MyStatus.MyStatus_Silver);
		if (tmpNeedAmount > tmpHaveAmount)
		{
			return false;
		}
		return true;
	}
	private bool IsEnoughMaterial()
	{
		// Each column with a positive TID must be held in at least the needed amount, and a
		// material the player has no item for fails at once. Columns without a TID are skipped, so
		// an item with no material columns passes.
		int Count = (int)CSReadOnly.DEF_ITEM_MNG_COLUMN_COUNT;
		for (int i = 1; i <= Count; i++)
		{
			long tmpItemTID = GetEnchantItemTID(m_ItemUID, i);
			if (0 < tmpItemTID)
			{
				LanvoTra.PlayerData.ItemComponent tmpMaterialItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemByID(tmpItemTID);
				if (tmpMaterialItem != null)
				{
					long tmpNeedAmount = GetEnchantItemAmount(m_ItemUID, i);
					long tmpHaveAmount = tmpMaterialItem.GetVarValue((long)LanvoTra.ItemAmount.ITEMAMOUNTTID_COUNT);
					if (tmpNeedAmount > tmpHaveAmount)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
		}

		return true;
	}
	#endregion
	//	msg
	//=====================================================
	public void OnPressSelectUI(GameObject a_GO, long a_ItemTID)
	{
		// Press opens the item popup for the material TID; a non-positive TID opens nothing.
		if (0 < a_ItemTID)
		{
			// Popup
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, a_ItemTID, false);
		}
	}
	private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
	{
		// Release closes the popup only if it is open.
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s4_6"))
		{
			// Close
			TSingleton<UIPrefabManager>.Instance.UIClose("s4_6");
		}
	}
	public Transform GetSelectOptionControl()
	{
		// Option index 1 maps to row _0_ and 2 to row _1_, e.g. index 2 gives
		// g4_5_1_2_4_5_1_5_EffectRoot.
		string tmpName = string.Format("g4_5_1_2_4_5_{0}_5_EffectRoot", m_OptionIndex - 1);
		return GetUIGameObject(tmpName);
	}
	/// <summary>
	/// notice popup을 눌렀을 때 사용한다.
	/// </summary>
	public void OnUpdateConfirm()
	{
		// notice state Changed
		if(m_CashType == 1)
		{
			// On the gold path, the notice flag for the chosen kind is cleared: the normal flag
			// when the index matches the stored option, the special flag otherwise. Later gold
			// clicks of that kind then skip the popup.
			LanvoTra.PlayerData.ItemComponent tmpItem = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetItemComponent(m_ItemUID);
			if (tmpItem != null)
			{
				long tmpIsSelectedOption;
				tmpItem.GetData((long)LanvoTra.ItemAbilities.ITEMABILITYTID_REMODELEFFECT, out tmpIsSelectedOption);
				if (0 < tmpIsSelectedOption)
				{
					if(tmpIsSelectedOption == m_OptionIndex)
					{
						// 일반 option의 notice는 해지한다.
						CSPlayer.Instance._IsNoticeState_g4_5__1 = false;
					}
					else
					{
						// 특수 option의 notice는 해지한다.
						CSPlayer.Instance._IsNoticeState_g4_5__2 = false;
					}
				}
			}
		}
		// 선택적용
		if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemInventory(m_ItemUID))
		{
			// 일반 인벤일 때
			TSingleton<CSGamePacket>.Instance.OnReqItemRemodel(m_ItemUID, m_OptionIndex, m_CashType, m_RemodelType);
		}
		else if (CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsStorageItemChampion(m_ItemUID))
		{
			// Champion
			long tmpTargetChampion = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(m_ItemUID);
			// Items equipped on a champion use a separate request that also carries the champion
			// the item is on. An item found in neither the inventory nor champion storage sends no
			// request.
			TSingleton<CSGamePacket>.Instance.OnReqItemRemodelInCMD(tmpTargetChampion, m_ItemUID, m_OptionIndex, m_CashType, m_RemodelType);
		}
	}
}
