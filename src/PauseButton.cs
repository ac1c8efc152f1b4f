/*
 * Toggles a pause flag from its UIButton and, after a 0.2 second delay, spawns the pause window
 * from a prefab that is fetched once and cached; a second press asks the open window to close
 * through Tap. Presses are ignored while the tutorial is enabled.
 */
using UnityEngine;
using System.Collections;

public class PauseButton : Singleton<PauseButton>
{
	private bool show;
	private UIButton btnPause;
	
	private bool oldTimerState;

	private bool oldMatch3TimerState;

	public GameObject pauseWindow;

	//позиция окна с паузой
	private Vector3 PAUSE_WINDOW_POSITION = new Vector3(0f, 0f, -12f);
	
	private GameObject pauseWindowPrefab;

	[HideInInspector]
	public bool paused;

	private static bool started = false;

	private void Start()
	{
		btnPause = GetComponent<UIButton>();
		btnPause.SetValueChangedDelegate(Pause);
	}

	public void Pause(IUIObject obj)
	{
		if (!TutorialController.TutorialEnabled()) {
			paused = !paused;
			if (paused) {
				StartCoroutine(ShowPauseWindow());
			} else if (pauseWindow) {
				pauseWindow.GetComponent<PauseWindow>().Tap(Vector2.zero);
			}
		}
	}

	IEnumerator ShowPauseWindow()
	{
		// The delay runs before any check, so paused is already true while the window does not
		// exist yet.
		yield return new WaitForSeconds(0.2f);
		
		// Outside the main rooms, the window only opens when a SearchRoomTimer exists, and it is
		// pushed onto the window stack.
		if(!Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD", "MainRoomHD_OldGame", "MainRoom_OldGame"))
        {
			if(Singleton<SearchRoomTimer>.GetSingleton(false))
			{
				if(!pauseWindowPrefab)
				{
					pauseWindowPrefab = PrefabsHolder.getPauseWindowPrefab();
				}
				
				pauseWindow = Instantiate(pauseWindowPrefab, PAUSE_WINDOW_POSITION, Quaternion.identity) as GameObject;
                Utility.AddToStack(pauseWindow);
			}
		}
		else
		{
			if(!pauseWindowPrefab)
			{
				pauseWindowPrefab = PrefabsHolder.getPauseWindowPrefab();
			}
			pauseWindow = (GameObject)Instantiate(pauseWindowPrefab, PAUSE_WINDOW_POSITION, Quaternion.identity);
		}
	}

	/// <summary>
	/// Only clears the flag; it neither destroys pauseWindow nor touches any timer.
	/// </summary>
	public void Resume()
	{
		paused = false;
	}
}
