/*
 * Tracks in-app purchases reported by the Android store layer and relays them to the game server.
 * Native callbacks pass in strings whose fields are joined by GlobalVar.UNITY_SPLITTER. The Add
 * and Delete data methods split these strings, read fixed-size groups of fields into CSPurchase
 * records, and keep the records in one Hashtable keyed by product id. A record that is new to the
 * table makes AddPurchaseData and AddNstorePurchaseData send its JSON and signature via
 * RequestIABRecharge, while AddTstorePurchaseData sends payload and signature via
 * RequestIABRechargeTStore. GlobalConfig's store type picks the product ids, the native calls made
 * and the packet built.
 */
using UnityEngine;
using System;
using System.Collections;
using LanvoTra;

/// <summary>
/// Singleton MonoBehaviour that owns the purchase table for the running game. Its public methods
/// serve as entry points for native billing results and for server replies about recharges.
/// </summary>
public class CSAndroidBillingManager : MonoBehaviour {

	/// <summary>
	/// Cached instance, filled lazily by the Instance getter; Awake does not assign it.
	/// </summary>
	private static CSAndroidBillingManager _instance;
	
	/// <summary>
	/// Returns the cached manager. If none is cached, it searches the scene. If the scene has none,
	/// it creates a new GameObject with this component and marks only that created object to
	/// survive scene loads; an instance found in the scene is not marked here.
	/// </summary>
	public static CSAndroidBillingManager Instance {
		get {
			if(_instance == null) {
				_instance = GameObject.FindObjectOfType<CSAndroidBillingManager>();

				if(_instance == null) {
					_instance = new GameObject("CSAndroidBillingManager").AddComponent<CSAndroidBillingManager>();
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Removes the whole GameObject when a manager is already cached, so a second copy placed in a
	/// scene does not keep its own purchase table.
	/// </summary>
	void Awake() {
		if(_instance != null) {
			Destroy(this.gameObject);
			return;			
		}
	}

	
	/// <summary>
	/// Purchases keyed by ProductId, so at most one record per product id. AddPurchase rejects
	/// duplicates, and DeletePurchase and DeleteAllTsotrePurchases remove entries.
	/// </summary>
	Hashtable m_PurchaseH = new Hashtable();

	/// <summary>
	/// Result codes with explicit numbering: OK is 0 and USER_CANCELED is 1. Value 2 has no member.
	/// Counting resumes at 3, so ITEM_UNAVAILABLE is 4, DEVELOPER_ERROR 5, ERROR 6,
	/// ITEM_ALREADY_OWNED 7 and ITEM_NOT_OWNED 8.
	/// </summary>
	public enum BILLING_RESPONSE_RESULT
	{
		BILLING_RESPONSE_RESULT_OK,							// success
		BILLING_RESPONSE_RESULT_USER_CANCELED,				// User pressed back or canceled a dialog
		BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3,	// this billing API version is not supported for the type requested
		BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE ,			// requested SKU is not available for purchase
		BILLING_RESPONSE_RESULT_DEVELOPER_ERROR ,	     	// invalid arguments provided to the API
		BILLING_RESPONSE_RESULT_ERROR ,						// Fatal error during the API action
		BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED ,		// Failure to purchase since item is already owned
		BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED 				// Failure to consume since item is not owned
	}

	/*Google Production Alpha Test ID*/
	readonly string GOOGLE_PRODUCT_ID_01 = "samyagold_20";
	readonly string GOOGLE_PRODUCT_ID_02 = "samyagold_300";
	readonly string GOOGLE_PRODUCT_ID_03 = "samyagold_500";
	readonly string GOOGLE_PRODUCT_ID_04 = "samyagold_1000";
	readonly string GOOGLE_PRODUCT_ID_05 = "samyagold_2000";
	readonly string GOOGLE_PRODUCT_ID_06 = "samyagold_4000";

	/// <summary>
	/// TSTORE ids exist only for slots 01 to 05; GetStoreProductID_06 has no TSTORE case.
	/// </summary>
	readonly string TSOTRE_PRODUCT_ID_01 = "0910012695";
	readonly string TSOTRE_PRODUCT_ID_02 = "0910012696";
	readonly string TSOTRE_PRODUCT_ID_03 = "0910012697";
	readonly string TSOTRE_PRODUCT_ID_04 = "0910012698";
	readonly string TSOTRE_PRODUCT_ID_05 = "0910012699";

	readonly string NSOTRE_PRODUCT_ID_01 = "1000009566";
	readonly string NSOTRE_PRODUCT_ID_02 = "1000009567";
	readonly string NSOTRE_PRODUCT_ID_03 = "1000009568";
	readonly string NSOTRE_PRODUCT_ID_04 = "1000009569";
	readonly string NSOTRE_PRODUCT_ID_05 = "1000009570";
	readonly string NSOTRE_PRODUCT_ID_06 = "1000009571";


    /// <summary>
    /// Each GetStoreProductID_NN returns the slot's id for the GOOGLE or TSTORE store type, and
    /// null for any other store type.
    /// </summary>
    string GetStoreProductID_01()
	{
        switch (GlobalConfig.Instance.StoreType)
        {
		case StoreType.GOOGLE: return GOOGLE_PRODUCT_ID_01;
		case StoreType.TSTORE: return TSOTRE_PRODUCT_ID_01;
        }
        return null;
	}

	string GetStoreProductID_02()
	{
        switch (GlobalConfig.Instance.StoreType)
        {
		case StoreType.GOOGLE: return GOOGLE_PRODUCT_ID_02;
		case StoreType.TSTORE: return TSOTRE_PRODUCT_ID_02;
        }
        return null;
	}

	string GetStoreProductID_03()
	{
        switch (GlobalConfig.Instance.StoreType)
        {
		case StoreType.GOOGLE: return GOOGLE_PRODUCT_ID_03;
		case StoreType.TSTORE: return TSOTRE_PRODUCT_ID_03;
        }
        return null;
	}

	string GetStoreProductID_04()
	{
        switch (GlobalConfig.Instance.StoreType)
        {
		case StoreType.GOOGLE: return GOOGLE_PRODUCT_ID_04;
		case StoreType.TSTORE: return TSOTRE_PRODUCT_ID_04;
        }
        return null;
	}

	string GetStoreProductID_05()
	{
        switch (GlobalConfig.Instance.StoreType)
        {
		case StoreType.GOOGLE: return GOOGLE_PRODUCT_ID_05;
		case StoreType.TSTORE: return TSOTRE_PRODUCT_ID_05;
        }
        return null;
	}

	/// <summary>
	/// Only the GOOGLE store type has a sixth product, so under TSTORE this returns null.
	/// </summary>
	string GetStoreProductID_06()
	{
        switch (GlobalConfig.Instance.StoreType)
        {
		case StoreType.GOOGLE: return GOOGLE_PRODUCT_ID_06;
        }
        return null;
	}



	///////////////////
	// Data Manage
	/////////////////

	public CSPurchase FindPurchase(CSPurchase purchase)
	{
		// Looks up by the purchase's product id, not by reference, so any record with the same id
		// matches.
		if(purchase == null) return null;
		return FindPurchase(purchase.ProductId);
	}
	
	/// <summary>
	/// Returns the stored record for the id, or null when the table has no such key.
	/// </summary>
	public CSPurchase FindPurchase(string productId)
	{
		if(m_PurchaseH.Contains(productId))
			return m_PurchaseH[productId] as CSPurchase;
		
		return null;
	}	
	

	/// <summary>
	/// Inserts only when the product id is not yet a key. The true/false result tells callers
	/// whether the record is new, and they use it to decide whether to send a recharge request.
	/// </summary>
	private bool AddPurchase(CSPurchase purchase)
	{
		if(purchase != null && !m_PurchaseH.Contains(purchase.ProductId))
		{
			m_PurchaseH.Add(purchase.ProductId, purchase);
			return true;;
		}
		return false;
	}


	/// <summary>
	/// Removes by product id; returns false when the purchase is null or not tracked.
	/// </summary>
	private bool DeletePurchase(CSPurchase purchase)
	{
		if(purchase != null && m_PurchaseH.Contains(purchase.ProductId))
		{
			m_PurchaseH.Remove(purchase.ProductId);
			return true;
		}
		return false;
	}


	/// <summary>
	/// Reads records of three fields each: package name, product id and developer payload. An
	/// existing record for the product id is updated in place; otherwise a new one is added.
	/// Returns true only when at least one new record was added, since updates do not set the flag.
	/// </summary>
	public bool AddPurchasesData(string data)
	{
		if(data == null) return false;
		
		bool isReceipt = false;
		// StringSplitOptions.None keeps empty fields, so an empty payload still takes its slot and
		// the field positions stay aligned.
		string[] splitStrings = data.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
	    int strCount = splitStrings.Length;


        for ( int ii = 0; ii < splitStrings.Length; ii++)
        {
			// The for loop's own ii++ together with the two ++ii below moves ii forward three
			// positions per record. For example, "p|a|x|p|b|y" yields records at indexes 0 and 3.
			if (ii + 2 > strCount) break;
			
			string packageName = splitStrings[ii];
			string productId = splitStrings[++ii];
			string developerPayload = splitStrings[++ii];

			CSPurchase purchase = FindPurchase(productId);
			if (purchase != null)
			{
				purchase.PackageName = packageName;
				purchase.ProductId = productId;
				purchase.DeveloperPayload = developerPayload;
			}
			else
			{
				purchase = new CSPurchase();
				purchase.PackageName = packageName;
				purchase.ProductId = productId;
				purchase.DeveloperPayload = developerPayload;
				// No recharge request is sent from here; this method only fills the table.
				if(AddPurchase(purchase))
				{
					isReceipt = true;
				}
			}
			
			if (CSUtils.IsDebug()) Debug.Log("iabtrace AddPurchase");
			if (CSUtils.IsDebug()) Debug.Log("iabtrace PackageName " + purchase.PackageName);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + purchase.ProductId);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace DeveloperPayload " + purchase.DeveloperPayload);
		}
		return isReceipt;
	}


	/// <summary>
	/// Reads pairs of product id and original JSON. Either an existing record gets its OriginalJson
	/// set, or a new record with only ProductId is added and then given the JSON, so this can run
	/// before or after AddPurchasesData for the same product.
	/// </summary>
	public bool AddPurchasesInOriginJsonData(string data)
	{
        if (data == null) return false;
		
		bool isReceipt = false;
		string[] splitStrings = data.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
        int strCount = splitStrings.Length;


        for (int ii = 0; ii < splitStrings.Length; ii++)
        {
            // Each pair advances ii by two, one from ++ii and one from the loop's ii++.
            if (ii + 1 > strCount) break;

            string productId = splitStrings[ii];
            CSPurchase purchase = FindPurchase(productId);
            // Setting JSON on a known record also counts as a receipt here, unlike
            // AddPurchasesData, where updates do not set the flag.
            if (purchase != null)
            {
                purchase.OriginalJson = splitStrings[++ii];
				isReceipt = true;
            }
            else
            {
                purchase = new CSPurchase();
                purchase.ProductId = productId;
                // The JSON field is consumed only inside this branch, so the index stays on the
                // pair layout only when the add succeeds.
                if (AddPurchase(purchase))
                {
                    purchase.OriginalJson = splitStrings[++ii];
					isReceipt = true;
                }
            }


            if (CSUtils.IsDebug()) Debug.Log("iabtrace AddPurchase");
            if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + purchase.ProductId);
            if (CSUtils.IsDebug()) Debug.Log("iabtrace OriginalJson " + purchase.OriginalJson);
        }
		return isReceipt;
	}


	/// <summary>
	/// Same pair layout as AddPurchasesInOriginJsonData, but the second field of each pair fills
	/// Signature. Combined with the two methods above, this lets one purchase be assembled from
	/// three separate callbacks.
	/// </summary>
	public bool AddPurchasesInSignatureData(string data)
	{
        if (data == null) return false;

		bool isReceipt = false;
		string[] splitStrings = data.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
        int strCount = splitStrings.Length;


        for (int ii = 0; ii < splitStrings.Length; ii++)
        {
            if (ii + 1 > strCount) break;

            string productId = splitStrings[ii];
            CSPurchase purchase = FindPurchase(productId);
            if (purchase != null)
            {
                purchase.Signature = splitStrings[++ii];
				isReceipt = true;
            }
            else
            {
                purchase = new CSPurchase();
                purchase.ProductId = productId;
                if (AddPurchase(purchase))
                {
                    purchase.Signature = splitStrings[++ii];
					isReceipt = true;
                }
            }


            if (CSUtils.IsDebug()) Debug.Log("iabtrace AddPurchase");
            if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + purchase.ProductId);
            if (CSUtils.IsDebug()) Debug.Log("iabtrace Signature " + purchase.Signature);
        }
		return isReceipt;
	}



	/// <summary>
	/// Reads full five-field records: package, product id, payload, original JSON and signature.
	/// Each record that is new to the table is sent to the server at once through
	/// RequestIABRecharge.
	/// </summary>
	public bool AddPurchaseData(string data)
	{
		if (data == null) return false;
		
		bool isReceipt = false;
		
		if (CSUtils.IsDebug()) Debug.Log("iabtrace " + data);
		string[] splitStrings = data.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
        int strCount = splitStrings.Length;

        for (int ii = 0; ii < splitStrings.Length; ii++)
        {
            // Five fields per record means ii moves five positions per pass: four from ++ii plus
            // the loop's ii++.
            if (ii + 4 > strCount) break;

            CSPurchase purchase = new CSPurchase();
            purchase.PackageName = splitStrings[ii];
            purchase.ProductId = splitStrings[++ii];
            purchase.DeveloperPayload = splitStrings[++ii];
            purchase.OriginalJson = splitStrings[++ii];
            purchase.Signature = splitStrings[++ii];

            // A product id already in the table makes AddPurchase return false, so a repeated
            // delivery of the same product sends no second recharge request.
            if (AddPurchase(purchase))
            {
				isReceipt = true;
				RequestIABRecharge(purchase.OriginalJson, purchase.Signature);
            }
			
			if (CSUtils.IsDebug()) Debug.Log("iabtrace AddPurchase");
			if (CSUtils.IsDebug()) Debug.Log("iabtrace PackageName " + purchase.PackageName);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + purchase.ProductId);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace DeveloperPayload " + purchase.DeveloperPayload);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace OriginalJson " + purchase.OriginalJson);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace Signature " + purchase.Signature);
		}
		return isReceipt;
	}


	/// <summary>
	/// Takes the same five-field records as AddPurchaseData but uses only the product id. A tracked
	/// record is removed and RequestBillingTracker runs; the other fields are read only for the
	/// debug log.
	/// </summary>
	public bool DeletePurchaseData(string data)
	{
		if(data == null) return false;
		
		bool isReceipt = false;
		
		string[] splitStrings = data.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
	    int strCount = splitStrings.Length;

        for ( int ii = 0; ii < splitStrings.Length; ii++)
        {
			if (ii + 4 > strCount) break;
			
			string packageName = splitStrings[ii];
			string productId = splitStrings[++ii];
			string developerPayload = splitStrings[++ii];
			string originalJson = splitStrings[++ii];
			string signature = splitStrings[++ii];

			// An unknown product id is skipped silently and leaves isReceipt unchanged.
			CSPurchase purchase = FindPurchase(productId);

			if (purchase != null) {
				if (DeletePurchase(purchase)) {
					isReceipt = true;
					RequestBillingTracker(productId);
				}
			}

			if (CSUtils.IsDebug()) Debug.Log("iabtrace DeletePurchase");
			if (CSUtils.IsDebug()) Debug.Log("iabtrace PackageName " + packageName);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + productId);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace DeveloperPayload " + developerPayload);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace OriginalJson " + originalJson);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace Signature " + signature);
		}
		return isReceipt;
	}


	/// <summary>
	/// Reads TSTORE records of product id, validity, developer payload and signature. Each new
	/// record triggers RequestIABRechargeTStore, which sends the payload and signature fields to
	/// the server.
	/// </summary>
	public bool AddTstorePurchaseData(string response)
	{
		if(response == null) return false;
		
		bool isReceipt = false;

		string[] splitStrings = response.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
	    int strCount = splitStrings.Length;


        for (int ii = 0; ii < splitStrings.Length; ii++)
        {
			// Four fields per record: three ++ii plus the loop's ii++ move ii forward four
			// positions.
			if (ii + 3 > strCount) break;
			
			CSPurchase purchase = new CSPurchase();
			purchase.ProductId = splitStrings[ii];
			purchase.Validity = splitStrings[++ii];
			purchase.DeveloperPayload = splitStrings[++ii];
			purchase.Signature = splitStrings[++ii];
			
			// As in the other add paths, a product id already tracked sends nothing, so at most
			// one TSTORE request goes out per tracked product until it is deleted.
			if(AddPurchase(purchase))
			{
				isReceipt = true;
				RequestIABRechargeTStore(purchase.DeveloperPayload, purchase.Signature);
			}
			
			if (CSUtils.IsDebug()) Debug.Log("iabtrace AddPurchase");
			if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + purchase.ProductId);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace Validity " + purchase.Validity);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace DeveloperPayload " + purchase.DeveloperPayload);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace Signature " + purchase.Signature);
		}
		return isReceipt;
	}


	/// <summary>
	/// Reads pairs of product id and validity. For each tracked product, the record is removed, its
	/// stored PlayerPrefsInfo entry is deleted, and RequestBillingTracker runs.
	/// </summary>
	public bool DeleteTstorePurchasData(string response)
	{
		if(response == null) return false;
		
		bool isReceipt = false;
		
		string[] splitStrings = response.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
	    int strCount = splitStrings.Length;


        for (int ii = 0; ii < splitStrings.Length; ii++)
        {
			if (ii + 1 > strCount) break;
			
			string productId = splitStrings[ii];
			string validity = splitStrings[++ii];

			CSPurchase purchase = FindPurchase(productId);

			if (purchase != null) {
				if (DeletePurchase(purchase)) {
					// Runs only after the table removal succeeds, so the table entry and the
					// stored entry are removed together.
					PlayerPrefsInfo.Instance.DeleteTstorePurchase(productId);
					isReceipt = true;
					RequestBillingTracker(productId);
				}
			}
			
			if (CSUtils.IsDebug()) Debug.Log("iabtrace DeletePurchase");
			if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + productId);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace Validity " + validity);
		}
		return isReceipt;
	}


	/// <summary>
	/// Logs a store result as an error. The first two fields are logged when the message splits
	/// into more than one part; otherwise the raw message is logged.
	/// </summary>
	public void OnResposeResultData(string message)
	{
		if(message == null) return;
		
		string[] splitStrings = message.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
		
		
		if( splitStrings.Length > 1 ) {
			Debug.LogError("iabtrace OnResposeResultData " + splitStrings[0] + "  " + splitStrings[1]);
		}
		else {
			Debug.LogError(message);
		}
	}


	/// <summary>
	/// Reads NSTORE records of product id, payload, signature and original JSON. Init is true while
	/// restoring known purchases: new records are added to the table, but no recharge request is
	/// sent for them.
	/// </summary>
	public bool AddNstorePurchaseData(string response, bool Init)
	{
		if(response == null) return false;
		
		bool isReceipt = false;

		string[] splitStrings = response.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
	    int strCount = splitStrings.Length;


        for (int ii = 0; ii < splitStrings.Length; ii++)
        {
			if (ii + 3 > strCount) break;
			
			CSPurchase purchase = new CSPurchase();
			purchase.ProductId = splitStrings[ii];
			purchase.DeveloperPayload = splitStrings[++ii];
			purchase.Signature = splitStrings[++ii];
			purchase.OriginalJson = splitStrings[++ii];

			if(AddPurchase(purchase))
			{
				Debug.LogError("iabtrace AddPurchase AddNstorePurchaseData Sucess");
				isReceipt = true;
				// Outside Init, a new record is sent through RequestIABRecharge. Since its store
				// type is not GOOGLE, that packet carries par1 = 0.
				if(Init == false)
				{
					RequestIABRecharge(purchase.OriginalJson, purchase.Signature);
				}
			}
			else Debug.LogError("iabtrace AddPurchase AddNstorePurchaseData Failed");
			
			if (CSUtils.IsDebug()) Debug.Log("iabtrace AddPurchase");
			if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + purchase.ProductId);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace DeveloperPayload " + purchase.DeveloperPayload);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace Signature " + purchase.Signature);
			if (CSUtils.IsDebug()) Debug.Log("iabtrace OriginalJson " + purchase.OriginalJson);
		}
		return isReceipt;
	}


	/// <summary>
	/// Takes a bare product id instead of a split string. It removes the record if present and runs
	/// RequestBillingTracker; it returns false when the id is not tracked.
	/// </summary>
	public bool DeleteNstorePurchasData(string productId)
	{
		bool isReceipt = false;

		CSPurchase purchase = FindPurchase(productId);

		if (purchase != null) {
			if (DeletePurchase(purchase)) {
				isReceipt = true;
				RequestBillingTracker(productId);
			}
		}

		if (CSUtils.IsDebug()) Debug.Log("iabtrace DeletePurchase");
		if (CSUtils.IsDebug()) Debug.Log("iabtrace ProductId " + productId);

		return isReceipt;
	}


	/// <summary>
	/// Needs at least three fields to log the first three parts; shorter messages are logged whole.
	/// </summary>
	public void OnNStoreResposeResultData(string message)
	{
		if(message == null) return;
		
		string[] splitStrings = message.Split(new string[]{GlobalVar.UNITY_SPLITTER}, StringSplitOptions.None);
		if( splitStrings.Length > 2 ) {
			string errorMessage = "Error " + splitStrings[1] + "\n";
			errorMessage += splitStrings[2];
			
			Debug.LogError("iabtrace OnResposeResultData " + splitStrings[0] + "  " + splitStrings[1] + " " + splitStrings[2]);
		}
		else {
			Debug.LogError(message);
		}
	}


	///////////////////
	// Play Manage
	/////////////////

	public void InitBilling()
	{
        // The GOOGLE type only initialises billing. TSTORE also asks for the full purchase history
        // right after initialising. Any other store type does nothing here.
        if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE)
		{
            CSAndroidManager.Instance.InitGoogleBilling();
		}
        else if (GlobalConfig.Instance.StoreType == StoreType.TSTORE)
		{
            CSAndroidManager.Instance.InitTstoreBilling();
            CSAndroidManager.Instance.RequestTstorePurchaseAllHistory();
		}
	}

	
	/// <summary>
	/// Resends every stored GOOGLE purchase to the server. Under any other store type, the loop
	/// stops at the first non-null entry without sending anything.
	/// </summary>
	public void InitPurchaseHashtable()
	{
		foreach (DictionaryEntry pair in m_PurchaseH){
			CSPurchase purchase = (CSPurchase)pair.Value;
			
			if (purchase != null)
			{
				if (CSUtils.IsDebug()) Debug.Log("iabtrace InitPurchaseHashtable");
                if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE)
				{
                    RequestIABRecharge(purchase.OriginalJson, purchase.Signature);
				}
                else // if StoreType.TSTORE, if StoreType.NSTORE 결제만 진행하고 지급은 서버와 확인후 한다.
				{
					// Leaves the foreach at once, so no entry is inspected after the first
					// non-null one.
					break;
				}
			}
		}
	}
	
	
	/// <summary>
	/// For each stored purchase, calls RequestTstoreChangeProductProperties once per unit of
	/// Validity and deletes its saved entry. It then wipes all saved TSTORE entries and empties the
	/// table.
	/// </summary>
	public void DeleteAllTsotrePurchases()
	{
		if (CSUtils.IsDebug()) Debug.Log("iabtrace DeleteAllTsotrePurchases");
		
		foreach (DictionaryEntry pair in m_PurchaseH){
			CSPurchase purchase = (CSPurchase)pair.Value;
			if (purchase != null)
			{
				// Validity is stored as text and parsed by CSVStream.GetInt. For example, a
				// Validity of "2" leads to two property-change requests for that product, and zero
				// or less leads to none.
				long validity = CSVStream.GetInt(purchase.Validity);
				if( validity > 0 )
				{
					for(int ii = 0; ii < validity; ii++) {
                        CSAndroidManager.Instance.RequestTstoreChangeProductProperties(purchase.ProductId);
					}
				}

				PlayerPrefsInfo.Instance.DeleteTstorePurchase(purchase.ProductId);
			}
		}
		
		// Runs after the per-product deletes, so the bulk delete also covers saved entries for
		// products that were not in the table.
		PlayerPrefsInfo.Instance.DeleteAllTstorePurchases();
		
		// Clearing comes after the loop because a Hashtable cannot be changed while a foreach is
		// enumerating it.
		m_PurchaseH.Clear();
	}



	/// <summary>
	/// Packs the original JSON and signature as two length-prefixed UTF-8 strings in one buffer,
	/// wraps them in a command packet with the player's AID, and sends it to the game server.
	/// </summary>
	public void RequestIABRecharge(string reciveOriginalJson, string reciveSignature)
	{
		Int32 kount = 0;

        byte[] outBuff = new byte[VarParser.MAX_PACKETSIZE];
        Array.Clear(outBuff, 0, VarParser.MAX_PACKETSIZE);
		
		
		// Each field is a 2-byte length in the platform's byte order, followed by the bytes
		// themselves. For example, a 10-byte JSON and a 4-byte signature give kount = 2 + 10 + 2 +
		// 4 = 18.
		byte[] firstBytes = System.Text.Encoding.UTF8.GetBytes(reciveOriginalJson);
		Int16 firstLen = (Int16)firstBytes.Length;
		// BitConverter.GetBytes on an Int16 yields exactly sizeof(Int16), which is 2 bytes, so the
		// copy length matches the prefix width.
		Array.Copy(BitConverter.GetBytes(firstLen), 0, outBuff, kount, sizeof(Int16));
		kount += sizeof(Int16);
		Array.Copy(firstBytes, 0, outBuff, kount, firstLen);
		kount += firstLen;
		
		
		byte[] secondBytes = System.Text.Encoding.UTF8.GetBytes(reciveSignature);
		Int16 secondlen = (Int16)secondBytes.Length;
		Array.Copy(BitConverter.GetBytes(secondlen), 0, outBuff, kount, sizeof(Int16));
		kount += sizeof(Int16);
		Array.Copy(secondBytes, 0, outBuff, kount, secondlen);
		kount += secondlen;
		
		
		
		VariableStringPacket_Parameter parameter = new VariableStringPacket_Parameter();
		// Command id of this recharge request. RequestIABRechargeTStore uses 161 instead.
		parameter.commandID = 153;
		
		// par1 marks the sender's store type: 1 for GOOGLE, 0 for every other type, including the
		// NSTORE path.
		if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE) {
			parameter.par1 = (Int32)1;
		} else {
			parameter.par1 = (Int32)0;
		}
		
		
		Int32 sendLen;
        byte[] outSendBuff = new byte[VarParser.MAX_PACKETSIZE];
        Array.Clear(outSendBuff, 0, VarParser.MAX_PACKETSIZE);

		Int32 myAID = (Int32)CSPlayer.Instance.GetMyAID();
		// Only the first kount bytes of outBuff are passed as the payload; sendLen returns the
		// size of the finished packet, and the send uses it.
		VarParser.MakeCommandPacketWithVariableLenString(parameter, kount, outBuff, out sendLen, outSendBuff, VarOwnerType.THING, myAID);
		CSGameConnector.Instance.Send(sendLen, outSendBuff);
		
		if (CSUtils.IsDebug()) Debug.Log("RequestIABRecharge = " + reciveSignature);
        
	}


	/// <summary>
	/// Starts a store purchase for the given product and payload, but only under the GOOGLE store
	/// type; any other type ignores the call.
	/// </summary>
	public void OnReciveIABStart(string productID, string developerPayload)
	{
		if( productID == null || developerPayload == null ) return;
		
        if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE)
		{
            CSAndroidManager.Instance.Purchase(productID, developerPayload);
		}
	}


	/// <summary>
	/// Finalises a purchase on the store side: GOOGLE consumes the product, and TSTORE changes its
	/// product properties.
	/// </summary>
	public void OnReciveIABIABRecharge(string productID)
	{
		if( productID == null ) return;
		
        if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE)
		{
            CSAndroidManager.Instance.Consume(productID);
		}
        else if (GlobalConfig.Instance.StoreType == StoreType.TSTORE)
		{
            CSAndroidManager.Instance.RequestTstoreChangeProductProperties(productID);
		}
        else
		{
			// Other store types return here, before the debug log.
			return;
		}
		
		if (CSUtils.IsDebug()) Debug.Log("OnReciveIABIABRecharge " + productID);
	}
	
	
	/// <summary>
	/// Same layout as RequestIABRecharge, two length-prefixed fields, but encoded as ASCII and sent
	/// with command id 161 and no par1.
	/// </summary>
	public void RequestIABRechargeTStore(string txid, string signdata)
	{
		Int32 kount = 0;

        byte[] outBuff = new byte[VarParser.MAX_PACKETSIZE];
        Array.Clear(outBuff, 0, VarParser.MAX_PACKETSIZE);

		// Encoding.ASCII replaces each non-ASCII character with '?', so only ASCII text reaches
		// the server unchanged here.
		byte[] firstBytes = System.Text.Encoding.ASCII.GetBytes(txid);
		Int16 firstLen = (Int16)firstBytes.Length;
		Array.Copy(BitConverter.GetBytes(firstLen), 0, outBuff, kount, sizeof(Int16));
		kount += sizeof(Int16);
		Array.Copy(firstBytes, 0, outBuff, kount, firstLen);
		kount += firstLen;
		
		
		byte[] secondBytes = System.Text.Encoding.ASCII.GetBytes(signdata);
		Int16 secondlen = (Int16)secondBytes.Length;
		Array.Copy(BitConverter.GetBytes(secondlen), 0, outBuff, kount, sizeof(Int16));
		kount += sizeof(Int16);
		Array.Copy(secondBytes, 0, outBuff, kount, secondlen);
		kount += secondlen;



		VariableStringPacket_Parameter parameter = new VariableStringPacket_Parameter();
		parameter.commandID = 161;
		
		
		Int32 sendLen;
        byte[] outSendBuff = new byte[VarParser.MAX_PACKETSIZE];
        Array.Clear(outSendBuff, 0, VarParser.MAX_PACKETSIZE);

		Int32 myAID = (Int32)CSPlayer.Instance.GetMyAID();
		VarParser.MakeCommandPacketWithVariableLenString(parameter, kount, outBuff, out sendLen, outSendBuff, VarOwnerType.THING, myAID);
		CSGameConnector.Instance.Send(sendLen, outSendBuff);
        
		if (CSUtils.IsDebug()) Debug.Log("iabtrace RequestIABRechargeTStore " + txid + " " + signdata);
	}

	/// <summary>
	/// Gathers the server id, the player's AID and the product's BILL_PRICE value for the given
	/// product id.
	/// </summary>
	void RequestBillingTracker(string productId)
	{
		string gameServerId = GlobalConfig.Instance.CurGameServerID.ToString();
		long aid = CSPlayer.Instance.GetMyAID();
		long productGold = GetBillGetGoldByBillID(productId);
	}




	/// <summary>
	/// For GOOGLE, the id is read from the Billing CSV at row index. For other types, index 1 to 6
	/// maps to slots 01 to 06: index 3 gives index - 1 = 2 and returns GetStoreProductID_03().
	/// Out-of-range indexes fall back to slot 01.
	/// </summary>
	public string GetProductIDByIndex(long index)
	{
        if (GlobalConfig.Instance.StoreType == StoreType.GOOGLE)
		{
            return CSVDataParser.Instance.GetCSVData("Billing", "BILL_PRODUCT_ID", index);
		}
        else // if StoreType.TSTORE, if StoreType.NSTORE
		{
			// Keeps the switch below within its six cases; index 0 or 7 returns slot 01.
			if(index < 1 || index > 6) return GetStoreProductID_01();
			// Every value from 0 to 5 has a case here, so the final return after the switch is
			// reached only in theory.
			switch(index - 1)
			{
			case 0: return GetStoreProductID_01();
			case 1: return GetStoreProductID_02();
			case 2: return GetStoreProductID_03();
			case 3: return GetStoreProductID_04();
			case 4: return GetStoreProductID_05();
			case 5: return GetStoreProductID_06();
			}
		}
		return GetStoreProductID_01();
	}

	/// <summary>
	/// Matches the id against slots 01 to 06 in order and returns BILL_PRICE from the Billing CSV
	/// row of the same number. For example, the slot 04 id returns row 4's price, and an id
	/// matching no slot returns 0.
	/// </summary>
	public long GetBillGetGoldByBillID(string productID)
	{
		if(productID == GetStoreProductID_01()) return CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", 1);
		if(productID == GetStoreProductID_02()) return CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", 2);
		if(productID == GetStoreProductID_03()) return CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", 3);
		if(productID == GetStoreProductID_04()) return CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", 4);
		if(productID == GetStoreProductID_05()) return CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", 5);
		if(productID == GetStoreProductID_06()) return CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", 6);
		
		return 0;
	}

	
}
