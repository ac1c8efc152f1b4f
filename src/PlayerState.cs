/*
 * Plain fields read and written directly by Player, MonetaryManager and the static player API
 * classes. Every collection starts empty and firstTime starts at 1, so a freshly made record needs
 * no set-up before use.
 */
using System.Collections.Generic;

/// <summary>
/// Everything the player owns, in one record saved as JSON by LocalSaver.
/// </summary>
public class PlayerState
{
	public string name;
	public string avatar;
	public string smallId = "";
	public string dbId;
	public string fbId;
	public int level;
	public int exp;
	public int energy;
	public int maxEnergy;
	public int realGold;
	public int falseGold;
	public int realSilver;
	public int falseSilver;
	public Dictionary<string, int> items = new Dictionary<string, int>();
	public Dictionary<string, int> collections = new Dictionary<string, int>();
	public List<string> wishList = new List<string>();
	public List<string> friends = new List<string>();
	public int mail;
	public int firstTime = 1;
	public long lastAccess;
	public Dictionary<string, int> stuff = new Dictionary<string, int>();
	public Dictionary<string, int> chests = new Dictionary<string, int>();
	public List<string> rooms = new List<string>();
	public Dictionary<string, int> quests = new Dictionary<string, int>();
	public List<string> rewardedQuests = new List<string>();
	public Dictionary<string, float> bonuses = new Dictionary<string, float>();
	/// <summary>
	/// Shared by prefixed keys, such as "kill:" counts from PlayerQuestAPI and "room:" exp from
	/// PlayerRoomsAPI.
	/// </summary>
	public Dictionary<string, int> counters = new Dictionary<string, int>();
}
