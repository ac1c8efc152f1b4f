using UnityEngine;

/// <summary>
/// Runs a search room: the game is in search mode while it lasts; leaving it unfinished goes back to the
/// main room with nothing won.
/// </summary>
public class SearchController : Singleton<SearchController>
{
	void Start()
	{
		Utility.sm(GameMode.Search);
	}

	public void ExitSearchWithFail()
	{
		Utility.sm(GameMode.Common);
		Application.LoadLevel(DeviceManager.isScreenHD() ? "MainRoomHD" : "MainRoom");
	}
}
