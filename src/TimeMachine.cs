/*
 * Shows the time-machine button from level 3 on and switches the main room between its present and
 * past scenes. A press plays the button animation and, one second later, opens the window prefab.
 * That window calls TimeMachineStart, which picks the other room variant for the current screen
 * size, sets the shared mode on TimeMachineController, shows a wait texture and loads the scene
 * after two seconds. The button label reads that mode, which TimeMachineController keeps across
 * scene loads.
 */
using UnityEngine;
using System.Collections;

public enum TimeMachineMod
{
	None,
	OldGame,
	NewGame,
}

public class GameTimeMod:Singleton<GameTimeMod>
{	
	public UIButton TimeMachineButton;
	public UIButton AnimationButton;
	public SpriteText Mode;
	
	void Start()
	{	
		TimeMachineButton.SetValueChangedDelegate(this.TimeButton);

		// GS.Player is checked for null before GetLevel is called; the whole button is hidden
		// below level 3 or while TreeUpdateController.updTree is set.
		if(GS.Player == null || GS.Player.GetLevel() < 3 || TreeUpdateController.updTree)
		{
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			gameObject.SetActiveRecursively(true);
			// Outside the past (None or NewGame, back in the present), the label offers the past.
			if(Singleton<TimeMachineController>.GetSingleton().timeMachineModState != TimeMachineMod.OldGame)
			{
				Mode.Text = Localizator.getText("TimeMachineTitlePast");
			}
			else
			{
				Mode.Text = Localizator.getText("TimeMachineTitleReal");
			}
		}
	}
	
	/// <summary>
	/// Set on a press and cleared when the one-second delay ends.
	/// </summary>
	bool opening;

	void TimeButton(IUIObject btn)
	{
		// State 2 plays the button animation; the 1-second wait lets it show before the window
		// opens. A press during the wait opens no second window.
		if (opening) return;
		opening = true;
		AnimationButton.SetState(2);
		StartCoroutine(cor_pauseForAnimation());
	}

    private IEnumerator cor_pauseForAnimation()
    {
        yield return new WaitForSeconds(1);
        opening = false;
        openWindow();
    }

	void openWindow()
	{
		Utility.SetActiveDialog();
		
		GameObject timeMachineWindow = (GameObject)Resources.Load("Addons/TimeMachineRichardWindow", typeof(GameObject));
		
		if (!DeviceManager.isScreenHD())
		{
			// The scale is written on the loaded prefab asset itself, so the instance created
			// below takes half size on non-HD screens.
			timeMachineWindow.transform.localScale = Vector3.one/2;
		}
		else
		{
			timeMachineWindow.transform.localScale = Vector3.one;
		}
		
		GameObject window = (GameObject)Instantiate(timeMachineWindow, new Vector3(0, 0, -50), Quaternion.identity);
		window.GetComponent<UIPanel>().StartTransition("Bring In Forward");
	}
	
	public void TimeMachineStart()
	{
		// Past rooms return to the present in NewGame mode, and present rooms go to the past in
		// OldGame mode; any other level is left as it is.
		if(Application.loadedLevelName == "MainRoomHD_OldGame" || Application.loadedLevelName == "MainRoom_OldGame")
		{
			if (!DeviceManager.isScreenHD())
			{
				StartCoroutine(RoomModReset("MainRoom", false));
			}
			else
			{
				StartCoroutine(RoomModReset("MainRoomHD", false));
			}
		}
		
		if(Application.loadedLevelName == "MainRoom" || Application.loadedLevelName == "MainRoomHD")
		{
			if (!DeviceManager.isScreenHD())
			{
				StartCoroutine(RoomModReset("MainRoom_OldGame", true ));
			}
			else
			{
				StartCoroutine(RoomModReset("MainRoomHD_OldGame", true ));
			}
		}

	}
	
	IEnumerator RoomModReset(string levelName, bool oldMod)
	{
		// The wait texture and the mode are set before the two-second delay, so the mode is
		// already in place when the new scene's Start reads it.
		CreateTexture(true);
		
		if(oldMod)
			Singleton<TimeMachineController>.GetSingleton().timeMachineModState = TimeMachineMod.OldGame;
		else
			Singleton<TimeMachineController>.GetSingleton().timeMachineModState = TimeMachineMod.NewGame;
		
		yield return new WaitForSeconds(2f);

		Application.LoadLevel(levelName);
	}
	
	/// <summary>
	/// Loads WaitTexture from Resources at z -495, doubled in size on HD screens; nothing happens
	/// if the prefab is missing.
	/// </summary>
	void CreateTexture(bool pCreateClockSprite)
	{
		GameObject waitTexturePrefab = Resources.Load("WaitTexture", typeof(GameObject)) as GameObject;
		if(waitTexturePrefab)
		{
			GameObject waitTexture = Instantiate(waitTexturePrefab, new Vector3(0, 0, -495), Quaternion.identity) as GameObject;
			if (DeviceManager.isScreenHD())
			{
				waitTexture.transform.localScale = Vector3.one*2;
			}
			
		}
	}
	
	/// <summary>
	/// Parents a clock sprite just in front of the given transform, at local z -0.2.
	/// </summary>
	void CreateClockSprite(Transform parent)
	{
		GameObject clockSpritePrefab = Resources.Load("ClockSprite", typeof(GameObject)) as GameObject;
		if(clockSpritePrefab)
		{
			GameObject clockSprite = Instantiate(clockSpritePrefab) as GameObject;
			clockSprite.transform.parent = parent;
			clockSprite.transform.localPosition = new Vector3(0, 0, -0.2f);
		}
	}
}
