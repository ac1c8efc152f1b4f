/// <summary>
/// The rooms the player has, kept in GS.Player.State.rooms, and the room exp won in each, kept in
/// GS.Player.State.counters as "room:&lt;room id&gt;".
/// </summary>
public static class PlayerRoomsAPI
{
	public static bool containRoom(string id)
	{
		return GS.Player.State.rooms.Contains(id);
	}

	public static void addRoom(string id)
	{
		if (!containRoom(id))
			GS.Player.State.rooms.Add(id);
	}

	/// <summary>
	/// The room's record, or null when the player does not have the room.
	/// </summary>
	public static RoomInfo getRoom(string id)
	{
		return containRoom(id) ? new RoomInfo(getRoomExp(id)) : null;
	}

	public static void addRoomExp(string id, int exp)
	{
		GS.Player.State.counters[RoomPrefix + id] = getRoomExp(id) + exp;
	}

	private const string RoomPrefix = "room:";

	private static int getRoomExp(string id)
	{
		int exp;
		return GS.Player.State.counters.TryGetValue(RoomPrefix + id, out exp) ? exp : 0;
	}
}
