/*
 * Shows a popup for one entry identified by the keyValue passed to each handler. The name and
 * description come from the AE_Commander table, and the icon comes from the StarEffect table. A
 * non-positive keyValue leaves all three controls empty. The exit button deletes this UI object by
 * its name.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG10_9 : UIManager2
{
	public CSG10_9()
	{
	}

	protected override void OnDestroy()
	{
		this.Release();
	}

	protected override void InitUIManager()
	{
		this.SpecialControlHandler.Add("g10_9_1_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_9_1_1_Name));
		this.SpecialControlHandler.Add("g10_9_1_2_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_9_1_2_Icon));
		this.SpecialControlHandler.Add("g10_9_1_3_Ability", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g10_9_1_3_Ability));
		this.InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// This adder passes the clicked GameObject to the handler, which ignores it.
		base.EventButtonAdder_ParamGameObject("g10_9_1_4_ExitBtn", "OnClick_g10_9_1_4_ExitBtn");
	}

	private void OnClick_g10_9_1_4_ExitBtn(GameObject a_GO)
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(base.gameObject.name);
	}

	private string Onxxx_g10_9_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			result = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", keyValue);
		}
		return result;
	}

	private string Onxxx_g10_9_1_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			result = CSVDataParser.Instance.GetCSVData("StarEffect", "STAR_EFFECT_ICON", keyValue);
		}
		return result;
	}

	private string Onxxx_g10_9_1_3_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		if (keyValue > 0L)
		{
			result = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", keyValue);
			// The description marks line breaks as "{N}", which are replaced with newlines.
			result = result.Replace("{N}", "\n");
		}
		return result;
	}
}
