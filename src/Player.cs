/*
 * Wraps one PlayerState and gives the game typed access to its energy, level and exp, inventory
 * counts, collections, friends, wish list, name, avatar and mail. Both constructors end in the one
 * that builds a MonetaryManager and a ChestItemManager over that same state, so money changes,
 * including level-up gold, write straight into State. Inventory items are built anew from the
 * count dictionary and the resource parser's object info each time they are asked for, and
 * getPlayerData packs the state back into a PlayerData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player behind GS.Player. All of its state is the one PlayerState record.
/// </summary>
public partial class Player
{
	/// <summary>
	/// A copy of one collection's count made by GetCollection; changing Count here leaves State
	/// untouched.
	/// </summary>
	public class UserCollection
	{
		public int Count;
	}

	public PlayerState State;

	MonetaryManager monetaryManager;
	ChestItemManager chestItemManager;
	/// <summary>
	/// Kept outside State, so the texture is not part of the saved record.
	/// </summary>
	Texture2D avatarTex;

	public Player(PlayerState state)
	{
		State = state;
		// The managers hold the same state object, not a copy, so what they change is seen through
		// State.
		monetaryManager = new MonetaryManager(state);
		chestItemManager = new ChestItemManager(state);
	}

	/// <summary>
	/// A new player from PlayerData's values, with full energy, the tutorial still ahead and its first room, r1.
	/// </summary>
	public Player(PlayerData data) : this(new PlayerState {
		name = data.getName(), avatar = data.getAvatar(), smallId = data.getSmallId(), dbId = data.getDbId(), fbId = data.getFbId(),
		level = data.getLevel(), exp = data.getExp(), energy = 60, maxEnergy = 60, rooms = new List<string> { "r1" },
		realGold = data.getRealGold(), falseGold = data.getFalseGold(), realSilver = data.getRealSilver(), falseSilver = data.getFalseSilver(),
		lastAccess = data.getTime() })
	{
	}

	#region Energy
	public int GetEnergy()
	{
		return State.energy;
	}

	public void SetEnergy(int energy)
	{
		State.energy = energy;
	}

	/// <summary>
	/// Energy rises at most to the maximum.
	/// </summary>
	public void AddEnergy(int energy)
	{
		// Example: energy 58, maximum 60, adding 5 would exceed it, so the add becomes 2 and
		// energy ends at 60. Energy already above the maximum is not cut down; the add just
		// becomes 0.
		if (State.energy + energy > State.maxEnergy)
			energy = Math.Max(0, State.maxEnergy - State.energy);
		State.energy += energy;
	}

	public int GetMaxEnergy()
	{
		return State.maxEnergy;
	}

	/// <summary>
	/// An energy tree reaching level 1, 2 or 3 raises the maximum by what the tree holds more: 5, 5 and 10.
	/// </summary>
	public void MaxEnergyLevelUP(int treeLevel)
	{
		switch (treeLevel)
		{
			case 1:
			case 2:
				State.maxEnergy += 5;
				break;
			case 3:
				State.maxEnergy += 10;
				break;
		}
	}

	public long CurTime
	{
		// Read from the clock on every call; unlike LastAccess it is not kept in State.
		get { return (long)HelperWWW.ConvertToUnixTimestamp(); }
	}

	/// <summary>
	/// The time of the last save.
	/// </summary>
	public long LastAccess
	{
		get { return State.lastAccess; }
	}
	#endregion

	#region Level
	public int GetLevel()
	{
		return State.level;
	}

	public int GetExp()
	{
		return State.exp;
	}

	/// <summary>
	/// Every exp the player earns comes here: each level threshold of Data/Settings.xml it reaches raises the level,
	/// gives NumberGoldForLevel gold and shows the level-up window.
	/// </summary>
	public void AddExp(int exp)
	{
		State.exp += exp;
		List<int> levelExp = GS.resourceParser.LevelExp;
		// levelExp[level - 1] is the exp that leaves the current level. Example: level 1,
		// thresholds [100, 250], exp 0 plus 300 reaches 100 (level 2), then 250 (level 3), then
		// stops as index 2 is past the list: two lots of gold, two windows.
		while (State.level - 1 < levelExp.Count && State.exp >= levelExp[State.level - 1])
		{
			State.level++;
			monetaryManager.AddGold(GS.resourceParser.NumberGoldForLevel);
			Utility.ShowLevelUpWindow();
		}
	}

	public int FirstTime
	{
		get { return State.firstTime; }
		set { State.firstTime = value; }
	}
	#endregion

	#region Inventory
	public int GetItemsCount(string prefabId)
	{
		int count;
		// An id never added, or removed on reaching zero, counts as 0.
		return State.items.TryGetValue(prefabId, out count) ? count : 0;
	}

	public bool ContainsInventoryItem(string prefabId)
	{
		return GetItemsCount(prefabId) > 0;
	}

	public void AddInventoryItem(string prefabId)
	{
		ModifyInventoryItemCount(prefabId, 1);
	}

	public void AddInventoryWeaponsItem(string prefabId, int count)
	{
		ModifyInventoryItemCount(prefabId, count);
	}

	/// <summary>
	/// An item whose count falls to zero or below leaves the inventory.
	/// </summary>
	public void ModifyInventoryItemCount(string prefabId, int delta)
	{
		// Example: a count of 2 with delta -5 gives -3, so the entry is removed rather than stored
		// negative, and ContainsInventoryItem turns false.
		int count = GetItemsCount(prefabId) + delta;
		if (count > 0)
			State.items[prefabId] = count;
		else
			State.items.Remove(prefabId);
	}

	public InventoryItem GetInventoryItem(string prefabId)
	{
		return ContainsInventoryItem(prefabId) ? MakeItem<InventoryItem>(prefabId) : null;
	}

	public IEnumerable<InventoryItem> InventoryItems
	{
		get { return ItemsOfType<InventoryItem>(null); }
	}

	public List<InventoryItem> GetTools()
	{
		return ItemsOfType<InventoryItem>(InventoryObjectType.Tools);
	}

	public List<InventoryItem> GetWeapons()
	{
		return ItemsOfType<InventoryItem>(InventoryObjectType.Weapon);
	}

	public int GetWeaponsCount()
	{
		return GetWeapons().Count;
	}

	public List<Framework.InventoryItem> ConsumableItems
	{
		get { return ItemsOfType<Framework.InventoryItem>(InventoryObjectType.ConsumableItems); }
	}

	public List<Framework.InventoryItem> BonusItems
	{
		get { return ItemsOfType<Framework.InventoryItem>(InventoryObjectType.Bonuses); }
	}

	T MakeItem<T>(string prefabId) where T : InventoryItem, new()
	{
		// Count is copied at this moment; later changes to State.items do not reach the item.
		return new T { PrefabId = prefabId, Count = GetItemsCount(prefabId), objectInfo = GS.resourceParser.GetObjectInfoForPrefabId(prefabId) };
	}

	List<T> ItemsOfType<T>(InventoryObjectType? type) where T : InventoryItem, new()
	{
		List<T> result = new List<T>();
		foreach (string prefabId in State.items.Keys)
		{
			T item = MakeItem<T>(prefabId);
			// With a type, items whose prefab id has no object info are left out; with null every
			// held item is kept.
			if (type == null || (item.objectInfo != null && item.objectInfo.ObjectType == type))
				result.Add(item);
		}
		return result;
	}
	#endregion

	#region Collections
	public ICollection<string> userCollections
	{
		// The live key set of State.collections, not a copy.
		get { return State.collections.Keys; }
	}

	public bool ContainsCollection(string id)
	{
		return State.collections.ContainsKey(id);
	}

	public UserCollection GetCollection(string id)
	{
		int count;
		return State.collections.TryGetValue(id, out count) ? new UserCollection { Count = count } : null;
	}

	public void AddCollection(string id)
	{
		int count;
		// TryGetValue leaves count at 0 for a new id, so the first add stores 1.
		State.collections.TryGetValue(id, out count);
		State.collections[id] = count + 1;
	}
	#endregion

	#region Social
	public List<string> WishList
	{
		get { return State.wishList; }
	}

	public void RemoveWish(string prefabId)
	{
		State.wishList.Remove(prefabId);
	}

	public List<string> FriendsList
	{
		get { return State.friends; }
	}

	public bool ContainsFriend(string smallId)
	{
		return State.friends.Contains(smallId);
	}

	public void AddFriend(string smallId)
	{
		// An id already in the list is added again.
		State.friends.Add(smallId);
	}

	public void RemoveFriend(string smallId)
	{
		State.friends.Remove(smallId);
	}

	public string getName()
	{
		return State.name;
	}

	public void setName(string name)
	{
		State.name = name;
	}

	public string getAvatar()
	{
		return State.avatar;
	}

	public void setAvatar(string avatar)
	{
		State.avatar = avatar;
	}

	public Texture2D getAvatarTex()
	{
		return avatarTex;
	}

	public void setAvatarTex(Texture2D tex)
	{
		avatarTex = tex;
	}

	public PlayerData getPlayerData()
	{
		// The small id comes from LocalSaver rather than State.smallId; the totals and the
		// real/false split of both currencies are passed side by side.
		PlayerData data = new PlayerData(State.dbId, State.fbId, LocalSaver.GetPlayerSmallId(), State.avatar, State.name, State.level, State.exp,
			monetaryManager.TotalSilver, monetaryManager.TotalGold, State.lastAccess, State.realSilver, State.falseSilver, State.realGold, State.falseGold);
		data.setWishList(State.wishList);
		return data;
	}

	public int GetPlayerMail()
	{
		return State.mail;
	}

	public void SetPlayerMail(int mail)
	{
		State.mail = mail;
	}
	#endregion

	public MonetaryManager getMonetaryManager()
	{
		return monetaryManager;
	}

	public ChestItemManager getChestItemManager()
	{
		return chestItemManager;
	}
}
