/*
 * Controls the window for one nation group. InitUIManager registers text and image handlers keyed
 * by control names. Each handler receives the window's key value, which the handlers read as a
 * NationGroup ID. The close button goes through the base back handling. The enter button reads the
 * key from the UIContents on the clicked object, finds the first Nation row for that group and
 * sends an enter request for that row's TID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 주둔지 컨트롤러
/// </summary>
public class CSG46_3 : CSHUDController
{
	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// 텍스트 라벨 핸들러
        SpecialControlHandler.Add("g46_3_1_1_0_0_Name", Onxxx_g46_3_1_1_0_0_Name);
        SpecialControlHandler.Add("g46_3_1_2_1_Image", Onxxx_g46_3_1_2_1_Image);
        SpecialControlHandler.Add("g46_3_1_3_0_1_Label", Onxxx_g46_3_1_3_0_1_Label);
        SpecialControlHandler.Add("g46_3_1_3_0_2_Label", Onxxx_g46_3_1_3_0_2_Label);
        SpecialControlHandler.Add("g46_3_1_3_1_0_Label", Onxxx_g46_3_1_3_1_0_Label);
		
		InitButtonHandler();
	}

    protected void InitButtonHandler()
    {        
        EventButtonAdder("g46_3_1_1_3_CloseBtn", "OnBackButton");
        // The ParamGameObject variant passes the clicked button's object, so OnClick_EnterBtn can
        // read the key from its UIContents.
        EventButtonAdder_ParamGameObject("g46_3_1_3_1_EnterBtn", "OnClick_EnterBtn");
    }

    public override void OnBackButton()
    {		
        base.OnBackButton();        
    }

    void OnClick_EnterBtn(GameObject a_GO)
    {
        // Nothing happens if the button has no UIContents component.
        UIContents contents = a_GO.GetComponent<UIContents>();
        if (contents != null)
        {
            long nationGID = contents.GetKeyValue();
            
            // nationGID의 영지 TID를 가지고 있는 리스트를 돌면서 TID를 찾는다.
            List<long> findData = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", nationGID.ToString());

            long nationTID = 0;
            if(findData.Count > 0)
            {
                nationTID = findData[0];

                TSingleton<CSGamePacket>.Instance.RequestEnterJewelDungeon(nationTID, 0);
            }
        }
    }

    private string Onxxx_g46_3_1_1_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
        string dic_str = string.Empty;
        // The localized title template receives the group name as {0}. A key of 0 leaves the title
        // empty.
        if (keyValue > 0)
        {
            string param0 = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_NAME", keyValue);
            dic_str = CSUtils.GetLocalString("CSG46_3__1");
            dic_str = string.Format( dic_str, param0);
        }
        return dic_str;
	}
    
    private string Onxxx_g46_3_1_2_1_Image(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // This handler returns an image name rather than text, and resultType tells the caller
        // which one it is.
        resultType = ScriptNameType.ImageName;
        string bgImg = string.Empty;

        if (keyValue > 0)
        {
            bgImg = CSVDataParser.Instance.GetCSVData("NationGroup", "NATG_BG", keyValue);
        }

        return bgImg;
    }

    /// <summary>
    /// This label and the one below use fixed localized strings and ignore the key.
    /// </summary>
    private string Onxxx_g46_3_1_3_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string dic_str = string.Empty;

        dic_str = CSUtils.GetLocalString("CSG46_3__3");

        return dic_str;
    }

    private string Onxxx_g46_3_1_3_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string dic_str = string.Empty;

        if (keyValue > 0)
        {
            // Shows the power range from the group's first to its last troop position. Negative
            // table values are raised to 0 before formatting. For example, -1 and 5000 are shown
            // as 0 and 5000, each passed through GetString_Currency.
            long firstTposID = TSingleton<CSUtilManager>.Instance.GetFirstTposIDByNationGID(keyValue);
            long lastTposID = TSingleton<CSUtilManager>.Instance.GetLastTposIDByNationGID(keyValue);

            long firstCpower = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", firstTposID);
            long lastCpower = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POWER", lastTposID);
            firstCpower = Math.Max(0, firstCpower);
            lastCpower = Math.Max(0, lastCpower);
            dic_str = CSUtils.GetLocalString("CSG46_3__4");
            
            dic_str = string.Format(dic_str, CSUtils.Instance.GetString_Currency(firstCpower) , CSUtils.Instance.GetString_Currency(lastCpower));
        }

        return dic_str;
    }

    private string Onxxx_g46_3_1_3_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string dic_str = string.Empty;

        dic_str = CSUtils.GetLocalString("CSG46_3__2");

        return dic_str;
    }
}
