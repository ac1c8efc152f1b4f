using System.Collections.Generic;
using Framework;

/// <summary>
/// The player's friends (GS.Player.State.friends, small ids) whose rows the game server has sent, best level first.
/// </summary>
public static class PlayerFriendsAPI
{
	private static Dictionary<string, FriendData> known = new Dictionary<string, FriendData>();

	/// <summary>
	/// Keeps a friend's row as the server sent it.
	/// </summary>
	public static void setFriendData(PlayerData data)
	{
		known[data.getSmallId()] = new FriendData(data);
	}

	public static List<FriendData> getFriends()
	{
		if (GS.Player == null)
			return null;
		List<FriendData> friends = new List<FriendData>();
		foreach (string id in GS.Player.State.friends)
		{
			FriendData friend;
			if (known.TryGetValue(id, out friend))
				friends.Add(friend);
		}
		friends.Sort((a, b) => b.getLevel().CompareTo(a.getLevel()));
		return friends;
	}

	public static int getFriendsCount()
	{
		List<FriendData> friends = getFriends();
		return friends == null ? 0 : friends.Count;
	}

	public static bool existFriend1st()
	{
		return getFriendsCount() > 0;
	}

	public static bool existFriend2nd()
	{
		return getFriendsCount() > 1;
	}

	public static bool existFriend3rd()
	{
		return getFriendsCount() > 2;
	}

	public static FriendData getFriend1st()
	{
		return getFriends()[0];
	}

	public static FriendData getFriend2nd()
	{
		return getFriends()[1];
	}

	public static FriendData getFriend3rd()
	{
		return getFriends()[2];
	}
}
