/*
 * Handles taps on the snowball while the tree is not updating. A tap opens the snowball enter
 * panel for roomId and first adds that room to the player's rooms if it is missing.
 */
using UnityEngine;

public class SnowballController : MonoBehaviour
{
    public string roomId  = "r19";

    void OnEnable()
    {
        if (!TreeUpdateController.updTree)
        {
            Extensions.SetTapAction(Extensions.SafeTapReceiver(this), onTouch);
        }
    }

	private void onTouch(Vector2 position)
	{
        // A tap is ignored during the tutorial, when it hits another object, or while any dialog
        // is active or modal.
        if (TutorialController.TutorialEnabled() ||
			Utility.MCObjName(position) != name ||
			Utility.ExistActiveDialog || 
			Utility.ExistModalDialog) return;
        if (!PlayerRoomsAPI.containRoom(roomId))
        {
            PlayerRoomsAPI.addRoom(roomId);
        }

        GameObject panelPrefab = PrefabsHolder.getEnterSnowballPanel();
        GameObject panel = (GameObject)Instantiate(panelPrefab);
        panel.GetComponent<EnterSnowboll>().show(roomId);

    }
}
