/*
 * Shows the extra options of one item as a list of "name : min ~ max" rows. OnMsg2 stores the item
 * UID that every later lookup uses. The grid update counts the item's option slots in the
 * ItemPlusType table and adds one row per slot, keyed from 1. Each row's label handler then reads
 * that slot's property name and its min/max values, scaled by the item's enchant level.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LanvoTra;

public class CSG4_6 : UIManager2
{
    /// <summary>
    /// Item whose options are shown; set on every OnMsg2 and read by the grid build and the row
    /// label handler.
    /// </summary>
    private long m_ItemUID;

    public CSG4_6()
    {
    }

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        base.InitUIManager();

        SpecialControlHandler.Add("g4_6_1_1_1_Name", Onxxx_g4_6_1_1_1_Name);
        SpecialControlHandler.Add("g4_6_1_2_4_1_1_1_Label", Onxxx_g4_6_1_2_4_1_1_1_Label);
        SpecialControlHandler.Add("g4_6_1_3_1_1_Name", Onxxx_g4_6_1_3_1_1_Name);
        InitButtonHandler();
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        // Stored before the base call, so any refresh that base.OnMsg2 triggers already sees the
        // new item.
        m_ItemUID = VarKeyValue;
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);
        if (a_GO.name == "g4_6_1_2_1_1_Grid")
        {
            // Existing rows are reset so that reopening for another item does not keep the
            // previous item's option rows.
            a_GridBuilder.InitDataWithoutDelete(this);
            long count = GetItemOptionMaxCount(m_ItemUID);
            for (int i = 0; i < count; ++i)
            {
                SortingData2 SortData = new SortingData2();
                // Keys start at 1 because the ITEM_PTYPE_PROPERTY_n columns are numbered from 1
                // and the label handler treats key 0 as empty; for example, count 3 gives rows
                // keyed 1, 2 and 3.
                SortData.KeyValue = i + 1;
                a_GridBuilder.AddData(i, SortData);
            }
            a_GridBuilder.AddMakeTable(this, false);
        }
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g4_6_1_3_1_QuitBtn", "OnClick_g4_6_1_3_1_QuitBtn");
    }

    /// <summary>
    /// Removes this window through the prefab manager, using its own GameObject name as the key.
    /// </summary>
    void OnClick_g4_6_1_3_1_QuitBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
    }

    private string Onxxx_g4_6_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // StringName marks the returned string as display text, in contrast to the ImageName
        // handlers that return sprite names.
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_6__1");
    }

    private string Onxxx_g4_6_1_2_4_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        StringBuilder sb = new StringBuilder();
        string text     = string.Empty;
        // Grid keys start at 1, so a key of 0 or less leaves the label empty.
        if (keyValue > 0)
        {
            sb.Append(GetItemOptionName(m_ItemUID, keyValue));
            sb.Append(" : ");
            sb.Append(GetItemOptionValue(m_ItemUID, keyValue));
        }
        return sb.ToString();
    }

    private string Onxxx_g4_6_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_6__2");
    }

    /// <summary>
    /// Maps the item instance to its row in the ItemPlusType table; zero or less means the item has
    /// no options.
    /// </summary>
    long GetItemPlusTypeTID(long a_ItemUID)
    {
        long item_plustype_tid = CSItemBasicInfo.Instance.GetItemPlusTypeTID(a_ItemUID);
        return item_plustype_tid;
    }

    /// <summary>
    /// Counts option slots by probing ITEM_PTYPE_PROPERTY_1, _2, ... until a column value is not
    /// positive. For example, values 12, 7, 0 give a count of 2. A later positive column after a
    /// gap is not counted. An item with no plus-type row returns 0, which leaves the grid empty.
    /// </summary>
    long GetItemOptionMaxCount(long a_ItemUID)
    {
        long count  = 0;
        long pltid  = GetItemPlusTypeTID(a_ItemUID);
        if (pltid > 0)
        {
            while (true)
            {
                string item_ptype_property  = "ITEM_PTYPE_PROPERTY_" + (count + 1).ToString();
                long property_value         = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", item_ptype_property, pltid);
                if (property_value <= 0) break;
                ++count;
            }
        }
        return count;
    }

    /// <summary>
    /// True only when the slot at a_Index (1-based) holds a positive property id for this item's
    /// plus type.
    /// </summary>
    bool IsItemOption(long a_ItemUID, long a_Index)
    {
        long tid = GetItemPlusTypeTID(a_ItemUID);
        if (tid > 0 && a_Index > 0)
        {
            string item_ptype_property  = "ITEM_PTYPE_PROPERTY_" + a_Index.ToString();
            long property_value         = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", item_ptype_property, tid);
            if (property_value > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads the slot's property id, then that property's display name from the IPP_KORNAME column
    /// of ItemPlusProperty; returns an empty string for a missing item, slot or property.
    /// </summary>
    string GetItemOptionName(long a_ItemUID, long a_Index)
    {
        string text = string.Empty;
        long pltid  = GetItemPlusTypeTID(a_ItemUID);
        if (pltid > 0 && a_Index > 0)
        {
            string item_ptype_property  = "ITEM_PTYPE_PROPERTY_" + a_Index.ToString();
            long property_value         = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", item_ptype_property, pltid);
            if (property_value > 0)
            {
                text = CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", property_value);
            }
        }
        return text;
    }

    /// <summary>
    /// Builds the "min ~ max" text for one slot. Both bounds come from the
    /// ITEM_PTYPE_PROPERTY_MIN_n and MAX_n columns and are multiplied by the enhance rate for the
    /// item's TID and current enchant level. For example, min 100 and max 200 at rate 1.5 give "150
    /// ~ 300".
    /// </summary>
    string GetItemOptionValue(long a_ItemUID, long a_Index)
    {
        StringBuilder sb = new StringBuilder();

        long pltid = GetItemPlusTypeTID(a_ItemUID);
        // IsItemOption repeats the property lookup that follows, so an invalid slot returns an
        // empty string before any float columns are read.
        if (pltid > 0 && a_Index > 0 && IsItemOption(a_ItemUID, a_Index))
        {
            string item_ptype_property  = "ITEM_PTYPE_PROPERTY_" + a_Index.ToString();
            long property_value         = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", item_ptype_property, pltid);
            if (property_value > 0)
            {
                float min_value = 0.0f;
                float max_value = 0.0f;
                float curr      = 0.0f;
                long tid        = CSItemBasicInfo.Instance.GetItemTID(a_ItemUID);
                long lv         = CSItemBasicInfo.Instance.GetItemCurEnchantLV(a_ItemUID);
                // The rate comes from the item's template TID and enchant level, not from the UID,
                // so two copies at the same level scale alike.
                float enhance_v = (float)CSItemBasicInfo.Instance.GetEnhancedRateValue(tid, lv);

                string abilityItemName      = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", property_value);
                // Variable-percent abilities pass both scaled bounds through GetItemAbilityValue;
                // other abilities use the scaled bounds directly.
                if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(abilityItemName))
                {
                    min_value   = CSVDataParser.Instance.GetfloatData("ItemPlusType", "ITEM_PTYPE_PROPERTY_MIN_" + a_Index.ToString(), pltid);
                    min_value   *= enhance_v;
                    curr        = CSItemBasicInfo.Instance.GetItemAbilityValue(abilityItemName, min_value);
                        
                    max_value   = CSVDataParser.Instance.GetfloatData("ItemPlusType", "ITEM_PTYPE_PROPERTY_MAX_" + a_Index.ToString(), pltid);
                    max_value   *= enhance_v;
                    max_value    = CSItemBasicInfo.Instance.GetItemAbilityValue(abilityItemName, max_value);
                }
                else
                {
                    min_value   = CSVDataParser.Instance.GetfloatData("ItemPlusType", "ITEM_PTYPE_PROPERTY_MIN_" + a_Index.ToString(), pltid);
                    min_value   *= enhance_v;
                    curr        = min_value;

                    max_value   = CSVDataParser.Instance.GetfloatData("ItemPlusType", "ITEM_PTYPE_PROPERTY_MAX_" + a_Index.ToString(), pltid);
                    max_value   *= enhance_v;
                }

                // The same check chooses the format: percent abilities show one decimal and a "%"
                // suffix, and the others show rounded whole numbers with group separators.
                if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(abilityItemName))
                {
                    sb.Append(string.Format("{0:F1}", curr));
                    sb.Append(" ~ ");
                    sb.Append(string.Format("{0:F1}", max_value));
                    sb.Append("%");
                }
                else
                {
                    sb.Append(string.Format("{0:N0}", curr));
                    sb.Append(" ~ ");
                    sb.Append(string.Format("{0:N0}", max_value));
                }
            }
        }
        return sb.ToString();
    }
}
