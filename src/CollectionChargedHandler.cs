/*
 * Passes a charged collection to the registered action; with no action, nothing happens.
 */
using System;
using UnityEngine;

public class CollectionChargedHandler : BaseHandler<Action<Collection>>
{
	public void OnCollectionCharged(Collection pCollection)
	{
		if (mAction != null)
		{
			mAction(pCollection);
		}
	}
}
