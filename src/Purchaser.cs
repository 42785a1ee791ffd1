/*
 * Sets up Unity IAP with a consumable, six non-consumables and a subscription, and turns UI button
 * calls into purchases. Start initializes once, and the store answers through OnInitialized, which
 * keeps the controller and extension provider in static fields. Every buy and restore call checks
 * those fields first. Purchases finish in ProcessPurchase, which grants the reward for the
 * matching product and always reports the purchase complete.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour ,IStoreListener
{

	/// <summary>
	/// Product IDs are passed to the builder and compared in ProcessPurchase; they have to match
	/// the IDs set up in each store.
	/// </summary>
	public static string kProductIDConsumable = "consumable";
	public static string kProductIDNonConsumable1 = "com.robot.transformation.game.adsremove";
	public static string kProductIDNonConsumable2 = "com.robot.transformation.game.coinspack2";
	public static string kProductIDNonConsumable3 = "com.robot.transformation.game.coinspack3";
	public static string kProductIDNonConsumable4 = "com.robot.transformation.game.coinspack4";
	public static string kProductIDNonConsumable5 = "com.robot.transformation.game.coinspack5";
	public static string kProductIDNonConsumable6 = "com.robot.transformation.game.coinspack6";
	public static string kProductIDSubscription = "Subscription";
	

	/// <summary>
	/// Store-specific IDs that the subscription product maps to for the Apple App Store and Google
	/// Play.
	/// </summary>
	private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
	private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 


	/// <summary>
	/// These are static, so they survive scene loads, and a later Purchaser instance reuses an
	/// earlier initialization instead of starting another.
	/// </summary>
	private static IStoreController m_StoreController; 
	private static IExtensionProvider m_StoreExtensionProvider; 



	private void Start()
	{
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}


	public void InitializePurchasing() 
	{
		// Keeps Initialize from being called again once both store references are set.
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
		builder.AddProduct(kProductIDNonConsumable1, ProductType.NonConsumable);
		builder.AddProduct(kProductIDNonConsumable2, ProductType.NonConsumable);
		builder.AddProduct(kProductIDNonConsumable3, ProductType.NonConsumable);
		builder.AddProduct(kProductIDNonConsumable4, ProductType.NonConsumable);
		builder.AddProduct(kProductIDNonConsumable5, ProductType.NonConsumable);
		builder.AddProduct(kProductIDNonConsumable6, ProductType.NonConsumable);

		// The subscription uses a different ID on each store, and the IDs collection tells the
		// module which one to use where.
		builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
			{ kProductNameAppleSubscription, AppleAppStore.Name },
			{ kProductNameGooglePlaySubscription, GooglePlay.Name },
		});
		// Initialization is asynchronous: the result comes back through OnInitialized or
		// OnInitializeFailed, and a buy before then only logs a failure.
		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
		// OnInitialized sets both references together, so either one being null means
		// initialization has not finished.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyConsumable()
	{
		BuyProductID(kProductIDConsumable);
	}

	public void BuyAdsRemove()
	{
		BuyProductID(kProductIDNonConsumable1);
	}

	public void BuyPackage2 ()
	{
		BuyProductID(kProductIDNonConsumable2);
	}

	public void BuyPackage3()
	{
		BuyProductID(kProductIDNonConsumable3);
	}

	public void BuyPackage4() 
	{
		BuyProductID(kProductIDNonConsumable4);
	}

	public void BuyPackage5()
	{
		BuyProductID(kProductIDNonConsumable5);
	}

	public void BuyPackage6()
	{
		BuyProductID(kProductIDNonConsumable6);
	}

	public void BuySubscription()
	{
		BuyProductID(kProductIDSubscription);
	}


	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			// WithID returns null for an ID not in the catalog, and the next check covers that
			// case.
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                  
				// Starts the store flow; the outcome arrives later in ProcessPurchase or
				// OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
            }
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}


	public void RestorePurchases()
	{
		
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		
		// Only Apple platforms get an explicit restore; restored items come back through
		// ProcessPurchase, and the callback result only reports whether the restore ran.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");


			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}



	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Grants by product ID: ad removal saves a flag through PlayerPrefsHandler, coin packs 2 and 3
	/// add 2000 and 5000 coins through the MenuHandler on the object named Handler, and IDs without
	/// their own branch reach the last else, which only logs.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		else if(String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable1, StringComparison.Ordinal))
		{
			PlayerPrefsHandler.SetBool("isAdsRemoved",true);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable2, StringComparison.Ordinal)) 
		{
			GameObject myhandler = GameObject.Find("Handler");
			myhandler.GetComponent<MenuHandler>().IncreaseTotalCoins(2000);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable3, StringComparison.Ordinal)) 
		{
			GameObject myhandler = GameObject.Find("Handler");
			myhandler.GetComponent<MenuHandler>().IncreaseTotalCoins(5000);
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		}
		

		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		else 
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Complete tells the store the purchase is finished and need not be replayed; it is
		// returned for every ID, unrecognized ones included.
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// Logs the store-specific ID, which can differ from definition.id for the subscription.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",product.definition.storeSpecificId, failureReason));
	}


	public void Home()
	{
		// Loads the scene at build index 1.
		Application.LoadLevel(1);
	}
}
