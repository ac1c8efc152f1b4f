using System.Collections.Generic;

/// <summary>
/// The player's stuff counts, kept in GS.Player.State.stuff (stuff id -> count). Callers check the count before taking.
/// </summary>
public static class PlayerStuffAPI
{
	public static int getItemCount(string id)
	{
		int count;
		return GS.Player.State.stuff.TryGetValue(id, out count) ? count : 0;
	}

	/// <summary>
	/// Adds count of the stuff; a negative count takes them away.
	/// </summary>
	public static void addItem(string id, int count)
	{
		GS.Player.State.stuff[id] = getItemCount(id) + count;
	}

	public static void removeItem(string id, int count)
	{
		addItem(id, -count);
	}
}
