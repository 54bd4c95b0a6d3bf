/*
 * Shows an item's details in a popup and, when the g3_34 screen is active, lists each base stat of
 * the two items with the difference between them. OnMsg2 records the item UID and slot. UpdateList
 * rebuilds the stat tables, picks Normal or Compare mode and refreshes the ability grid, whose
 * Name and Value handlers receive each row's index into m_ViewMainStatList. The other handlers
 * fill header images and text from the item UID passed to them. The buttons either send an equip
 * request for the commander selected in g3_7 or open the jewel inventory. UpdateList must run
 * after OnMsg2, because the stat tables and the Normal-mode values both read m_ItemUID.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class CSG3_35 : UIManager2
{
    /// <summary>
    /// Normal shows only this item's values, recomputed from item data. Compare shows this item's
    /// value followed by its difference from the g3_34 item. The type stays None until UpdateList
    /// runs, and in None both Value handlers return an empty string.
    /// </summary>
    private enum ViewType { None = 0, Normal = 1, Compare = 2 };    

    private ViewType                            m_ViewType = ViewType.None;
	/// <summary>
	/// Set from a_KeyValue in OnMsg2. Both equip requests, the Normal-mode values and the compared
	/// item in MakeEquipEffectDic read it.
	/// </summary>
	private	long							    m_ItemUID = CSReadOnly.DEF_INIT_VALUE;
	/// <summary>
	/// Set from a_KeyName in OnMsg2 and passed unchanged to the equip requests and to
	/// GetItemBySlot.
	/// </summary>
	private	long							    m_SelectedItemSlot = CSReadOnly.DEF_INIT_VALUE;
	/// <summary>
	/// In Compare mode, maps each stat name to this item's value minus the g3_34 item's value, so a
	/// positive number means this item is higher. A Value handler removes the entry once it has
	/// drawn that row.
	/// </summary>
	private Dictionary<string,float>            m_DicEffect = new Dictionary<string,float>();
	private Dictionary<long, string>	        m_DicGridValue = new Dictionary<long,string>();
	/// <summary>
	/// In Compare mode, maps each stat name to this item's own base value. A stat missing here
	/// belongs only to the g3_34 item.
	/// </summary>
	private Dictionary<string,float>            m_DicItemStat = new Dictionary<string,float>();
    /// <summary>
    /// Stat names from both items in first-seen order, kept free of duplicates by Contains checks.
    /// In Compare mode the grid indexes this very list object.
    /// </summary>
    private List<string>                        m_MainStatList = new List<string>();
    /// <summary>
    /// Stat names the grid rows index by position; UpdateList assigns it.
    /// </summary>
    private List<string>                        m_ViewMainStatList = new List<string>();


/////////////////////////////////////////////////////////////////////
// override
    protected override void OnDestroy()
    {
        Release();
    }

    //최초 초기화에만 읽어둔다. 
    protected override void InitUIManager()
    {
//--------------------------------------------------------------------
        SpecialControlHandler.Add("g3_35_0_1_1_Rarity", Onxxx_g3_15_2_1_0_BG_Rarity);
        // Binds each control name to the handler that returns its image or text. The handler names
        // do not follow the g3_35 control names, so trace a control through this table rather than
        // by its name.
        SpecialControlHandler.Add("g3_35_0_1_2_Icon", Onxxx_g3_15_2_1_1_Icon);
        SpecialControlHandler.Add("g3_35_0_1_3_Name", Onxxx_g3_15_2_1_3_Name);
        SpecialControlHandler.Add("g3_35_0_1_4_Rarity", Onxxx_g3_15_2_1_4_Rarity);
        SpecialControlHandler.Add("g3_35_0_1_5_Equip", Onxxx_g3_15_2_1_5_Equip);
        SpecialControlHandler.Add("g3_35_0_1_6_0_0_0_Name", Onxxx_g3_15_2_1_6_1_1_Name);
        SpecialControlHandler.Add("g3_35_0_1_6_0_0_1_Value", Onxxx_g3_15_2_1_6_1_2_Value);
        SpecialControlHandler.Add("g3_35_0_2_1_Title", Onxxx_g3_15_2_2_1_Title);
        SpecialControlHandler.Add("g3_35_0_3_0_0_Label", Onxxx_g3_15_2_3_1_1_Label);
        SpecialControlHandler.Add("g3_35_0_3_1_0_Label", Onxxx_g3_15_2_3_2_1_Label);
//--------------------------------------------------------------------
        InitButtonHandler();
    }

    //실제 UI를 Open하는 시점에서 동적으로 변경해주자. 
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
	    // The key value is the item UID and the key name is the slot. Both are stored before the
	    // base call, so anything the base call triggers already sees the new item.
	    m_ItemUID = a_KeyValue;
		m_SelectedItemSlot = a_KeyName;

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    //------------------------------------------------------------------------
	public long ItemUID { 
		get { return m_ItemUID; } 
	}

	//-------------------------------------------------------------------------
	protected void InitButtonHandler()
	{
        // Handlers are passed as method-name strings, so renaming one of the OnClick methods must
        // be mirrored here.
        EventButtonAdder_ParamGameObject("g3_35_0_2_3_ExitBtn", "OnClick_g3_15_2_2_3_ExitBtn");
		EventButtonAdder_ParamGameObject("g3_35_0_3_0_Btn", "OnClick_g3_15_2_3_1_Btn");
		EventButtonAdder_ParamGameObject("g3_35_0_3_1_Btn", "OnClick_g3_15_2_3_2_Btn");
    }

    //그리드 초기화
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the ability grid is filled here. Rows are keyed 0 to Count-1, and the Name and
        // Value handlers read that key back as a_KeyValue to index m_ViewMainStatList. An empty
        // list gives a grid with no rows.
        if (a_GO.name == "g3_35_0_1_6_0_Abilities")
        {
            a_GridBuilder.InitDataWithoutDelete(this);
            for (int i = 0; i < m_ViewMainStatList.Count; ++i)
            {
                LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
                data.KeyValue = i;
                a_GridBuilder.AddData(i, data);
            }
            a_GridBuilder.AddMakeTable(this);
        }
    }


    //------------------------------------------------------------------
    // Handler들 : g3_15
    //------------------------------------------------------------------

    private void OnClick_g3_15_2_2_3_ExitBtn(GameObject a_GO)
    {
        // Tells the g3_33 screen to reset its selection, if that screen exists, before this popup
        // deletes itself by its GameObject name.
        UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_33");
        if (uiManager != null) {
            ((CSG3_33)uiManager).OnResetSelectUI();
        }

        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Sends the equip request only when g3_7 exists, its selected UID is positive and CSPlayer
    /// finds that commander. In any other case the click does nothing.
    /// </summary>
    private void OnClick_g3_15_2_3_1_Btn(GameObject a_GO)
    {
        long ownerUID = 0L;
        UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
        if (uiManager != null) {
            ownerUID = ((CSG3_7)uiManager).SelectUID;
            if (ownerUID > 0L) {
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(ownerUID);
                if (commander != null) {
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(ownerUID, m_ItemUID, m_SelectedItemSlot);
                }
            }
        }
    }

    /// <summary>
    /// Public entry point. If the selected commander already holds an item in m_SelectedItemSlot,
    /// it first sends a request carrying that item's UID as a one-element list.
    /// </summary>
    public void RequestEquipItemAlready()
    {
        UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_7");
        if (uiManager != null) {
            long ownerUID = ((CSG3_7)uiManager).SelectUID;
            LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(ownerUID);
            if (commander != null) {
                LanvoTra.PlayerData.ItemComponent itemComponent = commander.GetItemBySlot(m_SelectedItemSlot);
                if (itemComponent != null) {
                    List<long> itemOUIDList = new List<long>();
                    itemOUIDList.Add(itemComponent.GetItemUID());
                    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(itemOUIDList);
                }
            }

            // Sent whenever g3_7 exists, even when no commander or slot item was found above. When
            // the list request is sent, this request always follows it.
            TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(ownerUID, m_ItemUID, m_SelectedItemSlot);
        }
    }

    /// <summary>
    /// Opens the g4_1 inventory in jewel mode. If the g4_13 screen is active, it also passes this
    /// item's UID with the NORMAL jewel list type.
    /// </summary>
    private void OnClick_g3_15_2_3_2_Btn(GameObject a_GO)
    {
        //장착되어 있는 보석 리스트를 선택해서 넘어가게 한다. 
        UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g4_1", true);
        if (uiManager != null) {
            CSG4_1 g4_1 = (CSG4_1)uiManager;
            g4_1.OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.JEWEL, false);

            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_13")) {
                UIManager2 uiManager2 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_13");
                if (uiManager2 != null) {
                    ((CSG4_13)uiManager2).UpdateUI(CSEnum.INVENTORY.JEWEL_LIST_TYPE.NORMAL, m_ItemUID);
                }
            }
        }

        // Runs even when g4_1 failed to open. Here name is the GameObject's name, the same key the
        // exit handler uses.
        TSingleton<UIPrefabManager>.Instance.UIDelete(name);
    }

    //------------------------------------------------------------------
    // Handler : g3_15_2
    //------------------------------------------------------------------
	private string Onxxx_g3_15_2_1_0_BG_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Returns an image name for the grade background. A UID of zero or below gives an empty
		// name.
		a_ResultType = ScriptNameType.ImageName;
		string bgName = string.Empty;
		if(a_KeyValue > 0L)
		{
				bgName = CSItemBasicInfo.Instance.GetItemGradeBGNameUID(a_KeyValue);
		}
		return bgName;
	}

	private string Onxxx_g3_15_2_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Same rule as the background: a UID of zero or below gives an empty icon name.
		a_ResultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if(a_KeyValue > 0L)
		{
			iconName = CSItemBasicInfo.Instance.GetItemIconName(a_KeyValue);
		}
		return iconName;
	}

	private string Onxxx_g3_15_2_1_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Example: an item at enchant level 3 shows its name followed by " +3". Level 0 or below
		// adds nothing, and a UID of zero or below gives an empty string.
		a_ResultType = ScriptNameType.StringName;
		string name = string.Empty;
		if(a_KeyValue > 0L)
		{
			name = CSItemBasicInfo.Instance.GetItemName(a_KeyValue);
			long enchantLevel = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_KeyValue);
			if (enchantLevel > 0L) {
				//강화단계가 있다면 "+" + 숫자를 보여준다. 
				name += " +" + enchantLevel.ToString();
			}
		}

		return name;
	}

	private string Onxxx_g3_15_2_1_4_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Builds a rarity-colored text made of the color from the hex helper, the item type string
		// and the rarity name in square brackets, followed by "[-]", NGUI's end-of-color tag. A
		// UID of zero or below gives an empty string.
		a_ResultType = ScriptNameType.StringName;
		StringBuilder sb = new StringBuilder();
		if(a_KeyValue > 0L)
		{
			long itemTID = CSItemBasicInfo.Instance.GetItemTID(a_KeyValue);
			long itemRarity = CSItemBasicInfo.Instance.GetItemRarity(a_KeyValue);
			long itemType = CSItemBasicInfo.Instance.GetItemType(a_KeyValue);

			sb.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(itemRarity));
			sb.Append(CSItemBasicInfo.Instance.GetItemTypeString(itemType));
			sb.Append("[");
			sb.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", itemTID));
			sb.Append("]");
			sb.Append("[-]");

		}

		return sb.ToString();
	}

	//"XXX 영웅 장비"
	private string Onxxx_g3_15_2_1_5_Equip(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Text appears only when the item maps to a champion TID above 0. It is a localized prefix
		// followed by that champion's command name; otherwise the result is empty.
		a_ResultType = ScriptNameType.StringName;
		StringBuilder sb = new StringBuilder();
		if(a_KeyValue > 0L)
		{
			long monsterTID = CSPlayer.Instance.GetPlayerNation().GetEquipItemIDToChampion(a_KeyValue);
			if(monsterTID > 0)
			{
				sb.Append(CSUtils.GetLocalString("CSG3_15__1")); 
				sb.Append(CSCMDBasicInfo.Instance.GetCMDName(monsterTID));
			}
		}

		return sb.ToString();
	}

    /// <summary>
    /// Uses a_KeyValue as the row index and returns empty when it is at or past the end of
    /// m_ViewMainStatList. The stat's display name is wrapped in the ability color and closing
    /// tags.
    /// </summary>
    private string Onxxx_g3_15_2_1_6_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string retName = string.Empty;
		if (m_ViewMainStatList != null &&
            m_ViewMainStatList.Count > a_KeyValue){
			string readName = m_ViewMainStatList[(int)a_KeyValue];
			retName = CSReadOnly.LBL_COLOR_HEX_ABILITY;
			retName += CSItemBasicInfo.Instance.GetItemAbilityVariableName(readName);
			// The check covers the color prefix plus the name, so " :" is added whenever either
			// one is non-empty.
			if(string.IsNullOrEmpty(retName) == false) {
				retName += " :";
			}
			retName += CSReadOnly.LBL_COLOR_HEX_QUIT;
		}

		return retName;
	}

    //방어력 700(+25)
    private string Onxxx_g3_15_2_1_6_1_2_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
		// In Normal mode, the value is recomputed from this item's TID and enchant level and shown
		// only when it is above zero. In Compare mode, the row shows this item's own value, then a
		// space and the colored difference.
		a_ResultType = ScriptNameType.StringName;
        StringBuilder resultSb = new StringBuilder();
        string resultValueStr = string.Empty;
		if (m_ViewMainStatList != null &&
            m_ViewMainStatList.Count > a_KeyValue){

            if (m_ViewType == ViewType.Normal)
            {
                //착용가능한 Hero만
                string viewReadName = m_ViewMainStatList[(int)a_KeyValue];
                long itemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
                long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
                float retValue = CSItemBasicInfo.Instance.GetItemAbilityResultValue(itemTID, enchantLV, viewReadName);
                if (retValue > 0f) 
                {
                    // 퍼센테이지 값이라면? 
                    if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(viewReadName) == true)
                    {
                        // Percent stats keep one decimal with group separators, so 12.34 shows as
                        // "12.3%". Other stats are cut toward zero by the long cast, so 700.9
                        // shows as "700".
                        resultValueStr = retValue.ToString("#,0.0");
                        resultValueStr += "%";
                    }
                    else
                    { 
                        resultValueStr += (long)retValue;
                    }


                    if (string.IsNullOrEmpty(resultValueStr) == false)
                    {
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_ABILITY);
                        resultSb.Append(resultValueStr);
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                        resultValueStr = string.Empty;
                    }
                }
            }
            else if (m_ViewType == ViewType.Compare)
            {
                //착용 능력치와 비교
                string viewReadName = m_ViewMainStatList[(int)a_KeyValue];

                // This key is missing for stats that only the g3_34 item has, so those rows show
                // the difference alone.
                if (m_DicItemStat.ContainsKey(viewReadName) == true)
                {
                    float itemStatValue = m_DicItemStat[viewReadName];
                    float curStatValue = itemStatValue;
                    if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(viewReadName) == true)
                    {
                        resultValueStr = curStatValue.ToString("#,0.0");
                        resultValueStr += "%";
                    }
                    else
                    {
                        resultValueStr += (long)itemStatValue;
                    }
                    resultSb.Append(resultValueStr);
                    resultValueStr = string.Empty;
                }

                // Example: the g3_34 item has defense 700 and this item has 725. m_DicEffect then
                // holds +25 and m_DicItemStat holds 725, so the row reads "725 " followed by a
                // green "+25".
                if (m_DicEffect.ContainsKey(viewReadName) == true)
                {
                    resultSb.Append(" ");

                    //차이값을 보여줌
                    float effectValue = m_DicEffect[viewReadName];

                    // A zero difference leaves resultValueStr empty, so only the default color tag
                    // is added. Negative values already carry their minus sign from formatting,
                    // which is why only positive ones get "+".
                    if (effectValue != 0f)
                    {
                        if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(viewReadName) == true)
                        {
                            resultValueStr = String.Format("{0:F1}", effectValue);
                        }
                        else
                        {
                            resultValueStr = ((long)effectValue).ToString();
                        }
                    }

                    if (effectValue > 0f)
                    {
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
                        resultSb.Append("+");
                        resultSb.Append(resultValueStr);
                    }
                    else if (effectValue < 0f)
                    {
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                        resultSb.Append(resultValueStr);
                    }
                    else
                    {
                        //차이 없음
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                    }

                    // 퍼센테이지 값이라면? 
                    if (effectValue != 0 && CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(viewReadName) == true)
                    {
                        resultSb.Append("%");
                    }

                    resultSb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

					// After this removal, drawing the same row again before the next UpdateList
					// shows the item value without any difference.
					m_DicEffect.Remove(viewReadName);
                }
            }
        }

        return resultSb.ToString();
    }



	//이하 더미
	private string Onxxx_g3_15_2_1_6_0_0_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Builds the same stat label as the Name row handler above, from the same index check.
		a_ResultType = ScriptNameType.StringName;
		string retName = string.Empty;
        if (m_ViewMainStatList != null &&
            m_ViewMainStatList.Count > a_KeyValue)
        {
			string readName = m_ViewMainStatList[(int)a_KeyValue];
			retName = CSReadOnly.LBL_COLOR_HEX_ABILITY;
			retName += CSItemBasicInfo.Instance.GetItemAbilityVariableName(readName);
			if(string.IsNullOrEmpty(retName) == false) {
				retName += " :";
			}
			retName += CSReadOnly.LBL_COLOR_HEX_QUIT;
		}

		return retName;
	}
	/// <summary>
	/// Works like the Value row handler above except in two places. In Normal mode and for the
	/// Compare item value it uses the float's default text, so 700.5 stays "700.5" instead of
	/// "700". Percent values in Normal mode are also not rounded to one decimal.
	/// </summary>
	private string Onxxx_g3_15_2_1_6_0_0_1_Value(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        StringBuilder resultSb = new StringBuilder();
        string resultValueStr = string.Empty;
		if (m_ViewMainStatList != null &&
            m_ViewMainStatList.Count > a_KeyValue){

            if (m_ViewType == ViewType.Normal)
            {
                //착용가능한 Hero만
                string viewReadName = m_ViewMainStatList[(int)a_KeyValue];
                long itemTID = CSItemBasicInfo.Instance.GetItemTID(m_ItemUID);
                long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
                float retValue = CSItemBasicInfo.Instance.GetItemAbilityResultValue(itemTID, enchantLV, viewReadName);
                if (retValue > 0f) 
                {
                    // 퍼센테이지 값이라면? 
                    if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(viewReadName) == true)
                    {
                        resultValueStr += retValue;
                        resultValueStr += "%";
                    }
                    else
                    {
                        resultValueStr += retValue;
                    }


                    if (string.IsNullOrEmpty(resultValueStr) == false)
                    {
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_ABILITY);
                        resultSb.Append(resultValueStr);
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
                        resultValueStr = string.Empty;
                    }
                }
            }
            else if (m_ViewType == ViewType.Compare)
            {
                //착용 능력치와 비교
                string viewReadName = m_ViewMainStatList[(int)a_KeyValue];

                if (m_DicItemStat.ContainsKey(viewReadName) == true)
                {
                    float itemStatValue = m_DicItemStat[viewReadName];
                    float curStatValue = itemStatValue;
                    if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(viewReadName) == true)
                    {
                        resultValueStr = curStatValue.ToString("#,0.0");
                        resultValueStr += "%";
                    }
                    else
                    {
                        resultValueStr += itemStatValue;
                    }
                    resultSb.Append(resultValueStr);
                    resultValueStr = string.Empty;
                }

                if (m_DicEffect.ContainsKey(viewReadName) == true)
                {
                    resultSb.Append(" ");

                    //차이값을 보여줌
                    float effectValue = m_DicEffect[viewReadName];

                    if (effectValue != 0f)
                    {
                        if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(viewReadName) == true)
                        {
                            resultValueStr = String.Format("{0:F1}", effectValue);
                        }
                        else
                        {
                            resultValueStr = ((long)effectValue).ToString();
                        }
                    }

                    if (effectValue > 0f)
                    {
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_GREEN);
                        resultSb.Append("+");
                        resultSb.Append(resultValueStr);
                    }
                    else if (effectValue < 0f)
                    {
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
                        resultSb.Append(resultValueStr);
                    }
                    else
                    {
                        //차이 없음
                        resultSb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
                    }

                    // 퍼센테이지 값이라면? 
                    if (effectValue != 0 && CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(viewReadName) == true)
                    {
                        resultSb.Append("%");
                    }

                    resultSb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);

					m_DicEffect.Remove(viewReadName);
                }
            }
        }

        return resultSb.ToString();
    }

	//장비교체 / 능력치 차이 확인 / 장착하기
	private string Onxxx_g3_15_2_2_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Fixed localized text; the key values are ignored. The same holds for the two label
		// handlers below.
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

    //비교용
	private void MakeEquipEffectDic()
	{
		// Every table is cleared first, so each call rebuilds from scratch. When the g3_34 manager
		// is absent, nothing is filled, not even this item's stats. The g3_34 item must be added
		// before this item, because SetEquipEffectCompareData turns the values already present
		// into differences.
		m_DicEffect.Clear();
        m_DicGridValue.Clear();

        m_MainStatList.Clear();
        m_DicItemStat.Clear();

		CSG3_34 g3_34 = (CSG3_34)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_34");
		if (g3_34 != null) {
			long uid = g3_34.ItemUID;
			if (uid > 0L) {
				LanvoTra.PlayerData.ItemComponent itemComponent = CSPlayer.Instance.GetItemByUID(uid);
				if (itemComponent != null) {
					SetEquipEffectData(itemComponent);
				}
			}

            // The item to compare is the one this popup shows, not the g3_34 item.
            long compareUid = m_ItemUID;
            compareUid = m_ItemUID;
            if (compareUid > 0L) {
                LanvoTra.PlayerData.ItemComponent compareItemComponent = CSPlayer.Instance.GetItemByUID(compareUid);
                if (compareItemComponent != null) {
                    SetEquipEffectCompareData(compareItemComponent);
                }
            }
		}
	}

	/// <summary>
	/// Adds the item's two base stats at its current enchant level to m_DicEffect and records new
	/// names in m_MainStatList. If a name is already present its value is summed, including when
	/// both stats share one name. Empty names are skipped.
	/// </summary>
	private void SetEquipEffectData(LanvoTra.PlayerData.ItemComponent a_Item)
	{
		LanvoTra.PlayerData.ItemComponent itemComponent = a_Item;
		if (itemComponent != null) {
            //장착되어있는 아이템iD
			long itemUid = itemComponent.GetItemUID();

			//비례 능력치에 기본 능력치만 보여줌
			string firstVariableName;
			string lastVariableName;
			CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUid, out firstVariableName, out lastVariableName);
			float firstValue;
			float lastValue;
			long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUid);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(itemUid, enchantLV, out firstValue, out lastValue);
			if(string.IsNullOrEmpty(firstVariableName) == false)
			{
				if(m_DicEffect.ContainsKey(firstVariableName))
				{
					float curValue = m_DicEffect[firstVariableName] + firstValue;
					m_DicEffect[firstVariableName] = curValue;
				}
				else
				{
					m_DicEffect.Add(firstVariableName, firstValue);
				}

                if (!m_MainStatList.Contains(firstVariableName)) {
                    m_MainStatList.Add(firstVariableName);
                }
			}
			
			if(string.IsNullOrEmpty(lastVariableName) == false)
			{
				if(m_DicEffect.ContainsKey(lastVariableName))
				{
					float curValue = m_DicEffect[lastVariableName] + lastValue;
					m_DicEffect[lastVariableName] = curValue;
				}
				else
				{
					m_DicEffect.Add(lastVariableName, lastValue);
				}

                if (!m_MainStatList.Contains(lastVariableName)) {
                    m_MainStatList.Add(lastVariableName);
                }
			}

		}
					


	}

    /// <summary>
    /// Combines this item's base stats with the g3_34 values already in m_DicEffect. A shared stat
    /// first becomes old minus new and is then negated. A stat only this item has stays positive,
    /// and one only the g3_34 item has is negated.
    /// </summary>
    private void SetEquipEffectCompareData(LanvoTra.PlayerData.ItemComponent a_Item)
    {
		LanvoTra.PlayerData.ItemComponent itemComponent = a_Item;
		if (itemComponent != null) {
            //장착할 아이템iD
			long itemUid = itemComponent.GetItemUID();

			//비례 능력치에 기본 능력치만 보여줌
			string firstVariableName;
			string lastVariableName;
			CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUid, out firstVariableName, out lastVariableName);
			float firstValue;
			float lastValue;
			long enchantLV = CSItemBasicInfo.Instance.GetItemCurEnchantLV(itemUid);
			CSItemBasicInfo.Instance.GetItemBaseAbilityValue(itemUid, enchantLV, out firstValue, out lastValue);

            // Snapshot of the names that came from the g3_34 item. Only these are negated at the
            // end, so stats that only this item has keep their positive value.
            List<string> statNameList = new List<string>();
            foreach (KeyValuePair<string, float> item in m_DicEffect) {
                statNameList.Add(item.Key);
            }

			if(string.IsNullOrEmpty(firstVariableName) == false)
			{
				if(m_DicEffect.ContainsKey(firstVariableName))
				{
					float curValue = 0f;
                    // Equal values are set to exactly 0 instead of being subtracted. For example,
                    // 700 and 700 give 0, and the Value handler shows that as no number at all.
                    if (m_DicEffect[firstVariableName] != firstValue) {
                        curValue = m_DicEffect[firstVariableName] - firstValue;
                    }
					m_DicEffect[firstVariableName] = curValue;
				}
				else //없으면 -로만 표시해준다. 
				{
					m_DicEffect.Add(firstVariableName, firstValue);
				}

                // m_DicItemStat was cleared in MakeEquipEffectDic and is filled only here, so the
                // first stat is always a plain add. The subtract branch runs only when the last
                // stat has the same name as the first.
                if (m_DicItemStat.ContainsKey(firstVariableName)) {
                    float curValue = 0f;
                    if (m_DicItemStat[firstVariableName] != firstValue) {
                        curValue = m_DicItemStat[firstVariableName] - firstValue;
                    }
                    m_DicItemStat[firstVariableName] = curValue;
                }
                else {
                    m_DicItemStat.Add(firstVariableName, firstValue);
                }

                if (!m_MainStatList.Contains(firstVariableName)) {
                    m_MainStatList.Add(firstVariableName);
                }
			}
			
			if(string.IsNullOrEmpty(lastVariableName) == false)
			{
				if(m_DicEffect.ContainsKey(lastVariableName))
				{
					float curValue = 0f;
                    if (m_DicEffect[lastVariableName] != lastValue) {
                        curValue = m_DicEffect[lastVariableName] - lastValue;
                    }
					m_DicEffect[lastVariableName] = curValue;
				}
				else
				{
					m_DicEffect.Add(lastVariableName, lastValue);
				}

                if (m_DicItemStat.ContainsKey(lastVariableName)) {
                    float curValue = 0f;
                    if (m_DicItemStat[lastVariableName] != lastValue) {
                        curValue = m_DicItemStat[lastVariableName] - lastValue;
                    }
                    m_DicItemStat[lastVariableName] = curValue;
                }
                else {
                    m_DicItemStat.Add(lastVariableName, lastValue);
                }

                if (!m_MainStatList.Contains(lastVariableName)) {
                    m_MainStatList.Add(lastVariableName);
                }
			}

            // Turns old minus new into new minus old. For example, old 700 and new 725 give 700 -
            // 725 = -25, which is negated to +25. A stat of 40 that only the g3_34 item has
            // becomes -40.
            for (int i = 0; i < statNameList.Count; ++i) {
                if (m_DicEffect.ContainsKey(statNameList[i]) == true) {
                    m_DicEffect[statNameList[i]] = -m_DicEffect[statNameList[i]];
                }
            }
		}
    }

    /// <summary>
    /// Returns the item's base stat names, first then last, skipping empty ones, so the result
    /// holds zero to two entries.
    /// </summary>
    private List<string> GetMainStatNameList(long itemUID)
    {
        List<string> result = new List<string>();
        string firstVariableName;
        string lastVariableName;
        CSItemBasicInfo.Instance.GetItemBaseAbilityVariableNameUID(itemUID, out firstVariableName, out lastVariableName);
        if (string.IsNullOrEmpty(firstVariableName) == false) {
            result.Add(firstVariableName);
        }

        if (string.IsNullOrEmpty(lastVariableName) == false) {
            result.Add(lastVariableName);
        }

        return result;
    }

    /// <summary>
    /// Copy of m_MainStatList without the item's own base stats. List.Remove drops one match per
    /// name, which is enough because m_MainStatList holds no duplicates.
    /// </summary>
    private List<string> GetMainStatNameExceptList(long itemUID)
    {
        List<string> result = new List<string>();

        List<string> exceptList = GetMainStatNameList(itemUID);
        result = new List<string>(m_MainStatList);
        for (int i = 0; i < exceptList.Count; ++i) {
            result.Remove(exceptList[i]);
        }

        return result;
    }

    /// <summary>
    /// Puts the item's own stats first, then the rest of m_MainStatList. For example, own [A, B]
    /// with m_MainStatList [C, A, B] gives [A, B, C].
    /// </summary>
    private List<string> GetMainStatNameFullList(long itemUID)
    {
        List<string> result = new List<string>();
        List<string> mainList = GetMainStatNameList(itemUID);
        List<string> exceptList = GetMainStatNameExceptList(itemUID);

        result.AddRange(mainList);
        result.AddRange(exceptList);

        return result;
    }

	public void UpdateList()
	{
		// Must run before the view list is chosen, because both branches read m_MainStatList.
		MakeEquipEffectDic();
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_34")) {
            m_ViewType = ViewType.Compare;
            // This is the same object, not a copy, so the next MakeEquipEffectDic clears the list
            // the grid is indexing until this method assigns it again.
            m_ViewMainStatList = m_MainStatList;
        }
        else {
            m_ViewType = ViewType.Normal;
            // Normal-mode values come straight from item data. m_MainStatList can still hold the
            // g3_34 item's stat names, and those rows follow this item's own stats.
            m_ViewMainStatList = GetMainStatNameFullList(m_ItemUID);
        }
		// Refreshes the ability grid that UpdateGridControls fills from m_ViewMainStatList. The
		// scroll view is then reset so the new list starts at its top.
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g3_35", "g3_35_0_1_6_0_Abilities");
        GameObject goScrollView = GetGameObject("g3_35_0_1_6_ScrollView");
        if (goScrollView != null) {
            UIScrollView uiScroll = goScrollView.GetComponent<UIScrollView>();
            if (uiScroll) {
                uiScroll.ResetPosition();
            }
        }
	}
}
