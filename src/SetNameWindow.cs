/*
 * Edits the player's name. The field starts with the current name, and the close button saves a
 * name of 1–13 characters. Any other length replaces the field text with a localized hint and
 * keeps the window open.
 */
using UnityEngine;

public class SetNameWindow : MonoBehaviour
{
	public UIButton closeBtn;
	public UITextField NameText;
	
	void Start()
	{
		NameText.Text = GS.Player.getName();
	}
	
	void OnEnable() 
	{
		closeBtn.SetValueChangedDelegate(OnCloseButton);
	}
		
	private void OnCloseButton(IUIObject obj) 
	{
		// In debug builds only, a fixed keyword typed as the name also enables the Console
		// object's ConsoleGui.
		if (Debug.isDebugBuild && NameText.Text == "devconsole2000") {
			GameObject.Find("Console").GetComponent<ConsoleGui>().enabled = true;
		}
		
		// For example, 13 characters are accepted and 14 are rejected.
		if (0 < NameText.Text.Length && NameText.Text.Length < 14)
		{
			GS.Player.setName(NameText.Text);
			// Clears SocialPlayer's open-panel flag so another panel can open, refreshes the
			// card's name and avatar, and moves the dark texture by +10, the reverse of the −10
			// applied when the window opened.
			Singleton<SocialPlayer>.GetSingleton().instpanel = false;
			Singleton<SocialPlayer>.GetSingleton().UpdateAvatar();
			Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(10);			
			Destroy(this.gameObject);
		}
		else
		{
			NameText.Text = Localizator.getText("enter_code_13_characters");
		}
	}
}
