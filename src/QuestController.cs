using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework.PlayerQuests;

/// <summary>
/// Shows the quest panels: a QuestCompletedPanel for each completed quest not yet rewarded, and the info panel of
/// the quest whose icon index is selected. Panels that close themselves run their coroutines here.
/// </summary>
public class QuestController : Singleton<QuestController>
{
	public GameObject questInfoPanelPrefab;
	public GameObject questCompletedPanelPrefab;
	private int iconIndex;

	public IEnumerator CheckPassedQuests(float delay)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		foreach (string id in new List<string>(GS.Player.State.quests.Keys))
		{
			if (PlayerQuestAPI.getQuestState(id) == PlayerQuestState.Completed && !GS.Player.State.rewardedQuests.Contains(id))
				ShowPanel(questCompletedPanelPrefab).GetComponent<QuestCompletedPanel>().Setup(new PlayerQuestInfo(id));
		}
	}

	public void ForceUpdateIconsAndSetIndex(int index)
	{
		iconIndex = index;
	}

	private GameObject ShowPanel(GameObject prefab)
	{
		return (GameObject)Instantiate(prefab, new Vector3(0f, 0f, -150f), Quaternion.identity);
	}
}
