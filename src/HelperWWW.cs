using System;

/// <summary>
/// Addresses of the game's server. One setting, the environment variable GAME_SERVER (or ServerUrl),
/// points them at the server; the default is this machine.
/// </summary>
public static class HelperWWW
{
	public static string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8085";

	public static string CreateCommerceUrl()
	{
		return ServerUrl + "/commerce?store=" + DeviceManager.getCurrentStore() + "&platform=" + DeviceManager.getCurrentPlatform();
	}

	public static string CreateStatUrl()
	{
		return ServerUrl + "/banners?store=" + DeviceManager.getCurrentStore() + "&platform=" + DeviceManager.getCurrentPlatform();
	}

	public static string CreateOutUrl(string bannerId)
	{
		return ServerUrl + "/banner_click?id=" + Uri.EscapeDataString(bannerId);
	}

	public static double ConvertToUnixTimestamp()
	{
		return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
