/*
 * Runs a login screen: it registers per-control callbacks that supply label text or hide and move
 * controls, and it wires touch handlers for the login buttons. Which controls are hidden or moved
 * depends on the configured server type and on whether the app runs in the editor. A background
 * touch goes two ways. If a server list exists, it closes this screen and opens g11_2 with a
 * server ID picked by fallback order. If there is no list but a login type is saved, it sends a
 * game login request. The ID/password button takes the typed values, falls back to stored ones,
 * saves them, then connects and requests login.
 */
using LanvoTra;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen controller built on UIManager2; the base class calls the overridden hooks.
/// </summary>
public class CSG11_1 : UIManager2
{
	#region Public - Functions.
	public CSG11_1()
		: base()
	{
	}

	protected override void OnDestroy()
	{
		// Only Release is called here; base OnDestroy is not invoked.
		Release();
	}

	void Start()
	{
		// Unity calls Start once before the first frame: it connects the in-app purchase client
		// with the key from the Google manager, then asks for the advertising ID.
		AndroidInAppPurchaseManager.Client.Connect(TSingleton<SGGoogleManager>.Instance.Base64key);
		TSingleton<SGGoogleManager>.Instance.RequestAdvertisingId();
	}
	/// <summary>
	/// Coroutine that yields one frame at a time until Game Center reports it is initialised, and
	/// only then connects, so the connection is never attempted early.
	/// </summary>
	IEnumerator LoginGameCenter()
	{
		while (TSingleton<SGAppleManager>.Instance.IsInitGameCenter == false)
		{
			yield return null;
		}

		TSingleton<SGAppleManager>.Instance.Connection();
		yield return null;
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public override void OnBackButton()
	{
		TSingleton <UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
	}
	#endregion

	#region Private - UIManager Initialize.
	/// <summary>
	/// Each key is a control name mapped to a callback; StringName callbacks return text for that
	/// control, while None callbacks only change the control itself.
	/// </summary>
	protected override void InitUIManager()
	{
		// Set Style Type.
		SpecialControlHandler.Add("g11_1_1_Info", new ProcessSpecialControlFn(Onxxx_g11_1_1_Info));
		SpecialControlHandler.Add("g11_1_2_LoginBtns", new ProcessSpecialControlFn(Onxxx_g11_1_2_LoginBtns));

		SpecialControlHandler.Add("g11_1_1_1_1_Name", new ProcessSpecialControlFn(Onxxx_g11_1_1_1_1_Name));
		SpecialControlHandler.Add("g11_1_1_2_1_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_2_1_Label));
		SpecialControlHandler.Add("g11_1_1_3_1_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_3_1_Label));
		SpecialControlHandler.Add("g11_1_1_4_1_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_4_1_Label));
		SpecialControlHandler.Add("g11_1_1_5_1_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_5_1_Label));
		SpecialControlHandler.Add("g11_1_1_8_1_Label", new ProcessSpecialControlFn(Onxxx_g11_1_1_8_1_Label));
		SpecialControlHandler.Add("g11_1_2_0_0_Label", new ProcessSpecialControlFn(Onxxx_g11_1_2_0_0_Label));
		SpecialControlHandler.Add("g11_1_2_1_0_Label", new ProcessSpecialControlFn(Onxxx_g11_1_2_1_0_Label));
		SpecialControlHandler.Add("g11_1_2_2_0_Label", new ProcessSpecialControlFn(Onxxx_g11_1_2_2_0_Label));
		SpecialControlHandler.Add("g11_1_2_3_0_Label", new ProcessSpecialControlFn(Onxxx_g11_1_2_3_0_Label));
		SpecialControlHandler.Add("g11_1_2_4_0_Label", new ProcessSpecialControlFn(Onxxx_g11_1_2_4_0_Label));
		SpecialControlHandler.Add("g11_1_5_0_Label", new ProcessSpecialControlFn(Onxxx_g11_1_5_0_Label));
		
		SpecialControlHandler.Add("g11_1_2_2_GameCenterLoginBtn", new ProcessSpecialControlFn(Onxxx_g11_1_2_2_GameCenterLoginBtn));

		SpecialControlHandler.Add("g11_1_4_Version", new ProcessSpecialControlFn(Onxxx_g11_1_4_Version));
		SpecialControlHandler.Add("g11_1_3_DebugBtn", new ProcessSpecialControlFn(Onxxx_g11_1_3_DebugBtn));


		// OnClick Event Register On EventButton Component.
		InitButtonHandler();

		// 생성된 UI 스택에 쌓인 정보들 초기화.
		TSingleton <UIPrefabManager>.Instance.ResetUIStack();
	}

	protected void InitButtonHandler()
	{
		// Only the background gets a touch handler here, and it is given as a method name string,
		// so renaming OnTouch_g11_1_0_BG breaks the link without a compile error.
		EventButtonAdder("g11_1_0_BG", "OnTouch_g11_1_0_BG");
	}
	#endregion

	#region Push - Button Clicks.
	/// <summary>
	/// Each lookup assumes the named control exists, because GetComponent on a missing Transform
	/// throws; all four login buttons get the same 5 second timer.
	/// </summary>
	void OnTouchBtnDisable()
	{
		UIButton loginBtn = GetUIGameObject("g11_1_1_4_LoginBtn").GetComponent<UIButton>();
		UIButton guestBtn = GetUIGameObject("g11_1_1_5_CreateBtn").GetComponent<UIButton>();
		UIButton googleLoginBtn = GetUIGameObject("g11_1_2_0_GoogleLoginBtn").GetComponent<UIButton>();
		UIButton facebookLoginBtn = GetUIGameObject("g11_1_2_1_FaceBookLoginBtn").GetComponent<UIButton>();
		loginBtn.ActiveTimer(5f);
		guestBtn.ActiveTimer(5f);
		googleLoginBtn.ActiveTimer(5f);
		facebookLoginBtn.ActiveTimer(5f);
	}

	void OnTouch_g11_1_0_BG()
	{
		// Game Server Connect.
		List<long> gameServerList = CSGlobalGameServerInfo.Instance.GetGameServerList();
		// A null list and an empty list differ: null takes the saved-login path below, while an
		// empty list does nothing at all.
		if (gameServerList != null)
		{
			//서버 리스트(이미 유저의 계정 데이터가 있는 상태)인 경우
			if(gameServerList.Count>0)
			{
				// This screen is deleted before any server is chosen, so if all four IDs below are
				// 0 or less, no screen is open afterwards.
				TSingleton<UIPrefabManager>.Instance.UIDelete("g11_1");

				// 1. UI View - Already Login User.
				if (CSGlobalGameServerInfo.Instance.GetPreviousLoginServerID() > 0)
				{
					// Fallback order is previous, recommended, new, then first server; the first
					// ID above 0 wins. For example, with previous 0, recommended 0 and new 5,
					// g11_2 opens with 5.
					long prevGSE = CSGlobalGameServerInfo.Instance.GetPreviousLoginServerID();
					TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0, prevGSE);
				}
				else 
				{
					// 2. UI View - Rec Game Server.
					long recGSE = CSGlobalGameServerInfo.Instance.GetRecommendedServerID ();
					if (recGSE > 0)
					{
						TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0, recGSE);
					}
					else
					{
						// 3. UI View - Game Server Operating Period If Is Not Recommended.
						long newGSE = CSGlobalGameServerInfo.Instance.GetNewServerID();
						if (newGSE > 0)
						{
							TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0, newGSE);
						}
						else 
						{
							// 4. UI View - Default Setting, FirstServer.
							long firstGSE = CSGlobalGameServerInfo.Instance.GetFirstServerID();
							if(firstGSE > 0)
							{
								TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0, firstGSE);
							}
						}
					}
				}
			}
		}
		else
		{
			// Without a server list, login is only requested when a login type was saved earlier;
			// with NONE, the touch does nothing.
			UserLoginType userKind = PlayerPrefsInfo.Instance.GetUserLoginType();
			if (userKind != UserLoginType.NONE)
			{
				if (CSLoginConnector.Instance.IsConnected() == false)
				{
					// ConnectLogin's result is not checked here, and the request below is sent
					// either way.
					CSLoginConnector.Instance.ConnectLogin();
				}

				// Send Packet.
				CSLoginConnector.Instance.RequestGameLogin();
			}
		}
	}

	/// <summary>
	/// Reads the ID and password fields and returns early, logging only in debug builds, if a field
	/// or its UIInput is missing.
	/// </summary>
	void OnTouch_g11_1_1_4_LoginBtn()
	{
		Transform inputTransID = GetUIGameObject("g11_1_1_2_ID");
		Transform inputTransPW = GetUIGameObject("g11_1_1_3_PW");
		if(inputTransID == null)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : transID Is Null");
			}
			return;
		}

		if (inputTransPW == null)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : transPW Is Null");
			}
			return;
		}

		UIInput inputID = inputTransID.GetComponent<UIInput>();
		UIInput inputPW = inputTransPW.GetComponent<UIInput>();
		if (inputID == null)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : inputID Is Null");
			}
			return;
		}

		if (inputPW == null)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : inputPW Is Null");
			}
			return;
		}

		// Take UserInfo Data Of InputField.
		var textID = inputID.value;
		var textPW = inputPW.value;

		// An empty field falls back to the stored value, so a returning user can log in without
		// typing.
		if(string.IsNullOrEmpty(textID))
		{
			textID = PlayerPrefsInfo.Instance.GetIdentification();
		}

		if (string.IsNullOrEmpty(textPW))
		{
			textPW = PlayerPrefsInfo.Instance.GetPassword();
		}

		// Save UserInfo.
		PlayerPrefsInfo.Instance.SetIdentification(textID);
		PlayerPrefsInfo.Instance.SetPassword(textPW);

		// Empty Check.
		if(textID == string.Empty)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Error : ID Is Empty");
			}
			return;
		}

		if(textPW == string.Empty)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Error : Password Is Empty");
			}
			return;
		}

		// Reconnect Server.
		if (CSLoginConnector.Instance.ConnectLogin())
		{
			CSPlayer.Instance.myID = textID;
			CSPlayer.Instance.myPasswd = textPW;

            //	로딩이미지를 세팅하십시오
            TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.DefaultImg);
			CSLoginConnector.Instance.RequestLogin();
		}
		else
		{
			MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SERVER_NORESPOND", 0, 0);
		}
	}

	/// <summary>
	/// Each social login button hands off to its platform manager; results come back through that
	/// manager, not through this screen.
	/// </summary>
	void OnTouch_GoogleLoginBtn()
	{
		TSingleton<SGGoogleManager>.Instance.Connection();
	}

	void OnTouch_FaceBookLoginBtn()
	{
		TSingleton<SGFaceBookManager>.Instance.Connection();
	}

	void OnTouch_GameCenterLoginBtn()
	{
		TSingleton<SGAppleManager>.Instance.Connection();
	}

	void OnTouch_TwitterLoginBtn()
	{
		TSingleton<SGTwitterManager>.Instance.LogIn();
	}

	void OnTouch_DebugBtn()
	{
		// Toggles the info panel against its own active flag, so each press flips visibility.
		GameObject infoGameObj = GetGameObject("g11_1_1_Info");
		infoGameObj.SetActive(!infoGameObj.activeSelf);
	}

	void OnTouch_AccountBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g11_6");
	}
	#endregion

	#region Function - End Callback Function.

	/// <summary>
	/// Label callbacks like this one return a localised string for a fixed key and mark the result
	/// as StringName.
	/// </summary>
	string Onxxx_g11_1_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List < long > xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__1");
	}

	/// <summary>
	/// Shows the stored ID, or the literal placeholder "Account" when none is stored.
	/// </summary>
	string Onxxx_g11_1_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		// ID String.
		var id = PlayerPrefsInfo.Instance.GetIdentification();
		if (string.IsNullOrEmpty(id))
		{
			id = "Account";
		}

		if (CSUtils.IsDebug())
		{
			Debug.Log("ID: " + id);
		}
		return id;
	}

	string Onxxx_g11_1_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		// PW String.
		var password = PlayerPrefsInfo.Instance.GetPassword();
		// A stored password is shown masked, one asterisk per character: a 4-character password
		// becomes "****"; with no password, the placeholder "Password" is shown.
		if(string.IsNullOrEmpty(password))
		{
			password = "Password";
		}
		else
		{
			// Password Display Set.
			int length = password.Length;
			password = string.Empty;

			for (int i = 0; i < length; ++i)
			{
				password += "*";
			}
		}

		if(CSUtils.IsDebug())
		{
			Debug.Log ("PW: " + password);
		}
		return password;
	}

	string Onxxx_g11_1_1_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__2");
	}

	string Onxxx_g11_1_1_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__3");
	}

	string Onxxx_g11_1_2_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__4");
	}

	string Onxxx_g11_1_2_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__5");
	}

	string Onxxx_g11_1_2_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__7");
	}

	string Onxxx_g11_1_2_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__8");
	}

	string Onxxx_g11_1_2_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__9");
	}

	string Onxxx_g11_1_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__10");
	}

	/// <summary>
	/// Hides the Game Center button on every device build and leaves it visible only in the editor;
	/// it returns null with None because no text is set.
	/// </summary>
	string Onxxx_g11_1_2_2_GameCenterLoginBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if(Application.isEditor == false)
		{
			cgo.SetActive(false);
		}

		return null; 
	}

	string Onxxx_g11_1_1_8_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_1__6");
	}

	/// <summary>
	/// Text appears only once the bundle manager has loaded version info, but the shown number
	/// comes from Application.version, as "Ver." followed by it.
	/// </summary>
	string Onxxx_g11_1_4_Version(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string ret = string.Empty;
		AppVersionInfo myAppVersion = TSingleton<CSBundleManager>.Instance._AppVersionInfo;
		if (myAppVersion != null)
		{
			ret = "Ver." + Application.version;
		}
		return ret;
	}

	/// <summary>
	/// Hides the debug button on device builds for the two live server types; test and other types
	/// keep it.
	/// </summary>
	string Onxxx_g11_1_3_DebugBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		// Remote Server.
		ServerType svrType = GlobalConfig.Instance.GetServerType();
		if(svrType == ServerType.SGH2_HUNGRYLIVE || svrType == ServerType.SGH2_REVOLLIVE)
		{
			if (Application.isEditor == false)
			{
				cgo.SetActive(false);
			}
		}

		return null;
	}

	/// <summary>
	/// Hides the info panel on device builds for the six listed server types; the result is the
	/// empty string, not null.
	/// </summary>
	string Onxxx_g11_1_1_Info(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		// Live Service.
		if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLLIVE ||
			GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLTEST ||
			GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYLIVE ||
			GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYTEST ||
		    GlobalConfig.Instance.GetServerType() == ServerType.SGH2_SMART || 
		    GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYSMART)
		{
			if (Application.isEditor == false)
			{
				cgo.SetActive(false);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// For the four listed server types on device builds, moves the login button group to local
	/// position (350, -180, 0); other types keep the scene layout.
	/// </summary>
	string Onxxx_g11_1_2_LoginBtns(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYLIVE ||
			GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYTEST ||
		    GlobalConfig.Instance.GetServerType() == ServerType.SGH2_SMART ||
		    GlobalConfig.Instance.GetServerType() == ServerType.SGH2_HUNGRYSMART)
		{
			if (Application.isEditor == false)
			{
				cgo.transform.localPosition = new Vector3(350f, -180f, 0);
			}
		}

		return string.Empty;
	}
	#endregion
}
