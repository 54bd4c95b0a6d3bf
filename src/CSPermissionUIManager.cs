/*
 * Shows a permission explanation screen and asks the OS for GET_ACCOUNTS and READ_PHONE_STATE.
 * InitUIManager registers text providers per control, hides the retry popup, binds three buttons
 * by name and subscribes to the static permission-result event, and OnDestroy removes that
 * subscription. The submit and retry buttons send the same request. When a result arrives,
 * CheckPermission queries both permissions again, caches the outcome in isGranted and shows the
 * popup unless both are granted. Labels are chosen by GlobalConfig's language area, with separate
 * KOREA and JAPAN text for most of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSPermissionUIManager : UIManager2
{
	/// <summary>
	/// Retry popup looked up in InitUIManager. OpenPopup and ClosePopup only toggle its active
	/// state, so they require InitUIManager to have run.
	/// </summary>
	private GameObject mPopupObj;

	private bool getAccounts;

	private bool readContacts;

	private bool readExternal;

	private bool writeExternal;

	private bool readPhoneState;

	/// <summary>
	/// Cached result of the last CheckPermission call. It stays false until that method has run and
	/// found both permissions granted.
	/// </summary>
	private bool isGranted;

	private List<string> denyList = new List<string>();

	public CSPermissionUIManager()
	{
	}

	/// <summary>
	/// Read-only view of the cache, reflecting the last CheckPermission call rather than the live
	/// OS state.
	/// </summary>
	public bool IsGranted
	{
		get
		{
			return isGranted;
		}
	}

	protected override void OnDestroy()
	{
		Release();
		// The event is static, so without this removal a destroyed manager would still receive
		// results and try to activate its popup.
		PermissionsManager.ActionPermissionsRequestCompleted -= new Action<AN_GrantPermissionsResult>(OnActionPermissionRequestCompleted);
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("0006_Info_1_1_0_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_1_1_0_Title));
		SpecialControlHandler.Add("0006_Info_1_2_0_0_0_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_1_2_0_0_0_0_1_Label));
		SpecialControlHandler.Add("0006_Info_1_2_0_0_0_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_1_2_0_0_0_1_0_Label));
		SpecialControlHandler.Add("0006_Info_1_2_0_0_1_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_1_2_0_0_1_0_1_Label));
		SpecialControlHandler.Add("0006_Info_1_2_0_0_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_1_2_0_0_1_1_0_Label));
		SpecialControlHandler.Add("0006_Info_1_2_0_0_2_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_1_2_0_0_2_0_1_Label));
		SpecialControlHandler.Add("0006_Info_1_2_0_0_2_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_1_2_0_0_2_1_0_Label));
		SpecialControlHandler.Add("0006_Info_1_2_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_1_2_1_0_Label));
		SpecialControlHandler.Add("0006_Info_2_Popup_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_2_Popup_2_Label));
		SpecialControlHandler.Add("0006_Info_2_Popup_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_2_Popup_3_0_Label));
		SpecialControlHandler.Add("0006_Info_2_Popup_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_0006_Info_2_Popup_4_0_Label));
		// The popup starts hidden and is shown only through OpenPopup, after a result comes back
		// without both permissions.
		mPopupObj = GetGameObject("0006_Info_2_Popup");
		mPopupObj.SetActive(false);
		InitButtonHandler();
		// Subscribed last, after mPopupObj is assigned, so OnActionPermissionRequestCompleted
		// never runs on this instance before the popup reference exists.
		PermissionsManager.ActionPermissionsRequestCompleted += new Action<AN_GrantPermissionsResult>(OnActionPermissionRequestCompleted);
	}

	protected void InitButtonHandler()
	{
		// Handlers are bound by method-name string. The submit button and the popup's retry button
		// lead to identical requests.
		EventButtonAdder("0006_Info_1_2_1_SubmitBtn", "OnClick_SubmitBtn");
		EventButtonAdder("0006_Info_2_Popup_4_Btn", "OnClick_RequestBtn");
		EventButtonAdder("0006_Info_2_Popup_3_Btn", "OnClick_ExitBtn");
	}

	private void OnClick_SubmitBtn()
	{
		Debug.Log("OnClick_SubmitBtn");
		// Only these two permissions are requested, and the outcome is handled in
		// OnActionPermissionRequestCompleted rather than here.
		PermissionsManager.Instance.RequestPermissions(new AN_Permission[]
		{
			AN_Permission.GET_ACCOUNTS,
			AN_Permission.READ_PHONE_STATE
		});
	}

	private void OnClick_RequestBtn()
	{
		Debug.Log("OnClick_RequestBtn");
		// Sends the same request as the submit button so the user can retry after a denial. This
		// handler does not hide the popup itself.
		PermissionsManager.Instance.RequestPermissions(new AN_Permission[]
		{
			AN_Permission.GET_ACCOUNTS,
			AN_Permission.READ_PHONE_STATE
		});
	}

	private void OnClick_ExitBtn()
	{
		Debug.Log("OnClick_ExitBtn");
		Application.Quit();
	}

	private void OnActionPermissionRequestCompleted(AN_GrantPermissionsResult result)
	{
		Debug.Log("OnActionPermissionRequestCompleted");
		// The result argument is ignored and the grant state is queried again. A partial grant,
		// for example accounts allowed and phone state denied, therefore still opens the popup.
		if (!CheckPermission())
		{
			OpenPopup();
		}
	}

	private string Onxxx_0006_Info_1_1_0_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		// The language area is read each time the provider is called. KOREA and JAPAN get their
		// own text and any other area leaves the label empty. The labels below follow the same
		// pattern.
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "『삼극희SP』 에서는 원활한 게임 진행을 위해 다음 권한이 필요합니다.";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "『三極姫SP～三国美少女物語～』をプレイするためには\n以下の項目に権限を許可する必要があります。";
		}
		return retVal;
	}

	private string Onxxx_0006_Info_1_2_0_0_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "[기기, 사진, 미디어 파일 액세스]";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "[端末内の写真、メディア、ファイルへのアクセス]";
		}
		return retVal;
	}

	private string Onxxx_0006_Info_1_2_0_0_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "이 권한은 외장 메모리에 게임을 저장하기 위해 필요한 권한입니다.\n권한을 허용하면 단말기 용량 부족 시 외장 메모리로 게임을 설치하실 수 있습니다.";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "ゲームのデータを保存・変更するために、お客様の端末にアクセスします。\n※ゲームデータ保存以外に、お客様の写真、メディア、ファイル等は使用しません。";
		}
		return retVal;
	}

	private string Onxxx_0006_Info_1_2_0_0_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "[주소록 액세스]";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "[連絡先へのアクセス]";
		}
		return retVal;
	}

	private string Onxxx_0006_Info_1_2_0_0_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "이 권한은 계정 확인 용도로만 사용되며, 고객님의 주소록 파일에는 접근하지 않습니다.\n구글 로그인을 위해서는 주소록 권한을 허용해 주시기 바랍니다.";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "Googleアカウントログインのためにお客様の端末にアクセスします。\n※Googleアカウントログイン以外に、お客様の連絡先は使用しません。";
		}
		return retVal;
	}

	private string Onxxx_0006_Info_1_2_0_0_2_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		// This label and the next return the same fixed text for every language area, unlike the
		// others.
		retVal = "[휴대전화 상태 및 ID 읽기]";
		return retVal;
	}

	private string Onxxx_0006_Info_1_2_0_0_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		retVal = "이 권한은 이벤트 보상 및 고객 응대에 필요한 단말기 정보 수집 용도로만 사용됩니다.";
		return retVal;
	}

	private string Onxxx_0006_Info_1_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "확인";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "確認";
		}
		return retVal;
	}

	private string Onxxx_0006_Info_2_Popup_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "권한을 거절하시면\n게임 진행을 할 수 없습니다.\n다시 요청하시겠습니까?";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "権限を許可しないと\nゲームプレイはできません。";
		}
		return retVal;
	}

	private string Onxxx_0006_Info_2_Popup_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "게임 종료";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "ゲーム終了";
		}
		return retVal;
	}

	private string Onxxx_0006_Info_2_Popup_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1 = null)
	{
		resultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		LanvoTra.LanguageArea languageArea = GlobalConfig.Instance.MyLanguageArea;
		if (languageArea == LanvoTra.LanguageArea.KOREA)
		{
			retVal = "재요청";
		}
		else if (languageArea == LanvoTra.LanguageArea.JAPAN)
		{
			retVal = "再度確認する";
		}
		return retVal;
	}

	/// <summary>
	/// Public, and also reached from the permission callback when the grant check fails.
	/// </summary>
	public void OpenPopup()
	{
		mPopupObj.SetActive(true);
	}

	public void ClosePopup()
	{
		mPopupObj.SetActive(false);
	}

	public bool CheckPermission()
	{
		bool check = false;
		// Both permissions are queried on every call rather than trusting earlier values. For
		// example, GET_ACCOUNTS granted and READ_PHONE_STATE denied gives false and sets isGranted
		// to false.
		getAccounts = PermissionsManager.IsPermissionGranted(AN_Permission.GET_ACCOUNTS);
		readPhoneState = PermissionsManager.IsPermissionGranted(AN_Permission.READ_PHONE_STATE);
		check = getAccounts && readPhoneState;
		if (check)
		{
			isGranted = true;
			return true;
		}
		isGranted = false;
		return false;
	}
}
