/*
 * Shows a modal confirmation dialog with optional item pictures and OK/Cancel callbacks. show()
 * creates the dialog only when no modal dialog is flagged. init() sets that flag, puts a dark
 * texture near the dialog and plays "Bring In Forward"; a delegate added to that transition fills
 * in the text, places the items and wires the buttons. Either button goes through closeWithAction,
 * which plays "Dismiss Forward". Its delegate then clears the flag, removes the dark texture, runs
 * the chosen callback and destroys the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("FC/Dialogs/Action Dialog")]
public class ActionDialog : MonoBehaviour {

	public Vector3[] localPositionsOfObjects;
	public Vector3 startLocalPositionOfObjects = Vector3.zero;
	public SpriteText dialogText;
	public UIButton okButton;
	public UIButton cancelButton;
	
    private System.Action okAction;
    private System.Action cancelAction;
	
	private GameObject darkTexture;
	
	public void init(string pDialogText, List<GameObject> lPrefabs, System.Action pOkAction, System.Action pCancelAction) {
		
		Utility.SetModalDialog();
		
		GameObject prefab = PrefabsHolder.getDarkTexturePrefab();
		// The dark texture sits 0.2 units along +z from the dialog.
		Vector3 position = this.transform.position + Vector3.forward * 0.2f;
		darkTexture = Utility.CreateObject(prefab);
		darkTexture.transform.position = position;
		
		okAction = pOkAction;
        cancelAction = pCancelAction;

		UIPanel panel = this.GetComponent<UIPanel>();
		panel.AddTempTransitionDelegate( (p,t) => {
				
				dialogText.Text = pDialogText;
				
				if (lPrefabs != null && lPrefabs.Count > 0) {
					// Prefab i takes slot i of localPositionsOfObjects, so the list must be no
					// longer than that array.
					for (int i = 0; i < lPrefabs.Count; i++) {
						GameObject instance = Utility.CreateObject(lPrefabs[i]);
						instance.transform.parent = this.transform;
						instance.transform.localPosition = localPositionsOfObjects[i];
						instance.GetComponent<SpriteBase>().setMaxSize(60);
					}
				}
				
				okButton.SetValueChangedDelegate(onOk);
				cancelButton.SetValueChangedDelegate(onCancel);
			});
		panel.StartTransition("Bring In Forward");
	}
	
	void closeWithAction (System.Action action) {
		
		UIPanel p = this.GetComponent<UIPanel>();
		p.AddTempTransitionDelegate( (panel,ez) => {
				
			Utility.DisableModalDialog();
			
			if (darkTexture) {
				UnityEngine.Object.Destroy(darkTexture);
				darkTexture = null;
			}
			
			// The callback runs before the dialog object is destroyed; a null callback just closes
			// the dialog.
			if (action != null) {
				action();	
			}
			
			UnityEngine.Object.Destroy(this.gameObject);
		});
		p.StartTransition("Dismiss Forward");
	}
	
	void onOk (IUIObject btn) {
		closeWithAction(okAction);
	}
	
	void onCancel (IUIObject btn) {
		closeWithAction(cancelAction);
	}
	
	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		foreach (Vector3 pos in localPositionsOfObjects) {
			Gizmos.DrawSphere(this.transform.TransformPoint(pos), 3);
		}
	}
	
	//добавлен параметр prefabs
	public static void show (Vector3 position, string text, List<GameObject> prefabs, System.Action okAction, System.Action cancelAction) {
		
		if (!Utility.ExistModalDialog)
		{
			GameObject prefab = PrefabsHolder.getActionDialogPrefab();
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
			go.GetComponent<ActionDialog>().init(text, prefabs, okAction, cancelAction);
		}	
	}
}
