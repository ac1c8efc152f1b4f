/*
 * Adds a friend by the code typed into TextCodeFriend. The button starts a coroutine that contacts
 * the server and asks DbHandler whether the code exists. If the code exists, is new, is not the
 * player's own and is not empty, the coroutine adds it to the player, fetches that player's data
 * and appends it to the friends list. SpamFlag blocks repeat presses while this runs, and each
 * failure opens a message window that clears the flag and the wait texture when dismissed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AddFriend : MonoBehaviour {
	
	public SpriteText TextCodeFriend= null;
	public UIButton addFriendBtn        = null;
	
	public bool SpamFlag = false;
	
	private List<string> friendList;
	
	private void OnEnable() {
		addFriendBtn.SetValueChangedDelegate(
		(b)=>
			
		   {
                StartCoroutine(addFriendCor());
		    }
		);
	}

	private System.Collections.IEnumerator addFriendCor(){
		if (!SpamFlag)
		{
            Utility.CreateWaitTexture();
            SpamFlag = true;
            WWW www = new WWW(HelperWWW.ServerUrl + "/phpmyadmin/index.php");
			yield return www;	
			
			if (www.error == null)
			{
                yield return StartCoroutine(Singleton<DbHandler>.GetSingleton().getExistSmallIdCor(TextCodeFriend.Text));
				// Codes are compared in upper case, so ab12 and AB12 count as the same friend, but
				// the existence lookup and the later fetch use the text as typed.
				if (Singleton<DbHandler>.GetSingleton().playerCountInSmallId != 0 && !GS.Player.ContainsFriend(TextCodeFriend.Text.ToUpper()) &&
					TextCodeFriend.Text.ToUpper() != LocalSaver.GetPlayerSmallId() && TextCodeFriend.Text != string.Empty)
				{
					GS.Player.AddFriend(TextCodeFriend.Text.ToUpper());
              
                    yield return StartCoroutine(Singleton<DbHandler>.GetSingleton().getPlayerOnSmallIdCor(TextCodeFriend.Text));                    
                    Singleton<FriendsListPanel>.GetSingleton().AddFriendToList(Singleton<DbHandler>.GetSingleton().player);
                    // The one-second wait keeps SpamFlag and the wait texture in place before
                    // another add is allowed.
                    yield return new WaitForSeconds(1f);

                    SpamFlag = false;
                    Utility.DestroyWaitTexture();
				}
				else
				{
					showFailWindow(Localizator.getText("static_incorrect_code"));
				}
			}
			else
			{
				showFailWindow(Localizator.getText("static_need_connection"));
			}
		}
	}

    private void showFailWindow(string textFail)
    {
        //showing
        GameObject textInfo = PrefabsHolder.GetTextInfoWindowPrefab();

        // The window is placed at z -420 and shown at half size on non-HD screens.
        GameObject window = (GameObject)Instantiate(textInfo, new Vector3(0f, 0f, -420f), Quaternion.identity);
        if (!DeviceManager.isScreenHD())
        {
            window.transform.localScale = Vector3.one * 0.5f;
        }
        else
        {
            window.transform.localScale = Vector3.one;
        }        
        window.GetComponent<TextInfoWindow>().initWithText(textFail, () => {
             Utility.DestroyWaitTexture();
             SpamFlag = false;
        });
        window.GetComponent<TextInfoWindow>().setButtonText("Ok");
    }
}
