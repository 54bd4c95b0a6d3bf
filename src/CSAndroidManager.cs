using System;
using System.Text;
using UnityEngine;

public class CSAndroidManager : MonoBehaviour
{

    static CSAndroidManager _instance = null;

    static AndroidJavaObject m_AndroidJavaObject;

    public static CSAndroidManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CSAndroidManager>();
                if (_instance == null)
                {
                    GameObject obj = new GameObject("CSAndroidManager");
                    _instance = obj.AddComponent<CSAndroidManager>();
                    DontDestroyOnLoad(_instance.gameObject);
                }

                _instance.Init();
            }

            return _instance;
        }
    }

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
    }

    void Init()
    {
        AndroidJavaClass activityClass = new AndroidJavaClass("com.sg.android.plugin.MainActivity");
        m_AndroidJavaObject = activityClass.CallStatic<AndroidJavaObject>("GetInstance");

    }

    private static bool _isRequestChargeGold = false;

    public bool IsRequestChargeGold
    {
        get
        {
            return _isRequestChargeGold;
        }

        set
        {
            _isRequestChargeGold = value;
        }
    }

    public string GetTStoreApplicaionID()
    {
        ServerType serverType = GlobalConfig.Instance.GetServerType();

        return null;

    }

    public string GetBase64EncodedPublicKey()
    {
        string[] base64EncodedPublicKey = new string[24];
        ServerType serverType = GlobalConfig.Instance.GetServerType();

        StringBuilder sb = new StringBuilder(512);
        for (int i = 0; i < base64EncodedPublicKey.Length; i++)
        {
            if (i == 2 || i == 3 || i == 10 || i == 13 || i == 14) // i != 2,3,10,13,14
            {
                continue;

            }
            sb.Append(base64EncodedPublicKey[i]);
        }

        return sb.ToString();
    }

    string GetNStoreAppCode()
    {
        return null;
    }

    string GetNStoreIapKey()
    {
        return null;
    }

    public void InitSgPlugin()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        CallActivityFunction("InitSgPlugin", new object[] { GlobalConfig.Instance.StoreType.ToString(), CSUtils.IsDebug().ToString() });
#endif
    }

    public void InitGoogleBilling()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox InitBilling");
        }

#if UNITY_ANDROID && !UNITY_EDITOR
     
        IsRequestChargeGold = true;
        CallActivityFunction("InitBilling", new object[]{
                        GetBase64EncodedPublicKey()
                });
#endif
    }

    public void ProducDetails()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox ProducDetails");
        }

#if UNITY_ANDROID && !UNITY_EDITOR

		IsRequestChargeGold = true;
        CallActivityFunction("ProducDetails");

#endif
    }

    public void Purchase(string sku, string payload)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox Purchase " + sku + " " + payload);
        }
        
#if UNITY_ANDROID && !UNITY_EDITOR

	    IsRequestChargeGold = true;
        CallActivityFunction("Purchase", new object[]{
                        sku,
                        payload
                });
#endif
    }

    public void Consume(string sku)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox Consume " + sku);
        }

#if UNITY_ANDROID && !UNITY_EDITOR
	
		IsRequestChargeGold = true;
        CallActivityFunction("Consume", new object[]{
                        sku
                });
#endif
    }



    public void InitTstoreBilling()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox InitTStoreInitBilling");
        }
    }
    public void RequestTstorePayment(string productID, string transactionID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox RequestTstorePayment");
        }

#if UNITY_ANDROID && !UNITY_EDITOR

	    IsRequestChargeGold = true;
        CallActivityFunction("RequestTstorePayment", new object[]{
                        productID,
                        transactionID
                });
#endif
    }

    public void RequestTstorePurchaseHistory(string productID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox RequestTstorePurchaseHistory " + productID);
        }

#if UNITY_ANDROID && !UNITY_EDITOR
        IsRequestChargeGold = true;
        CallActivityFunction("RequestTstoreCommand", new object[]{
                "request_purchase_history",
                productID
        });
#endif
    }

    public void RequestTstorePurchaseAllHistory()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox RequestTstorePurchaseHistory");
        }
#if UNITY_ANDROID && !UNITY_EDITOR

        IsRequestChargeGold = true;
        CallActivityFunction("RequestTstoreCommand", new object[]{
                "request_purchase_history",
                String.Empty
        });
#endif
    }


    public void RequestTstoreChangeProductProperties(string productID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox RequestTstoreChangeProductProperties " + productID);
        }
#if UNITY_ANDROID && !UNITY_EDITOR
        IsRequestChargeGold = true;
        CallActivityFunction("RequestTstoreCommand", new object[]{
                "change_product_properties",
                productID
        });
#endif
    }




    public void InitOnlyNstoreBilling()
    {
#if UNITY_ANDROID && !UNITY_EDITOR

        CallActivityFunction("InitNstoreInitBilling", new object[]{
                        GetNStoreAppCode(),
                        GetNStoreIapKey()
                });
#endif

    }

    public void InitNstoreCheckLicense()
    {

#if UNITY_ANDROID && !UNITY_EDITOR
        CallActivityFunction("InitNstoreCheckLicense", new object[]{
                        GetNStoreAppCode(),
                        GetNStoreIapKey()
                });
#endif
    }

    public void InitNstoreBilling()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        CallActivityFunction("InitNstoreInitBilling");
#endif


    }

    public void RequestNstorePurchase(string productID, string extra, int price)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox RequestNstorePurchase");
        }

#if UNITY_ANDROID && !UNITY_EDITOR

	    IsRequestChargeGold = true;
        CallActivityFunction("RequestNstorePurchase", new object[]{
                        productID,
                        extra,
                        price
                });
#endif    
    }

    public void RequestNstoreConsume(string productID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox RequestNstoreConsume");
        }

#if UNITY_ANDROID && !UNITY_EDITOR

	    IsRequestChargeGold = true;
        CallActivityFunction("RequestNstoreConsume", new object[]{
                        productID
                });
#endif


    }

    public void RequestNstoreProdcutInfo(string productID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox RequestNstoreProdcutInfo " + productID);
        }
#if UNITY_ANDROID && !UNITY_EDITOR

	    IsRequestChargeGold = true;
        CallActivityFunction("RequestNstoreProductInfo", new object[]{
                        productID
                });

#endif

    }

    public void OnSGUnityLog(string strLog)
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        CallActivityFunction("SGToastLog", new object[]{
                        strLog
                });
#endif

    }
    public void SGToast(string strToast)
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        CallActivityFunction("SGToast", new object[]{
                        strToast
                });
#endif
    }

    public void OnDebug(string log)
    {
        Debug.Log("quietfox " + log);
    }

    public void OnInventoryFinishedCallBack(String data)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnInventoryFinishedCallBack");
        }
        CSAndroidBillingManager.Instance.AddPurchasesData(data);
        IsRequestChargeGold = false;
    }

    public void OnInventoryOriginJsonFinishedCallBack(String data)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnInventoryOriginJsonFinishedCallBack");
        }
        CSAndroidBillingManager.Instance.AddPurchasesInOriginJsonData(data);
        IsRequestChargeGold = false;
    }

    public void OnInventorySignatureFinishedCallBack(String data)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnInventorySignatureFinishedCallBack");
        }
        CSAndroidBillingManager.Instance.AddPurchasesInSignatureData(data);
        IsRequestChargeGold = false;
    }

    public void OnPurchaseFinishedCallBack(String data)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnPurchaseFinishedCallBack");
        }
        CSAndroidBillingManager.Instance.AddPurchaseData(data);
        IsRequestChargeGold = false;
    }

    public void OnConsumeFinishedCallBack(String data)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnConsumeFinishedCallBack");
        }
        CSAndroidBillingManager.Instance.DeletePurchaseData(data);
        IsRequestChargeGold = false;
    }

    public void OnInitBillingResult(String result) //InitBilling 의 리턴
    {
        IsRequestChargeGold = false;
        int resultValue = (int)LanvoTra.CSVStream.GetInt(result);
        Debug.LogError((CSAndroidBillingManager.BILLING_RESPONSE_RESULT)resultValue);

    }

    public void OnProducDetailsResult(String result) //ProducDetails  의 리턴
    {
        IsRequestChargeGold = false;
        int resultValue = (int)LanvoTra.CSVStream.GetInt(result);
        Debug.LogError((CSAndroidBillingManager.BILLING_RESPONSE_RESULT)resultValue);
    }

    public void OnPurchaseResult(String result) //Purchase 의 리턴
    {
        IsRequestChargeGold = false;
        int resultValue = (int)LanvoTra.CSVStream.GetInt(result);
        Debug.LogError((CSAndroidBillingManager.BILLING_RESPONSE_RESULT)resultValue);
    }

    public void OnConsumeResult(String result) //Consume   의 리턴
    {
        IsRequestChargeGold = false;
        int resultValue = (int)LanvoTra.CSVStream.GetInt(result);
        Debug.LogError((CSAndroidBillingManager.BILLING_RESPONSE_RESULT)resultValue);

    }

    public void OnReponsePayment(String response)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnReponsePayment");
        }

        CSAndroidBillingManager.Instance.AddTstorePurchaseData(response);
        IsRequestChargeGold = false;
    }



    public void OnProductProperties(String response)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnProductProperties");
        }

        CSAndroidBillingManager.Instance.DeleteTstorePurchasData(response);
        IsRequestChargeGold = false;
    }

    public void OnResposeCommand(String message)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnResposeCommand");
        }

        if (CSUtils.IsDebug())
        {
            Debug.Log(message);
        }
        IsRequestChargeGold = false;
    }

    public void OnResposeResult(String message)
    {
        CSAndroidBillingManager.Instance.OnResposeResultData(message);
        IsRequestChargeGold = false;
    }

    public void OnReciveNstoreCheckLicense(String message)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnReciveNstoreCheckLicense " + message);
        }


        if (message == "true")
        {
            InitNstoreBilling();
        }
        else
        {
            Application.Quit();
        }
    }
    public void OnReciveNstorePurchaseInit(String message)
    {

        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnReciveNstorePurchaseInit");
        }

		if (CSUtils.IsDebug())
        {
            Debug.Log(message);
        }
        
        CSAndroidBillingManager.Instance.AddNstorePurchaseData(message, true);
        IsRequestChargeGold = false;
    }
    public void OnReciveNstorePurchaseSucess(String message)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnReciveNstorePurchaseSucess");
        }

        if (CSUtils.IsDebug())
        {
            Debug.Log(message);
        }

        
        CSAndroidBillingManager.Instance.AddNstorePurchaseData(message, false);
        IsRequestChargeGold = false;

    }

    public void OnReciveNstorePurchaseFail(String message)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnReciveNstorePurchaseFail");
        }

		if (CSUtils.IsDebug())
        {
            Debug.Log(message);
        }


        IsRequestChargeGold = false;
    }

    public void OnReceiveNstoreInfo(String message)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnReceiveNstoreInfo");
        }
        if (CSUtils.IsDebug())
        {
            Debug.Log(message);
        }
        IsRequestChargeGold = false;
    }

    public void OnReceiveNstoreConsume(String productID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnReceiveNstoreConsume");
        }

		if (CSUtils.IsDebug())
        {
            Debug.Log(productID);
        }
        
        CSAndroidBillingManager.Instance.DeleteNstorePurchasData(productID);
        IsRequestChargeGold = false;
    }

    public void OnReceiveNstoreError(String message)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("quietfox OnReceiveNstoreError");
        }

		if (CSUtils.IsDebug())
        {
            Debug.Log(message);
        }
        CSAndroidBillingManager.Instance.OnNStoreResposeResultData(message);
        IsRequestChargeGold = false;
    }
    static void CallActivityFunction(string methodName, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        try
        {
            m_AndroidJavaObject.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                m_AndroidJavaObject.Call(methodName, args);

            }));
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }
}
