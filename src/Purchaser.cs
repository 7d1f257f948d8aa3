/*
 * Unity IAP wrapper kept as a persistent singleton. Start loads the saved ad-removal flag,
 * prepares IAPItems, and registers every product in IAPItems.productList under its Apple and
 * Google IDs before initializing Unity Purchasing with itself as listener. The static controller
 * and extension provider are set only in OnInitialized, and purchase, restore and metadata calls
 * check them first. Results arrive asynchronously in ProcessPurchase or OnPurchaseFailed, which
 * match the product against the platform's ID column and invoke that item's callbacks.
 */
using ZenveTec;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class Purchaser : MonoBehaviour, IStoreListener {
	/// <summary>
	/// Static so a later Purchaser instance reuses an existing controller; Start skips
	/// initialization when it is already set.
	/// </summary>
	private static IStoreController m_StoreController = null;
	private static IExtensionProvider m_StoreExtensionProvider;
    public static Purchaser instance = null;
	public bool blockAd = false;
    private static Action<bool> cg;

    void Awake () {
		// The first instance becomes the singleton and survives scene loads; any later copy
		// destroys its own GameObject.
		if (instance == null) {
			instance = this;
        } else if (instance != this){
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		LoadAdData ();
		// InitAction must run before InitializePurchasing, which reads IAPItems.productList.
		IAPItems.InitAction ();
		if (m_StoreController == null) {
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() {
        if (IsInitialized()) {
            return;
        }

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // With no product list, Initialize is never called, so IsInitialized stays false and every
        // later purchase call only logs a failure.
        if (IAPItems.productList == null) {
            return;
        }
		for (int i = 0; i < IAPItems.productList.Length; i++) {
			var item = IAPItems.productList [i];
			// The Google ID serves as the product's generic ID, while the IDs table maps each
			// store's name to its own ID so the product resolves on either store.
			builder.AddProduct (item.googleProductID, item.type, new IDs () {
				{item.appleProductID,AppleAppStore.Name},
				{item.googleProductID,GooglePlay.Name}});
		}
		Debug.Log ("[Purchaser] Registering products..");
		// Asynchronous; the outcome comes back through OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize (this, builder);
	}

    private bool IsInitialized() {
		// Both are assigned together in OnInitialized, so either being null means initialization
		// has not succeeded.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	//Method to call from other scripts to initiate the purchase of a product
	public void BuyProduct(string productID)
	{
		BuyProductID(productID);
	}


	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			// Lookup the product.
			Product product = m_StoreController.products.WithID(productId);
			// If the look up found a product for this device, proceed with the purchase.
			if (product != null && product.availableToPurchase) {
					Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					// asynchronous; result available in ProcessPurchase
					m_StoreController.InitiatePurchase(product);
			}
			else {
				Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
			Log("BuyProductID FAIL. Not initialized.");
	}


	/// Method to call from other scripts to restore Google and Apple purchases
	public void RestorePurchases()
	{
		// If not initialized, do nothing.
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			// Every non-Apple platform, Android included, gets only this log and no restore.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);

		}

	}

	public ProductMetadata GetProductMetadata(string productName) {

		if (!IsInitialized())
		{
			Debug.Log("FAILED to get product metadata. Not initialized.");
			return null;
		}

		// An unknown ID gives a null product, and the exception from reading its metadata is
		// caught. Callers therefore get null both when the store is not initialized and when the
		// product is missing.
		try {
			return m_StoreController.products.WithID(productName).metadata;
		} catch (Exception) {
		}
		return null;
	} 

    public ProductData GetProductData(string productName) {

        // Compares against Apple IDs on iPhone and macOS players and against Google IDs everywhere
        // else, returning the first match or null.
        for (int i = 0; i < IAPItems.productList.Length; i++) {
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
                if (IAPItems.productList[i].appleProductID == productName) {
                    return IAPItems.productList[i];
                }
            }
            else {
                if(IAPItems.productList[i].googleProductID == productName) {
                    return IAPItems.productList[i];
                }
            }
        }

        return null;
    }

    // IStoreListener Purchaser Methods

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("[Purchaser] OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    //Check if initialization fail
    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    //Check purchase item result
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        // The loop does not stop at a match, so every item sharing the ID gets its callback; only
        // iPhone, macOS and Android players are matched here.
        for (int i = 0; i < IAPItems.productList.Length; i++) {
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer) {
                if (args.purchasedProduct.definition.id == IAPItems.productList[i].appleProductID) {
                        IAPItems.productList[i].OnPurchaseSucceed.Invoke();
                }

            }
            if (Application.platform == RuntimePlatform.Android) {
                if (args.purchasedProduct.definition.id == IAPItems.productList[i].googleProductID) {
                    IAPItems.productList[i].OnPurchaseSucceed.Invoke();
                }
            }
        }

        // Complete tells Unity IAP the purchase needs no later confirmation, so the grant done by
        // OnPurchaseSucceed is treated as final.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {

        Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
        product.definition.storeSpecificId, failureReason));

        // Matches on storeSpecificId, the store's own ID, rather than the definition.id used in
        // ProcessPurchase.
        for (int i = 0; i < IAPItems.productList.Length; i++) {
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer) {
                if (product.definition.storeSpecificId == IAPItems.productList[i].appleProductID) {
                    IAPItems.productList[i].onPurchaseFailed.Invoke();
                }

            }
            if (Application.platform == RuntimePlatform.Android) {
                if (product.definition.storeSpecificId == IAPItems.productList[i].googleProductID) {
                    IAPItems.productList[i].onPurchaseFailed.Invoke();
                }
            }
        }
    }
	//Method to load the player prefs upon initiation of the purchasing system
	void LoadAdData ()
	{
		// Ads are shown by default when nothing is saved; a stored 1 means ads were removed.
		blockAd = false;
		if (PlayerPrefs.HasKey ("blockAd")) {
			blockAd = (PlayerPrefs.GetInt ("blockAd") == 1) ? true : false;
		}
	}

	public void RemoveAdvertisement() {
		// Persisted as 1, so LoadAdData restores the flag on the next launch.
		blockAd = true;
		PlayerPrefs.SetInt("blockAd", blockAd ? 1 : 0);
	}
    void Log (string message) {
        Debug.Log ("[Purchaser] " + message);
	}

}
