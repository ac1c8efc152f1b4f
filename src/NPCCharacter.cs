using Framework;
using UnityEngine;

/// <summary>
/// A monster on the map: it walks round its Line until stopped. id is its place in its generator's list. A tap on it
/// kills it with its weapon (Items.xml Monster), which the kill uses up; the tutorial's KILL_MONSTER needs none.
/// Without its weapon the monster window says what it wants.
/// </summary>
public class NPCCharacter : MonoBehaviour
{
	public int id;
	public InventoryObjectInfo Info;
	public float speed = 40f;

	private Line line;
	private int nextPoint;
	private bool moving;

	public void Setup(InventoryObjectInfo info, Line pLine, int index)
	{
		Info = info;
		line = pLine;
		id = index;
		nextPoint = 0;
		moving = true;
	}

	void Start()
	{
		this.SetTapAction(OnTap);
	}

	void OnTap(Vector2 position)
	{
		if (Utility.MCObjName(position) != name || Utility.ExistActiveDialog || Utility.ExistModalDialog)
			return;
		TutorialController tutorial = Singleton<TutorialController>.GetSingleton(false);
		bool lesson = TutorialController.TutorialEnabled() && tutorial.GetStage() == TutorialStages.KILL_MONSTER;
		if (!lesson)
		{
			if (!GS.Player.ContainsInventoryItem(Info.npcKillWeaponId))
			{
				GameObject window = (GameObject)Instantiate(PrefabsHolder.GetMonsterWindowPrefab(), new Vector3(0f, 0f, -160f), Quaternion.identity);
				window.GetComponent<UniversalDialog>().Setup(Info.getNameLoc(), Info.getNPCSpeechLoc(),
					Utility.CreateObject("Items/" + Info.npcKillWeaponId), null, null);
				return;
			}
			GS.Player.ModifyInventoryItemCount(Info.npcKillWeaponId, -1);
		}
		Kill();
		if (lesson)
			tutorial.SetStage(TutorialStages.SHOW_TUTORIAL10_WINDOW);
	}

	/// <summary>
	/// Counts the kill for the kill quests and the monster chest (KILL_MOB), pays the monster's money and exp and drops
	/// each of its drops by its prob: a stuff id as a StuffObject, a collection item as the room's
	/// result drops it, anything else to the inventory.
	/// </summary>
	private void Kill()
	{
		PlayerPrefs.SetInt("KILL_MOB", PlayerPrefs.GetInt("KILL_MOB") + 1);
		Singleton<EffectsController>.GetSingleton().EmitMoney(transform.position, Info.npcRewardMoney, 1);
		GS.Player.AddExp(Info.npcRewardExp);
		foreach (NPCRewardData drop in Info.npcRewardList)
		{
			if (Random.value >= drop.prob)
				continue;
			StuffData stuff = GS.resourceParser.getStuffData(drop.itemId);
			InventoryObjectInfo item = GS.resourceParser.GetObjectInfoForPrefabId(drop.itemId);
			if (stuff != null)
			{
				GameObject loot = (GameObject)Instantiate(stuff.getIconPrefab(), transform.position, Quaternion.identity);
				loot.AddComponent<BoxCollider>();
				loot.AddComponent<StuffObject>().StartObject(stuff);
			}
			else if (item != null && item.ObjectType == InventoryObjectType.CollectionsItem)
				Utility.EmitCollectionItem(drop.itemId, transform.position);
			else
				Singleton<EffectsController>.GetSingleton().emitToolObject(drop.itemId, transform.position, 1);
		}
		PlayerQuestAPI.getKilledMobs().killMob(Info.PrefabId);
		Destroy(gameObject);
	}

	public void StopMoving()
	{
		moving = false;
	}

	void Update()
	{
		if (!moving || !line || line.points == null || line.points.Length == 0)
			return;
		Vector3 target = line.points[nextPoint];
		Vector3 position = transform.localPosition;
		float dx = target.x - position.x;
		float dy = target.y - position.y;
		float distance = Mathf.Sqrt(dx * dx + dy * dy);
		float step = speed * Time.deltaTime;
		if (distance <= step)
		{
			transform.localPosition = new Vector3(target.x, target.y, position.z);
			nextPoint = (nextPoint + 1) % line.points.Length;
		}
		else
		{
			transform.localPosition = new Vector3(position.x + dx / distance * step, position.y + dy / distance * step, position.z);
		}
	}
}
