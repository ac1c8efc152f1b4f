// Stand-in for the Amazon Mobile Ads plugin: init succeeds; loading or showing an interstitial
// reports that no ad is available through the listener's failure event.
using System;
using UnityEngine;

public static class AmazonAds
{
	public static void init(string appKey, bool enableTesting, bool enableLogging, bool enableGeoLocation)
	{
	}

	public static void loadInterstitialAd(int timeout)
	{
		AmazonAdListener.failedToLoad();
	}

	public static void showInterstitialAd()
	{
		AmazonAdListener.failedToLoad();
	}
}

public class AmazonAdListener : MonoBehaviour
{
	public static event Action<string> InterstitialAdLoaded;
	public static event Action<string> InterstitialAdDismissed;
	public static event Action<string> InterstitialAdResized;
	public static event Action<string> InterstitialFailedToLoadAd;

	internal static void failedToLoad()
	{
		InterstitialFailedToLoadAd?.Invoke("No ad available");
	}
}
