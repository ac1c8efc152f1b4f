using UnityEngine;

/// <summary>
/// Shows the text of localizationId on the SpriteText of the same object.
/// </summary>
public class LocalizedText : MonoBehaviour
{
	public string localizationId;

	public void localize()
	{
		GetComponent<SpriteText>().Text = Localizator.getText(localizationId);
	}
}
