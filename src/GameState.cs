
/// <summary>
/// Game-wide state set by the screens as the player goes on.
/// </summary>
public static class GameState
{
	private static GameLanguage language;
	/// <summary>
	/// Overwritten on each call, so only the latest charged collection's id is kept.
	/// </summary>
	private static string lastChargedCollectionId;
	private static bool portalOpened;
	private static bool criptOpened;

	/// <summary>
	/// Readable from anywhere, but set only through setLastUnlockedRoomId.
	/// </summary>
	public static string LastUnlockedRoomId { get; private set; }

	/// <summary>
	/// Only stores the language; Localizator's texts are not reread here.
	/// </summary>
	public static void setGameLanguage(GameLanguage pLanguage)
	{
		language = pLanguage;
	}

	public static void setLastChargedCollectionId(string pId)
	{
		lastChargedCollectionId = pId;
	}

	public static void setLastUnlockedRoomId(string pId)
	{
		LastUnlockedRoomId = pId;
	}

	public static void setPortalOpened(bool pOpened)
	{
		portalOpened = pOpened;
	}

	public static void setCriptOpened(bool pOpened)
	{
		criptOpened = pOpened;
	}
}
