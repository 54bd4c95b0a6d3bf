/*
 * Loads the game's asset bundles and keeps lookup tables for the assets inside them. Version data
 * comes from two sources: an XML list that supplies each bundle's file name, version number and
 * size, and a JSON app-version file that supplies the server state and the required app version.
 * The text bundle is loaded first, which lets the CSV tables mark voice and event-scene bundles as
 * "etc" bundles. CheckDownloadSize then loads the cached bundles and sorts the uncached ones into
 * a main list and an etc list, which StartDownloadBundle and StartEtcDownloadBundle download
 * later. Every loaded bundle passes through AddBundleDic, which fills the shared dictionaries used
 * by GetBundle and by the asset-caching pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.Networking;

using LitJson;

/*
 Unit에셋의 에셋번들화 및 Transform구성(Scene or Hierarchy..)된 Asset들의 로딩 및 리스트를 관리한다.
 */
public class CSBundleManager : TSingleton<CSBundleManager>
{
    public CSBundleManager()
    {
    }

    /// <summary>
    /// Maps a bundle key to its loaded bundle. The key is the file name with ".unity3d" removed and
    /// every '.' turned into '/'. A null bundle is stored when a load failed, and
    /// ReloadBundleFromFile treats that as not loaded.
    /// </summary>
    private Dictionary<string, AssetBundle> _BundleDic = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Maps each asset name inside a bundle (the lowercase path GetAllAssetNames returns) to the
    /// key of the bundle holding it. The first bundle to register a name keeps it.
    /// </summary>
    private Dictionary<string, string> _AssetDic = new Dictionary<string, string>();

    //  메모리상에 로딩된 에셋번들의 경로
    private Dictionary<string, string> _BundlePathDic = new Dictionary<string, string>();

    //  번들 에셋에서 확장자를 제거한 이름과 실제 파일명을 가진 리스트 (번들에셋에서 확장자명을 제거한 이름으로는 로딩이 어렵기때문에  로딩 요청이 들어온 이름으로 리스트에서 찾기위함.)
    private Dictionary<string, string> _AssetFullNameDic = new Dictionary<string, string>();

    /// <summary>
    /// The public accessors return the live dictionaries, not copies, so callers outside this class
    /// can change the shared tables.
    /// </summary>
    public Dictionary<string, AssetBundle> BundleDic { get { return _BundleDic; } }
    public Dictionary<string, string> AssetDic { get { return _AssetDic; } }

    public Dictionary<string, string> BundlePathDic { get { return _BundlePathDic; } }
    public Dictionary<string, string> AssetFullNameDic { get { return _AssetFullNameDic; } }

    /// <summary>
    /// Set once every bundle in the main (non-etc) list is cached or downloaded.
    /// StartDownloadBundle reads it to choose between the main download and the etc download.
    /// </summary>
    private bool _IsDownloadComplete = false;

    /// <summary>
    /// Set at the end of LoadTextBundle, after the text bundle, the app version and the etc bundle
    /// table are all ready.
    /// </summary>
    private bool _IsTextDownloadComplete = false;
    /// <summary>
    /// Set when no etc bundle is left to fetch, either because none was uncached or because
    /// LoadVoiceBundles finished.
    /// </summary>
    private bool _IsEtcDownloadComplete = false;
    /// <summary>
    /// True while LoadVoiceBundles runs. StopEtcDownloadBundle sets it back to false.
    /// </summary>
    private bool _IsEtcDownloading = false;
    /// <summary>
    /// Handle of the running etc download. StopEtcDownloadBundle needs it to stop exactly that
    /// coroutine.
    /// </summary>
    private Coroutine _LoadEtcBundles = null;
    /// <summary>
    /// Guards OnUpdateCachingAssetBundleCoroutine so that a finished caching pass is not repeated.
    /// </summary>
    private bool _IsAssetCaching = false;

    public bool IsDownloadComplete
    {
        get
        {
            return _IsDownloadComplete;
        }
        set
        {
            _IsDownloadComplete = value;
        }
    }
    public bool IsTextDownloadComplete
    {
        get
        {
            return _IsTextDownloadComplete;
        }
        set
        {
            _IsTextDownloadComplete = value;
        }
    }
    public bool IsEtcDownloadComplete
    {
        get
        {
            return _IsEtcDownloadComplete;
        }
        set
        {
            _IsEtcDownloadComplete = value;
        }
    }

    public bool IsEtcDownloading
    {
        get
        {
            return _IsEtcDownloading;
        }
        set
        {
            _IsEtcDownloading = value;
        }
    }
    public bool IsAssetCaching
    {
        get
        {
            return _IsAssetCaching;
        }
        set
        {
            _IsAssetCaching = value;
        }
    }

    /// <summary>
    /// One entry from the version XML. BundleFullPath is the bundle data URL joined with the file
    /// name, VersionNumber is the cache version passed to UnityWebRequest, and BundleSize is the
    /// size given in the XML, summed for progress totals.
    /// </summary>
    public struct BundleInfo
    {
        public string BundleFileName;
        public string BundleFullPath;
        public int VersionNumber;
        public float BundleSize;
    }
    /// <summary>
    /// Entry for the text-data bundle. DownLoadSmartAPPVersion fills it and LoadNormalTxtBundles
    /// consumes it, so the XML must be read first.
    /// </summary>
    BundleInfo TextBundleInfo = default(BundleInfo);

    public long MaxCachingSize
    {
        get;
        set;
    }
    public long CurCachingSize
    {
        get;
        set;
    }

    /// <summary>
    /// Number of etc bundles still not cached. LoadVoiceBundles lowers it as each bundle finishes.
    /// </summary>
    public int NotCacheEtcBundleCount
    {
        get
        {
            return NotCacheEtcBundleList.Count;
        }
    }

    /// <summary>
    /// Bytes shown as downloaded: the finished bundles' sizes plus the share of the bundle now
    /// downloading. With bundles of 2.0 and 3.0 and the second one half done, this gives 2.0 + 1.5
    /// = 3.5.
    /// </summary>
    public float CurrentDownloadedSize
    {
        get
        {
            return _currentDownloadedAssetSize + _lastDownloadedSize;
        }
    }

    /// <summary>
    /// Estimated amount of the current bundle downloaded so far. It is reset to 0 when that bundle
    /// ends.
    /// </summary>
    [HideInInspector]
    public float _currentDownloadedAssetSize = 0;
    /// <summary>
    /// Sum of the sizes of bundles already finished in the current download run.
    /// </summary>
    [HideInInspector]
    public float _lastDownloadedSize = 0;
    /// <summary>
    /// Sum of the sizes of the bundles in the current run. GetBundleTotalSize formats it for
    /// display.
    /// </summary>
    [HideInInspector]
    public float _totalSize = 0;
    /// <summary>
    /// The counters are static, so they are shared by every instance. StartDownloadBundle and
    /// StartEtcDownloadBundle reset them, and each finished bundle raises _curCount by one.
    /// </summary>
    [HideInInspector]
    public static float _totalCount = 0;
    [HideInInspector]
    public static float _curCount = 0;
    
    /// <summary>
    /// Download popup opened by CheckDownloadSize. The progress bar is updated only while this
    /// reference is non-null.
    /// </summary>
    GameObject _DownloadGO = null;
    UISlider _Slider = null;

	/// <summary>
	/// Keeps a single manager across scene loads. When another instance already exists, this object
	/// is destroyed; otherwise it is marked to survive scene changes.
	/// </summary>
	protected override void Awake()
	{
		if(FindObjectsOfType<CSBundleManager>().Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}
    
    /// <summary>
    /// Filled from the app-version JSON by DownLoadAPPVersion. CheckServerState and
    /// CheckDownLoadClientVersion read it.
    /// </summary>
    [HideInInspector]
    public AppVersionInfo _AppVersionInfo = new AppVersionInfo();

    /// <summary>
    /// Every non-text bundle listed in the version XML, keyed by file name. A repeated file name
    /// overwrites the earlier entry.
    /// </summary>
    private Dictionary<string, BundleInfo> m_DicBundleInfo = new Dictionary<string, BundleInfo>();
    /// <summary>
    /// Subset of m_DicBundleInfo that holds the voice and event-scene bundles named in the CSV
    /// tables. CheckDownloadSize uses it to send uncached bundles to the etc list instead of the
    /// main list.
    /// </summary>
    private Dictionary<string, BundleInfo> m_DicEtcBundleInfo = new Dictionary<string, BundleInfo>();

    /// <summary>
    /// Uncached bundles waiting to be downloaded. LoadSmartBundles and LoadVoiceBundles drain these
    /// lists.
    /// </summary>
    private List<BundleInfo> NotCacheBundleList = new List<BundleInfo>();
    private List<BundleInfo> NotCacheEtcBundleList = new List<BundleInfo>();

    private Dictionary<string, float> BundleSizeDic = new Dictionary<string, float>();

    /// <summary>
    /// The parsed app-version JSON, kept whole after its fields are copied into _AppVersionInfo.
    /// </summary>
    public JsonData UploadedAppVersionJson
    {
        get;
        set;
    }

    public int UpdateTextDataBundleVersion
    {
        get;
        set;
    }

    /// <summary>
    /// Text 번들을 초기화한다.
    /// </summary>
    public void InitTextBundle()
    {
        // Reads the version XML, loads the text bundle, reads the app version, then builds the etc
        // bundle table. Call this before InitAssetBundle so the etc table exists when the bundles
        // are sorted.
        StartCoroutine("LoadTextBundle");
    }

    /// <summary>
    /// 폰의 버전을 스크립처 버전과 비교해서 다운로드
    /// </summary>
    public void CheckAppState()
    {
        // Downloads the app version with input blocked, then checks the server state and the
        // required app version.
        StartCoroutine("CheckApp");
    }

    public void InitAssetBundle()
    {
        // Starts the cache check. It shows the cached and uncached bundle counts and may ask the
        // user to confirm a download.
        StartCoroutine("LoadAssetBundle");
    }

    /// <summary>
    /// Clears the download-complete flag before the check runs, so a later StartDownloadBundle
    /// treats the main list as pending until it is empty.
    /// </summary>
    IEnumerator LoadAssetBundle()
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("-<dev>- : Unity Log : ############ Load Setting ############" );
		}

		_IsDownloadComplete = false;
		yield return StartCoroutine("LoadAssetBundleCoroutine");

		yield return null;
	}

    /// <summary>
    /// A ServerState of 0 means the server is closed. The method then opens the notice popup and
    /// the hidden overlay, and the caller stops.
    /// </summary>
    public bool CheckServerState()
    {
        if (_AppVersionInfo.ServerState == 0)
        {
            TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/0004_popup", true, false);
            TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/0007_Hidden", true, false);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Example: with an executable version of 3 and a server AppVersion of 4, this posts the
    /// version-update message and returns false. Equal or higher versions pass.
    /// </summary>
    public bool CheckDownLoadClientVersion()
    {
        if (GlobalConfig.Instance.ExeVer < _AppVersionInfo.AppVersion)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("CheckDownLoadClientVersion true");
            }
            MsgSystem2.Instance.OnMessage("SYS_VERSION_UPDATE", 0L, 0L, null, null, null);
            return false;
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("CheckDownLoadClientVersion false");
            }
            return true;
        }
    }

	/// <summary>
	/// Input stays blocked only while the JSON downloads, so the popups opened by the checks below
	/// can still take input.
	/// </summary>
	IEnumerator CheckApp()
	{
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
		yield return StartCoroutine(DownLoadAPPVersion());
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        // CheckServerState returns true when the server is open and CheckDownLoadClientVersion
        // returns true when no update is required; each check opens its own popup and returns false,
        // which stops here.
        if(!CheckServerState())
            yield break;

        if(!CheckDownLoadClientVersion())
            yield break;
	}
	
    /// <summary>
    /// The order matters. The XML sets TextBundleInfo, the text bundle feeds the CSV parser, and
    /// InitEtcBundleInfo reads CSV tables to mark the etc bundles.
    /// </summary>
    IEnumerator LoadTextBundle()
    {
        yield return StartCoroutine(DownLoadSmartAPPVersion());
        yield return StartCoroutine(LoadNormalTxtBundles());
        yield return StartCoroutine(DownLoadAPPVersion());
		InitEtcBundleInfo();
		_IsTextDownloadComplete = true;
	}

	IEnumerator LoadAssetBundleCoroutine()
	{
		yield return StartCoroutine(CheckDownloadSize());
		yield return null;
	}

    /// <summary>
    /// On failure it posts a temporary connection error with the app-version error code and leaves
    /// _AppVersionInfo unchanged.
    /// </summary>
    IEnumerator DownLoadAPPVersion()
	{
        Debug.Log("-<dev>- ######################## APPVersion Download [ " + TSingleton<CSConfigManager>.Instance.StrAppVersionURL + " ] START ########################");

        string url = TSingleton<CSConfigManager>.Instance.StrAppVersionURL;
        var download = new WWW(url);

        yield return download;

        if (!string.IsNullOrEmpty(download.error))
        {
            Debug.Log("-<dev>- ######################## APPVersion Download [ " + TSingleton<CSConfigManager>.Instance.StrAppVersionURL + " ] ERROR ########################");
            MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_ERROR_TEMPORARY", GlobalConfig.Instance.ErrorCodeAppVersionCantdownload, 0L, null, null, null);
        }
        else
        {
            Debug.Log("-<dev>- ######################## APPVersion Download [ " + TSingleton<CSConfigManager>.Instance.StrAppVersionURL + " ] ENDED ########################");

            // Decoding the UTF-8 preamble gives the byte order mark as a one-character string.
            // When the text contains it, that many characters are removed from the start before
            // parsing, because the JSON reader would not accept them there.
            string temp = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
            string jsonWithoutBOM = System.Text.Encoding.UTF8.GetString(download.bytes);
            if (jsonWithoutBOM.Contains(temp))
            {
                jsonWithoutBOM = jsonWithoutBOM.Remove(0, temp.Length);
            }
            
            // Each field is cast directly from the JSON. A missing key or a value of the wrong
            // type makes this throw, and the coroutine stops there.
            UploadedAppVersionJson = JsonMapper.ToObject(jsonWithoutBOM);
            if(_AppVersionInfo != null)
            {
                _AppVersionInfo.AppVersion = (int)UploadedAppVersionJson["AppVersion"];
                _AppVersionInfo.ClientVersion = (string)UploadedAppVersionJson["ClientVersion"];
                _AppVersionInfo.ServerState = (int)UploadedAppVersionJson["ServerState"];
                _AppVersionInfo.TestIP = (string)UploadedAppVersionJson["TestIP"];
                _AppVersionInfo.TextDataBundleVersion = (int)UploadedAppVersionJson["TextDataBundleVersion"];
                _AppVersionInfo.ShowMsg = (bool)UploadedAppVersionJson["ShowMsg"];
                _AppVersionInfo.NoticeTime = (string)UploadedAppVersionJson["NoticeTime"];
                _AppVersionInfo.NoticeMsg = (string)UploadedAppVersionJson["NoticeMsg"];
                _AppVersionInfo.AppUrl = (string)UploadedAppVersionJson["AppUrl"];
                _AppVersionInfo.GoogleAppUrl = (string)UploadedAppVersionJson["GoogleAppUrl"];
                UnityEngine.Debug.Log("=============================  _AppVersionInfo " + _AppVersionInfo.AppVersion);
            }

            Debug.Log("-<dev>- ######################## DownLoadAPPVersion ClearTxtData ########################");
            // Text data is cleared only after a successful read, not when the download fails.
            CSVDataParser.Instance.CelarTxtData();
        }

        download.Dispose();
		download = null;
	}

    /// <summary>
    /// Reads the version XML. Each child element gives FileName, Num and Size. Size is parsed with
    /// the invariant culture, so "1.5" reads the same on any device locale.
    /// </summary>
    IEnumerator DownLoadSmartAPPVersion()
    {
        Debug.Log("----------------------------------------------- In DownLoadSmartAPPVersion ---------------------------------------------");

        string url = TSingleton<CSConfigManager>.Instance.StrAppSmartVersionURL;

        var www = new WWW(url);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);

            yield return new WaitForSeconds(1.5f);
            www.Dispose();
            www = null;

            // On a failed request this retries after 1.5 seconds and waits for the retry, so a
            // caller that yielded on this coroutine resumes only once the text bundle info is set.
            yield return StartCoroutine(DownLoadSmartAPPVersion());

            yield break;
        }
        else  // xml file loading OK! Parsing XMl
        {
            Debug.Log("----------------------------------------------- In Version Num OK ---------------------------------------------");

            MemoryStream ms = new MemoryStream(www.bytes);
            XmlReader reader = XmlReader.Create(ms);
            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(reader);
            }
            catch (Exception e)
            {
                Debug.Log("Error VersionNum.xml Loading " + url + ":\n" + e);
            }
            finally
            {
                Debug.Log("VersionNum.xml loading OK!!");
            }

            // If loading the XML failed, the exception is only logged, and the parse below runs on
            // whatever the document holds.
            XmlElement xmlVersionReader = doc.DocumentElement;
            bool result = true;

            if (result)  //data parsing successes fully
            {
                BundleInfo bundleInfo;
                string strClientBundleDataURL = TSingleton<CSConfigManager>.Instance.StrAppSmartBundleDataURL;

                for (int i = 0; i < xmlVersionReader.ChildNodes.Count; i++)
                {
                    //Node 가 프리팹
                    if (xmlVersionReader.ChildNodes[i] is XmlElement)
                    {
                        //버전간 번들화일 Name을 읽어온다.
                        string bundleFileName = (xmlVersionReader.ChildNodes[i] as XmlElement).GetAttribute("FileName");

                        //버전번호읽기
                        string VersionNumber = (xmlVersionReader.ChildNodes[i] as XmlElement).GetAttribute("Num");
                        string BundleSize = (xmlVersionReader.ChildNodes[i] as XmlElement).GetAttribute("Size");

                        // int.Parse throws on a missing or non-numeric Num attribute, which ends
                        // the coroutine.
                        int iVersionNum = int.Parse(VersionNumber);
                        float fBundleSize = float.Parse(BundleSize, System.Globalization.CultureInfo.InvariantCulture);

                        // 번들이 로드될 위치
                        string strLoadBundlePath = strClientBundleDataURL + bundleFileName;

                        if (CSUtils.IsDebug())
                        {
                            Debug.Log(strLoadBundlePath + " " + iVersionNum + " " + bundleFileName);
                        }
                        // 번들화일명에 txtdata가 들어가있으면 버전정보가 틀려도 로드한다.
                        if (bundleFileName.Contains("txtdata"))
                        {
                            // Any file name containing "txtdata" becomes the single text bundle
                            // entry, so when several names match, the last one read wins.
                            TextBundleInfo = default(BundleInfo);
                            TextBundleInfo.BundleFullPath = strLoadBundlePath;
                            TextBundleInfo.BundleFileName = bundleFileName;
                            TextBundleInfo.VersionNumber = iVersionNum;
                            TextBundleInfo.BundleSize = fBundleSize;
                        }
                        else
                        {
                            bundleInfo = new BundleInfo();
                            bundleInfo.BundleFullPath = strLoadBundlePath;
                            bundleInfo.BundleFileName = bundleFileName;
                            bundleInfo.VersionNumber = iVersionNum;
                            bundleInfo.BundleSize = fBundleSize;

                            // A repeated file name replaces the earlier entry, so each bundle
                            // keeps the last version and size listed.
                            if (m_DicBundleInfo.ContainsKey(bundleFileName))
                            {
                                m_DicBundleInfo[bundleFileName] = bundleInfo;
                            }
                            else
                            {
                                m_DicBundleInfo.Add(bundleFileName, bundleInfo);
                            }
                        }
                    }
                }
            }

            xmlVersionReader = null;

            doc = null;
        }

        www.Dispose();
        www = null;
    }



    /// <summary>
    /// Reloads a bundle from the path stored by AddBundleDic when the dictionary holds no bundle or
    /// a null one for the key. With no stored path the load is tried with an empty path, and the
    /// result, null or not, is written back under the key.
    /// </summary>
    public void ReloadBundleFromFile(string bundleName)
    {
        AssetBundle bundle = null;

        if (BundleDic.ContainsKey(bundleName))
            bundle = BundleDic[bundleName];

        if (bundle == null)
        {
            string path = string.Empty;

            if (BundlePathDic.ContainsKey(bundleName))
                path = BundlePathDic[bundleName];

            AssetBundle abundle = AssetBundle.LoadFromFile(path);
            BundleDic[bundleName] = abundle;
        }
    }
    
    /// <summary>
    /// The key always exists after ReloadBundleFromFile, because a missing entry is written there,
    /// so the indexer below does not throw. It can still return null.
    /// </summary>
    public AssetBundle GetBundle(string bundleName)
    {
        ReloadBundleFromFile(bundleName);
        AssetBundle bundle = BundleDic[bundleName];
        return bundle;
    }

    /// <summary>
    /// Downloads the main list. When it is empty, the main stage is marked done, and the flow
    /// either offers the etc download or goes straight to the login scene.
    /// </summary>
    IEnumerator LoadFromCacheOrDownloadBundles()
    {
        yield return StartCoroutine(LoadSmartBundles());

        Debug.Log("Space Free:" + Caching.spaceFree + " Space Occupied:" + Caching.spaceOccupied);

        //데이터용량 추적 (모바일만)
        TSingleton<SGIgawManager>.Instance.FirstTime("data_download");

        _IsDownloadComplete = true;

        if (NotCacheEtcBundleList.Count > 0)
        {
            MsgSystem2.Instance.OnMessage("SYS_VOICE_CONTI_DOWNLOAD", 0L, 0L, null, null, null);
        }
        else
        {
            _IsEtcDownloadComplete = true;
            // 로그인으로 이동함
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);
        }
    }

    /// <summary>
    /// Caching must be ready before a versioned request. Otherwise the cache cannot be checked and
    /// the bundle would be fetched again.
    /// </summary>
    IEnumerator LoadNormalTxtBundles()
    {
        Debug.Log("-<dev>- ######################## TextData Download START ########################");

        while (!Caching.ready)
            yield return null;

        string url = Uri.EscapeUriString(TextBundleInfo.BundleFullPath);
        // Passing the version number lets Unity serve the bundle from its cache when that version
        // is stored and download it otherwise. A CRC of 0 skips the checksum test.
        using (UnityWebRequest request = UnityWebRequest.GetAssetBundle(url, (uint)TextBundleInfo.VersionNumber, 0))
        {
            request.Send();

            while (!request.isDone)
            {
                yield return null;
            }

            // Request errors are not checked here; a failed download gives a null bundle, which
            // AddBundleDic reports as a text bundle load error.
            AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(request);
            yield return StartCoroutine(AddBundleDic(TextBundleInfo.BundleFileName, bundle));

            // The parser is set up only after AddBundleDic has given it the text bundle.
            CSVDataParser.Instance.Init();
        }

        Debug.Log("-<dev>- ######################## TextData Download ENDED ########################");

    }

    /// <summary>
    /// For each listed bundle, Caching.IsVersionCached decides its path. A cached bundle is loaded
    /// now and registered. An uncached bundle goes to the etc list when m_DicEtcBundleInfo names
    /// it, and to the main list otherwise.
    /// </summary>
    IEnumerator CheckDownloadSize()
    {
        Debug.Log("----------------------------------------------- In CheckDownloadSize ---------------------------------------------");

        while (!Caching.ready)
            yield return null;

        Debug.Log("Space Free:" + Caching.spaceFree + " Space Occupied:" + Caching.spaceOccupied);

        int bundleCount = 0;

        if (m_DicBundleInfo != null)
        {
            bundleCount = m_DicBundleInfo.Count;
        }
        Debug.Log("Bundle Count:" + bundleCount);

        // 폰에 캐싱되어 있지 않아서 다운로드가 필요한 번들리스트 

        OpenDownload();
        // count is the number of bundles handled so far, and value is the progress of the one
        // loading now. Both feed the progress bar.
        int count = 0;
        float value = 0;
        foreach (BundleInfo bundleInfo in m_DicBundleInfo.Values)
        {
            string bundleName = bundleInfo.BundleFileName;
            string bundleFullPath = bundleInfo.BundleFullPath;
            int versionNumber = bundleInfo.VersionNumber;

            string url = Uri.EscapeUriString(bundleFullPath);
            bool cached = Caching.IsVersionCached(url, versionNumber);

            if (cached)
            {
                using (UnityWebRequest request = UnityWebRequest.GetAssetBundle(url, (uint)versionNumber, 0))
                {
                    request.Send();

                    while (!request.isDone)
                    {
                        value = request.downloadProgress;

                        if (_DownloadGO)
                        {
                            // Example: with 4 bundles, the third one (count 2) at progress 0.5
                            // shows (2 + 0.5) / 4 = 0.625.
                            _Slider.value = (count + value) / bundleCount;
                        }

                        yield return null;
                    }

                    AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(request);
                    yield return StartCoroutine(AddBundleDic(bundleName, bundle));
                }
            }
            else
            {
                float bundlesize = bundleInfo.BundleSize;

                if (CSUtils.IsDebug())
                {
                    Debug.Log("not cached bundle " + url + " size:" + bundlesize + " version:" + versionNumber);
                }

                // Etc bundles are not added to the size prompt below. They are offered later
                // through the continue-download message.
                if (m_DicEtcBundleInfo.ContainsKey(bundleName))
                {
                    NotCacheEtcBundleList.Add(bundleInfo);
                }
                else
                {
                    NotCacheBundleList.Add(bundleInfo);
                }
            }

            count++;

            if (_DownloadGO)
            {
                _Slider.value = (float)count / (float)bundleCount;
            }
            yield return null;
        }

        Debug.Log("Bundle Count:" + count + " Not Cached Count:" + NotCacheBundleList.Count + " Not Cached Etc Count:" + NotCacheEtcBundleList.Count);

        CloseDownload();

        // With nothing in the main list, the main stage is done at once. The etc list then chooses
        // between the continue-download message and going straight to login.
        if (NotCacheBundleList.Count <= 0)
        {
            _IsDownloadComplete = true;

            if (NotCacheEtcBundleList.Count > 0)
            {
                MsgSystem2.Instance.OnMessage("SYS_VOICE_CONTI_DOWNLOAD", 0L, 0L, null, null, null);
            }
            else
            {
                _IsEtcDownloadComplete = true;
                // 로그인으로 이동함
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);
            }
        }
        else
        {
            // _totalSize is added to, not reset, so it relies on StartDownloadBundle or the
            // field's initial value for a zero start.
            for (int index = 0; index < NotCacheBundleList.Count; ++index)
                _totalSize = _totalSize + NotCacheBundleList[index].BundleSize;

            // The size is rounded up for the prompt. A total of 12.3 is shown as 13.
            long fileSize = Mathf.CeilToInt(_totalSize); // 소수점일시 올림처리

            // 다운로드 안된 에셋이 있을때
            MsgSystem2.Instance.OnMessage("SYS_DATA_DOWNLOAD", 0L, fileSize, null, null, null);
        }

        Debug.Log("Space Free:" + Caching.spaceFree + " Space Occupied:" + Caching.spaceOccupied);
        Debug.Log("----------------------------------------------- Out CheckDownloadSize ---------------------------------------------");

    }

    /// <summary>
    /// Iterates over a copy so each entry can be removed from NotCacheBundleList as soon as it
    /// finishes. Only the finished entries leave the list.
    /// </summary>
    IEnumerator LoadSmartBundles()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("-<dev>- ######################## SmartBundle Download START ########################");
        }

        List<BundleInfo> tempList = new List<BundleInfo>(NotCacheBundleList);

        for (int index = 0; index < tempList.Count; ++index)
		{
            string bundleName = tempList[index].BundleFileName;
            string bundleFullPath = tempList[index].BundleFullPath;
            int versionNumber = tempList[index].VersionNumber;

            string url = Uri.EscapeUriString(bundleFullPath);

            yield return StartCoroutine(LoadFromCacheOrDownloadMobile(url, versionNumber, bundleName)); 

            _curCount++;

            // BundleInfo is a struct, so Remove finds the entry by comparing field values.
            NotCacheBundleList.Remove(tempList[index]);
        }

        if (CSUtils.IsDebug())
        {
            Debug.Log("-<dev>- ######################## SmartBundle Download ENDED ########################");
        }
    }

    /// <summary>
    /// Entries leave NotCacheEtcBundleList only once they finish. When StopEtcDownloadBundle
    /// interrupts this loop, a later StartEtcDownloadBundle resumes with the bundles still left.
    /// </summary>
    IEnumerator LoadVoiceBundles()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("-<dev>- ######################## VoiceBundle Download START ########################");
        }

        List<BundleInfo> tempList = new List<BundleInfo>(NotCacheEtcBundleList);

        for (int index = 0; index < tempList.Count; ++index)
		{
            string bundleName = tempList[index].BundleFileName;
            string bundleFullPath = tempList[index].BundleFullPath;
            int versionNumber = tempList[index].VersionNumber;

            string url = Uri.EscapeUriString(bundleFullPath);

            yield return StartCoroutine(LoadFromCacheOrDownloadMobile(url, versionNumber, bundleName));

            _curCount++;

            NotCacheEtcBundleList.Remove(tempList[index]);
        }

        // These flags are set only when the loop runs to the end, not when it is stopped.
        _IsEtcDownloadComplete = true;
        _IsEtcDownloading = false;

        if (CSUtils.IsDebug())
        {
            Debug.Log("-<dev>- ######################## SmartBundle Download ENDED ########################");
        }
    }

    /// <summary>
    /// The first parameter receives the escaped URL and FileName receives the bundle file name. The
    /// size comes from m_DicBundleInfo, so a name not found there counts as 0 toward the progress.
    /// </summary>
    IEnumerator LoadFromCacheOrDownloadMobile(string bundleName, int versionNumber, string FileName)
	{
		while(!Caching.ready)
			yield return null;

		if(CSUtils.IsDebug())
		{
            Debug.Log("LoadFromCacheOrDownload" + bundleName + " " + versionNumber + " " + FileName);
		}

        float bundleSize = 0f;

        if (m_DicBundleInfo.ContainsKey(FileName))
        {
            bundleSize = m_DicBundleInfo[FileName].BundleSize;
        }

        using (UnityWebRequest request = UnityWebRequest.GetAssetBundle(bundleName, (uint)versionNumber, 0))
        {
            request.Send();

            while (!request.isDone)
            {
                // Math.Max keeps the estimate from moving backward when the reported progress
                // drops.
                _currentDownloadedAssetSize = Mathf.Max(_currentDownloadedAssetSize, bundleSize * request.downloadProgress);

                yield return null;
            }

            // Moving the bundle's full size into _lastDownloadedSize keeps CurrentDownloadedSize
            // steady from one bundle to the next.
            _currentDownloadedAssetSize = 0;
            _lastDownloadedSize += bundleSize;

            // A request error throws, so the bundle is not registered and the coroutine ends here.
            if (!string.IsNullOrEmpty(request.error))
			{
                    throw new Exception ("UnityWebRequest is null : " + request.error);
			}
			else
			{
                AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(request);
				yield return StartCoroutine (AddBundleDic (FileName, bundle));
			}
		}
	}


    /// <summary>
    /// Registers a loaded bundle. Example: "etc.txtdata.unity3d" loses ".unity3d" to give
    /// "etc.txtdata", then its dots become slashes, giving the key "etc/txtdata". That key stores
    /// the file name for reloads and the bundle, and a null bundle is stored too.
    /// </summary>
    IEnumerator AddBundleDic(string fileName, AssetBundle bundle)
	{
		string BundleName = fileName.Replace (".unity3d", string.Empty);
        // 키값
        string fullpath = BundleName.Replace(".", "/");
        
        //  번들의 메모리상의 위치
        if (!string.IsNullOrEmpty(fileName))
        {
            // The first registration under a key is kept, so registering the same key again
            // changes neither the path nor the bundle.
            if (!BundlePathDic.ContainsKey(fullpath))
            {
                BundlePathDic.Add(fullpath, fileName);
            }
        }

        //  번들 에셋명
        if(!_BundleDic.ContainsKey(fullpath))
        {
            _BundleDic.Add(fullpath, bundle);
        }

        // 키값과 번들에는 대소문자 기록이 다르므로 키값으로 검색하고자 할때만 키값을 기록한다.
        string[] assetNames = bundle != null ? bundle.GetAllAssetNames() : new string[0];

        // Example: "assets/resources/external/voice/1000.wav" is stored in _AssetDic under that
        // full name. It is also stored in _AssetFullNameDic as "external/voice/1000", with the
        // extension and the "assets/resources/" prefix removed.
        foreach (string assetName in assetNames)
        {
            //  번들 에셋명 + 번들명
            if (!_AssetDic.ContainsKey(assetName))
            {
                _AssetDic.Add(assetName, fullpath); // 경로, 키 포멧으로 넣음
            }
            
            // 리스트에서 확장자를 제외한 에셋번들 이름과 에셋번들 이름 + 확장자를 짝을 입력
            // 나중에 확장자를 빼고 검색하고자 하는 에셋번들의 이름을 입력했을때 기존에 저장하는 에셋이름으로 매치시키기 위해 준비한다.
            // Asset/resources/external/voice/1000.wav를 에셋번들명 1000으로 찾는경우
            string partialAssetName = assetName;

            // 전체 경로에서 .(확장자)를 삭제한다.
            partialAssetName = partialAssetName.Substring(0, assetName.LastIndexOf('.'));
            
            // Assets/resources/를 번들 에셋명에서 제거한다. 
            partialAssetName = partialAssetName.Replace("assets/resources/", string.Empty);

            // When two assets differ only by extension they give the same short name, and the
            // first one keeps it.
            if (!_AssetFullNameDic.ContainsKey(partialAssetName))
            {
                _AssetFullNameDic.Add(partialAssetName, assetName);
            }

        }
            
        // A key containing "txtdata" hands its bundle to the CSV parser. When the bundle is null,
        // the load error is logged instead.
        if (fullpath.Contains("txtdata"))
            if(bundle != null)
                CSVDataParser.Instance.SetTextAssetBundle(bundle);
            else
                Debug.Log("-<dev>- ######################## LOAD ERROR : arrTextAsset Is Null [ TextAsset BundleName : " + fullpath + " ] ########################");

        yield return null;
	}

    /// <summary>
    /// Builds the etc bundle table from the CSV paths of the CommanderVoice and EventScene tables.
    /// It must run after the text data is loaded and after the XML has filled m_DicBundleInfo.
    /// </summary>
    void InitEtcBundleInfo()
    {
        List<long> listKey;
        listKey = CSVDataParser.Instance.GetColumnKeyList("CommanderVoice");
        
        for (int i = 0; i < listKey.Count; i++)
        {
            string voicePath = CSVDataParser.Instance.GetCSVData("CommanderVoice", "RES_CMD_VOICE_PATH", listKey[i]);
            voicePath = voicePath.ToLower();
            voicePath = voicePath.Replace('/', '.');

            // Each path is lowercased, its '/' become '.', and "unity3d" is added with no
            // separator, so "Sound/V1." becomes "sound.v1.unity3d". Only names that match an XML
            // entry exactly are kept.
            string fileName = voicePath + "unity3d"; ;

            if (m_DicBundleInfo.ContainsKey(fileName))
            {
                BundleInfo fromInfo = m_DicBundleInfo[fileName];

                BundleInfo newInfo;
                newInfo = new BundleInfo();
                newInfo.BundleFullPath = fromInfo.BundleFullPath;
                newInfo.BundleFileName = fromInfo.BundleFileName;
                newInfo.VersionNumber = fromInfo.VersionNumber;
                newInfo.BundleSize = fromInfo.BundleSize;

                if (m_DicEtcBundleInfo.ContainsKey(fileName))
                {
                    m_DicEtcBundleInfo[fileName] = newInfo;
                }
                else
                {
                    m_DicEtcBundleInfo.Add(fileName, newInfo);
                }
            }
        }

        // Event scenes follow the same rule. A bundle named in both tables keeps one entry,
        // because the add replaces the existing one.
        listKey = CSVDataParser.Instance.GetColumnKeyList("EventScene");
        for (int i = 0; i < listKey.Count; i++)
        {
            string eventScenePath = CSVDataParser.Instance.GetCSVData("EventScene", "EVENT_SCENE_FILEPATH", listKey[i]);

            eventScenePath = eventScenePath.ToLower();
            eventScenePath = eventScenePath.Replace('/', '.');

            string fileName = eventScenePath + "unity3d"; ;

            if (m_DicBundleInfo.ContainsKey(fileName))
            {
                BundleInfo fromInfo = m_DicBundleInfo[fileName];

                BundleInfo newInfo;
                newInfo = new BundleInfo();
                newInfo.BundleFullPath = fromInfo.BundleFullPath;
                newInfo.BundleFileName = fromInfo.BundleFileName;
                newInfo.VersionNumber = fromInfo.VersionNumber;
                newInfo.BundleSize = fromInfo.BundleSize;

                if (m_DicEtcBundleInfo.ContainsKey(fileName))
                {
                    m_DicEtcBundleInfo[fileName] = newInfo;
                }
                else
                {
                    m_DicEtcBundleInfo.Add(fileName, newInfo);
                }
            }
        }
    }


    /// <summary>
    /// Only bundle keys containing "etc/txtdata" or "external/ui" take part in the asset-caching
    /// pass. A null or empty key is left out.
    /// </summary>
    bool IsCachingAsset(string a_Name)
    {
        bool temp = false;
        if (!string.IsNullOrEmpty(a_Name))
        {
            // 캐싱 대상 번들
            if (a_Name.Contains("etc/txtdata")
                || a_Name.Contains("external/ui"))
            {
                temp = true;
            }
        }
        return temp;
    }
	
	public void OnUpdateCachingAsset()
    {
        StartCoroutine(OnUpdateCachingAssetBundleCoroutine());
    }

    /// <summary>
    /// Loads every asset of the matching bundles in the background and hands each one to
    /// ResourceMgr under its short name. The yields between assets and between bundles spread the
    /// work over several frames.
    /// </summary>
    IEnumerator OnUpdateCachingAssetBundleCoroutine()
    {
        // The flag is set only once the pass has ended, so a call made while a pass runs starts a
        // second one.
        if (IsAssetCaching == false)
        {
            if(BundleDic != null)
            {
                AssetBundle bundle = null;
                string[] assetNames = new string[] { string.Empty };
                string assetName = string.Empty;
                Dictionary<string, AssetBundle>.Enumerator bundleEnumerator = BundleDic.GetEnumerator();
                while (bundleEnumerator.MoveNext())
                {
                    if(IsCachingAsset(bundleEnumerator.Current.Key) == true)
                    {
                        bundle = bundleEnumerator.Current.Value;
                        if (bundle != null)
                        {
                            assetNames = bundle.GetAllAssetNames();

                            for (int assetIndex = 0; assetIndex < assetNames.Length; assetIndex++)
                            {
                                assetName = assetNames[assetIndex];
                                // This trims the name the same way AddBundleDic does, so both use
                                // the same short names.
                                assetName = assetName.Substring(0, assetNames[assetIndex].LastIndexOf('.'));
                                assetName = assetName.Replace("assets/resources/", string.Empty);

                                if (!AssetFullNameDic.ContainsKey(assetName))
                                {
                                    AssetFullNameDic.Add(assetName, assetNames[assetIndex]);
                                }

                                // LoadAssetWithSubAssetsAsync returns the main asset in
                                // request.asset, which is what ResourceMgr receives.
                                var request = bundle.LoadAssetWithSubAssetsAsync(assetNames[assetIndex], typeof(UnityEngine.Object));

                                yield return request;

                                TSingleton<ResourceMgr>.Instance.SetCachingAsset(assetName, request.asset);
                                yield return null;
                            }
                        }
                    }
                    yield return null;
                }
            }
            IsAssetCaching = true;
        }
    }

    /// <summary>
    /// Resets the progress counters, then downloads the main list if it is still pending, or the
    /// etc list if only that one remains. When both are done, nothing starts.
    /// </summary>
    public void StartDownloadBundle()
    {
        _currentDownloadedAssetSize = 0;
        _lastDownloadedSize = 0;
        _totalSize = 0;
        _totalCount = 0;
        _curCount = 0;
            if (_IsDownloadComplete == false)
            {
                for (int index = 0; index < NotCacheBundleList.Count; ++index)
                    _totalSize = _totalSize + NotCacheBundleList[index].BundleSize;
                _totalCount = NotCacheBundleList.Count;
                StartCoroutine(LoadFromCacheOrDownloadBundles());
        }
            else if (_IsEtcDownloadComplete == false)
        {
                StartEtcDownloadBundle();
        }
    }

    /// <summary>
    /// The total is taken from the etc bundles still left, so a resumed run counts only what
    /// remains.
    /// </summary>
    public void StartEtcDownloadBundle()
    {
        _IsEtcDownloading = true;
        _currentDownloadedAssetSize = 0;
        _lastDownloadedSize = 0;
        _totalSize = 0;
        _totalCount = NotCacheEtcBundleList.Count;
        _curCount = 0;
        for(int index = 0; index < NotCacheEtcBundleList.Count; ++index)
            _totalSize = _totalSize + NotCacheEtcBundleList[index].BundleSize;
        _LoadEtcBundles = StartCoroutine(LoadVoiceBundles());
    }

    public void StopEtcDownloadBundle()
    {
        _IsEtcDownloading = false;
        _currentDownloadedAssetSize = 0;
        _lastDownloadedSize = 0;
        _totalSize = 0;
        _totalCount = 0;
        _curCount = 0;
        // Stopping leaves NotCacheEtcBundleList and the complete flag as they are. Only the
        // counters are reset.
        StopCoroutine(_LoadEtcBundles);
    }

    /// <summary>
    /// Shows two decimals, so 3.456 is shown as "3.46".
    /// </summary>
    public string GetBundleTotalSize()
    {
        return string.Format("{0:0.00}", _totalSize);
    }

    public string GetBundleCurrentSize()
    {
        return string.Format("{0:0.00}", CurrentDownloadedSize);
    }

    /// <summary>
    /// Opens the download popup under the UI root, resets its bar to 0, and sets the loading
    /// label's text and position. When the clone cannot be made, _DownloadGO stays null and the bar
    /// is not updated.
    /// </summary>
    void OpenDownload()
    {
        _DownloadGO = TSingleton<CS2DAssetManager>.Instance.OpenClone("Internal/UI/2D/0002_download");
        if (_DownloadGO != null)
        {
            _DownloadGO.transform.parent = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
            _DownloadGO.transform.localScale = Vector3.one;
            _Slider = UtilHelper.Find<UISlider>(_DownloadGO.transform, "0002_1_DownloadBar");
            _Slider.value = 0;
            var _Label = UtilHelper.Find<UILabel>(_DownloadGO.transform, "0002_10_LoadingLabel");
            var _Tween = UtilHelper.Find<TweenAlpha>(_DownloadGO.transform, "0002_10_LoadingLabel/0002_10_0_Deco");
            _Label.text = CSUtils.GetLocalString("CSBundleManager__2");
            _Label.transform.localPosition = new Vector3(0, -220, 0);
            _Tween.ResetToBeginning();
        }
    }
    /// <summary>
    /// Destroys the popup by its resource path. _DownloadGO still holds its old reference.
    /// </summary>
    void CloseDownload()
    {
        TSingleton<CS2DAssetManager>.Instance.DestroyClone("Internal/UI/2D/0002_download", "Internal/UI/2D/0002_download");
    }
}
