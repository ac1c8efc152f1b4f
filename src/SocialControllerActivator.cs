/*
 * Opens the social window when this object is tapped in Common mode and no active or modal dialog
 * exists. It first checks that the server can be reached by fetching a page. On success it creates
 * the window, scales it for the screen, waits one second and plays its bring-in transition, which
 * creates the dark texture when it ends. On failure it shows a popup whose OK removes the wait
 * texture.
 */
using UnityEngine;
using Framework;
using System.Collections;

public class SocialControllerActivator : Singleton<SocialController>
{		
	// Use this for initialization
	void Start () 
	{		
		this.SetTapAction(OnTouch);
	}
	
	void OnTouch(Vector2 position)
	{
		if(Utility.MCObjName(position) == name && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && Utility.gm == GameMode.Common) {				
			StartCoroutine(corCheckInternetConnect());
		}
	}
	
/// <summary>
/// The wait texture appears before the check. On failure it stays until the popup's OK is pressed.
/// </summary>
IEnumerator corCheckInternetConnect() {
		Utility.CreateWaitTexture();
		WWW www = new WWW(HelperWWW.ServerUrl + "/phpmyadmin/index.php");
        yield return www; 		
        if (www.error == null)
		{
			GameObject socialWindowPrefab = PrefabsHolder.GetSocialWindowPrefab();
			GameObject instance = (GameObject)Instantiate(socialWindowPrefab);			
			instance.GetComponent<SocialWindowController>().Init();
			if(!DeviceManager.isScreenHD()){
				instance.transform.localScale = Vector3.one * 0.5f;
			}else{
				instance.transform.localScale = Vector3.one;
			}				
			yield return new WaitForSeconds(1);
			// CreateDarkTexture runs only when the bring-in transition ends, not when it starts.
			instance.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
	    			instance.GetComponent<SocialWindowController>().CreateDarkTexture();});
			instance.GetComponent<UIPanel>().StartTransition("Bring In Forward");	
			Utility.DestroyWaitTexture();
        } else {
			showFailWindow();
        }	
	}
	
	void showFailWindow() {
		GameObject popupPrefab = PrefabsHolder.GetTextInfoWindowPrefab();
		GameObject popup = (GameObject) Instantiate(popupPrefab, new Vector3(0, 0, -420), Quaternion.identity);
		popup.GetComponent<TextInfoWindow>().initWithText(Localizator.getText("static_need_connection"), delegate {			
			Utility.DestroyWaitTexture();
		});
		popup.GetComponent<TextInfoWindow>().setButtonText("Ok");		
	}
};
