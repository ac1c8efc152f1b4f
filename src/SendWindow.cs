/*
 * A message window whose send and close buttons both move the dark texture by 10 and destroy the
 * window. Inst sets the text shown.
 */
using UnityEngine;

public class SendWindow : MonoBehaviour
{
	public SpriteText sendText;
	public UIButton SendButton;
	public UIButton litleCloceButton;
	
	GameObject darkTexture;
	
	public void Inst(string sText)
	{
		sendText.Text = sText;
	}
	
	void OnEnable() 
	{
		litleCloceButton.SetValueChangedDelegate((IUIObject btn) => { 
			                                         Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(10);
                                                     Destroy(this.gameObject);
                                                 });
		SendButton.SetValueChangedDelegate(OnOkButton);
	}
		
	private void OnOkButton(IUIObject btn) 
	{
		Singleton<SocialWindowController>.GetSingleton().DarkTextureMove(10);
		Destroy(this.gameObject);
		
		// The send button only writes this log line.
		Debug.Log("FacebookHandler: PostMessageOrLogin(sendText.Text)");
	}
}
