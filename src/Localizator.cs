using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from the language file Resources/Lang/&lt;GameLanguage&gt;.txt, one "key=text" a line
/// ("\n" in a text is a line break). Until a file is read the English one is used; an unknown key gives the key.
/// </summary>
public static class Localizator
{
	private static Dictionary<string, string> texts;

	public static void readLangFile(GameLanguage pLanguage)
	{
		texts = new Dictionary<string, string>();
		TextAsset asset = (TextAsset)Resources.Load("Lang/" + pLanguage);
		if (asset == null)
		{
			Debug.LogError("Language file " + pLanguage + " is not exist");
			return;
		}
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0)
				texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
	}

	public static string getText(string key)
	{
		if (texts == null)
			readLangFile(GameLanguage.English);
		string text;
		return key != null && texts.TryGetValue(key, out text) ? text : key;
	}
}
