/*
 * Main social window. Init marks a dialog active, starts the friends and gifts coroutines, fills
 * the player, wish list and send-code panels and wires the close button. DarkTextureMove shifts
 * the backdrop made by CreateDarkTexture along z: popups opened over the window move it by -10 and
 * move it back by 10 when they close. Closing saves locally, writes the player to DbHandler,
 * reloads the avatar texture, refreshes the HUD and destroys the window after its dismiss
 * transition.
 */
using UnityEngine;

public class SocialWindowController : Singleton<SocialWindowController> {
	
	public UIButton closeBtn = null;
	
	public AddFriend addFriendPanel = null;
	public FriendsListPanel friendListPanel = null;
    public SocialGift giftsPanel = null;
	public SocialPlayer playerPanel = null;
	public WishlistArea playerWishListPanel = null;
	public SendCode sendCodePanel = null;
	
    private GameObject darkTexture;

	public void Init(){
		Utility.SetActiveDialogWithoutDark();
		StartCoroutine(friendListPanel.InitFriends());
		StartCoroutine(giftsPanel.UpdateGifts());
		playerPanel.InitPlayer();
        playerWishListPanel.LoadPage();
		sendCodePanel.InitSendCode();
 		
		closeBtn.SetValueChangedDelegate(OnCloseButton);
	}

    public void DarkTextureMove(float moveToZ)
    {
        // This does nothing before CreateDarkTexture runs or after close has destroyed the
        // backdrop. Moves add up; for example, 0.1 - 10 gives -9.9 and a later +10 returns to 0.1.
        if (darkTexture)
            darkTexture.transform.localPosition = new Vector3(0f, 0f, darkTexture.transform.localPosition.z + moveToZ);
    }

    public void CreateDarkTexture()
    {
        GameObject darkTexturePrefab = (GameObject)Resources.Load("DarkTexture", typeof(GameObject));

        GameObject darkTextureInstance = (GameObject)Instantiate(darkTexturePrefab);

        darkTextureInstance.transform.parent = transform;
        // The backdrop is parented to the window at local z 0.1, so it moves with the window and
        // is destroyed on close.
        darkTextureInstance.transform.localPosition = new Vector3(0f, 0f, 0.1f);

        darkTexture = darkTextureInstance;
    }
	
	private void OnCloseButton(IUIObject btn)
	{
        // Close is ignored while a friend-removal dialog is open.
        if (Singleton<FriendsListPanel>.GetSingleton().removeFriendFlag == false)
        {
            LocalSaver.save();
            Singleton<DbHandler>.GetSingleton().writePlayer(GS.Player.getPlayerData());
            // The texture is reloaded from the stored avatar id, so the HUD picks up a change made
            // in the picker.
            GS.Player.setAvatarTex((Texture2D)Resources.Load("Social/avatars/" + GS.Player.getAvatar(), typeof(Texture2D)));
            Singleton<HUDv2>.GetSingleton().UpdateViews();

            GetComponent<UIPanel>().AddTempTransitionDelegate(
                delegate(UIPanelBase p, EZTransition t) {
                    // The dialog flags are cleared and received gifts are shown only after the
                    // dismiss transition ends.
                    Utility.DisableModalDialog();
                    Utility.DisableActiveDialog();
                    giftsPanel.ShowReceivedGifts();
                    Destroy(gameObject);
                }
            );

            Destroy(darkTexture);

            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }
	}
}
