/*
 * Holds process-wide client settings in a lazily created singleton. InitConfig reads a bundled
 * JSON configuration asset into the server type, store type, several flags and the executable
 * version. Init then adjusts the server type for phones and web players, and InitServerType picks
 * the login server, the asset bundle base URL and whether assets come from bundles. The bundle URL
 * embeds ExeVer, so InitConfig has to run before Init or the folder suffix becomes "_-1". Static
 * platform checks over Application.platform are shared by the class and its callers, and the other
 * members hold login, server-switching, auto-test and download-URL state, plus a one-time loader
 * for persistent singleton prefabs.
 */
using LanvoTra;

using Debug = UnityEngine.Debug;
using UnityEngine;
using System.Text;
using LitJson;

/// <summary>
/// Describes how to reach the login server: either a host in m_ip or a full address in m_url, with
/// m_useURL telling which of the two is current.
/// </summary>
public class LoginServerInfo
{
    /// <summary>
    /// Default port; InitServerType overwrites it for each server type its switch handles.
    /// </summary>
    public int m_port = 26002;
    public string m_url;
    public string m_ip;
    public bool m_useURL;

    public LoginServerInfo()
    { }

    /// <summary>
    /// Switches to host mode; m_url is left as it was, so readers must check m_useURL rather than
    /// test the URL for null.
    /// </summary>
    public void SetIP(string ip)
    {
        m_ip = ip;
        m_useURL = false;
    }

    /// <summary>
    /// Switches to URL mode without clearing m_ip.
    /// </summary>
    public void SetURL(string url)
    {
        m_url = url;
        m_useURL = true;
    }
}

/// <summary>
/// Single shared configuration object; callers go through Instance so the values set by InitConfig
/// and Init are seen everywhere.
/// </summary>
public class GlobalConfig
{
    static GlobalConfig instance = null;
    bool _ispkserver = false;
	bool _isMobage = true;

    public LoginServerInfo m_loginServerInfo = new LoginServerInfo();
	static LanvoTra.LanguageArea _mylanguageArea;

    bool _isExternalServer;
    ServerType m_serverType;
    StoreType _storeType = StoreType.GOOGLE;

    public bool _chinaTaobao = false;
    public bool IsAlreadyBundleLoaded = false;

    public bool Is1000x625 = false;
    bool _isTestSmartUI = false;
    bool _isDaltaniaStageServer = false;

    string _cha_myClientIP = null;
    string _cha_billTicket = null;

    string m_CurGameServerName = string.Empty;

    string _url;
    bool _isFromAssetBundle;
    bool _skipLoginWindow;
    public bool IsAutoLoginTest = false;

    bool _IsAccountLinking = false;
    UserLoginType _AccountLinkType = 0;

    int _quickLoginServerID = 0;

    bool _reqChangeServerState = false;
    long _originGameServerID;
    long _curGameServerID;
    bool _isSeverListOpen = false;

    int _testCount = 0;

    string _appVersionurl;
    string _appSmartVersionURL;
    string _appSmartBundleURL;
    string _debugString = null;

    #region Const
    public static readonly string _ConstBundleDepth_One = "xD1";
    public static readonly string _ConstBundleDepth_Two = "xD2";
    public static readonly string _ConstBundleDepth_Compulsory = "xC1";
    #endregion

    #region AUTO TEST

    readonly int Init_testCount = 970;
    string _testID = "t";
    readonly int autoCrateCount = 500;
    public readonly int guildCreatePer = 10;

    #endregion

    #region Error Code

    public readonly int ErrorCodeAppVersionCantdownload = 30001;
    #endregion

    #region BuildTarget
    public const int BT_IPHONE = 1;
    public const int BT_Android = 2;
    public const int BT_WEB = 3;
    public const int BT_Window = 4;
    public const int BT_Flash = 5;
    #endregion

    #region Singleton

    /// <summary>
    /// Creates the object on first access and returns the same one afterwards; construction only
    /// runs field initializers, so nothing is read from the configuration asset until InitConfig is
    /// called.
    /// </summary>
    public static GlobalConfig Instance
    {
        get
        {
            if (instance == null)
                instance = new GlobalConfig();

            return instance;
        }
    }

    public bool IsPKServer
    {
        get
        {
            return _ispkserver;
        }
        set
        {
            _ispkserver = value;
        }
    }


    public bool IsMobage
    {
        get
        {
            return _isMobage;
        }
        set
        {
            _isMobage = value;
        }
    }
    	

	/// <summary>
	/// The backing field is static, unlike its neighbours, so the value belongs to the type rather
	/// than to an instance.
	/// </summary>
	public LanvoTra.LanguageArea MyLanguageArea{
		get{
			return _mylanguageArea;
		}
		set{
			_mylanguageArea = value;
			
            // Every assignment is also written through to PlayerPrefsInfo, including the one
            // InitConfig makes when it restores the saved language.
            PlayerPrefsInfo.Instance.SetLanguage(value);
		}
	}


    public LanvoTra.StoreType StoreType
    {
        get
        {
            return _storeType;
        }
    }

    
    #endregion

    public bool IsExternalServer
    {
        get { return _isExternalServer; }
        set { _isExternalServer = value; }
    }

    public bool IsUseAdbrix
    {
        get;
        set;
    }

    public bool IsRevolServerOnly
    {
        get;
        set;
    }

    /// <summary>
    /// Loads Resources/Configuration/SGConfiguration as JSON and copies each setting into its
    /// field. If the asset is missing, nothing changes and every field keeps its initializer value,
    /// e.g. ExeVer stays -1 and the store type stays GOOGLE.
    /// </summary>
    public void InitConfig()
    {
        TextAsset excelAsset = Resources.Load("Configuration/SGConfiguration", typeof(TextAsset)) as TextAsset;
        if (excelAsset != null)
        {
            // UTF8.GetString keeps a leading byte-order mark as a U+FEFF character, which would
            // otherwise reach the JSON parser as part of the text, so it is stripped before
            // parsing.
            string BOM = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble()); ;
            string content = Encoding.UTF8.GetString(excelAsset.bytes);

            if (content.Contains(BOM))
            {
                content = content.Remove(0, BOM.Length);
            }

            JsonData data = JsonMapper.ToObject(content);

            // Each key is the enum member's name. The explicit casts expect the JSON value to
            // already hold the matching type: an int for numeric and enum settings, a bool for
            // flags.
            _exeVer = (int)data[Configuration.EXEVER.ToString()];
            m_serverType = (ServerType)(int)data[Configuration.SERVERTYPE.ToString()];
            _isTestSmartUI = (bool)data[Configuration.TESTSMARTUI.ToString()];
            _chinaTaobao  = (bool)data[Configuration.TAOBAO.ToString()];
            Is1000x625  = (bool)data[Configuration.RESOLUTION.ToString()];
            _storeType = (StoreType)(int)data[Configuration.STORETYPE.ToString()];
            _isMobage = (bool)data[Configuration.MOBAGE.ToString()];
            IsExternalServer  = (bool)data[Configuration.EXTERNAL.ToString()];
            _isDaltaniaStageServer = (bool)data[Configuration.STAGE.ToString()];
            IsUseAdbrix = (bool)data[Configuration.ADBRIX.ToString()];
            IsRevolServerOnly = (bool)data[Configuration.REVOLUTION.ToString()];

            // The RESOLUTION flag only switches the wanted resolution from its 1920x1080 default
            // to 1000x625; when the flag is false the defaults stay.
            if (Is1000x625)
            {
                GetWantingXResolution = 1000;
                GetWantingYResolution = 625;
            }

			// Reads the saved language back and assigns it through the property, which writes it
			// to PlayerPrefsInfo again.
			MyLanguageArea = PlayerPrefsInfo.Instance.GetLanguage();
        }
    }

    /// <summary>
    /// Stays -1 until InitConfig reads EXEVER; it becomes the suffix of the asset bundle folder
    /// name.
    /// </summary>
    int _exeVer = -1;

    public int ExeVer
    {
        get { return _exeVer; }
    }

    /// <summary>
    /// Returns 20000 plus the base version 142, giving 20142 for every server type.
    /// </summary>
    public static int GetDefaultBundleVersion()
    {
        int version = 142; 

        ServerType stype = GlobalConfig.Instance.GetServerType();
        if(stype == ServerType.SGH2_SMART)
        {
            return (20000 + version);
        }

        return (20000 + version);
    }

    public bool IsTestSmartUI
    {
        get
        {
            return _isTestSmartUI;
        }
        set
        {
            _isTestSmartUI = value;
        }
    }

    public bool IsDaltaniaStageServer 
    {
        get
        {
            return _isDaltaniaStageServer;
        }
        set
        {
            _isDaltaniaStageServer = value;
        }
    }

    public ServerType GetServerType()
    {
        return m_serverType;
    }

    /// <summary>
    /// True for LOCAL and the four SGH2 smart and hungry server types; every other server type,
    /// including the revolution ones, counts as non-Korean.
    /// </summary>
    public bool IsKoreaServer()
    {
        ServerType stype = GetServerType();
        bool bIsKor = (stype == ServerType.LOCAL ||
            stype == ServerType.SGH2_SMART ||
            stype == ServerType.SGH2_HUNGRYSMART ||
            stype == ServerType.SGH2_HUNGRYTEST ||
            stype == ServerType.SGH2_HUNGRYLIVE);

        return bIsKor;
    }

    public LoginServerInfo GetLoginServerInfo()
    {
        return m_loginServerInfo;
    }

    public string Cha_MyClientIP
    {
        get { return _cha_myClientIP; }
        set { _cha_myClientIP = value; }
    }

    public string Cha_BillTicket
    {
        get { return _cha_billTicket; }
        set { _cha_billTicket = value; }
    }

    public bool IsSkipLoginWindow
    {
        get { return _skipLoginWindow; }
        set { _skipLoginWindow = value; }
    }

    /// <summary>
    /// Builds the current auto-test account name from the prefix and the counter, e.g. "t970" right
    /// after StartAutoLogin.
    /// </summary>
    public string GetCurTestID()
    {
        return _testID + _testCount;
    }


    public bool IsAccountLinking
    {
        get { return _IsAccountLinking; }
        set { _IsAccountLinking = value; }
    }

    public UserLoginType AccountLinkType
    {
        get { return _AccountLinkType; }
        set { _AccountLinkType = value; }
    }

    public int QuickLoginServerID
    {
        get { return _quickLoginServerID;}
        set { _quickLoginServerID = value; }
    }

    public bool ReqChangeServerState
    {
        get { return _reqChangeServerState; }
        set { _reqChangeServerState = value; }
    }

    public long OriginGameServerID
    {
        get { return _originGameServerID; }
        set { _originGameServerID = value; }
    }

    public long CurGameServerID
    {
        get { return _curGameServerID; }
        set { _curGameServerID = value; }
    }  

    public string CurGameServerName
    {
        get { return m_CurGameServerName; }
        set { m_CurGameServerName = value; }
    }

    public bool IsServerListOpen
    {
        get
        {
            return _isSeverListOpen;
        }
        set
        {
            _isSeverListOpen = value;
        }
    }
    /// <summary>
    /// Starts the automated login run at counter 970 on quick-login server 16001 and schedules the
    /// first attempt.
    /// </summary>
    public void StartAutoLogin()
    {
        _testCount = Init_testCount;
        QuickLoginServerID = 16001;
        OnAutoLogined();
    }

    /// <summary>
    /// Schedules one login attempt 0.2 seconds later. It does not reschedule itself, so each
    /// further account needs another call.
    /// </summary>
    public void OnAutoLogined()
    {
        // The counter is read when the callback runs, not when it is scheduled. The run stops once
        // the counter exceeds 1470 (970 + 500), so accounts t970 through t1470 are tried.
        LeanTween.delayedCall(0.2f, () =>
        {
            //0~500 일때만 동작
            if (_testCount > Init_testCount + autoCrateCount)
            {
                Debug.LogError("End AutoLogin");
                return;
            }

            // The counter only advances after ConnectLogin succeeds, so a failed connection
            // retries the same account on the next call.
            if (CSLoginConnector.Instance.ConnectLogin())
            {
                CSPlayer.Instance.myID = _testID + _testCount;
                CSPlayer.Instance.myPasswd = "1";

                CSLoginConnector.Instance.RequestLogin();
                CSLoginConnector.Instance.IsAlreadyLoginConnecting = false;
                _testCount++;
            }
        });
    }

    public float GetForceScale()
    {
		return 1f;
    }
    /// <summary>
    /// Maps the exact scale factors 1.2, 1.5 and 2 to horizontal ranges 32, 80 and 160, and
    /// anything else to 0; since GetForceScale returns 1, the result here is 0.
    /// </summary>
    public int GetCameraXRange()
    {
        float fFactor = GetForceScale();
        if (fFactor == 1.2f)
        {
            return 32;
        }
        else if (fFactor == 1.5f)
        {
            return 80;
        }
        else if (fFactor == 2f)
        {
            return 160;
        }
        return 0;
    }
    /// <summary>
    /// Same mapping as GetCameraXRange with vertical ranges 23, 56 and 106, and 0 for any other
    /// factor, including the current 1.
    /// </summary>
    public int GetCameraYRange()
    {
        float fFactor = GetForceScale();
        if (fFactor == 1.2f)
        {
            return 23;
        }
        else if (fFactor == 1.5f)
        {
            return 56;
        }
        else if (fFactor == 2f)
        {
            return 106;
        }
        return 0;
    }

    public string url
    {
        get { return _url; }
        set { _url = value; }
    }

    public string AppVersionurl
    {
        get
        {
            return _appVersionurl;
        }
        set
        {
            _appVersionurl = value;
        }
    }

    public string AppSmartVersionURL
    {
        get
        {
            return _appSmartVersionURL;
        }
        set
        {
            _appSmartVersionURL = value;
        }
    }

    public string AppSmartBundleURL
    {
        get
        {
            return _appSmartBundleURL;
        }
        set
        {
            _appSmartBundleURL = value;
        }
    }

    public string TextDataUrl
    {
        get;
        set;
    }

    public bool IsFromAssetBundle
    {
        get { return _isFromAssetBundle; }
        set { _isFromAssetBundle = value; }
    }

    public string DebugString
    {
        get { return _debugString; }
        set { _debugString = value; }
    }

    /// <summary>
    /// Target resolution; InitConfig replaces it with 1000x625 when the RESOLUTION flag is set.
    /// </summary>
    public int GetWantingXResolution = 1920; 
    public int GetWantingYResolution = 1080; 

    
    /// <summary>
    /// Starts from BT_WEB, so platforms not matched below, such as the macOS player and the
    /// editors, get the web bundle folder.
    /// </summary>
    public string GetAssetBundlesPathName()
    {
        int buildTarget = BT_WEB;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            buildTarget = BT_IPHONE;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            buildTarget = BT_Android;
        }
        else if (IsWebPlayer())
        {
            buildTarget = BT_WEB;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            buildTarget = BT_Window;
        }

        return GetAssetBundlesPathNameOnBuild(buildTarget);
    }

    /// <summary>
    /// Builds the folder name from a platform prefix followed by "_" and ExeVer, e.g. Android with
    /// ExeVer 7 gives "Android_AssetBundles_7". The Windows player shares the web folder, and only
    /// unlisted targets such as BT_Flash reach the plain "AssetBundles" name.
    /// </summary>
    public string GetAssetBundlesPathNameOnBuild(int buildTarget)
    {
		string strExeVer = "_" + ExeVer.ToString();
        if (buildTarget == BT_IPHONE)
        {
			return "IPhone_AssetBundles" + strExeVer;
		}
        else if (buildTarget == BT_Android)
        {
			return "Android_AssetBundles" + strExeVer;
        }
        else if (buildTarget == BT_WEB)
        {
			return "Web_AssetBundles" + strExeVer;
        }
        else if (buildTarget == BT_Window)
        {
			return "Web_AssetBundles" + strExeVer;
        }
        else
        {
			return "AssetBundles" + strExeVer;
        }
    }

    /// <summary>
    /// Sets the login endpoint, bundle base URL and asset source for the current server type; types
    /// not in the switch keep their earlier login info and url.
    /// </summary>
    public void InitServerType()
    {            
        if (CSUtils.IsDebug())
            Debug.Log("GlobalInfo Init " );

        ServerType serverType = GetServerType();

        switch (serverType)
        {
            // LOCAL picks the login host from IsExternalServer, uses no download URL and loads
            // bundles only in the Windows standalone player.
            case ServerType.LOCAL:
                IsSkipLoginWindow = false;
                if (IsExternalServer)
                {
                    m_loginServerInfo.SetIP("www.gamestudio.example");
                    m_loginServerInfo.m_port = 26003;
                }
                else
                {
                    m_loginServerInfo.SetIP("192.168.0.37");
                    m_loginServerInfo.m_port = 26002;
                }
                url = string.Empty;
                IsFromAssetBundle = false;

                if (Application.platform == RuntimePlatform.WindowsPlayer)
                    IsFromAssetBundle = true;

                break;
            // The remote types share one download host whose path ends in the platform bundle
            // folder and a slash, and they enable bundles on every platform except the Windows
            // player.
            case ServerType.SGH2_SMART:
                IsSkipLoginWindow = false;
                m_loginServerInfo.SetIP("192.168.0.16");
                m_loginServerInfo.m_port = 26002;
                url = "http://203.0.113.10/" + GetAssetBundlesPathName() + "/";
                IsFromAssetBundle = false;

                if (Application.platform != RuntimePlatform.WindowsPlayer)
                    IsFromAssetBundle = true;

                break;
            case ServerType.SGH2_REVOLTEST:
                IsSkipLoginWindow = false;
                m_loginServerInfo.SetIP("game-test.gametitle.example");
                m_loginServerInfo.m_port = 26010;
                url = "http://203.0.113.10/" + GetAssetBundlesPathName() + "/";
                IsFromAssetBundle = false;

                if (Application.platform != RuntimePlatform.WindowsPlayer)
                    IsFromAssetBundle = true;

                break;
            case ServerType.SGH2_REVOLLIVE:
                IsSkipLoginWindow = false;
                m_loginServerInfo.SetIP("game01.gamestudio.example");
                m_loginServerInfo.m_port = 26000;
                url = "http://203.0.113.10/" + GetAssetBundlesPathName() + "/";
                IsFromAssetBundle = false;

                if (Application.platform != RuntimePlatform.WindowsPlayer)
                    IsFromAssetBundle = true;

                break;
        }

        // For every non-LOCAL type this block replaces the per-case choice: editors load loose
        // resources, while phones, standalone players and web players use bundles.
        if (serverType != ServerType.LOCAL)
        {
            if (IsEditor())
            {
                IsFromAssetBundle = false;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                IsFromAssetBundle = true;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                IsFromAssetBundle = true;
            }
            else if (IsMiniClient())
            {
                IsFromAssetBundle = true;
            }
            else if (IsWebPlayer())
            {
                IsFromAssetBundle = true;
            }
            else
            {
                IsFromAssetBundle = false;
            }
        }
    }

    /// <summary>
    /// Call after InitConfig. Phones and web players cannot use LOCAL, so it is promoted to
    /// SGH2_SMART before the endpoints are chosen, and phones never skip the login window.
    /// </summary>
    public void Init()
    {
        if(IsSmartPhone() || IsWebPlayer())
        {
            if(m_serverType == ServerType.LOCAL)
            {
                m_serverType = ServerType.SGH2_SMART;
            }
        }

        InitServerType();

        if (IsSmartPhone())
            IsSkipLoginWindow = false;
    }

    public static bool IsUsingUnicodeFont()
    {
        return false;
    }

    public static bool IsSmartPhone()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android)
            return true;
        return false;
    }

       /// <summary>
       /// Also true on desktop when the TESTSMARTUI setting is on, so a desktop build with that
       /// setting reports itself as mobile.
       /// </summary>
       public bool IsMobile()
    {
        if (IsSmartPhone() || IsTestSmartUI)
            return true;

        return false;
    }

    public static bool IsIPhone()
    {
        //iOS
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return true;
        return false;
    }

    public static bool IsEditor()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor)
            return true;
        return false;
    }

    /// <summary>
    /// Broader than IsMiniClient: this counts standalone players, the Windows and macOS editors,
    /// and web players.
    /// </summary>
    public static bool IsDeskTop()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
            return true;

        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor)
            return true;

        if (GlobalConfig.IsWebPlayer())
            return true;

        return false;
    }

    public static bool IsWebPlayer()
    {
        if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
            Application.platform == RuntimePlatform.OSXWebPlayer)
            return true;
        return false;
    }

    public static bool IsOSXWebPlayer()
    {
        if (Application.platform == RuntimePlatform.OSXWebPlayer)
            return true;
        return false;
    }

    public static bool IsMiniClient()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
            return true;
        return false;
    }

    /// <summary>
    /// Returns the counter and then advances it, so ids start at 1 and rise by one per call on the
    /// shared instance.
    /// </summary>
    public long NewGUID()
    {
        return _smGuid++;
    }

    long _smGuid = 1;

    public static int GetFontSize(GUIStyle style)
    {
        if (IsUsingUnicodeFont())
            return style.fontSize;

        return (int)(style.fontSize);
    }

    public static void SetFontSize(GUIStyle style, int fontSize)
    {
        if (IsUsingUnicodeFont())
            style.fontSize = fontSize;
        else
            style.fontSize = (int)(fontSize);
    }

    public static void SetFontStyle(GUIStyle style, FontStyle fontStyle)
    {
        style.fontStyle = fontStyle;
    }

    /// <summary>
    /// Number of simultaneous downloads: 7 in a web player, 8 everywhere else.
    /// </summary>
    public int GetDownLoadCountOnSimul()
    {
        if (IsWebPlayer())
            return 7;
        else if (IsSmartPhone())
            return 8;    
        else
            return 8;
    }

    bool IsProgramStart = false;
    /// <summary>
    /// Runs once per process: after the first call the flag blocks any repeat, even if some prefabs
    /// failed to load.
    /// </summary>
    public void LoadSingleTonResources()
    {
        if (IsProgramStart)
            return;
        SubLoadSignleTonResource("UI/Font/FontManager");
        SubLoadSignleTonResource("Singletons/GOResourceMgr");
        SubLoadSignleTonResource("Singletons/SoundController");
        SubLoadSignleTonResource("Singletons/CSBattleObjectMgr");
        SubLoadSignleTonResource("Singletons/BGViewController");
        IsProgramStart = true;
    }
    /// <summary>
    /// Instantiates the prefab at the given path and keeps it across scene loads; returns false,
    /// with nothing created, when Resources has no GameObject there.
    /// </summary>
    bool SubLoadSignleTonResource(string path)
    {
        GameObject templete = Resources.Load(path, typeof(GameObject)) as GameObject;
        if (templete != null)
        {
            if (CSUtils.IsDebug())
                Debug.Log(path + "  Load  " );

            GameObject obj = (GameObject)GameObject.Instantiate(templete);
            // Unity names the copy with a "(Clone)" suffix; that name is passed to StringManager
            // with the parenthesis delimiters before the object is kept.
            obj.name = StringManager.Instance.GetDeleteString('(', ')', obj.name);
            GameObject.DontDestroyOnLoad(obj);

            return true;
        }
        return false;
    }
}
