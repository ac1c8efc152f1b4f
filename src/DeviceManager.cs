using System;

/// <summary>
/// The build's store, platform, screen and edition. One setting, the environment variable GAME_DEVICE
/// ("store,platform,HD|SD,prem|free"), or Override, overrides the defaults: a GOOGLE free SD build.
/// </summary>
public static class DeviceManager
{
	public static string Override;

	private static string[] Setting()
	{
		string[] parts = (Override ?? Environment.GetEnvironmentVariable("GAME_DEVICE") ?? "").Split(',');
		string[] values = { "GOOGLE", "ANDROID", "SD", "free" };
		for (int i = 0; i < values.Length && i < parts.Length; i++)
			if (parts[i].Trim() != "")
				values[i] = parts[i].Trim();
		return values;
	}

	public static string getCurrentStore()
	{
		return Setting()[0];
	}

	public static string getCurrentPlatform()
	{
		return Setting()[1];
	}

	public static bool isScreenHD()
	{
		return Setting()[2] == "HD";
	}

	public static bool isPrem()
	{
		return Setting()[3] == "prem";
	}
}
