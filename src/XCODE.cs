/*
 * Keeps one instance alive across scene loads, destroying later copies through the static started
 * flag. The first Awake grants energy for the stored "energy_interval" and adds one to the
 * "PlayerSession" count in PlayerPrefs. Resuming the app saves through LocalSaver when a player
 * exists.
 */
using UnityEngine;
using System.Collections;


public class XCODE : Singleton<XCODE> {
	private static bool started = false;
	void Awake() {
		if (!started) {
			started = true;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
			return;
		}

		float secs = PlayerPrefs.GetFloat("energy_interval", 0f);
		onEnergyInterval(secs.ToString());
		
		onIncreaseSession(null);
	}
	
	public void onEnergyInterval (string seconds) {
		if (seconds != null) {
			float res = 0;
			if (float.TryParse(seconds , out res)) {
				StartCoroutine(corAddEnergy(res));
			}
		}
	}
	
	private IEnumerator corAddEnergy (float secs) {
		while (Game.getPlayer() == null) {
			yield return new WaitForSeconds(.2f);
		}
		// Energy comes in whole 180-second steps, e.g. 500 seconds gives 2.
		Game.getPlayer().AddEnergy( (int) (secs / 180));
	}
	
	public void onIncreaseSession (string obj) {
		PlayerPrefs.SetInt("PlayerSession", PlayerPrefs.GetInt("PlayerSession", 0) + 1);
	}
	
	void OnApplicationPause(bool state) {
		if (!state && Game.getPlayer() != null) {	// App becomes unpaused.
			LocalSaver.save();
		}
	}
}
