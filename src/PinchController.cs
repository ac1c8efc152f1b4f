using UnityEngine;

/// <summary>
/// Holds the camera that shows the zoomable map and puts it back where it started.
/// </summary>
public class PinchController : Singleton<PinchController>
{
	public Camera PinchCamera;

	Vector3 startPosition;

	public static PinchController Instance
	{
		get { return GetSingleton(); }
	}

	void Awake()
	{
		if (PinchCamera)
			startPosition = PinchCamera.transform.position;
	}

	public void ResetPinchCamera()
	{
		PinchCamera.transform.position = startPosition;
	}
}
