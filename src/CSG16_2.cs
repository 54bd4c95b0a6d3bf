/*
 * Shows an information popup listing the distinct slot ratios from the LuckyTempleSlot table.
 * InitUI requests the list grid, and UpdateGridControls adds one 1-based entry per distinct ratio
 * in ascending order. Each entry's icon handler picks a sprite by position, and its label handler
 * recomputes the same sorted list to print that ratio. The exit button and the background both
 * close the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;

public class CSG16_2 : UIManager2
{
    #region Init & Term
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // SpecialControlHandler
        SpecialControlHandler.Add("g16_2_1_1_Title", Onxxx_g16_2_1_1_Title);
        SpecialControlHandler.Add("g16_2_1_3_0_0_Icon", Onxxx_g16_2_1_3_0_0_Icon);
        SpecialControlHandler.Add("g16_2_1_3_0_1_Label", Onxxx_g16_2_1_3_0_1_Label);

        InitButtonHandler();
    }

   
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        if( a_GridBuilder != null )
        {
            if( a_GridBuilder.name == "g16_2_1_3_List" )
            {
                a_GridBuilder.InitDataWithoutDelete(this);

                // One entry per distinct ratio, keyed i+1; the label handler rebuilds the list in
                // the same ascending order, so entry i shows the i-th smallest ratio.
                List<long> list_prob = GetProbabilityList();
                for( int i=0; i < list_prob.Count; i++ )
                {
                    SortingData2 data = new SortingData2();
                    data.KeyValue = (long)(i+1);
                    a_GridBuilder.AddData(i, data);
                }

                a_GridBuilder.AddMakeTable(this, false);
            }
        }
    }
    protected void InitButtonHandler()
    {
        EventButtonAdder("g16_2_1_2_ExitBtn", "OnBackButton");
        // A tap on the background closes the popup the same way as the exit button.
        EventButtonAdder("g16_2_0_BG", "OnBackButton");
    }
    #endregion

    #region SpecialControlHandler
    private string Onxxx_g16_2_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string string_result = string.Empty;

        string_result = CSUtils.GetLocalString("CSG16_2__1");

        return string_result;
    }

    private string Onxxx_g16_2_1_3_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string iconStr = string.Empty;
        if( keyValue > 0 )
        {
            int iSlotIdx = (int)keyValue - 1;
            // The sprite depends only on the entry's position in the sorted list, so the lowest
            // ratio always gets the first sprite.
            iconStr = GetProbabilityIcon(iSlotIdx);
        }
        
        return iconStr;
    }
    private string Onxxx_g16_2_1_3_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string string_result = string.Empty;

        if( keyValue > 0 )
        {
            int iSlotIdx = (int)keyValue - 1;
            List<long> list_prob = GetProbabilityList();
            // The bounds check leaves the label empty if the table changed and the key points past
            // the list.
            if( list_prob.Count > iSlotIdx )
            {
                long prob_value = list_prob[iSlotIdx];
                // The stored ratio is divided by 100 and printed with two decimals before going
                // into the localized format, so 250 becomes 2.50.
                float prob_float = (float)prob_value/ 100.0f;
                string_result = CSUtils.GetLocalString("CSG16_2__2");
                string_result = string.Format(string_result, prob_float.ToString("0.00"));
            }
        }
        return string_result;
    }
    #endregion
    
    

    /// <summary>
    /// Distinct L_SLOT_RATIO values sorted ascending; duplicate ratios share a single entry.
    /// </summary>
    private List<long> GetProbabilityList()
    {
        List<long> list_prob = new List<long>();
        List<long> list_key = CSVDataParser.Instance.GetColumnKeyList("LuckyTempleSlot");
        for( int i=0; i < list_key.Count; i++ )
        {
            long probability = CSVDataParser.Instance.GetCSVIntData("LuckyTempleSlot", "L_SLOT_RATIO", list_key[i]);
            if( list_prob.Contains(probability) == false )
            {
                list_prob.Add(probability);
            }
        }

        list_prob.Sort();

        return list_prob;
    }

    private string GetProbabilityIcon(int index)
    {
        string iconStr = string.Empty;
        // Only positions 0 to 3 have sprites; a fifth or later distinct ratio gets an empty icon
        // name.
        if( index == 0 )
        {
            iconStr = "Roulette_1018";
        }
        else if( index == 1 )
        {
            iconStr = "Roulette_1019";
        }
        else if( index == 2 )
        {
            iconStr = "Roulette_1020";
        }
        else if( index == 3 )
        {
            iconStr = "Roulette_1021";
        }
        return iconStr;
    }
    public void InitUI()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g16_2", "g16_2_1_3_List", 0);
    }
}
