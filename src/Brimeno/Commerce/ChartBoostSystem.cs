/*
 * Connects the Chartboost ad SDK to the game's CommerceSystem interface, and mostly just logs what
 * the SDK reports. OnEnable attaches one handler to each of the SDK's static events, and OnDisable
 * detaches the same set. Every handler writes a log line. The three should-display callbacks also
 * answer true, so the SDK is allowed to show any interstitial, more-apps page or rewarded video.
 * The overridden commerce methods do almost nothing: showBanner only logs, hideBanner is empty and
 * Final removes the component.
 */
using UnityEngine;
using ChartboostSDK;

namespace Brimeno.Commerce
{
	public class ChartboostSystem : CommerceSystem {

		GameObject inPlayIcon;
		GameObject inPlayText;
		ChartboostSDK.CBInPlay inPlayAd;

		private void Start()
		{
			// Start only logs. No method in this class requests, caches or shows a Chartboost ad.
			Debug.Log("Chartboost Plugin: Init ChartBoost");
		}



		/// <summary>
		/// Only IMAGE (the interstitial) produces a log line. Every other type is ignored without a message.
		/// </summary>
		public override void showBanner(TYPE_COMMERCE type)
		{
			if(type == TYPE_COMMERCE.IMAGE)
				Debug.Log("Chartboost Plugin: Show Interstitial BANNER!!!!!!!!!!!!!!!!");
		}

		/// <summary>
		/// There is no banner state in this class, so there is nothing to hide.
		/// </summary>
		public override void hideBanner()
		{
		}

		/// <summary>
		/// Removes only this component, not its GameObject. Unity performs the destroy at the end
		/// of the frame and calls OnDisable first, so the static SDK events lose their handlers
		/// before the component is gone.
		/// </summary>
		public override void Final()
		{
			Object.Destroy(this);
		}


		void Update()
		{
		}

		/// <summary>
		/// The SDK events are static, so a subscription outlives the component unless it is
		/// removed. Every += here has a matching -= in OnDisable. Any new handler must be added to
		/// both lists, or the SDK will keep calling into a disabled or destroyed component. Unity
		/// alternates OnEnable and OnDisable, so a handler is never attached twice.
		/// </summary>
		void OnEnable()
		{
			// Interstitial lifecycle: load failure, dismiss, close, click, cache, the display
			// permission query and display.
			ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
			ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
			ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
			ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
			ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
			ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
			ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;

			// More-apps page lifecycle, followed by the general click-recording failure event.
			ChartboostSDK.Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
			ChartboostSDK.Chartboost.didDismissMoreApps += didDismissMoreApps;
			ChartboostSDK.Chartboost.didCloseMoreApps += didCloseMoreApps;
			ChartboostSDK.Chartboost.didClickMoreApps += didClickMoreApps;
			ChartboostSDK.Chartboost.didCacheMoreApps += didCacheMoreApps;
			ChartboostSDK.Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
			ChartboostSDK.Chartboost.didDisplayMoreApps += didDisplayMoreApps;
			ChartboostSDK.Chartboost.didFailToRecordClick += didFailToRecordClick;
			
			// Rewarded video lifecycle, which also includes completion with a reward amount.
			ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
			ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
			ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
			ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
			ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
			ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
			ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;

			// In-play ads, the click confirmation pause and the notice sent before a video is
			// shown.
			ChartboostSDK.Chartboost.didCacheInPlay += didCacheInPlay;
			ChartboostSDK.Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
			ChartboostSDK.Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
			ChartboostSDK.Chartboost.willDisplayVideo += willDisplayVideo;
		}
		
		/// <summary>
		/// Mirror of OnEnable. Its list must stay identical to the one there.
		/// </summary>
		void OnDisable()
		{
			ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
			ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
			ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
			ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
			ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
			ChartboostSDK.Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
			ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
			
			ChartboostSDK.Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
			ChartboostSDK.Chartboost.didDismissMoreApps -= didDismissMoreApps;
			ChartboostSDK.Chartboost.didCloseMoreApps -= didCloseMoreApps;
			ChartboostSDK.Chartboost.didClickMoreApps -= didClickMoreApps;
			ChartboostSDK.Chartboost.didCacheMoreApps -= didCacheMoreApps;
			ChartboostSDK.Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
			ChartboostSDK.Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
			ChartboostSDK.Chartboost.didFailToRecordClick -= didFailToRecordClick;
			
			ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
			ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
			ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
			ChartboostSDK.Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
			ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
			ChartboostSDK.Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
			ChartboostSDK.Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
			
			ChartboostSDK.Chartboost.didCacheInPlay -= didCacheInPlay;
			ChartboostSDK.Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;
			ChartboostSDK.Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
			ChartboostSDK.Chartboost.willDisplayVideo -= willDisplayVideo;
		}
		
		
		/// <summary>
		/// Failures are only logged. No handler in this class retries a load or tells the rest of
		/// the game that it failed.
		/// </summary>
		void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didFailToLoadInterstitial: {0} at location {1}", error, location));
		}
		
		void didDismissInterstitial(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didDismissInterstitial: " + location);
		}
		
		void didCloseInterstitial(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didCloseInterstitial: " + location);
		}
		
		void didClickInterstitial(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didClickInterstitial: " + location);
		}

		void didCacheInterstitial(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didCacheInterstitial: " + location);
		}
		
		/// <summary>
		/// The SDK asks through this return value whether to proceed. Because it is always true, an
		/// interstitial may be shown at every location, with no game-state check.
		/// </summary>
		bool shouldDisplayInterstitial(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: shouldDisplayInterstitial: " + location);
			return true;
		}
		
		void didDisplayInterstitial(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didDisplayInterstitial: " + location);
		}
		
		void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didFailToLoadMoreApps: {0} at location: {1}", error, location));
		}
		
		void didDismissMoreApps(CBLocation location)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didDismissMoreApps at location: {0}", location));
		}
		
		void didCloseMoreApps(CBLocation location)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didCloseMoreApps at location: {0}", location));
		}
		
		void didClickMoreApps(CBLocation location)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didClickMoreApps at location: {0}", location));
		}

		void didCacheMoreApps(CBLocation location)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didCacheMoreApps at location: {0}", location));
		}
		
		/// <summary>
		/// Same unconditional permission as for interstitials, applied to the more-apps page.
		/// </summary>
		bool shouldDisplayMoreApps(CBLocation location)
		{
			Debug.Log(string.Format("ChartBoost Plugin: shouldDisplayMoreApps at location: {0}", location));
			return true;
		}
		
		void didDisplayMoreApps(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didDisplayMoreApps: " + location);
		}
		
		void didFailToRecordClick(CBLocation location, CBImpressionError error)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didFailToRecordClick: {0} at location: {1}", error, location));
		}
		
		
		void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didFailToLoadRewardedVideo: {0} at location {1}", error, location));
		}
		
		void didDismissRewardedVideo(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didDismissRewardedVideo: " + location);
		}
		
		void didCloseRewardedVideo(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didCloseRewardedVideo: " + location);
		}
		
		void didClickRewardedVideo(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didClickRewardedVideo: " + location);
		}

		void didCacheRewardedVideo(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didCacheRewardedVideo: " + location);
		}
		
		/// <summary>
		/// Always allows the rewarded video, whatever the location.
		/// </summary>
		bool shouldDisplayRewardedVideo(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: shouldDisplayRewardedVideo: " + location);
			return true;
		}
		
		
		/// <summary>
		/// The reward amount is only written to the log. No currency or item is granted here.
		/// </summary>
		void didCompleteRewardedVideo(CBLocation location, int reward)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
		}
		
		void didDisplayRewardedVideo(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didDisplayRewardedVideo: " + location);
		}
		
		// in-play ads
		void didCacheInPlay(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: didCacheInPlay called: " + location);
		}
		
		void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
		{
			Debug.Log(string.Format("ChartBoost Plugin: didFailToLoadInPlay: {0} at location: {1}", error, location));
		}
		
		/// <summary>
		/// This is the only event in the set that carries no location.
		/// </summary>
		void didPauseClickForConfirmation()
		{
			Debug.Log("ChartBoost Plugin: didPauseClickForConfirmation called");
		}
		
		void willDisplayVideo(CBLocation location)
		{
			Debug.Log("ChartBoost Plugin: willDisplayVideo: " + location);
		}

	}
}
