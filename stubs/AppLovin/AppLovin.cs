// Stand-in for the AppLovin SDK: it takes the key and initialises; it has no ad to show.
public static class AppLovin
{
	public static void SetSdkKey(string sdkKey)
	{
	}

	public static void InitializeSdk()
	{
	}

	public static void ShowInterstitial()
	{
	}
}
