/*
 * Fills the scenario reward popup through handlers registered by control name. Each handler gets a
 * key value, reads a reward column from the Scenario table for it, and returns an image name or a
 * display string, saying which through resultType. The icon handlers also register tooltip press
 * events by method name on this object. These call OnPressItem, OnPressMoney or OnPressCmd, which
 * open detail screens for the item, money type or commander.
 */
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;
[AddComponentMenu("Scripts/UIManager2/CSG2_5")]
public class CSG2_5 : UIManager2
{
	private CSG2_1 m_csg2_1 = null;

    protected override void OnDestroy() 
    {
        Release();
    }

	// Init
	protected override void InitUIManager()
	{
		// Special Control Handler Add
		SpecialControlHandler.Add("g2_5_0_1_0_1_Icon", Onxxx_g2_5_0_1_0_1_Icon );
		// Each control name is tied to the handler that computes that control's content.
		SpecialControlHandler.Add("g2_5_0_1_0_2_Label", Onxxx_g2_5_0_1_0_2_Label );
		SpecialControlHandler.Add("g2_5_0_1_1_1_Icon", Onxxx_g2_5_0_1_1_1_Icon );
		SpecialControlHandler.Add("g2_5_0_1_1_2_Label", Onxxx_g2_5_0_1_1_2_Label );
		SpecialControlHandler.Add("g2_5_0_1_2_1_Icon", Onxxx_g2_5_0_1_2_1_Icon );
		SpecialControlHandler.Add("g2_5_0_2_Label", Onxxx_g2_5_0_2_Label );

		// Event Init
		InitButtonHandler();
	}

	private void InitButtonHandler()
	{
		// Clicking g2_5_1_BG calls OnBackButton, looked up by name.
		EventButtonAdder("g2_5_1_BG", "OnBackButton");
	}

	// Special Controle
	// 0-0
	//보상 
	private string Onxxx_g2_5_0_1_0_1_Icon( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		// resultType is set first so the out parameter is assigned even when keyValue is not
		// positive and the handler returns an empty string.
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;

		if( keyValue > 0 )
		{
			long itemTID = CSVDataParser.Instance.GetCSVIntData( "Scenario", "SCENARIO_REWARD_ITEM", keyValue );
            str = CSItemBasicInfo.Instance.GetItemIconName_TID(itemTID);
            // The string "OnPressItem" must match the public method below, and the item id becomes
            // the key it receives.
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(itemTID, cgo, "OnPressItem", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		}

		return str;
	}

	private string Onxxx_g2_5_0_1_0_2_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		if( keyValue > 0 )
		{
			long itemCount = CSVDataParser.Instance.GetCSVIntData( "Scenario", "SCENARIO_REWARD_ITEM_COUNT", keyValue );
			
			// A count of zero or less leaves the label empty instead of showing a number.
			if( itemCount > 0 )
			{
				str = CSUtils.Instance.GetString_Currency(itemCount);
			}
		}

		return str;
	}

	private string Onxxx_g2_5_0_1_1_1_Icon( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		
		if( keyValue > 0 )
		{
			long moneyType = CSVDataParser.Instance.GetCSVIntData( "Scenario", "SCENARIO_REWARD_MONEY_TYPE", keyValue );
            
			
			// The raw column value is cast to MoneyType to pick the icon.
			str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString( (MoneyType)moneyType );

            // The uncast money type number is the tooltip key. OnPressMoney casts it back to
            // MoneyType.
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(moneyType, cgo, "OnPressMoney", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		}

		return str;
	}

	private string Onxxx_g2_5_0_1_1_2_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;
		
		if( keyValue > 0 )
		{
			long moneyCount = CSVDataParser.Instance.GetCSVIntData( "Scenario", "SCENARIO_REWARD_MONEY_AMOUNT", keyValue );
			
			if( moneyCount > 0 )
			{
				str = CSUtils.Instance.GetString_Currency( moneyCount );
			}
		}
		
		return str;
	}

	private string Onxxx_g2_5_0_1_2_1_Icon( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.ImageName;
		string str = string.Empty;
		
		if( keyValue > 0 )
		{
			long cmdTID = CSVDataParser.Instance.GetCSVIntData( "Scenario", "SCENARIO_REWARD_COMMANDER", keyValue );
            str = CSCMDBasicInfo.Instance.GetCMDIconName_TID(cmdTID);
            TSingleton<CSTooltipManager>.Instance.OnAddEvent(cmdTID, cgo, "OnPressCmd", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
		}
		
		return str;
	}

	// 0-2
	private string Onxxx_g2_5_0_2_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
		resultType = ScriptNameType.StringName;
		string str = string.Empty;

		// This label ignores keyValue and always shows the same localized text.
		str = CSUtils.GetLocalString("CSG2_5__1");

		return str;
	}

    public void OnPressItem(GameObject a_GO, long key)
    {
        // Keys not above CSReadOnly.DEF_INIT_VALUE are ignored, so empty reward slots open
        // nothing.
        if (key > CSReadOnly.DEF_INIT_VALUE)
        {
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_6", 0, key, false);
        }
    }

    public void OnPressMoney(GameObject a_GO, long key)
    {
        if (key > CSReadOnly.DEF_INIT_VALUE)
        {
            // UIOpen's result is cast to CSS4_1, and the null check skips setting text if no panel
            // came back.
            CSS4_1 s4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIOpen("s4_1", true, false);
            if (s4_1 != null)
                s4_1.SetText(TSingleton<CSUIManagerUtils>.Instance.GetResourceDesc((MoneyType)key));

        }
    }

    public void OnPressCmd(GameObject a_GO, long key)
    {
        if (key > CSReadOnly.DEF_INIT_VALUE)
        {
            // Opens the s4_4 detail screen with the commander id as its value.
            TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_4", 0, key, false);
        }
    }

}
