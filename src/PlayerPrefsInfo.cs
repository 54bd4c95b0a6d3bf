/*
 * Wraps Unity's PlayerPrefs store with typed getters and setters for login credentials, terms
 * agreement, sound, battle options, notification toggles, purchase records, per-account UI flags
 * and language. All state lives in PlayerPrefs under fixed string keys, and the class holds no
 * data of its own apart from the singleton reference, so every instance reads and writes the same
 * values. Booleans are stored as the strings "True" or "False", volumes as floats and enums as
 * ints. Many getters write a default the first time they find a key missing, so later reads see
 * that stored value. Keys that append CSPlayer.Instance.GetMyAID() keep a separate value for each
 * account. Only some methods call PlayerPrefs.Save; the other writes stay pending until a Save
 * runs or Unity saves on quit.
 */
using UnityEngine;

public class PlayerPrefsInfo
{
    /// <summary>
    /// Stays null until Instance is first read.
    /// </summary>
    private static PlayerPrefsInfo _instance = null;
    public PlayerPrefsInfo() { }


    /// <summary>
    /// Creates the shared instance on first access and returns that same object on every later
    /// access.
    /// </summary>
    public static PlayerPrefsInfo Instance
    {
        get
        {
            // 인스턴스 싱글톤 구조의 상태가 아니라면
            if (_instance == null)
            {
                // 인스턴스를 만들어 준다.
                _instance = new PlayerPrefsInfo();
            }
            // 인스턴스 리턴
            return _instance;
        }
    }

    public void SetTermsState(bool state)
    {
        // Appending "" to a bool produces "True" or "False", the same text bool.ToString gives,
        // which is what the getters compare against.
        PlayerPrefs.SetString("GAME_TERMS_AGREEMENT", state + "");
    }

    public bool GetTermsState()
    {
        // A missing key is written as false, so the agreement state exists from the first read
        // onward.
        if(false == PlayerPrefs.HasKey("GAME_TERMS_AGREEMENT"))
        {
            SetTermsState(false);

            return false;
        }

        // Only the exact text "False" reads as false; any other stored text, such as "false" or
        // "1", reads as true.
        return PlayerPrefs.GetString("GAME_TERMS_AGREEMENT", "False") == "False" ? false : true;
    }

    public void SetGuestPw(string strPw)
    {
        PlayerPrefs.SetString("SG_GUESTPASS", strPw);
    }

    public void SetGuestId(string strID)
    {
        PlayerPrefs.SetString("SG_GUESTID", strID);
    }   
    
    public string GetGuestPw()
    {
        return PlayerPrefs.GetString("SG_GUESTPASS", string.Empty);
    }

    public string GetGuestId()
    {
        return PlayerPrefs.GetString("SG_GUESTID", string.Empty);
    }

    public void SetRecentAcountPw(string strPw)
    {
        PlayerPrefs.SetString("SG_RECENTACCOUNT_PASS", strPw);
    }

    public void SetRecentAccountId(string strID)
    {
        PlayerPrefs.SetString("SG_RECENTACCOUNT_ID", strID);
    }

    public string GetRecentAcountPw()
    {
        return PlayerPrefs.GetString("SG_RECENTACCOUNT_PASS", string.Empty);
    }

    public string GetRecentAccountId()
    {
        return PlayerPrefs.GetString("SG_RECENTACCOUNT_ID", string.Empty);
    }

    public void SetPassword(string strPw)
    {
        PlayerPrefs.SetString("SG_Pw", strPw);
    }

    public void SetIdentification(string strID)
    {
        PlayerPrefs.SetString("SG_ID", strID);
    }

    public string GetPassword()
    {
        // With no default argument, a missing key returns an empty string.
        return PlayerPrefs.GetString("SG_Pw");
    }

    public string GetIdentification()
    {
        return PlayerPrefs.GetString("SG_ID");
    }

    public int GetDownloadedBundleVersion()
    {
        // Returns 0 if no version has been stored.
        return PlayerPrefs.GetInt("BundleDownloadVersion");
    }

    public void SetDownloadedBundleVersion(int ver)
    {
        PlayerPrefs.SetInt("BundleDownloadVersion", ver);
    }

    /// <summary>
    /// Clears every PlayerPrefs key but carries over the bundle version, ID and password. The three
    /// are read before DeleteAll because it erases them, then written back and saved at once. Guest
    /// and recent-account credentials, sound settings, terms state and every other key are lost.
    /// </summary>
    public void DeleteAllTstorePurchases()
    {
        int _ver = this.GetDownloadedBundleVersion();
        string _strID = this.GetIdentification();
        string _strPW = this.GetPassword();

        PlayerPrefs.DeleteAll();

        SetDownloadedBundleVersion(_ver);
        SetIdentification(_strID);
        SetPassword(_strPW);
        PlayerPrefs.Save();
    }

    public void SetChangedFlag()
    {
        // Only the presence of the key matters to IsChanged; the stored 1 is never read here.
        int nValue = 1;

        PlayerPrefs.SetInt("SG_ConfigSave", nValue);
    }

    public bool IsChanged()
    {
        // Becomes true once SetChangedFlag has run and stays true until DeleteAll removes the key.
        bool bResult = PlayerPrefs.HasKey("SG_ConfigSave");

        return bResult;
    }

    public void SetSoundMuteAll(bool a_Mute)
    {
        PlayerPrefs.SetString("GAME_SOUND_MUTE_ALL", a_Mute.ToString());
    }

    public void SetSoundMuteBGM(bool a_Mute)
    {
        PlayerPrefs.SetString("GAME_SOUND_MUTE_BGM", a_Mute.ToString());
    }

    public void SetSoundMuteUI(bool a_Mute)
    {
        PlayerPrefs.SetString("GAME_SOUND_MUTE_UI", a_Mute.ToString());
    }

    public void SetSoundMuteEffect(bool a_Mute)
    {
        PlayerPrefs.SetString("GAME_SOUND_MUTE_EFF", a_Mute.ToString());
    }

    public void SetSoundVolumeAll(float a_Volume)
    {
        PlayerPrefs.SetFloat("GAME_SOUND_VOLUME_ALL", a_Volume);
    }

    public void SetSoundVolumeBGM(float a_Volume)
    {
        PlayerPrefs.SetFloat("GAME_SOUND_VOLUME_BGM", a_Volume);
    }

    public void SetSoundVolumeUI(float a_Volume)
    {
        PlayerPrefs.SetFloat("GAME_SOUND_VOLUME_UI", a_Volume);
    }

    public void SetSoundVolumeEffect(float a_Volume)
    {
        PlayerPrefs.SetFloat("GAME_SOUND_VOLUME_EFF", a_Volume);
    }

    public void SetUserLoginType(UserLoginType loginType)
    {
        // The enum is stored as its int value and GetUserLoginType casts it back.
        PlayerPrefs.SetInt("UserLoginType", (int)loginType);
    }

    public void SetAccountConnectState(string account, UserLoginType loginType, bool connect)
    {
        // The key joins the prefix, the account text and the enum's name, so each account and
        // login type pair has its own flag. For example, account "abc" with a type named X gives
        // the key "AccountConnectStateabcX".
        PlayerPrefs.SetString("AccountConnectState" + account + loginType.ToString(), connect.ToString());
    }

    public void SetDirectLoginState(bool state)
    {
        PlayerPrefs.SetString("DirectLoginState", state.ToString());
    }

    public bool GetSoundMuteAll()
    {
        // The four mute getters follow the terms pattern: a missing key is stored as false and
        // false is returned.
        if(PlayerPrefs.HasKey("GAME_SOUND_MUTE_ALL") == false)
        {
            SetSoundMuteAll(false);
            return false;
        }

        return PlayerPrefs.GetString("GAME_SOUND_MUTE_ALL", "False") == "False" ? false : true;
    }

    public bool GetSoundMuteBGM()
    {
        if (PlayerPrefs.HasKey("GAME_SOUND_MUTE_BGM") == false)
        {
            SetSoundMuteBGM(false);
            return false;
        }

        return PlayerPrefs.GetString("GAME_SOUND_MUTE_BGM", "False") == "False" ? false : true;
    }

    public bool GetSoundMuteUI()
    {
        if (PlayerPrefs.HasKey("GAME_SOUND_MUTE_UI") == false)
        {
            SetSoundMuteUI(false);
            return false;
        }

        return PlayerPrefs.GetString("GAME_SOUND_MUTE_UI", "False") == "False" ? false : true;
    }

    public bool GetSoundMuteEffect()
    {
        if (PlayerPrefs.HasKey("GAME_SOUND_MUTE_EFF") == false)
        {
            SetSoundMuteEffect(false);
            return false;
        }

        return PlayerPrefs.GetString("GAME_SOUND_MUTE_EFF", "False") == "False" ? false : true;
    }

    public float GetSoundVolumeBGM()
    {
        if (PlayerPrefs.HasKey("GAME_SOUND_VOLUME_BGM") == false)
        {
            // First read stores the default, 0.5 for BGM and 1.0 for UI and effects below, so the
            // value exists for later calls.
            SetSoundVolumeBGM(0.5f);
            return 0.5f;
        }

        // The default argument only applies if the key disappears between the HasKey check and
        // this read.
        return PlayerPrefs.GetFloat("GAME_SOUND_VOLUME_BGM", 0.5f);
    }
    
    public float GetSoundVolumeUI()
    {
        if (PlayerPrefs.HasKey("GAME_SOUND_VOLUME_UI") == false)
        {
            SetSoundVolumeUI(1.0f);
            return 1.0f;
        }

        return PlayerPrefs.GetFloat("GAME_SOUND_VOLUME_UI", 1.0f);
    }

    public float GetSoundVolumeEffect()
    {
        if (PlayerPrefs.HasKey("GAME_SOUND_VOLUME_EFF") == false)
        {
            SetSoundVolumeEffect(1.0f);
            return 1.0f;
        }

        return PlayerPrefs.GetFloat("GAME_SOUND_VOLUME_EFF", 1.0f);
    }

    public UserLoginType GetUserLoginType()
    {
        // A key that was never set yields 0 cast to the enum.
        return (UserLoginType)PlayerPrefs.GetInt("UserLoginType", 0);
    }

    public bool GetAccountConnectState(string account, UserLoginType loginType)
    {
        // A missing key reads as false and, unlike the mute getters, nothing is written back.
        return PlayerPrefs.GetString("AccountConnectState" + account + loginType.ToString(), "False") == "False" ? false : true;
    }

    public bool GetDirectLoginState()
    {
        return PlayerPrefs.GetString("DirectLoginState", "False") == "False" ? false : true;
    }

    public void SetBattleAutoState(bool a_Mute)
    {
        PlayerPrefs.SetString("GAME_BTTLE_AUTO_STATE", a_Mute.ToString());
    }

    public bool GetBattleAutoState()
    {
        if(PlayerPrefs.HasKey("GAME_BTTLE_AUTO_STATE") == false)
        {
            SetBattleAutoState(false);
            return true;
        }

        return PlayerPrefs.GetString("GAME_BTTLE_AUTO_STATE", "False") == "False" ? false : true;
    }

    public void SetBattleSpeedState(int a_Speed)
    {
        PlayerPrefs.SetInt("GAME_BTTLE_SPEED_STATE", a_Speed);
    }

    public int GetBattleSpeedState()
    {
        if (PlayerPrefs.HasKey("GAME_BTTLE_SPEED_STATE") == false)
        {
            // A missing speed is stored and returned as 1.
            SetBattleSpeedState(1);
            return 1;
        }

        return PlayerPrefs.GetInt("GAME_BTTLE_SPEED_STATE");
    }

    public void SetLeftBuffState(bool visible)
    {
        SetBattleBuffState(true, visible);
    }

    public void SetRightBuffState(bool visible)
    {
        SetBattleBuffState(false, visible);
    }

    /// <summary>
    /// isLeft picks which of the two side keys is written; the Left and Right wrappers above pass
    /// true and false.
    /// </summary>
    public void SetBattleBuffState(bool isLeft, bool visible)
    {
        string key = string.Empty;

        if (isLeft)
        {
            key = "GAME_BTTLE_BUFF_LEFT_STATE";
        }
        else
        {
            key = "GAME_BTTLE_BUFF_RIGHT_STATE";
        }

        PlayerPrefs.SetString(key, visible.ToString());
    }

    public bool GetLeftBuffState()
    {
        return GetBattleBuffState(true);
    }

    public bool GetRightBuffState()
    {
        return GetBattleBuffState(false);
    }

    public bool GetBattleBuffState(bool isLeft)
    {
        string key = string.Empty;

        if (isLeft)
        {
            key = "GAME_BTTLE_BUFF_LEFT_STATE";
        }
        else
        {
            key = "GAME_BTTLE_BUFF_RIGHT_STATE";
        }

        // A missing key for either side is stored as visible and returns true.
        if (PlayerPrefs.HasKey(key) == false)
        {
            SetBattleBuffState(isLeft, true);
            return true;
        }

        return PlayerPrefs.GetString(key, "False") == "False" ? false : true;
    }

    public void SetBattleEndNotify(bool notify)
    {
        PlayerPrefs.SetString("SG_EndNotify", notify.ToString());
    }

    public bool GetBattleEndNotify()
    {
        // Reading with a "None" sentinel separates a missing key from a stored value. "None"
        // stores false and returns false, "True" returns true, and any other text, including
        // "False", returns false without being rewritten.
        string key = PlayerPrefs.GetString("SG_EndNotify", "None");

        bool isOn = false;

        if(key == "None")
        {
            SetBattleEndNotify(false);
            isOn = false;
        }
        else if (key == "True")
        {
            isOn = true;
        }

        return isOn;
    }

    public void SetPushNotify(bool notify)
    {
        PlayerPrefs.SetString("SG_PushNotify", notify.ToString());
    }

    public bool GetPushNotify()
    {
        // Same sentinel pattern as GetBattleEndNotify, except a missing key defaults to on and
        // stores true.
        string key = PlayerPrefs.GetString("SG_PushNotify", "None");
        bool isOn = false;

        if (key == "None")
        {
            SetPushNotify(true);
            isOn = true;
        }
        else if (key == "True")
        {
            isOn = true;
        }

        return isOn;
    }

    public void SetBattleLogVisible(bool visible)
    {
        // The account id is appended, so each account keeps its own battle log setting.
        PlayerPrefs.SetString("SG_BattleLogVisible" + CSPlayer.Instance.GetMyAID(), visible.ToString());
    }

    public bool GetBattleLogVisible()
    {
        // A missing per-account key stores true and returns true; any stored text other than
        // "True" returns false.
        string key = PlayerPrefs.GetString("SG_BattleLogVisible" + CSPlayer.Instance.GetMyAID(), "None");
        bool isOn = false;

        if (key == "None")
        {
            SetBattleLogVisible(true);
            isOn = true;
        }
        else if (key == "True")
        {
            isOn = true;
        }

        return isOn;
    }

    public void SetDuelDenyState(bool state)
    {
        PlayerPrefs.SetString("SG_DuelDeny", state.ToString());
    }

    public bool GetDuelDenyState()
    {
        // A missing key stores false; only a stored "True" returns true.
        string key = PlayerPrefs.GetString("SG_DuelDeny", "None");

        bool isOn = false;

        if (key == "None")
        {
            SetDuelDenyState(false);
            isOn = false;
        }
        else if (key == "True")
        {
            isOn = true;
        }

        return isOn;
    }

    public void SetOnestoreRecentTID( string TID )
    {
        // Logging happens only when CSUtils.IsDebug() returns true, and it does not affect what is
        // stored.
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("SetOnestoreTID = " + TID);
        }

        PlayerPrefs.SetString("OnestoreTID" , TID);
        // Saved immediately instead of waiting for a later flush, as are the other writes and
        // deletes in this purchase group.
        PlayerPrefs.Save();
    }

    public string GetOnestoreRecentTID()
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("GetOnestoreTID = ");
        }

        // Returns an empty string if no TID has been stored.
        return PlayerPrefs.GetString("OnestoreTID");
    }

    public void SetOnestorePurchase( string response )
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("SetOnestorePurchase = ");
        }

        PlayerPrefs.SetString("OnestoreInfo", response);
        PlayerPrefs.Save();
    }

    public string GetOnestorePurchase()
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("GetOnestorePurchase = ");
        }

        return PlayerPrefs.GetString("OnestoreInfo");
    }

    public void DeleteTstorePurchase( string productID )
    {
        if (CSUtils.IsDebug() == true)
            Debug.Log("devtrace DeleteTstorePurchase = " + productID);

        // Removes the key made from productID followed by "Info"; for example, "item01" removes
        // "item01Info". Deleting a key that is not present leaves the store unchanged.
        PlayerPrefs.DeleteKey(productID + "Info");
        PlayerPrefs.Save();
    }

    public void DeleteOnestorePurchaseInfo()
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("DeleteOnestorePurchaseInfo = ");
        }

        // Both the response key and the TID key are removed, each followed by its own Save.
        PlayerPrefs.DeleteKey("OnestoreInfo");
        PlayerPrefs.Save();

        PlayerPrefs.DeleteKey("OnestoreTID");
        PlayerPrefs.Save();
    }

    public void SetGuildBattleLog()
    {
        // Stores the synced time from CSTimeManager as DateTime ticks in a string, because
        // PlayerPrefs has only 32-bit int, float and string setters and ticks need 64 bits.
        System.DateTime currentTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
        long time = currentTime.Ticks;

        PlayerPrefs.SetString("GuildBattleLog", time.ToString());
        PlayerPrefs.Save();
    }

    public long GetGuildBattleLog()
    {
        string time = PlayerPrefs.GetString("GuildBattleLog");
        long result = 0;

        // A missing key returns "", the parse fails and 0 is returned, so callers see 0 as "never
        // logged".
        long.TryParse(time, out result);

        return result;
    }
    
    public void SetDDunLastMode(long day, long mode)
    {        
        // The key joins day, "Mode" and the account id; day 3 gives "SG_DDun3Mode" followed by the
        // id. The mode is narrowed to int before storing, so only values in int range read back
        // unchanged.
        PlayerPrefs.SetInt("SG_DDun" + day + "Mode" + CSPlayer.Instance.GetMyAID(), (int)mode);
    }

    public long GetDDunLastMode(long day)
    {
        long mode = 0;

        mode = PlayerPrefs.GetInt("SG_DDun" + day + "Mode" + CSPlayer.Instance.GetMyAID(), 0);

        return mode;
    }

    public void SetDDunLastNation(long day, long nation)
    {
        // Stored as a string so the full long range is kept.
        PlayerPrefs.SetString("SG_DDun" + day + "Nation" + CSPlayer.Instance.GetMyAID(), nation.ToString());
    }

    public long GetDDunLastNation(long day)
    {
        long nation = 0;

        string nationStr = PlayerPrefs.GetString("SG_DDun" + day + "Nation" + CSPlayer.Instance.GetMyAID(), "0");

        // A missing key reads as "0"; unparsable text also leaves nation at 0.
        if (long.TryParse(nationStr, out nation))
        {
        }
            
        return nation;
    }

    public void SetLastOpenPackage(long time)
    {
        // Time is kept as a string per account, like the other long values here, so no precision
        // is lost.
        PlayerPrefs.SetString("SG_MonthPackage" + CSPlayer.Instance.GetMyAID(), time.ToString());
    }

    public long GetLastOpenPackage()
    {
        long time = 0;

        string timeStr = PlayerPrefs.GetString("SG_MonthPackage" + CSPlayer.Instance.GetMyAID(), "0");

        // A missing or unparsable value yields 0.
        if (long.TryParse(timeStr, out time))
        {
        }

        return time;
    }

    public void SetLastOpenSpecialShop(long time)
    {
        // Same per-account string storage as SetLastOpenPackage, under its own prefix.
        PlayerPrefs.SetString("SG_SpecialShopOpenTime" + CSPlayer.Instance.GetMyAID(), time.ToString());
    }

    public long GetLastOpenSpecialShop()
    {
        long time = 0;

        string timeStr = PlayerPrefs.GetString("SG_SpecialShopOpenTime" + CSPlayer.Instance.GetMyAID(), "0");

        if (long.TryParse(timeStr, out time))
        {
        }

        return time;
    }

    public void SetGuideUIState(bool state)
    {
        PlayerPrefs.SetString("SG_GuideUIState" + CSPlayer.Instance.GetMyAID(), state.ToString());
    }

    public bool GetGuideUIState()
    {
        bool isOpened = false;

        // The default is "False". bool.TryParse accepts "True" or "False" in any letter case, and
        // on failure it leaves isOpened false.
        string flag = PlayerPrefs.GetString("SG_GuideUIState" + CSPlayer.Instance.GetMyAID(), false+"");

        if (bool.TryParse(flag, out isOpened))
        {
        }

        return isOpened;
    }

    public void SetDragGuideUIOpenedState(string tag, bool state)
    {
        // The tag goes between the prefix and the account id, so an empty tag produces the same
        // key that SetGuideUIState and GetGuideUIState use.
        PlayerPrefs.SetString("SG_GuideUIState" + tag + CSPlayer.Instance.GetMyAID(), state.ToString());
    }

    public bool GetDragGuideUIOpenedState(string tag)
    {
        bool isOpened = false;

        // Parsed the same way as GetGuideUIState, so a missing or unparsable value returns false.
        string flag = PlayerPrefs.GetString("SG_GuideUIState" + tag + CSPlayer.Instance.GetMyAID(), false + "");

        if (bool.TryParse(flag, out isOpened))
        {
        }

        return isOpened;
    }

    public void SetLobbyHubUIOpenedState(bool state)
    {
        // Per-account flag, read back by GetLobbyHubUIOpenedState with the same parse rules as the
        // guide flags.
        PlayerPrefs.SetString("SG_LobbyHubUIState" + CSPlayer.Instance.GetMyAID(), state.ToString());
    }

    public bool GetLobbyHubUIOpenedState()
    {
        bool isOpened = false;

        string flag = PlayerPrefs.GetString("SG_LobbyHubUIState" + CSPlayer.Instance.GetMyAID(), false + "");

        if (bool.TryParse(flag, out isOpened))
        {
        }

        return isOpened;
    }

    public void SetLanguage(LanvoTra.LanguageArea language)
    {
        // The language enum is stored as its int value.
        PlayerPrefs.SetInt("SG_Language", (int)language);
    }

    public LanvoTra.LanguageArea GetLanguage()
    {
        LanvoTra.LanguageArea language = LanvoTra.LanguageArea.KOREAN;
        // A missing key yields 0, which is then cast to the enum.
        int area = PlayerPrefs.GetInt("SG_Language", 0);

        language = (LanvoTra.LanguageArea)area;

        return language;
    }
}
