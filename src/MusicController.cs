using UnityEngine;

/// <summary>
/// The game's music. No music is played here; the flag is kept for the settings window.
/// </summary>
public class MusicController : Singleton<MusicController>
{
	public static bool musicEnabled = true;

	public static MusicController Instance
	{
		get { return GetSingleton(); }
	}

	public void UpdateMusic()
	{
	}
}
