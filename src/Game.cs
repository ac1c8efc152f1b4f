/// <summary>
/// Short ways to the player and its money; null until GS has loaded the player.
/// </summary>
public static class Game
{
	public static Player getPlayer()
	{
		return GS.Player;
	}

	public static MonetaryManager getMonetaryManager()
	{
		return GS.Player.getMonetaryManager();
	}
}
