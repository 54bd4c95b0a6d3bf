/*
 * Shows a popup listing the possible option rolls of one item template. OnMsg2 records the item
 * TID from each message. When the grid refreshes, UpdateGridControls asks GetItemOptionMaxCount
 * how many consecutive ITEM_PTYPE_PROPERTY_n columns are set on the item's ItemPlusType row, and
 * adds one row per property with KeyValue n. Each row's label handler then reads that property's
 * name and min to max range from the CSV tables. The quit button switches off the toggle on the
 * g39_1 UI and deletes this UI.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using LanvoTra;

public class CSG39_2 : UIManager2
{
	/// <summary>
	/// Item template ID read by every lookup below; it is set only in OnMsg2.
	/// </summary>
	private long m_ItemTID = 0;

	public CSG39_2()
	{

	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();

		// Script Binding
		SpecialControlHandler.Add("g39_2_1_1_1_Name", Onxxx_g39_2_1_1_1_Name);
		SpecialControlHandler.Add("g39_2_1_2_4_1_1_1_Label", Onxxx_g39_2_1_2_4_1_1_1_Label);
		SpecialControlHandler.Add("g39_2_1_3_1_1_Name", Onxxx_g39_2_1_3_1_1_Name);

		InitButtonHandler();
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// Every message overwrites the item, whatever msgID is, before the base class handles the
		// message.
		m_ItemTID = VarKeyValue;
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);

		if (a_GO.name == "g39_2_1_2_1_1_Grid")
		{
			a_GridBuilder.InitDataWithoutDelete(this);

			// Rows are rebuilt from the current item's property count. With properties 1 and 2 set
			// and 3 unset, maxCount is 2, so the rows get KeyValue 1 and 2, the 1-based indexes
			// the label handler then passes on as keyValue.
			long maxCount = GetItemOptionMaxCount(m_ItemTID);

			for (int i = 0; i < maxCount; ++i)
			{
				SortingData2 data = new SortingData2();
				data.KeyValue = i + 1;
				
				a_GridBuilder.AddData(i, data);
			}

			a_GridBuilder.AddMakeTable(this);
		}
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g39_2_1_3_1_QuitBtn", "OnClick_g39_2_1_3_1_QuitBtn");
	}

	void OnClick_g39_2_1_3_1_QuitBtn()
	{
		// Looks up the g39_1 UI by name, and the cast assumes that name maps to a CSG39_1; if that
		// UI is open, its toggle is switched off before this UI deletes itself by its own
		// GameObject name.
		CSG39_1 g39_1 = (CSG39_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g39_1");
		if (g39_1 != null)
			g39_1.OnUpdateToggleEnable(false);

		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	string Onxxx_g39_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_6__1");
	}

	string Onxxx_g39_2_1_2_4_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		StringBuilder str = new StringBuilder();
		string strName = string.Empty;

		// A non-positive keyValue yields an empty label; otherwise the text is "name : range", for
		// example "X : 1.0 ~ 2.5%".
		if (keyValue > 0)
		{
			str.Append(GetItemOptionName(m_ItemTID, keyValue));
			str.Append(" : ");
			str.Append(GetItemOptionValue(m_ItemTID, keyValue));
		}

		return str.ToString();
	}

	string Onxxx_g39_2_1_3_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG4_6__2");
	}

	long GetItemPlusTypeTID(long a_ItemTID)
	{
		long retValue = CSItemBasicInfo.Instance.GetItemPlusTypeTID_TID(a_ItemTID);
		return retValue;
	}

	/// <summary>
	/// Counts ITEM_PTYPE_PROPERTY_1, _2 and so on until the first column whose TID is not positive,
	/// so a gap ends the count: with 1 and 3 set but 2 unset the result is 1. It returns 0 when the
	/// item has no positive ItemPlusType TID.
	/// </summary>
	long GetItemOptionMaxCount(long a_ItemTID)
	{
		long count = 0;
		long itemPlusTID = GetItemPlusTypeTID(a_ItemTID);

		if (itemPlusTID > 0)
		{
			while (true)
			{
				string strIndex = "ITEM_PTYPE_PROPERTY_" + (count + 1).ToString();
				long tid = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", strIndex, itemPlusTID);
				if (tid <= 0) break;
				++count;
			}
		}

		return count;
	}

	/// <summary>
	/// True only when both IDs are positive and the indexed property column holds a positive TID.
	/// </summary>
	bool IsItemOption(long a_ItemTID, long a_Index)
	{
		long itemPlusTID = GetItemPlusTypeTID(a_ItemTID);
		
		if (itemPlusTID > 0 && a_Index > 0)
		{
			string strIndex = "ITEM_PTYPE_PROPERTY_" + a_Index.ToString();
			long tid = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", strIndex, itemPlusTID);
			if (tid > 0)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Maps the property TID to its display name in the ItemPlusProperty table, or returns an empty
	/// string when the item or index has no property.
	/// </summary>
	string GetItemOptionName(long a_ItemTID, long a_Index)
	{
		string retValue = string.Empty;
		long itemPlusTID = GetItemPlusTypeTID(a_ItemTID);

		if (itemPlusTID > 0 && a_Index > 0)
		{
			string strIndex = "ITEM_PTYPE_PROPERTY_" + a_Index.ToString();
			long tid = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", strIndex, itemPlusTID);
			if (tid > 0)
			{
				retValue = CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", tid);
			}
		}

		return retValue;
	}

	string GetItemOptionValue(long a_ItemTID, long a_Index)
	{
		StringBuilder strBuilder = new StringBuilder();
		long itemPlusTID = GetItemPlusTypeTID(a_ItemTID);

		if (itemPlusTID > 0 && a_Index > 0 && IsItemOption(a_ItemTID, a_Index))
		{
			string strIndex = "ITEM_PTYPE_PROPERTY_" + a_Index.ToString();
			long tid = CSVDataParser.Instance.GetCSVIntData("ItemPlusType", strIndex, itemPlusTID);
			if (tid > 0)
			{
				float minValue = 0.0f;
				float maxValue = 0.0f;
				float value = 0.0f;

				// Both ends of the range are scaled by the item's enhanced rate: a min of 5 and a
				// max of 10 with a rate of 1.5 give 7.5 and 15 before any further conversion.
				float baseValue = (float)CSItemBasicInfo.Instance.GetEnhancedRateValue(a_ItemTID);

				string name = CSVDataParser.Instance.GetCSVData("ItemPlusProperty", "IPP_ENGNAME", tid);
				// Variable-percent abilities also pass both scaled ends through
				// GetItemAbilityValue; other abilities use the scaled numbers directly.
				if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(name))
				{
					minValue = CSVDataParser.Instance.GetfloatData("ItemPlusType", "ITEM_PTYPE_PROPERTY_MIN_" + a_Index.ToString(), itemPlusTID) * baseValue;
					value = CSItemBasicInfo.Instance.GetItemAbilityValue(name, minValue);

					maxValue = CSVDataParser.Instance.GetfloatData("ItemPlusType", "ITEM_PTYPE_PROPERTY_MAX_" + a_Index.ToString(), itemPlusTID) * baseValue;
					maxValue = CSItemBasicInfo.Instance.GetItemAbilityValue(name, maxValue);
				}
				else
				{
					value = CSVDataParser.Instance.GetfloatData("ItemPlusType", "ITEM_PTYPE_PROPERTY_MIN_" + a_Index.ToString(), itemPlusTID) * baseValue;
					maxValue = CSVDataParser.Instance.GetfloatData("ItemPlusType", "ITEM_PTYPE_PROPERTY_MAX_" + a_Index.ToString(), itemPlusTID) * baseValue;
				}
				

				// Percent abilities print one decimal and a percent sign, such as "7.5 ~ 15.0%";
				// others print whole numbers with group separators of the current culture, such as
				// "1,250 ~ 2,500".
				if (CSItemBasicInfo.Instance.IsItemAbilityVariablePercent(name))
				{
					strBuilder.Append(string.Format("{0:F1}", value));
					strBuilder.Append(" ~ ");
					strBuilder.Append(string.Format("{0:F1}", maxValue));
					strBuilder.Append("%");
				}
				else
				{
					strBuilder.Append(string.Format("{0:N0}", value));
					strBuilder.Append(" ~ ");
					strBuilder.Append(string.Format("{0:N0}", maxValue));
				}
			}
		}

		return strBuilder.ToString();
	}
}
