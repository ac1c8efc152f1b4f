/*
 * Fills a tutorial popup's text and binds its buttons: OK and the small close button both run
 * okAction, and skip is bound only when a skipAction is given. A missing text, OK or close
 * component is skipped.
 */
using UnityEngine;

public class TutorialWindow : MonoBehaviour {

    public SpriteText tutorialText;

    public UIButton okButton;    

    public UIButton skipButton;
	
	public UIButton closeSmallButton;

	public void SetupText(string msg, System.Action okAction, System.Action skipAction)
	{
		if(tutorialText)
		{
			tutorialText.Text = msg;
		}

		if(okButton)
		{
			okButton.SetValueChangedDelegate(delegate(IUIObject obj) 
				{
					if(okAction != null)
					{
						okAction();
					}

				});
		}

		if(closeSmallButton)
		{
			closeSmallButton.SetValueChangedDelegate(delegate(IUIObject btn) {
				if(okAction != null)
					{
						okAction();
					}
			});
		}

		if(skipAction != null)
		{
			skipButton.SetValueChangedDelegate(delegate(IUIObject obj) 
			    {
					if(skipAction != null)
					{
						skipAction();
					}

				});
		}
	}
}
