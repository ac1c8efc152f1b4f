using UnityEngine;

/// <summary>
/// The discount badge on a store weapon pack: the discount and the pack's quantity.
/// </summary>
public class StarText : MonoBehaviour
{
	public SpriteText discountText;
	public SpriteText countText;

	public void TextStar(string discount, string count)
	{
		discountText.Text = discount;
		countText.Text = count;
	}
}
