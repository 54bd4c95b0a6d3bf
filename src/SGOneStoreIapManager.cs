/*
 * Bridges in-app purchases to One Store through a Java RequestAdapter object built on the current
 * Android activity. Init loads a two-way product map from the Billing CSV table and creates the
 * adapter. Requests go out through CallActivityFunction on the Android UI thread, and replies come
 * back as the callback methods. A purchase runs RequestPayment, then PaymentResponse, which saves
 * the reply in PlayerPrefs and starts consumption in SGBillingManager. RequestSubtractPoints and
 * its change_product_properties reply then start the recharge and clear the saved record. Input is
 * blocked while a reply is awaited and unblocked at the start of each callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SGOneStoreIapManager : TSingleton<SGOneStoreIapManager>
{
    /// <summary>
    /// Java class name of the adapter. It is also passed as CallActivityFunction's className, where
    /// it is only logged.
    /// </summary>
    private const string REQUEST_ADAPTER = "com.onestore.iap.unity.RequestAdapter";
    /// <summary>
    /// Set by Init and passed to the adapter constructor.
    /// </summary>
    private bool DEBUG_MODE;
    /// <summary>
    /// CheckNotConsumed returns false at once unless this is true.
    /// </summary>
    public bool IsConsumeMode = false;

    /// <summary>
    /// Stays empty unless Init runs on a REVOLTEST or REVOLLIVE server; it is sent with every
    /// adapter request.
    /// </summary>
    private string appId = string.Empty;

    /// <summary>
    /// Maps a game product ID to its One Store data; filled from the CSV and updated by store
    /// replies.
    /// </summary>
    private Dictionary<string, OnestoreItemData> onestoreItemDic = new Dictionary<string, OnestoreItemData>();
    /// <summary>
    /// Reverse map from a One Store product ID to a game product ID, used to resolve the IDs that
    /// store replies carry.
    /// </summary>
    private Dictionary<string, string> productNameDic = new Dictionary<string, string>();

    /// <summary>
    /// Java handles created in Init and released by Destroy.
    /// </summary>
    private AndroidJavaObject unityPlayer = null;
    private AndroidJavaObject currentActivity = null;
    private AndroidJavaObject onestoreIapManager = null;

    protected override void Awake()
    {
        if (FindObjectsOfType<SGOneStoreIapManager>().Length > 1)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// The app ID and product maps are set before the adapter exists, so later requests and replies
    /// can resolve IDs. If the activity is null, no adapter is made and CallActivityFunction skips
    /// every later request.
    /// </summary>
    public void Init(bool isDebug)
    {
        DEBUG_MODE = isDebug;

        ServerType type = GlobalConfig.Instance.GetServerType();

        if (type == ServerType.SGH2_REVOLTEST)
        {
            appId = "YOUR_ONESTORE_APP_ID";
        }
        else if (type == ServerType.SGH2_REVOLLIVE)
        {
            appId = "YOUR_ONESTORE_APP_ID";
        }

        LoadProductIdList();

        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (currentActivity != null)
        {
            onestoreIapManager = new AndroidJavaObject(REQUEST_ADAPTER,
                "SGOneStoreIapManager", currentActivity, DEBUG_MODE);
        }

        RequestPurchaseHistory(null);
    }

    /// <summary>
    /// Releases the three Java handles. This private method with no parameters is separate from
    /// UnityEngine.Object.Destroy, which Awake calls with a GameObject.
    /// </summary>
    private void Destroy()
    {
        if (unityPlayer != null)
        {
            unityPlayer.Dispose();
        }

        if (currentActivity != null)
        {
            currentActivity.Dispose();
        }

        if (onestoreIapManager != null)
        {
            onestoreIapManager.Dispose();
        }
    }

    /// <summary>
    /// Rebuilds both maps from the Billing rows whose BILL_REQ_CURRENT column equals 90. When two
    /// rows share a game product ID, the later row's One Store ID and price win, while the reverse
    /// map keeps the first game ID for a repeated One Store ID. Example: rows (P1, OS1) then (P1,
    /// OS2) leave P1 pointing at OS2, while OS1 and OS2 both map back to P1.
    /// </summary>
    public void LoadProductIdList()
    {
        onestoreItemDic.Clear();
        productNameDic.Clear();

        List<long> indexList = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_REQ_CURRENT", "90");

        for (int i = 0; i < indexList.Count; ++i)
        {
            long index = indexList[i];
            string productId = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", index);
            string onestoreId = CSVDataParser.Instance.GetCSVData("Billing", "BILL_TSTORE_PRODUCT_ID", index);
            long price = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", index);

            if (!onestoreItemDic.ContainsKey(productId))
            {
                onestoreItemDic[productId] = new OnestoreItemData();
            }

            onestoreItemDic[productId].onestoreID = onestoreId;
            onestoreItemDic[productId].price = price;

            if (!productNameDic.ContainsKey(onestoreId))
            {
                productNameDic.Add(onestoreId, productId);
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown game product ID.
    /// </summary>
    public OnestoreItemData GetOnestoreItemData(string productID)
    {
        if (onestoreItemDic.ContainsKey(productID))
        {
            return onestoreItemDic[productID];
        }

        return null;
    }

    /// <summary>
    /// Does nothing when not on Android or when Init made no adapter. The adapter method is posted
    /// to the activity's UI thread, so the try block covers only the posting, and the request
    /// itself runs after this method returns.
    /// </summary>
    private void CallActivityFunction(string className, string methodName, params object[] args)
    {
        if (Application.platform != RuntimePlatform.Android) return;
        if (onestoreIapManager == null) return;

        Debug.Log("Onestore: Using proxy for class: " + className + " method:" + methodName);

        try
        {
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                onestoreIapManager.Call(methodName, args);
            }));
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    /// <summary>
    /// Turns game product IDs into One Store IDs, skipping unknown ones, and asks for their
    /// purchase history; the reply reaches CommandResponse as request_purchase_history. A null list
    /// sends nothing, while an empty list sends an empty array.
    /// </summary>
    public void RequestPurchaseHistory(List<string> productNames)
    {
        List<string> onestoreIdList = new List<string>();
        if (productNames != null)
        {
            for (int i = 0; i < productNames.Count; i++)
            {
                string productName = productNames[i];

                if (onestoreItemDic.ContainsKey(productName))
                {
                    string onestoreId = onestoreItemDic[productName].onestoreID;
                    onestoreIdList.Add(onestoreId);
                }
            }

            CallActivityFunction(REQUEST_ADAPTER, "requestPurchaseHistory", true, appId, onestoreIdList.ToArray());
        }
    }

    /// <summary>
    /// Asks the store to change the product's properties with the subtract_points command;
    /// CommandResponse handles the reply as change_product_properties. An unknown product ID still
    /// sends the request, with an empty ID array.
    /// </summary>
    public void RequestSubtractPoints(string productID)
    {
        CSGamePacket.Instance.OnRequest_Log("RequestSubtractPoints:Begin " + productID, 30001);

        List<string> onestoreIdList = new List<string>();
        if (onestoreItemDic.ContainsKey(productID))
        {
            string onestoreId = onestoreItemDic[productID].onestoreID;
            onestoreIdList.Add(onestoreId);

            CSGamePacket.Instance.OnRequest_Log("RequestSubtractPoints: " + onestoreId, 30002);
        }

        CSGamePacket.Instance.OnRequest_Log("RequestSubtractPoints:Call subtract_points", 30003);
        CallActivityFunction(REQUEST_ADAPTER, "requestChangeProductProperties", true, "subtract_points", appId, onestoreIdList.ToArray());
        CSGamePacket.Instance.OnRequest_Log("RequestSubtractPoints:End " + appId, 30004);
    }

    // * UNITY CALLBACK
    public void CommandResponse(string response)
    {
		// Input is unblocked before any parsing, so an unhandled reply does not leave the UI
		// locked; only the SP00 branch blocks it again.
		CSUIManagerUtils.Instance.PreventInput(false);

        Debug.Log("OnestoreIAP--------------------------------------------------------");
        Debug.Log("OnestoreIAP[UNITY] CommandResponse >>> " + response);
        Debug.Log("OnestoreIAP--------------------------------------------------------");
        
		IapResponse.Response data = JsonUtility.FromJson<IapResponse.Response>(response);
        
		if (data == null)
			return;

        Debug.Log("OnestoreIAP>>> " + data.ToString());
        Debug.Log("OnestoreIAP--------------------------------------------------------");

        CSGamePacket.Instance.OnRequest_Log("CommandResponse:ResultCode " + data.result.code, 40001);

        // Purchase history reply: the loop trusts result.count, so the product list must hold at
        // least that many entries. Each One Store ID is mapped back through productNameDic to
        // update that item's type, kind and count, with count taken from validity.
        if (data.method == "request_purchase_history")
        {
            CSGamePacket.Instance.OnRequest_Log("CommandResponse:request_purchase_history", 40002);

            if (data.result.code == "0000")
            {
                int itemCount = data.result.count;
                if (itemCount > 0)
                {
                    var productList = data.result.product;

                    for (int i = 0; i < itemCount; i++)
                    {
                        string onestoreID = productList[i].id;
                        string type = productList[i].type;
                        string kind = productList[i].kind;
                        int count = productList[i].validity;
                        double price = productList[i].price;

                        string productName = productNameDic[onestoreID];

                        onestoreItemDic[productName].onestoreID = onestoreID;
                        onestoreItemDic[productName].type = type;
                        onestoreItemDic[productName].kind = kind;
                        onestoreItemDic[productName].count = count;
                    }
                }
            }
        }
        else if (data.method == "change_product_properties")
        {
            // Reply to RequestSubtractPoints; only the first product and its status code are used.
            CSGamePacket.Instance.OnRequest_Log("CommandResponse:change_product_properties ", 40003);
            if (data.result.code == "0000")
            {
                int itemCount = data.result.count;
                CSGamePacket.Instance.OnRequest_Log("CommandResponse:itemCount " + itemCount, 40013);
                if (itemCount > 0)
                {
                    var productList = data.result.product;

                    string consumeCode = productList[0].status.code;

                    CSGamePacket.Instance.OnRequest_Log("CommandResponse:product " + productList[0].id, 40004);
                    CSGamePacket.Instance.OnRequest_Log("CommandResponse:ConsumeCode " + consumeCode, 40005);

                    // Reads the purchase saved by PaymentResponse, because SP00 forwards its raw
                    // JSON and receipt to the recharge request.
                    string dataString = PlayerPrefsInfo.Instance.GetOnestorePurchase();
                    IapResponse.Response purchaseData = JsonUtility.FromJson<IapResponse.Response>(dataString);
                    CSGamePacket.Instance.OnRequest_Log("CommandResponse:purchaseData " + purchaseData.result.txid, 40006);

                    // SP00 blocks input again, updates the item and starts the recharge. SP01 and
                    // SP02 only drop the saved purchase, and any other code leaves it in place for
                    // CheckNotConsumed.
                    if (consumeCode == "SP00")
                    {
						CSUIManagerUtils.Instance.PreventInput(true);

                        {
                            string onestoreID = productList[0].id;
                            string type = productList[0].type;
                            string kind = productList[0].kind;
                            int count = productList[0].validity;
                            double price = productList[0].price;

                            string productName = productNameDic[onestoreID];

                            onestoreItemDic[productName].onestoreID = onestoreID;
                            onestoreItemDic[productName].type = type;
                            onestoreItemDic[productName].kind = kind;
                            onestoreItemDic[productName].count = count;
                        }

                        TSingleton<SGBillingManager>.Instance.RequestRechargeStart(LanvoTra.StoreType.ONESTORE, dataString, purchaseData.result.receipt);
                        // The record is deleted only after RequestRechargeStart has received its
                        // contents.
                        PlayerPrefsInfo.Instance.DeleteOnestorePurchaseInfo();
                    }
                    else if (consumeCode == "SP01")
                    {
                        PlayerPrefsInfo.Instance.DeleteOnestorePurchaseInfo();
                    }
                    else if (consumeCode == "SP02")
                    {
                        PlayerPrefsInfo.Instance.DeleteOnestorePurchaseInfo();
                    }
                }
                else
                {
                    CSGamePacket.Instance.OnRequest_Log("CommandResponse:itemZero ", 40007);
                }
            }
        }

        CSGamePacket.Instance.OnRequest_Log("CommandResponse:End", 40008);
    }

    // * UNITY CALLBACK
    public void CommandError(string message)
    {
        // Errors from history or property requests only unblock input and are logged; no item or
        // saved purchase changes.
        CSUIManagerUtils.Instance.PreventInput(false);

        Debug.Log("OnestoreIAP--------------------------------------------------------");
        Debug.Log("OnestoreIAP[UNITY] CommandError >>> " + message);
        Debug.Log("OnestoreIAP--------------------------------------------------------");

        var data = JsonUtility.FromJson<IapError.Error>(message);
        if (data == null)
            return;

        Debug.Log("OnestoreIAP>>> " + data.ToString());
        Debug.Log("OnestoreIAP--------------------------------------------------------");

        CSGamePacket.Instance.OnRequest_Log("CommandError:ResultCode " + data.errorCode, 50001);
    }

    /// <summary>
    /// Starts the purchase of a game product ID; an unknown ID sends nothing and leaves input
    /// unblocked. The developer payload is saved as the recent TID before the request, so the reply
    /// handlers can read it back.
    /// </summary>
    public void RequestPayment(string productID, string developerPayload)
    {
        CSGamePacket.Instance.OnRequest_Log("RequestPayment:Begin", 9001);

        string onestoreId = string.Empty;
        if (onestoreItemDic.ContainsKey(productID))
        {
            CSUIManagerUtils.Instance.PreventInput(true);

            onestoreId = onestoreItemDic[productID].onestoreID;

            CSGamePacket.Instance.OnRequest_Log("RequestPayment: " + onestoreId, 9002);
            CSGamePacket.Instance.OnRequest_Log("RequestPayment: " + developerPayload, 9003);

            PlayerPrefsInfo.Instance.SetOnestoreRecentTID(developerPayload);
            CallActivityFunction(REQUEST_ADAPTER, "requestPayment", appId, onestoreId, productID, developerPayload, string.Empty);
        }

        CSGamePacket.Instance.OnRequest_Log("RequestPayment:End", 9004);
    }

    /// <summary>
    /// Result 0000 with at least one product saves the whole reply JSON and starts consumption with
    /// the game product ID, the saved payload and the transaction ID. Result 9100 with no product
    /// deletes the payload through SGBillingManager and clears the saved record, and other codes
    /// are only logged.
    /// </summary>
    public void PaymentResponse(string response)
    {
        CSGamePacket.Instance.OnRequest_Log("PaymentResponse:Begin", 10001);

        CSUIManagerUtils.Instance.PreventInput(false);

        Debug.Log("OnestoreIAP--------------------------------------------------------");
        Debug.Log("OnestoreIAP[UNITY] PaymentResponse >>> " + response);
        Debug.Log("OnestoreIAP--------------------------------------------------------");

        var data = JsonUtility.FromJson<IapResponse.Response>(response);

        Debug.Log("OnestoreIAP>>> " + data.ToString());
        Debug.Log("OnestoreIAP--------------------------------------------------------");

        CSGamePacket.Instance.OnRequest_Log("PaymentResponse:" + data.result.code, 10002);

        bool hasProduct = false;
        if (data.result.code == "0000")
        {
            int itemCount = data.result.count;
            if (itemCount > 0)
            {
				CSUIManagerUtils.Instance.PreventInput(true);

                hasProduct = true;

                var productList = data.result.product;
                string productId = string.Empty;
                {
                    productId = productList[0].id;

                    // The reply's One Store ID is mapped back to the game product ID, the key used
                    // by onestoreItemDic and SGBillingManager.
                    string productName = productNameDic[productId];

                    onestoreItemDic[productName].count = productList[0].validity;
                }


                string developerPayload = PlayerPrefsInfo.Instance.GetOnestoreRecentTID();

                // Saving the reply before RequestConsumeStart lets CheckNotConsumed find this
                // purchase and restart its consumption while the record still exists.
                PlayerPrefsInfo.Instance.SetOnestorePurchase(response);

                CSGamePacket.Instance.OnRequest_Log("PaymentResponse: " + data.result.txid, 10003);
                TSingleton<SGBillingManager>.Instance.RequestConsumeStart(LanvoTra.StoreType.ONESTORE, productNameDic[productId], developerPayload, data.result.txid);

                CSGamePacket.Instance.OnRequest_Log("PaymentResponse:After RequestConsumeStart " + productNameDic[productId], 10013);
                CSGamePacket.Instance.OnRequest_Log("PaymentResponse:After " + response.Length, 10023);
            }
        }

        if (!hasProduct)
        {
            if (data.result.code == "9100")
            {
                string developerPayload = PlayerPrefsInfo.Instance.GetOnestoreRecentTID();
                TSingleton<SGBillingManager>.Instance.RequestDeletedeveloperPayload(developerPayload);
                PlayerPrefsInfo.Instance.DeleteOnestorePurchaseInfo();

                CSGamePacket.Instance.OnRequest_Log("PaymentResponse:After RequestDeletedeveloperPayload", 10004);
            }
            else
            {
                CSGamePacket.Instance.OnRequest_Log("PaymentResponse:After RequestDeletedeveloperPayload", 10005);
            }
        }

        CSGamePacket.Instance.OnRequest_Log("PaymentResponse:End", 10006);
    }

    /// <summary>
    /// Payment failures only unblock input and are logged; the saved recent TID is kept.
    /// </summary>
    public void PaymentError(string message)
    {
        CSGamePacket.Instance.OnRequest_Log("PaymentResponse:Begin", 20001);

        CSUIManagerUtils.Instance.PreventInput(false);

        Debug.Log("OnestoreIAP--------------------------------------------------------");
        Debug.Log("OnestoreIAP[UNITY] PaymentError >>> " + message);
        Debug.Log("OnestoreIAP--------------------------------------------------------");

        var data = JsonUtility.FromJson<IapError.Error>(message);
        if (data == null)
        {
            Debug.Log("PaymentError Null");
            return;
        }

        CSGamePacket.Instance.OnRequest_Log("PaymentResponse:" + data.errorMessage, 20002);

        Debug.Log("OnestoreIAP>>> " + data.ToString());
        Debug.Log("OnestoreIAP--------------------------------------------------------");
    }

    /// <summary>
    /// Verification replies, like verification errors below, only unblock input and are parsed and
    /// logged.
    /// </summary>
    public void ReceiptVerificationResponse(string result)
    {
		CSUIManagerUtils.Instance.PreventInput(false);

        Debug.Log("OnestoreIAP--------------------------------------------------------");
        Debug.Log("OnestoreIAP[UNITY] ReceiptVerificationResponse >>> " + result);
        Debug.Log("OnestoreIAP--------------------------------------------------------");
        var data = JsonUtility.FromJson<IapVerifyReceipt.VerifyReceipt>(result);
        Debug.Log("OnestoreIAP>>> " + data.ToString());
        Debug.Log("OnestoreIAP--------------------------------------------------------");
    }

    public void ReceiptVerificationError(string message)
    {
		CSUIManagerUtils.Instance.PreventInput(false);

        Debug.Log("OnestoreIAP--------------------------------------------------------");
        Debug.Log("OnestoreIAP[UNITY] ReceiptVerificationError >>> " + message);
        Debug.Log("OnestoreIAP--------------------------------------------------------");
        var data = JsonUtility.FromJson<IapError.Error>(message);
        Debug.Log("OnestoreIAP>>> " + data.ToString());
        Debug.Log("OnestoreIAP--------------------------------------------------------");
    }

    /// <summary>
    /// Returns true whenever consume mode is on and a saved purchase string exists, even when its
    /// product count is zero. With products, consumption of the first product is restarted with the
    /// saved payload, and input stays blocked.
    /// </summary>
    public bool CheckNotConsumed()
    {
        CSGamePacket.Instance.OnRequest_Log("CheckNotConsumed:Begin", 50001);

		CSUIManagerUtils.Instance.PreventInput(false);

        bool hasItem = false;
        if (!Instance.IsConsumeMode)
        {
            return hasItem;
        }

        string dataString = PlayerPrefsInfo.Instance.GetOnestorePurchase();
        if (!string.IsNullOrEmpty(dataString))
        {
			CSUIManagerUtils.Instance.PreventInput(true);

            hasItem = true;
            IapResponse.Response data = JsonUtility.FromJson<IapResponse.Response>(dataString);

            int itemCount = data.result.count;
            if (itemCount > 0)
            {
                var productList = data.result.product;
                string productID = productList[0].id;

                string developerPayload = PlayerPrefsInfo.Instance.GetOnestoreRecentTID();

                string productName = productNameDic[productID];

                TSingleton<SGBillingManager>.Instance.RequestRestartConsumption(LanvoTra.StoreType.ONESTORE, productName, developerPayload);

                CSGamePacket.Instance.OnRequest_Log("CheckNotConsumed:Restart " + productName + data.result.txid, 50002);
            }
        }
        else
        {
            CSGamePacket.Instance.OnRequest_Log("CheckNotConsumed:", 50003);
        }

        CSGamePacket.Instance.OnRequest_Log("CheckNotConsumed:End", 50004);
        return hasItem;
    }

    /// <summary>
    /// Per-product data: onestoreID and price come from the CSV, while type, kind and count come
    /// from store replies, with count taken from the reply's validity field.
    /// </summary>
    public class OnestoreItemData
    {
        public string onestoreID;
        public string type;
        public string kind;
        public int count;
        public double price;
    }
}
