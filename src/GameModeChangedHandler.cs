/*
 * Forwards the old and new game mode to the action, when one is set.
 */
using UnityEngine;

public class GameModeChangedHandler : BaseHandler<GameModeChangedAction>
{
	public void OnGameModeChanged(GameMode pOldGameMode, GameMode pNewGameMode)
	{
		if (mAction != null)
		{
			mAction(pOldGameMode, pNewGameMode);
		}
	}
}
