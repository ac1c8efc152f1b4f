/*
 * A window that asks for an e-mail address and rewards a valid one with gold. A valid address
 * brings up a dialog whose confirm action adds 5 gold, sets the player's mail flag to 1, saves and
 * closes the window. An invalid or empty address puts a localized error message into the text
 * field instead. Closing resets SocialPlayer's open-panel flag, moves the dark texture back and
 * destroys the window once the dismiss transition ends.
 */
using UnityEngine;
using System.Collections;
using System.Net.Mail;
using System.Text.RegularExpressions;

public class MailWindow : MonoBehaviour
{	
	public SpriteText textMail;
	public UIButton okButton;
	public UIButton bigCloceButton;
	public UIButton litleCloceButton;
	GameObject UniversalDialogPrefab;
	
	GameObject darkTexture;
	
	void Start()
	{
		createDarkTexture();
	}
	
	void OnEnable() 
	{
		bigCloceButton.SetValueChangedDelegate(OnCloseButton);
		litleCloceButton.SetValueChangedDelegate(OnCloseButton);
		okButton.SetValueChangedDelegate(OnOkButton);
	}
	
	private void OnCloseButton(IUIObject btn) 
	{
		close();
	}
	
	private void OnOkButton(IUIObject btn) 
	{
		string pattern = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";		
		
		Regex regex = new Regex(pattern);
		
		bool isStringMatch = false;
		
		if(string.IsNullOrEmpty(textMail.text))
		{
			isStringMatch = false;
		}
		else
		{
			isStringMatch = regex.IsMatch(textMail.text);
		}
		
		if(isStringMatch)
		{
			Debug.Log("Mail Korekten");
			
			// close only starts the dismiss transition, so the window still exists when SendMail
			// is started on it right afterward.
			System.Action action = () => { 
			                              		Game.getMonetaryManager().AddGold(5, false);
												GS.Player.SetPlayerMail(1);
												LocalSaver.save();
                                                close(); 
                                                StartCoroutine(SendMail(textMail.text)); 
                                             };
			
			
			Utility.ShowUniversalDialog(string.Empty, "Thank you for your trust! get 5 gold", Utility.CreateObject("Items/GOLD4"), action, null); 
			
		}
		else
		{
			textMail.Text = Localizator.getText("IncorrectlyEmail");
			
			Debug.Log("Mail ne Korekten");
		}
		
	}
	
	string GetSendMail(string mail) {
		if(GS.Player!=null) {
			string urlToRegistration = GS.UDID;
			return string.Empty;
		}
		else
			return string.Empty;
	}
	
	/// <summary>
	/// A request is made only when GetSendMail returns a non-empty URL. The error or the response
	/// text is then printed.
	/// </summary>
	IEnumerator SendMail(string mail) {
		string url = GetSendMail(mail);
		if(!string.IsNullOrEmpty(url)) {
			WWW www = new WWW(url);
			yield return www;

			if (www.error != null)
			{
			    print("Error: "+www.error);
			} else {
			    print("Request completed: "+www.text);
			}
		}
	}
	

	/// <summary>
	/// The dark texture is parented to the window at local z 0.1, and close destroys it.
	/// </summary>
	void createDarkTexture()
	{
		GameObject darkTexturePref = (GameObject) Resources.Load("DarkTexture", typeof(GameObject));
		GameObject darkTexture = (GameObject) Instantiate(darkTexturePref);
		darkTexture.transform.parent = transform;
		darkTexture.transform.localPosition = new Vector3(0,0,0.1f);
		this.darkTexture = darkTexture;
	}
	
	public void close()
	{
		Singleton<SocialPlayer>.GetSingleton().instpanel = false;
		Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(10);
		// The dark texture is detached before the transition starts, and it is destroyed together
		// with the window in the transition's end callback.
		if (darkTexture) {
			darkTexture.transform.parent = null;
			GetComponent<UIPanel>().AddTempTransitionDelegate(
			    delegate(UIPanelBase p, EZTransition t) {
				    if (darkTexture) {
					    Destroy(darkTexture);
				    }
				    Destroy(this.gameObject);
			    });
		}
		else {
			GetComponent<UIPanel>().AddTempTransitionDelegate(
			    delegate(UIPanelBase p, EZTransition t) {
					Destroy(this.gameObject);
			    });				
		}
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
}
