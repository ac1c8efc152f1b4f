/// <summary>
/// Tells which of the scene's map rooms (by their index among the found rooms) belong to this main room's
/// game, the old or the new one; only those may unlock.
/// </summary>
public class OldNewRoomCheck : Singleton<OldNewRoomCheck>
{
	public bool[] rooms;

	public bool RoomCheck(int index)
	{
		return rooms[index];
	}
}
