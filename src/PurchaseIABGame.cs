/*
 * Handles the in-app purchase that removes ads, through OpenIAB on the Google store. Awake
 * subscribes the handlers, and Start then maps the SKU, sets the store key and calls init. Billing
 * support triggers an inventory query, and the query result sets GameController.sku_no_ads. A
 * successful purchase sets the same flag and saves it to PlayerPrefs, so the flag survives when
 * the store cannot be reached.
 */
using UnityEngine;
using OnePF;

public class PurchaseIABGame : MonoBehaviour 
{
	/// <summary>
	/// The same string is both the app's SKU and the store's SKU in the mapSku call below.
	/// </summary>
	public const string sku_no_ads = "no_ads";
	
	// YOUR GOOGLE API KEY CODE CHANGE BELOW
	public string GoogleApi = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	private GameController _iManager;
	private Analytics _mAnalytics;
	
	void Start()
	{
		_iManager = FindObjectOfType<GameController> ();
		_mAnalytics = FindObjectOfType<Analytics> ();
		// The SKU must be mapped before init, so that later store results for it resolve to this
		// name.
		OpenIAB.mapSku(sku_no_ads, OpenIAB_Android.STORE_GOOGLE, sku_no_ads);

		var options = new Options();
		options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, GoogleApi);
		OpenIAB.init(options);
	}
	
	void Awake()
	{
		// Handlers are attached in Awake, which runs before Start's init call, so no early billing
		// event is missed.
		OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
		OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
	}
	
	void Update()
	{
		
	}
	
	private void OnQueryInventoryFailed(string error)
	{
	}

	private bool VerifyDeveloperPayload(string developerPayload)
	{
		return true;
	}
	
	private void OnPurchaseSucceded(Purchase purchase)
	{		
		Debug.Log ("Purchase succeded: " + purchase.Sku + "; Payload: " + purchase.DeveloperPayload);
		
		if (!VerifyDeveloperPayload(purchase.DeveloperPayload))
			return;
		
		switch (purchase.Sku)
		{
		case sku_no_ads:
			_iManager.sku_no_ads = true;
			// It is saved as 1, the value OnQueryInventorySucceeded checks for on later launches.
			PlayerPrefs.SetInt("sku_no_ads", 1);
			break;
			
		default:
			Debug.LogWarning("Unknown SKU: " + purchase.Sku);
			break;
		}
	}
	
	private void OnQueryInventorySucceeded(Inventory inventory)
	{
		Debug.Log("Query inventory succeeded: " + inventory);

		var premiumPurchase = inventory.GetPurchase(sku_no_ads);
		bool hasUpgraded = premiumPurchase != null && VerifyDeveloperPayload(premiumPurchase.DeveloperPayload);

		// A query that finds no purchase never clears the flag, so a true value set earlier stays
		// true.
		if (hasUpgraded) {
			_iManager.sku_no_ads = hasUpgraded;
		}

		// The saved flag is checked even when the store returns nothing; a stored 1 turns off ads
		// on its own.
		if (PlayerPrefs.HasKey("sku_no_ads") && PlayerPrefs.GetInt("sku_no_ads") == 1) {
			_iManager.sku_no_ads = true;

		}
	}

	public void PurchaseOpen(string _name)
	{
		// The purchase uses an empty developer payload. The result arrives later through the
		// purchase events, not as a return value.
		OpenIAB.purchaseProduct (_name,string.Empty);
	}

	private void OnBillingSupported()
	{
		Debug.Log ("Billing is supported");
		// Only the no-ads SKU is queried, so the inventory returned holds at most that product.
		OpenIAB.queryInventory(new string[]{sku_no_ads});
	}
	
	private void OnBillingNotSupported(string error)
	{
		Debug.Log ("Billing not supported: " + error);
	}
	
	private void OnPurchaseFailed(int errorCode, string error)
	{
		Debug.Log ("Purchase failed: " + error);
	}
	
	private void OnConsumePurchaseSucceeded(Purchase purchase)
	{
		Debug.Log ("Consume purchase succeded: " + purchase);
	}
	
	private void OnConsumePurchaseFailed(string error)
	{
		Debug.Log ("Consume purchase failed: " + error);
	}
	
	private void OnTransactionRestored(string sku)
	{
		Debug.Log ("Transaction restored: " + sku);
	}
	
	private void OnRestoreSucceeded()
	{
		Debug.Log ("Transactions restored successfully");
	}
	
	private void OnRestoreFailed(string error)
	{
		Debug.Log ("Transaction restore failed: " + error);
	}
}
