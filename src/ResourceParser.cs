/*
 * ParseAll replaces every table with an empty one, then fills the tables file by file, with each
 * file's elements read into dictionaries keyed by id and into lists kept in file order. Lookup
 * methods return null for an unknown id instead of throwing. Attribute values are read through
 * Text, Int and Float, so a missing attribute becomes an empty string or 0. Other parts of the
 * game read the results only after ResourcesParsedHandler objects are told, which happens only
 * once every file has parsed without an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
using Framework;

/// <summary>
/// The game data, read by ParseAll from the XML files Resources/Data/Items, Collections, Stuff, Rooms, Quests,
/// Chests and Settings (each file says its own format). Texts in the data are localisation keys.
/// </summary>
public partial class ResourceParser
{
	/// <summary>
	/// Width and height from the Settings attributes AvatarWidth and AvatarHeight.
	/// </summary>
	public class AvatarSize
	{
		public int Width;
		public int Height;
	}

	/// <summary>
	/// Every item by id, whatever its type; the Store part of this class also reads it.
	/// </summary>
	private Dictionary<string, InventoryObjectInfo> objects;
	private Dictionary<string, StuffData> stuffs;
	/// <summary>
	/// One entry per product element, and a stuff may have several, each searched linearly by
	/// getStuffProduct.
	/// </summary>
	private List<StuffProduct> stuffProducts;
	private Dictionary<string, RoomXmlDescription> rooms;
	private Dictionary<string, Quest> quests;
	/// <summary>
	/// Quest ids in file order, since Dictionary enumeration order is not guaranteed; getNextQuest
	/// relies on this list.
	/// </summary>
	private List<string> questOrder;
	private Dictionary<string, ChestData> chests;
	private Dictionary<string, ChestEffect> chestEffects;
	private List<InventoryObjectInfo> collectionsItems;
	private List<CollectionEffectsInfo> collectionEffects;

	/// <summary>
	/// These typed lists are null until ParseAll first runs.
	/// </summary>
	public List<InventoryObjectInfo> ToolsItems { get; private set; }
	public List<InventoryObjectInfo> Weapons { get; private set; }
	public List<InventoryObjectInfo> BonusesItems { get; private set; }
	public List<InventoryObjectInfo> NPCs { get; private set; }
	public List<Collection> Collections { get; private set; }
	public List<ChargersCollections> ChargersCollections { get; private set; }

	public IEnumerable<InventoryObjectInfo> CollectionsItems
	{
		get { return collectionsItems; }
	}

	public IEnumerable<CollectionEffectsInfo> CollectionEffectsDescriptions
	{
		get { return collectionEffects; }
	}

	public int NumberGoldForLevel { get; private set; }
	/// <summary>
	/// One entry per level element, in file order.
	/// </summary>
	public List<int> LevelExp { get; private set; }
	public int WishlistAvatarWidth { get; private set; }
	public int WishlistAvatarHeight { get; private set; }
	public int SocialAvatarWidth { get; private set; }
	public int SocialAvatarHeight { get; private set; }
	public int GiftAvatarWidth { get; private set; }
	public int GiftAvatarHeight { get; private set; }
	public AvatarSize AvatarSizeVar { get; private set; }

	/// <summary>
	/// Reads every data file, then tells every ResourcesParsedHandler in the scene.
	/// </summary>
	public void ParseAll()
	{
		// Replacing every table first means a second ParseAll keeps nothing from the first.
		objects = new Dictionary<string, InventoryObjectInfo>();
		stuffs = new Dictionary<string, StuffData>();
		stuffProducts = new List<StuffProduct>();
		rooms = new Dictionary<string, RoomXmlDescription>();
		quests = new Dictionary<string, Quest>();
		questOrder = new List<string>();
		chests = new Dictionary<string, ChestData>();
		chestEffects = new Dictionary<string, ChestEffect>();
		collectionsItems = new List<InventoryObjectInfo>();
		collectionEffects = new List<CollectionEffectsInfo>();
		ToolsItems = new List<InventoryObjectInfo>();
		Weapons = new List<InventoryObjectInfo>();
		BonusesItems = new List<InventoryObjectInfo>();
		NPCs = new List<InventoryObjectInfo>();
		Collections = new List<Collection>();
		ChargersCollections = new List<ChargersCollections>();

		// Any exception here, such as an unknown enum name or a bad number, stops ParseAll,
		// leaving later tables empty and handlers untold.
		ParseItems(Load("Items"));
		ParseCollections(Load("Collections"));
		ParseStuff(Load("Stuff"));
		ParseRooms(Load("Rooms"));
		ParseQuests(Load("Quests"));
		ParseChests(Load("Chests"));
		ParseSettings(Load("Settings"));

		foreach (ResourcesParsedHandler handler in GS.FindObjs<ResourcesParsedHandler>())
			handler.OnResourcesParsed();
	}

	public InventoryObjectInfo GetObjectInfoForPrefabId(string id)
	{
		InventoryObjectInfo info;
		return objects.TryGetValue(id, out info) ? info : null;
	}

	public InventoryObjectInfo GetNPC(string id)
	{
		// Linear search over the Monster items only, returning the first match or null.
		return NPCs.Find(npc => npc.PrefabId == id);
	}

	public StuffData getStuffData(string id)
	{
		StuffData data;
		return stuffs.TryGetValue(id, out data) ? data : null;
	}

	/// <summary>
	/// The product selling count of that stuff, or null when there is none.
	/// </summary>
	public StuffProduct getStuffProduct(string id, int count)
	{
		// Returns the first product whose id and count both match.
		return stuffProducts.Find(p => p.getStuffId() == id && p.getCount() == count);
	}

	public StuffProduct getStuffProfuctForIdAndCount(string id, int count)
	{
		return getStuffProduct(id, count);
	}

	public RoomXmlDescription GetRoomXmlDescription(string roomId)
	{
		RoomXmlDescription room;
		return rooms.TryGetValue(roomId, out room) ? room : null;
	}

	public Quest getQuest(string id)
	{
		Quest quest;
		return quests.TryGetValue(id, out quest) ? quest : null;
	}

	public ChestData getChestData(string chestId)
	{
		ChestData chest;
		return chests.TryGetValue(chestId, out chest) ? chest : null;
	}

	public ChestEffect getChestEffect(string chestId)
	{
		ChestEffect effect;
		return chestEffects.TryGetValue(chestId, out effect) ? effect : null;
	}

	private void ParseItems(XmlElement root)
	{
		// GetElementsByTagName matches item elements at any depth under the root.
		foreach (XmlElement e in root.GetElementsByTagName("item"))
		{
			InventoryObjectInfo info = new InventoryObjectInfo();
			info.PrefabId = Text(e, "id");
			// The inventory id is always the same as the prefab id.
			info.InventoryId = info.PrefabId;
			// Enum.Parse is case-sensitive and throws on an empty or unknown name.
			info.ObjectType = (InventoryObjectType)Enum.Parse(typeof(InventoryObjectType), Text(e, "type"));
			info.setNameLoc(Text(e, "name"));
			info.Price1 = Int(e, "price1");
			info.Price2 = Int(e, "price2");
			string description = Text(e, "desc");
			switch (info.ObjectType)
			{
				case InventoryObjectType.Tools:
					info.setToolDescriptionLoc(description);
					ToolsItems.Add(info);
					break;
				case InventoryObjectType.Weapon:
					info.setWeaponDescriptionLoc(description);
					info.weapProb = Float(e, "prob");
					Weapons.Add(info);
					break;
				case InventoryObjectType.Bonuses:
					info.setBonusDescriptionLoc(description);
					info.BonusTime = Int(e, "time");
					BonusesItems.Add(info);
					break;
				// Consumables go into no typed list; the Store part finds them in objects by type.
				case InventoryObjectType.ConsumableItems:
					info.setConsumableDescriptionLoc(description);
					info.ConsumableCount = Int(e, "count");
					info.ConsumableValue = Int(e, "value");
					break;
				case InventoryObjectType.CollectionsItem:
					info.CollectionId = Text(e, "collection");
					info.CollectionPos = Int(e, "pos");
					info.RoomId = Text(e, "room");
					info.RoomMode = (RoomModeState)Enum.Parse(typeof(RoomModeState), Text(e, "mode"));
					info.Probability = Float(e, "prob");
					collectionsItems.Add(info);
					break;
				case InventoryObjectType.Monster:
					info.npcSpeech = Text(e, "speech");
					info.npcKillWeaponId = Text(e, "weapon");
					info.npcRewardMoney = Int(e, "money");
					info.npcRewardExp = Int(e, "exp");
					// Each drop child adds one reward chance, in file order.
					foreach (XmlElement drop in e.GetElementsByTagName("drop"))
						info.npcRewardList.Add(new NPCRewardData { itemId = Text(drop, "id"), prob = Float(drop, "prob") });
					NPCs.Add(info);
					break;
			}
			// Every type is stored here; a repeated id replaces the earlier entry here, while both
			// stay in the typed list.
			objects[info.PrefabId] = info;
		}
	}

	private void ParseCollections(XmlElement root)
	{
		foreach (XmlElement e in root.GetElementsByTagName("collection"))
		{
			Collection collection = new Collection();
			collection.Id = Text(e, "id");
			collection.setNameLoc(Text(e, "name"));
			// Page is the collection's position in file order: the first gets 0, the second 1.
			collection.Page = Collections.Count;
			// Only the first effect element is read, and a collection needs one, since Text cannot
			// read a null element.
			XmlElement effect = (XmlElement)e.GetElementsByTagName("effect")[0];
			collection.Effect = new CollectionEffect
			{
				Type = (RewardType)Enum.Parse(typeof(RewardType), Text(effect, "type")),
				ItemId = Text(effect, "item"),
				Count = Int(effect, "count")
			};
			Collections.Add(collection);

			// One chargers entry per collection, linked to it by PageColl.
			ChargersCollections.Add(new ChargersCollections
			{
				ChargersA = Text(e, "chargerA"),
				NeedChargersA = Int(e, "needA"),
				ChargersB = Text(e, "chargerB"),
				NeedChargersB = Int(e, "needB"),
				PageColl = collection.Page
			});

			CollectionEffectsInfo texts = new CollectionEffectsInfo(collection.Id, new List<string>());
			// Description keys are added in file order.
			foreach (XmlElement text in e.GetElementsByTagName("text"))
				texts.AddDescription(Text(text, "key"));
			collectionEffects.Add(texts);
		}
	}

	private void ParseStuff(XmlElement root)
	{
		foreach (XmlElement e in root.GetElementsByTagName("stuff"))
		{
			string id = Text(e, "id");
			// A repeated stuff id replaces its StuffData, but its products are appended again
			// beside the earlier ones.
			stuffs[id] = new StuffData(id, Text(e, "name"), Int(e, "portal"), Int(e, "cript"));
			foreach (XmlElement product in e.GetElementsByTagName("product"))
			{
				ProductMoneyType money = (ProductMoneyType)Enum.Parse(typeof(ProductMoneyType), Text(product, "money"));
				stuffProducts.Add(new StuffProduct(id, Int(product, "count"), Int(product, "price"), money));
			}
		}
	}

	/// <summary>
	/// The quest after this one in Data/Quests.xml, or null for the last one.
	/// </summary>
	public Quest getNextQuest(string id)
	{
		// With order [a, b, c], "b" is at index 1 and gives c; "c" gives null because 3 is not
		// below 3; an unknown id gives index -1 and null.
		int index = questOrder.IndexOf(id);
		return index >= 0 && index + 1 < questOrder.Count ? quests[questOrder[index + 1]] : null;
	}

	private void ParseRooms(XmlElement root)
	{
		foreach (XmlElement e in root.GetElementsByTagName("room"))
		{
			List<string> things = new List<string>();
			foreach (XmlElement find in e.GetElementsByTagName("find"))
				things.Add(Text(find, "id"));
			rooms[Text(e, "id")] = new RoomXmlDescription(Text(e, "name"), Text(e, "desc"), Int(e, "exp"), Int(e, "silver"), Int(e, "energy"), things);
		}
	}

	private void ParseQuests(XmlElement root)
	{
		foreach (XmlElement e in root.GetElementsByTagName("quest"))
		{
			// The count attribute becomes targetCount, which is 0 when missing.
			Quest quest = new Quest(Text(e, "id"), (QuestType)Enum.Parse(typeof(QuestType), Text(e, "type")), Text(e, "name"),
				Text(e, "task"), Text(e, "start"), Text(e, "end"), Text(e, "icon"), Text(e, "target"), Int(e, "count"), Text(e, "giver"));
			foreach (XmlElement reward in e.GetElementsByTagName("reward"))
				quest.addReward((RewardType)Enum.Parse(typeof(RewardType), Text(reward, "type")), Text(reward, "item"), Int(reward, "count"));
			quests[quest.getId()] = quest;
			// A repeated id replaces the quest in the dictionary but is listed again here; IndexOf
			// finds the first listing.
			questOrder.Add(quest.getId());
		}
	}

	private void ParseChests(XmlElement root)
	{
		foreach (XmlElement e in root.GetElementsByTagName("chest"))
		{
			string id = Text(e, "id");
			chests[id] = new ChestData(id, Text(e, "name"), Text(e, "desc"));
			ChestEffect effect = new ChestEffect();
			// Drops are added with their probabilities in file order.
			foreach (XmlElement drop in e.GetElementsByTagName("drop"))
				effect.addDrop(Text(drop, "id"), Float(drop, "prob"));
			chestEffects[id] = effect;
		}
	}

	/// <summary>
	/// Here the Settings root element itself is passed, so most values are its own attributes, and
	/// each is 0 when missing.
	/// </summary>
	private void ParseSettings(XmlElement e)
	{
		NumberGoldForLevel = Int(e, "NumberGoldForLevel");
		LevelExp = new List<int>();
		// LevelExp[i] is the exp attribute of the i-th level element.
		foreach (XmlElement level in e.GetElementsByTagName("level"))
			LevelExp.Add(Int(level, "exp"));
		WishlistAvatarWidth = Int(e, "WishlistAvatarWidth");
		WishlistAvatarHeight = Int(e, "WishlistAvatarHeight");
		SocialAvatarWidth = Int(e, "SocialAvatarWidth");
		SocialAvatarHeight = Int(e, "SocialAvatarHeight");
		GiftAvatarWidth = Int(e, "GiftAvatarWidth");
		GiftAvatarHeight = Int(e, "GiftAvatarHeight");
		AvatarSizeVar = new AvatarSize { Width = Int(e, "AvatarWidth"), Height = Int(e, "AvatarHeight") };
	}

	private static XmlElement Load(string name)
	{
		// The path has no extension; a missing asset gives null from Resources.Load, so reading
		// text throws.
		TextAsset asset = (TextAsset)Resources.Load("Data/" + name, typeof(TextAsset));
		XmlDocument doc = new XmlDocument();
		// With no resolver, the XML parser does not fetch external DTDs or entities.
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);
		return doc.DocumentElement;
	}

	private static string Text(XmlElement e, string attribute)
	{
		// GetAttribute returns an empty string, never null, for a missing attribute.
		return e.GetAttribute(attribute);
	}

	private static int Int(XmlElement e, string attribute)
	{
		string value = e.GetAttribute(attribute);
		// An empty or missing value gives 0; otherwise the text must be a whole number, so "120"
		// gives 120 and "1.5" throws.
		return value.Length == 0 ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
	}

	private static float Float(XmlElement e, string attribute)
	{
		string value = e.GetAttribute(attribute);
		// The invariant culture makes "0.25" parse as 0.25 even on devices whose locale uses a
		// decimal comma.
		return value.Length == 0 ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
	}
}
