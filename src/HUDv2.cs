using UnityEngine;

/// <summary>
/// The main room's top bar: the player's avatar and the silver counter that loot flies to.
/// </summary>
public class HUDv2 : Singleton<HUDv2>
{
	public Transform silverView;
	public SpriteRoot avatarView;

	void Start()
	{
		UpdateViews();
	}

	public Vector3 GetSilverViewPosition()
	{
		return silverView.position;
	}

	public void UpdateViews()
	{
		avatarView.SetTexture(GS.Player.getAvatarTex());
	}
}
