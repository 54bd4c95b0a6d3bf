/*
 * Shows a popup grid listing ability options for a run of item table IDs related to one item.
 * OnMsg2 stores the item UID, and UpdateGridControls uses GetSubList to turn it into consecutive
 * table IDs, adding one grid row per ID. Each row label pairs an option name with its value at the
 * stored item's current enchant level. The title and footer use localized strings, and the quit
 * button deletes this UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG4_21 : UIManager2
{
    /// <summary>
    /// Item UID from the last OnMsg2 call, read by the grid build and by every row's value lookup.
    /// </summary>
    long m_ItemUID;

    public CSG4_21()
	{
	}

    #region Init
    protected override void OnDestroy()
    {
        this.Release();
    }

	protected override void InitUIManager()
	{
        base.InitUIManager();

        base.SpecialControlHandler.Add("g4_21_0_1_0_Name", Onxxx_g4_6_1_1_1_Name);
        base.SpecialControlHandler.Add("g4_21_0_2_0_0_0_1_Label", Onxxx_g4_6_1_2_4_1_1_1_Label);
        base.SpecialControlHandler.Add("g4_21_0_3_0_0_Name", Onxxx_g4_6_1_3_1_1_Name);

		InitButtonHandler();
	}

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        // Stored before the base call so the UID is in place before any control is refreshed.
        m_ItemUID = VarKeyValue;
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }
    #endregion

    #region Grid
    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);

        if (a_GO.name == "g4_21_0_2_0_0_Grid")
        {
            // Rows are keyed by loop index; each row's KeyValue is a table ID, which arrives as
            // keyValue in the label handler.
            a_GridBuilder.InitDataWithoutDelete(this);

            List<long> datalist = GetSubList(m_ItemUID);

            // record data
            for (int i = 0; i < datalist.Count; i++)            
            {                
                LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
                sortingData.KeyValue = datalist[i];
                a_GridBuilder.AddData(i, sortingData);
            }

            a_GridBuilder.AddMakeTable(this, false);
        }
    }
    #endregion

    #region Button Event Handler
    protected void InitButtonHandler()
    {
        EventButtonAdder("g4_21_0_3_0_QuitBtn", "OnClick_g4_6_1_3_1_QuitBtn");        
    }
    void OnClick_g4_6_1_3_1_QuitBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
    }   
    #endregion

    #region Script
    string Onxxx_g4_6_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_6__1");
    }
    string Onxxx_g4_6_1_2_4_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        System.Text.StringBuilder _optionNameBuilder = new System.Text.StringBuilder();
        // A non-positive key leaves the label empty.
        if (keyValue > 0)
        {
            _optionNameBuilder.Append(GetItemOptionName(keyValue));
            _optionNameBuilder.Append(" : ");
            _optionNameBuilder.Append(GetItemOptionValue(keyValue));
        }
        return _optionNameBuilder.ToString();
    }
    string Onxxx_g4_6_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG4_6__2");
    }
    List<long> GetSubList(long a_ItemUID)
    {
        List<long> datalist = new List<long>();

        long itemTID = CSItemBasicInfo.Instance.GetItemTID(a_ItemUID);
        // Integer division snaps the ID to the first entry of its group of ten; for example 2357
        // becomes 2350, then 2351.
        itemTID = itemTID / 10 * 10 + 1;
        List<long> allList = CSVDataParser.Instance.GetColumnKeyList("Item");
        // Collects IDs upward until the first one missing from the Item table, so a missing first
        // ID gives an empty list.
        while (allList.Contains(itemTID))
        {
            datalist.Add(itemTID);
            itemTID++;
        }      

        return datalist;
    }
    string GetItemOptionName(long a_ItemTID)
    {
        string name, comment;
        CSItemBasicInfo.Instance.GetItemBaseAbilityNameByTID(a_ItemTID, out name, out comment);

        return name;
    }
    string GetItemOptionValue(long a_ItemTID)
    {
        string value, comment;
        // The enchant level comes from the stored item, not a_ItemTID, so every row uses the same
        // level.
        long enchantLv = CSItemBasicInfo.Instance.GetItemCurEnchantLV(m_ItemUID);
        CSItemBasicInfo.Instance.GetItemBaseAbilityValueByTID(a_ItemTID, enchantLv, out value, out comment);

        return value;
    }
    #endregion
}
