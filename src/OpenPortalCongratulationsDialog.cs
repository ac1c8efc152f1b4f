/*
 * Modal congratulations panel whose dark backdrop is created by show() and removed, together with
 * the panel, once the dismiss transition ends.
 */
using UnityEngine;

[AddComponentMenu("FC/Dialogs/Open Portal Congratulations Dialog")]
public class OpenPortalCongratulationsDialog : MonoBehaviour {

	public UIButton closeButton;
	GameObject dark;
	
	public void show(){
		Utility.SetModalDialog();
		dark = Utility.CreateObject(PrefabsHolder.getDarkTexturePrefab());
		dark.transform.position = transform.position + Vector3.forward * 0.2f;
		
		// The close button is wired in the end-of-transition callback, so it closes nothing until
		// the bring-in transition has finished.
		GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			closeButton.SetValueChangedDelegate(onClose);	
		});
		GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	private void onClose (IUIObject btn) 
	{
		close();
	}
	
	void close () 
	{
		GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => {
			if(dark){
				Destroy(dark);
				dark = null;
			}
			Utility.DisableModalDialog();
			Destroy(gameObject);
		});
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
}
