/*
 * Shows interstitial ads through the AmazonAds plugin behind the CommerceSystem interface. Start
 * initializes the plugin and preloads one interstitial, and showBanner displays it whatever
 * TYPE_COMMERCE is passed; the listener callbacks only log. Every plugin call runs only on
 * Android, so on other platforms the component just logs. OnEnable and OnDisable add and remove
 * the same four event subscriptions, so a disabled component gets no callbacks.
 */
using UnityEngine;
namespace Brimeno.Commerce
{
	public class AmazonAdSystem : CommerceSystem
	{
       
		public AmazonAdSystem ()
		{
		}

		/// <summary>
		/// Unity runs OnEnable before Start, so the load-result handlers are already subscribed
		/// when loadInterstitialAd is requested.
		/// </summary>
		public void Start ()
		{
			UnityEngine.Debug.Log ("AmazonAd Plugin: Initializing Amazon");
			if (Application.platform == RuntimePlatform.Android) {
				AmazonAds.init ("YOUR_AMAZON_APP_KEY", true, false, false);
				AmazonAds.loadInterstitialAd (20000);
			}
		}

		public override void showBanner (TYPE_COMMERCE type)
		{
			UnityEngine.Debug.Log ("AmazonAd Plugin: ShowInterstitial!");
			if (Application.platform == RuntimePlatform.Android) {
				AmazonAds.showInterstitialAd ();
			}
			
		}

		public override void hideBanner ()
		{

		}

		public override void Final ()
		{
			// Destroy(this) removes only this component; its GameObject stays in place.
			GameObject.Destroy (this);
		}

		void OnEnable ()
		{
			AmazonAdListener.InterstitialAdLoaded += InterstitialAdLoaded;
			AmazonAdListener.InterstitialAdDismissed += InterstitialAdDismissed;
			AmazonAdListener.InterstitialAdResized += InterstitialAdResized;
			AmazonAdListener.InterstitialFailedToLoadAd+= FailedToLoadAd;
		}

		void OnDisable ()
		{
			AmazonAdListener.InterstitialAdLoaded -= InterstitialAdLoaded;
			AmazonAdListener.InterstitialAdDismissed -= InterstitialAdDismissed;
			AmazonAdListener.InterstitialFailedToLoadAd-= FailedToLoadAd;
			AmazonAdListener.InterstitialAdResized -= InterstitialAdResized;

		}
		
		public void InterstitialAdLoaded (string message)
		{
			UnityEngine.Debug.Log ("InterstitialAdLoaded:" + message);
		}

		//InterstitialFailedToLoadAd
		public void FailedToLoadAd (string message)
		{
			UnityEngine.Debug.Log ("InterstitialFailedToLoadAd:" + message);
		}

		//InterstitialAdDismissed
		public void InterstitialAdDismissed (string message)
		{
			UnityEngine.Debug.Log ("InterstitialAdDismissed:" + message);
		}
		
		public void InterstitialAdResized (string message)
		{
			UnityEngine.Debug.Log ("InterstitialAdResized:" + message);
		}

	}

}
