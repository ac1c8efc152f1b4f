/*
 * Outside the tutorial, wires the button so the first press while a RoomsController exists clears
 * the active dialog (except in the main room scenes) and calls ExitEnterWindow.
 */
using UnityEngine;

public class ERWExitButton : MonoBehaviour
{
	bool clicked = false;
	
	public void OnEnable()
	{
		if (!TutorialController.TutorialEnabled ())
		{
			GetComponent<UIButton>().SetValueChangedDelegate((IUIObject obj) => {
				if (RoomsController.Instance && !clicked)
				{
					if(Application.loadedLevelName != "MainRoomHD" && Application.loadedLevelName != "MainRoom")
						Utility.DisableActiveDialog ();

					// The flag is only ever set, so every later press does nothing.
					clicked = true;
					if(Application.loadedLevelName != "MainRoomHD" && Application.loadedLevelName != "MainRoom")
						Utility.DisableActiveDialog();

					RoomsController.Instance.ExitEnterWindow();
				}
			});
		}
	}
	

}
