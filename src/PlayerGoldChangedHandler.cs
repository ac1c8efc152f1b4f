/*
 * Hands a gold change from MonetaryManager (old total, new total, amount) to its action, if set.
 */
using UnityEngine;

public class PlayerGoldChangedHandler : BaseHandler<PlayerGoldChangedAction>
{
	public void OnPlayerGoldChanged(int pOldGold, int pNewGold, int pGoldAdded)
	{
		if (mAction != null)
		{
			mAction(pOldGold, pNewGold, pGoldAdded);
		}
	}
}
