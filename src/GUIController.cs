using UnityEngine;

/// <summary>
/// The main room's HUD buttons; also hosts coroutines that outlive the windows starting them.
/// </summary>
public class GUIController : Singleton<GUIController>
{
	public UIButton storeButton;

	/// <summary>
	/// A player in the tutorial gets the store button only from its store lesson on.
	/// </summary>
	void Start()
	{
		if (GS.Player.FirstTime == 1)
			storeButton.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Puts the HUD buttons back once the tutorial is over.
	/// </summary>
	public void SetToggles()
	{
		storeButton.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// The settings button: the settings window as it sets itself up; its close button ends the dialog.
	/// </summary>
	public void ShowSettings()
	{
		if (!Utility.ExistActiveDialog && !Utility.ExistModalDialog)
		{
			Utility.SetActiveDialog();
			GameObject settings = (GameObject)Instantiate(PrefabsHolder.GetSettingsWindowPrefab());
			settings.GetComponent<SettingsWindow>().SetupSettingsPanel();
			settings.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}
	}
}
