// Stand-in for Prime31's Amazon In-App Purchasing plug-in (AmazonIAP, AmazonIAPManager, AmazonItem, AmazonReceipt): the store answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class AmazonItem
	{
		public string sku;
	}

	public class AmazonReceipt
	{
		public string sku;
	}

	public class AmazonIAPManager
	{
		public static event Action itemDataRequestFailedEvent;
		public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<AmazonReceipt> purchaseSuccessfulEvent;

		internal static void ItemData(List<AmazonItem> items) => itemDataRequestFinishedEvent?.Invoke(new List<string>(), items);
		internal static void PurchaseFailed(string reason) => purchaseFailedEvent?.Invoke(reason);

		// Test hook: the only way a purchase succeeds.
		public static void CompletePurchaseForTest(AmazonReceipt r) => purchaseSuccessfulEvent?.Invoke(r);
	}

	public class AmazonIAP
	{
		public static void initiateItemDataRequest(string[] items)
		{
			var list = new List<AmazonItem>();
			foreach (string s in items) list.Add(new AmazonItem { sku = s });
			AmazonIAPManager.ItemData(list);
		}

		public static void initiatePurchaseRequest(string sku)
		{
			Debug.Log("[AmazonIAP] purchase " + sku + ": not paid");
			AmazonIAPManager.PurchaseFailed("FAILED");
		}
	}
}
