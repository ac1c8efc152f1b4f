using UnityEngine;

/// <summary>
/// Runs a search room; leaving it unfinished goes back to the main room with nothing won.
/// </summary>
public class SearchController : Singleton<SearchController>
{
	public void ExitSearchWithFail()
	{
		Application.LoadLevel(DeviceManager.isScreenHD() ? "MainRoomHD" : "MainRoom");
	}
}
