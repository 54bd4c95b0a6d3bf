/*
 * A one-message popup built on CSHUDController: the label shows CSG38_14__1. The exit button is
 * bound directly to OnBackButton by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG38_14 : CSHUDController
{
	public CSG38_14()
	{
	}

	protected override void OnDestroy()
	{
		base.Release();
	}

	protected override void InitUIManager()
	{
		base.SpecialControlHandler.Add("g38_14_1_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_14_1_1_Label));
		this.InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// No wrapper method; the base back-button handler closes the popup.
		base.EventButtonAdder("g38_14_1_2_ExitBtn", "OnBackButton");
	}

	private string Onxxx_g38_14_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string text = string.Empty;
		return text = CSUtils.GetLocalString("CSG38_14__1");
	}
}
