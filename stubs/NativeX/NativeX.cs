// Stand-in for the NativeX offer-wall SDK: initialisation succeeds; fetching reports that no ad
// loaded and showing fails, through the handler's own events. No currency is ever transferred.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum NativeXAdPlacement
{
	MAINMENU
}

public class NativeXAndroid
{
	public int actionId;

	public NativeXAndroid(string appId, string publisherUserId)
	{
	}
}

public class NativeXiOS
{
	public int actionId;

	public NativeXiOS(int appId, string appName, string publisherUserId)
	{
	}
}

public class NativeXBalance
{
	public double Amount;
}

public class NativeXCurrencyData
{
	public List<NativeXBalance> balances;
}

public static class NativeXCore
{
	public static void initialization(NativeXAndroid android, NativeXiOS iOS)
	{
		NativeXHandler.initialised();
	}

	/// <summary>
	/// This stub reports no ad at once, inside the call; the real SDK fetches ads over the network
	/// and answers later.
	/// </summary>
	public static void fetchAd(NativeXAdPlacement placement)
	{
		NativeXHandler.adNotLoaded();
	}

	public static void showAd(NativeXAdPlacement placement)
	{
		NativeXHandler.showFailed(placement);
	}
}

public class NativeXHandler : MonoBehaviour
{
	public static event Action<bool> e_didSDKinitialize;
	public static event Action<string> e_didAdLoad;
	public static event Action<string> e_actionCompleted;
	public static event Action<string> e_actionFailed;
	public static event Action<bool> e_userLeavingApplication;
	public static event Action<NativeXCurrencyData> e_balanceTransfered;
	public static event Action<bool> e_didPerformAction;

	internal static void initialised()
	{
		e_didSDKinitialize?.Invoke(true);
	}

	internal static void adNotLoaded()
	{
		e_didAdLoad?.Invoke("false");
	}

	internal static void showFailed(NativeXAdPlacement placement)
	{
		e_actionFailed?.Invoke(placement + ": no ad available");
	}
}
