using System.Collections.Generic;
using Framework;
using Framework.PlayerQuests;

/// <summary>
/// The player's quests, kept in GS.Player.State (quests: id -> PlayerQuestState, rewardedQuests). Starting and
/// completing a quest tells every QuestStartedHandler / QuestCompletedHandler in the scene.
/// </summary>
public static class PlayerQuestAPI
{
	private static Dictionary<string, int> quests
	{
		get { return GS.Player.State.quests; }
	}

	public static bool hasQuest(string id)
	{
		return quests.ContainsKey(id);
	}

	public static PlayerQuestState getQuestState(string id)
	{
		int state;
		return quests.TryGetValue(id, out state) ? (PlayerQuestState)state : PlayerQuestState.NotInQueue;
	}

	/// <summary>
	/// Starts a quest the player does not have yet; a kill_mob quest counts the kills made before it too (the
	/// tutorial's ghost is killed before its quest G00-4 is given), judged as the next main room opens.
	/// </summary>
	public static void addQuest(string id)
	{
		if (hasQuest(id))
			return;
		quests[id] = (int)PlayerQuestState.Started;
		QuestType type = GS.resourceParser.getQuest(id).getType();
		foreach (QuestStartedHandler handler in GS.FindObjs<QuestStartedHandler>())
			handler.OnQuestStarted(id, type);
	}

	public static void setQuestCompleted(string id)
	{
		if (getQuestState(id) == PlayerQuestState.Completed)
			return;
		quests[id] = (int)PlayerQuestState.Completed;
		QuestType type = GS.resourceParser.getQuest(id).getType();
		foreach (QuestCompletedHandler handler in GS.FindObjs<QuestCompletedHandler>())
			handler.OnQuestCompleted(id, type);
	}

	public static void setQuestRewarded(string id)
	{
		if (!GS.Player.State.rewardedQuests.Contains(id))
			GS.Player.State.rewardedQuests.Add(id);
	}

	public static void resetQuests()
	{
		quests.Clear();
		GS.Player.State.rewardedQuests.Clear();
	}

	private const string KillPrefix = "kill:";
	private static PlayerState killedMobsState;
	private static KilledMobsObject killedMobs;

	/// <summary>
	/// The player's kill counts by monster id (KilledMobsObject.killMob adds to them). They are kept in
	/// GS.Player.State.counters as "kill:&lt;monster id&gt;", written there by setMobsQuestsToComplete, which killMob calls
	/// before it saves.
	/// </summary>
	public static KilledMobsObject getKilledMobs()
	{
		if (killedMobs == null || killedMobsState != GS.Player.State)
		{
			List<KilledMonster> list = new List<KilledMonster>();
			foreach (KeyValuePair<string, int> counter in GS.Player.State.counters)
			{
				if (counter.Key.StartsWith(KillPrefix))
					list.Add(new KilledMonster { MonsterId = counter.Key.Substring(KillPrefix.Length), Count = counter.Value });
			}
			killedMobs = new KilledMobsObject();
			killedMobs.setKilledMobs(list);
			killedMobsState = GS.Player.State;
		}
		return killedMobs;
	}

	private static void keepKills()
	{
		foreach (KilledMonster mob in getKilledMobs().getKilledMobs())
			GS.Player.State.counters[KillPrefix + mob.MonsterId] = mob.Count;
	}

	public static bool hasStartedKillMobQuest()
	{
		return getStartedKillMobQuest() != null;
	}

	public static PlayerQuestInfo getStartedKillMobQuest()
	{
		List<string> started = getStartedQuests(QuestType.kill_mob);
		return started.Count > 0 ? new PlayerQuestInfo(started[0]) : null;
	}

	/// <summary>
	/// Completes each started kill_mob quest whose monster has been killed as often as it asks.
	/// </summary>
	public static void setMobsQuestsToComplete()
	{
		keepKills();
		foreach (string id in getStartedQuests(QuestType.kill_mob))
		{
			Quest quest = GS.resourceParser.getQuest(id);
			if (getKilledMobs().getMobCount(quest.getIconName()) >= quest.getTargetCount())
				setQuestCompleted(id);
		}
	}

	public static void setOpenPortalQuestsToComplete()
	{
		foreach (string id in getStartedQuests(QuestType.open_portal))
			setQuestCompleted(id);
	}

	public static void setOpenCriptQuestsToComplete()
	{
		foreach (string id in getStartedQuests(QuestType.open_cript))
			setQuestCompleted(id);
	}

	/// <summary>
	/// Completes each started open_room quest whose room is the last one unlocked or one the player has.
	/// </summary>
	public static void setOpenRoomQuestsToComplete()
	{
		foreach (string id in getStartedQuests(QuestType.open_room))
		{
			string room = GS.resourceParser.getQuest(id).getTarget();
			if (room == GameState.LastUnlockedRoomId || PlayerRoomsAPI.containRoom(room))
				setQuestCompleted(id);
		}
	}

	private static List<string> getStartedQuests(QuestType type)
	{
		List<string> result = new List<string>();
		foreach (KeyValuePair<string, int> quest in quests)
		{
			if (quest.Value == (int)PlayerQuestState.Started && GS.resourceParser.getQuest(quest.Key).getType() == type)
				result.Add(quest.Key);
		}
		return result;
	}
}
