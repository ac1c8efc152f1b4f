using UnityEngine;

/// <summary>
/// The game's music. No music is played here; the flag is kept for the settings window.
/// </summary>
public class MusicController : Singleton<MusicController>
{
	/// <summary>
	/// On until the player turns it off; the choice is kept across runs.
	/// </summary>
	public static bool musicEnabled
	{
		get { return PlayerPrefs.GetInt("MUSIC_ENABLED", 1) == 1; }
		set { PlayerPrefs.SetInt("MUSIC_ENABLED", value ? 1 : 0); }
	}

	public static MusicController Instance
	{
		get { return GetSingleton(); }
	}

	public void UpdateMusic()
	{
	}
}
