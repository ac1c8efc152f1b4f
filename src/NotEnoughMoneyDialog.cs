/*
 * Modal prompt: on enable it turns on modal mode and wires both buttons. Each button turns modal
 * mode off and destroys the dialog, and the bank button also opens the bank.
 */
using UnityEngine;

public class NotEnoughMoneyDialog : MonoBehaviour {

	public UIButton bankButton;
	public UIButton cancelButton;

	private void OnEnable(){
		Utility.SetModalDialog();
		bankButton.SetValueChangedDelegate(delegate(IUIObject btn){
			Utility.DisableModalDialog();
			Singleton<BankController>.GetSingleton(false).ShowBank();
			Destroy(gameObject);
		});
		cancelButton.SetValueChangedDelegate(delegate(IUIObject btn){
			Utility.DisableModalDialog();
			print("cancel not enough money dialog");
			Destroy(gameObject);
		});
	}
}
