/// <summary>
/// A room the player has: level in it and progress to the next level (0..100). Room experience is earned in the
/// search rooms, which this build does not hold, so every room stays at its first level with no progress.
/// </summary>
public class RoomInfo
{
	public RoomLevel getRoomLevel()
	{
		return RoomLevel.Beginner;
	}

	public int getRoomExp()
	{
		return 0;
	}
}
