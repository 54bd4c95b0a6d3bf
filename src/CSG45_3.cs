/*
 * Drives a two-button purchase confirmation dialog. InitUIManager registers four label handlers
 * and the confirm and cancel buttons, then calls PreventInput with false. Confirm passes the
 * purchase on to the g45_1 screen if it is open, and then both buttons delete this dialog by its
 * game object name. The title and description labels choose an item message or a silver message by
 * whether KeyVar is positive. The button captions are fixed localized strings.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG45_3 : UIManager2
{
    public CSG45_3()
    {
    }

	//--------------------------------------------------------------------------------After This Line


    protected override void OnDestroy()
    {
		Release();
    }

    protected override void InitUIManager()
    {     
		
			
		SpecialControlHandler.Add( "g45_3_1_0_1_Label" , new ProcessSpecialControlFn(Onxxx_g45_3_1_0_1_Label) );
		SpecialControlHandler.Add( "g45_3_1_1_0_Label" , new ProcessSpecialControlFn(Onxxx_g45_3_1_1_0_Label) );
		SpecialControlHandler.Add( "g45_3_1_3_0_Label" , new ProcessSpecialControlFn(Onxxx_g45_3_1_3_0_Label) );
		SpecialControlHandler.Add( "g45_3_1_4_0_Label" , new ProcessSpecialControlFn(Onxxx_g45_3_1_4_0_Label) );


		InitButtonHandler() ;
		
		// Called last, after every label handler and button has been registered.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }


	/// <summary>
	/// Overrides the base back-button handling with no action.
	/// </summary>
	public override void OnBackButton()
	{
			
	}

	protected void InitButtonHandler()
	{
		// Handlers are given by method name as strings, so they must match the private methods
		// below if those are renamed.
		EventButtonAdder("g45_3_1_3_Btn", "OnClickConfirm" );
		EventButtonAdder("g45_3_1_4_Btn", "OnClickCancel" );
	}

	private void OnClickConfirm()
	{
		// The purchase is forwarded only when g45_1 is active. The cast assumes that screen's
		// manager is a CSG45_1.
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g45_1") == true)
        {
			UIManager2 l_c40 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g45_1");
            if (l_c40 != null)
                ((CSG45_1)l_c40).OnPurchaseConfirm();
        }

        // The dialog is deleted even when no purchase was forwarded.
        TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
	}

	private void OnClickCancel()
	{
        TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
	}

	//------------------------------------------------------------------------------------------


	private string Onxxx_g45_3_1_0_1_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
        resultType = ScriptNameType.StringName;
        string _str = string.Empty;

		string _strId = string.Empty;
		// A positive KeyVar means the cost is an item; zero or less means silver.
		if (KeyVar > 0)
		{
			_strId = "SYS_CONSUM_ITEM";
		}
		else
		{
			_strId = "SYS_CONSUM_SILVER";
		}

		string strMessage = CSVDataParser.Instance.GetCSVData("MessageSystem", "MESGS_TITLE_CONTENTS", _strId);
		string strOriginString = StringManager.Instance.GetOriginStringFromStringTable(strMessage);
		// The caller's parameter list is passed through unchanged, and MakeString overwrites
		// resultType.
		string messageString = StringManager.Instance.MakeString(strOriginString, xxxPar, 0, 0, out resultType);

		_str = messageString;
        return _str;
    }

	private string Onxxx_g45_3_1_1_0_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
        resultType = ScriptNameType.StringName;
        string _str = string.Empty;

		string _strId = string.Empty;

		List<long> _listValue = new List<long>();

		
		// For an item, the message gets two parameters, KeyVar and then keyValue; for example,
		// KeyVar 1001 and keyValue 3 give [1001, 3]. For silver, it gets only keyValue.
		if (KeyVar > 0)
		{
			_strId = "SYS_CONSUM_ITEM";
			_listValue.Add(KeyVar);
			_listValue.Add(keyValue);
		}
		else
		{
			_strId = "SYS_CONSUM_SILVER";
			_listValue.Add(keyValue);
		}

		
		// Uses the same row id as the title but reads the description column.
		string strMessage = CSVDataParser.Instance.GetCSVData("MessageSystem", "MESGS_DESC_CONTENTS", _strId);
		string strOriginString = StringManager.Instance.GetOriginStringFromStringTable(strMessage);
		string messageString =	StringManager.Instance.MakeString(strOriginString, _listValue, 0, 0, out resultType);

		_str = messageString;

        return _str;
    }

	private string Onxxx_g45_3_1_3_0_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar )
	{
        resultType = ScriptNameType.StringName;
        string _str = string.Empty;

		// The confirm button caption does not depend on the key values.
		_str = CSUtils.GetLocalString("CSG45_3__1");
        return _str;
    }

	private string Onxxx_g45_3_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string _str = string.Empty;

		// The cancel button caption is likewise fixed.
		_str = CSUtils.GetLocalString("CSG45_3__2");
        
		return _str;
	}
}
