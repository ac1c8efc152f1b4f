/*
 * Binds its TapReceiver on enable. Tap acts only when the tutorial is off, the tap hits this
 * object by name and the game mode is Common.
 */
using UnityEngine;

public class LevelProgressBarHint : MonoBehaviour
{
    private void OnEnable()
    {
        GetComponent<TapReceiver>().tapAction = Tap;
    }
    
    private void Tap(Vector2 pos)
    {
        if (!TutorialController.TutorialEnabled() && Utility.MCObjName(pos) == name && Utility.gm == GameMode.Common)
        {
        }
    }
}
