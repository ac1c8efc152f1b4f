/// <summary>
/// Compile-time ad-network settings: app IDs, SDK keys and unit IDs per network and store, plus
/// banner sizes for the two PubCenter targets.
/// </summary>
public static class SettingsCommerce
{
    public const string CHARTBOOST_GOOGLE_ID = "";
    public const string CHARTBOOST_AMAZON_ID = "";
    public const string NATIVEX_GOOGLE_ID = "YOUR_NATIVEX_GOOGLE_APP_ID";
    public const int NATIVEX_APPSTORE_ID = 0;
    public const string APPLOVIN_GOOGLE_ID = "YOUR_APPLOVIN_SDK_KEY";
    public const string SUPERSONIC_GOOGLE_ID = "YOUR_SUPERSONIC_APP_KEY";
    public const string PUBCENTER_WP8STORE_APPID = "YOUR_PUBCENTER_WP8_APP_ID";
    public const string PUBCENTER_WP8STORE_UNITID = "YOUR_PUBCENTER_WP8_UNIT_ID";
    /// <summary>
    /// Because these are const, their values are copied into every assembly that reads them at
    /// compile time, so changing one needs a rebuild of those assemblies.
    /// </summary>
    public const int PUBCENTER_WP8STORE_WIDTH_BANNER = 640;
    public const int PUBCENTER_WP8STORE_HEIGHT_BANNER = 100;
    public const string PUBCENTER_WIN81STORE_APPID = "YOUR_PUBCENTER_WIN81_APP_ID";
    public const string PUBCENTER_WIN81STORE_UNITID = "YOUR_PUBCENTER_WIN81_UNIT_ID";
    public const int PUBCENTER_WIN81STORE_WIDTH_BANNER = 600;
    public const int PUBCENTER_WIN81STORE_HEIGHT_BANNER = 500;
}
