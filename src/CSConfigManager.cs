/*
 * Builds the download URLs the client needs (text data, app version file, version XML, asset
 * bundle folder, intro movie) from the current server type, and runs the start-up sequence that
 * resets the other managers. InitApplication sets engine settings, re-initialises the singletons
 * in a fixed order, and copies the server type from GlobalConfig. SettingStrURL then fills the
 * five URL properties by switching on that copied server type. Some live server types also depend
 * on GlobalConfig's store type and executable version. The URL properties can also be set directly
 * from outside, and a later SettingStrURL call overwrites only the cases it handles.
 */
using UnityEngine;
using LanvoTra;
using PlayerData = LanvoTra.PlayerData;

public class CSConfigManager : TSingleton<CSConfigManager>
{
    /// <summary>
    /// Host used for the intro movie and text data URLs. The other URL builders use fixed host
    /// names written into their strings.
    /// </summary>
    const string	IP_SMART_ADDR		=		 	"203.0.113.10";

    /// <summary>
    /// Holds the enum's default value until SetServerType copies the real value from GlobalConfig.
    /// Every URL builder below switches on it.
    /// </summary>
    ServerType _ServerType;

    /// <summary>
    /// Each URL starts as an empty string. A builder writes its field only for the server types it
    /// handles, so any other type leaves whatever value was there before.
    /// </summary>
    string _StrTextDataURL = string.Empty;
    string _StrAppVersionURL = string.Empty;
    string _StrAppSmartVersionURL = string.Empty;
    string _StrAppSmartBundleDataURL = string.Empty;
    string _StrIntroMovieURL = string.Empty;

    public string StrTextDataURL
    {
        get { return _StrTextDataURL; }
        set { _StrTextDataURL = value; }
    }

    public string StrAppVersionURL
    {
        get { return _StrAppVersionURL; }
        set { _StrAppVersionURL = value; }
    }

    public string StrAppSmartVersionURL
    {
        get { return _StrAppSmartVersionURL; }
        set { _StrAppSmartVersionURL = value; }
    }

    public string StrAppSmartBundleDataURL
    {
        get { return _StrAppSmartBundleDataURL; }
        set { _StrAppSmartBundleDataURL = value; }
    }

    public string StrIntroMovieURL
    {
        get { return _StrIntroMovieURL; }
        set { _StrIntroMovieURL = value; }
    }

    /// <summary>
    /// Only the first instance survives. Any later copy found at Awake destroys its own GameObject
    /// and returns before DontDestroyOnLoad, so one manager persists across scene loads.
    /// </summary>
    protected override void Awake()
    {
        if (FindObjectsOfType(typeof(CSConfigManager)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Takes a snapshot. A later change to GlobalConfig's server type is not seen until this runs
    /// again, and the URL builders read only this snapshot.
    /// </summary>
    public void SetServerType()
    {
        _ServerType = GlobalConfig.Instance.GetServerType();
    }

    public ServerType GetServerType()
    {
        return _ServerType;
    }

    /// <summary>
    /// True only for the Windows and macOS editor platforms. Every built player returns false,
    /// including mobile builds.
    /// </summary>
    public static bool IsEditor()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for Android and iPhone players only. In the editor it is false even when the build
    /// target is mobile, because it checks the running platform.
    /// </summary>
    public static bool IsMobilePhone()
    {
        if (IsApplicationPlatform(RuntimePlatform.Android) || IsApplicationPlatform(RuntimePlatform.IPhonePlayer))
        {
            return true;
        }

        return false;
    }

    public static bool IsiPhone()
    {
        return IsApplicationPlatform(RuntimePlatform.IPhonePlayer);
    }

    public static bool IsAndroidPhone()
    {
        return IsApplicationPlatform(RuntimePlatform.Android);
    }

    /// <summary>
    /// Compares the running platform with the given one. The other platform helpers are built on
    /// this check.
    /// </summary>
    public static bool IsApplicationPlatform(RuntimePlatform a_Platform)
    {
        if (Application.platform == a_Platform)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads _ServerType as it is now, so SetServerType, or InitApplication which calls it, must
    /// run first. Otherwise every switch sees the enum's default value. The five builders do not
    /// depend on each other, so their order does not matter.
    /// </summary>
    public void SettingStrURL()
    {
        SetTextDataURL();
        SetAppVersionURL();
        SetAppSmartVersionURL();
        SetAppSmartBundleDataURL();
        SetIntroMovieURL();
    }

    /// <summary>
    /// LOCAL and the two smart server types share one movie URL on IP_SMART_ADDR. SGH2_HUNGRYTEST,
    /// SGH2_HUNGRYLIVE and any unlisted type leave StrIntroMovieURL unchanged.
    /// </summary>
    private void SetIntroMovieURL()
    {
        switch (_ServerType)
        {
            case ServerType.LOCAL:
                StrIntroMovieURL = "http://" + IP_SMART_ADDR + "/Android/SGH/Intro_Movie.mp4";
                break;
            case ServerType.SGH2_SMART:
                StrIntroMovieURL = "http://" + IP_SMART_ADDR + "/Android/SGH/Intro_Movie.mp4";
                break;
            case ServerType.SGH2_HUNGRYSMART:
                StrIntroMovieURL = "http://" + IP_SMART_ADDR + "/Android/SGH/Intro_Movie.mp4";
                break;
            case ServerType.SGH2_HUNGRYTEST:
                break;
            case ServerType.SGH2_HUNGRYLIVE:
                break;
        }
    }

    /// <summary>
    /// Only the two smart server types get a text data URL, each with its own folder. Each URL ends
    /// in a slash. LOCAL and the remaining types leave the old value.
    /// </summary>
    private void SetTextDataURL()
    {
        switch (_ServerType)
        {
            case ServerType.LOCAL:
                break;
            case ServerType.SGH2_SMART:
	                StrTextDataURL			=		 	"http://" + IP_SMART_ADDR + "/TextDataBundle_Kor_Android/";
                break;
            case ServerType.SGH2_HUNGRYSMART:
	                StrTextDataURL			=		 	"http://" + IP_SMART_ADDR + "/TextDataBundle_Test_Android/";
                break;
            case ServerType.SGH2_HUNGRYTEST:
                break;
            case ServerType.SGH2_HUNGRYLIVE:
                break;
        }
    }

    /// <summary>
    /// Every listed server type sets a version-file URL. The two LIVE types choose between two
    /// folders by store type. A store type matching neither branch leaves StrAppVersionURL
    /// unchanged.
    /// </summary>
    private void SetAppVersionURL()
    {
        switch (_ServerType)
        {
            case ServerType.LOCAL:
	                StrAppVersionURL		=		 	"http://www.versioncheck.example/AppVersion.txt";
                break;
            case ServerType.SGH2_SMART:
	                StrAppVersionURL			=		 	"http://cdn.gamepatch.example/Android/SGH2_SMART/AppVersion.txt";
                break;
            case ServerType.SGH2_HUNGRYSMART:
	                StrAppVersionURL		=		 	"http://cdn.gamepatch.example/Android/SGH2_HUNGRYSMART/AppVersion.txt";
	                break;
            case ServerType.SGH2_HUNGRYTEST:
	                StrAppVersionURL		=		 	"http://cdn.gamepatch.example/Android/SGH2_HUNGRYTEST/AppVersionHT1.txt";
	                break;
            case ServerType.SGH2_HUNGRYLIVE:
                // Inside SGH2_HUNGRYLIVE, the second store type uses the folder with the _G
                // suffix. The same split appears for SGH2_REVOLLIVE below.
                if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE_MARKET)
                {
                    StrAppVersionURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYLIVE/AppVersion.txt";
                }
                else if (GlobalConfig.Instance.StoreType == StoreType.ONE_STORE)
                {
                    StrAppVersionURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYLIVE_G/AppVersion.txt";
                }
                break;
            case ServerType.SGH2_REVOLTEST:
                StrAppVersionURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLTEST/AppVersion.txt";
                break;

            case ServerType.SGH2_REVOLLIVE:
                if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE_MARKET)
                {
                    StrAppVersionURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLLIVE/AppVersion.txt";
                }
                else if (GlobalConfig.Instance.StoreType == StoreType.ONE_STORE)
                {
                    StrAppVersionURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLLIVE_G/AppVersion.txt";
                }
                break;
        }
    }

    /// <summary>
    /// Test and smart server types use a fixed XML path. The two LIVE types add
    /// GlobalConfig.Instance.ExeVer as a folder, so an ExeVer of 105 gives
    /// ".../SGH2_HUNGRYLIVE/105/VersionNum.xml". LOCAL leaves the field unchanged.
    /// </summary>
    private void SetAppSmartVersionURL()
    {
        switch (_ServerType)
        {
            case ServerType.LOCAL:
                break;
            case ServerType.SGH2_SMART:
	                StrAppSmartVersionURL = "http://cdn.gamepatch.example/Android/SGH2_SMART/VersionNum.xml";
	                break;
            case ServerType.SGH2_HUNGRYSMART:
	                StrAppSmartVersionURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYSMART/VersionNum.xml";
	                break;
            case ServerType.SGH2_HUNGRYTEST:
	                StrAppSmartVersionURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYTEST/VersionNum.xml";	 
	                break;
            case ServerType.SGH2_HUNGRYLIVE:
                if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE_MARKET)
                {
                    StrAppSmartVersionURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYLIVE/" + GlobalConfig.Instance.ExeVer + "/VersionNum.xml";
                }
                else if (GlobalConfig.Instance.StoreType == StoreType.ONE_STORE)
                {
                    StrAppSmartVersionURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYLIVE_G/" + GlobalConfig.Instance.ExeVer + "/VersionNum.xml";
                }
                break;
            case ServerType.SGH2_REVOLTEST:
                StrAppSmartVersionURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLTEST/VersionNum.xml";
                break;
            case ServerType.SGH2_REVOLLIVE:
                if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE_MARKET)
                {
                    StrAppSmartVersionURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLLIVE/" + GlobalConfig.Instance.ExeVer + "/VersionNum.xml";
                }
                else if (GlobalConfig.Instance.StoreType == StoreType.ONE_STORE)
                {
                    StrAppSmartVersionURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLLIVE_G/" + GlobalConfig.Instance.ExeVer + "/VersionNum.xml";
                }
                break;
        }
    }

    /// <summary>
    /// Follows the same server type and store type split as SetAppSmartVersionURL, including the
    /// ExeVer folder on the LIVE types. Every URL set here ends with "/Bundle/". LOCAL leaves the
    /// old value.
    /// </summary>
    private void SetAppSmartBundleDataURL()
    {
        switch (_ServerType)
        {
            case ServerType.LOCAL:
                break;
            case ServerType.SGH2_SMART:
                StrAppSmartBundleDataURL = "http://cdn.gamepatch.example/Android/SGH2_SMART/Bundle/";
                break;
            case ServerType.SGH2_HUNGRYSMART:
                StrAppSmartBundleDataURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYSMART/Bundle/";
                break;
            case ServerType.SGH2_HUNGRYTEST:
                StrAppSmartBundleDataURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYTEST/Bundle/";
                break;
            case ServerType.SGH2_HUNGRYLIVE:
                if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE_MARKET)
                {
                    StrAppSmartBundleDataURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYLIVE/" + GlobalConfig.Instance.ExeVer + "/Bundle/";
                }
                else if (GlobalConfig.Instance.StoreType == StoreType.ONE_STORE)
                {
                    StrAppSmartBundleDataURL = "http://cdn.gamepatch.example/Android/SGH2_HUNGRYLIVE_G/" + GlobalConfig.Instance.ExeVer + "/Bundle/";
                }
                break;
            case ServerType.SGH2_REVOLTEST:
                StrAppSmartBundleDataURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLTEST/Bundle/";
                break;
            case ServerType.SGH2_REVOLLIVE:
                if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE_MARKET)
                {
                    StrAppSmartBundleDataURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLLIVE/" + GlobalConfig.Instance.ExeVer + "/Bundle/";
                }
                else if (GlobalConfig.Instance.StoreType == StoreType.ONE_STORE)
                {
                    StrAppSmartBundleDataURL = "http://hcdn.gamestudio.example/3HIME/Android/SGH2_REVOLLIVE_G/" + GlobalConfig.Instance.ExeVer + "/Bundle/";
                }
                break;
        }
    }

    /// <summary>
    /// Engine settings are applied before the managers are reset, and the debug log is written only
    /// when CSUtils.IsDebug is true. This method does not build the URLs; SettingStrURL has to be
    /// called separately after it.
    /// </summary>
    public void InitApplication()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("-<dev>- : Unity Log : ############ Initialize - Application ############");
        }

        OnInitAppConfig();
        OnInitAppClass();
    }

    void OnInitAppConfig()
    {
        // Caps rendering at 30 frames per second.
        Application.targetFrameRate = 30;
        // -1 is Unity's SleepTimeout.NeverSleep, so the screen does not dim or lock while the game
        // runs.
        Screen.sleepTimeout = -1;
        // Keeps the player running when the application loses focus, where the platform allows it.
        Application.runInBackground = true;

        // Clears any pause or slow motion left from an earlier session by restoring normal time
        // speed.
        Time.timeScale = 1.0f;
    }
    /// <summary>
    /// Resets the managers in a fixed sequence. GlobalConfig loads its resources and initialises
    /// first, and the others follow. It can be run again to return the client to a title-scene
    /// state.
    /// </summary>
    void OnInitAppClass()
    {
            // Set before anything else so the rest of the sequence runs with the updater already
            // marked as being on the title scene.
            CSGameUpdator.Instance.IsTitleScene = true;

            // Singleton resources are loaded before Init, and both run before any other manager in
            // this sequence.
            GlobalConfig.Instance.LoadSingleTonResources();
            GlobalConfig.Instance.Init();
            FontManager.Instance.Init();
            CSPlayer.Instance.Init();
            CSSoundManager.Instance.OnInitialize();
            CSSoundController.Instance.Init();
            CSCameraManager.Instance.OnInitialize();
            SMGUIManager.GUIManager.Instance.Init();
            PlayerData.GlobalInfo.Instance.Init();
            PlayerData.DungeonManager.Instance.Init();
            PlayerData.GuildManager.Instance.OnReset();
            MsgSystem2.Instance.OnReset();
            QuestDialogManager.Instance.OnReset();
            CSRaidInfo.Instance.ClearRaidInfo();
            CSUsersInfo.Instance.Init();
            CSBattleObjectMgr.Instance.Reset();
            CSBattleObjectMgr.Instance.InitBattleData();
            CSBattleUIUpdator.Instance.EndBattle();
            CSRankManager.Instance.OnReset();
            CSMailManager.Instance.Reset();
            CSBattleController.Instance.OnReset();
            CSBanString.Instance.Init();
            // Reads the server type from GlobalConfig, which was loaded and initialised at the top
            // of this sequence. After this, SettingStrURL can build URLs for that server type.
            SetServerType();
            // Clears the login-in-progress flag so a fresh login can start after the reset.
            CSLoginConnector.Instance.IsLogining = false;
            CSAlarmManager.Instance.OnRemoveAlarms();
            CSUIManagerUtils.Instance.Init();
            CSChatManager.Instance.Release();
            UIPrefabManager.Instance.UIDeleteAll();
    }
}
