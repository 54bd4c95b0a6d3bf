// Stand-in for Stan's Assets IOS Native (StoreKit, receipts, Game Center, native popups). This machine
// has no App Store and no Game Center: the store never loads and no player is authenticated.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

namespace SA.IOSNative.StoreKit
{
	public enum PurchaseState { Purchased, Restored, Deferred, Failed }

	public class Product
	{
		public string Id;
		public bool IsAvailable;
	}

	public class PurchaseResult : Result
	{
		public string ProductIdentifier, ApplicationUsername, TransactionIdentifier;
		public PurchaseState State = PurchaseState.Failed;
	}

	public class RestoreResult : Result { }

	public class PaymentManager : Singleton<PaymentManager>
	{
		public readonly List<Product> Products = new List<Product>();
		public bool IsStoreLoaded => false;
		public bool IsInAppPurchasesEnabled => false;
		public void AddProductId(string id) => Products.Add(new Product { Id = id });
		public void LoadStore(bool forceLoad) => Debug.Log("IOS Native: LoadStore(" + forceLoad + "): no App Store, the store stays unloaded");
		public void BuyProduct(string id) => Debug.Log("IOS Native: BuyProduct(" + id + "): no App Store, nothing is bought");
		public void FinishTransaction(string id) => Debug.Log("IOS Native: FinishTransaction(" + id + ")");
		public void RestorePurchases() => Debug.Log("IOS Native: RestorePurchases: no App Store, nothing to restore");
	}
}

namespace SA.IOSNative.Security
{
	public class ISN_LocalReceiptResult
	{
		public byte[] Receipt;
	}

	public class ISN_Security : Singleton<ISN_Security>
	{
		public void RetrieveLocalReceipt() => Debug.Log("IOS Native: RetrieveLocalReceipt: no local receipt");
		public void StartReceiptRefreshRequest() => Debug.Log("IOS Native: StartReceiptRefreshRequest: no App Store");
	}
}

public class GK_Player
{
	public string Id;
}

public class GK_PlayerSignatureResult : Result
{
	public string PublicKeyUrl;
	public byte[] Signature, Salt;
	public long Timestamp;
	public GK_PlayerSignatureResult(Error error) : base(error) { }
}

public static class GameCenterManager
{
	public static event Action<Result> OnAuthFinished;
	public static event Action<GK_PlayerSignatureResult> OnPlayerSignatureRetrieveResult;
	public static bool IsPlayerAuthenticated => false;
	public static GK_Player Player => null;

	/// <summary>
	/// OnAuthFinished is raised with an error before Init returns, so a handler added after Init
	/// never hears it. Real Game Center authentication reports back later, from the native side.
	/// </summary>
	public static void Init()
	{
		Debug.Log("IOS Native: GameCenterManager.Init: Game Center is not available");
		OnAuthFinished?.Invoke(new Result(new Error(0, "Game Center is not available")));
	}

	/// <summary>
	/// This result is also raised before the call returns, with an error and no signature fields
	/// set.
	/// </summary>
	public static void RetrievePlayerSignature()
	{
		OnPlayerSignatureRetrieveResult?.Invoke(new GK_PlayerSignatureResult(new Error(0, "No Game Center player is authenticated")));
	}
}

public static class IOSNativeUtility
{
	public static void ShowPreloader() => Debug.Log("IOS Native: ShowPreloader");
	public static void HidePreloader() => Debug.Log("IOS Native: HidePreloader");
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message) => Debug.Log("IOS Native popup: " + title + ": " + message);
}

public static class ISN_Logger
{
	public static void Log(string message, LogType logType)
	{
		if (logType == LogType.Log) Debug.Log(message);
		else if (logType == LogType.Warning) Debug.LogWarning(message);
		else Debug.LogError(message);
	}
}
