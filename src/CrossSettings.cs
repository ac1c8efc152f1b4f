
/// <summary>
/// Switches for the debug logs of the commerce, promo and social parts.
/// </summary>
public static class CrossSettings
{
	public static bool CommerceDebug = false;
	public static bool PromoDebug = false;
	public static bool SocialDebug = false;
}
