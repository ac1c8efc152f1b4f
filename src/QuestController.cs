using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework.PlayerQuests;

/// <summary>
/// The HUD quest icon and the quest panels. The icon stands for the selected one of the player's quests not yet
/// rewarded; a tap opens its QuestCompletedPanel once it is completed, else its QuestInfoPanel. CheckPassedQuests
/// shows a QuestCompletedPanel for each completed quest not yet rewarded. Panels that close themselves run their
/// coroutines here.
/// </summary>
public class QuestController : Singleton<QuestController>
{
	public GameObject questInfoPanelPrefab;
	public GameObject questCompletedPanelPrefab;
	public UIButton questIcon;
	private List<string> iconQuests = new List<string>();
	private int iconIndex;

	void Start()
	{
		questIcon.SetValueChangedDelegate(OnQuestIcon);
		GetComponent<QuestStartedHandler>().RegisterAction((id, type) => ForceUpdateIconsAndSetIndex(iconIndex));
		ForceUpdateIconsAndSetIndex(0);
	}

	public IEnumerator CheckPassedQuests(float delay)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		foreach (string id in new List<string>(GS.Player.State.quests.Keys))
		{
			if (PlayerQuestAPI.getQuestState(id) == PlayerQuestState.Completed && !GS.Player.State.rewardedQuests.Contains(id))
				ShowPanel(questCompletedPanelPrefab).GetComponent<QuestCompletedPanel>().Setup(new PlayerQuestInfo(id));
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
			ShowPanel(questCompletedPanelPrefab).GetComponent<QuestCompletedPanel>().Setup(quest);
		else
			ShowPanel(questInfoPanelPrefab).GetComponent<QuestInfoPanel>().Setup(quest);
	}

	private GameObject ShowPanel(GameObject prefab)
	{
		return (GameObject)Instantiate(prefab, new Vector3(0f, 0f, -100f), Quaternion.identity);
	}
}
