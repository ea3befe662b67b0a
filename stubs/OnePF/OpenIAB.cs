// Stand-in for the OpenIAB in-app billing plug-in. Init reports billing supported; every purchase answers
// unpaid (purchase failed). Only a test's own call to payNextPurchase lets the next purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_AMAZON = "amazon";
		public const string STORE_SAMSUNG = "samsung";
		public const string STORE_SLIDEME = "slideme";
		public const string STORE_YANDEX = "yandex";
		public const string STORE_NOKIA = "nokia";
	}

	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_ONLY_KNOWN }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public class Inventory { }

	public class Purchase
	{
		public Purchase(string sku) { Sku = sku; }

		public string Sku { get; private set; }

		public override string ToString() { return "purchase of " + Sku; }
	}

	public static class OpenIABEventManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<Inventory> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<Purchase> purchaseSucceededEvent;
		public static Action<int, string> purchaseFailedEvent;
		public static Action<Purchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> skus = new Dictionary<string, string>();
		static bool paid;
		static string store;

		internal static void reset()
		{
			skus.Clear();
			paid = false;
			store = null;
		}

		/// <summary>For tests only: the next purchase is paid.</summary>
		public static void payNextPurchase() { paid = true; }

		public static void mapSku(string sku, string storeName, string storeSku) { skus[storeName + "/" + sku] = storeSku; }

		public static void init(Options options)
		{
			// Only the first preferred store is used, and support is reported within the call; the
			// real plug-in searches for a store and reports support or its lack later through its
			// events.
			store = options.prefferedStoreNames[0];
			Engine.print("billing supported through " + store);
			if (OpenIABEventManager.billingSupportedEvent != null) OpenIABEventManager.billingSupportedEvent();
		}

		public static void purchaseProduct(string sku, string developerPayload = "")
		{
			bool answer = paid;
			paid = false;
			string storeSku;
			if (!skus.TryGetValue(store + "/" + sku, out storeSku)) storeSku = sku;
			Engine.print("billing: " + store + " purchase of " + storeSku + (answer ? " paid" : " unpaid"));
			// The answer also comes within the call, with no store purchase screen shown first.
			if (answer && OpenIABEventManager.purchaseSucceededEvent != null) OpenIABEventManager.purchaseSucceededEvent(new Purchase(sku));
			if (!answer && OpenIABEventManager.purchaseFailedEvent != null) OpenIABEventManager.purchaseFailedEvent(1, "unpaid");
		}

		public static void consumeProduct(Purchase purchase)
		{
			Engine.print("billing: consumed " + purchase.Sku);
			if (OpenIABEventManager.consumePurchaseSucceededEvent != null) OpenIABEventManager.consumePurchaseSucceededEvent(purchase);
		}
	}
}
