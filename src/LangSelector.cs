using System;
using System.Globalization;

/// <summary>
/// The device language as a two-letter lower-case code. The environment variable GAME_LANG overrides it;
/// a device with no language set counts as English.
/// </summary>
public static class LangSelector
{
	public static string getSystemLang()
	{
		string lang = Environment.GetEnvironmentVariable("GAME_LANG");
		if (string.IsNullOrEmpty(lang))
			lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		if (lang == "iv")
			lang = "en";
		return lang.ToLowerInvariant();
	}
}
