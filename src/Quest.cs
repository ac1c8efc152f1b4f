/*
 * Holds one quest's data, built by the constructor and then by addReward for each reward entry.
 * Text getters return localised text, looked up through Localizator on every call, while the id,
 * icon, target and giver getters return the raw strings. The icon prefab is loaded on first
 * request and cached. Rewards are kept as a list that getRewardCount sums by type and
 * processRewards pays out to the player.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework;

/// <summary>
/// A quest from Data/Quests.xml. Texts are localisation keys; the icon name is both the icon prefab
/// Items/QuestItems/&lt;icon&gt; and a key. A kill_mob quest asks for the target count of kills of the icon monster,
/// an open_room quest for the target room.
/// </summary>
public class Quest
{
	/// <summary>
	/// One reward entry. itemId is read only for Item and StuffItem rewards, and several entries of
	/// the same type may exist.
	/// </summary>
	private class Reward
	{
		public RewardType type;
		public string itemId;
		public int count;
	}

	private string id;
	private QuestType type;
	private string name;
	private string taskText;
	private string startText;
	private string endText;
	private string iconName;
	private string target;
	private int targetCount;
	private string giver;
	private List<Reward> rewards = new List<Reward>();
	/// <summary>
	/// Filled by getIconPrefab on first use.
	/// </summary>
	private GameObject iconPrefab;

	public Quest(string pId, QuestType pType, string pName, string pTaskText, string pStartText, string pEndText,
		string pIconName, string pTarget, int pTargetCount, string pGiver)
	{
		giver = pGiver;
		id = pId;
		type = pType;
		name = pName;
		taskText = pTaskText;
		startText = pStartText;
		endText = pEndText;
		iconName = pIconName;
		target = pTarget;
		targetCount = pTargetCount;
	}

	public void addReward(RewardType pType, string pItemId, int pCount)
	{
		rewards.Add(new Reward { type = pType, itemId = pItemId, count = pCount });
	}

	public string getId()
	{
		return id;
	}

	public QuestType getType()
	{
		return type;
	}

	public string getName()
	{
		return Localizator.getText(name);
	}

	public string getTaskText()
	{
		return Localizator.getText(taskText);
	}

	public string getStartText()
	{
		return Localizator.getText(startText);
	}

	public string getEndText()
	{
		return Localizator.getText(endText);
	}

	public string getIconName()
	{
		return iconName;
	}

	public string getTarget()
	{
		return target;
	}

	public string getGiver()
	{
		return giver;
	}

	public int getTargetCount()
	{
		return targetCount;
	}

	public GameObject getIconPrefab()
	{
		// Unity's bool test is false for null, so a prefab that fails to load stays null and
		// loading is tried again on the next call.
		if (!iconPrefab)
			iconPrefab = (GameObject)Resources.Load("Items/QuestItems/" + iconName, typeof(GameObject));
		return iconPrefab;
	}

	public int getSilverRewardCount()
	{
		return getRewardCount(RewardType.Silver);
	}

	public int getExpRewardCount()
	{
		return getRewardCount(RewardType.Exp);
	}

	private int getRewardCount(RewardType pType)
	{
		// Adds the counts of every entry of that type, giving 0 when none match; for example,
		// Silver entries of 50 and 25 give 75.
		int sum = 0;
		foreach (Reward reward in rewards)
		{
			if (reward.type == pType)
				sum += reward.count;
		}
		return sum;
	}

	/// <summary>
	/// Gives the player every reward of the quest.
	/// </summary>
	public void processRewards()
	{
		// Entries are paid in list order, and a type not named in the switch is skipped.
		foreach (Reward reward in rewards)
		{
			switch (reward.type)
			{
				case RewardType.Silver:
					Game.getMonetaryManager().AddSilver(reward.count);
					break;
				case RewardType.Exp:
					GS.Player.AddExp(reward.count);
					break;
				case RewardType.Item:
					// Adds one inventory item per unit of count, so a count of 3 calls
					// AddInventoryItem three times and a count of 0 or less adds none.
					for (int i = 0; i < reward.count; i++)
						GS.Player.AddInventoryItem(reward.itemId);
					break;
				case RewardType.StuffItem:
					// Stuff rewards change a count in one step, unlike Item rewards.
					PlayerStuffAPI.addItem(reward.itemId, reward.count);
					break;
			}
		}
	}
}
