// Stand-in for the OpenIAB billing plug-in: a store that answers unpaid. Only a test's own call
// records a payment (OpenIAB.paid); a paid purchase is then held for later inventory queries.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "google";
	}

	public class Options
	{
		public Dictionary<string, string> storeKeys = new Dictionary<string, string> ();
	}

	public class Purchase
	{
		public string Sku;
		public string DeveloperPayload;
	}

	public class Inventory
	{
		internal readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase> ();

		public Purchase GetPurchase (string sku)
		{
			return purchases.TryGetValue (sku, out Purchase purchase) ? purchase : null;
		}
	}

	public static class OpenIAB
	{
		internal static HashSet<string> paid = new HashSet<string> ();
		internal static Inventory held = new Inventory ();

		// one store here: its SKUs are the game's own
		public static void mapSku (string sku, string storeName, string storeSku)
		{
		}

		public static void init (Options options)
		{
			if (options.storeKeys.TryGetValue (OpenIAB_Android.STORE_GOOGLE, out string key) && !string.IsNullOrEmpty (key))
				OpenIABEventManager.billingSupported ();
			else
				OpenIABEventManager.billingNotSupported ("no key for the store");
		}

		/// <summary>
		/// The skus argument is ignored in this stub, and whatever the stub holds is reported at
		/// once inside the call. The real plug-in answers later through the event, after asking the
		/// store.
		/// </summary>
		public static void queryInventory (string[] skus)
		{
			OpenIABEventManager.queryInventorySucceeded (held);
		}

		public static void purchaseProduct (string sku, string developerPayload)
		{
			if (!paid.Contains (sku))
			{
				OpenIABEventManager.purchaseFailed (1, "not paid: " + sku);
				return;
			}
			Purchase purchase = new Purchase { Sku = sku, DeveloperPayload = developerPayload };
			held.purchases[sku] = purchase;
			OpenIABEventManager.purchaseSucceeded (purchase);
		}
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> restoreFailedEvent;

		internal static void billingSupported () { billingSupportedEvent?.Invoke (); }
		internal static void billingNotSupported (string error) { billingNotSupportedEvent?.Invoke (error); }
		internal static void queryInventorySucceeded (Inventory inventory) { queryInventorySucceededEvent?.Invoke (inventory); }
		internal static void purchaseSucceeded (Purchase purchase) { purchaseSucceededEvent?.Invoke (purchase); }
		internal static void purchaseFailed (int errorCode, string error) { purchaseFailedEvent?.Invoke (errorCode, error); }
	}
}
