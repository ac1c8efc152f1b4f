using System;
using UnityEngine;

public class IndexedEventHandler : BaseHandler<Action<int>>
{
	public void OnIndexedEvent(int index)
	{
		if (mAction != null)
		{
			mAction(index);
		}
	}
}
