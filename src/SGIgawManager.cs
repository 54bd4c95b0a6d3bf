/*
 * Wraps the Igaworks Android plugin for Adbrix analytics, LiveOps popups, push settings and deep
 * links. The singleton sets the plugin up once in Awake, then ends and starts sessions as the app
 * pauses, resumes and quits. Every entry point first checks GlobalConfig.IsUseAdbrix and returns
 * with a warning when it is off, so no plugin call is made in that case. Deep links from the
 * plugin arrive in ReceiveDeeplinkData, which can open the cash store.
 */
using IgaworksUnityAOS;
using System.Collections.Generic;
using UnityEngine;

public class SGIgawManager : TSingleton<SGIgawManager>
{
    /// <summary>
    /// Setup runs only on the surviving instance: a duplicate is destroyed and returns before
    /// InitAOS, so the plugin is set up and the deep link handler subscribed only once.
    /// </summary>
    protected override void Awake()
    {
        Debug.Log("Awake SGIgawManager");
        if (FindObjectsOfType<SGIgawManager>().Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }

        InitAOS();

        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Pausing ends the plugin session; resuming starts a new session and resumes LiveOps, the same
    /// pair of calls that closes InitAOS.
    /// </summary>
    private void OnApplicationPause(bool flag)
    {

        Debug.LogError("OnApplicationPause SGIgawManager " + flag);

        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }


        if (flag)
        {
            Debug.Log("Sleep Start igaw:endSession");
            IgaworksUnityPluginAOS.Common.endSession();
        }
        else
        {
            Debug.Log("Sleep End igaw:startSession");
            IgaworksUnityPluginAOS.Common.startSession();
            IgaworksUnityPluginAOS.LiveOps.resume();
        }
    }

    public void OnApplicationQuit()
    {
        Debug.Log("Quit Game igaw:endSession");

        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }

        IgaworksUnityPluginAOS.Common.endSession();
    }

    public void Initialize()
    {
        Debug.Log("Initialize SGIgawManager");

        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }
    }

    /// <summary>
    /// Call order matters here: the plugin is initialized and the application started before the
    /// user ID, the popup request and the LiveOps setup, and the session starts last. The user ID
    /// is the device's unique identifier.
    /// </summary>
    private void InitAOS()
    {
        Debug.Log("Init SGIgawManager");

        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }

        IgaworksUnityPluginAOS.InitPlugin();
        IgaworksUnityPluginAOS.Common.startApplication();
        IgaworksUnityPluginAOS.Common.setUserId(SystemInfo.deviceUniqueIdentifier);
        IgaworksUnityPluginAOS.LiveOps.requestPopupResource();

        // Subscribed once for the surviving instance; deep links then reach ReceiveDeeplinkData.
        IgaworksUnityPluginAOS.OnReceiveDeeplinkData += ReceiveDeeplinkData;

        IgaworksUnityPluginAOS.LiveOps.initialize();
        IgaworksUnityPluginAOS.LiveOps.setNotificationIconStyle("push_noti", "push_icon", "ffe13338");

        // The push preference saved in PlayerPrefs is applied again on every launch through
        // PushOnOff.
        bool isPush = PlayerPrefsInfo.Instance.GetPushNotify();
        PushOnOff(isPush);

        Debug.Log("Sleep End igaw Init");

        IgaworksUnityPluginAOS.Common.startSession();
        IgaworksUnityPluginAOS.LiveOps.resume();
    }

    /// <summary>
    /// iOS setup attaches the three iOS plugin components to this GameObject. It reads its app key
    /// and hash key from the IgaworksKey text asset under Resources, which must hold a JSON object
    /// with appKey and hashKey string fields.
    /// </summary>
    private void InitIOS()
    {
        Debug.Log("Init SGIgawManager");

        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }

        gameObject.AddComponent<IgaworksCorePluginIOS>();
        gameObject.AddComponent<AdBrixPluginIOS>();
        gameObject.AddComponent<LiveOpsPluginIOS>();

        string appKey = string.Empty;
        string hashKey = string.Empty;

        TextAsset iid_json = Resources.Load<TextAsset>("Internal/JsonData/IgaworksKey");
        string jsonData = iid_json.text;
        Dictionary<string, object> json = MiniJson.Deserialize(jsonData) as Dictionary<string, object>;
        appKey = json["appKey"] as string;
        hashKey = json["hashKey"] as string;

        IgaworksCorePluginIOS.IgaworksCoreWithAppKey(appKey, hashKey);
        IgaworksCorePluginIOS.SetLogLevel((int)IgaworksCoreLogType.IgaworksCoreLogTypeInfo);
        IgaworksCorePluginIOS.SetUserId(SystemInfo.deviceUniqueIdentifier);

        LiveOpsPluginIOS.LiveOpsPopupGetPopups();
        LiveOpsPluginIOS.LiveOpsInitPush();

        bool isPush = PlayerPrefsInfo.Instance.GetPushNotify();
        PushOnOff(isPush);
    }

    public void Retention(string name)
    {
        Debug.Log("Adbrix Retention " + name);

        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }
        IgaworksUnityPluginAOS.Adbrix.retention(name);
    }

    public void FirstTime(string name)
    {
        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }

        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name);
    }

    /// <summary>
    /// Reports one purchased item: the fields become a single PurchaseItemModel in a one-element
    /// list, because the plugin's purchase call takes a list.
    /// </summary>
    public void purchase(
        string orderId,
        string productId,
        string productName,
        double price,
        int quantity,
        string currency,
        string category)
    {
        Debug.Log("Adbrix purchase " + name);

        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }

        IgaworksUnityPluginAOS.Adbrix.PurchaseItemModel itemModel = new IgaworksUnityPluginAOS.Adbrix.PurchaseItemModel(
			orderId, productId, productName, price, quantity, currency, category);

        List<IgaworksUnityPluginAOS.Adbrix.PurchaseItemModel> itemList = new List<IgaworksUnityPluginAOS.Adbrix.PurchaseItemModel>();
        {
            itemList.Add(itemModel);
        }

        IgaworksUnityPluginAOS.Adbrix.purchase(itemList);
    }

    //Live Ops
    public void ShowPopup(string spaceKey)
    {
        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }


        Debug.LogWarning("ShowPopup " + spaceKey);
        IgaworksUnityPluginAOS.LiveOps.showPopUp(spaceKey);
    }

    /// <summary>
    /// Turns the LiveOps push service on or off; InitAOS and InitIOS both call this with the saved
    /// preference.
    /// </summary>
    public void PushOnOff(bool isOn)
    {
        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }

        IgaworksUnityPluginAOS.LiveOps.enableService(isOn);
    }

    /// <summary>
    /// The deep link is parsed as JSON, and nothing happens if it yields no dictionary. An action
    /// of open with a name of shop closes every LiveOps popup and opens the cash store with the
    /// default list.
    /// </summary>
    private void ReceiveDeeplinkData(string deeplink)
    {
        Debug.Log("deep link data :::: " + deeplink);


        if (!(GlobalConfig.Instance.IsUseAdbrix))
        {
            Debug.LogWarning("Adbrix is not used.");
            return;
        }

        var dict = new JSONObject(deeplink).ToDictionary();

        if (dict == null)
            return;

        string strAction = dict["action"];
        string strName = dict["name"];

        if (strAction == "open" && strName == "shop")
        {
            IgaworksUnityPluginAOS.LiveOps.destroyAllPopups();
            TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT, false);
        }
    }
}
