// Stand-in for Prime31's Google In-App Billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): the store answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId { get; set; }
		public override string ToString() => "<GooglePurchase> productId: " + productId;
	}

	public class GoogleSkuInfo
	{
		public string productId { get; set; }
		public string price { get; set; } = "";
		public string priceCurrencyCode { get; set; } = "";
	}

	public class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() => billingSupportedEvent?.Invoke();
		internal static void InventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) => queryInventorySucceededEvent?.Invoke(p, s);
		internal static void PurchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
		internal static void ConsumeFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);

		// Test hook: the only way a purchase succeeds.
		public static void CompletePurchaseForTest(GooglePurchase p) => purchaseSucceededEvent?.Invoke(p);
	}

	public class GoogleIAB
	{
		public static void init(string publicKey)
		{
			Debug.Log("[GoogleIAB] init");
			GoogleIABManager.BillingSupported();
		}

		// The catalog lists the asked products (no prices known here); nothing is owned.
		public static void queryInventory(string[] skus)
		{
			var list = new List<GoogleSkuInfo>();
			foreach (string s in skus) list.Add(new GoogleSkuInfo { productId = s });
			GoogleIABManager.InventorySucceeded(new List<GooglePurchase>(), list);
		}

		public static void purchaseProduct(string sku)
		{
			Debug.Log("[GoogleIAB] purchase " + sku + ": not paid");
			GoogleIABManager.PurchaseFailed("User canceled.", 1);
		}

		public static void consumeProduct(string sku) => GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
	}
}
