using System.Collections.Generic;
using Framework;

/// <summary>
/// The player's chests, kept in GS.Player.State.chests (chest id -> count).
/// </summary>
public static class PlayerChestAPI
{
	public static void addItem(string chestId, int count)
	{
		int held;
		GS.Player.State.chests.TryGetValue(chestId, out held);
		GS.Player.State.chests[chestId] = held + count;
	}

	/// <summary>
	/// One entry for each chest kind the player holds at least one of.
	/// </summary>
	public static List<PlayerChestItem> getItems()
	{
		List<PlayerChestItem> items = new List<PlayerChestItem>();
		foreach (KeyValuePair<string, int> chest in GS.Player.State.chests)
		{
			if (chest.Value > 0)
				items.Add(new PlayerChestItem(chest.Key));
		}
		return items;
	}
}
