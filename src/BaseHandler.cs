using UnityEngine;

/// <summary>
/// A component that relays one kind of event to the action registered on it.
/// </summary>
public class BaseHandler<T> : MonoBehaviour
{
	protected T mAction;

	public void RegisterAction(T action)
	{
		mAction = action;
	}
}
