// Stand-in for the OnePF billing plug-in (namespace OnePF) used by src/shop_script.cs. No store is
// reached: billing is supported, the inventory is empty, and every purchase answers unpaid
// (purchaseFailedEvent) unless a test's own call to PayNextPurchase has set it to pay once.
using System;
using System.Collections.Generic;

namespace OnePF {
	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }

	public class Options {
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public static class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Inventory {
	}

	public class Purchase {
		public string Sku { get; internal set; }
	}

	public static class OpenIABEventManager {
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

		internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void InventoryQueried(Inventory i) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(i); }
		internal static void Purchased(Purchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void PurchaseFailed(int code, string message) { if (purchaseFailedEvent != null) purchaseFailedEvent(code, message); }
		internal static void Consumed(Purchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	}

	public static class OpenIAB {
		private static bool payNext;
		public static readonly List<string> consumed = new List<string>();

		/// <summary>For a test only: the next purchase is answered as paid.</summary>
		public static void PayNextPurchase() { payNext = true; }

		/// <summary>
		/// mapSku keeps no mapping in this stub, unlike OpenIAB, which maps the app's SKU to the
		/// store's SKU for later calls.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku) { }
		/// <summary>
		/// init ignores the options and raises billingSupportedEvent at once, inside the call,
		/// while the plug-in answers later from the store.
		/// </summary>
		public static void init(Options options) { OpenIABEventManager.BillingSupported(); }
		public static void queryInventory(string[] skus) { OpenIABEventManager.InventoryQueried(new Inventory()); }

		public static void purchaseProduct(string sku) {
			if (!payNext) {
				OpenIABEventManager.PurchaseFailed(1, "Purchase not paid");
				return;
			}
			payNext = false;
			OpenIABEventManager.Purchased(new Purchase { Sku = sku });
		}

		public static void consumeProduct(Purchase purchase) {
			consumed.Add(purchase.Sku);
			OpenIABEventManager.Consumed(purchase);
		}
	}
}
