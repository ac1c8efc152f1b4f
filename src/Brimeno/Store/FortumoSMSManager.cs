/*
 * Sells two SMS coin packs through the Fortumo payment library. Init stores the service
 * credentials for each product name in dictID and adds the matching FortumoStoreItems to the
 * shared StoreData. buyProduct remembers the item and sends a payment request. The per-frame
 * Update then polls for a broadcast message; when one arrives, it queries the payment response and
 * reports billed payments to StoreController. Only one pending product is held, so buyProduct must
 * set it before the message is polled.
 */
using System.Collections.Generic;
using UnityEngine;
using mp;

namespace Brimeno.Store
{
    public class FortumoSMSManager : StoreManager
    {
	
		StoreData data;
		StoreItem currentProduct;

        /// <summary>
        /// Fortumo credentials for one product; both values are copied into each PaymentRequest.
        /// </summary>
        struct FortumoID
        {
            public string ServiceID;
            public string AppSecret;
            public FortumoID(string _serviceID, string _appSecret)
            {
                ServiceID = _serviceID;
                AppSecret = _appSecret;
            }
        }

        /// <summary>
        /// Keyed by product name ("sms_gold", "sms_silver"), not by product id; filled only in
        /// Init.
        /// </summary>
        Dictionary<string, FortumoID> dictID;

		public FortumoSMSManager():base()
		{
        }
		
		public override void Init(StoreData _data, string managerID, string xml) 
		{
			Debug.Log("Fortuno SMS Initialisation");
			data = _data;

            dictID = new Dictionary<string, FortumoID>();
            dictID.Add("sms_gold", new FortumoID("YOUR_FORTUMO_SERVICE_ID", "YOUR_FORTUMO_APP_SECRET"));
            dictID.Add("sms_silver", new FortumoID("YOUR_FORTUMO_SERVICE_ID", "YOUR_FORTUMO_APP_SECRET"));
            // The argument order is manager, name, id, description, so the name "sms_silver" is
            // the dictID key and "silver_coins" is the id sent as productName.
            data.addProduct(new FortumoStoreItem(managerID, "sms_silver", "silver_coins", "Fortumo silver coins", StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
            data.addProduct(new FortumoStoreItem(managerID, "sms_gold", "gold_coins", "Fortumo gold coins", StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
		}
		
		public override void buyProduct(StoreItem item) 
		{
            currentProduct = item;

            // Throws KeyNotFoundException if the item's name was not added to dictID in Init. The
            // price comes from getPrice, which is 1.99 for every FortumoStoreItem, and is sent as
            // a USD string.
            MpUtils.MakePayment(new PaymentRequest()
            {
                serviceId = dictID[item.getProductName()].ServiceID,
                appSecret = dictID[item.getProductName()].AppSecret,
                productName = item.getProductId(),
                priceCurrency = "USD",
                priceAmount = item.getPrice().ToString(),
                displayString = item.getProductDescription(),
                productType = mp.ProductType.Consumable,
            });
		}

        void Update()
        {
            PollBroadcastMessages();
        }

        private void PollBroadcastMessages()
        {
            long broadcastMessageId = MpUtils.PullBroadcastMessageId();

            if (broadcastMessageId > 0)
            {
                // Copied to a local so the callback still credits this product after
                // currentProduct is cleared below. A second buyProduct before a message arrives
                // replaces the product that the next message is credited to.
                StoreItem product = currentProduct;
                MpUtils.QueryPaymentResponse(broadcastMessageId, (response) =>
                {
                    // Null or non-billed responses are ignored; the response's creditAmountAsInt
                    // becomes the amount reported.
                    if (response != null
                        && response.billingStatus == mp.MessageStatus.Billed)
                    {
                        StoreController.getInstance().purchaseSucceeded(product, response.creditAmountAsInt);
                    }
                });

                currentProduct = null;
            }
        }
	}
}
