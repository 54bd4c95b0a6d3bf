/*
 * Fills a popup's fixed labels with localized strings and its ten troop-slot icons with image
 * names looked up from CSV tables, and closes the popup when its background collider is clicked.
 * InitUIManager registers each control name with a handler in SpecialControlHandler and then wires
 * the button. Each handler reports through resultType whether its return value is display text or
 * an image name. The ten icon handlers differ only in the slot number they pass to
 * Onxxx_TroopsIcon, which follows the key value from TroopsPosition through CommanderTID to Mos.
 */
using System.Collections.Generic;
using UnityEngine;


public class CSG22_2 : UIManager2
{
	long mTPosIndex;						//MY 부대 위치.

	public CSG22_2()
	{
	}

	/// <summary>
	/// Only Release, from the base class, runs here when Unity destroys the popup.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// The base setup runs first, then each handler is added under its control name, which is the
	/// key the handler table uses.
	/// </summary>
	protected override void InitUIManager()
	{
		base.InitUIManager();

		// Dynamic String Bind
		SpecialControlHandler.Add("g22_2_1_Label",Onxxx_g22_2_1_Label);
		SpecialControlHandler.Add("g22_2_2_Label",Onxxx_g22_2_2_Label);
		SpecialControlHandler.Add("g22_2_3_Label",Onxxx_g22_2_3_Label);
		SpecialControlHandler.Add("g22_2_4_Label",Onxxx_g22_2_4_Label);
		SpecialControlHandler.Add("g22_2_5_Label",Onxxx_g22_2_5_Label);
		// These ten icons pass slot indexes 1 to 10 to Onxxx_TroopsIcon in the order listed,
		// g22_2_6_0_2 giving 1 and g22_2_7_0_2 giving 10.
		SpecialControlHandler.Add("g22_2_6_0_2_Icon",Onxxx_g22_2_6_0_2_Icon);
		SpecialControlHandler.Add("g22_2_6_1_2_Icon",Onxxx_g22_2_6_1_2_Icon);
		SpecialControlHandler.Add("g22_2_6_2_2_Icon",Onxxx_g22_2_6_2_2_Icon);
		SpecialControlHandler.Add("g22_2_6_3_2_Icon",Onxxx_g22_2_6_3_2_Icon);
		SpecialControlHandler.Add("g22_2_6_4_2_Icon",Onxxx_g22_2_6_4_2_Icon);
		SpecialControlHandler.Add("g22_2_6_5_2_Icon",Onxxx_g22_2_6_5_2_Icon);
		SpecialControlHandler.Add("g22_2_6_6_2_Icon",Onxxx_g22_2_6_6_2_Icon);
		SpecialControlHandler.Add("g22_2_6_7_2_Icon",Onxxx_g22_2_6_7_2_Icon);
		SpecialControlHandler.Add("g22_2_6_8_2_Icon",Onxxx_g22_2_6_8_2_Icon);
		SpecialControlHandler.Add("g22_2_7_0_2_Icon",Onxxx_g22_2_7_0_2_Icon);

		// Event Button Handler Binding
		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// The click target is named by a string, so renaming OnClick_g22_2_10_BGCollider also
		// means changing this string.
		EventButtonAdder("g22_2_10_BGCollider", "OnClick_g22_2_10_BGCollider");

	}

	// CLOSE ( X )
	void OnClick_g22_2_10_BGCollider()
	{
		// Asks the prefab manager to close the UI registered under this GameObject's name.
		TSingleton<UIPrefabManager>.Instance.UIClose(gameObject.name);	
	}

	/// <summary>
	/// Fixed-text handlers ignore every input and only set resultType to StringName and return the
	/// localized string for their key.
	/// </summary>
	string Onxxx_g22_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_2__1");
	}

	string Onxxx_g22_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_2__2");
	}

	string Onxxx_g22_2_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_2__3");
	}

	string Onxxx_g22_2_4_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_2__4");
	}

	string Onxxx_g22_2_5_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG22_2__5");
	}


	string Onxxx_g22_2_6_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_6_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_6_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_6_3_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 4, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_6_4_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 5, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_6_5_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 6, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_6_6_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 7, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_6_7_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 8, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_6_8_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 9, KeyVar, keyValue, out resultType, xxxPar);
	}
	string Onxxx_g22_2_7_0_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_TroopsIcon(cgo, 10, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// keyValue is used directly as the TroopsPosition row key, and index picks the column, so slot
	/// 4 reads TPOS_CORD_4. The found value is a CommanderTID row, its CMD_CUR_TMOS is a Mos row,
	/// and that row's MOS_ICON is the image name returned.
	/// </summary>
	string Onxxx_TroopsIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string resultName = string.Empty;

		// A key value of zero or less skips every lookup and leaves the image name empty.
		if(keyValue > 0)
		{
			string Table_Name = "TPOS_CORD_"+index;

			long CMD_TPos = CSVDataParser.Instance.GetIntData("TroopsPosition", Table_Name, keyValue);

			// A slot with no position entry, zero or less, also yields an empty image name.
			if(CMD_TPos > 0)
			{
				long CMD_TID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", CMD_TPos);

				resultName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", CMD_TID);
			}
		}

		return resultName;
	}
}
