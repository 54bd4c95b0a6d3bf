/*
 * Drives a notice screen. InitUIManager registers text providers keyed by control name and binds
 * two buttons by handler name. The header and button labels come from localized strings, and the
 * time and message come from the version info held by CSBundleManager. Both buttons end the
 * application, one of them after opening a localized URL.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSNoticeUIManager : UIManager2
{
	public CSNoticeUIManager()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// Each key is a control name, and the registered function supplies that control's text. It
		// reports StringName through resultType so the caller treats the returned value as display
		// text.
		SpecialControlHandler.Add("0004_1_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0004_1_1_1_Label));
		SpecialControlHandler.Add("0004_1_2_Time", new UIManager2.ProcessSpecialControlFn(Onxxx_0004_1_2_Time));
		SpecialControlHandler.Add("0004_1_3_Notice", new UIManager2.ProcessSpecialControlFn(Onxxx_0004_1_3_Notice));
		SpecialControlHandler.Add("0004_1_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0004_1_4_0_Label));
		SpecialControlHandler.Add("0004_1_5_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0004_1_5_0_Label));
		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		// Handlers are given as method-name strings, so renaming OnClick_RequestBtn or
		// OnClick_ExitBtn must be mirrored in these literals.
		EventButtonAdder("0004_1_4_Btn", "OnClick_RequestBtn");
		EventButtonAdder("0004_1_5_Btn", "OnClick_ExitBtn");
	}

	private void OnClick_RequestBtn()
	{
		// The URL is the text of the localized entry, and the application quits straight after the
		// call.
		Application.OpenURL(CSUtils.GetLocalString("CSNoticeUIManager__4"));
		Application.Quit();
	}

	private void OnClick_ExitBtn()
	{
		Application.Quit();
	}

	private string Onxxx_0004_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		retVal = CSUtils.GetLocalString("CSNoticeUIManager__1");
		return retVal;
	}

	private string Onxxx_0004_1_2_Time(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		// The notice time and message are read from the shared version info each time the provider
		// is called, and nothing is cached here.
		retVal = TSingleton<CSBundleManager>.Instance._AppVersionInfo.NoticeTime;
		return retVal;
	}

	private string Onxxx_0004_1_3_Notice(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		retVal = TSingleton<CSBundleManager>.Instance._AppVersionInfo.NoticeMsg;
		return retVal;
	}

	private string Onxxx_0004_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		retVal = CSUtils.GetLocalString("CSNoticeUIManager__2");
		return retVal;
	}

	private string Onxxx_0004_1_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		retVal = CSUtils.GetLocalString("CSNoticeUIManager__3");
		return retVal;
	}
}
