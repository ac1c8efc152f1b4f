/*
 * The player's card on the social screen, with a name text and an avatar. Taps on the name open
 * the name-entry window, and the mail button opens the mail window. The instpanel flag allows only
 * one such panel at a time, and SetNameWindow and MailWindow clear it when they close. Opening a
 * panel moves the dark texture by −10. UpdateAvatar rebuilds the avatar material on each call. The
 * component destroys the previous material each time and the last one in OnDestroy.
 */
using UnityEngine;
using Framework;

public class SocialPlayer : Singleton<SocialPlayer> 
{
	public GameObject nametext;
	public GameObject AvatarIcon;
	
	[HideInInspector]
	public bool instpanel = false;
	
	private Material material;
	
	void OnDestroy()
	{
		Destroy(material);
	}
	
	/// <summary>
	/// Both the name and the avatar receivers get Click. Call this once the card's objects exist.
	/// </summary>
	public void InitPlayer()
	{
		UpdateAvatar();
		nametext.GetComponent<TapReceiver>().tapAction = Click;
		AvatarIcon.GetComponent<TapReceiver>().tapAction = Click;
	}
	
	private bool ConditionsForText(Vector2 pos)
	{	
		if(Utility.gm != GameMode.Common || Utility.MCObjName(pos) != nametext.name)
			return false;
		else
			return GS.Player != null;
	}
	
	private bool ConditionsForAvatar(Vector2 pos)
	{
		if(Utility.gm != GameMode.Common || Utility.MCObjName(pos) != AvatarIcon.name)
			return false;
		else
			return GS.Player != null;
	}
	
	/// <summary>
	/// A panel opens only when the tap resolves to nametext's name and no panel is already open.
	/// </summary>
	void Click(Vector2 pos)
	{
		if(ConditionsForText(pos))
		{	
			if(!instpanel)
			{
				GameObject prefab = (GameObject) Resources.Load("Social/EnterNameWindow", typeof(GameObject));
				GameObject popup = (GameObject) Instantiate(prefab, new Vector3(0, 0, -55), Quaternion.identity);
				if(!DeviceManager.isScreenHD()){
					popup.transform.localScale = Vector3.one * 0.5f;
				}else{
					popup.transform.localScale = Vector3.one;
				}
				Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(-10);
				instpanel = true;
			}
		}
	}	
	
	/// <summary>
	/// The card's mail button: the mail-for-gold window, while the player has given no address and the card has no window open.
	/// </summary>
	void ShowMailWindow()
	{
		if(GS.Player.GetPlayerMail() == 0 && !instpanel)
		{
			Instantiate(PrefabsHolder.GetMailWindowPrefab(), new Vector3(0, 0, -55), Quaternion.identity);
			Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(-10);
			instpanel = true;
		}
	}

	/// <summary>
	/// The old material is destroyed before the new one is created, so only one material made here
	/// stays alive. The texture is loaded from the avatars folder by the player's avatar name.
	/// </summary>
	public void UpdateAvatar()
	{
		nametext.GetComponent<SpriteText>().Text = GS.Player.getName();
		
		Texture2D avatarTexture = (Texture2D)Resources.Load("Social/avatars/" + GS.Player.getAvatar(), typeof(Texture2D));
		
		if(material) Destroy(material);
		material = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
		AvatarIcon.GetComponent<SpriteBase>().SetMaterial(material);
		AvatarIcon.GetComponent<SpriteBase>().SetTexture(avatarTexture);
	}
}
