/*
 * A confirmation window for moving between the main room and energy wood scenes. Its text is
 * chosen by the current scene name. OK stops or starts the EnergyCounter timer and loads the
 * matching scene in the same HD or standard variant. Close plays a dismiss transition and then
 * destroys the window.
 */
using UnityEngine;

public class WoodGateWindow : MonoBehaviour 
{
	public UIButton closeButton;
	public UIButton okButton;
	
	public SpriteText titleText;
	public SpriteText windowText;
	
	void Start()
	{
		closeButton.SetValueChangedDelegate(OnCloseButton);
		okButton.SetValueChangedDelegate(OnOkButton);
		
		titleText.Text = Localizator.getText("GateRichardWindowTitle");
		windowText.Text = Localizator.getText("GateRichardWindowText");
		
		// Scene-specific text replaces the generic GateRichardWindowText; any other scene keeps
		// the generic text.
		if ((Application.loadedLevelName == "MainRoomHD")||(Application.loadedLevelName=="MainRoom"))
		{
			windowText.Text = Localizator.getText("about_energy_wood_in");
		}
		if ((Application.loadedLevelName == "EnergyWoodHD")||(Application.loadedLevelName=="EnergyWood"))
		{	
			windowText.Text = Localizator.getText("about_energy_wood_out");
		}
	}
	
	void OnOkButton(IUIObject btn)
	{
		Utility.DisableActiveDialog();
		// Entering the wood stops the timer, and returning starts it again. Each scene name maps
		// HD to HD and standard to standard.
		if (Application.loadedLevelName == "MainRoomHD")
		{
			Singleton<EnergyCounter>.GetSingleton().StopTimer();
			Application.LoadLevel("EnergyWoodHD");
		}
		if (Application.loadedLevelName == "MainRoom")
		{
			Singleton<EnergyCounter>.GetSingleton().StopTimer();
			Application.LoadLevel("EnergyWood");
			Debug.Log("fromMainRoom");
		}
		if (Application.loadedLevelName == "EnergyWood")
		{
			Singleton<EnergyCounter>.GetSingleton().StartTimer();
			Application.LoadLevel("MainRoom");
		}
		if (Application.loadedLevelName == "EnergyWoodHD")
		{
			Singleton<EnergyCounter>.GetSingleton().StartTimer();
			Application.LoadLevel("MainRoomHD");
		}
	}
	
	void OnCloseButton(IUIObject btn) 
	{
		Utility.DisableActiveDialog();
		// The window is destroyed inside the transition delegate, so the dismiss animation plays
		// first. The delegate must be added before StartTransition.
		GetComponent<UIPanel>().AddTempTransitionDelegate ((p, t) =>
		{
			Destroy(this.gameObject);
			return;
		}
		);
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
}
