/// <summary>
/// The rooms the player has, kept in GS.Player.State.rooms.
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
		return containRoom(id) ? new RoomInfo() : null;
	}
}
