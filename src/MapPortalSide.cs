/*
 * Handles taps on one side object of the map portal, whose portalState is set on the object. A
 * broken side opens the portal panel. An opened side adds PortalRoomController's room to the
 * player if missing and opens the enter panel for it. Taps need the tutorial off and a name match
 * with the tapped object. Unlike the crypt side, no tree-update check is made at tap time.
 */
using UnityEngine;

[RequireComponent(typeof(TapReceiver))]
[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("FC/Portal/Map portal side")]
public class MapPortalSide : UnityEngine.MonoBehaviour
{
    public MapPortal.PortalState portalState;

    void OnEnable()
    {
		// The tap action is set only if no tree update runs when the object is enabled.
		if(!TreeUpdateController.updTree)
			this.SafeTapReceiver().SetTapAction(onTouch);
    }

    void onTouch(Vector2 position)
    {
        if (!TutorialController.TutorialEnabled())
        {
            if (portalState == MapPortal.PortalState.brokened)
            {
				// A broken side needs no active dialog; an opened side also needs no modal dialog.
				if (Utility.MCObjName(position) == gameObject.name && !Utility.ExistActiveDialog)
                {
                    GameObject p = PrefabsHolder.getPortalPanelPrefab();
                    GameObject panel = (GameObject)Instantiate(p);
                    panel.GetComponent<PortalPanel>().show();
                }
            }
            else if (portalState == MapPortal.PortalState.opened)
            {
                if (Utility.MCObjName(position) == gameObject.name && !Utility.ExistActiveDialog && !Utility.ExistModalDialog)
                {
                    // Added only when missing, so repeated taps keep a single copy of the room.
                    if (!PlayerRoomsAPI.containRoom(Singleton<PortalRoomController>.GetSingleton().roomId))
                    {
                        PlayerRoomsAPI.addRoom(Singleton<PortalRoomController>.GetSingleton().roomId);
                    }
                    GameObject p = PrefabsHolder.getEnterPortalRoomPanel();
                    GameObject panel = (GameObject)Instantiate(p);
                    panel.GetComponent<EnterPortalRoomPanel>().show(Singleton<PortalRoomController>.GetSingleton().roomId);
                }

                
            }
        }
    }

}
