// Plain stand-ins for the outside services and assets the scripts call: Unity Ads, the AdMob
// plug-in, Unity IAP (the store answers unpaid unless a test's own call sets it to paid), the
// CnControls on-screen stick and Standard Assets' FPSInputController. No ad, store or device here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	// Ready once initialized; a shown ad plays no video and reports Finished.
	public static class Advertisement
	{
		static bool initialized;

		public static bool isShowing { get { return false; } }

		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool IsReady() { return initialized; }
		public static bool IsReady(string placementId) { return initialized; }
		public static void Show() { Show(null, null); }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement shown: " + (placementId ?? "default"));
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public class IDs : IEnumerable
	{
		Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores) ids[store] = id;
		}

		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();

		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool paid;

		// For a test's own call only: from then on the store takes payment.
		public static void SetPaidForTests(bool value) { paid = value; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = builder.products };
			listener.OnInitialized(store, store);
		}

		// Holds the builder's products; a purchase is unpaid unless a test set it to paid.
		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(Product product)
			{
				if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}

namespace CnControls
{
	// No on-screen stick here: the axes come from Input.
	public static class CnInputManager
	{
		public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
	}
}

// The AdMob plug-in: one interstitial at a time, loaded on request and used up when shown.
public static class AdMob
{
	static bool loaded;

	public static void requestInterstital(string androidId, string iosId) { loaded = true; }
	public static bool isInterstitalReady() { return loaded; }

	public static void displayInterstital()
	{
		if (!loaded) return;
		Debug.Log("AdMob interstitial shown");
		loaded = false;
	}
}

// Standard Assets' FPSInputController: moves its object by the Horizontal and Vertical axes.
public class FPSInputController : MonoBehaviour
{
	public float speed = 6f;

	void Update()
	{
		transform.Translate(new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical")) * (speed * Time.deltaTime));
	}
}
