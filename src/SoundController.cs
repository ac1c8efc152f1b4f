using UnityEngine;

/// <summary>
/// The game's sounds. No sound is played here; the flag is kept for the settings window.
/// </summary>
public class SoundController : Singleton<SoundController>
{
	/// <summary>
	/// On until the player turns it off; the choice is kept across runs.
	/// </summary>
	public static bool soundEnabled
	{
		get { return PlayerPrefs.GetInt("SOUND_ENABLED", 1) == 1; }
		set { PlayerPrefs.SetInt("SOUND_ENABLED", value ? 1 : 0); }
	}

	public static SoundController Instance
	{
		get { return GetSingleton(); }
	}

	public void PlayButtonSound1()
	{
	}

	public void PlayEffect1Sound()
	{
	}

	public void BuyItem()
	{
	}

	public void UseBonus()
	{
	}

	public void PlayBuyEnergyClip()
	{
	}
}
