/*
 * Shows a text panel with a single button that closes it. initWithText sets the text, hooks the
 * button and plays the panel's bring-in transition. A press runs the optional action, then plays
 * the dismiss transition and destroys the object when it ends. A UIPanel must be on the same
 * object.
 */
using UnityEngine;

[AddComponentMenu("FC/Other/TextInfoWindow")]
public class TextInfoWindow: MonoBehaviour
{
    public SpriteText sText;
    public UIButton closeButton;
    	
    public void initWithText(string text)
    {
        this.sText.Text = text;
        this.closeButton.SetValueChangedDelegate(
            delegate (IUIObject btn)
            {
                dismiss();
            }
        );
        this.forward();
    }

    public void initWithText(string text, System.Action action)
    {
        this.sText.Text = text;
        this.closeButton.SetValueChangedDelegate(
            delegate (IUIObject btn)
            {
                // The action runs before the dismiss transition starts, while the panel still
                // exists.
                if (action != null)
                    action.Invoke();
                this.dismiss();
            }
        );
        this.forward();
    }

    /// <summary>
    /// This changes only the label, not the close behaviour.
    /// </summary>
    public void setButtonText(string text)
    {
        this.closeButton.Text = text;
    }

    private void forward()
    {
        var panel = this.GetComponent<UIPanel>();
        panel.StartTransition("Bring In Forward");
    }

    private void dismiss()
    {
        var panel = this.GetComponent<UIPanel>();
        // Destroying inside the delegate, rather than at once, lets the dismiss transition finish
        // before the object goes away.
        panel.AddTempTransitionDelegate(
            delegate(UIPanelBase p, EZTransition t)
            {
                Object.Destroy(this.gameObject);
            }
        );
        panel.StartTransition("Dismiss Forward");
    }
}
