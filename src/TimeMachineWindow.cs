/*
 * Confirmation dialog for a time trip: in the present rooms it offers the past and reports tm_go,
 * and elsewhere it offers the return and reports tm_back. OK sends the statistic, releases the
 * active dialog and starts the scene switch. Both buttons dismiss the window with a transition and
 * destroy it when that transition ends.
 */
using UnityEngine;

public class TimeMachineWindow:MonoBehaviour
{
	public UIButton closeButton;
	public UIButton okButton;
	
	public SpriteText titleText;
	public SpriteText windowText;
	
	private string statisticMessage;
	
	void Start()
	{
        titleText.Text = Localizator.getText("TimeMachineTitlePortal");

		if(Application.loadedLevelName == "MainRoomHD" || Application.loadedLevelName == "MainRoom")
		{
			windowText.Text = Localizator.getText("TimeMachineTextWindowOld");
			statisticMessage = "tm_go";
		}
		else
		{
			windowText.Text = Localizator.getText("TimeMachineTextWindowNew");
			statisticMessage = "tm_back";
		}
	}
	
	void OnEnable()
	{
		closeButton.SetValueChangedDelegate(OnCloseButton);
		okButton.SetValueChangedDelegate(OnOkButton);
	}
	
	void OnOkButton(IUIObject btn)
	{
       
		Singleton<GS>.GetSingleton().SendStatisticInfo(statisticMessage);
		
		Utility.DisableActiveDialog();

        Singleton<GameTimeMod>.GetSingleton().TimeMachineStart();
		
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
        	Destroy(gameObject);
		});
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	void OnCloseButton(IUIObject btn)
	{
		// State 0 resets the button animation that GameTimeMod set to state 2 on the press.
		Singleton<GameTimeMod>.GetSingleton().AnimationButton.SetState(0);
		
		Utility.DisableActiveDialog();
		
		GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
		{
        	Destroy(gameObject);
		});
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
}
