using System;
using System.Collections.Generic;

/// <summary>
/// The player's active bonuses, kept in GS.Player.State.bonuses (bonus id -> seconds left).
/// The DBBonus of each keeps its icon between ticks; what an action leaves in remainder is written back.
/// </summary>
public static class PlayerBonusAPI
{
	private static Dictionary<string, DBBonus> active = new Dictionary<string, DBBonus>();
	private static Player activeOwner;
	private static bool walking;

	/// <summary>
	/// Starts the bonus for its BonusTime minutes, or adds them to the time it has left.
	/// </summary>
	public static void addBonus(string id)
	{
		InventoryObjectInfo info = GS.resourceParser.GetObjectInfoForPrefabId(id);
		float left;
		GS.Player.State.bonuses.TryGetValue(id, out left);
		GS.Player.State.bonuses[id] = left + info.BonusTime * 60;
	}

	public static bool hasActiveBonus(string id)
	{
		float left;
		return GS.Player.State.bonuses.TryGetValue(id, out left) && left > 0;
	}

	public static void removeBonus(string id)
	{
		GS.Player.State.bonuses.Remove(id);
		active.Remove(id);
	}

	/// <summary>
	/// A walk started from inside an action (placing the icons) keeps the remainders the outer walk is changing.
	/// </summary>
	public static void actionOnEveryBonus(Action<DBBonus> action)
	{
		bool outer = !walking;
		walking = true;
		if (activeOwner != GS.Player)
		{
			active.Clear();
			activeOwner = GS.Player;
		}
		try
		{
			foreach (string id in new List<string>(GS.Player.State.bonuses.Keys))
			{
				DBBonus bonus;
				bool fresh = !active.TryGetValue(id, out bonus);
				if (fresh)
				{
					InventoryObjectInfo info = GS.resourceParser.GetObjectInfoForPrefabId(id);
					bonus = new DBBonus { bonusId = id, objectInfo = info, activeBonusPrefab = info.GetPrefab() };
					active[id] = bonus;
				}
				if (fresh || outer)
					bonus.remainder = (int)GS.Player.State.bonuses[id];
				action(bonus);
				if (GS.Player.State.bonuses.ContainsKey(id))
					GS.Player.State.bonuses[id] = bonus.remainder;
			}
		}
		finally
		{
			walking = !outer;
		}
	}
}
