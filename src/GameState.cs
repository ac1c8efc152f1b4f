
/// <summary>
/// Game-wide state set by the screens as the player goes on.
/// </summary>
public static class GameState
{
	public static GameLanguage Language { get; private set; }
	public static string LastChargedCollectionId { get; private set; }
	public static string LastUnlockedRoomId { get; private set; }
	public static bool PortalOpened { get; private set; }
	public static bool CriptOpened { get; private set; }

	public static void setGameLanguage(GameLanguage pLanguage)
	{
		Language = pLanguage;
	}

	public static void setLastChargedCollectionId(string pId)
	{
		LastChargedCollectionId = pId;
	}

	public static void setLastUnlockedRoomId(string pId)
	{
		LastUnlockedRoomId = pId;
	}

	public static void setPortalOpened(bool pOpened)
	{
		PortalOpened = pOpened;
	}

	public static void setCriptOpened(bool pOpened)
	{
		CriptOpened = pOpened;
	}
}
