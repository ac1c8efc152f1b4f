/*
 * Handles taps on one side object of the map crypt, whose criptState is set on the object. A
 * broken side opens the crypt panel for gathering and spending the items. An opened side makes
 * sure the player owns CriptEnter's room, then opens the enter panel for it. Taps are ignored
 * during the tutorial or a tree update, and count only when the tapped object's name matches this
 * one.
 */
using UnityEngine;

[AddComponentMenu("FC/Cript/Map cript side")]
[RequireComponent(typeof(TapReceiver))]
[RequireComponent(typeof(BoxCollider))]
public class MapCriptSide : UnityEngine.MonoBehaviour
{
    public MapCript.CriptState criptState;

    void OnEnable()
    {
		// The tap action is set only if no tree update runs when the object is enabled.
		if(!TreeUpdateController.updTree)
			this.SafeTapReceiver().SetTapAction(onTouch);
    }

    void onTouch(Vector2 position)
    {
        if (!TutorialController.TutorialEnabled() && !TreeUpdateController.updTree)
        {
            if (criptState == MapCript.CriptState.brokened)
            {
                // A broken side needs no active dialog; an opened side also needs no modal dialog.
                if (Utility.MCObjName(position) == gameObject.name && !Utility.ExistActiveDialog)
                {
                    GameObject p = PrefabsHolder.getCriptPanelPrefab();
                    GameObject panel = (GameObject)Instantiate(p);
                    panel.GetComponent<CriptPanel>().show();
                }
            }
            else if (criptState == MapCript.CriptState.opened)
            {

                if (Utility.MCObjName(position) == gameObject.name && !TreeUpdateController.updTree && !Utility.ExistActiveDialog && !Utility.ExistModalDialog)
                {
                    // The room is added only if missing, so repeat taps do not add it twice.
                    if (!PlayerRoomsAPI.containRoom(Singleton<CriptEnter>.GetSingleton().roomId))
                    {
                        PlayerRoomsAPI.addRoom(Singleton<CriptEnter>.GetSingleton().roomId);
                    }
                    GameObject p = PrefabsHolder.getEnterCriptPanel();
                    GameObject panel = (GameObject)Instantiate(p);
                    panel.GetComponent<EnterCriptPanel>().show(Singleton<CriptEnter>.GetSingleton().roomId);
                }

                
            }
        }
    }

}
