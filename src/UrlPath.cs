/// <summary>
/// Addresses of the game server's scripts, built from the one server setting.
/// </summary>
public static class UrlPath
{
	public static string get_db_handler_path()
	{
		return HelperWWW.ServerUrl + "/db_handler.php";
	}

	public static string get_update_push_notes_path()
	{
		return HelperWWW.ServerUrl + "/update_push_notes.php";
	}
}
