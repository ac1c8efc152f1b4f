/*
 * Read-only popup that shows one friend's avatar, level, gold, silver, name and wish list. Its
 * creator calls InitFriendData after instantiating it. The close button moves the social dark
 * texture forward by 10 and destroys the window.
 */
using UnityEngine;

public class FriendDataWindow : MonoBehaviour {
	
	public SpriteBase AvatarIcon   = null;
	public SpriteText friendLevel  = null;
	public SpriteText friendGold   = null;
	public SpriteText friendSilver = null;
	public SpriteText friendName   = null;
	public FriendWish friendWishes = null;
	
	public UIButton closeBtn       = null;
	
	private PlayerData friendData;
	private WishlistData friendWishList;
	private Material mat;
	
	/// <summary>
	/// Destroys the runtime material built by setAvatar, because a material created with new is not
	/// freed together with the GameObject.
	/// </summary>
	private void OnDestroy()
	{
		Destroy(mat);
	}
	
	private void OnEnable()
	{
		closeBtn.SetValueChangedDelegate((btn)=>{
			Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(10f);
			Destroy(gameObject);
		});
        
	}
	
	public void InitFriendData(PlayerData friend, WishlistData wishes){
		friendData = friend;
		friendWishList = wishes;
		
		// The friend passed in must be non-null, because this line and every getter below
		// dereference it.
		friendWishes.Setup(friendWishList, friendData.getSmallId());
		setAvatar(friendData.getAvatar());
		
		friendLevel.Text = friendData.getLevel().ToString();
		friendGold.Text  = friendData.getTotalGold().ToString();
		friendSilver.Text= friendData.getTotalSilver().ToString();
		friendName.Text  = friendData.getName();
	}
	
	private void setAvatar(string avatarId){
		
		Texture2D myTexture = (Texture2D)Resources.Load("Social/avatars/" + avatarId, typeof(Texture2D));
		
		// Each call allocates a new material, destroyed with the window.
		mat = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
		
		AvatarIcon.SetMaterial(mat);
		AvatarIcon.SetTexture(myTexture);
	}
}
