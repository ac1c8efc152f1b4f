using UnityEngine;

/// <summary>
/// Calls tapAction with the screen position of every completed tap (press and release), wherever it is;
/// each action checks for itself what was hit.
/// </summary>
public class TapReceiver : MonoBehaviour
{
	public TapAction tapAction;

	bool pressed;

	public void SetTapHandler(TapAction action)
	{
		tapAction = action;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
			pressed = true;
		if (Input.GetMouseButtonUp(0) && pressed)
		{
			pressed = false;
			if (tapAction != null)
				tapAction(Input.mousePosition);
		}
	}
}
