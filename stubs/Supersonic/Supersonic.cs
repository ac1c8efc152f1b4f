// Stand-in for the Supersonic ad SDK: init succeeds; interstitials, rewarded videos and the offer
// wall report that no ad is available through the SDK's own events.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Supersonic
{
	public static void init()
	{
		SupersonicEvents.interstitialsInitialised();
	}

	/// <summary>
	/// The app key and user id are ignored and success fires inside the call, whereas the real SDK
	/// initialises over the network and reports later.
	/// </summary>
	public static void initRewardedVideo(string appKey, string userId)
	{
		SupersonicEvents.rewardedVideoInitialised();
	}

	public static void showInterstitial()
	{
		SupersonicEvents.interstitialShowFailed();
	}

	public static void showRewardedVideo()
	{
		SupersonicEvents.rewardedVideoShowFailed();
	}

	public static void showOfferWall(string appKey, string userId, Dictionary<string, object> extraParams)
	{
		SupersonicEvents.offerWallShowFailed();
	}
}

public class SupersonicEvents : MonoBehaviour
{
	const string NoAds = "No ads to show";

	public static event Action onOWShowSuccessEvent;
	public static event Action<string> onGetOWCreditsFailedEvent;
	public static event Action<Dictionary<string, object>> onOWAdCreditedEvent;
	public static event Action<string> onOWShowFailEvent;
	public static event Action onOWDidCloseEvent;

	public static event Action onRVNoMoreOffersEvent;
	public static event Action<int> onRVAdCreditedEvent;
	public static event Action<string> onRVInitFailEvent;
	public static event Action<Dictionary<string, object>> onRVInitSuccessEvent;
	public static event Action<string> onRVShowFailEvent;
	public static event Action onRVWillOpenEvent;
	public static event Action onRVDidCloseEvent;

	public static event Action onISInitSuccessEvent;
	public static event Action<string> onISInitFailEvent;
	public static event Action<bool> onISAvailabilityEvent;
	public static event Action onISShowSuccessEvent;
	public static event Action onISDidCloseEvent;
	public static event Action<string> onISShowFailEvent;
	public static event Action onISAdClickedEvent;

	internal static void interstitialsInitialised()
	{
		onISInitSuccessEvent?.Invoke();
		onISAvailabilityEvent?.Invoke(false);
	}

	internal static void rewardedVideoInitialised()
	{
		onRVInitSuccessEvent?.Invoke(new Dictionary<string, object>());
		onRVNoMoreOffersEvent?.Invoke();
	}

	internal static void interstitialShowFailed()
	{
		onISShowFailEvent?.Invoke(NoAds);
	}

	internal static void rewardedVideoShowFailed()
	{
		onRVShowFailEvent?.Invoke(NoAds);
	}

	internal static void offerWallShowFailed()
	{
		onOWShowFailEvent?.Invoke(NoAds);
	}
}
