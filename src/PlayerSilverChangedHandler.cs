/*
 * Hands a silver change from MonetaryManager (old total, new total, amount) to its action, if set.
 */
using UnityEngine;

public class PlayerSilverChangedHandler : BaseHandler<PlayerSilverChangedAction>
{
	public void OnPlayerSilverChanged(int pOldSilver, int pNewSilver, int pSilverAdded)
	{
		if (mAction != null)
		{
			mAction(pOldSilver, pNewSilver, pSilverAdded);
		}
	}
}
