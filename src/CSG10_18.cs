/*
 * Fills one nation reward popup. The title comes from a localized string; the rarity frame, icon,
 * amount and name of one reward come from the Nation table, where a_KeyValue picks the row and
 * a_KeyName picks which numbered reward columns to read. The reward type column tells items from
 * money, and SetPosition moves the window to one of three fixed slots.
 */
using Shared;
using System.Collections.Generic;
using UnityEngine;

public class CSG10_18 : UIManager2
{
	protected override void OnDestroy ()
	{
		Release ();
	}

	protected override void InitUIManager ()
	{
		// Each entry ties a control name to the callback that returns its text or sprite name. The
		// out result type says which of the two the string is.
		SpecialControlHandler.Add ("g10_18_0_1_Label",      new ProcessSpecialControlFn (Onxxx_g10_18_0_1_Label));
		SpecialControlHandler.Add ("g10_18_0_2_1_Rarity",   new ProcessSpecialControlFn (Onxxx_g10_18_0_2_1_Rarity));
		SpecialControlHandler.Add ("g10_18_0_2_2_Icon",     new ProcessSpecialControlFn (Onxxx_g10_18_0_2_2_Icon));
		SpecialControlHandler.Add ("g10_18_0_2_3_Amount",   new ProcessSpecialControlFn (Onxxx_g10_18_0_2_3_Amount));
		SpecialControlHandler.Add ("g10_18_0_2_4_Name",     new ProcessSpecialControlFn (Onxxx_g10_18_0_2_4_Name));

		InitButtonHandler ();
	}

	protected void InitButtonHandler ()
	{
		EventButtonAdder ("g10_18_1_BG", "OnBackButton");
	}

	string Onxxx_g10_18_0_1_Label (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;

		str = CSUtils.GetLocalString("CSG10_18__1");

		return str;
	}

	string Onxxx_g10_18_0_2_1_Rarity (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string sz = string.Empty;

		// Zero or negative keys leave the result empty. With a_KeyName 2, for example, the columns
		// NAT_WINCON_TYPE2 and NAT_WINCON_ID2 are read from row a_KeyValue.
		if (a_KeyName > 0 && a_KeyValue > 0)
		{
			string sTYPE = "NAT_WINCON_TYPE" + a_KeyName;
			string sID = "NAT_WINCON_ID" + a_KeyName;

			long type = CSVDataParser.Instance.GetCSVIntData("Nation", sTYPE, a_KeyValue);
			long tid = CSVDataParser.Instance.GetCSVIntData("Nation", sID, a_KeyValue);

			// Only item rewards get a grade frame. Money and other types return the empty string.
			if (type == (long)eRWDType.ITEM)
			{
				sz = CSItemBasicInfo.Instance.GetItemGradeBGNameTID (tid);
			}
		}

		return sz;
	}


	string Onxxx_g10_18_0_2_2_Icon (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string sz = string.Empty;

		if (a_KeyName > 0 && a_KeyValue > 0)
		{
			string sTYPE = "NAT_WINCON_TYPE" + a_KeyName;
			string sID = "NAT_WINCON_ID" + a_KeyName;

			long type = CSVDataParser.Instance.GetCSVIntData("Nation", sTYPE, a_KeyValue);
			long tid = CSVDataParser.Instance.GetCSVIntData("Nation", sID, a_KeyValue);

			if (type == (long)eRWDType.ITEM)
			{
				sz = CSItemBasicInfo.Instance.GetItemIconName_TID (tid);
			}
			else if(type == (long)eRWDType.MONEY)
			{
				// For money rewards the ID column holds the money type, narrowed to int before the
				// enum cast.
				sz = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((LanvoTra.MoneyType)(int)tid);
			}
		}

		return sz;
	}

	string Onxxx_g10_18_0_2_3_Amount (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;
		
		if (a_KeyName > 0 && a_KeyValue > 0)
		{
			// The amount column is read and formatted as currency whatever the reward type is.
			string sID = "NAT_WINCON_NUM" + a_KeyName;
			
			long tid = CSVDataParser.Instance.GetCSVIntData("Nation", sID, a_KeyValue);
			str = CSUtils.Instance.GetString_Currency (tid);
		}

		return str;
	}

	string Onxxx_g10_18_0_2_4_Name (GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string str = string.Empty;
		
		if (a_KeyName > 0 && a_KeyValue > 0)
		{
			string sTYPE = "NAT_WINCON_TYPE" + a_KeyName;
			string sID = "NAT_WINCON_ID" + a_KeyName;
			
			long type = CSVDataParser.Instance.GetCSVIntData("Nation", sTYPE, a_KeyValue);
			long tid = CSVDataParser.Instance.GetCSVIntData("Nation", sID, a_KeyValue);
			
			// Same type split as the icon: items are named by template ID, money by money type,
			// and anything else stays empty.
			if (type == (long)eRWDType.ITEM)
			{
				str = CSItemBasicInfo.Instance.GetItemName_TID (tid);
			}
			else if(type == (long)eRWDType.MONEY)
			{
				str = TSingleton<CSUIManagerUtils>.Instance.GetMoneyName ((LanvoTra.MoneyType)(int)tid);
			}
		}
		
		return str;
	}

	public void SetPosition(long type)
	{
		Transform tWindow = GetUIGameObject ("g10_18_0_Window");
		if (tWindow == null) return;
		
		Vector3 v3Pos = Vector3.zero;
		
		// Types 1 to 3 pick a fixed x on the same row at y -110. Any other value puts the window
		// at its parent's origin.
		if (type == 1)
		{
			v3Pos = new Vector3 (224, -110, 0);
		}
		else if (type == 2)
		{
			v3Pos = new Vector3 (296, -110, 0);
		}
		else if (type == 3)
		{
			v3Pos = new Vector3 (365, -110, 0);
		}
		
		tWindow.localPosition = v3Pos;
	}
}
