/*
 * Shows a nickname entry window in one of two modes, kept in mOption and set by InitUI. In mode 1
 * the close button is visible, and back or close deletes the window. In mode 0 the button is
 * hidden, back opens g2_12, and destroying the window reports a first-time tutorial event. The
 * create button checks the typed name locally, then passes it with the mode to
 * CSGameConnector.RequestChangeName.
 */
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////////////////////////////
//------------------------------------------------------------------------------------
//@ 닉네임 생성 UI: option 0 캐릭터 생성 출력된다
//					option 1 이미 생성된 캐릭터 닉네임 변경할때 출력된다
//------------------------------------------------------------------------------------
public class CSG11_4 : UIManager2
{
	/// <summary>
	/// This holds 0 until InitUI runs. If InitUIManager runs first, it hides the close button under
	/// that default, and InitUI then applies the real option.
	/// </summary>
	private long mOption;

	protected override void OnDestroy()
	{
		Release();
		// The tutorial event is reported only in mode 0.
		if (mOption == 0)
		{
			TSingleton<SGIgawManager>.Instance.FirstTime("tutorial_nickname");
		}
	}
	
	protected override void InitUIManager()
	{
		base.InitUIManager();
		SpecialControlHandler.Add("g11_4_1_0_1_Title", new ProcessSpecialControlFn(Onxxx_TitleLabel));
		SpecialControlHandler.Add("g11_4_2_1_0_Label", new ProcessSpecialControlFn(Onxxx_InputLabel));
		SpecialControlHandler.Add("g11_4_2_2_Label", new ProcessSpecialControlFn(Onxxx_TipLabel));
		SpecialControlHandler.Add("g11_4_2_3_0_Label", new ProcessSpecialControlFn(Onxxx_CheckBtnLabel));
		SpecialControlHandler.Add("g11_4_2_4_0_Label", new ProcessSpecialControlFn(Onxxx_CreateBtnLabel));

		InitButtonHandler();

		SetCloseBtnEnable(mOption);
	}
	
	public override void OnBackButton()
	{
		// In mode 0 back does not close this window; it opens g2_12 instead.
		if (mOption == 0)
		{
			UIPrefabManager.Instance.UIOpen("g2_12");
		}
		else
		{
			UIPrefabManager.Instance.UIDelete(gameObject.name);
		}
	}
	
	protected void InitButtonHandler()
	{
		EventButtonAdder("g11_4_1_1_CloseBtn", "OnClickCloseBtn");
		EventButtonAdder("g11_4_2_4_CreateBtn", "OnClickCreateBtn");
	}

	private void OnClickCreateBtn()
	{
		UIInput input = GetUIGameObject("g11_4_2_1_Input").GetComponent<UIInput>();
		
		string inputStr = input.value;
		// Empty input and banned names return without a message. Only names flagged by
		// IsContainingJamo show an error.
		if (inputStr.Length < 1)
		{
			return;
		}

		if (CSBanString.Instance.IsContainingJamo(inputStr) == true)
		{
			MsgSystem2.Instance.OnMessage("SYS_NAMING_ERRER", 0, 0, null, null, null);
			return;
		}

		if (CSBanString.Instance.IsContainingBanName(inputStr) == true)
		{
			return;
		}

		CSGameConnector.Instance.RequestChangeName(inputStr, mOption);

		// The field is cleared only after the request is sent, so a name rejected by the local
		// checks stays in the box for editing.
		input.value = string.Empty;
	}
	
	private void OnClickCloseBtn()
	{
		OnBackButton();
	}

	string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_4__1");
	}

	string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_4__2");
	}

	string Onxxx_CheckBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_4__3");
	}

	string Onxxx_CreateBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_4__4");
	}

	string Onxxx_InputLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_4__5");
	}

	void SetCloseBtnEnable(long option)
	{
		GameObject obj = GetGameObject("g11_4_1_1_CloseBtn");
		if (obj != null)
		{
			if (option == 1)
			{
				obj.SetActive(true);
			}
			else
			{
				obj.SetActive(false);
			}
		}
	}

	public void SetWarningLabel(long labelType)
	{
		GameObject obj = GetGameObject("g11_4_2_3_Label");
		if (obj != null)
		{
			UILabel label = obj.GetComponent<UILabel>();
			if (label != null)
			{
				// Only types 2 and 3 change the text; any other value leaves the previous warning
				// in place.
				if (labelType == 2)
				{
					label.text = CSUtils.GetLocalString("CSG11_4__6");
				}
				else if (labelType == 3)
				{
					label.text = CSUtils.GetLocalString("CSG11_4__7");
				}
			}
		}
	}

	public void InitUI(long option)
	{
		// Sets the mode and updates the close button right away, so calling this after the window
		// is built takes effect at once.
		mOption = option;

		SetCloseBtnEnable(option);
	}
}
