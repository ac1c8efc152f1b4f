using UnityEngine;

/// <summary>
/// The main menu over the castle, holding the castle's rooms. Closed it waits above the screen (y > 0); shown it
/// sits at y 0.
/// </summary>
public class MainWindow : MonoBehaviour
{
	public UIButton closeButton;
	public float hiddenY = 1000f;
	int shownFrame;

	void Start()
	{
		// The tutorial leads on from here into a room, so the window stays open while it runs.
		closeButton.SetValueChangedDelegate(b => {
			if (!TutorialController.TutorialEnabled())
				close(false);
		});
	}

	/// <summary>
	/// In the tutorial the opened window moves the castle stages on to the arrow at their room.
	/// </summary>
	public void ShowWindow()
	{
		Utility.SetActiveDialog();
		shownFrame = Time.frameCount;
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x, 0f, p.z);
		if (TutorialController.TutorialEnabled())
		{
			TutorialController tutorial = Singleton<TutorialController>.GetSingleton();
			if (tutorial.GetStage() == TutorialStages.CLICK_ON_CASTLE_1)
				tutorial.SetStage(TutorialStages.WAIT_CLICK_ON_LIVING_ROOM);
			else if (tutorial.GetStage() == TutorialStages.CLICK_ON_CASTLE_2)
				tutorial.SetStage(TutorialStages.CLICK_ON_BUTLERS_ROOM);
		}
	}

	/// <summary>
	/// Shown, the window is the open dialog from the next frame on: the castle's tap that shows it is no tap on a room
	/// that comes under it.
	/// </summary>
	public bool IsOpen()
	{
		return transform.position.y <= 0f && Time.frameCount > shownFrame;
	}

	/// <summary>
	/// An immediate close only puts the window away; an ordinary one also ends the active dialog.
	/// </summary>
	public void close(bool immediate)
	{
		if (!immediate)
			Utility.DisableActiveDialog();
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x, hiddenY, p.z);
	}
}
