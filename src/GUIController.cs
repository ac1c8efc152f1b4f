using UnityEngine;

/// <summary>
/// The main room's HUD buttons; also hosts coroutines that outlive the windows starting them.
/// </summary>
public class GUIController : Singleton<GUIController>
{
	public UIButton storeButton;

	/// <summary>
	/// Puts the HUD buttons back once the tutorial is over.
	/// </summary>
	public void SetToggles()
	{
		storeButton.gameObject.SetActiveRecursively(true);
	}
}
