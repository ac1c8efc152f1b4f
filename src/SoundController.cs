using UnityEngine;

/// <summary>
/// The game's sounds. No sound is played here; the flag is kept for the settings window.
/// </summary>
public class SoundController : Singleton<SoundController>
{
	public static bool soundEnabled = true;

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
