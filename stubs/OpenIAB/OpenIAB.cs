// Stand-in for OpenIAB (OnePF in-app billing): billing is supported, but a purchase ends unpaid in
// purchaseFailedEvent unless a test sets OpenIAB.AnswerPaid. A paid sku stays owned until consumed.
// The enums it uses are in src/OnePF/OnePFEnums.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
		public SearchStrategy storeSearchStrategy;
	}

	public class Purchase
	{
		public string Sku { get; private set; }

		internal Purchase(string sku)
		{
			Sku = sku;
		}
	}

	public class SkuDetails
	{
		public string Sku { get; private set; }
		public string Description { get; private set; }
	}

	public class Inventory
	{
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
		public const string STORE_AMAZON = "com.amazon.apps";
	}

	public static class OpenIAB_WP8
	{
		public const string STORE = "wp8_store";
	}

	public static class OpenIAB
	{
		/// <summary>Test hook: when true, purchases answer paid.</summary>
		public static bool AnswerPaid;

		static readonly HashSet<string> owned = new HashSet<string>();

		/// <summary>
		/// The options are ignored and billing is reported supported at once; OpenIAB connects to a
		/// store picked from the options and can report billing unsupported.
		/// </summary>
		public static void init(Options options)
		{
			OpenIABEventManager.billingSupported();
		}

		/// <summary>
		/// Empty in this stub, so no mapping is kept, whereas OpenIAB records which store sku
		/// stands for the app's sku in that store.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku)
		{
		}

		/// <summary>
		/// The answer fires inside this call with no store screen, whereas OpenIAB opens the
		/// store's purchase flow and answers later.
		/// </summary>
		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (!AnswerPaid)
			{
				OpenIABEventManager.purchaseFailed(1, "User canceled");
				return;
			}
			owned.Add(sku);
			OpenIABEventManager.purchaseSucceeded(new Purchase(sku));
		}

		public static void consumeProduct(Purchase purchase)
		{
			if (owned.Remove(purchase.Sku))
				OpenIABEventManager.consumeSucceeded(purchase);
			else
				OpenIABEventManager.consumeFailed("Item not owned: " + purchase.Sku);
		}
	}

	public class OpenIABEventManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void billingSupported()
		{
			billingSupportedEvent?.Invoke();
		}

		internal static void purchaseSucceeded(Purchase purchase)
		{
			purchaseSucceededEvent?.Invoke(purchase);
		}

		internal static void purchaseFailed(int errorCode, string errorMessage)
		{
			purchaseFailedEvent?.Invoke(errorCode, errorMessage);
		}

		internal static void consumeSucceeded(Purchase purchase)
		{
			consumePurchaseSucceededEvent?.Invoke(purchase);
		}

		internal static void consumeFailed(string error)
		{
			consumePurchaseFailedEvent?.Invoke(error);
		}
	}
}
