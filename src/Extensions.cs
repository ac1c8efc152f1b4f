using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// The object's TapReceiver, added when it has none.
	/// </summary>
	public static TapReceiver SafeTapReceiver(this Component component)
	{
		TapReceiver receiver = component.GetComponent<TapReceiver>();
		if (!receiver)
			receiver = component.gameObject.AddComponent<TapReceiver>();
		return receiver;
	}

	/// <summary>
	/// The object's Animation, added when it has none.
	/// </summary>
	public static Animation SafeAnimation(this Component component)
	{
		Animation animation = component.GetComponent<Animation>();
		if (!animation)
			animation = component.gameObject.AddComponent<Animation>();
		return animation;
	}

	public static void SetTapAction(this TapReceiver receiver, TapAction action)
	{
		receiver.SetTapHandler(action);
	}

	public static void SetTapAction(this MonoBehaviour behaviour, TapAction action)
	{
		behaviour.SafeTapReceiver().SetTapHandler(action);
	}

	/// <summary>
	/// Scales the sprite so that its longer side is maxSize, keeping its proportions.
	/// </summary>
	public static void setMaxSize(this SpriteBase sprite, float maxSize)
	{
		float side = Mathf.Max(sprite.width, sprite.height);
		if (side > 0)
			sprite.SetSize(sprite.width * maxSize / side, sprite.height * maxSize / side);
	}

	public static void setLocalPosition(this Transform transform, float x, float y, float z)
	{
		transform.localPosition = new Vector3(x, y, z);
	}

	public static void setLocalScale(this Transform transform, float x, float y, float z)
	{
		transform.localScale = new Vector3(x, y, z);
	}

	public static string getText(this string key)
	{
		return Localizator.getText(key);
	}

	/// <summary>
	/// The items joined by commas, the form WishlistData splits.
	/// </summary>
	public static string asString(this List<string> list)
	{
		return string.Join(",", list);
	}
}
