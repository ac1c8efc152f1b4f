/*
 * Shows or hides the assigned icon object together with its children.
 */
using UnityEngine;

public class RemoveIconButton : MonoBehaviour {

    public GameObject icon;

	public void HideIcon(){
        this.icon.gameObject.SetActiveRecursively(false);
    }

    public void ShowIcon(){
        this.icon.gameObject.SetActiveRecursively(true);
    }

}
