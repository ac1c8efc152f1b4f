/*
 * Closes a tutorial window on the first tap whose position Utility.MCObjName maps to this object's
 * name, moving the tutorial on from the pinch window stage.
 */
using UnityEngine;

public class FingerWindow : MonoBehaviour 
{
	private TapReceiver tapReceiver;
	private bool tapped = false;

	void OnEnable()
	{
		tapReceiver = GetComponent<TapReceiver>();
		// The TapReceiver must be on the same GameObject.
		tapReceiver.tapAction = TapAction;
	}

	private void TapAction(Vector2 pos)
	{
		// The flag stops further taps before the deferred Destroy takes effect.
		if(Utility.MCObjName(pos) == this.name && (!tapped))
		{
			tapped = true;

            if (Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.SHOW_PINCH_TUTORIAL_WINDOW)
                Singleton<TutorialController>.GetSingleton(false).SetStage(TutorialStages.SHOW_TUTORIAL4_WINDOW);

			Destroy(this.gameObject);
		}
	}
}
