/*
 * A one-message popup: its label shows the localized string CSG38_13__1. Its exit button routes
 * through OnClick_CloseBtn to OnBackButton.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG38_13 : UIManager2
{
	public CSG38_13()
	{
	}

	protected override void OnDestroy()
	{
		base.Release();
	}

	protected override void InitUIManager()
	{
		base.SpecialControlHandler.Add("g38_13_1_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g38_13_1_1_Label));
		this.InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		base.EventButtonAdder("g38_13_1_2_ExitBtn", "OnClick_CloseBtn");
	}

	/// <summary>
	/// Closing goes through the same back-button path as the device back key.
	/// </summary>
	private void OnClick_CloseBtn()
	{
		this.OnBackButton();
	}

	private string Onxxx_g38_13_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string text = string.Empty;
		return text = CSUtils.GetLocalString("CSG38_13__1");
	}
}
