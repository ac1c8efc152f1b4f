using UnityEngine;

/// <summary>
/// Scene-wide single instance, looked up by type on first use and cached while it lives.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T GetSingleton()
	{
		return GetSingleton(true);
	}

	/// <summary>
	/// The flag is kept for the callers; both values return the live instance or null.
	/// </summary>
	public static T GetSingleton(bool pCreate)
	{
		if (instance == null)
			instance = (T)Object.FindObjectOfType(typeof(T));
		return instance;
	}
}
