/*
 * Routes store purchases through the mp payment library. Init fills the shared StoreData with
 * fixed consumable items. buyProduct stores the item in currentProduct and starts a payment. Every
 * frame, Update polls for a broadcast message id; when one arrives, it queries the payment
 * response and reports a billed result to StoreController for the stored item.
 */
using UnityEngine;
using Soomla.Store;

namespace Brimeno.Store
{
	public class FortumoManager : StoreManager
	{
		private StoreData data;
		/// <summary>
		/// Holds the single pending purchase between buyProduct and the next broadcast message; a
		/// second buyProduct before that message replaces it.
		/// </summary>
		private StoreItem currentProduct;
		
		private struct FortumoID {
			public string ServiceID;
			public string AppSecret;
			
			public FortumoID(string _serviceID, string _appSecret){
				ServiceID = _serviceID;
				AppSecret = _appSecret;
			}
		}
		
		
		public override void buyProduct(StoreItem item)
		{
			currentProduct = item;
			mp.MpUtils.MakePayment(new mp.PaymentRequest() {
		         serviceId = "YOUR_FORTUMO_SERVICE_ID",
		         appSecret = "YOUR_FORTUMO_APP_SECRET",
		         productName = item.getProductId(),
		         priceCurrency = "USD",
		         priceAmount = item.getPrice().ToString(),
		         displayString = item.getProductDescription(),
		         productType = mp.ProductType.Consumable
		         });
		}
		
		/// <summary>
		/// Requires Init to have run first, since data is only assigned there.
		/// </summary>
		public StoreItem getProductInfo(string nameItem)
		{
			return data.getProduct(nameItem);
		}
		
		public override void Init(StoreData _data, string idManager, string xmlProduct)
		{
			Debug.Log("Fortuno Nook Manager Initialisation");
			data = _data;
			
			// Product ids come from the bankStoreAssets constants, so each entry matches a Soomla
			// currency pack; every item is consumable.
			data.addProduct( new NookStoreItem(idManager, bankStoreAssets.SILVER_10000_PACK_PRODUCT_ID, "test", 1.99f, "10000 silver coints", 10000, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			
			data.addProduct( new NookStoreItem(idManager, bankStoreAssets.GOLD_35_PACK_PRODUCT_ID, "test", 1.99f, "35 gold coints", 35, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			
			data.addProduct( new NookStoreItem(idManager, bankStoreAssets.GOLD_80_PACK_PRODUCT_ID, "test", 2.99f, "80 gold coints", 80, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			
			data.addProduct( new NookStoreItem(idManager, bankStoreAssets.GOLD_500_PACK_PRODUCT_ID, "test", 19.99f, "500 gold coints", 500, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			
			data.addProduct( new NookStoreItem(idManager, bankStoreAssets.GOLD_1200_PACK_PRODUCT_ID, "test", 39.99f, "1200 gold coints", 1200, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			
			data.addProduct( new NookStoreItem(idManager, bankStoreAssets.GIFT_99_PACK_PRODUCT_ID, "test", 1.99f, "1 sale pack", 1, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			
			data.addProduct( new NookStoreItem(idManager, bankStoreAssets.GIFT_999_PACK_PRODUCT_ID, "test", 2.99f, "2 sale pack", 1, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
			
			data.addProduct( new NookStoreItem(idManager, bankStoreAssets.GIFT_9999_PACK_PRODUCT_ID, "test", 4.99f, "3 sale pack", 1, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
		}
		
		// Update is called once per frame
		private void Update()
		{
		    PollBroadcastMessages();
		}
		
		private void PollBroadcastMessages() {
			long broadcastMessageId = mp.MpUtils.PullBroadcastMessageId();
		    // A positive id means a message is waiting; zero or less means nothing arrived this
		    // frame.
		    if (broadcastMessageId > 0) {
				Debug.Log(broadcastMessageId);
				// Copied to a local because the callback may run after currentProduct is cleared
				// below.
				StoreItem product = currentProduct;
				mp.MpUtils.QueryPaymentResponse(broadcastMessageId, (mp.PaymentResponse response ) => {
		 			// Only a non-null response with Billed status reports success; any other
		 			// result ends the purchase without a call.
		 			if (response != null && response.billingStatus == mp.MessageStatus.Billed) {
		 				// update game state here
						StoreController.getInstance().purchaseSucceeded(product, -1);
		 			}
				});
				currentProduct = null;
		    }
		}
	
		
		public bool isTrial()
		{
			return false;
		}
	}
}
