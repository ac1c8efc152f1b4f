/*
 * Sets up OpenIAB billing. Init attaches an OpenIABEventManager on a child GameObject, loads the
 * openIAB item list from the store XML into StoreData, then builds Options for the current device
 * store and calls OpenIAB.init. Loading must come before initialising: getStoreType runs for each
 * item and leaves the OpenIAB store name in typeStore, and getSettingsPlatform copies that name
 * into the options. Results arrive through static OpenIABEventManager events, which this component
 * subscribes to while enabled. A successful purchase is reported to StoreController and then
 * consumed; a failed inventory query reloads the items and initialises again.
 */
using System.Xml;
using UnityEngine;
using OnePF;

namespace Brimeno.Store
{
    public class OpenIABManager : StoreManager
    {	

		private OpenIABEventManager eventManager;
        
        private Inventory _inventory;
		
        private bool isServerProducts = true;
        private string _label = string.Empty;
		private StoreData data;
		private string typeStore = string.Empty;
		
		private string managerID;
		
		private struct SettingsOpenIAB
		{
			public string publicKey;
			public string storeType;
			public OptionsVerifyMode verifityMode;
		}
		
		public OpenIABManager():base()
		{

		}

		public override void Init(StoreData _data, string _managerID, string xmlProducts)
		{
			managerID =_managerID;
			Debug.Log("Open in-app Purchares Initialisation");
			data = _data;
			// The event manager lives on a child of this object, so it is destroyed along with it.
			GameObject go = new GameObject();

			go.transform.parent = gameObject.transform;
            eventManager = go.AddComponent<OpenIABEventManager>();
			
			createLocalProducts();
			postInit();
        }
		
		void postInit()
		{
            // Relies on typeStore already holding a store name from createLocalProducts; otherwise
            // the preferred store, available store and key entries all use an empty string.
            Options options = createSettings(getSettingsPlatform());
			OpenIAB.init(options);	
		}
		
		public override void buyProduct(StoreItem item)
		{
			OpenIAB.purchaseProduct(item.getProductId(), string.Empty);
		}
		
		Options createSettings(SettingsOpenIAB settings)
		{
			Options options = new Options();
            // Timeouts are in milliseconds: 20 s for inventory checks and 10 s for store
            // discovery; checkInventory is switched off.
            options.checkInventoryTimeoutMs = 20000;
            options.discoveryTimeoutMs = 10000;
            options.checkInventory = false;
            options.verifyMode = settings.verifityMode;
            // Only the one store name is offered, and its public key is registered under that same
            // name.
            options.prefferedStoreNames = new string[] { settings.storeType };
            options.availableStoreNames = new string[] { settings.storeType };
            options.storeKeys.Add(settings.storeType, settings.publicKey);
            options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
			return options;
		}
		
		SettingsOpenIAB getSettingsPlatform()
		{
			SettingsOpenIAB settings = new SettingsOpenIAB();


            // A store label not matched below leaves publicKey null and verifityMode at its
            // default enum value.
            if (DeviceManager.getCurrentStore() == "WIN8_DIKOBRAZ")
			{
				settings.publicKey = "YOUR_STORE_PUBLIC_KEY_1";
                settings.verifityMode = OptionsVerifyMode.VERIFY_SKIP;                          
			}
			else if (DeviceManager.getCurrentStore() == "AMAZON")
			{
                if (DeviceManager.isScreenHD())
				{
                    settings.publicKey = "YOUR_STORE_PUBLIC_KEY_1";
				}
		        else
				{
                    settings.publicKey = "YOUR_STORE_PUBLIC_KEY_2";
				}
                settings.verifityMode = OptionsVerifyMode.VERIFY_SKIP;                          
			}
			else if (DeviceManager.getCurrentStore() == "GOOGLE")
			{

				// On GOOGLE the key depends first on isPrem, then on screen size. This is the only
				// branch that verifies everything; the others skip verification.
				if (!DeviceManager.isPrem ()) 
				{
					settings.publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_FREE";
				}
				else if (DeviceManager.isScreenHD())
				{
                    settings.publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_HD";
                }
				else 
				{
                    settings.publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_SD";
                }
				settings.verifityMode = OptionsVerifyMode.VERIFY_EVERYTHING;                          
			}         
			settings.storeType = typeStore;
			return settings;
		}
		
		void updateServerProducts(OnePF.Inventory inventory)
		{
		}
		
		void createLocalProducts()
		{
			XmlDocument xmlProducts = new XmlDocument();
			// Products come from StoreUtility.getStoreXML(), not from Init's xmlProducts argument.
			// The expected shape is a store element that contains openIAB, which contains item
			// elements.
			xmlProducts.LoadXml(StoreUtility.getStoreXML());
			
			// Iterating the document visits only its top-level nodes, so store must be the root
			// element.
			foreach (XmlNode stores in xmlProducts)
			{
				if (stores.Name == "store")
				{
					foreach (XmlNode store in stores.ChildNodes)
					{
						if (store.Name == "openIAB")
						{
							foreach (XmlNode products in store.ChildNodes)
							{
								if (products.Name == "item")
								{
									// Each of name, id, price, description, count and type_store
									// must be present. A missing attribute throws
									// NullReferenceException, and a non-numeric price or count
									// makes Parse throw FormatException.
									string productName = products.Attributes["name"].Value;
									string productID = products.Attributes["id"].Value;
									float productPrice = float.Parse(products.Attributes["price"].Value);
									string description = products.Attributes["description"].Value;
									int count = int.Parse(products.Attributes["count"].Value);
									string xml_type = products.Attributes["type_store"].Value;
									string type = getStoreType(xml_type);
									// Every XML item is created as consumable; the XML has no say
									// in the type.
									data.addProduct(new OpenIABItem(managerID, productName, type, productID, productPrice, description, count, StoreUtility.TYPE_PURCHARE.CONSUMEBLE));
									Debug.Log("Add Product name = " + productName);
								}
							}
						}
					}
				}				
			}
		}
		
        private void OnEnable()
        {
            // OpenIABEventManager's events are static, so handlers are added on enable and removed
            // on disable. Without the removal, a disabled or destroyed manager would keep getting
            // callbacks, and re-enabling would subscribe twice.
            OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        }

        private void OnDisable()
        {
            OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        }
		
        #region Event handlers

        private void billingSupportedEvent()
        {
			
            Debug.Log("billingSupportedEvent");
        }

        private void billingNotSupportedEvent(string error)
        {
            Debug.Log("billingNotSupportedEvent: " + error);
        }

        private void queryInventorySucceededEvent(Inventory inventory)
        {
            Debug.Log("queryInventorySucceededEvent: " + inventory);
            updateServerProducts(inventory);
        }

        private void queryInventoryFailedEvent(string error)
        {
            Debug.Log("queryInventoryFailedEvent: " + error);
            // Reloads the XML items into data and calls OpenIAB.init again with freshly built
            // Options.
            createLocalProducts();
            postInit();
        }

        private void purchaseSucceededEvent(Purchase purchase)
        {
            Debug.Log("purchaseSucceededEvent: " + purchase.Sku);
			
			// The purchased SKU is looked up in data to find its StoreItem, and -1 is passed as
			// the amount. The purchase is consumed only after it has been reported.
			StoreController.getInstance().purchaseSucceeded(data.getProductID(purchase.Sku), -1);
            OpenIAB.consumeProduct(purchase);
        }

        private void purchaseFailedEvent(int errorCode, string errorMessage)
        {
            Debug.Log("purchaseFailedEvent: " + errorMessage);
        }

        private void consumePurchaseSucceededEvent(Purchase purchase)
        {
            Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        }

        private void consumePurchaseFailedEvent(string error)
        {
            Debug.Log("consumePurchaseFailedEvent: " + error);
        }
        #endregion
		
		
		private void createLocalProductsOld()
		{
			
            // Picks one per-store product routine from the device store and screen size, using the
            // same tests as getSettingsPlatform.
            if (DeviceManager.getCurrentStore() == "WIN8_DIKOBRAZ")
			{
				createProductsWP8();
			}
			else if (DeviceManager.getCurrentStore() == "AMAZON")
			{
                if (DeviceManager.isScreenHD())
				{
					createProductsAmazonHD();
				}
				else
				{
					createProductsAmazonNormal();
				}
			}
			else if (DeviceManager.getCurrentStore() == "GOOGLE")
			{
				createProductsGP();
			}
		}
		
		private void createProductsWP8()
		{
		}
		
		private void createProductsGP()
		{
		}
		
		private void createProductsAmazonHD()
		{
		}
		
		private void createProductsAmazonNormal()
		{
		}
		
		/// <summary>
		/// Maps an XML type_store label to an OpenIAB store constant and also saves it in
		/// typeStore. An unknown label returns whatever typeStore already held, which is empty
		/// before the first match.
		/// </summary>
		string getStoreType(string xml_type)
		{
			switch (xml_type)
			{
				case "GOOGLE_PLAY":
					typeStore = OpenIAB_Android.STORE_GOOGLE;
					break;
				case "AMAZON":
					typeStore = OpenIAB_Android.STORE_AMAZON;
					break;
				case "WP8":
					typeStore = OpenIAB_WP8.STORE;
					break;
			}
			
			return typeStore;
		}
    }
}
