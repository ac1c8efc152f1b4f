/*
 * Switches one reward slot between two sprites: after either call, exactly one of the two views is
 * enabled, together with its children.
 */
using UnityEngine;

public class DailyBonusView : MonoBehaviour {
	public SpriteBase activeView;
	public SpriteBase notActiveView;
    public void SetActiveView()
    {
        activeView.gameObject.SetActiveRecursively(true);
        notActiveView.gameObject.SetActiveRecursively(false);
    }

    public void SetNotActiveView()
    {
        activeView.gameObject.SetActiveRecursively(false);
        notActiveView.gameObject.SetActiveRecursively(true);
    }
}
