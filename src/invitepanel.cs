/*
 * Button panel for inviting others and opening achievements. OnEnable wires only the buttons that
 * are assigned. Mail opens a prefilled mail link, Facebook posts POST_MSG through SocialController
 * and hides the social panel, Twitter opens a profile page, and close hides the panel. The
 * achievements button first authenticates the local user through Unity's Social API if needed and
 * shows the achievements UI only when that succeeds.
 */
using UnityEngine;

public class InvitePanel : MonoBehaviour {
    private const string POST_MSG = "Check out the game I'm playing right now! Join me, so we could play together! http://bit.ly/mysterycastle";

    public UIButton facebookBtn;
    public UIButton twitterBtn;
    public UIButton mailBtn;
    public UIButton closeButton;
    public UIButton achievmentsButton;
    
    public static bool INITIALIZED_FROM_INVITE_PANEL  = false;

	// Use this for initialization
	void OnEnable() {
        
        // The null checks let a panel variant omit any of these buttons without errors.
        if (mailBtn)
            mailBtn.SetValueChangedDelegate(SendMailBtn);
        if (facebookBtn)
            facebookBtn.SetValueChangedDelegate(FacebookBtn);
        if (twitterBtn)
            twitterBtn.SetValueChangedDelegate(TwitterBtn);
        if (closeButton)
            closeButton.SetValueChangedDelegate(delegate(IUIObject cb) {
                SocialController.GetSingleton(false).Hide();
            });
        if (achievmentsButton)
            achievmentsButton.SetValueChangedDelegate(delegate(IUIObject ab) {
                if (!Social.localUser.authenticated)
                {
                    // Authentication is asynchronous, so the achievements UI opens from the
                    // callback and only when status is true.
                    Social.localUser.Authenticate(delegate(bool status) {
                        if (status)
                            Social.ShowAchievementsUI();
                    });
                }
                else
                    Social.ShowAchievementsUI();
            });
	}

    void SendMailBtn(IUIObject obj)
    {
        Application.OpenURL("mailto:?subject=Check%20this%20game&body=Check%20out%20the%20game%20I'm%20playing%20right%20now!%20Join%20me%2C%20so%20we%20could%20play%20together!http://bit.ly/mysterycastle");        
    }

    void FacebookBtn(IUIObject obj)
    {
        // The post is sent at once by SocialController.PostMessage, and the panel is hidden
        // afterwards.
        SocialController.GetSingleton().PostMessage(POST_MSG, "Check out the game", SocialController.SocialPlatform.FACEBOOK);
        SocialController.GetSingleton(false).Hide();
    }

    void TwitterBtn(IUIObject obj)
    {
        Application.OpenURL("https://twitter.com/#!/examplestudio");
    }
}
