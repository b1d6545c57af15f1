/*
 * Sets up in-app billing through OpenIAB and turns successful purchases into in-game currency.
 * Start maps each of the five SKUs to the same identifier on the Google Play and iOS stores, then
 * starts billing once. OnEnable and OnDisable attach and detach the handlers for the
 * OpenIABEventManager events. PurchaseProduct makes sure the player is signed in through
 * SocialPlatform, records the pending SKU and starts the purchase. On success the handler credits
 * gems or coins through GameManager, saves, and consumes the purchase; the remaining handlers log
 * the outcome, store it in _label and clear the pending SKU fields.
 */
using UnityEngine;
using System.Collections.Generic;

using OnePF;

public class InApp : MonoBehaviour {
    /// <summary>
    /// Set true only by billingSupportedEvent, so Initialize calls OpenIAB.init again if it runs
    /// before the store has confirmed billing support.
    /// </summary>
    static bool initialized = false;
    private const string SKU = "sku";

    /// <summary>
    /// Holds the SKU from PurchaseProduct until the purchase result arrives; on success it moves
    /// into currentSkuConsume, and on failure it is cleared.
    /// </summary>
    static string currentSkuPurchase = string.Empty;
    static string currentSkuConsume = string.Empty;

    static Dictionary<string, int> productTable;
    static Dictionary<string, int> skuTable;

	/// <summary>
	/// Last billing status or error text, overwritten by each event handler.
	/// </summary>
	private string _label = string.Empty;

    void Start() {
        // Runs before Initialize in Start, so every mapping is registered by the time OpenIAB.init
        // is called.
        OpenIAB.mapSku("sku_gem_1usd", OpenIAB_Android.STORE_GOOGLE, "sku_gem_1usd");
		OpenIAB.mapSku("sku_gem_2usd", OpenIAB_Android.STORE_GOOGLE, "sku_gem_2usd");
		OpenIAB.mapSku("sku_gem_3usd", OpenIAB_Android.STORE_GOOGLE, "sku_gem_3usd");
        OpenIAB.mapSku("sku_coin_1usd", OpenIAB_Android.STORE_GOOGLE, "sku_coin_1usd");
		OpenIAB.mapSku("sku_coin_2usd", OpenIAB_Android.STORE_GOOGLE, "sku_coin_2usd");

		OpenIAB.mapSku("sku_gem_1usd", OpenIAB_iOS.STORE, "sku_gem_1usd");
        OpenIAB.mapSku("sku_gem_2usd", OpenIAB_iOS.STORE, "sku_gem_2usd");
        OpenIAB.mapSku("sku_gem_3usd", OpenIAB_iOS.STORE, "sku_gem_3usd");
        OpenIAB.mapSku("sku_coin_1usd", OpenIAB_iOS.STORE, "sku_coin_1usd");
        OpenIAB.mapSku("sku_coin_2usd", OpenIAB_iOS.STORE, "sku_coin_2usd");
        Initialize();
    }
	
    // Update is called once per frame
	void Update () {
	}
	
	public static void Initialize() {
		if (initialized)
			return;
        string publicKeyBase64 = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		Options options = new Options();
		// Timeouts are in milliseconds: 20 seconds for the inventory check and 10 seconds for
		// store discovery. With checkInventory false, init does not query owned items.
		options.checkInventoryTimeoutMs = 20000;
		options.discoveryTimeoutMs = 10000;
		options.checkInventory = false;
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		options.prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE };
		// Supplies the public key only for the Google store, which is also the only preferred
		// store.
		options.storeKeys = new Dictionary<string, string>{ {OpenIAB_Android.STORE_GOOGLE, publicKeyBase64} };

		OpenIAB.init(options);
	}
	
	/// <summary>
	/// Every handler added here is removed in OnDisable. The events are static, so without the
	/// removal a disabled or destroyed component would still receive callbacks.
	/// </summary>
	void OnEnable()	{
		// Platform service events
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		// Purchases
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		// Consume
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable() {
		// Platform service events
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		// Purchases
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		// Item consumption
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

    /// <summary>
    /// When the player is offline, the purchase starts only after a successful sign-in. A failed
    /// sign-in neither records a SKU nor starts a purchase.
    /// </summary>
    public static void PurchaseProduct(string sku) {
        if (!SocialPlatform.IsOnline) {
            SocialPlatform.ProcessSignIn(delegate(bool success) {
                if (success) {
                    currentSkuPurchase = sku;
                    OpenIAB.purchaseProduct(sku, string.Empty);
                }
            });
        } else {
            currentSkuPurchase = sku;
            OpenIAB.purchaseProduct(sku, string.Empty);
        }
    }

    #region events implementation
    void billingSupportedEvent() {
        initialized = true;
    }
	
	void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	void queryInventorySucceededEvent(Inventory inventory)	{
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		
		if (inventory != null)
			_label = inventory.ToString();
	}
	
	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
		_label = error;
	}

	/// <summary>
	/// Hands the pending SKU over to the consume step and credits currency by SKU prefix. For
	/// example, "sku_gem_2usd" adds 50 gems and "sku_coin_1usd" adds 6000 coins. A SKU that has a
	/// known prefix but no matching case still triggers a save without adding anything.
	/// </summary>
	void purchaseSucceededEvent(Purchase purchase) {
        Debug.Log("purchaseSucceededEvent: " + purchase.Sku);
		_label = "PURCHASED:" + purchase.ToString();
        currentSkuConsume = currentSkuPurchase;
        currentSkuPurchase = string.Empty;
        if (purchase.Sku.Contains("sku_gem")) {
            switch (purchase.Sku) {
            case "sku_gem_1usd":
                GameManager.AddGemPurse(20, true);
                break;
            case "sku_gem_2usd":
                GameManager.AddGemPurse(50, true);
                break;
            case "sku_gem_3usd":
                GameManager.AddGemPurse(80, true);
                break;
            }
            GameManager.SaveGame();
        } else if (purchase.Sku.Contains("sku_coin")) {
            switch (purchase.Sku) {
            case "sku_coin_1usd":
                GameManager.AddCoinPurse(6000, true);
                break;
            case "sku_coin_2usd":
                GameManager.AddCoinPurse(13000, true);
                break;
            }
            GameManager.SaveGame();
		} else if (purchase.Sku.Equals("android.test.purchased")) {
            GameManager.AddGemPurse(5, true);
            GameManager.SaveGame();
        }
        // Every successful purchase is consumed, whether or not it matched, so the item can be
        // bought again. The result arrives through the consume events, which clear
        // currentSkuConsume.
        OpenIAB.consumeProduct(purchase);
    }
	
	void purchaseFailedEvent(int errorCode, string errorMessage) {
		Debug.Log("purchaseFailedEvent: " + errorMessage);
		_label = "Purchase Failed: " + errorMessage;
        currentSkuPurchase = string.Empty;
	}
	
	void consumePurchaseSucceededEvent(Purchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase.Sku);
		_label = "CONSUMED: " + purchase.ToString();
        currentSkuConsume = string.Empty;
	}
	
	void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
		_label = "Consume Failed: " + error;
        currentSkuConsume = string.Empty;
    }
    #endregion
}
