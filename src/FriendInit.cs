/*
 * Drives one row of the friends list. Setup fills the avatar icon and the name label and renames
 * the row's GameObject to the friend's small id. The show button runs a coroutine that contacts
 * the server, loads the friend's wish list through DbHandler and opens a FriendDataWindow. The
 * remove button asks for confirmation and then drops the row through FriendsListPanel. The flags
 * loadingFriendWindow (one per row) and removeFriendFlag (on the panel singleton) block repeat
 * requests until the window or dialog finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendInit : MonoBehaviour {
	
	public GameObject avatarIcon     = null;
	public SpriteText friendName     = null;
	public UIButton showFriendBtn    = null;
	public UIButton removeFriend     = null;
	
	/// <summary>
	/// This flag is set while the friend window is being fetched. It is cleared when the window is
	/// shown or when the failure dialog is dismissed, and taps that arrive in between are ignored.
	/// </summary>
	private bool loadingFriendWindow = false;
	
	private PlayerData friendData;
	
	private void Awake(){
		showFriendBtn.SetValueChangedDelegate(ShowFriendBtn);
        removeFriend.SetValueChangedDelegate((btn) =>
        {
            // The flag lives on the FriendsListPanel singleton and is shared by every row, so only
            // one removal dialog can be open at a time. The social window's close button also
            // refuses to close while it is set.
            if (Singleton<FriendsListPanel>.GetSingleton().removeFriendFlag == false)
            {
                Singleton<FriendsListPanel>.GetSingleton().removeFriendFlag = true;
                // A copy of this row's avatar icon becomes the dialog's picture.
                GameObject avatar = Instantiate(avatarIcon) as GameObject;

                string text = Localizator.getText("Social_Choice_remove_text");
                text = TextUtils.replaceVars(text, "%name%", friendData.getName());

                Utility.ShowUniversalDialog(string.Empty, text, avatar,
                    () =>
                    {
                        // The confirm callback removes the row by its current list index and the
                        // friend's small id, clears the flag and saves local data. The cancel
                        // callback only clears the flag.
                        Singleton<FriendsListPanel>.GetSingleton().RemoveFriend(GetComponent<UIListItemContainer>().Index, friendData.getSmallId());
                        Singleton<FriendsListPanel>.GetSingleton().removeFriendFlag = false;
                        LocalSaver.save();
                    },
                    () =>
                    {
                        Singleton<FriendsListPanel>.GetSingleton().removeFriendFlag = false;
                    }
                );
            }
        });
	}
	
	public void Setup(PlayerData friend)
	{
        //show. import avatar texture
		friendData = friend;
        CreateAvatarTex(friendData.getAvatar());
        Debug.Log("name = " + friendData.getName());
		friendName.Text = friendData.getName();
        name = friendData.getSmallId();
	}
    	
	public void CreateAvatarTex (string textureId)
	{
		Texture2D myTexture = (Texture2D)Resources.Load("Social/avatars/" + textureId,typeof(Texture2D));
		
		// Each call builds a new material, so setting the texture changes only this row's icon.
		Material mat = new Material(Shader.Find("Sprite/Vertex Colored, Fast"));
		
		avatarIcon.GetComponent<SpriteBase>().SetMaterial(mat);
		avatarIcon.GetComponent<SpriteBase>().SetTexture(myTexture);
	}

	public void ShowFriendBtn(IUIObject btn)
	{
        Debug.Log("fdsdfsdfsdfsdf");
		StartCoroutine(ShowFriendWindow());
	}

    IEnumerator ShowFriendWindow()
    {
		if (!loadingFriendWindow)
		{
            Utility.CreateWaitTexture();
			loadingFriendWindow = true;
            WWW www = new WWW(HelperWWW.ServerUrl + "/phpmyadmin/index.php");
			yield return www;
			if (www.error == null)
			{				
                // This waits for DbHandler's coroutine to finish and then reads the wish list it
                // left in its wishlist field.
                yield return StartCoroutine(Singleton<DbHandler>.GetSingleton().getWishListCor(friendData.getSmallId()));
                WishlistData wishList = Singleton<DbHandler>.GetSingleton().wishlist;

                GameObject friendWindowPrefab = (GameObject)Resources.Load("Social/FriendWindow", typeof(GameObject));
				// The window is placed at z -55 and shown at half size on non-HD screens, the same
				// way as the avatar picker.
				GameObject instance = (GameObject)Instantiate(friendWindowPrefab, new Vector3(0f, 0f, -55f), Quaternion.identity);
				instance.GetComponent<FriendDataWindow>().InitFriendData(friendData, wishList);
				if (!DeviceManager.isScreenHD())
				{
					instance.transform.localScale = Vector3.one * 0.5f;
				}
				else
				{
					instance.transform.localScale = Vector3.one;
				}
				Utility.DestroyWaitTexture();
				// This pushes the dark texture back by 10. FriendDataWindow's close button moves
				// it forward by the same amount.
				Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(-10f);
				loadingFriendWindow = false;
			}
			else
			{
				showFailWindow();
			}
		}
    }

    private void showFailWindow()
    {
        // The wait texture and loadingFriendWindow are cleared only when the user presses the
        // button on this message.
        GameObject textInfo = PrefabsHolder.GetTextInfoWindowPrefab();
        GameObject window = (GameObject)Instantiate(textInfo, new Vector3(0f, 0f, -420f), Quaternion.identity);
        window.GetComponent<TextInfoWindow>().initWithText(
            Localizator.getText("static_need_connection"), 
             () => {
                 Utility.DestroyWaitTexture();
                 loadingFriendWindow = false;
             }
         );
        window.GetComponent<TextInfoWindow>().setButtonText("Ok");
    }
}
