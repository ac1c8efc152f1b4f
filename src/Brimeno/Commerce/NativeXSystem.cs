/*
 * Runs NativeX offers and ads, and passes the currency they earn to a subscriber. Start builds the
 * iOS and Android configurations, initializes the SDK and prefetches the MAINMENU ad. showBanner
 * and showOffer both display that one placement, and each completed action fetches the next ad.
 * When a balance transfer arrives, every balance is credited to the subscriber set through
 * setMonetization. Start resets that subscriber, so setMonetization must be called after Start.
 */
using UnityEngine;

namespace Brimeno.Commerce
{
	public class NativeXSystem : CommerceSystem, IOfferSystem
	{
		/// <summary>
		/// These are static, so all instances share them. Each Start replaces the previous
		/// configuration.
		/// </summary>
		public static NativeXAndroid android;
		public static NativeXiOS iOS;

		private IOfferSubcriber bank;

		private void Start()
		{
			iOS = new NativeXiOS(SettingsCommerce.NATIVEX_APPSTORE_ID, "Castle Secrets", null);
			android = new NativeXAndroid("YOUR_NATIVEX_ANDROID_APP_ID", SystemInfo.deviceUniqueIdentifier);
			iOS.actionId = 1;
			android.actionId = 16;
			// Any subscriber given to setMonetization before Start runs is discarded here.
			bank = null;
			Debug.Log("NativeX - Unity has Started");
			NativeXCore.initialization(android, iOS);
			// Fetched at once so there is an ad ready for the MAINMENU placement used by
			// showBanner, showOffer and the refetch after a completed action.
			NativeXCore.fetchAd(NativeXAdPlacement.MAINMENU);
		}
		
		
		/// <summary>
		/// The type argument is ignored, and every request shows the MAINMENU placement.
		/// </summary>
		public override void showBanner(TYPE_COMMERCE type)
		{
			NativeXCore.showAd(NativeXAdPlacement.MAINMENU);
		}
		
		public override void hideBanner()
		{

		}
		
		public override void Final()
		{
			
		}
		
		#region bank_ext
		public void setMonetization(IOfferSubcriber subscriber)
		{
			bank = subscriber;
		}
		
		public void showOffer()
		{
			NativeXCore.showAd(NativeXAdPlacement.MAINMENU);
		}

		#endregion



		#region callbacks
		void OnEnable()
		{
			// Only this log line depends on CommerceDebug. All the other log lines in this class
			// are always written.
			if (CrossSettings.CommerceDebug)
			{
				Debug.Log("NativeX Plugin: NativeXEnable");
			}
			NativeXHandler.e_didSDKinitialize += didSDKInititialize;
			NativeXHandler.e_didAdLoad += didAdLoad;
			NativeXHandler.e_actionCompleted += actionComplete;
			NativeXHandler.e_actionFailed += actionFailed;
			NativeXHandler.e_userLeavingApplication += userLeavingApplication;
			NativeXHandler.e_balanceTransfered += balanceTransfered;
			NativeXHandler.e_didPerformAction += didPerformAction;
		}

		void OnDisable()
		{
			NativeXHandler.e_didSDKinitialize -= didSDKInititialize;
			NativeXHandler.e_didAdLoad -= didAdLoad;
			NativeXHandler.e_actionCompleted -= actionComplete;
			NativeXHandler.e_actionFailed -= actionFailed;
			NativeXHandler.e_userLeavingApplication -= userLeavingApplication;
			NativeXHandler.e_balanceTransfered -= balanceTransfered;
			NativeXHandler.e_didPerformAction -= didPerformAction;
		}

		void balanceTransfered(NativeXCurrencyData obj)
		{
			// With no subscriber, the whole transfer is dropped after an error log. The balances
			// are not kept for later.
			if (bank == null)
			{
				Debug.LogError("ERROR: No bank");
			}
			else
			{
				// Each balance entry leads to its own addMoneyOffer call, with the amount cast to
				// int.
				foreach (NativeXBalance item in obj.balances)
				{
					Debug.Log("balanceTransfered:" + item.ToString() + "\n");
					bank.addMoneyOffer((int) item.Amount);
					
				}
			}
			
		}

		void userLeavingApplication(bool obj)
		{
			Debug.Log("userLeavingApplication:" + obj);
		}

		void actionFailed(string obj)
		{
			Debug.Log("actionFailed:" + obj);
		}

		void actionComplete(string obj)
		{
			Debug.Log("actionComplete:" + obj);
			// Fetches a new MAINMENU ad after every completed action, so the next showAd has one
			// to display.
			NativeXCore.fetchAd(NativeXAdPlacement.MAINMENU);
		}

		void didAdLoad(string obj)
		{

			Debug.Log("didAdLoad:" + obj);
		}

		void didFeaturedOfferLoad(bool obj)
		{
			Debug.Log("didFeaturedOfferLoad:" + obj);
		}

		void didSDKInititialize(bool obj)
		{
			Debug.Log("didSDKInititialize:" + obj);
		}

		void didPerformAction(bool action)
		{
			Debug.Log("didPerformAction: " + action);
		}
		
		#endregion
	}

}
