////////////////////////////////////////////////////////////////////
// CSG11_6 - 게스트 계정 로그인
////////////////////////////////////////////////////////////////////

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a login popup whose controls are filled in through the base class: InitUIManager
/// registers, by control name, callbacks that return text or change visibility, and binds each
/// button name to a handler named by a string. GlobalConfig.Instance.IsAccountLinking is the shared
/// state that steers almost every path. With it set, the provider buttons only record an
/// AccountLinkType and post SYS_CHANGE_NOTICE, and the exit button is shown. Otherwise the same
/// buttons make sure CSLoginConnector is connected and start that provider's sign-in. The guest
/// button and the typed ID and password in the info panel both end in a guest ID request or a guest
/// login, with credentials kept in PlayerPrefsInfo.
/// </summary>
public class CSG11_6 : UIManager2 
{
	// Constructor
	public CSG11_6(){}


	/// <summary>
	/// Cleanup is left to the base class Release when Unity destroys this object.
	/// </summary>
	protected override void OnDestroy() 
	{
		Release();
	}

	/// <summary>
	/// Acts only in account linking mode: it clears the flag first, then deletes this popup through
	/// UIPrefabManager using the GameObject's name. Outside linking mode a back press or the exit
	/// button leaves the popup open.
	/// </summary>
	public override void OnBackButton()
	{
		if(GlobalConfig.Instance.IsAccountLinking)
		{
			GlobalConfig.Instance.IsAccountLinking = false;
			TSingleton<UIPrefabManager>.Instance.UIDelete(base.name);
		}
	}

	//
	protected override void InitUIManager() 
	{
		// Each key is a control name in the prefab, paired with the callback that supplies its
		// text or adjusts the control when the base class processes it.
		SpecialControlHandler.Add("g11_6_1_1_Title", new ProcessSpecialControlFn(Onxxx_g11_6_1_1_Title));
		SpecialControlHandler.Add("g11_6_1_2_ExitBtn", new ProcessSpecialControlFn(Onxxx_g11_6_1_2_ExitBtn));

		SpecialControlHandler.Add("g11_6_2_1_0_0_Label", new ProcessSpecialControlFn(Onxxx_g11_6_2_1_0_0_Label));
		SpecialControlHandler.Add("g11_6_2_1_1_0_Label", new ProcessSpecialControlFn(Onxxx_g11_6_2_1_1_0_Label));
		SpecialControlHandler.Add("g11_6_2_1_2_0_Label", new ProcessSpecialControlFn(Onxxx_g11_6_2_1_2_0_Label));
		SpecialControlHandler.Add("g11_6_2_1_3_0_Label", new ProcessSpecialControlFn(Onxxx_g11_6_2_1_3_0_Label));
		SpecialControlHandler.Add("g11_6_2_1_4_0_Label", new ProcessSpecialControlFn(Onxxx_g11_6_2_1_4_0_Label));
		SpecialControlHandler.Add("g11_6_2_CenterUI", new ProcessSpecialControlFn(Onxxx_g11_6_2_CenterUI));

		// The info panel and debug button controls are bound to handlers with g11_1 names. Their
		// labels therefore use the CSG11_1__ text keys, not the CSG11_6__ ones.
		SpecialControlHandler.Add("g11_6_4_Info", new ProcessSpecialControlFn(Onxxx_g11_1_1_Info));
		SpecialControlHandler.Add("g11_6_5_DebugBtn", new ProcessSpecialControlFn(Onxxx_g11_1_3_DebugBtn));
		SpecialControlHandler.Add("g11_6_4_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_g11_1_1_1_1_Name));
		SpecialControlHandler.Add("g11_6_4_1_3_1_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_2_1_Label));
		SpecialControlHandler.Add("g11_6_4_1_4_1_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_3_1_Label));
		SpecialControlHandler.Add("g11_6_4_1_5_0_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_4_1_Label));
		SpecialControlHandler.Add("g11_6_4_1_6_0_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_5_1_Label));

		// Button bindings are added after the special control callbacks are registered.
		InitButtonHandler();
	}

	//
	protected void InitButtonHandler() 
	{
		// Handlers are named as strings here, so renaming any of these methods also means changing
		// the matching string.
		EventButtonAdder("g11_6_2_1_0_GoogleBtn", "OnTouch_GoogleLoginBtn");
		EventButtonAdder("g11_6_2_1_1_FacebookBtn", "OnTouch_FaceBookLoginBtn");
		EventButtonAdder("g11_6_2_1_2_GameCenterBtn", "OnTouch_GameCenterLoginBtn");
		EventButtonAdder("g11_6_2_1_3_TwitterBtn", "OnTouch_TwitterLoginBtn");
		EventButtonAdder("g11_6_2_1_4_GuestBtn", "OnTouch_GuestLoginBtn");
		EventButtonAdder("g11_6_4_1_5_LoginBtn", "OnTouch_LoginBtn");
		// The cancel button and the debug button share one handler, and both toggle the info
		// panel.
		EventButtonAdder("g11_6_4_1_6_CancelBtn", "OnTouch_DebugBtn");
		EventButtonAdder("g11_6_5_DebugBtn", "OnTouch_DebugBtn");
		EventButtonAdder("g11_6_1_2_ExitBtn", "OnBackButton");
	}

	/// <summary>
	/// In linking mode nothing connects here: the chosen type is stored in GlobalConfig and
	/// SYS_CHANGE_NOTICE is posted with zero and null arguments, leaving the rest to whatever
	/// handles that message. Otherwise the login connection is opened first if needed, then the
	/// provider sign-in starts. The Facebook, Game Center and Twitter handlers below follow the
	/// same pattern.
	/// </summary>
	private void OnTouch_GoogleLoginBtn()
	{
		if(GlobalConfig.Instance.IsAccountLinking)
		{
			GlobalConfig.Instance.AccountLinkType = UserLoginType.GOOGLE;
			MsgSystem2.Instance.OnMessage("SYS_CHANGE_NOTICE", 0, 0, null, null, null);
		}
		else
		{
			// ConnectLogin runs only when IsConnected reports false, so repeated taps do not
			// reconnect an open connection.
			if(false == CSLoginConnector.Instance.IsConnected())
				CSLoginConnector.Instance.ConnectLogin();
			
			TSingleton<SGGoogleManager>.Instance.Connection();
		}
	}

	private void OnTouch_FaceBookLoginBtn()
	{
		if(GlobalConfig.Instance.IsAccountLinking)
		{
			GlobalConfig.Instance.AccountLinkType = UserLoginType.FACEBOOK;
			MsgSystem2.Instance.OnMessage("SYS_CHANGE_NOTICE", 0, 0, null, null, null);
		}
		else
		{
			if(false == CSLoginConnector.Instance.IsConnected())
				CSLoginConnector.Instance.ConnectLogin();
			
			TSingleton<SGFaceBookManager>.Instance.Connection();
		}
	}

	private void OnTouch_GameCenterLoginBtn()
	{
		if(GlobalConfig.Instance.IsAccountLinking)
		{
			GlobalConfig.Instance.AccountLinkType = UserLoginType.GAMECENTER;
			MsgSystem2.Instance.OnMessage("SYS_CHANGE_NOTICE", 0, 0, null, null, null);
		}
		else
		{
			if(false == CSLoginConnector.Instance.IsConnected())
				CSLoginConnector.Instance.ConnectLogin();

			// The Game Center button starts sign-in through SGAppleManager.
			TSingleton<SGAppleManager>.Instance.Connection();
		}
	}

	private void OnTouch_TwitterLoginBtn()
	{
		if(GlobalConfig.Instance.IsAccountLinking)
		{
			GlobalConfig.Instance.AccountLinkType = UserLoginType.TWITTER;
			MsgSystem2.Instance.OnMessage("SYS_CHANGE_NOTICE", 0, 0, null, null, null);
		}
		else
		{
			if(false == CSLoginConnector.Instance.IsConnected())
				CSLoginConnector.Instance.ConnectLogin();

			// Twitter sign-in is started with LogIn, not Connection like the other providers.
			TSingleton<SGTwitterManager>.Instance.LogIn();
		}
	}

	/// <summary>
	/// Ignores linking mode and always goes on to a guest request.
	/// </summary>
	private void OnTouch_GuestLoginBtn()
	{
		if(false == CSLoginConnector.Instance.IsConnected())
			CSLoginConnector.Instance.ConnectLogin();
		
		string strGuestID = PlayerPrefsInfo.Instance.GetGuestId();
		string strGuestPW = PlayerPrefsInfo.Instance.GetGuestPw();
		// A new guest ID is requested only when both stored values are null or empty. If either
		// exists, a guest login is sent instead. For example, a stored ID "abc" with an empty
		// password still leads to RequestGuestLogin.
		if(string.IsNullOrEmpty(strGuestID) && string.IsNullOrEmpty(strGuestPW))
			CSLoginConnector.Instance.RequestGuestID();
		else
			CSLoginConnector.Instance.RequestGuestLogin();
	}

	private void OnTouch_LoginBtn()
	{
		// Any missing control or UIInput ends the login attempt with nothing sent; the error is
		// logged only when CSUtils.IsDebug is true.
		Transform transID = GetUIGameObject("g11_6_4_1_3_ID");
		Transform transPW = GetUIGameObject("g11_6_4_1_4_PW");
		if(null == transID)
		{
			if(CSUtils.IsDebug())
				Debug.LogError("Exception Error : transID Is Null");
			return;
		}
		if(null == transPW)
		{
			if(CSUtils.IsDebug())
				Debug.LogError("Exception Error : transPW Is Null");
			return;
		}

		UIInput inputID = transID.GetComponent<UIInput>();
		UIInput inputPW = transPW.GetComponent<UIInput>();

		if(null == inputID)
		{
			if(CSUtils.IsDebug())
				Debug.LogError("Exception Error : inputID Is Null");
			return;
		}
		if(null == inputPW)
		{
			if(CSUtils.IsDebug())
				Debug.LogError("Exception Error : inputPW Is Null");
			return;
		}
        
		string strID = inputID.value;
		string strPW = inputPW.value;
		// A blank field falls back to the stored identification or password, so leaving both
		// fields empty resends the last saved pair.
		if(string.IsNullOrEmpty(strID))
			strID = PlayerPrefsInfo.Instance.GetIdentification();
		if(string.IsNullOrEmpty(strPW))
			strPW = PlayerPrefsInfo.Instance.GetPassword();

		// The resolved pair is written to both the identification slots and the guest slots before
		// the emptiness checks, so the stored values change even when the checks below stop the
		// login.
		PlayerPrefsInfo.Instance.SetIdentification(strID);
		PlayerPrefsInfo.Instance.SetPassword(strPW);
		PlayerPrefsInfo.Instance.SetGuestId(strID);
		PlayerPrefsInfo.Instance.SetGuestPw(strPW);

		// The login stops if either value is still empty after the fallback.
		if(strID == string.Empty)
		{
			if(CSUtils.IsDebug())
				Debug.LogError("Error : ID Is Empty");
			return;
		}
		if(strPW == string.Empty)
		{
			if(CSUtils.IsDebug())
				Debug.LogError("Error : Password Is Empty");
			return;
		}

		if(false == CSLoginConnector.Instance.IsConnected())
			CSLoginConnector.Instance.ConnectLogin();

		// 기본 정보 설정
		CSPlayer.Instance.myID = strID;
		// Unlike the guest button, this path also sets CSPlayer's ID and password from the
		// resolved values, then sends the same guest login request.
		CSPlayer.Instance.myPasswd = strPW;
		CSLoginConnector.Instance.RequestGuestLogin();
	}

	private void OnTouch_DebugBtn()
	{
		// Flips the info panel between active and inactive.
		GameObject cgo = GetGameObject("g11_6_4_Info");
		cgo.SetActive(!cgo.activeSelf);
	}

	private string Onxxx_g11_6_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_6__1");
	}

	/// <summary>
	/// Outside linking mode the exit button stays in place but has alpha 0, which matches
	/// OnBackButton doing nothing then. In linking mode it is fully opaque.
	/// </summary>
	private string Onxxx_g11_6_1_2_ExitBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.None;
		string strResult = string.Empty;

		if(GlobalConfig.Instance.IsAccountLinking)
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1.0f);
		else
			TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0.0f);

		return strResult;
	}

	/// <summary>
	/// Picks one of two text IDs, depending on whether PlayerPrefsInfo records the most recent
	/// account as connected to GOOGLE, and passes it to SetButtonState. The three handlers below do
	/// the same for their own login type and text ID pair.
	/// </summary>
	private string Onxxx_g11_6_2_1_0_GoogleBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.None;
		string strResult = string.Empty;

		string strRecentAccount = PlayerPrefsInfo.Instance.GetRecentAccountId();
		bool bIsConnect = false;
		bIsConnect = PlayerPrefsInfo.Instance.GetAccountConnectState(strRecentAccount, UserLoginType.GOOGLE);

		string strTextID = string.Empty;
		if(bIsConnect)
			strTextID = "UI_2053";
		else
			strTextID = "UI_2054";

		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, strTextID, true);
		return strResult;
	}

	private string Onxxx_g11_6_2_1_1_FacebookBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.None;
		string strResult = string.Empty;

		string strRecentAccount = PlayerPrefsInfo.Instance.GetRecentAccountId();
		bool bIsConnect = false;
		bIsConnect = PlayerPrefsInfo.Instance.GetAccountConnectState(strRecentAccount, UserLoginType.FACEBOOK);

		string strTextID = string.Empty;
		if(bIsConnect)
			strTextID = "UI_2055";
		else
			strTextID = "UI_2056";

		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, strTextID, true);
		return strResult;
	}

	private string Onxxx_g11_6_2_1_2_GameCenterBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.None;
		string strResult = string.Empty;

		string strRecentAccount = PlayerPrefsInfo.Instance.GetRecentAccountId();
		bool bIsConnect = false;
		bIsConnect = PlayerPrefsInfo.Instance.GetAccountConnectState(strRecentAccount, UserLoginType.GAMECENTER);

		string strTextID = string.Empty;
		if(bIsConnect)
			strTextID = "UI_2057";
		else
			strTextID = "UI_2058";
		
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, strTextID, true);
		return strResult;
	}

	private string Onxxx_g11_6_2_1_3_TwitterBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.None;
		string strResult = string.Empty;

		string strRecentAccount = PlayerPrefsInfo.Instance.GetRecentAccountId();
		bool bIsConnect = false;
		bIsConnect = PlayerPrefsInfo.Instance.GetAccountConnectState(strRecentAccount, UserLoginType.TWITTER);

		string strTextID = string.Empty;
		if(bIsConnect)
			strTextID = "UI_2059";
		else
			strTextID = "UI_2060";
		
		TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, strTextID, true);
		return strResult;
	}

	/// <summary>
	/// Returns an empty string with result type None, leaving the guest button unchanged.
	/// </summary>
	private string Onxxx_g11_6_2_1_4_GuestBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.None;
		string strResult = string.Empty;
		return strResult;
	}

	/// <summary>
	/// Result type StringName marks the returned localized string as the text for this label. The
	/// same holds for the other label callbacks below.
	/// </summary>
	private string Onxxx_g11_6_2_1_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_6__2");
	}

	private string Onxxx_g11_6_2_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_6__3");
	}

	private string Onxxx_g11_6_2_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_6__4");
	}

	private string Onxxx_g11_6_2_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_6__5");
	}

	private string Onxxx_g11_6_2_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_6__6");
	}

	/// <summary>
	/// Uses the first UIGrid found under this control. When the grid exists, it always hides child
	/// index 2, also hides index 4 in linking mode, and then repositions. The count checks keep a
	/// short grid from throwing on these indexes.
	/// </summary>
	private string Onxxx_g11_6_2_CenterUI(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) // Auto Generated
	{
		resultType = ScriptNameType.None;

		// Reposition
		UIGrid cGrid = cgo.GetComponentInChildren<UIGrid>();
		if(cGrid)
		{
			// 타입에 따른 Enable 처리
			List<Transform> listChild = cGrid.GetChildList();
			if(listChild.Count > 2)
			{
				listChild[2].gameObject.SetActive(false);
			}
			if(GlobalConfig.Instance.IsAccountLinking && listChild.Count > 4)
			{
				// for Account Linking ON
				listChild[4].gameObject.SetActive(false);
			}
			cGrid.Reposition();

			// 리사이징
			listChild = cGrid.GetChildList();
			// The background is one cell taller than the children. For example, a cellHeight of 80
			// and 4 children give 80 * 5 = 400, cast to int for the sprite height.
			float fBG_Height = cGrid.cellHeight * (listChild.Count + 1);
			GameObject popupBG = GetGameObject("g11_6_2_0_BG");
			UISprite sprite = popupBG.GetComponent<UISprite>();
			if(sprite)
				sprite.height = (int)fBG_Height;
		}
		return null;
	}

	// g11_1_1_Info
	private string Onxxx_g11_1_1_Info( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar ) 
	{
		resultType = ScriptNameType.None;

		// The panel is hidden in linking mode. It is also hidden on the six listed server types,
		// except inside the Unity editor, and left as it is on every other server type.
		if(GlobalConfig.Instance.IsAccountLinking)
		{
			cgo.SetActive(false);
		}
		else
		{
			if(GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLLIVE ||
			   GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLTEST ||
			   GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYLIVE ||
			   GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYTEST ||
			   GlobalConfig.Instance.GetServerType() == ServerType.SGH2_SMART ||
			   GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYSMART)
			   {
				   if(false == Application.isEditor)
						cgo.SetActive(false);
			   }
		}


		return string.Empty;
	}

	// g11_1_3_DebugBtn
	private string Onxxx_g11_1_3_DebugBtn( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar ) 
	{
		resultType = ScriptNameType.None;

		// Same rule as the info panel, but only the two LIVE server types hide the debug button
		// outside the editor.
		if(GlobalConfig.Instance.IsAccountLinking)
		{
			cgo.SetActive(false);
		}
		else
		{
			ServerType type = GlobalConfig.Instance.GetServerType();
			if(type == ServerType.SGH2_HUNGRYLIVE ||
			   type == ServerType.SGH2_REVOLLIVE)
			{
				// Editor POP
				if(false == Application.isEditor)
					cgo.SetActive(false);
			}
		}

		return null;
	}

	// g11_1_1_1_1_Name
	private string Onxxx_g11_1_1_1_1_Name( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar ) 
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG11_1__1");
	}

	// g11_1_1_2_1_Label
	private string Onxxx_g11_1_1_2_1_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar ) 
	{
		// Shows the stored identification, or the placeholder "Account" when none is stored.
		resultType = ScriptNameType.StringName;
		string strText = PlayerPrefsInfo.Instance.GetIdentification();
		if(string.IsNullOrEmpty(strText))
			strText = "Account";

		if(CSUtils.IsDebug())
			Debug.Log("ID: " + strText);
		return strText;
	}

	// g11_1_1_3_1_Label
	private string Onxxx_g11_1_1_3_1_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar ) 
	{
		// Shows one asterisk per stored password character, so "abc1" becomes "****", or
		// "Password" when none is stored. The debug log prints only this masked text.
		resultType = ScriptNameType.StringName;
		string strText = PlayerPrefsInfo.Instance.GetPassword();
		if(string.IsNullOrEmpty(strText))
			strText = "Password";
		else
		{
			int nLen = strText.Length;
			strText = string.Empty;
			for(int idx = 0 ; idx < nLen ; ++idx)
			{
				strText += "*";
			}
		}

		if(CSUtils.IsDebug())
			Debug.Log("PW: " + strText);
		return strText;
	}

	// g11_1_1_4_1_Label
	private string Onxxx_g11_1_1_4_1_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar ) 
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG11_1__2");
	}

	// g11_1_1_5_1_Label
	private string Onxxx_g11_1_1_5_1_Label( GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar ) 
	{
		resultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSG11_1__3");
	}
}
