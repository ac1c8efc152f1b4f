/*
 * Picks and owns one store-specific CommerceManager, downloads the commerce list from the server
 * and then hands this controller to CrossCore as its banner manager. Start stores the singleton,
 * keeps the object across scene loads and calls Init. Init adds the manager component by store or
 * platform, initializes it and starts downloadListCommerce. That download passes its result, or an
 * empty string on error, to downloadComplete, which records stepShow and begins polling for
 * CrossCore. The show and hide methods forward only when the manager implements the matching
 * interface and isInternet is still true. OnLevelWasLoaded toggles the static banner using
 * CrossCore's BannerLevels list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Brimeno.Commerce;

namespace Brimeno
{
    public class CommerceController : MonoBehaviour, IBannerShowManager
    {
		/// <summary>
		/// Set in Start and cleared in Init when the object is destroyed for the NOOK store;
		/// OnLevelWasLoaded does nothing while it is null.
		/// </summary>
		static CommerceController instance = null;
		
	    public static CommerceController getInstance()
		{
			return instance;
		}
		
        private CommerceManager manager;
        /// <summary>
        /// Starts true and is cleared only by preInit when the server URL fails to load; while it
        /// is false, every show request below is dropped.
        /// </summary>
        private bool isInternet = true;

        /// <summary>
        /// Stays -1 until downloadComplete stores the value returned by manager.sendServerMessage;
        /// CrossCore reads it through getStepShow.
        /// </summary>
        public int stepShow = -1;

        public bool isServer;
        private ServerCommerce serverDownloader;

        public bool isInit;

		void Start()
		{
			instance = this;
			
			DontDestroyOnLoad(gameObject);
			Init();
		}

        void OnLevelWasLoaded()
        {
            if (instance)
            {
                string levelName = Application.loadedLevelName;
               

                // List.Find returns null when no entry matches, so a level not named in
                // BannerLevels hides the static banner.
                if (CrossCore.getInstance().BannerLevels.Find(x => x == levelName) != null)
                    showStaticBanner();
                else
                    hideStaticBanner();
            }
        }
		
		public IEnumerable preInit()
        {
            // Requests the server URL once; on an error the device is marked offline, otherwise
            // Init runs.
            WWW www = new WWW(HelperWWW.ServerUrl);
            yield return www;
           

              if (www.error != null)
              {
                  Debug.Log("No access to Internet");
                  isInternet = false;
              }
              else
             {
                 Init();
                 
             }
        }

        public void downloadComplete(string commerceXML)
        {
            // The downloader is destroyed before the manager reads the XML; after a failed
            // download, sendServerMessage receives an empty string.
            Destroy(serverDownloader);
            stepShow = manager.sendServerMessage(commerceXML);
            setCrossCore();
        }

        public void setCrossCore()
        {
            StartCoroutine(cor_setCrossCore());
        }

        /// <summary>
        /// Waits one second and checks again, each retry in a new coroutine, until
        /// CrossCore.getInstance returns an object; then it registers this controller once.
        /// </summary>
        IEnumerator cor_setCrossCore()
        {
            yield return new WaitForSeconds(1.0f);
            if (CrossCore.getInstance() != null)
            {
                CrossCore.getInstance().setBannerManager(this);
            }
            else
            {
                StartCoroutine(cor_setCrossCore());
            }
        }

        // ----------------------------------BannerManagerInterface
        public int getStepShow()
        {
            return stepShow;
        }

        public void showBanner()
        {
            if (manager is IWindowBannerManager && isInternet)
            {
                ((IWindowBannerManager)manager).showWindowBanner();
            }
        }

        private void showStaticBanner() {
            if (manager is IStaticBannerManager && isInternet)
            {
                ((IStaticBannerManager)manager).showStaticBanner();
            }
        }

        private void hideStaticBanner()
        {
            if (manager is IStaticBannerManager && isInternet)
            {
                ((IStaticBannerManager)manager).hideStaticBanner();
            }
        }

        public void showOfferWall(string offer)
        {
            if (manager is IOfferManager && isInternet)
            {
                ((IOfferManager)manager).showOfferWall(offer);
            }
        }

        public void addOfferSubscriber(IOfferSubcriber subcriber)
        {
            // Subscribers are forwarded whatever the value of isInternet, unlike the show calls.
            if (manager is IOfferManager)
            {
                ((IOfferManager)manager).addOfferSubscriber(subcriber);
            }
        }

        public void Init()
        {
            if (CrossSettings.CommerceDebug)
            {
                Debug.Log("Init Commnece");
            }

            // Store checks come before platform checks, so AMAZON or GOOGLE wins over a WP8 or
            // WIN8 platform. For NOOK, and for any case that matches nothing, the object is
            // destroyed and manager stays null, so the early return below skips initialization and
            // the download.
            if (DeviceManager.getCurrentStore() == "NOOK")
            {
                instance = null;
                Destroy(gameObject);
            }
            else if (DeviceManager.getCurrentStore() == "AMAZON")
            {
                this.manager = gameObject.AddComponent<AmazonManager>();
            }
            else if (DeviceManager.getCurrentStore() == "GOOGLE")
            {
                this.manager = gameObject.AddComponent<GooglePlayManager>();
            }
            else if (DeviceManager.getCurrentPlatform() == "WP8")
            {
                this.manager = gameObject.AddComponent<WP8Manager>();
            }
            else if (DeviceManager.getCurrentPlatform() == "WIN8")
            {
                this.manager = gameObject.AddComponent<Win81Manager>();
            }
            else
            {
                Destroy(gameObject);
            }

            if (manager == null)
                return;

            manager.Init(this);

            // isInit is set before the download starts, so it means a manager exists, not that the
            // commerce list has arrived.
            isInit = true;
            StartCoroutine(downloadListCommerce());
        }

        IEnumerator downloadListCommerce()
        {
            string commerce_url = HelperWWW.CreateCommerceUrl();

            WWW www = new WWW(commerce_url);
            yield return www;

            if (www.error == null)
            {
                 string commerceXml = www.text;

                // Both branches call downloadComplete, so stepShow is set and CrossCore
                // registration starts even when the host can't be reached.
                getInstance().downloadComplete(commerceXml);
            }
            else
            {
                Debug.Log("error of reading actual banners: Host not found! " + commerce_url);
                getInstance().downloadComplete(string.Empty);
            }
        }

    }
}
