using UnityEngine;

/// <summary>
/// Shows the text of localizationId on the button of the same object.
/// </summary>
public class LocalizedButton : MonoBehaviour
{
	public string localizationId;

	public void localize()
	{
		GetComponent<AutoSpriteControlBase>().Text = Localizator.getText(localizationId);
	}
}
