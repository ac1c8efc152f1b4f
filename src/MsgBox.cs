/*
 * Shows a message and, when its button is pressed, runs the optional callback and then destroys
 * the whole box.
 */
using UnityEngine;

public class MsgBox : MonoBehaviour {

	public UIButton okButton;
	public SpriteText msgText;
	
	System.Action okAction;
	
	
	public void Setup(string text, System.Action okAction)
	{
		if(msgText)	msgText.Text = text;
		
		if(okButton)	okButton.SetValueChangedDelegate( delegate(IUIObject btn) {
			if(okAction != null)
				okAction();
			Destroy (gameObject);
		});
	}
}
