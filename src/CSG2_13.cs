/*
 * Small panel of four buttons, each sending a named request through RequestCallLS with one fixed
 * amount: setmoney 10000000, setorder 1000, setfame 100000 and plusexp 100000. A background tap
 * and the back button both delete the panel. The title text is localized, while the four button
 * captions are fixed English strings.
 */
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0108

public class CSG2_13 : UIManager2
{
	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Handlers are keyed by control name strings, which must match the prefab's object names.
	/// </summary>
	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("g2_13_1_1_Title", Onxxx_g2_13_1_1_Title);
		SpecialControlHandler.Add("g2_13_2_1_1_1_Name", Onxxx_g2_13_2_1_1_1_Name);
		SpecialControlHandler.Add("g2_13_2_1_2_1_Name", Onxxx_g2_13_2_1_2_1_Name);
		SpecialControlHandler.Add("g2_13_2_1_3_1_Name", Onxxx_g2_13_2_1_3_1_Name);
		SpecialControlHandler.Add("g2_13_2_1_4_1_Name", Onxxx_g2_13_2_1_4_1_Name);

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g2_13_0_BG", "OnClick_g2_13_0_BG");
		EventButtonAdder("g2_13_1_3_BackBtn", "OnClick_g2_13_1_3_BackBtn");
		EventButtonAdder("g2_13_2_1_1_Money", "OnClick_g2_13_2_1_1_Money");
		EventButtonAdder("g2_13_2_1_2_Order", "OnClick_g2_13_2_1_2_Order");
		EventButtonAdder("g2_13_2_1_3_Fame", "OnClick_g2_13_2_1_3_Fame");
		EventButtonAdder("g2_13_2_1_4_Exp", "OnClick_g2_13_2_1_4_Exp");
	}

	/// <summary>
	/// Same effect as the back button: the panel is removed by its own object name.
	/// </summary>
	void OnClick_g2_13_0_BG()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(((UnityEngine.Object)gameObject).name);
	}

	/// <summary>
	/// 뒤로가기
	/// </summary>
	void OnClick_g2_13_1_3_BackBtn()
	{
		//g2_13 삭제
		TSingleton<UIPrefabManager>.Instance.UIDelete(((UnityEngine.Object)gameObject).name);
	}

	/// <summary>
	/// Each request builds a one-element parameter list; the amount is fixed here and does not come
	/// from any input.
	/// </summary>
	void OnClick_g2_13_2_1_1_Money()
	{
		List<long> liPar = new List<long>();
		liPar.Add(10000000);

		CSGameConnector.Instance.RequestCallLS("setmoney", liPar);
	}

	void OnClick_g2_13_2_1_2_Order()
	{
		List<long> liPar = new List<long>();
		liPar.Add(1000);

		CSGameConnector.Instance.RequestCallLS("setorder", liPar);
	}

	void OnClick_g2_13_2_1_3_Fame()
	{
		List<long> liPar = new List<long>();
		liPar.Add(100000);

		CSGameConnector.Instance.RequestCallLS("setfame", liPar);
	}

	void OnClick_g2_13_2_1_4_Exp()
	{
		List<long> liPar = new List<long>();
		liPar.Add(100000);

		CSGameConnector.Instance.RequestCallLS("plusexp", liPar);
	}

	private string Onxxx_g2_13_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue,
		out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_13__1");
	}

	/// <summary>
	/// Captions are returned as literal strings with result type StringName, matching the command
	/// each button sends.
	/// </summary>
	private string Onxxx_g2_13_2_1_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
		out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return "SetMoney";
	}

	private string Onxxx_g2_13_2_1_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
		out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return "SetOrder";
	}

	private string Onxxx_g2_13_2_1_3_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
		out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return "SetFame";
	}

	private string Onxxx_g2_13_2_1_4_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue,
		out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return "PlusExp";
	}

}
