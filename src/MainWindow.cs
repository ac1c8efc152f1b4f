using UnityEngine;

/// <summary>
/// The main menu over the castle. Closed it waits above the screen (y > 0); shown it sits at y 0.
/// </summary>
public class MainWindow : MonoBehaviour
{
	public UIButton closeButton;
	public float hiddenY = 1000f;

	void Start()
	{
		closeButton.SetValueChangedDelegate(b => close(false));
	}

	public void ShowWindow()
	{
		Utility.SetActiveDialog();
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x, 0f, p.z);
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
