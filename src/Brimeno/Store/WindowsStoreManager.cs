/*
 * Sells a fixed list of Windows Store consumables through WinBridge. Init configures
 * WindowsStoreProxy with app details and one debug product per id, initialises it, and then adds
 * the matching WindowsStoreItems to StoreData. buyProduct remembers the item and starts a
 * purchase. Its callback reports only a Success result to StoreController, using the remembered
 * item.
 */
using System.Xml;
using UnityEngine;
using WinControls.Store;

namespace Brimeno.Store
{
    public class WindowsStoreManager : StoreManager
    {
		private StoreData data;
		/// <summary>
		/// Only the latest item is kept, so a second buyProduct before the first callback makes
		/// that callback report the second item.
		/// </summary>
		private StoreItem current;
		public WindowsStoreManager():base()
		{

			
		}

		public override void buyProduct(StoreItem nameItem) 
		{
			current = nameItem;
			WinBridge.Store.PurchaseProduct(nameItem.getProductId(), BuyProductHandler);
		}	
		
		void BuyProductHandler(PurchaseResult result)
		{
			Debug.Log(result);
			if (result == PurchaseResult.Success)
			{
				// -1 is passed as the amount, as OpenIABManager also does for its purchases.
				StoreController.getInstance().purchaseSucceeded(current, -1);
			}
		}
		
		public override void Init(StoreData _data, string managerID, string Xml)
		{
			data = _data;
			// Runs before the items are created, so the proxy is already set up when each
			// WindowsStoreItem constructor requests product info.
			InitWindowsProxy();


            // Arguments are manager, name, store id and count; for example, gold_35 uses id
            // cs_paid_gold_35 with count 35, and each of the three gift items has count 1. Each id
            // has a debug product in InitWindowsProxy; gift_9999 uses cs_paid_gold_3, which is
            // listed there as gift 3 pack.
            data.addProduct(new WindowsStoreItem(managerID, "silver10000", "cs_paid_10000silver", 10000, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			data.addProduct(new WindowsStoreItem(managerID, "gold_35", "cs_paid_gold_35", 35, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			data.addProduct(new WindowsStoreItem(managerID, "gold_80", "cs_paid_gold_80", 80, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			data.addProduct(new WindowsStoreItem(managerID, "gold_500", "cs_paid_gold_500", 500, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			data.addProduct(new WindowsStoreItem(managerID, "gold_1200", "cs_paid_gold_1200", 1200, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			data.addProduct(new WindowsStoreItem(managerID, "gift_099", "cs_paid_gift_1", 1, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			data.addProduct(new WindowsStoreItem(managerID, "gift_999", "cs_paid_gift_2", 1, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			data.addProduct(new WindowsStoreItem(managerID, "gift_9999", "cs_paid_gold_3", 1, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
		}

        private void InitWindowsProxy()
        {
            WindowsStoreProxy.GetInstance().name = "Castle Secrets";
            WindowsStoreProxy.GetInstance().description = "Description";
            WindowsStoreProxy.GetInstance().appId = "YOUR_WINDOWS_STORE_APP_ID";
            WindowsStoreProxy.GetInstance().linkUri = "http://apps.microsoft.com/webpdp/app/YOUR_WINDOWS_STORE_APP_ID";

            // Arguments give id, title, price, currency symbol and currency code; for example,
            // cs_paid_gold_80 is listed as 80 gold at 2.59 USD.
            WindowsStoreProxy.GetInstance().AddDebugProduct("cs_paid_10000silver", "10000 silver", 1.29, "$", "USD", true);
            WindowsStoreProxy.GetInstance().AddDebugProduct("cs_paid_gold_35", "35 gold", 1.29, "$", "USD", true);
            WindowsStoreProxy.GetInstance().AddDebugProduct("cs_paid_gold_80", "80 gold", 2.59, "$", "USD", true);
            WindowsStoreProxy.GetInstance().AddDebugProduct("cs_paid_gold_500", "500 gold", 11.99, "$", "USD", true);
            WindowsStoreProxy.GetInstance().AddDebugProduct("cs_paid_gold_1200", "1200 gold", 24.99, "$", "USD", true);
            WindowsStoreProxy.GetInstance().AddDebugProduct("cs_paid_gift_1", "gift 1 pack", 0.79, "$", "USD", true);
            WindowsStoreProxy.GetInstance().AddDebugProduct("cs_paid_gift_2", "gift 2 pack", 2.99, "$", "USD", true);
            WindowsStoreProxy.GetInstance().AddDebugProduct("cs_paid_gold_3", "gift 3 pack", 34.99, "$", "USD", true);

            // Called only after all debug products have been added.
            WindowsStoreProxy.GetInstance().Init();
        }

    }
}
