/// <summary>
/// The player's unopened chests (PlayerState.chests: chest id -> count).
/// </summary>
public class ChestItemManager
{
	PlayerState state;

	public ChestItemManager(PlayerState state)
	{
		this.state = state;
	}

	public int getItemCount(string chestId)
	{
		int count;
		return state.chests.TryGetValue(chestId, out count) ? count : 0;
	}

	/// <summary>
	/// A chest whose count falls to zero or below is removed.
	/// </summary>
	public void removeItem(string chestId, int count)
	{
		int left = getItemCount(chestId) - count;
		if (left > 0)
			state.chests[chestId] = left;
		else
			state.chests.Remove(chestId);
	}
}
