
/// <summary>
/// Game-wide state set by the screens as the player goes on.
/// </summary>
public static class GameState
{
	public static string LastUnlockedRoomId { get; private set; }

	public static void setGameLanguage(GameLanguage pLanguage)
	{
	}

	public static void setLastChargedCollectionId(string pId)
	{
	}

	public static void setLastUnlockedRoomId(string pId)
	{
		LastUnlockedRoomId = pId;
	}

	public static void setPortalOpened(bool pOpened)
	{
	}

	public static void setCriptOpened(bool pOpened)
	{
	}
}
