/*
 * Drives iOS sign-in and purchases. Game Center authentication turns a player signature into a
 * token-login request. Purchases run through either a native StoreKit path (PaymentManager plus
 * local receipt retrieval) or a Unity IAP path built from the IStoreListener methods. Both
 * purchase paths map game ids from the Billing CSV table to App Store ids, wrap the receipt as
 * JSON under "receipt-data", and pass it with a transaction id to
 * SGBillingManager.RequestRechargeStart. The purchase methods look ids up in appstoreNameDic, so
 * that map must be filled first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using LanvoTra;

using SA.IOSNative.StoreKit;
using SA.IOSNative.Security;
using Result = SA.Common.Models.Result;

public class SGAppleManager : TSingleton<SGAppleManager>, IStoreListener
{
    /// <summary>
    /// Set on the first InitGameCenter call, so GameCenterManager.Init and its preloader run only
    /// once.
    /// </summary>
    bool _IsInitGameCenter = false;
    public bool IsInitGameCenter { get { return _IsInitGameCenter; } }
    bool _IsLoggedIn = false;

	// iAP
	private IStoreController _StoreController = null;
	private IExtensionProvider _StoreExtensionProvider = null;

	bool _IsStoreLoaded = false;
    string _CurTransactionId = string.Empty;

	#region Dictionary
	/// <summary>
	/// Maps game product id to App Store id, and productNameDic holds the reverse. Each map keeps
	/// the first row seen for a key: rows p1→a and then p1→b leave only p1→a here, but add both
	/// a→p1 and b→p1 to the reverse map.
	/// </summary>
	Dictionary<string, string> appstoreNameDic = new Dictionary<string, string>();
	Dictionary<string, string> productNameDic = new Dictionary<string, string>();
#endregion
	/// <summary>
	/// Every instance that wakes while another already exists destroys its own GameObject. The one
	/// that remains survives scene loads.
	/// </summary>
	protected override void Awake()
    {
        if (FindObjectsOfType<SGAppleManager>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Init()
    {
        // Each call adds both handlers again, so after two calls every auth or signature event
        // runs its handler twice.
        GameCenterManager.OnAuthFinished += OnAuthFinished;
        GameCenterManager.OnPlayerSignatureRetrieveResult += OnPlayerSignatureRetrieveResult;
    }

    #region GameCenter
    public void InitGameCenter()
    {
        if (!_IsInitGameCenter)
        {
            // The preloader shown here is hidden in OnAuthFinished, whatever the authentication
            // outcome.
            IOSNativeUtility.ShowPreloader();
            
            GameCenterManager.Init();
    
            if(CSUtils.IsDebug()) Debug.Log("Init Game Center");
            _IsInitGameCenter = true;
        }
    }

    public void Connection()
    {
        if (GameCenterManager.IsPlayerAuthenticated)
        {
            // OnPlayerSignatureRetrieveResult hides this preloader on both success and failure.
            IOSNativeUtility.ShowPreloader();
            if(CSUtils.IsDebug()) Debug.Log("GameCenter IsPlayerAuthenticated True");
            GameCenterManager.RetrievePlayerSignature();
        }
        else
        {
            if(CSUtils.IsDebug()) Debug.Log("GameCenter IsPlayerAuthenticated False");
            IOSNativePopUpManager.showMessage(CSUtils.GetLocalString("SGAppleManager__1"), CSUtils.GetLocalString("SGAppleManager__2"));
        }
    }

    public void LogOut()
    {
        _IsLoggedIn = false;
    }

    void OnAuthFinished(Result res)
    {
        if (res.IsSucceeded)
        {
            if(CSUtils.IsDebug()) Debug.Log("Game Center Player authentication Succeeded");
        }
        else
        {
            IOSNativePopUpManager.showMessage("Game Center", "Player authentication failed");
        }
        IOSNativeUtility.HidePreloader();
    }

    void OnPlayerSignatureRetrieveResult(GK_PlayerSignatureResult result)
    {
        if(CSUtils.IsDebug()) Debug.Log("OnPlayerSignatureRetrieveResult");

        if (result.IsSucceeded)
        {
            string AUTH = string.Empty;

			GameCenterAuth newData = new GameCenterAuth();
			newData.playerId = GameCenterManager.Player.Id;
			newData.bundleId = Application.identifier;
			newData.publicKeyUrl = result.PublicKeyUrl;
			// Signature and salt arrive as raw bytes and are Base64-encoded so they fit the JSON
			// string fields.
			newData.signature = System.Convert.ToBase64String(result.Signature);
			newData.salt = System.Convert.ToBase64String(result.Salt);
			newData.timestamp = result.Timestamp;

            AUTH = JsonUtility.ToJson(newData);
            
            if (CSUtils.IsDebug())
            {
                Debug.Log("PublicKeyUrl: " + result.PublicKeyUrl);
                Debug.Log("Signature: " + System.Convert.ToBase64String(result.Signature));
                Debug.Log("Salt: " + System.Convert.ToBase64String(result.Salt));
                Debug.Log("Timestamp: " + result.Timestamp);
                Debug.Log("jsonData: " + AUTH);
            }

            // Percent-encodes the whole JSON text before it goes to the token login request.
            // Quotes, braces and the Base64 characters '+', '/' and '=' all become %XX escapes.
            AUTH = System.Uri.EscapeDataString(AUTH);

			CSLoginConnector.Instance.RequestTokenLogin(TokenPlatform.SG_PLATFORM_GAMECENTER, AUTH, string.Empty);
		}
		else
		{
            // On signature failure, the stored login type is reset to NONE and no token login is
            // requested.
            PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.NONE);
            
            if (CSUtils.IsDebug())
            {
                Debug.Log("Error code: " + result.Error.Code);
                Debug.Log("Error description: " + result.Error.Message);
                
            }
        }

        IOSNativeUtility.HidePreloader();
    }
    #endregion

    #region StoreKit

    public void LoadStore()
    {
        // Returns early when the native store already reports loaded, so repeat calls do not
        // reload it.
        if (PaymentManager.Instance.IsStoreLoaded)
        {
            return;
        }

        PaymentManager.Instance.LoadStore(false);
    }

    public void RequestPurchase(string productId)
    {
        if (!PaymentManager.Instance.IsStoreLoaded)
        {
            if(CSUtils.IsDebug()) Debug.Log("IsStoreLoaded : " + PaymentManager.Instance.IsStoreLoaded);
            return;
        }
        
		// productId must be a key filled from the Billing table. An unknown id makes the indexer
		// throw KeyNotFoundException, and this method does not catch it.
		string appstoreProductId = appstoreNameDic[productId];

        if (!PaymentManager.Instance.IsInAppPurchasesEnabled)
        {
            if(CSUtils.IsDebug()) Debug.Log("IsInAppPurchasesEnabled : " + PaymentManager.Instance.IsInAppPurchasesEnabled);
            return;
        }
        
        if (PaymentManager.Instance.IsStoreLoaded)
        {
            if(CSUtils.IsDebug()) Debug.Log("[purchase] productId : " + appstoreProductId);

            // Input stays blocked until OnTransactionComplete re-enables it. For purchased or
            // restored transactions, RequestVerify blocks input again until FinishPurchase
            // releases it.
            CSUIManagerUtils.Instance.PreventInput(true);
            PaymentManager.Instance.BuyProduct(appstoreProductId);
        }
    }
    
    public void FinishPurchase(string productId)
    {
        if (!PaymentManager.Instance.IsStoreLoaded)
        {
            if(CSUtils.IsDebug()) Debug.Log("IsStoreLoaded : " + PaymentManager.Instance.IsStoreLoaded);
            return;
        }
        
		// Uses the same game-id mapping as RequestPurchase, so the native transaction is finished
		// under the mapped App Store id.
		string appstoreProductId = appstoreNameDic[productId];

        PaymentManager.Instance.FinishTransaction(appstoreProductId);

        // The stored transaction id is cleared only after the transaction is finished, and the
        // input block taken for verification is then released.
        _CurTransactionId = string.Empty;

        CSUIManagerUtils.Instance.PreventInput(false);

        if (CSUtils.IsDebug())
        {
            string log = "FinishPurchase " + appstoreProductId;
            Debug.Log(log);
            
            CSTextQueue.Instance.AddQueue(log, Vector3.zero, Color.white, 4f, 0f, 170f, 24);
            CSTextQueue.Instance.PlayQueue();
        }
    }

    public void RequestVerify()
    {
        if (!PaymentManager.Instance.IsStoreLoaded)
        {
            if(CSUtils.IsDebug()) Debug.Log("IsStoreLoaded : " + PaymentManager.Instance.IsStoreLoaded);
            return;
        }

        // Input stays blocked while the receipt is fetched and sent. In this class, FinishPurchase
        // is the step that releases it.
        CSUIManagerUtils.Instance.PreventInput(true);

        ISN_Security.Instance.RetrieveLocalReceipt();
    }

    /// <summary>
    /// This is the native StoreKit restore, separate from RestorePurchases below, which goes
    /// through Unity IAP.
    /// </summary>
    public void RestorePurchase()
    {
        if (!PaymentManager.Instance.IsStoreLoaded)
        {
            if(CSUtils.IsDebug()) Debug.Log("IsStoreLoaded : " + PaymentManager.Instance.IsStoreLoaded);
            return;
        }
        
        PaymentManager.Instance.RestorePurchases();
    }

    // AddProduct
    void AddAppStoreProducts()
    {
		// Both maps are cleared first, so only the rows returned below for the ANDROID_IOS sale
		// type are mapped.
		appstoreNameDic.Clear();
		productNameDic.Clear();

		long saleType = (long)BIL_ITEM_SALE_TYPE.ANDROID_IOS;
		// Each returned value is used as the row key for GetCSVData below, which reads the game id
		// and the iOS id from the same row.
		List<long> list = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_REQ_CURRENT", saleType.ToString());

		for (int i = 0; i < list.Count; i++)
		{
			string productId = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", list[i]);
			string appStoreId = CSVDataParser.Instance.GetCSVData("Billing", "BILL_IOS_PRODUCT_ID", list[i]);

			if (!appstoreNameDic.ContainsKey(productId))
			{
				appstoreNameDic.Add(productId, appStoreId);
			}

			if (!productNameDic.ContainsKey(appStoreId))
			{
				productNameDic.Add(appStoreId, productId);
			}

			// Every row's App Store id is registered with the native store, even when its key was
			// already present in the maps.
			PaymentManager.Instance.AddProductId(appStoreId);
		}
    }

    /// <summary>
    /// Sets _IsStoreLoaded only on success. A failure only logs its code and message.
    /// </summary>
    private void OnStoreKitInitComplete(Result result)
    {
        if (result.IsSucceeded)
        {
            int availableProductsCount = 0;

            // The count of available products is used only for the debug log.
            foreach (SA.IOSNative.StoreKit.Product product in PaymentManager.Instance.Products)
            {
                if (product.IsAvailable)
                {
                    availableProductsCount++;
                }
            }

            if(CSUtils.IsDebug()) Debug.Log("Init Succeeded Available products count: " + availableProductsCount);

            _IsStoreLoaded = true;
        }
        else
        {
            if(CSUtils.IsDebug()) Debug.Log("Init Failed:" + result.Error.Code + " / " + result.Error.Message);
        }
    }

    private void OnTransactionComplete(PurchaseResult result)
    {
        // Input is released for every state, including Deferred and Failed, before the state is
        // handled.
        CSUIManagerUtils.Instance.PreventInput(false);
        if(CSUtils.IsDebug()) ISN_Logger.Log("OnTransactionComplete: " + result.ProductIdentifier, LogType.Log);
        if(CSUtils.IsDebug()) ISN_Logger.Log("OnTransactionComplete: state: " + result.State, LogType.Log);

        switch (result.State)
        {
            case PurchaseState.Purchased:
			if (CSUtils.IsDebug()) ISN_Logger.Log("OnTransactionComplete ApplicationUsername: " + result.ApplicationUsername, LogType.Log);

            // Kept so HandleOnReceiptLoaded can send it with the receipt. FinishPurchase clears
            // it.
            _CurTransactionId = result.TransactionIdentifier;

			RequestVerify();
            break;

		    case PurchaseState.Restored:
            if (CSUtils.IsDebug()) ISN_Logger.Log("OnTransactionComplete ApplicationUsername: " + result.ApplicationUsername, LogType.Log);

            _CurTransactionId = result.TransactionIdentifier;

            RequestVerify();
            break;

            // A deferred transaction only reaches the response log line below.
            case PurchaseState.Deferred:
            break;

            case PurchaseState.Failed:
            if(CSUtils.IsDebug()) ISN_Logger.Log("Transaction failed with error, code: " + result.Error.Code, LogType.Log);
            if(CSUtils.IsDebug()) ISN_Logger.Log("Transaction failed with error, description: " + result.Error.Message, LogType.Log);
            break;
        }

        if (result.State == PurchaseState.Failed)
        {
            if(CSUtils.IsDebug()) ISN_Logger.Log("Transaction Failed Error code: " + result.Error.Code + "\nError description:" + result.Error.Message, LogType.Log);
        }
        else
        {
            if(CSUtils.IsDebug()) ISN_Logger.Log("Store Kit Response product " + result.ProductIdentifier + " state: " + result.State, LogType.Log);
        }
    }

    /// <summary>
    /// Shows a popup for both outcomes, and a failure puts its error code in the title.
    /// </summary>
    private void OnRestoreComplete(RestoreResult res)
    {
        if (res.IsSucceeded)
        {
            IOSNativePopUpManager.showMessage("Success", "Restore Compleated");
        }
        else
        {
            IOSNativePopUpManager.showMessage("Error: " + res.Error.Code, res.Error.Message);
        }
    }

    #region Receipt
    void HandleOnReceiptLoaded(ISN_LocalReceiptResult result)
    {  
        // With no local receipt, a refresh is requested instead. HandleOnReceiptRefreshComplete
        // retries the retrieval only when the refresh succeeds.
        if (result.Receipt != null) 
        {
            byte[] receipt = result.Receipt;

            // The receipt bytes are Base64-encoded and wrapped as {"receipt-data": ...}, the same
            // shape ProcessPurchase builds on the Unity IAP path.
            string encodedReceipt = System.Convert.ToBase64String(receipt);

            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("receipt-data", encodedReceipt);

            string payload = MiniJson.Serialize(dict);
            
            if(CSUtils.IsDebug()) Debug.Log("receipt data length: " + payload.Length);
            SGBillingManager.Instance.RequestRechargeStart(StoreType.SG_IOS_APPSTORE, payload, _CurTransactionId);
        } 
        else 
        {
            ISN_Security.Instance.StartReceiptRefreshRequest();
        }
    }

    void HandleOnReceiptRefreshComplete(Result res) 
    { 
        if(CSUtils.IsDebug()) Debug.Log(res.IsSucceeded);
        if (res.IsSucceeded) 
        {
            ISN_Security.Instance.RetrieveLocalReceipt();
        }
    }
    #endregion
    #endregion
    #region IAP 


	public void InitIAP()
	{
		// Skips setup once OnInitialized has stored a controller.
		if (_StoreController == null)
		{
			InitializePurchasing();
		}
	}




    /// <summary>
    /// Initialize IAP in IOS
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        // Started here and ended in OnInitialized or OnInitializeFailed, whichever the
        // asynchronous setup reports.
        TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


		long saleType = (long)BIL_ITEM_SALE_TYPE.ANDROID_IOS;
		List<long> list = CSVDataParser.Instance.GetColumnSameList("Billing", "BILL_REQ_CURRENT", saleType.ToString());

		// Unlike AddAppStoreProducts, this loop does not clear the maps, so keys mapped by an
		// earlier fill keep their first value.
		for (int i = 0; i < list.Count; i++)
		{
			string productId = CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", list[i]);
			string appStoreId = CSVDataParser.Instance.GetCSVData("Billing", "BILL_IOS_PRODUCT_ID", list[i]);

			if (!appstoreNameDic.ContainsKey(productId))
			{
				appstoreNameDic.Add(productId, appStoreId);
			}

			if (!productNameDic.ContainsKey(appStoreId))
			{
				productNameDic.Add(appStoreId, productId);
			}

			// Every product is registered as Consumable under its App Store id, which serves both
			// as the generic id and as the Apple store-specific id.
			builder.AddProduct(appStoreId, ProductType.Consumable, new IDs() { { appStoreId, AppleAppStore.Name } });
		}

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return _StoreController != null && _StoreExtensionProvider != null;
    }


    /// <summary>
    /// Buy Product In IOS
    /// </summary>
    /// <param name="productId"></param>
    public void BuyProductID(string productId)
    {
        // Each failure branch below ends the preloader. When a purchase starts, the preloader
        // stays on until OnPurchaseFailed or ConfirmPendingPurchase ends it.
        TSingleton<CSLoadingEffect>.Instance.PreLoaderStart();
        // If Purchasing has been initialized ...
        try
        {
            if (IsInitialized())
            {
                UnityEngine.Debug.Log("BuyProductID Start. Product: " + productId);
				// An unknown game id throws KeyNotFoundException here, and the catch below turns
				// it into a logged failure.
				string appstoreProductId = appstoreNameDic[productId];

                // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
                UnityEngine.Purchasing.Product product = _StoreController.products.WithID(appstoreProductId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    UnityEngine.Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    _StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    UnityEngine.Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");// ... report the product look-up failure situation  
                    TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
                UnityEngine.Debug.Log("BuyProductID FAIL. Not initialized.");
                TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
            }
        }
        // Complete the unexceptional handling of the purchase request attempt
        catch (Exception e)
        {
            UnityEngine.Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    /// <summary>
    /// IOS Restore IAP
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            UnityEngine.Debug.Log("RestorePurchases FAIL. Not initialized.");
            TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            UnityEngine.Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem, which provides the restore purchase functionality.
            var apple = _StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Restored transactions are delivered through ProcessPurchase. This callback only logs
            // the outcome flag.
            apple.RestoreTransactions(result =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                UnityEngine.Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // ... declare restore not supported
            UnityEngine.Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    /// <summary>
    /// Confirms the pending purchase.
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public void ConfirmPendingPurchase(string productId)
    {
        // The preloader is ended on this path as well, before returning.
        if (!IsInitialized())
        {
            UnityEngine.Debug.Log("ConfirmPendingPurchase FAIL. Not initialized.");
            TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
            return;
        }
		UnityEngine.Debug.Log("ConfirmPendingPurchase Start. Product: " + productId);
		// Needs the same game id that was used for the purchase. An unknown id throws
		// KeyNotFoundException, which is not caught here.
		string appstoreProductId = appstoreNameDic[productId];

		UnityEngine.Purchasing.Product product = _StoreController.products.WithID(appstoreProductId);

		if (product != null)
		{
            UnityEngine.Debug.Log("ConfirmPendingPurchase()");
			_StoreController.ConfirmPendingPurchase(product);
		}
		// The preloader is ended whether or not the product was found.
		TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
	}











    // This is called when Unity IAP has sucessfully initialized.
    #region IStoreListener
    /// <summary>
    /// Unity Purchasing 초기화 성공.
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="extensions"></param>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.
        UnityEngine.Debug.Log("OnInitialized: PASS");

        // Store specific subsystem, for accessing device-specific store features.
        _StoreController = controller;
        // Setting both references makes IsInitialized true, and the later purchase, restore and
        // confirm calls require that.
        _StoreExtensionProvider = extensions;
        TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
    }

    /// <summary>
    /// 초기화 실패.
    /// </summary>
    /// <param name="error"></param>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        UnityEngine.Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
    }

    /// <summary>
    /// 결제 완료.
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A product has been purchased by this user.
        string productId = args.purchasedProduct.definition.storeSpecificId;
        // For Unity IAP this is the unified receipt JSON, read below through its Store,
        // TransactionID and Payload keys.
        string receipt = args.purchasedProduct.receipt;

        if(CSUtils.IsDebug()) UnityEngine.Debug.Log (productId + " receipt: " + receipt);

        // Parse the receipt, or just use it unaltered here.
        Dictionary<string, object> dict = MiniJson.Deserialize(receipt) as Dictionary<string, object>;

        if (dict == null)
        {
            // A receipt that does not parse to a JSON object throws here. A missing key in the
            // lookups below throws KeyNotFoundException instead.
            throw new UnityEngine.Purchasing.Security.InvalidReceiptDataException();
        }
        string store = (string)dict["Store"];
        string tid = (string)dict["TransactionID"]; // TransactionID
        string encodedPayload = (string)dict["Payload"]; // iOS는 이녀석이 요청 필요합니다.

        Dictionary<string, object> dict2 = new Dictionary<string, object>();
        // The payload is wrapped under "receipt-data" in the same shape as the StoreKit path and
        // sent with the store's transaction id.
        dict2.Add("receipt-data", encodedPayload);

        string payload = MiniJson.Serialize(dict2);

        if(CSUtils.IsDebug()) Debug.Log("receipt data length: " + payload.Length);
        SGBillingManager.Instance.RequestRechargeStart(StoreType.SG_IOS_APPSTORE, payload, tid);

        // Pending keeps the transaction open in Unity IAP until ConfirmPendingPurchase is called
        // for this product.
        return PurchaseProcessingResult.Pending;
    }


    // 결제 실패를 보냅니다.
    /// <summary>
    /// 결제 실패.
    /// </summary>
    /// <param name="product"></param>
    /// <param name="failureReason"></param>
    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        // A purchase failed. Consider informing the user or retrying the purchase.
        UnityEngine.Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        // Ends the preloader that BuyProductID started.
        TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
    }
    #endregion
#endregion
}
