/*
 * Opens the energy tree window when a tree is tapped. Outside the tutorial, each tree responds to
 * taps on its own name. During the tutorial, only taps on the object named Tree1 open a window,
 * and doing so moves the tutorial to its upgrade step.
 */
using UnityEngine;

public class ClickOnTree : MonoBehaviour
{
    void OnEnable()
    {
        // Registered on every enable so the tap handler is in place each time the tree becomes
        // active.
        this.SafeTapReceiver().SetTapAction(this.onTouch);
    }

    private void onTouch(Vector2 position) 
    {
        if (!TutorialController.TutorialEnabled() && Utility.MCObjName(position) == name)
        {
            int level;
            int energy;
            int maxEnergy;

            Singleton<EnergyWoodController>.GetSingleton().GetTreeInfo(name,out level,out energy,out maxEnergy);

            GameObject window = (GameObject)Instantiate(Resources.Load("Addons/TreeWindowHD") as GameObject);
            // Non-HD screens get the window at half scale; HD keeps the prefab size.
            if (!DeviceManager.isScreenHD()){
                window.transform.localScale = Vector3.one / 2.0f;
            }else{
                window.transform.localScale = Vector3.one;
            }
            window.GetComponent<EnergyTreeWindow>().Setup(name,level,energy,maxEnergy);
        }
        if (TutorialController.TutorialEnabled())
        {
            if (Utility.MCObjName(position) == "Tree1")
            {
                string TutorialTreeName = "Tree1";
                int level;
                int energy;
                int maxEnergy;

                Singleton<EnergyWoodController>.GetSingleton().GetTreeInfo(TutorialTreeName, out level, out energy, out maxEnergy);

                GameObject window = (GameObject)Instantiate(Resources.Load("Addons/TreeWindowHD") as GameObject);
                if (!DeviceManager.isScreenHD())
                {
                    window.transform.localScale = Vector3.one / 2.0f;
                }
                else
                {
                    window.transform.localScale = Vector3.one;
                }
                window.GetComponent<EnergyTreeWindow>().Setup(TutorialTreeName, level, energy, maxEnergy);
                // Only this tutorial path changes the tutorial stage.
                Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.CLICK_ON_UPGRADE_BUTTON);
            }
        }
    }
}
