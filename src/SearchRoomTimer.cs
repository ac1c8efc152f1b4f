using UnityEngine;

/// <summary>
/// The search room's countdown; when it runs out every SearchTimerCompletedHandler is told. Dialogs and the pause button stop it.
/// </summary>
public class SearchRoomTimer : Singleton<SearchRoomTimer>
{
	public float timeLeft;

	private bool running = true;

	public void DisableTimer()
	{
		running = false;
	}

	public void EnableTimer()
	{
		running = true;
	}

	void Update()
	{
		if (!running || timeLeft <= 0 || (Singleton<PauseButton>.GetSingleton(false) && Singleton<PauseButton>.GetSingleton(false).paused))
			return;
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			foreach (SearchTimerCompletedHandler handler in GS.FindObjs<SearchTimerCompletedHandler>())
				handler.OnSearchTimerCompleted();
		}
	}
}
