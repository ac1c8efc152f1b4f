/*
 * Opens the main window when this object is tapped. Start creates one hidden window from the
 * prefab holder's main-window prefab and, unless the tree update flag is set, sends taps to Click.
 * Click shows that window only outside the tutorial or at the two castle-click tutorial stages,
 * and only while ConditionsForRoom holds.
 */
using UnityEngine;

public class CastleTap : MonoBehaviour
{
    public GameObject MainWindowPrefab;
    public GameObject instance;

    void Start()
    {
        // When the tree update flag is set, Start attaches no tap handler.
        if (!TreeUpdateController.updTree)
            GetComponent<TapReceiver>().tapAction = Click;
        if (instance == null)
        {
            MainWindowPrefab = PrefabsHolder.getMainWindow();
            instance = (GameObject)Instantiate(MainWindowPrefab, new Vector3(0, 0, -26f), Quaternion.identity);
            // close(true) keeps the new window hidden until Click calls ShowWindow.
            instance.GetComponent<MainWindow>().close(true);
        }
    }

    private bool ConditionsForRoom(Vector2 pos)
    {
        return Utility.gm == GameMode.Common && Utility.MCObjName(pos) == this.name 
            && !Utility.ExistActiveDialog && !Utility.ToolsDialogVisible && !Utility.ExistModalDialog
		        && GS.Player != null;
    }

    private void Click(Vector2 pos)
    {
        // allow tutorial steps.
        if (!TutorialController.TutorialEnabled() || 
            Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_CASTLE_1 ||
            Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_CASTLE_2)
        {
            if (ConditionsForRoom(pos))
            {
                instance.GetComponent<MainWindow>().ShowWindow();
            }
        }
    }
}
