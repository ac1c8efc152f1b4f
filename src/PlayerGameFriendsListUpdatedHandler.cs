using System.Collections.Generic;
using UnityEngine;

public class PlayerGameFriendsListUpdatedHandler : BaseHandler<PlayerGameFriendsListUpdatedAction>
{
	public void OnPlayerGameFriendsListUpdated(List<UserInfo> pGameFriends)
	{
		if (mAction != null)
		{
			mAction(pGameFriends);
		}
	}
}
