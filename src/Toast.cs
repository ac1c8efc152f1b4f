using UnityEngine;

/// <summary>
/// A short message that removes itself after lifeTime seconds.
/// </summary>
public class Toast : MonoBehaviour
{
	public SpriteText text;
	public float lifeTime = 2f;

	public void Show(string message)
	{
		text.Text = message;
		Destroy(gameObject, lifeTime);
	}
}
