/*
 * A quit confirmation panel; setupQuitPanel must run after instantiation to bind the resume and
 * quit buttons.
 */
using UnityEngine;

public class QuitWindowPanel : MonoBehaviour
{
    public UIButton resumeButton;
    public UIButton quitButton;

    public void setupQuitPanel()
    {
        resumeButton.SetValueChangedDelegate(onResumeButton);
        quitButton.SetValueChangedDelegate(onQuitButton);
    }
    private void onResumeButton(IUIObject btn)
    {
        Utility.DisableActiveDialog();
        // The panel is destroyed only when the dismiss transition finishes, so the animation plays
        // out first.
        GetComponent<UIPanel>().AddTempTransitionDelegate( (UIPanelBase p, EZTransition t) => {
            Destroy(gameObject);
        });
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        GameObject obj = GameObject.Find("SystemButtonController");
        // Resets the controller's shown flag so that Escape can open the panel again.
        if(obj) obj.GetComponent<SystemButtonController>().Hide();
    }
    private void onQuitButton(IUIObject btn)
    {
        Debug.Log("EXIT");
        Application.Quit();
    }
}
