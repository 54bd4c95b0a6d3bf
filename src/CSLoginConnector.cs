/*
 * Manages the login-server connection and the client's login requests. ConnectLogin opens the
 * socket, guarded by IsAlreadyLoginConnecting. The request methods serialize credentials, tokens
 * or device data into packets sent through the same singleton, and incoming data is handed to
 * GlobalVar and CSPlayer unchanged. m_disableAlert decides whether a dropped connection shows a
 * network-error message: Disconnect sets it, while Init and each ConnectLogin attempt past the
 * guard clear it. RequestGameLogin and RequestAccountLink choose a platform sign-in from the
 * stored login type or the configured link type.
 */
using UnityEngine;
using System;
using LanvoTra;

public class CSLoginConnector : DralaTec.CSConnector2
{
	/// <summary>
	/// Set by the password, guest and account login requests before they send; in this class only
	/// Disconnect sets it back to false, so repeated requests are ignored until then.
	/// </summary>
	public bool IsLogining = false;

	/// <summary>
	/// While true, OnDisconnected shows nothing, so a close started by Disconnect produces no error
	/// message.
	/// </summary>
	bool m_disableAlert = false;

	static CSLoginConnector instance = null;

	/// <summary>
	/// Makes ConnectLogin refuse a second attempt; cleared by Disconnect, or by a failed connect
	/// that reports an exception.
	/// </summary>
	public bool IsAlreadyLoginConnecting = false;

	public override void Init()
	{
		base.Init();
		// Re-arms the disconnect alert whenever the connector is reinitialised.
		m_disableAlert = false;
	}

	public bool DisableAlert
	{
		get { return m_disableAlert; }
		set { m_disableAlert = value; }
	}

	public static CSLoginConnector Instance
	{
		// Created with new on first access rather than found in a scene; every caller shares this
		// one connector.
		get { if (instance == null) { instance = new CSLoginConnector(); } return instance; }
	}

	public bool ConnectLogin()
	{
		if (CSUtils.IsDebug())
			Debug.Log("try connect LoginServer: ");

		// A second call while an attempt is pending returns false without touching the socket or
		// DisableAlert.
		if (IsAlreadyLoginConnecting == false)
		{
			IsAlreadyLoginConnecting = true;
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.Log("Already Req Connect: ");
			return false;
		}

		LoginServerInfo info = GlobalConfig.Instance.GetLoginServerInfo();

		if (CSUtils.IsDebug())
		{
			Debug.Log(" try connect LoginServer: "+info.m_ip+"\n");
		}


		// When the client's ExeVer is newer than the AppVersion in the bundle manager's version
		// info, a non-empty TestIP replaces the configured address; for example, ExeVer 12 against
		// AppVersion 11 with TestIP set connects to TestIP.
		if (GlobalConfig.Instance.ExeVer > TSingleton<CSBundleManager>.Instance._AppVersionInfo.AppVersion)
		{
			string ip = TSingleton<CSBundleManager>.Instance._AppVersionInfo.TestIP;
			if(!string.IsNullOrEmpty(ip))
			{
				info.m_ip = ip;
			}
		}

		Exception error = null;

		var ret = Connect(info.m_ip, info.m_port, out error);

		if (CSUtils.IsDebug())
		{
			Debug.Log("connect result: "+ret.ToString()+"\n");
		}

		// The failure message and the flag reset both happen only when Connect also reports an
		// exception; only then can ConnectLogin be retried without Disconnect.
		if (ret == false)
		{
			if (error != null)
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("cann't connect LoginServer " + error.ToString());
				}

				MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SERVER_NORESPOND");
				IsAlreadyLoginConnecting = false;
			}
		}
		// Cleared after each attempt that passed the guard, so a later drop of this connection
		// alerts the player.
		DisableAlert = false;
		return ret;
	}

	protected override string GetName()
	{
		return "CSLoginConnector";
	}

	public override void Disconnect()
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("loginserver Disconnect ");
		}

		// Set before base.Disconnect so that OnDisconnected stays silent for this deliberate
		// close.
		m_disableAlert = true;
		IsLogining = false;
		IsAlreadyLoginConnecting = false;
		base.Disconnect();
	}

	public override void OnDisconnected()
	{
		if(m_disableAlert)
		{
			return;
		}

		MsgSystem2.Instance.OnMessage("SYS_LOGOUT_NETWORK_ERROR");
	}

	/// <summary>
	/// Server variable updates go to GlobalVar; the overrides below forward commands, strings, and
	/// binary or serialized packets to CSPlayer with their arguments unchanged.
	/// </summary>
	protected override void OnData(long Var, long Value)
	{
        GlobalVar.Instance.UpdateMyVarOne(Var, Value);        
	}

    protected override void OnCommand(PacketCommandID CommandID, VarOwnerType type, long OwnerID)
	{
        CSPlayer.Instance.OnCommand(CommandID, type, OwnerID);
		
	}
	
	protected override void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)
	{
        CSPlayer.Instance.OnVariableString(varType, length, type, OwnerID, buf);
	}
	
	protected override void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
        CSPlayer.Instance.OnCommandWithVariableLengthString(HeaderPartPacket, strLength, strContents);
	}
	
	protected override void OnBinaryPacketArrived(BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{
        CSPlayer.Instance.OnBinaryPacketArrivedOnPlayer(HeaderPartPacket, strLength, strContents);
	}
	
	protected override void OnSerializedPacketArrived(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
	{        
        CSPlayer.Instance.ProcessSerializedPacket(a_PacketCommanderID, dataLength, DataBuf);
	}
	
    public void OnUpdateConnection()
    {
        // Drops the game connection and the Google session, but leaves the login connection as it
        // is.
        ProcessDisconnect();

        // Emptied before the return to the login scene, so no earlier game-server entries remain.
        CSGlobalGameServerInfo.Instance.ResetGameServerList();

        // 캐쉬 초기화
        TSingleton<CSConfigManager>.Instance.InitApplication();

        // 씬 초기화
        TSingleton<CSSceneManager>.Instance.ReleaseScene();
        // Sends the client back to the login scene after the caches are reinitialised and the
        // current scene is released; the app-state check then follows.
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);

        // 클라 번들 체크
        TSingleton<CSBundleManager>.Instance.CheckAppState();
    }

    /// <summary>
    /// With the login type at NONE, RequestGameLogin starts no platform login. The login connection
    /// is closed too, so a login after a refusal connects again.
    /// </summary>
    public void ProcessLogout()
    {
        // Disconnect below sets m_disableAlert, so closing the login connection here shows no
        // network-error message.
        CSGameConnector.Instance.Disconnect();
        Disconnect();
        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.NONE);
        TSingleton<SGGoogleManager>.Instance.LogOut();
        TSingleton<SGFaceBookManager>.Instance.LogOut();
        TSingleton<SGTwitterManager>.Instance.LogOut();
    }

    public void ProcessDisconnect()
    {
        CSGameConnector.Instance.Disconnect();
        TSingleton<SGGoogleManager>.Instance.Disconnect();
    }

    /// <summary>
    /// With both stored guest values empty, RequestGuestLogin returns without sending;
    /// RequestGuestID obtains a new pair.
    /// </summary>
    public void ResetGuestUserInfo()
    {
        PlayerPrefsInfo.Instance.SetGuestId(string.Empty);
        PlayerPrefsInfo.Instance.SetGuestPw(string.Empty);
    }

    /// <summary>
    /// With both of these values empty, RequestAccountLogin sends nothing.
    /// </summary>
    public void ResetRecentUserInfo()
    {
        PlayerPrefsInfo.Instance.SetRecentAccountId(string.Empty);
        PlayerPrefsInfo.Instance.SetRecentAcountPw(string.Empty);
    }

    public void RequestGuestID()
    {
		// Input stays blocked until ReceiveGuestID runs, and it unblocks input for either result.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        string deviceInfo = CSUtils.Instance.GetSmartPhoneInfo();
        if (string.IsNullOrEmpty(deviceInfo))
        {
            deviceInfo = "0";
        }

        string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
        // A fixed 4096-byte buffer holds both ASCII strings; only outBuf.Length() bytes of it are
        // passed to SendSerialPacket.
        byte[] dataBuffer = new byte[4096];
        DralaTec.COutputBuffer outBuf = new DralaTec.COutputBuffer(dataBuffer);
        outBuf.WriteASCIIString(deviceInfo);
        outBuf.WriteASCIIString(deviceUniqueIdentifier);

        CSLoginConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCOMMANDID_REQ_GUEST_ID, outBuf.Length(), dataBuffer);
		TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
    }

    /// <summary>
    /// A zero result leaves the stored guest credentials untouched and sends nothing; any other
    /// value stores the new pair and logs in with it at once.
    /// </summary>
    public void ReceiveGuestID(long result, string id, string password)
    {
        if(result == 0) // 실패
        {
			
        }
        else // OK
        {
            PlayerPrefsInfo.Instance.SetGuestId(id);
            PlayerPrefsInfo.Instance.SetGuestPw(password);

            // RequestGuestLogin reads the pair back from PlayerPrefsInfo, so the values must be
            // stored first.
            RequestGuestLogin();
        }

		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    public void RequestLogin()
    {
        if (IsLogining == false)
        {
            IsLogining = true;
            ServerType type = GlobalConfig.Instance.GetServerType();

            // This early return leaves IsLogining true, so later login requests are ignored until
            // Disconnect resets it.
            if (CSPlayer.Instance.myID.Length < 1)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.LogError("Connect Fail : SYS_CONNECTFAIL_RELOGIN");
                }

                return;
            }

            string text = "ID: " + CSPlayer.Instance.myID;

            if (CSUtils.IsDebug())
            {
                Debug.Log(" 2 RequestLogin   " + text);
            }

            {
                // The same field order is used by the guest and account logins: id, password,
                // platform as a variant, then ExeVer.
                byte[] dataBuffer = new byte[LanvoTra.VarParser.MAX_PACKETSIZE];
                DralaTec.COutputBuffer outBuf = new DralaTec.COutputBuffer(dataBuffer);
                outBuf.WriteASCIIString(CSPlayer.Instance.myID);
                outBuf.WriteASCIIString(CSPlayer.Instance.myPasswd);
                outBuf.WriteVariant64((int)Application.platform);
                outBuf.WriteVariant64(GlobalConfig.Instance.ExeVer);

                CSLoginConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCOMMANDID_CL_LOGINREQ_VAR3, outBuf.Length(), dataBuffer);
            }
        }
        else
        {
            return;
        }
    }

    public void RequestTokenLogin(TokenPlatform tokenPlatform, string token, string registerID)
    {
        // Each platform records the login type that RequestGameLogin later reads and sends a
        // retention event; GOOGLE_SIGNIN reuses the Google event name, and APPLE is stored as
        // GAMECENTER.
        if(tokenPlatform == TokenPlatform.GOOGLE)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GOOGLE);
            TSingleton<SGIgawManager>.Instance.Retention("login_google");

            // On the One Store build, the stored login type stays GOOGLE while the platform
            // written to the packet becomes ONE_STORE.
            if(GlobalConfig.Instance.StoreType == StoreType.STORETYPE_ONE_STORE)
            {
                tokenPlatform = TokenPlatform.ONE_STORE;
            }
        }
        else if(tokenPlatform == TokenPlatform.FACEBOOK)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.FACEBOOK);
            TSingleton<SGIgawManager>.Instance.Retention("login_facebook");
        }
        else if(tokenPlatform == TokenPlatform.GOOGLE_SIGNIN)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GOOGLE_SIGNIN);
            TSingleton<SGIgawManager>.Instance.Retention("login_google");
        }
        else if(tokenPlatform == TokenPlatform.APPLE)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GAMECENTER);
            TSingleton<SGIgawManager>.Instance.Retention("login_gamecenter");
        }
        else if(tokenPlatform == TokenPlatform.TWITTER)
        {
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.TWITTER);
            TSingleton<SGIgawManager>.Instance.Retention("login_twitter");
        }
            

        // Empty optional values become "0", so every string field in the packet is non-empty.
        if (string.IsNullOrEmpty(registerID))
        {
            registerID = "0";
        }

        string deviceInfo = CSUtils.Instance.GetSmartPhoneInfo();
        if (string.IsNullOrEmpty(deviceInfo))
        {
            deviceInfo = "0";
        }

        // deviceInfo gains a phone suffix: "PermissionDenied" without READ_PHONE_STATE, "Error"
        // when the number is empty or "testtest", and otherwise "_" plus the number. For example,
        // info "A" with number "123" gives "A__123", and a denied permission gives
        // "A_PermissionDenied".
        string PhoneNumber = "PermissionDenied";
        bool isPermission = PermissionsManager.IsPermissionGranted(AN_Permission.READ_PHONE_STATE);
        if (isPermission == true)
        {
            PhoneNumber = TSingleton<SGAndroidManager>.Instance.GetPhoneNumber();
            if(string.IsNullOrEmpty(PhoneNumber) || PhoneNumber == "testtest")
            {
                PhoneNumber = "Error";
            }
            else
            {
                PhoneNumber = "_" + TSingleton<SGAndroidManager>.Instance.GetPhoneNumber();
            }
            
        }
        
        deviceInfo = deviceInfo + "_" + PhoneNumber;

        string adId = TSingleton<SGGoogleManager>.Instance.AdId;
        if (string.IsNullOrEmpty(adId))
        {
            adId = "0";
        }
        long exeVer = GlobalConfig.Instance.ExeVer;
        long storeType = (int)GlobalConfig.Instance.StoreType;

        // The stored guest credentials go with every token login, even when they are empty.
        string guestId = PlayerPrefsInfo.Instance.GetGuestId();
        string guestPw = PlayerPrefsInfo.Instance.GetGuestPw();

        byte[] dataBuffer = new byte[LanvoTra.VarParser.MAX_PACKETSIZE];
        DralaTec.COutputBuffer outBuf = new DralaTec.COutputBuffer(dataBuffer);

        // Field order of the token-login packet: platform, token, registerID, deviceInfo, adId,
        // ExeVer, store type, guest id, guest password.
        outBuf.WriteVariant64((int)tokenPlatform);
        outBuf.WriteASCIIString(token);
        outBuf.WriteASCIIString(registerID);
        outBuf.WriteASCIIString(deviceInfo);
        outBuf.WriteASCIIString(adId);
        outBuf.WriteVariant64(exeVer);
        outBuf.WriteVariant64(storeType);
        outBuf.WriteASCIIString(guestId);
        outBuf.WriteASCIIString(guestPw);


        CSLoginConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCOMMANDID_CL_REQUEST_TOKEN_LOGIN_VAR9, outBuf.Length(), dataBuffer);
		TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();

        if (CSUtils.IsDebug())
        {
            Debug.Log(tokenPlatform.ToString() + "PCOMMANDID_CL_REQUEST_TOKEN_LOGIN_VAR9");
        }
    }

    public void RequestGuestLogin()
    {
        if (IsLogining == false)
        {
            IsLogining = true;
            string id = PlayerPrefsInfo.Instance.GetGuestId();
            string pw = PlayerPrefsInfo.Instance.GetGuestPw();

            // The request stops only when both values are empty, and IsLogining is already true by
            // then; if only one value is missing, the packet is still sent.
            if( string.IsNullOrEmpty(id) && string.IsNullOrEmpty(pw))
            {
                return;
            }

            {
                // The login type becomes GUEST only when a packet actually goes out.
                PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);

                byte[] dataBuffer = new byte[LanvoTra.VarParser.MAX_PACKETSIZE];

                DralaTec.COutputBuffer outBuf = new DralaTec.COutputBuffer(dataBuffer);
                outBuf.WriteASCIIString(id);
                outBuf.WriteASCIIString(pw);
                outBuf.WriteVariant64((int)Application.platform);
                outBuf.WriteVariant64(GlobalConfig.Instance.ExeVer);

                CSLoginConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCOMMANDID_CL_LOGINREQ_VAR3, outBuf.Length(), dataBuffer);
				TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Sends the same packet as RequestLogin, filled with the recent account credentials; unlike
    /// RequestGuestLogin, it leaves the stored login type unchanged.
    /// </summary>
    public void RequestAccountLogin()
    {
        if (IsLogining == false)
        {
            IsLogining = true;
            string id = PlayerPrefsInfo.Instance.GetRecentAccountId();
            string pw = PlayerPrefsInfo.Instance.GetRecentAcountPw();

            if( string.IsNullOrEmpty(id) && string.IsNullOrEmpty(pw))
            {
                return;
            }

            {
                byte[] dataBuffer = new byte[LanvoTra.VarParser.MAX_PACKETSIZE];
                DralaTec.COutputBuffer outBuf = new DralaTec.COutputBuffer(dataBuffer);
                outBuf.WriteASCIIString(id);
                outBuf.WriteASCIIString(pw);
                outBuf.WriteVariant64((int)Application.platform);
                outBuf.WriteVariant64(GlobalConfig.Instance.ExeVer);

                CSLoginConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.PCOMMANDID_CL_LOGINREQ_VAR3, outBuf.Length(), dataBuffer);
				TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
            }
		}
        else
        {
            return;
        }
    }

    /// <summary>
    /// Starts the sign-in matching the login type saved by the last login; GOOGLE_SIGNIN, NONE and
    /// any other type start nothing.
    /// </summary>
    public void RequestGameLogin()
    {
        UserLoginType type = PlayerPrefsInfo.Instance.GetUserLoginType();

        if (type == UserLoginType.GOOGLE)
        {
            TSingleton<SGGoogleManager>.Instance.Connection();
        }
        else if( type == UserLoginType.GOOGLE_SIGNIN)
        {
            
        }
        else if (type == UserLoginType.FACEBOOK)
        {
            TSingleton<SGFaceBookManager>.Instance.Connection();
        }
        else if (type == UserLoginType.GAMECENTER)
        {
            TSingleton<SGAppleManager>.Instance.Connection();
        }
        else if (type == UserLoginType.TWITTER)
        {
            TSingleton<SGTwitterManager>.Instance.LogIn();
        }
        else if (type == UserLoginType.GUEST)
        {
            // The guest path sends its packet directly, and RequestGuestLogin starts the preloader
            // itself as well.
            RequestGuestLogin();
        }

		// Runs for every type, including those that start no login.
		TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
    }

    /// <summary>
    /// Uses the same dispatch as RequestGameLogin but reads GlobalConfig.AccountLinkType, with no
    /// guest branch and no preloader.
    /// </summary>
    public void RequestAccountLink()
    {
        UserLoginType type = GlobalConfig.Instance.AccountLinkType;

        if (type == UserLoginType.GOOGLE)
        {
            TSingleton<SGGoogleManager>.Instance.Connection();
        }
        else if( type == UserLoginType.GOOGLE_SIGNIN)
        {
            
        }
        else if (type == UserLoginType.FACEBOOK)
        {
            TSingleton<SGFaceBookManager>.Instance.Connection();
        }
        else if (type == UserLoginType.GAMECENTER)
        {
            TSingleton<SGAppleManager>.Instance.Connection();
        }
        else if (type == UserLoginType.TWITTER)
        {
            TSingleton<SGTwitterManager>.Instance.LogIn();
        }
    }
}
