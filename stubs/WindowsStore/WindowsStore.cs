// Stand-in for the Windows Store bridge plugin: the proxy keeps the debug catalogue the game sets
// up and answers product info from it; a purchase ends unpaid unless a test sets
// WinBridge.Store.AnswerPaid; the licence check always refuses.
using System;
using System.Collections.Generic;

namespace WinControls.Store
{
	public class ProductInfo
	{
		public string Id { get; internal set; }
		public string Name { get; internal set; }
		public string Price { get; internal set; }
	}

	public enum PurchaseResult
	{
		Success,
		Cancelled
	}

	public class WindowsStoreProxy
	{
		static WindowsStoreProxy instance;

		public string name;
		public string description;
		public string appId;
		public string linkUri;

		readonly Dictionary<string, ProductInfo> products = new Dictionary<string, ProductInfo>();
		bool initialised;

		public static WindowsStoreProxy GetInstance()
		{
			if (instance == null)
				instance = new WindowsStoreProxy();
			return instance;
		}

		public void AddDebugProduct(string id, string productName, double price, string currencySymbol, string currencyCode, bool consumable)
		{
			products[id] = new ProductInfo { Id = id, Name = productName, Price = price.ToString() };
		}

		public void Init()
		{
			initialised = true;
		}

		internal ProductInfo find(string id)
		{
			ProductInfo info;
			return initialised && products.TryGetValue(id, out info) ? info : null;
		}
	}

	public static class WinBridge
	{
		public static class Store
		{
			/// <summary>Test hook: when true, purchases answer Success.</summary>
			public static bool AnswerPaid;

			public static void GetProductInfo(string id, Action<ProductInfo> callback)
			{
				ProductInfo info = WindowsStoreProxy.GetInstance().find(id);
				if (info != null)
					callback(info);
			}

			public static void PurchaseProduct(string id, Action<PurchaseResult> callback)
			{
				callback(AnswerPaid ? PurchaseResult.Success : PurchaseResult.Cancelled);
			}

			public static bool IsProductActive(string id, bool debug)
			{
				return false;
			}
		}
	}
}
