/*
 * Opens the avatar picker when this object is tapped in common game mode. Start routes the
 * TapReceiver's tap to Click. Click loads the Social/Avatrs prefab, moves the social dark texture
 * back by 10 and sets SocialPlayer.instpanel, so no second picker opens until the picker clears
 * that flag.
 */
using UnityEngine;

public class AvatarTap : MonoBehaviour {

	void Start () 
    {
        GetComponent<TapReceiver>().tapAction = Click;
	}
	
	private bool ConditionsForAvatar(Vector2 pos) {
            return Utility.gm == GameMode.Common && Utility.MCObjName(pos) == name && GS.Player != null;
    }
	
	private void Click(Vector2 pos){
		if (ConditionsForAvatar(pos) && !Singleton<SocialPlayer>.GetSingleton().instpanel){
			GameObject avatarsPrefab = (GameObject)Resources.Load("Social/Avatrs", typeof(GameObject));
			GameObject instance = (GameObject)Instantiate(avatarsPrefab, new Vector3(0f, 0f, -55f), Quaternion.identity);
			// Non-HD screens get the window at half size; HD screens keep scale 1.
			if(!DeviceManager.isScreenHD()){
				instance.transform.localScale = Vector3.one * 0.5f;
			}else{
				instance.transform.localScale = Vector3.one;
			}
			Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(-10);
			Singleton<SocialPlayer>.GetSingleton().instpanel = true;
		}
	}
}
