using UnityEngine;

/// <summary>
/// The game's shared state: the player, the parsed game data and scene lookups. The object comes with
/// the main room; the first one stays for the whole run and loads the player, later copies leave.
/// </summary>
public class GS : Singleton<GS>
{
	public static Player Player;
	public static ResourceParser resourceParser;
	public static bool userInitialized;
	public static System.Random rndGen = new System.Random();
	static GS kept;

	public static EnterWindowInfo currentEnterWindowInfo { get; set; }
	public static string LastRoom { get; private set; }

	public static string UDID
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	void Awake()
	{
		if (kept != null && kept != this)
		{
			Destroy(gameObject);
			return;
		}
		kept = this;
		DontDestroyOnLoad(gameObject);

		Player = LocalSaver.load() ?? new Player(new PlayerData());
		Player.setAvatarTex((Texture2D)Resources.Load("Social/avatars/" + Player.getAvatar(), typeof(Texture2D)));
		resourceParser = new ResourceParser();
		resourceParser.ParseAll();
		userInitialized = true;
	}

	/// <summary>
	/// Each main room, the first of the run too, may show the daily bonus.
	/// </summary>
	void Start()
	{
		OnLevelWasLoaded();
	}

	void OnLevelWasLoaded()
	{
		if (Application.loadedLevelName.StartsWith("MainRoom"))
			ShowDailyBonus();
	}

	/// <summary>
	/// The first main room of a day after the recorded one (save counters "daily_date", a day number, and "daily_day")
	/// shows the daily bonus once the tutorial is over: the day after the last bonus goes on with the run of days (1-5,
	/// then 1 again), a later day starts it again. A player with no day recorded yet has today recorded. Its accept
	/// opens the daily wheel.
	/// </summary>
	void ShowDailyBonus()
	{
		int today = (int)(Player.CurTime / 86400), last, day;
		if (!Player.State.counters.TryGetValue("daily_date", out last))
			Player.State.counters["daily_date"] = today;
		if (last == 0 || last >= today || !PlayerStarted())
			return;
		Player.State.counters.TryGetValue("daily_day", out day);
		day = last == today - 1 ? day % 5 + 1 : 1;
		Player.State.counters["daily_date"] = today;
		Player.State.counters["daily_day"] = day;
		LocalSaver.save();
		DailyBonusPanel.Show(day, () => Instantiate(Resources.Load("Addons/RouletteDayWindowHD")));
	}

	public static bool existPlayer()
	{
		return Player != null;
	}

	public static T FindObj<T>()
	{
		return CollectionsUtils.InstanceOf<T>();
	}

	public static T[] FindObjs<T>()
	{
		return System.Array.ConvertAll(Object.FindObjectsOfType(typeof(T)), o => (T)(object)o);
	}

	public static void SetLastRoom(string roomId)
	{
		LastRoom = roomId;
	}

	public static void FirstCollectionAchievment()
	{
		Debug.Log("achievement: first collection");
	}

	public static void CollectionsAchivment(int oldCount, int newCount)
	{
		Debug.Log("achievement: collections " + oldCount + " -> " + newCount);
	}

	public void SendStatisticInfo(string info)
	{
		Debug.Log("statistic: " + info);
	}

	public void SendStatisticTutorial(string stepNo)
	{
		SendStatisticInfo("tutorial_" + stepNo);
	}

	public void SendStatisticQuest(string questId)
	{
		SendStatisticInfo("quest_" + questId);
	}

	public void SendServerRullete(string silver, string lot)
	{
		SendStatisticInfo("roulette_" + silver + "_" + lot);
	}

	public void SendServerDayRullet()
	{
		SendStatisticInfo("day_roulette");
	}

	/// <summary>
	/// The player has come through the tutorial.
	/// </summary>
	public bool PlayerStarted()
	{
		return Player != null && Player.FirstTime == 0;
	}

	public int CurrentKillMob()
	{
		return PlayerPrefs.GetInt("KILL_MOB");
	}

	public void GetLvlChest()
	{
		if (!PlayerPrefs.HasKey("CHEST_LVL"))
			PlayerPrefs.SetInt("CHEST_LVL", 0);
	}

	/// <summary>
	/// The one-time triple bank bonus stays on until the bank records it as used.
	/// </summary>
	public bool GetActionBank
	{
		get { return PlayerPrefs.GetInt("PLAYER_ACTION_BANK") != 1; }
	}
}
