/*
 * Shows a five-slot daily bonus panel and emits its reward effect at most once. Show marks a
 * dialog active, instantiates the HD or standard prefab and calls Setup. Setup activates the
 * reward views up to the given day and wires the accept button. Accept emits the effect and starts
 * the dismiss transition. When the transition ends, both dialog flags are cleared, the caller's
 * callback runs and the panel is destroyed.
 */
using System;
using Framework;
using UnityEngine;

public class DailyBonusPanel : MonoBehaviour
{
    public DailyBonusView silver1;
    public DailyBonusView silver2;
    public DailyBonusView silver3;
    public DailyBonusView silver4;
    public DailyBonusView gold;
    public UIButton acceptButton;

    int currentDay;
    /// <summary>
    /// Callback passed to Setup; it may be null, which the dismiss delegate checks before calling
    /// it.
    /// </summary>
    Action whenAccepted;

    public void Setup(int day, Action actionWhenAccepted)
    {
        currentDay = day;
        whenAccepted = actionWhenAccepted;
        // Views up to and including the current day are active: day 3 activates silver1 to silver3
        // and leaves silver4 and gold inactive. A day outside 1 to 5 matches no case and changes
        // no view, though the button is still wired.
        switch (day)
        {
            case 1:
                silver1.SetActiveView();
                silver2.SetNotActiveView();
                silver3.SetNotActiveView();
                silver4.SetNotActiveView();
                gold.SetNotActiveView();
                break;
            case 2:
                silver1.SetActiveView();
                silver2.SetActiveView();
                silver3.SetNotActiveView();
                silver4.SetNotActiveView();
                gold.SetNotActiveView();
                break;
            case 3:
                silver1.SetActiveView();
                silver2.SetActiveView();
                silver3.SetActiveView();
                silver4.SetNotActiveView();
                gold.SetNotActiveView();
                break;
            case 4:
                silver1.SetActiveView();
                silver2.SetActiveView();
                silver3.SetActiveView();
                silver4.SetActiveView();
                gold.SetNotActiveView();
                break;
            case 5:
                silver1.SetActiveView();
                silver2.SetActiveView();
                silver3.SetActiveView();
                silver4.SetActiveView();
                gold.SetActiveView();
                break;
        }
        acceptButton.SetValueChangedDelegate(Accept);
    }

    /// <summary>
    /// Blocks repeat presses during the dismiss animation, so the effect is emitted and the
    /// callback scheduled at most once per panel.
    /// </summary>
    bool clicked;
    void Accept(IUIObject obj)
    {
        if (!clicked)
        {
            clicked = true;
            // Days 1 to 4 emit the same money effect with identical arguments, and only day 5
            // emits gold. Any other day emits nothing but still dismisses the panel.
            switch (currentDay)
            {
                case 1:
                    Singleton<EffectsController>.GetSingleton().EmitMoney(new Vector3(0, 0, -1), 500, 5);
                    break;

                case 2:
                    Singleton<EffectsController>.GetSingleton().EmitMoney(new Vector3(0, 0, -1), 500, 5);
                    break;

                case 3:
                    Singleton<EffectsController>.GetSingleton().EmitMoney(new Vector3(0, 0, -1), 500, 5);
                    break;

                case 4:
                    Singleton<EffectsController>.GetSingleton().EmitMoney(new Vector3(0, 0, -1), 500, 5);
                    break;

                case 5:
                    Singleton<EffectsController>.GetSingleton().EmitGold(new Vector3(0, 0, -1), 1, 5);
                    break;
            }
            // This work waits for the end of the dismiss transition, so the panel stays visible
            // while it animates. The caller's action runs before the panel object is destroyed.
            GetComponent<UIPanel>().AddTempTransitionDelegate((panel, transition) => {
                Utility.DisableActiveDialog();
                Utility.DisableModalDialog();
                if (whenAccepted != null)
                {
                    whenAccepted();
                }
                Destroy(gameObject);
            });
            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }
    }

    /// <summary>
    /// Creates the panel for the screen class and sets it up with the day and the action run once it is accepted.
    /// </summary>
    public static void Show(int day, Action actionWhenAccepted)
    {
        Utility.SetActiveDialog();
        GameObject panel = (GameObject)Instantiate(Resources.Load(DeviceManager.isScreenHD() ? "Addons/DailyBonusPanelHD" : "Addons/DailyBonusPanel"), new Vector3(0, 0, -50), Quaternion.identity);
        panel.GetComponent<DailyBonusPanel>().Setup(day, actionWhenAccepted);
    }
}
