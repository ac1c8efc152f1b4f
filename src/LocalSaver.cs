using System.Text.Json;
using UnityEngine;

/// <summary>
/// Keeps GS.Player's PlayerState in PlayerPrefs as JSON under one key. The level and gold are also written
/// under the keys that other screens read directly.
/// </summary>
public static class LocalSaver
{
	const string KEY = "PLAYER_STATE";
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static void save()
	{
		PlayerState state = GS.Player.State;
		state.lastAccess = GS.Player.CurTime;
		PlayerPrefs.SetString(KEY, JsonSerializer.Serialize(state, options));
		PlayerPrefs.SetInt("MC_PLAYER_LEVEL", state.level);
		PlayerPrefs.SetInt("MC_PLAYER_GOLD", state.falseGold);
		PlayerPrefs.SetInt("MC_PLAYER_REAL_GOLD", state.realGold);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The saved player, or null when nothing was saved.
	/// </summary>
	public static Player load()
	{
		if (!PlayerPrefs.HasKey(KEY))
			return null;
		return new Player(JsonSerializer.Deserialize<PlayerState>(PlayerPrefs.GetString(KEY), options));
	}

	/// <summary>
	/// The player's friend code: six upper-case letters and digits, made on first use and kept.
	/// </summary>
	public static string GetPlayerSmallId()
	{
		PlayerState state = GS.Player.State;
		if (string.IsNullOrEmpty(state.smallId))
		{
			const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			char[] id = new char[6];
			for (int i = 0; i < id.Length; i++)
				id[i] = chars[GS.rndGen.Next(chars.Length)];
			state.smallId = new string(id);
			save();
		}
		return state.smallId;
	}
}
