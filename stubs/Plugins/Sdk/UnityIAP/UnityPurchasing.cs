// Stand-in for Unity IAP (com.unity.purchasing). There is no store on this machine: initialization
// succeeds, but every purchase fails with PurchasingUnavailable and nothing is paid. Only a test may
// set UnityPurchasing.TestPurchaseSucceeds, which makes a purchase deliver a test receipt instead.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public class IDs : Dictionary<string, string> { }

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase;
		public string receipt;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) => all.Find(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type }, availableToPurchase = true });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static bool TestPurchaseSucceeds;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// OnInitialized runs inside Initialize, and OnInitializeFailed is never called. Unity
			// IAP reports initialization later.
			StoreController controller = new StoreController(listener, builder.products);
			listener.OnInitialized(controller, controller);
		}

		class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			int transactions;
			public ProductCollection products { get; }

			public StoreController(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				if (!TestPurchaseSucceeds)
				{
					Debug.Log("Unity IAP: no store, purchase of " + product.definition.id + " fails");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
					return;
				}
				string payload = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("test receipt " + product.definition.id));
				product.receipt = "{\"Store\":\"" + AppleAppStore.Name + "\",\"TransactionID\":\"test-" + ++transactions + "\",\"Payload\":\"" + payload + "\"}";
				// The listener runs before InitiatePurchase returns, and its Pending or Complete
				// result is ignored, so ConfirmPendingPurchase only logs. Unity IAP holds a
				// Pending purchase until it is confirmed.
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}

			public void ConfirmPendingPurchase(Product product) => Debug.Log("Unity IAP: ConfirmPendingPurchase " + product.definition.id);
			public T GetExtension<T>() => (T)(object)this;
			public void RestoreTransactions(Action<bool> callback) => callback(false);
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class InvalidReceiptDataException : Exception { }
}
