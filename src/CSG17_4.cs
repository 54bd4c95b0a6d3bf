/*
 * Fills a panel that describes one item offered in trade. InitUIManager registers a handler for
 * each named control. Each handler looks up the trade item by keyValue through TradeManager and
 * reads its template ID. It then returns text or an image name taken from the item CSV tables and
 * CSItemBasicInfo. The returned ScriptNameType says whether the string is display text, an image
 * name, or nothing to apply. Handlers keep no state between calls and repeat the lookup each time.
 * A keyValue of zero or below, or an ID with no matching trade item, yields an empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


using LanvoTra.PlayerData;

public class CSG17_4 : UIManager2 {
	/// <summary>
	/// Teardown is handed to Release when Unity destroys this component.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}
	
	/// <summary>
	/// Base setup runs before registration. Each key is a control name paired with the handler that
	/// produces that control's content.
	/// </summary>
	protected override void InitUIManager()
	{
		base.InitUIManager();
        SpecialControlHandler.Add("g17_4_0_1_Title"		, new ProcessSpecialControlFn(Onxxx_g17_4_0_1_Title));        
        SpecialControlHandler.Add("g17_4_1_1_0_1_Rarity"   	, new ProcessSpecialControlFn(Onxxx_g17_4_1_1_0_1_Rarity));
        SpecialControlHandler.Add("g17_4_1_1_0_3_Icon"   	, new ProcessSpecialControlFn(Onxxx_g17_4_1_1_0_3_Icon));
        SpecialControlHandler.Add("g17_4_1_1_1_Grade"   	, new ProcessSpecialControlFn(Onxxx_g17_4_1_1_1_Grade));
        SpecialControlHandler.Add("g17_4_1_1_2_Enchant"   	, new ProcessSpecialControlFn(Onxxx_g17_4_1_1_2_Enchant));
        SpecialControlHandler.Add("g17_4_1_2_Label"			, new ProcessSpecialControlFn(Onxxx_g17_4_1_2_Label));
		SpecialControlHandler.Add("g17_4_1_3_Value"			, new ProcessSpecialControlFn(Onxxx_g17_4_1_3_Value));
		SpecialControlHandler.Add("g17_4_1_4_Label"			, new ProcessSpecialControlFn(Onxxx_g17_4_1_4_Label));
		SpecialControlHandler.Add("g17_4_1_5_Value"			, new ProcessSpecialControlFn(Onxxx_g17_4_1_5_Value));        
		SpecialControlHandler.Add("g17_4_1_7_Type"			, new ProcessSpecialControlFn(Onxxx_g17_4_1_7_Type));
        SpecialControlHandler.Add("g17_4_1_8_Grade"			, new ProcessSpecialControlFn(Onxxx_g17_4_1_8_Grade));
        
		// The four stat rows map to one-based sub-ability indices 1 to 4 through the small
		// wrappers further down.
		SpecialControlHandler.Add("g17_4_1_6_0_Stat"		, new ProcessSpecialControlFn(Onxxx_g17_4_1_6_0_Stat));
		SpecialControlHandler.Add("g17_4_1_6_1_Stat"		, new ProcessSpecialControlFn(Onxxx_g17_4_1_6_1_Stat));
		SpecialControlHandler.Add("g17_4_1_6_2_Stat"		, new ProcessSpecialControlFn(Onxxx_g17_4_1_6_2_Stat));
		SpecialControlHandler.Add("g17_4_1_6_3_Stat"		, new ProcessSpecialControlFn(Onxxx_g17_4_1_6_3_Stat));

		InitButtonHandler();
	}
	
	/// <summary>
	/// Left empty, so this panel registers no button callbacks of its own.
	/// </summary>
	protected void InitButtonHandler()
	{		

	    
	}

	/// <summary>
	/// Builds the item's display name tinted by its current grade. For example, an item whose
	/// EachItemOption is 3 yields the grade color prefix, then the name, then " +3", then the
	/// closing "[-]". With an option of 0, nothing is appended between the name and "[-]". A
	/// non-positive keyValue returns the empty builder.
	/// </summary>
	string Onxxx_g17_4_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder sb = new StringBuilder();
		if (keyValue > 0)
		{	
			ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
			if (tItemComponent == null) return string.Empty;
			long nTID = tItemComponent.GetItemTID();
            long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", nTID);
            long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(nTID);
            string itemName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRING", tItemComponent.GetItemTID());
			
			sb.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(grade));	
			sb.Append(itemName);
			
			// A value of zero or below adds no suffix. This uses the same per-item option the
			// Enchant control shows on its own.
			long nEach = 0;
			tItemComponent.GetData(SGDefine.EItemOption.EachItemOption, out nEach);
			
			if (nEach > 0)
			{
				sb.Append(" +"+nEach);
			}
			// "[-]" ends the color run opened by the grade color prefix, so later text is not
			// tinted.
			sb.Append("[-]");
		}
		
		return sb.ToString();
	}
	
    
    /// <summary>
    /// Returns an image name for the rarity slot: the background sprite that CSItemBasicInfo picks
    /// from the item's template ID.
    /// </summary>
    string Onxxx_g17_4_1_1_0_1_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.ImageName;
		string sResultString = string.Empty;    	
    	
		if (keyValue > 0)
		{
    		ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
			if (tItemComponent == null) return string.Empty;
			sResultString = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(tItemComponent.GetItemTID());
		}
		return sResultString;
    }
    
    /// <summary>
    /// The icon sprite name is read straight from the ITEM_ICON column of the Item table for this
    /// template ID.
    /// </summary>
    string Onxxx_g17_4_1_1_0_3_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.ImageName;
		string sResultString = string.Empty;    	
    	
		if (keyValue > 0)
		{
    		ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
			if (tItemComponent == null) return string.Empty;
			sResultString = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", tItemComponent.GetItemTID());
		}
		return sResultString;
    }
    
    /// <summary>
    /// Returns ScriptNameType.None because this handler edits the control's children directly
    /// rather than handing back a string to apply. The grade sprites are built only when the
    /// control carries a UIGrid. With a positive keyValue and no UIGrid, nothing changes.
    /// </summary>
    string Onxxx_g17_4_1_1_1_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.None;
		
		
		if (keyValue > 0)
		{
			UIGrid tGrid = cgo.GetComponent<UIGrid>();
			if(tGrid != null)
			{	
    			ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
    			if (tItemComponent == null) return string.Empty;
    			// The current grade and the awakening grade are both read from the template ID,
    			// not from the individual item instance.
    			long nGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(tItemComponent.GetItemTID());
                long nAwakeGrade = CSItemBasicInfo.Instance.GetItemAwakening_TID(tItemComponent.GetItemTID());

                // Cells are 12 units wide while each grade sprite is requested at 16 by 16. The
                // current grade is passed twice to SetGradeSprite.
                tGrid.cellWidth = 12;
    			CSUtilManager.Instance.SetGradeSprite(cgo.transform, nGrade, nGrade, nAwakeGrade, new Vector2(16,16));
				// Setting repositionNow asks the NGUI grid to lay out the newly added sprites on
				// its next update.
				tGrid.repositionNow = true;
			}		
		}
		else
		{
			// Clears earlier grade sprites when the key is empty, so a reused slot does not show a
			// previous item's grades.
			CSUtilManager.Instance.RemoveUIGridSprite(cgo.transform);
		}
		
		return string.Empty;
    }
    
    /// <summary>
    /// Shows the per-item option as a "+n" label. For example, 5 becomes "+5", while 0 or below
    /// leaves the label empty.
    /// </summary>
    string Onxxx_g17_4_1_1_2_Enchant(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
		resultType = ScriptNameType.StringName;
		string sResultString = string.Empty;    	
    	
		if (keyValue > 0)
		{
			long nEach = 0;
			
    		ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
			if (tItemComponent == null) return string.Empty;
			tItemComponent.GetData(SGDefine.EItemOption.EachItemOption, out nEach);

			if (nEach > 0)
			{
				sResultString = "+" + nEach;
			}
		}
		return sResultString;
    }







    /// <summary>
    /// Shows the first out value of GetItemBaseAbilityNameByTID. This call returns the name in its
    /// first out parameter and the value in its second.
    /// </summary>
    string Onxxx_g17_4_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string sResultString = string.Empty;

        if (keyValue > 0)
        {
            ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
            if (tItemComponent == null) return string.Empty;
            long nTID = tItemComponent.GetItemTID();

            string sValue;
            string sName;
            CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(nTID, out sName, out sValue);
            sResultString = sName;
        }
        return sResultString;
    }

	/// <summary>
	/// Passes the per-item option into the base ability value lookup. Returns the first out value,
	/// which is sValue for this call.
	/// </summary>
	string Onxxx_g17_4_1_3_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string sResultString = string.Empty;

        if (keyValue > 0)
        {
            ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
            if (tItemComponent == null) return string.Empty;
            long nTID = tItemComponent.GetItemTID();

            string sValue;
            string sName;
			long nEach = 0;
			tItemComponent.GetData(SGDefine.EItemOption.EachItemOption, out nEach);
			
            // The out order here is value first, then name, which is the reverse of the name
            // lookup's order.
            CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(nTID, nEach, out sValue, out sName);
            sResultString = sValue;
        }
        return sResultString;
    }
    
    /// <summary>
    /// Shares the name lookup with the 1_2 label but returns its second out parameter instead.
    /// </summary>
    string Onxxx_g17_4_1_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string sResultString = string.Empty;

        if (keyValue > 0)
        {
            ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
            if (tItemComponent == null) return string.Empty;
            long nTID = tItemComponent.GetItemTID();

            string sValue;
            string sName;
            CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(nTID, out sName, out sValue);
            sResultString = sValue;
        }
        return sResultString;
    }

	/// <summary>
	/// Uses the same option-adjusted lookup as the 1_3 value but returns its second out parameter.
	/// </summary>
	string Onxxx_g17_4_1_5_Value(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string sResultString = string.Empty;

        if (keyValue > 0)
        {
            ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
            if (tItemComponent == null) return string.Empty;
            long nTID = tItemComponent.GetItemTID();

            string sValue;
            string sName;
			long nEach = 0;
			tItemComponent.GetData(SGDefine.EItemOption.EachItemOption, out nEach);
			
            CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(nTID, nEach, out sValue, out sName);
            sResultString = sName;
        }
        return sResultString;
    }

    /// <summary>
    /// Each stat row forwards to the shared sub-ability handler with a fixed index. This row uses
    /// 1, and the next three use 2, 3 and 4.
    /// </summary>
    string Onxxx_g17_4_1_6_0_Stat(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g17_4_1_6_1_Stat(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g17_4_1_6_2_Stat(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
    }

    string Onxxx_g17_4_1_6_3_Stat(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        return Onxxx_Group_SubAbilitys(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
    }
    
    /// <summary>
    /// Shows the item's type text from ITEM_STRTYPE, tinted by the current grade color in the same
    /// way as the title.
    /// </summary>
    string Onxxx_g17_4_1_7_Type(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        if (keyValue > 0)
        {
            ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
            if (tItemComponent == null) return string.Empty;
            long nTID = tItemComponent.GetItemTID();
            long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", nTID);
            long grade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(nTID);

            sb.Append(CSItemBasicInfo.Instance.GetItemGradeColorHEX(grade));
            sb.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", nTID));
            sb.Append("[-]");

        }

        return sb.ToString();
    }

    /// <summary>
    /// Unlike the title and type, this text is tinted by the rarity color. The rarity is read as an
    /// integer from ITEM_RARITY, and the label comes from ITEM_STR_RARITY.
    /// </summary>
    string Onxxx_g17_4_1_8_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        StringBuilder sb = new StringBuilder();
        if (keyValue > 0)
        {
            ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);
            if (tItemComponent == null) return string.Empty;
            long nTID = tItemComponent.GetItemTID();
            long rarity = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_RARITY", tItemComponent.GetItemTID());

            sb.Append(CSItemBasicInfo.Instance.GetItemRarityColorHEX(rarity));
            sb.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STR_RARITY", nTID));
            sb.Append("[-]");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns the plus-effect text at one-based index a_Index for the trade item, as computed by
    /// CSItemBasicInfo. This method tests for a missing item instead of returning early. The result
    /// is the same: the string stays empty and resultType is still StringName.
    /// </summary>
    string Onxxx_Group_SubAbilitys(GameObject cgo, long a_Index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
	    resultType = ScriptNameType.StringName;
	    string sResultString = string.Empty;

	    if (keyValue > 0)
	    {
		    ItemComponent tItemComponent = TradeManager.Instance.FindTradeItem(keyValue);

			if (tItemComponent != null)
			{
				sResultString = CSItemBasicInfo.Instance.GetItemPlusEffect(tItemComponent, a_Index);
			}
	    }

	    return sResultString;
    }
}
