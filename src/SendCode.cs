/*
 * Shows the player's small id as a friend code and offers three ways to share it: a Facebook post
 * through SocialController, opening a Twitter page, or opening a mailto link. InitSendCode must be
 * called to fill in the code, and OnEnable attaches the button callbacks.
 */
using UnityEngine;

public class SendCode : MonoBehaviour
{	
	public SpriteText myCode;
	public UIButton FacebookBtn;
	public UIButton Twitter;	
	public UIButton Mail;	
	public GameObject sendWindow;
	private string SendText;
	
	
	public void InitSendCode()
	{
		myCode.Text = LocalSaver.GetPlayerSmallId();	
	}
	
	void OnEnable() {
		FacebookBtn.SetValueChangedDelegate(SendFacebook);
		Twitter.SetValueChangedDelegate(SendTwitter);
		Mail.SetValueChangedDelegate(SendMail);
	}
	
	/// <summary>
	/// Only logs an error, and only when one is reported.
	/// </summary>
	void completionHandler(string error, object result) {
	    if (error != null) {
	        Debug.LogError(error);
	    }
	}

	private void SendFacebook(IUIObject btn)
	{
		SendText = "Enter my code " + LocalSaver.GetPlayerSmallId() +" in Castle Secrets Hidden Objects and become my friend!";
		
		Debug.Log("Facebook post massage " );
		
		Singleton<SocialController>.GetSingleton().PostMessage(SendText, "Adds a Friend", SocialController.SocialPlatform.FACEBOOK);
	}
	
	private void SendTwitter(IUIObject btn)
	{
		Application.OpenURL("https://twitter.com/#!/examplestudio");	
	}
	
	private void SendMail(IUIObject btn)
	{			
		// The subject and body are percent-encoded by hand. The small id is inserted as it is,
		// between encoded spaces.
		SendText = "mailto:?subject=Check%20this%20game&body=Enter%20my%20code%20"+ LocalSaver.GetPlayerSmallId().ToString() +"%20in%20Mystery%20Castle%20and%20become%20my%20friend!%20%20http%3A%2F%2Fbit.ly%2Fmysterycastle";
		
		Debug.Log(SendText);
		Application.OpenURL(SendText);
	}
}
