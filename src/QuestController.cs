using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework.PlayerQuests;

/// <summary>
/// The HUD quest icon and the quest panels. The icon stands for the selected one of the player's quests not yet
/// rewarded; a tap opens its QuestCompletedPanel once it is completed, else its QuestInfoPanel. CheckPassedQuests
/// shows a QuestCompletedPanel for each completed quest not yet rewarded. Panels that close themselves run their
/// coroutines here. A panel shows its quest's giver: the PrefabsHolder template of that giver (Given for the info
/// panel, Taken for the completed one).
/// </summary>
public class QuestController : Singleton<QuestController>
{
	public UIButton questIcon;
	private List<string> iconQuests = new List<string>();
	private int iconIndex;
	private static readonly Dictionary<string, Func<GameObject>[]> givers = new Dictionary<string, Func<GameObject>[]>
	{
		{ "Emma", new Func<GameObject>[] { PrefabsHolder.GetEmmaPrefab, PrefabsHolder.GetEmmaPrefabTaken } },
		{ "Hacklberry", new Func<GameObject>[] { PrefabsHolder.GetHacklberryPrefab, PrefabsHolder.GetHacklberryPrefabTaken } },
		{ "LHildegard", new Func<GameObject>[] { PrefabsHolder.GetLHildegardPrefab, PrefabsHolder.GetLHildegardPrefabTaken } },
		{ "AHildegard", new Func<GameObject>[] { PrefabsHolder.GetAHildegardPrefab, PrefabsHolder.GetAHildegardPrefabTaken } },
		{ "Librarian", new Func<GameObject>[] { PrefabsHolder.GetLibrarianPrefab, PrefabsHolder.GetLibrarianPrefabTaken } },
		{ "Richard", new Func<GameObject>[] { PrefabsHolder.GetRichardPrefab, PrefabsHolder.GetRichardPrefabTaken } },
		{ "James", new Func<GameObject>[] { PrefabsHolder.GetJamesPrefab, PrefabsHolder.GetJamesPrefabTaken } },
		{ "Sheila", new Func<GameObject>[] { PrefabsHolder.getSheilaPrefab, PrefabsHolder.getSheilaPrefabTaken } },
		{ "Endy", new Func<GameObject>[] { PrefabsHolder.getEndyPrefab, PrefabsHolder.getEndyPrefabTaken } },
		{ "DMaster", new Func<GameObject>[] { PrefabsHolder.getDMasterPrefab, PrefabsHolder.getDMasterPrefabTaken } },
		{ "Agarr", new Func<GameObject>[] { PrefabsHolder.getAgarrPrefab, PrefabsHolder.getAgarrPrefabTaken } },
		{ "Lori", new Func<GameObject>[] { PrefabsHolder.getLoriPrefab, PrefabsHolder.getLoriPrefabTaken } },
	};

	void Start()
	{
		questIcon.SetValueChangedDelegate(OnQuestIcon);
		GetComponent<QuestStartedHandler>().RegisterAction((id, type) => ForceUpdateIconsAndSetIndex(iconIndex));
		// Each main room first completes the kill quests whose monsters were killed before (the tutorial's ghost).
		PlayerQuestAPI.setMobsQuestsToComplete();
		ForceUpdateIconsAndSetIndex(0);
	}

	public IEnumerator CheckPassedQuests(float delay)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		foreach (string id in new List<string>(GS.Player.State.quests.Keys))
		{
			if (PlayerQuestAPI.getQuestState(id) == PlayerQuestState.Completed && !GS.Player.State.rewardedQuests.Contains(id))
				ShowPanel(id, true).GetComponent<QuestCompletedPanel>().Setup(new PlayerQuestInfo(id));
		}
		ForceUpdateIconsAndSetIndex(0);
	}

	public void ForceUpdateIconsAndSetIndex(int index)
	{
		iconQuests.Clear();
		foreach (string id in GS.Player.State.quests.Keys)
		{
			if (!GS.Player.State.rewardedQuests.Contains(id))
				iconQuests.Add(id);
		}
		iconIndex = index;
		questIcon.gameObject.SetActiveRecursively(iconIndex < iconQuests.Count);
	}

	private void OnQuestIcon(IUIObject btn)
	{
		PlayerQuestInfo quest = new PlayerQuestInfo(iconQuests[iconIndex]);
		if (PlayerQuestAPI.getQuestState(quest.getId()) == PlayerQuestState.Completed)
			ShowPanel(quest.getId(), true).GetComponent<QuestCompletedPanel>().Setup(quest);
		else
			ShowPanel(quest.getId(), false).GetComponent<QuestInfoPanel>().Setup(quest);
	}

	private GameObject ShowPanel(string questId, bool taken)
	{
		GameObject prefab = givers[GS.resourceParser.getQuest(questId).getGiver()][taken ? 1 : 0]();
		return (GameObject)Instantiate(prefab, new Vector3(0f, 0f, -100f), Quaternion.identity);
	}
}
