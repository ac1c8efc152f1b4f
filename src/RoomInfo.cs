using System;

/// <summary>
/// A room the player has: level in it and progress to the next level (0..100). Each 100 room exp won in the room's
/// searches raise its level by one, up to Hunter.
/// </summary>
public class RoomInfo
{
	private int exp;

	public RoomInfo(int pExp)
	{
		exp = pExp;
	}

	public RoomLevel getRoomLevel()
	{
		return (RoomLevel)Math.Min(1 + exp / 100, (int)RoomLevel.Hunter);
	}

	public int getRoomExp()
	{
		return Math.Min(exp - ((int)getRoomLevel() - 1) * 100, 100);
	}
}
